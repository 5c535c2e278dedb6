/*
 * Lists the ISO 14443 simulator actions for a coupler: sixteen actions common to all couplers,
 * plus four chosen by whether the coupler name is exactly "SC2".
 */
using System.Collections.Generic;
using DALDETIA.Protocol.Simulator;

namespace DALDETIA.Protocol.Simulator.Protocol
{
    /// <summary>
    /// Instanciate all available commands for ALL  Iso14443.
    /// </summary>
    public class CSimIso14443Command
    {
        #region public methods

        /// <summary>
        /// Instanciate all available commands for ALL coupler
        /// </summary>
        public List<ESimAction> GetListSimCommand(string couplerName)
        {
            List<ESimAction> simCommandList = new List<ESimAction>()
            {
                ESimAction.ChangeDataRateCl, ESimAction.ExchangeCl, ESimAction.EofDurationCl, ESimAction.ExtraGuardTimeEofCl, 
                ESimAction.ExtraGuardTimeCl, ESimAction.FrameDelayTimeCl, ESimAction.ParityErrorCl, 
                ESimAction.SequenceErrorCl, ESimAction.SOFHighCl, ESimAction.SOFLowCl, ESimAction.TR0Cl, ESimAction.TR1Cl, ESimAction.TrfCl,
                ESimAction.ExchangeClTypeA106SendBits, ESimAction.StartRfMeasureCl, ESimAction.SelectVoltmeterRange
            };

            // Ordinal, case-sensitive comparison, so "sc2" or null count as other couplers.
            if (couplerName != "SC2")
            {
                simCommandList.Add(ESimAction.TriggerOutCl);
            }
            // Added for every coupler, between the two name checks, so the list order differs by
            // coupler.
            simCommandList.Add(ESimAction.UserEventCl);
            simCommandList.Add(ESimAction.CompleteAnticollisionTypeACl);            

            if (couplerName != "SC2")
            {
                simCommandList.Add(ESimAction.VicinityWaitEofCl);
            }

            // SC2 gets UserEventCl, CompleteAnticollisionTypeACl, HcrInitCl and HcrClfExchangeCl.
            // Any other name gets TriggerOutCl, UserEventCl, CompleteAnticollisionTypeACl and
            // VicinityWaitEofCl. Either way the list has twenty entries.
            if (couplerName == "SC2")
            {
                simCommandList.Add(ESimAction.HcrInitCl);
                simCommandList.Add(ESimAction.HcrClfExchangeCl);
            }
            return simCommandList;
        }
        #endregion
    }
}
