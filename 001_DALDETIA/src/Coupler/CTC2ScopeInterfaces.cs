/*
 * Describes and serves the TC2 measurement features: low-frequency current and voltage sampling,
 * burst sampling and the spy. The range, period, trigger and event tables are fixed per instance
 * and handed to the measure objects, each of which is built on its first read and then cached. All
 * four share the one measure channel given to the constructor. The low-frequency limits come from
 * the constants of the outer CTC2. Creating this group also turns spy mode off on a non-virtual
 * coupler.
 */
using System.Collections.Generic;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.Protocol;
using DALDETIA.Scope;
using DALDETIA.SmartCard;
using DALDETIA.Tools;

namespace DALDETIA.Coupler
{
    public partial class CTC2
    {
        private class CScopeInterfaces
        {
            #region Private variables
            private CComMeasure m_comMeasure;
            private CLowFreqMeasureCurrent m_lowFreqMeasureCurrent;
            private CLowFreqMeasureVoltage m_lowFreqMeasureVoltage;
            private CBurstMeasure m_burstMeasure;
            private CSpy m_spy;
            private ICoupler m_coupler;

            ///////////////////////////////////////////////////////
            // FAST MEASURE
            // Current range
            private ECurrentRange[] C1_RANGES = new ECurrentRange[] { ECurrentRange.Maxi500mA, ECurrentRange.Maxi50mA, ECurrentRange.Maxi5mA, ECurrentRange.Maxi500uA, ECurrentRange.Maxi50uA };
            /// <summary>
            /// Vcc, using the list above, can be read on five current ranges from 500 mA down to 50
            /// uA. Every other pin can only use the two lowest ranges, 500 uA and 50 uA.
            /// </summary>
            private ECurrentRange[] C2_TO_C8_RANGES = new ECurrentRange[] { ECurrentRange.Maxi500uA, ECurrentRange.Maxi50uA };

            // Burst mode            
            // Sample numbers
            private int[] BURST_SAMPLE_NB = new int[] { 65536, 131072, 262144, 524288 };

            // Sample period
            private int[] BURST_PERIOD = new int[] { 40, 100, 200, 400, 1000, 2000, 4000 };

            // Trigger configurations
            private EMeasureTrigger[] BURST_TRIGGER = new EMeasureTrigger[] { 
                EMeasureTrigger.ClkFrontUp,         EMeasureTrigger.ClkFrontDown,
                EMeasureTrigger.ClkOut1FrontUp,     EMeasureTrigger.ClkOut1FrontDown,
                EMeasureTrigger.ClkOut2FrontUp,     EMeasureTrigger.ClkOut2FrontDown,
                EMeasureTrigger.ClkOut3FrontUp,     EMeasureTrigger.ClkOut3FrontDown,
                EMeasureTrigger.IccFrontUp,         EMeasureTrigger.IccFrontDown,
                EMeasureTrigger.IccPinFrontUp,      EMeasureTrigger.IccPinFrontDown,
                EMeasureTrigger.RstFrontUp,         EMeasureTrigger.RstFrontDown,
                EMeasureTrigger.IoFrontDown,        EMeasureTrigger.IoFrontUp,
                EMeasureTrigger.Io13US0FrontDown,   EMeasureTrigger.Io13US0FrontUp
            };

            // Trigger Out configurations
            private ESpyTriggerOut[] BURST_TRIGGER_OUT = new ESpyTriggerOut[] 
            {
                ESpyTriggerOut.NoTriggerOut                                
            };

            /// <summary>
            /// Events the spy is built with. The burst sample counts above are the powers of two
            /// from 65536 to 524288.
            /// </summary>
            private ESpyEvents[] SPY_EVENTS = new ESpyEvents[] 
            {
                ESpyEvents.Clock, ESpyEvents.Clock1, ESpyEvents.Clock2, ESpyEvents.Clock3,
                ESpyEvents.Vcc, ESpyEvents.Reset, ESpyEvents.IO, ESpyEvents.Io13US0, ESpyEvents.Iccd, ESpyEvents.IccTot,
                ESpyEvents.IO_13US_1, ESpyEvents.IccPin
            };
            #endregion Private variables

            /// <summary>
            /// Bounds passed to CBurstMeasure alongside the BURST_PERIOD list; all of that list's
            /// values, 40 to 4000, lie inside 40 to 5000.
            /// </summary>
            private int MIN_BURST_SAMPLE_PERIOD = 40;
            private int MAX_BURST_SAMPLE_PERIOD = 5000;

            #region Protected methods
            /// <summary>
            /// Spy mode is switched off only for a non-null, non-virtual coupler. Any exception
            /// from that call is swallowed, so the group is still created and cached by
            /// ScopeInterfaces, and the call is not repeated on later reads.
            /// </summary>
            internal CScopeInterfaces(CComMeasure comMeasure, ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
                m_comMeasure = comMeasure;
                try
                {
                    if (m_coupler != null && !m_coupler.IsVirtual)
                    {
                        comMeasure.SetSpyMode(false);
                    }
                }
                catch (System.Exception)
                { }
            }
            #endregion Protected methods

