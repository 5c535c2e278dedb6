/*
 * Carries the CPhysicalProperty whose Value or ParametersValue changed to ValueChangedEvent
 * handlers; CPhysicalProperty passes itself in.
 */
using System;

namespace DALDETIA.Config
{
    public class CPhysicalPropertyEventArgs : EventArgs
    {
        public CPhysicalPropertyEventArgs(CPhysicalProperty parameter)
        {
            m_electricalParam = parameter;
        }

        private CPhysicalProperty m_electricalParam = null;
        public CPhysicalProperty ElectricalParameter
        {
            get
            {
                return m_electricalParam;
            }
            set
            {
                m_electricalParam = value;
            }
        }
    }
}
