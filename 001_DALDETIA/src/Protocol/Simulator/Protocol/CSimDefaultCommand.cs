using System.Collections.Generic;
using DALDETIA.Protocol.Simulator;

namespace DALDETIA.Protocol.Simulator.Protocol
{
    /// <summary>
    /// Instanciate all available commands for ALL coupler and all protocols
    /// </summary>
    public class CSimDefaultCommand
    {
        #region public methods

        /// <summary>
        /// Instanciate all available commands for ALL coupler
        /// </summary>
        public List<ESimAction> GetListSimCommand(string couplerName)
        {
            // Always returns a new empty list.
            List<ESimAction> simCommandList = new List<ESimAction>();
            return simCommandList;
        }

        #endregion
    }
}