            #region Public Properties
            public CLowFreqMeasureCurrent MeasureCurrent
            {
                get
                {
                    if (m_lowFreqMeasureCurrent == null)
                    {
                        // Each CreateMultipleRange call receives the range list that matches its
                        // pin.
                        List<CMeasurePin> measurableCurrentPins = new List<CMeasurePin>(SLOW_CURRENT_PINS_NB);
                        measurableCurrentPins.Add(new CMeasurePin(EPin.Vcc, CScopeTools.CreateMultipleRange(C1_RANGES)));
                        measurableCurrentPins.Add(new CMeasurePin(EPin.C1, CScopeTools.CreateMultipleRange(C2_TO_C8_RANGES)));
                        measurableCurrentPins.Add(new CMeasurePin(EPin.C2, CScopeTools.CreateMultipleRange(C2_TO_C8_RANGES)));
                        measurableCurrentPins.Add(new CMeasurePin(EPin.C3, CScopeTools.CreateMultipleRange(C2_TO_C8_RANGES)));
                        measurableCurrentPins.Add(new CMeasurePin(EPin.C5, CScopeTools.CreateMultipleRange(C2_TO_C8_RANGES)));
                        measurableCurrentPins.Add(new CMeasurePin(EPin.C6, CScopeTools.CreateMultipleRange(C2_TO_C8_RANGES)));
                        measurableCurrentPins.Add(new CMeasurePin(EPin.C7, CScopeTools.CreateMultipleRange(C2_TO_C8_RANGES)));
                        // Limits passed here: delay 0 to 20000000, sample period 5 to 2560, at
                        // most 8192 samples, and triggers taken from
                        // CMeasureTrigger.MeasureTriggerList.
                        m_lowFreqMeasureCurrent = new CLowFreqMeasureCurrent(m_comMeasure, MIN_DELAY_MEASURE, MAX_DELAY_MEASURE,
                            MIN_SAMPLE_PERIOD, MAX_SAMPLE_PERIOD, MAX_SAMPLE_COUNT, measurableCurrentPins, CMeasureTrigger.MeasureTriggerList);
                        // Icc monitoring is turned on for the current measure only, once, just
                        // after it is constructed.
                        m_lowFreqMeasureCurrent.IsIccMonitorEnable = true;
                    }
                    return m_lowFreqMeasureCurrent;
                }
            }

            public CLowFreqMeasureVoltage LowFreqMeasureVoltage
            {
                get
                {
                    if (m_lowFreqMeasureVoltage == null)
                    {
                        List<CMeasurePin> measurableVoltagePins = new List<CMeasurePin>(SLOW_VOLTAGE_PINS_NB);
                        // Voltage pins are given no range (null), unlike the current pins.
                        measurableVoltagePins.Add(new CMeasurePin(EPin.Vcc, null));
                        measurableVoltagePins.Add(new CMeasurePin(EPin.C1, null));
                        measurableVoltagePins.Add(new CMeasurePin(EPin.C2, null));
                        measurableVoltagePins.Add(new CMeasurePin(EPin.C3, null));
                        measurableVoltagePins.Add(new CMeasurePin(EPin.C5, null));
                        measurableVoltagePins.Add(new CMeasurePin(EPin.C6, null));
                        measurableVoltagePins.Add(new CMeasurePin(EPin.C7, null));

                        m_lowFreqMeasureVoltage = new CLowFreqMeasureVoltage(m_comMeasure, MIN_DELAY_MEASURE, MAX_DELAY_MEASURE,
                            MIN_SAMPLE_PERIOD, MAX_SAMPLE_PERIOD, MAX_SAMPLE_COUNT, measurableVoltagePins, CMeasureTrigger.MeasureTriggerList);                        
                    }
                    return m_lowFreqMeasureVoltage;
                }
            }

            public CBurstMeasure BurstMeasure
            {
                get
                {
                    if (m_burstMeasure == null)
                    {
                        // Only Vcc is sampled in burst mode, with the same five ranges as the slow
                        // current measure.
                        CMeasurePin[] burstCurrentPins = new CMeasurePin[BURST_CURRENT_PINS_NB];
                        burstCurrentPins[0] = new CMeasurePin(EPin.Vcc, CScopeTools.CreateMultipleRange(C1_RANGES));

                        // A zero-length array rather than null, so the burst measure receives an
                        // empty voltage pin set.
                        CMeasurePin[] burstVoltagePins = new CMeasurePin[BURST_VOLTAGE_PINS_NB];

                        // Sample counts and periods are passed as fixed lists. The final argument
                        // is a null typed as CBurstSampleCount[], so no sample-count table is
                        // supplied.
                        m_burstMeasure = new CBurstMeasure(m_comMeasure, MIN_DELAY_MEASURE, MAX_DELAY_MEASURE, 
                            BURST_SAMPLE_NB, BURST_PERIOD, BURST_TRIGGER, BURST_TRIGGER_OUT, 
                            burstCurrentPins, burstVoltagePins, MIN_BURST_SAMPLE_PERIOD, MAX_BURST_SAMPLE_PERIOD, (CBurstSampleCount[])null);
                    }
                    return m_burstMeasure;
                }
            }

            public CSpy Spy
            {
                get
                {
                    if (m_spy == null)
                    {
                        // The spy reuses BURST_TRIGGER_OUT, so NoTriggerOut is its only
                        // trigger-output choice. It receives the coupler as well as the measure
                        // channel.
                        m_spy = new CSpy(m_comMeasure, SPY_EVENTS, BURST_TRIGGER_OUT, m_coupler);
                    }
                    return m_spy;
                }
            }
            #endregion Public Properties
        }
    }
}
