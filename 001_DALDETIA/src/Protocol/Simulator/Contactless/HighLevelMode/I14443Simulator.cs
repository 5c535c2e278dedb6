/*
 * Declares the ISO 14443 operations shared by the Type A and Type B simulator interfaces, on top
 * of IClSimulator. These cover waiting for power-on or a start signal, reading frames and APDUs
 * from the reader, and answering with raw frames, R-APDUs or WTX requests. They also cover adding
 * and removing simulation rules. Frames, status words and rule buffers all travel as strings.
 */
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.Simulation;
using CSimProtocol = DALDETIA.CyriRia.Enumeration.Simulation.CSimProtocol;

namespace DALDETIA.Protocol.Simulator.Contactless.HighLevelMode
{
    #region Common interface

    public interface I14443Simulator : IClSimulator
    {
        bool IsSimuPending { get; }

        bool IsWaitingForSimEvent { get; }

        void WaitNStart(CSimProtocol protocol, CSimEvent[] eventMask, bool startSpy, int timeout);

        void WaitForPowerOn(int timeout);

        string GetRawFrame();

        string GetBufferedRawFrame();

        void SendRawFrame(string rawFrame);

        void SendRawFrameWithCRC(string rawFrame);

        string[] GetAPDU();

        /// <summary>
        /// The status word and the response data are passed separately, with SW1SW2 first.
        /// </summary>
        void SendRAPDU(string Sw1Sw2, string rApduData);

        void SendWTXRequest(byte mode, uint value);

        void NfcConfigure();

        string SimAddRule(CSimProtocol protocol, CSimEvent simEvent, int timing, int timingUnit,
                                  int executionCounter, int RFU1, int RFU2, int ruleDataType,
                                  int ruleDataSize, string ruleDataBuffer, int remoteOrderSize,
                                  string remoteOrder);


        void SimRemoveRule(CSimProtocol protocol, string ruleId);

        string CreateRuleDataBuffer(int param1, string buffer);
    }

    #endregion
}
