using System.Collections.Generic;

namespace DALDETIA.Protocol.Simulator
{
    /// <summary>
    /// Class grouping informations relative to the simulations
    /// </summary>
    public class CSimulatorInfo
    {
        #region properties

        /// <summary>
        /// List of labels for each command
        /// </summary>
        public List<ESimAction> AvailableCommands
        {
            // Null is allowed; CContactlessSimulator rejects a coupler whose info carries no list.
            get;
            set;
        }

        #endregion
    }
}
