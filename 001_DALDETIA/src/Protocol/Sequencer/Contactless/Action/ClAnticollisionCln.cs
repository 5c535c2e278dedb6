/*
 * Runs either the anticollision command or the select command for one cascade level. Command
 * starts with "61" for anticollision, or "63" when SendOnlySelect is set, followed by the cascade
 * level number from 1 to 3. Compatibility follows the same DynamicUidSequencerReader flag as the
 * Type B activation step. ECascadeLevelExtension gives the short labels CL1 to CL3.
 */
using System;
using DALDETIA.Annotations;
using DALDETIA.Coupler;
using DALDETIA.Tools;

namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    [CSeqAction(ESeqCategory.Anticollision, ESeqAction.Anticollision)]
    [UsedImplicitly]
    public class ClAnticollisionCln : CSeqActionBase, ISequenceAction
    {
        private const string TSCN_DO_ANTICOLL_CLN = "61";
        private const string TSCN_DO_SELECT_CLN = "63";

        /// <summary>
        /// Numbered 1 to 3 so that the level number can go straight into Command.
        /// </summary>
        public enum ECascadeLevel
        {
            CASCADE_LEVEL_1 = 1,
            CASCADE_LEVEL_2 = 2,
            CASCADE_LEVEL_3 = 3
        }

        private ECascadeLevel _cascadeLevel;
        private bool _sendOnlySelect;

        public ClAnticollisionCln()
        {
            // The field starts at 0, so setting level 1 here is a change and calls
            // OnPropertyChanged. SendOnlySelect false equals the field default, so that line calls
            // nothing.
            CascadeLevel = ECascadeLevel.CASCADE_LEVEL_1;
            SendOnlySelect = false;
        }

        public ClAnticollisionCln(ICoupler coupler) : this() {
            if (coupler == null) throw new ArgumentNullException("coupler");
        }

        public ECascadeLevel CascadeLevel
        {
            get { return _cascadeLevel; }
            set
            {
                if (value != _cascadeLevel)
                {
                    _cascadeLevel = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool SendOnlySelect
        {
            get { return _sendOnlySelect; }
            set
            {
                if (value != _sendOnlySelect)
                {
                    _sendOnlySelect = value;
                    OnPropertyChanged();
                }
            }
        }

        string ISequenceAction.Command
        {
            // The defaults give "61 1"; SendOnlySelect with level 2 gives "63 2".
            get { return (SendOnlySelect ? TSCN_DO_SELECT_CLN : TSCN_DO_ANTICOLL_CLN) + " " + (int)CascadeLevel; }
        }

        public override RemoteCommandCompatibility IsCompatible(ICoupler coupler)
        {
            // Null and non-contactless couplers are incompatible; for contactless couplers the
            // 14443 feature flag decides.
            if (coupler is DALDETIA.Coupler.CouplerType.CouplerContactless == false)
                return new RemoteCommandCompatibility { IsCompatible = false };
            else
                return new RemoteCommandCompatibility { IsCompatible = (coupler as DALDETIA.Coupler.CouplerType.CouplerContactless).Protocol14443FeatureSupported.DynamicUidSequencerReader };
        }

    }

    public static class ECascadeLevelExtension
    {
        public static string Name(this ClAnticollisionCln.ECascadeLevel cascadeLevel)
        {
            // Any value outside the three members, such as one cast from 0, throws
            // ArgumentOutOfRangeException.
            switch (cascadeLevel)
            {
                case ClAnticollisionCln.ECascadeLevel.CASCADE_LEVEL_1:
                    return "CL1";
                case ClAnticollisionCln.ECascadeLevel.CASCADE_LEVEL_2:
                    return "CL2";
                case ClAnticollisionCln.ECascadeLevel.CASCADE_LEVEL_3:
                    return "CL3";
                default:
                    throw new ArgumentOutOfRangeException("cascadeLevel");
            }
        }
    }

}
