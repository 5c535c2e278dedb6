using System;
using System.Collections.Generic;

namespace DALDETIA.Protocol.Sequencer.Protocol
{
	public class CSeqIso15693Command
    {
        /// <summary>
        /// Get the List of ESeqAction dedicated to the ISO 15693 protocol.
        /// </summary>
        /// <param name="couplerName">The name of the currently connected coupler.</param>
        /// <returns>The List of ESeqAction dedicated to the ISO 15693 protocol.</returns>
        public IEnumerable<ESeqAction> GetListSeqCommand(String couplerName)
        {
            // The ISO 15693 vicinity actions. The coupler name does not change the result, and a
            // new list is built on each call.
            List<ESeqAction> listCmd = new List<ESeqAction>
	        {
                ESeqAction.PauseVicinityCl,                                                             //SeqPauseVicinityCl
                ESeqAction.ChangeVicinityCommunication,                                                 //SeqVicinityComCl
                ESeqAction.EofVicinity,                                                                 //SeqEofVicinityCl
            };
			  return listCmd;
        }
	}
}
