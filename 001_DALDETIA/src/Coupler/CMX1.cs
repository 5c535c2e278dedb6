using System.Collections.Generic;
using DALDETIA.CyriRia.Enumeration;
using MPModel.Interfaces;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Proxy class to manipulate the MX1 coupler: an MC1 with its own physical parameters.
    /// </summary>
    public class CMX1 : CMC1
    {
        /// <summary>
        /// Name of the coupler
        /// </summary>
        public new const string NAME = "MX1";

        private CConfigInterfaces m_configInterfaces;
        private List<CLicense> m_available_licenses;

        public CMX1(byte couplerNumber, int resourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
        }

        /// <summary>
        /// Method to get the name of the coupler
        /// </summary>
        public override string Name
        {
            get { return NAME; }
        }

        /// <summary>
        /// Built on first access, with the MX1 physical parameters.
        /// </summary>
        internal override object ConfigInterfaces
        {
            get { return m_configInterfaces ?? (m_configInterfaces = new CConfigInterfaces(this)); }
        }

        /// <summary>
        /// Licences registered for the "MX1" device name (the SWP settings need LICENSE_SWP), read
        /// once.
        /// </summary>
        internal override List<CLicense> AvailableLicenses
        {
            get { return m_available_licenses ?? (m_available_licenses = CLicense.GetLicensesForDevice(NAME)); }
        }

        /// <summary>
        /// Config interfaces
        /// </summary>
        private class CConfigInterfaces : CAbstractConfigContact
        {
            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                m_coupler = attachedCoupler;
                m_params = new CMX1PhysicalParams(attachedCoupler);
            }
        }
    }
}
