/*
 * Holds two value types for device data. SCouplerInfo carries a coupler's driver version, module
 * ID, FPGA value and revision, and SSwpCurrentMeasurementResult carries a sample count with
 * average, maximum and minimum current. Both are structs whose properties read and write private
 * fields without checks. Copies are independent, so setting a property on a copy leaves the
 * original unchanged.
 */
using System;

namespace DALDETIA.CyriRia
{
    #region SCppInfo

    public struct SCouplerInfo
    {
        /// <summary>
        /// The three-argument form leaves FpgaRevision at 0.
        /// </summary>
        public SCouplerInfo(String driverVersion, Int32 moduleID, Int32 fpgaVersion)
        {
            _couplerDriverVersion = driverVersion;
            _moduleID = moduleID;
            _fpgaVersion = fpgaVersion;
            _fpgaRevision = 0;
        }

        public SCouplerInfo(String driverVersion, Int32 moduleID, Int32 fpgaVersion, Int32 fpgaRevision)
        {
            _couplerDriverVersion = driverVersion;
            _moduleID = moduleID;
            _fpgaVersion = fpgaVersion;
            _fpgaRevision = fpgaRevision;
        }

        public String CouplerDriverVersion
        {
            get { return _couplerDriverVersion; }
            set { _couplerDriverVersion = value; }
        }

        public Int32 ModuleID
        {
            get { return _moduleID; }
            set { _moduleID = value; }
        }

        /// <summary>
        /// ModuleConfig reads and writes the value passed to the constructors as fpgaVersion.
        /// </summary>
        public Int32 ModuleConfig
        {
            get { return _fpgaVersion; }
            set { _fpgaVersion = value; }
        }

        public Int32 FpgaRevision
        {
            get { return _fpgaRevision; }
            set { _fpgaRevision = value; }
        }

        #region Fields

        private String _couplerDriverVersion;
        private Int32 _moduleID;
        private Int32 _fpgaVersion;
        private Int32 _fpgaRevision;

        #endregion
    }

    #endregion

    #region SSwpCurrentMeasureResult

    public struct SSwpCurrentMeasurementResult
    {
        /// <summary>
        /// Structure used to store current measure result after an SWP power request or an SWP event.
        /// </summary>
        /// <param name="sampleNb">The number of measures taken to compute the average current.</param>
        /// <param name="average">The average current in μA.</param>
        /// <param name="maximum">The maximum current in μA.</param>
        /// <param name="minimum">The minimum current in μA.</param>
        public SSwpCurrentMeasurementResult(Int32 sampleNb, Int32 average, Int32 maximum, Int32 minimum)
        {
            m_sampleNb = sampleNb;
            m_average = average;
            m_maximum = maximum;
            m_minimum = minimum;
        }

        public Int32 SampleNb
        {
            get { return m_sampleNb; }
            set { m_sampleNb = value; }
        }

        public Int32 Average
        {
            get { return m_average; }
            set { m_average = value; }
        }

        public Int32 Maximum
        {
            get { return m_maximum; }
            set { m_maximum = value; }
        }

        public Int32 Minimum
        {
            get { return m_minimum; }
            set { m_minimum = value; }
        }

        #region Fields

        /// <summary>
        /// Nothing checks that Minimum ≤ Average ≤ Maximum or that SampleNb is positive;
        /// default(SSwpCurrentMeasurementResult) has all four values at 0.
        /// </summary>
        private Int32 m_sampleNb;
        private Int32 m_average;
        private Int32 m_maximum;
        private Int32 m_minimum;

        #endregion
    }

    #endregion
}
