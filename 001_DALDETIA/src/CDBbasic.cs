/*
 * Holds the couplers found under one serial number together with a resource ID. The motherboard
 * scan keys these by serial number, appends couplers to CouplerList, then builds one dataset from
 * each.
 */
using System.Collections.Generic;
using DALDETIA.Coupler;

namespace DALDETIA
{
    class CDBbasic
    {
        /// <summary>
        /// Starts empty and the getter hands out this same list, so callers add couplers to it in
        /// place.
        /// </summary>
        private List<ICoupler> m_couplerList = new List<ICoupler>();
        private int m_resourceID;
        private long m_serialNumber;

        internal CDBbasic(long serialNumber, int resourceID)
        {
            m_serialNumber = serialNumber;
            m_resourceID = resourceID;
        }

        internal List<ICoupler> CouplerList
        {
            get { return m_couplerList; }
            set { m_couplerList = value; }
        }

        internal int ResourceID
        {
            get { return m_resourceID; }
            set { m_resourceID = value; }
        }

        internal long SerialNumber
        {
            get { return m_serialNumber; }
            set { m_serialNumber = value; }
        }
    }
}
