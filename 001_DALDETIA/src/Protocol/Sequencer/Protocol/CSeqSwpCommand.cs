using System.Collections.Generic;

namespace DALDETIA.Protocol.Sequencer.Protocol
{
    /// <summary>
    /// Lists the sequencer actions for SWP. The coupler name does not change the result.
    /// </summary>
    public class CSeqSwpCommand : ISeqSwp
    {
        /// <summary>
        /// Get the List of Command dedicated to the SWP protocol.
        /// </summary>
        /// <param name="couplerName">The name of the currently connected coupler.</param>
        /// <returns>The List of ActionSwp dedicated to the SWP protocol.</returns>
        public List<ESeqAction> GetListSeqCommand(string couplerName)
        {
            // A new list is built on each call, in this fixed order.
            return new List<ESeqAction>
            {
                ESeqAction.SwpBaudRate,                                                                //SeqSwpBaudRate
                ESeqAction.SwpModulation,                                                              //SeqSwpModulation
                ESeqAction.SwpRawFrame,                                                                //SeqSwpRawFrame
                ESeqAction.SwpReceive,                                                                 //SeqSwpReceive
                ESeqAction.SwpReset,                                                                   //SeqSwpReset
                ESeqAction.SwpSend,                                                                    //SeqSwpSend
                ESeqAction.SwpThreshold,                                                               //SeqSwpThreshold
                ESeqAction.SwpActivate,                                                                //SeqSwpActivate
                ESeqAction.SwpDeactivate                                                               //SeqSwpDeactivate
            };
        }
    }
}
