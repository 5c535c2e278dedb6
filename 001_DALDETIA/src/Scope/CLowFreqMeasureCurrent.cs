/*
 * Current measurement front end: every member forwards to the CComMeasure shared through
 * CLowFreqMeasureBase, either starting a sampled acquisition from a CMeasureConfig or from
 * explicit arguments, reading one averaged current, or fetching the samples once StartMeasure has
 * run.
 */
using System;
using System.Collections.Generic;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia;
using DALDETIA.SmartCard;

namespace DALDETIA.Scope
{
    internal class CLowFreqMeasureCurrent : CLowFreqMeasureBase, ILowFreqMeasureCurrent
    {
        #region Member
        private bool m_IsIccMonitorEnable = false;
        #endregion

        public CLowFreqMeasureCurrent(CComMeasure comMeasure, int minDelay, int maxDelay, int minPeriod, int maxPeriod,
          int maxSampleNb, List<CMeasurePin> availablePins, CMeasureTrigger[] availableTriggers)
            : base(comMeasure, minDelay, maxDelay, minPeriod, maxPeriod, maxSampleNb, availablePins, availableTriggers)
        {
        }

        /// <summary>
        /// The base-class delay, period and sample limits are not applied here; the config values
        /// go to the device layer as given.
        /// </summary>
        public override void StartMeasure(CMeasureConfig config)
        {
            m_com.StartCurrentMeasure(config.Pin, config.Range, config.Trigger, config.Delay, config.SampleNb, config.SamplePeriod);
        }

        public void StartMeasure(EPin pin, ECurrentRange range, uint trigger, int delay, int sampleNb, int samplePeriod)
        {
            m_com.StartCurrentMeasure(pin, range, trigger, delay, sampleNb, samplePeriod);
        }

        /// <summary>
        /// The byte is cast to ECurrentRange, so a value matching no named member is still passed
        /// on as that number.
        /// </summary>
        public int GetCurrent(EPin pin, byte range, int nbSample)
        {
            return m_com.GetCurrent(pin, (ECurrentRange)range, nbSample);
        }

        public int GetCurrent(EPin pin, ECurrentRange range, int nbSample)
        {
            return m_com.GetCurrent(pin, range, nbSample);
        }

        public override int[] GetMeasurements(out int average)
        {
            return m_com.GetCurrentMeasurements(out average);
        }

        /// <summary>
        /// Same retrieval as the override, with a timeout passed to the device layer.
        /// </summary>
        public int[] GetMeasurements(int average, int timeout)
        {
            return m_com.GetCurrentMeasurements(out average, timeout);
        }

        public int IccMonitor(EIccMonitorType type, ECurrentRange range)
        {
            return m_com.IccMonitor(type, range);
        }

        /// <summary>
        /// Plain flag on this object; setting it sends nothing to the device.
        /// </summary>
        public bool IsIccMonitorEnable
        {
            get { return m_IsIccMonitorEnable; }
            set { m_IsIccMonitorEnable = value; }
        }
    }
}
