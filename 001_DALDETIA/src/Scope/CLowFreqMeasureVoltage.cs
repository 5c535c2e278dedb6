/*
 * Voltage measurement built on CLowFreqMeasureBase, sharing its CComMeasure and limits; each
 * member forwards to the device layer's voltage calls, either a one-shot GetVoltage read of a pin
 * or a sampled acquisition started by StartMeasure and collected with GetMeasurements.
 */
using System.Collections.Generic;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia;
using DALDETIA.SmartCard;

namespace DALDETIA.Scope
{
    internal class CLowFreqMeasureVoltage : CLowFreqMeasureBase, ILowFreqMeasureVoltage
    {
        public CLowFreqMeasureVoltage(CComMeasure comMeasure, int minDelay, int maxDelay, int minPeriod, int maxPeriod,
          int maxSampleNb, List<CMeasurePin> availablePins, CMeasureTrigger[] availableTriggers)
            : base(comMeasure, minDelay, maxDelay, minPeriod, maxPeriod, maxSampleNb, availablePins, availableTriggers)
        {
        }

        public override int[] GetMeasurements(out int average)
        {
            return m_com.GetVoltageMeasurements(out average);
        }

        /// <summary>
        /// Same retrieval as the override, with a timeout passed to the device layer.
        /// </summary>
        public int[] GetMeasurements(int average, int timeout)
        {
            return m_com.GetVoltageMeasurements(out average, timeout);
        }

        public int GetVoltage(EPin pin)
        {
            return m_com.GetVoltage(pin);
        }

        /// <summary>
        /// The config's range is not used, as the voltage start call takes none.
        /// </summary>
        public override void StartMeasure(CMeasureConfig config)
        {
            m_com.StartVoltageMeasure(config.Pin, config.Trigger, config.Delay, config.SampleNb, config.SamplePeriod);
        }
        /// <summary>
        /// The two explicit overloads differ only in trigger type: an EMeasureTrigger value here, a
        /// raw uint below, both handed to StartVoltageMeasure unchanged.
        /// </summary>
        public void StartMeasure(EPin pin, EMeasureTrigger trigger, int delay, int sampleNb, int samplePeriod)
        {
            m_com.StartVoltageMeasure(pin, trigger, delay, sampleNb, samplePeriod);
        }

        public void StartMeasure(EPin pin, uint trigger, int delay, int sampleNb, int samplePeriod)
        {
            m_com.StartVoltageMeasure(pin, trigger, delay, sampleNb, samplePeriod);
        }
    }
}
