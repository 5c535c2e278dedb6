/*
 * Declares the coupler-wide queries (EEPROM dump, licences, calibration date) and an enum whose
 * only member, CouplerCommon, names that interface with value 0.
 */
using System;
using System.Collections.Generic;
using DALDETIA.CyriRia.Enumeration;

namespace DALDETIA.Connect
{

    public enum EConnectInterface
    {
        CouplerCommon = 0
    }

    //============================================================================
    public interface ICouplerCommon
    {
        string EepromDump();

        [Obsolete("Use CCoupler.GetLicenses")]
        List<CLicense> GetLicenses();

        DateTime GetCalibrationDate();
    }
}
