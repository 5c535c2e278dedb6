/*
 * Selects what drives the trigger out; the values count up from Force at 1 to EmdGeneration at 17.
 */
namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Trigger out mode.
    /// </summary>
    public enum EClTriggerOutMode
    {
        Force = 1,
        TxOn,
        TxOut,
        RxSubcarrier,
        RxDemod, // UART digital
        RxOn,
        DelayAfterTx,
        Carrier,
        ModulationCardEmulation,
        CeSeqZDetected,
        CeTypeBDetected,
        CeF212Detected,
        CeF424Detected,
        CeVicinityDetected,
        CeRfOn,
        CeRfOff,
        EmdGeneration,
        /// <summary>
        /// RxFirstCharPicc is set to 19, which leaves 18 unused.
        /// </summary>
        RxFirstCharPicc = 19
    }
}
