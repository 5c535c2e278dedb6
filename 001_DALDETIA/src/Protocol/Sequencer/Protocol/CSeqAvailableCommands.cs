/*
 * Builds the sequencer action list for a set of protocols by appending each protocol's own action
 * list in the order the protocols are given, then the default actions. Each entry in protocolList
 * adds its list again, so a repeated protocol repeats its actions. The coupler name is passed down
 * unchanged to every per-protocol builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALDETIA.Protocol.Sequencer.Protocol
{
	public class CSeqAvailableCommands
	{
        /// <summary>
        /// Get the List of ESeqAction with some input parameters.
        /// </summary>
        /// <param name="protocolList">List of protocol to add the protocols commands.</param>
        /// <param name="couplerName">Name of the currently connected coupler.</param>
        /// <returns>List of ESeqAction corresponding to the given parameters.</returns>
        public ESeqAction[] GetListSeqCommand(EProtocols[] protocolList, String couplerName)
        {
            List<ESeqAction> listCmd = new List<ESeqAction>();
            // A null array throws here; an empty array skips the loop and yields only the default
            // actions.
            if (protocolList.Length > 0)
            {
                foreach (EProtocols protocol in protocolList)
                {
                    switch (protocol)
                    {
                        // Usb and NFC contribute no actions, and neither does any protocol value
                        // without a case.
                        case EProtocols.Usb: break;
                        case EProtocols.NFC: break;
                        case EProtocols.Swp:  listCmd.AddRange(new CSeqSwpCommand().GetListSeqCommand(couplerName));
                            break;
                        case EProtocols.Iso7816: listCmd.AddRange(new CSeqIsoCommand().GetListSeqCommand(couplerName));
                            break;
                        case EProtocols.Iso14443: listCmd.AddRange(new CSeqIso14443Command().GetListSeqCommand(couplerName));
                            break;
                        case EProtocols.Iso15693: listCmd.AddRange(new CSeqIso15693Command().GetListSeqCommand(couplerName));
                            break;
                        case EProtocols.I2c: listCmd.AddRange(new CSeqI2cCommand().GetListSeqCommand(couplerName));
                            break;
                    }
                }
            }
            // Default actions are always appended last; the shown CSeqDefaultCommand returns an
            // empty list, so this adds nothing at present.
            listCmd.AddRange(new CSeqDefaultCommand().GetListSeqCommand(couplerName));
            return listCmd.ToArray();
        }
	}
}
