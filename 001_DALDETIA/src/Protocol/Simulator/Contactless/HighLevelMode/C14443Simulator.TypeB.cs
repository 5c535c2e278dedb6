/*
 * Type B counterpart of the Type A simulator. It loads an ATQB, waits for the session start,
 * returns the ATTRIB frame as hex and maps raw event codes to Type B events.
 */
namespace DALDETIA.Protocol.Simulator.Contactless.HighLevelMode
{
    using DALDETIA.CyriRia;
    using DALDETIA.CyriRia.Enumeration.Simulation;
    using MPModel.Conversions;

    public class C14443Simulator_TypeB : C14443Simulator, I14443Simulator_TypeB, I14443Simulator, IClSimulator
    {
        public C14443Simulator_TypeB(CComContactlessSimulatorHighLevelMode comSimulator) : base(comSimulator, CSimEvent.GetTypeBEvents)
        {
        }

        /// <summary>
        /// Parameters are loaded after Close and before WaitNStart, so they are in place when
        /// waiting starts.
        /// </summary>
        public void WaitForSimulationStartSignal(int timeout, string ATQB, CSimEvent[] events)
        {
            Close();
            Set14443BInitParameters(ATQB);
            this.WaitNStart(CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL), events, true, timeout);
        }

        public void Set14443BInitParameters(string ATQB)
        {
            // The byte count is the ATQB hex length halved; a null ATQB throws
            // NullReferenceException.
            this.m_comSimulator.Set14443BInitParameters(ATQB.Length / 2, ATQB);
        }

        public string GetAttrib()
        {
            return CHexTools.ConvertBytesToHexString(this.m_comSimulator.GetAttrib());
        }

        public override CSimEvent WaitSimEvent(int timeout)
        {
            CSimProtocol protocol;
            // The reported protocol is not used; only the 14443 protocol is waited on.
            int result = this.m_comSimulator.WaitSimEvent(timeout, new CSimProtocol[] { CSimProtocol.GetSimProtocolFromValue(CSimProtocol.CL_14443_PROTOCOL) }, out protocol);
            return CSimEvent.GetFromValue_TypeB(result);
        }

        public override CSimEvent WaitForSimEvent(CSimEvent expectedEvent, int timeout)
        {
            return this.WaitForSimEvent(new CSimEvent[] { expectedEvent }, timeout);
        }
    }
}
