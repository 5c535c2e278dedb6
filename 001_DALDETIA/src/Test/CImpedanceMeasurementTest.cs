using System;
using System.Collections.Generic;
using DALDETIA.Accessories;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.ContactLess;

namespace DALDETIA.Test
{
    public class CImpedanceMeasurementTest : IImpedanceMeasurementTest
    {
        /// <summary>
        /// These keys are shared with ImpedanceTestResult.GetInstanceFromDictionary; renaming one
        /// breaks the parsing on that side.
        /// </summary>
        public const string RealPartResultKey = "Real Part";
        public const string ImaginaryPartResultKey = "Imaginary Part";
        public const string ResistorResultKey = "Resistance";
        public const string CapacitorPartResultKey = "Capacitor Part";
        public const string VoltageResultKey = "Voltage";
        public const string CurrentResultKey = "Current";


        //Communication object
        CComTest m_comTest;
        CComConfig m_comConfig;

        /// <summary>
        /// Get the method required to perform a correct compensation (only for cable)
        /// </summary>
        /// <returns></returns>
        public EClCableCompensationMethod CompensationMethod { get; private set; }

        /// <summary>
        /// Get the cable needed for auto-calibration, which is also used for compensation
        /// </summary>
        /// <returns></returns>
        public ECableType CompensationCable { get; private set; }

        public bool SupportAutoCalibration { get; private set; }

        public bool SupportProgrammingHeadCompensation { get; private set; }

        EClImpedanceTestMode m_modeTest;
        public EClImpedanceTestMode ModeTest
        {
            get
            {
                return m_modeTest;
            }
            set
            {
                m_modeTest = value;
            }
        }

        /// <summary>
        /// Constructor of CImpedanceMeasurementTest class
        /// </summary>
        /// <param name="comTest"></param>
        /// <param name="comConfig"></param>
        public CImpedanceMeasurementTest(CComTest comTest, CComConfig comConfig,
            EClCableCompensationMethod compensationMethod, bool supportAutocalibration,
            bool supportProgrammingHeadCompensation, ECableType compensationCable)
        {
            m_comTest = comTest;
            m_comConfig = comConfig;
            CompensationMethod = compensationMethod;
            SupportAutoCalibration = supportAutocalibration;
            SupportProgrammingHeadCompensation = supportProgrammingHeadCompensation;
            CompensationCable = compensationCable;
        }

        #region IImpedanceMeasurementTest Members

        #region Measure

        /// <summary>
        /// Do an impedance measure
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, int> DoImpedanceMeasureTest(int level, EClImpedanceMeasurementMode mode)
        {
            Dictionary<string, int> result = new Dictionary<string, int>();

            // The field is raised only for the measurement and always set back to 0 below, unless
            // parsing or the call throws first.
            m_comConfig.SetFieldStrength(level);

            String[] measure = m_comTest.DoImpedanceMeasurementTest((int)mode);
            // Only a six-element reply is used; any other reply leaves the dictionary empty, not
            // partial.
            if (measure != null && measure.Length == 6)
            {
                // int.Parse throws on a non-numeric element, which skips the reset of the field
                // strength to 0.
                result.Add(RealPartResultKey, int.Parse(measure[0]));
                result.Add(ImaginaryPartResultKey, int.Parse(measure[1]));
                result.Add(ResistorResultKey, int.Parse(measure[2]));
                result.Add(CapacitorPartResultKey, int.Parse(measure[3]));
                result.Add(VoltageResultKey, int.Parse(measure[4]));
                result.Add(CurrentResultKey, int.Parse(measure[5]));
            }
            m_comConfig.SetFieldStrength(0);

            return result;
        }
        #endregion

        #region Cable Compensation

        /// <summary>
        /// Perform a Cable compensation for Impedance test cable
        /// </summary>
        public bool DoCableCompensationProcedure(EClCableCompensationStep step)
        {
            // Which step sequence to run depends on the method given to the constructor; for
            // BasedOnRealCable the step argument is ignored.
            switch (CompensationMethod)
            {
                // If the "old" methode of cable compensation is not supported, we are stuck
                case EClCableCompensationMethod.LegacyNotSupported:
                    throw new ArgumentException("This coupler does not support Cable compensation for impedance measurement.");

                // If this method is used, all the test are performed in one time
                case EClCableCompensationMethod.BasedOnRealCable:
                    // One call runs the whole compensation, so every step value returns the same
                    // result.
                    return m_comTest.DoCompensationProcedure(3, 2, 0, 0, 0);

                // It is up to the coupler to declare which is the prefered way to proceed cable compensation.
                case EClCableCompensationMethod.BasedOnInternalReference:

                    // The caller drives these steps one at a time and is responsible for their
                    // order.
                    switch(step)
                    {
                        case EClCableCompensationStep.ROpen:
                            return m_comTest.DoCompensationProcedure(4, 1, 0, 0, 0);

                        case EClCableCompensationStep.RShort:
                            // Only this step passes int.MaxValue as the fourth argument; it
                            // differs from ROffsetShort only in the third to fifth arguments.
                            return m_comTest.DoCompensationProcedure(5, 1, 0, int.MaxValue, 0);

                        case EClCableCompensationStep.ROffsetShort:
                            return m_comTest.DoCompensationProcedure(5, 1, 
                                1, 500, -3);

                        case EClCableCompensationStep.LShort:
                            return m_comTest.DoCompensationProcedure(5, 1, 2, 0, 0);

                        case EClCableCompensationStep.Storage:
                            return m_comTest.DoCompensationProcedure(6, 1, 0, 0, 0);

                        default:
                            throw new ArgumentException("Unexpected Impedance Cable Compensation Step");
                    }

                default:
                    throw new ArgumentException("Unrecognized compensation procedure method");
            }
        }
        #endregion

        #region Programming Head Compensation

        /// <summary>
        /// Store the value of impedance for reference of future compensation
        /// </summary>
        public bool StoreProgrammingHeadCompensation(Impedance.IImpedanceTestResult value)
        {
            // A missing result returns false and is not stored; this check comes before the
            // support check, so null input never throws.
            if (value == null || value.ComplexValue == null)
            {
                return false;
            }

            if (!SupportProgrammingHeadCompensation)
            {
                throw new ApplicationException("Cannot store Programming Head compensation");
            }

            // The raw tenth-of-unit integers are sent to the device, not the decimal values.
            return m_comTest.StoreCalibrationValue(value.ComplexValueTenth.Real, value.ComplexValueTenth.Imaginary,
                500, 0);
        }
        #endregion

        #region Auto-Calibration

        /// <summary>
        /// Run a auto-calibration to make sure the cable compensation is still valid
        /// </summary>
        public bool DoAutoCalibrationProcedure(int timeOutMs)
        {
            return m_comTest.DoAutoCalibrationProcedure(timeOutMs);
        }
        #endregion

        #endregion
    }
}
