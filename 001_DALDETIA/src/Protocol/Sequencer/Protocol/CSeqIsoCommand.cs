/*
 * Builds the list of ISO 7816 contact-interface sequencer actions, one Add call per action, so the
 * list order follows the Add calls. Only one entry depends on the coupler name.
 */
using System;
using System.Collections.Generic;

namespace DALDETIA.Protocol.Sequencer.Protocol
{
    public class CSeqIsoCommand:ISeqIso
        {
            /// <summary>
            /// A new list is built on each call; it holds 37 actions for most couplers and 38 when
            /// ActivationIso is added.
            /// </summary>
            public  List<ESeqAction> GetListSeqCommand(String couplerName)
            {
                        

                List<ESeqAction> listCmd = new List<ESeqAction>();

                listCmd.Add(ESeqAction.Vcc);
                listCmd.Add(ESeqAction.Frequency);
                listCmd.Add(ESeqAction.DutyCycle);
                listCmd.Add(ESeqAction.PullUpIO);
                listCmd.Add(ESeqAction.BitSampling);
                listCmd.Add(ESeqAction.EtuWidth);
                listCmd.Add(ESeqAction.VilVih);
                listCmd.Add(ESeqAction.VolVoh);
                listCmd.Add(ESeqAction.ClockSource);
                listCmd.Add(ESeqAction.ClockStop);
                listCmd.Add(ESeqAction.Edge);
                listCmd.Add(ESeqAction.Load);
                listCmd.Add(ESeqAction.ParitySet);
                listCmd.Add(ESeqAction.ParityOut);
                listCmd.Add(ESeqAction.ParityIn);
                listCmd.Add(ESeqAction.PerturbParityInOut);
                listCmd.Add(ESeqAction.GuardTime);
                listCmd.Add(ESeqAction.ReturnGuardTime);
                listCmd.Add(ESeqAction.Contact);
                listCmd.Add(ESeqAction.ExchangeSend);
                listCmd.Add(ESeqAction.ExchangeReceive);
                listCmd.Add(ESeqAction.ActivationCold);
                listCmd.Add(ESeqAction.ActivationWarm);
                // The string comparison is ordinal and case-sensitive, so only exactly "TC3"
                // matches; "tc3" or a null name just skips the entry without throwing. When added,
                // ActivationIso sits between ActivationWarm and Deactivation.
                if (couplerName == "TC3")
                    listCmd.Add(ESeqAction.ActivationIso);
                listCmd.Add(ESeqAction.Deactivation);
                listCmd.Add(ESeqAction.GlitchVcc);
                listCmd.Add(ESeqAction.GlitchClock);
                listCmd.Add(ESeqAction.WaitTime);
                listCmd.Add(ESeqAction.WaitEvent);
                listCmd.Add(ESeqAction.UserEvent);
                listCmd.Add(ESeqAction.MeasureBurst);
                listCmd.Add(ESeqAction.AuxiliarySignal);
                listCmd.Add(ESeqAction.SignalMdr);
                listCmd.Add(ESeqAction.SignalTtl1);
                listCmd.Add(ESeqAction.SignalTtl2);
                listCmd.Add(ESeqAction.SignalTtl3);
                listCmd.Add(ESeqAction.SignalTrigout);
                listCmd.Add(ESeqAction.RisingFallingEdge);
                return listCmd;
            }
            }
}
