using System;
using System.Collections.Generic;

namespace DALDETIA.Protocol.Sequencer.Protocol
{
	/// <summary>
	/// Actions needed by every sequence; the list is empty at present.
	/// </summary>
	public class CSeqDefaultCommand 
	{
            /// <summary>
            /// Get the List of ESeqAction necessary to the execution of the Sequence after a Coupler change.
            /// </summary>
            /// <param name="couplerName">Name of the currently connected coupler.</param>
            /// <returns>List of ESeqAction common for all Sequences.</returns>
            public List<ESeqAction> GetListSeqCommand(String couplerName)
            {
                // Returns a new empty list whatever the coupler name is.
                List<ESeqAction> listCmd = new List<ESeqAction>
	        {
	        };
                return listCmd;
            }
	}
}
