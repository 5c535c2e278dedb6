/*
 * Groups the TC2 protocol layers behind lazy getters: ISO 7816 high and low level, a contact
 * sequencer, USB high and low level, card detection, asynchronous and miscellaneous. The
 * constructor only stores the ISO channel, the config channel and the coupler. Each getter builds
 * its object from some of these on its first read and returns the cached one afterwards. No getter
 * reads another, so the properties can be used in any order.
 */
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.Protocol;
using DALDETIA.Protocol.Sequencer;
using DALDETIA.Scope;
using DALDETIA.Test;
using DALDETIA.Test.OpenShort;

namespace DALDETIA.Coupler
{
    public partial class CTC2
    {
        private class CProtocolInterfaces
        {
            #region Private variables
            private CComIso m_comIso;
            private CComConfig m_comConfig;
            private ICoupler m_coupler;
            private CR7816 m_R7816;
            private CR7816Ll m_R7816Ll;
            private CContactSequencer m_sequencer;
            private CRUsb m_RUsb;
            private CRUsbLl m_RUsbLl;
            private CRCardDetect m_RCardDetect;
            private CRAsynchronous m_RAsynchonous;
            private CRMisc m_misc;
            #endregion Private variables

            #region Constructor
            internal CProtocolInterfaces(CComIso comIso, CComConfig comConfig, ICoupler coupler)
            {
                m_comIso = comIso;
                m_comConfig = comConfig;
                m_coupler = coupler;
            }
            #endregion Constructor

            #region Public Properties
            /// <summary>
            /// The only layer built from both channels. The low-level ISO and card-detect layers
            /// take just the ISO channel, and RMisc takes just the config channel.
            /// </summary>
            public CR7816 R7816
            {
                get
                {
                    if (m_R7816 == null)
                    {
                        m_R7816 = new CR7816(m_comIso, m_comConfig);
                    }
                    return m_R7816;
                }
            }

            public CR7816Ll R7816Ll
            {
                get
                {
                    if (m_R7816Ll == null)
                    {
                        m_R7816Ll = new CR7816Ll(m_comIso);
                    }
                    return m_R7816Ll;
                }
            }

            /// <summary>
            /// The sequencer, USB and asynchronous layers receive the coupler itself rather than a
            /// channel.
            /// </summary>
            public CContactSequencer Sequencer
            {
                get
                {
                    if (m_sequencer == null)
                    {
                        m_sequencer = new CContactSequencer(m_coupler);
                    }
                    return m_sequencer;
                }
            }         

            public CRUsb RUsb
            {
                get
                {
                    if (m_RUsb == null)
                    {
                        m_RUsb = new CRUsb(m_coupler);                        
                    }
                    return m_RUsb;
                }
            }

            public CRUsbLl RUsbLl
            {
                get
                {
                    if (m_RUsbLl == null)
                    {
                        m_RUsbLl = new CRUsbLl(m_coupler);
                        // Set once, right after creation, so every user of this cached instance
                        // sees a programmable reset duration.
                        m_RUsbLl.IsResetDurationProgrammable = true;
                    }
                    return m_RUsbLl;
                }
            }

            public CRCardDetect RCardDetect
            {
                get
                {
                    if (m_RCardDetect == null)
                    {
                        m_RCardDetect = new CRCardDetect(m_comIso);
                    }
                    return m_RCardDetect;
                }
            }

            public CRAsynchronous RAsynchronous
            {
                get
                {
                    if (m_RAsynchonous == null)
                    {
                        m_RAsynchonous = new CRAsynchronous(m_coupler);
                    }
                    return m_RAsynchonous;
                }
            }

            public CRMisc RMisc
            {
                get
                {
                    if(m_misc == null)
                    {
                        m_misc = new CRMisc(m_comConfig);
                    }

                    return m_misc;
                }
            }
            #endregion Public Properties
        }
    }
}
