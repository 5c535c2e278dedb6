using System;
using System.Collections.Generic;
using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration;

namespace DALDETIA.Connect
{
    /// <summary>
    /// Coupler-common connect interface of a coupler, over the coupler's CComCouplerCommon.
    /// </summary>
    public class CCouplerCommon : ICouplerCommon
    {
        private readonly ICoupler m_coupler;

        public CCouplerCommon(ICoupler coupler)
        {
            m_coupler = coupler;
        }

        public string EepromDump()
        {
            return m_coupler.EepromDump();
        }

        [Obsolete("Use CCoupler.GetLicenses")]
        public List<CLicense> GetLicenses()
        {
            return m_coupler.GetLicenses();
        }

        public DateTime GetCalibrationDate()
        {
            return ((CCoupler)m_coupler).ComCouplerCommon.GetCalibrationDate();
        }
    }
}
