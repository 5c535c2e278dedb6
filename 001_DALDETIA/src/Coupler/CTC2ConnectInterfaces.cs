/*
 * Holds the TC2 connect helpers. The constructor stores the common-command channel and the
 * coupler. CouplerCommon builds one CCouplerCommon from the coupler on its first read and returns
 * that same instance on every later read.
 */
using DALDETIA.Connect;
using DALDETIA.CyriRia;

namespace DALDETIA.Coupler
{
    public partial class CTC2
    {
        private class CConnectInterfaces
        {
            private CCouplerCommon m_couplerCommon;
            private CComCouplerCommon m_comCouplerCommon;
            private ICoupler m_coupler;

            internal CConnectInterfaces(CComCouplerCommon comCouplerCommon, ICoupler icoupler)
            {
                m_comCouplerCommon = comCouplerCommon;
                m_coupler = icoupler;
            }

            public CCouplerCommon CouplerCommon
            {
                get
                {
                    if (m_couplerCommon == null)
                    {
                        m_couplerCommon = new CCouplerCommon(m_coupler);                        
                    }
                    return m_couplerCommon;
                }
            }
        }
    }
}
