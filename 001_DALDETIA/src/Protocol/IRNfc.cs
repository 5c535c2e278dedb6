/*
 * Extends IR14443 with NFC operations. These are configuring mode, type and transmit data rate,
 * poll and selection requests, data exchange, the Atr/Dsl/Rsl/Dep/Psl/WakeUp requests, RF
 * collision avoidance, and target-side frame sending and waiting.
 */
using DALDETIA.Annotations;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.CyriRia.Enumeration.ContactLess.NFC;
using DALDETIA.SmartCard;

namespace DALDETIA.Protocol
{
    //! Interface sur contactless NFC (type Dep)
    public interface IRNfc : IR14443
    {
        #region Interface

        void NfcConfigure(EClNfcComMode mode, EClNfcComType Type, EClDataRateTx DataRate);

        string SensReq();

        string AllReq();

        string[] SddReq();

        int SelReq(string Nfcid1, int Nfcid1Size);

        void SlpReq();

        string[] PollReq(int SystemCode, int Rc, int Tsn);

        string[] ExchangeNfcData(string DataToSend, int NbByteToSend);

        string[] AtrReq(int NbByteToSend, string DataToSend);

        void DslReq();

        void RslReq();

        string[] DepReq(string DataToSend, int NbByteToSend);

        void PslReq(string brs, string fsl);

        void WakeUpReq(string NFCID3t);

        /// <summary>
        /// Both collision avoidance overloads carry UsedImplicitly, marking them as used even where
        /// no direct call is seen, so keep them when pruning.
        /// </summary>
        [UsedImplicitly]
        void PerformRfCollisionAvoidance(int value);

        [UsedImplicitly]
        void PerformRfCollisionAvoidance(int unit, int value);

        void SendFrameAsTarget(int nbBytes, string data);

        CFrame SendFrame(string frame, int length);

        /// <summary>
        /// Takes an int timeout and returns a CFrame; SendFrameAsTarget is the sending side.
        /// </summary>
        CFrame WaitAndGetFrameAsTarget(int timeout);

        int DelayRfSwitchedOff { get; set; }
        #endregion

    }
}
