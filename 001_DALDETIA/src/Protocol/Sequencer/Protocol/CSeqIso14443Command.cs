/*
 * Returns the fixed list of ISO 14443 contactless sequencer actions. The coupler name is ignored,
 * so every coupler gets the same 22 actions in the same order.
 */
using System;
using System.Collections.Generic;

namespace DALDETIA.Protocol.Sequencer.Protocol
{
	public class CSeqIso14443Command 
	{
		/// <summary>
		/// Declared as IEnumerable but builds a new List on each call, so a caller that changes the
		/// result does not affect later calls. CSeqAvailableCommands copies these entries with
		/// AddRange, keeping their order in the combined array.
		/// </summary>
		public IEnumerable<ESeqAction> GetListSeqCommand(String couplerName)
        {
            // The order here becomes the order of these actions in the array returned by
            // CSeqAvailableCommands.GetListSeqCommand, after any actions from protocols listed
            // earlier.
            List<ESeqAction> listCmd = new List<ESeqAction>
	        {
                ESeqAction.ChangeDataRateCl,                                                           //SeqChangeDataRateCl
                ESeqAction.ExchangeCl,        	                                                       //SeqExchangeCl
                ESeqAction.FrameDelayTimeCl,                                                           //SeqFrameDelayTimeCl
                ESeqAction.FrameWaitingTimeCl,                                                         //SeqFrameWaitingTimeCl
                ESeqAction.RfFieldCl,                                                                   //SeqRfFieldCl
                ESeqAction.TriggerOutCl,                                                               //SeqTriggerOutCl
                ESeqAction.UserEventCl,                                                                //SeqUserEventCl
                ESeqAction.DelayCl,                                                                    //SeqDelayCl
                ESeqAction.ParityErrorCl,                                                                 //SeqParityErrorCl
                ESeqAction.RfFieldResetCl,                                                                 //SeqRfFieldResetCl
                ESeqAction.SelectPiccTypeCl,                                                            //SeqSelectPiccTypeCl
                ESeqAction.PauseACl,                                                             //SeqPauseACl
                ESeqAction.FramingBCl,                                                                 //SeqFramingBCl
                ESeqAction.SelectCardType,                                                          //SeqSelectCardTypeB
                ESeqAction.AutomaticSwtx,                                                         //SeqAutomaticSwtxB
                ESeqAction.Anticollision,                                                         //SeqAnticollisionB
                ESeqAction.ActivationTypeB,                                                        //SeqActivateTypeB
                ESeqAction.ReqbHltb,                                                               //SeqReqbHltbB
                ESeqAction.ModeNoEof,                                                               //SeqModeNoEofB
                ESeqAction.RfFieldClCommand,                                         //SeqRfFieldClCommandB
                ESeqAction.StartRfMeasureCl,                                                     //SeqDetectCarrierTimeCl
                ESeqAction.SelectVoltmeterRange,                                                  //SeqSelectVoltmeterRangeCl
            };
			  return listCmd;
        }
	}
}
