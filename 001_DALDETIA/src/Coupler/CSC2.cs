using System.Collections.Generic;

using DALDETIA.Config;
using MPModel.Interfaces;
using DALDETIA.CyriRia.Enumeration;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// SC2 Coupler Class definition: an SC1 with its own physical parameters and licences (and the
    /// SPI option, see CSPIConfigModel).
    /// </summary>
    public class CSC2 : CSC1
    {
        /// <summary>
        /// Coupler name definition
        /// </summary>
        public new const string NAME = "SC2";

        private CConfigInterfaces m_configInterfaces;
        private List<CLicense> m_available_licenses;

        /// <summary>
        /// Creates a CSC2 coupler instance
        /// </summary>
        /// <param name="couplerNumber">Coupler number</param>
        /// <param name="resourceID">Resource local identifier</param>
        /// <param name="SimulatorResourceID">Simulator resource local identifier</param>
        public CSC2(byte couplerNumber, int resourceID, int SimulatorResourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, SimulatorResourceID, communicator)
        {
        }

        /// <summary>
        /// Name of the coupler
        /// </summary>
        public override string Name
        {
            get { return CSC2.NAME; }
        }

        /// <summary>
        /// Built on first access, with the SC2 physical parameters.
        /// </summary>
        internal override object ConfigInterfaces
        {
            get { return m_configInterfaces ?? (m_configInterfaces = new CConfigInterfaces(this)); }
        }

        /// <summary>
        /// Licences registered for the "SC2" device name, read once.
        /// </summary>
        internal override List<CLicense> AvailableLicenses
        {
            get { return m_available_licenses ?? (m_available_licenses = CLicense.GetLicensesForDevice(NAME)); }
        }

        /// <summary>
        /// Manages physical configuration interfaces (same pins as SC1)
        /// </summary>
        private class CConfigInterfaces
        {
            private CContactPhysicalParams m_params;

            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                m_params = new CSC2PhysicalParams(attachedCoupler);
            }

            public IConfigInterface PinC3 { get { return m_params.PinConfiguration[EConfigInterface.PinC3]; } }
            public IConfigInterface PinC4 { get { return m_params.PinConfiguration[EConfigInterface.PinC4]; } }
            public IConfigInterface PinC6 { get { return m_params.PinConfiguration[EConfigInterface.PinC6]; } }
            public IConfigInterface PinC7 { get { return m_params.PinConfiguration[EConfigInterface.PinC7]; } }
            public IConfigInterface PinC8 { get { return m_params.PinConfiguration[EConfigInterface.PinC8]; } }
        }
    }
}
