/*
 * Common Qi board queries: part number, card number and revision for daughter and mother boards,
 * FPGA version, serial number, coil and cable loss coefficient storage, EEPROM dump and
 * calibration date.
 */
using System;
using DALDETIA.CyriRia.Enumeration.ContactLess.Qi;

namespace DALDETIA.Protocol.RQiCommon
{
    public interface IRQi
    {
        string ReadDaughterBoardPartNumber();
        string ReadDaughterBoardCardNumber();
        string ReadDaughterBoardCardRevision();
        string ReadMotherBoardPartNumber();
        string ReadMotherBoardCardNumber();
        string ReadMotherBoardCardRevision();
        /// <summary>
        /// Marked Obsolete; GetFpgaQiDeviceVersion replaces it and returns a string instead of a
        /// float.
        /// </summary>
        [Obsolete("Use GetFpgaQiDeviceVersion")]
        float GetFpgaVersion();
        string GetFpgaQiDeviceVersion();
        string ReadSerialNumber();
        void StoreCoilLossCoefficient(EQiCalAntenna ant, ImpedanceLossCoeffValue lossCoeff);
        void StoreCableLossCoefficient(EQiCalAntenna ant, ImpedanceLossCoeffValue lossCoeff);
        string MotherboardEepromDump();
        DateTime GetCalibrationDate();
    }
}
