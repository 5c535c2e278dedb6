using System;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.ContactLess.Qi;

namespace DALDETIA.Protocol.RQiCommon
{
    /// <summary>
    /// Base for the wireless-charging test hardware wrappers. It forwards board identity, FPGA
    /// version and calibration calls to the ComQi given by the subclass.
    /// </summary>
    public abstract class RQi : IRQi
    {
        #region Construction

        protected RQi(ComQi comQi)
        {
            CommunicationQi = comQi;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter is private, so the communication object set at construction cannot be
        /// replaced.
        /// </summary>
        protected ComQi CommunicationQi { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Reads selected information from the FPGA.
        /// </summary>
        /// <returns>the part number</returns>
        public string ReadDaughterBoardPartNumber()
        {
            return CommunicationQi.ReadDaughterBoardPartNumber();
        }

        /// <summary>
        /// Reads selected information from the FPGA.
        /// </summary>
        /// <returns>the card serial number.</returns>
        public string ReadDaughterBoardCardNumber()
        {
            return CommunicationQi.ReadDaughterBoardCardNumber();
        }

        /// <summary>
        /// Reads selected information from the FPGA.
        /// </summary>
        /// <returns>the card hardware revision.</returns>
        public string ReadDaughterBoardCardRevision()
        {
            return CommunicationQi.ReadDaughterBoardCardRevision();
        }

        /// <summary>
        /// Reads selected information from the FPGA.
        /// </summary>
        /// <returns>the part number</returns>
        public string ReadMotherBoardPartNumber()
        {
            return CommunicationQi.ReadMotherBoardPartNumber();
        }

        /// <summary>
        /// Reads selected information from the FPGA.
        /// </summary>
        /// <returns>the card serial number.</returns>
        public string ReadMotherBoardCardNumber()
        {
            return CommunicationQi.ReadMotherBoardCardNumber();
        }

        /// <summary>
        /// Reads selected information from the FPGA.
        /// </summary>
        /// <returns>the card hardware revision.</returns>
        public string ReadMotherBoardCardRevision()
        {
            return CommunicationQi.ReadMotherBoardCardRevision();
        }

        /// <summary>
        /// Reads selected information from the FPGA.
        /// </summary>
        /// <returns>the FPGA version.</returns>
        public float GetFpgaVersion()
        {
            float version;
            // The result of TryParse is ignored, so a version string that does not parse comes
            // back as 0. Parsing uses the current culture, so "1.5" can fail or give a different
            // value under a culture that uses a comma as decimal separator.
            float.TryParse(CommunicationQi.GetFpgaVersion(), out version);

            return version;
        }

        /// <summary>
        /// Reads selected information from the FPGA.
        /// </summary>
        /// <returns>the FPGA version.</returns>
        public string GetFpgaQiDeviceVersion()
        {
            // This returns the same raw string that GetFpgaVersion parses, so it can be used when
            // the version is not a plain number.
            return CommunicationQi.GetFpgaVersion();
        }

        /// <summary>
        /// Reads the serial number present on the equipment being tested.
        /// </summary>
        /// <returns>The serial number.</returns>
        public string ReadSerialNumber()
        {
            return CommunicationQi.ReadSerialNumber();
        }

        /// <summary>
        /// Sets the given coil loss coefficient.
        /// </summary>
        /// <param name="ant"> Antenna to set.</param>
        /// <param name="lossCoeff">Loss Coefficent value(number and mantissa).</param>
        public void StoreCoilLossCoefficient(EQiCalAntenna ant, ImpedanceLossCoeffValue lossCoeff)
        {
            CommunicationQi.StoreCoilLossCoefficient(ant, lossCoeff);
        }

        /// <summary>
        /// Sets the given cable loss coefficient.
        /// </summary>
        /// <param name="ant"> Antenna to set.</param>
        /// <param name="lossCoeff">Loss Coefficent value(number and mantissa).</param>
        public void StoreCableLossCoefficient(EQiCalAntenna ant, ImpedanceLossCoeffValue lossCoeff)
		{
            CommunicationQi.StoreCableLossCoefficient(ant, lossCoeff);
        }

        /// <summary>
        /// Performs mother board EEPROM dump.
        /// </summary>
        /// <returns>The status of the dump.</returns>
        public string MotherboardEepromDump()
        {
            return CommunicationQi.MotherboardEepromDump();
        }

        /// <summary>
        /// Read calibration date.
        /// </summary>
        /// <returns>Calibration date</returns>
        public DateTime GetCalibrationDate()
        {
            return CommunicationQi.ReadCalibrationDate();
        }
        #endregion
    }
}
