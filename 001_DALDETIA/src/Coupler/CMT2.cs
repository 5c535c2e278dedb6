using DALDETIA.Config;
using DALDETIA.Coupler.PhysicalParams;
using MPModel.Interfaces;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Driver model of the MT2 reader: an MT1 with its own physical parameters.
    /// </summary>
    public class CMT2 : CMT1
    {
        /// <summary>
        /// Returned by Name.
        /// </summary>
        public new const string NAME = "MT2";

        private CConfigInterfaces m_configInterfaces;

        public CMT2(byte couplerNumber, int resourceID, ISynchCommunicator communicator)
            : base(couplerNumber, resourceID, communicator)
        {
        }

        public override string Name
        {
            get { return NAME; }
        }

        /// <summary>
        /// Built on first access, with the MT2 physical parameters.
        /// </summary>
        internal override object ConfigInterfaces
        {
            get { return m_configInterfaces ?? (m_configInterfaces = new CConfigInterfaces(this)); }
        }

        /// <summary>
        /// Same interfaces as MT1: the contactless types and pins C1, C3 and C7.
        /// </summary>
        private class CConfigInterfaces
        {
            private CContactLessPhysicalParams m_paramsCL;
            private CContactPhysicalParams m_params;

            internal CConfigInterfaces(ICoupler attachedCoupler)
            {
                m_paramsCL = new CMT2PhysicalParamsContactless(attachedCoupler);
                m_params = new CMT2PhysicalParamsContact(attachedCoupler);
            }

            public IConfigInterface Antenna { get { return m_paramsCL.Configuration[EConfigInterface.Antenna]; } }
            public IConfigInterface TypeA { get { return m_paramsCL.Configuration[EConfigInterface.TypeA]; } }
            public IConfigInterface TypeB { get { return m_paramsCL.Configuration[EConfigInterface.TypeB]; } }
            public IConfigInterface Felica { get { return m_paramsCL.Configuration[EConfigInterface.Felica]; } }
            public IConfigInterface Vicinity { get { return m_paramsCL.Configuration[EConfigInterface.Vicinity]; } }
            public IConfigInterface PinC1 { get { return m_params.PinConfiguration[EConfigInterface.PinC1]; } }
            public IConfigInterface PinC3 { get { return m_params.PinConfiguration[EConfigInterface.PinC3]; } }
            public IConfigInterface PinC7 { get { return m_params.PinConfiguration[EConfigInterface.PinC7]; } }
        }
    }
}
