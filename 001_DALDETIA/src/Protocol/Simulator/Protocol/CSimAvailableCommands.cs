/*
 * Gathers the simulator actions offered to a coupler by appending the per-protocol list for each
 * requested protocol, then the default list.
 */
using System.Collections.Generic;
using DALDETIA.Protocol.Simulator;


namespace DALDETIA.Protocol.Simulator.Protocol
{
    /// <summary>
    /// Instanciate all available commands for ALL coupler
    /// </summary>
    public class CSimAvailableCommands
    {
        /// <summary>
        /// Instanciate all available commands for ALL coupler
        /// </summary>
        public List<ESimAction> GetListSimCommand(string couplerName, params EProtocols[] protocolsList)
        {
            //PROCESS BY PROTOCOL

            List<ESimAction> simListCommand = new List<ESimAction>();

            if (protocolsList.Length > 0)
            {
                // Protocols are processed in the given order, and a repeated protocol adds its
                // actions again, so the result can hold duplicates. Protocols without a case add
                // nothing.
                foreach (EProtocols p in protocolsList)
                {
                    switch (p)
                    {
                        case EProtocols.Iso14443:
                            simListCommand.AddRange(new CSimIso14443Command().GetListSimCommand(couplerName));
                            break;

                        case EProtocols.Iso15693:
                            simListCommand.AddRange(new CSimIso15693Command().GetListSimCommand(couplerName));
                            break;
                    }
                }
            }
            
            // Added whether or not any protocol was given, so an empty protocol list still returns
            // the default actions.
            simListCommand.AddRange(new CSimDefaultCommand().GetListSimCommand(couplerName));


            return simListCommand;
        }
    }
}
