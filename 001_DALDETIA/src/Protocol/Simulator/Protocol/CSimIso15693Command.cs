using System.Collections.Generic;
using DALDETIA.Protocol.Simulator;


namespace DALDETIA.Protocol.Simulator.Protocol
{
    /// <summary>
    /// Instanciate all available commands for ALL  Iso15693.
    /// </summary>
    public class CSimIso15693Command
    {
        #region public methods

        /// <summary>
        /// Instanciate all available commands for ALL coupler
        /// </summary>
        public List<ESimAction> GetListSimCommand(string couplerName)
        {
            List<ESimAction> simCommandList = new List<ESimAction>();

            // "SC2" gets no ISO 15693 commands.
            if (couplerName != "SC2")
            {
                simCommandList.Add(ESimAction.ChangeDataRateVicinityCl);
            }
           
            return simCommandList;
        }
        #endregion
    }
}
