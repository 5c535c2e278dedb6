/*
 * Switches polling mode on or off in a sequence step: Command is "44 1" or "44 0". IsCompatible
 * must run first, because it is the only place the coupler is stored. Before that call, or after a
 * call with null, Command returns an empty string. Only a TCL3 coupler can be reported compatible.
 */
using System;
using DALDETIA.Annotations;
using DALDETIA.Coupler;
using DALDETIA.Tools;

namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    [CSeqAction(ESeqCategory.TriggerOutCl, ESeqAction.TriggerOutCl)]
    public class CClPollingMode : CSeqActionBase, ISequenceAction
    {
        private const string TSCN_DO_MP_POLLING_MODE = "44";

        private ICoupler _coupler;

        public CClPollingMode()
        {
            PollingModeActivated = false;
        }

        /// <summary>
        /// Checks the coupler for null but does not store it; _coupler stays null until
        /// IsCompatible is called.
        /// </summary>
        public CClPollingMode(ICoupler coupler) : this()
        {
            if (coupler == null) throw new ArgumentNullException("coupler");
        }

        public bool PollingModeActivated { get; set; }

        string ISequenceAction.Command
        {
            get
            {
                if (_coupler == null)
                    return "";
                else
                    return TSCN_DO_MP_POLLING_MODE + " " + (PollingModeActivated ? "1" : "0");
            }
        }

        public override RemoteCommandCompatibility IsCompatible(ICoupler coupler)
        {
            _coupler = coupler;
            // The returned DaughterboardVersion is this object in every case, whatever the
            // outcome.
            var firstPollingModeVersion = new CDBVersion(null, 0) { DriverVersion = "1.01", ModuleID = 246 };
            bool isCompatible = true;
            if (coupler != null && coupler.Name == "TCL3")
            {
                // A TCL3 coupler is rejected when it has no daughter board, or when comparing
                // "1.01" against the board's driver version gives a negative result; otherwise it
                // stays compatible.
                if (coupler.DaughterBoard == null || CVersionComparer.CompareCouplerDriverVersion(firstPollingModeVersion.DriverVersion, coupler.DaughterBoard.Version.DriverVersion) < 0)
                {
                    isCompatible = false;
                }
            }
            else
            {
                // Other coupler not supporting polling Loop mode
                isCompatible = false;
            }
            return new RemoteCommandCompatibility { IsCompatible = isCompatible, DaughterboardVersion = firstPollingModeVersion };
        }
    }
}
