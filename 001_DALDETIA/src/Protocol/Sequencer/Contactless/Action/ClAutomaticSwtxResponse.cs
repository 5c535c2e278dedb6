/*
 * Sets the automatic SWTX response mode for a sequence step: Command is "42" followed by the
 * mode's number. The step is compatible only with contactless couplers whose 14443 features report
 * AutoSwtxSequencerReader. ESwtxModeExtensions turns each mode into a display label.
 */
using System;
using DALDETIA.Annotations;
using DALDETIA.Coupler;
using DALDETIA.Tools;

namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    [UsedImplicitly]
    [CSeqAction(ESeqCategory.AutomaticSwtx, ESeqAction.AutomaticSwtx)]
    public class ClAutomaticSwtxResponse : CSeqActionBase, ISequenceAction
    {
        #region ESwtxMode enum

        /// <summary>
        /// Has no explicit values, so Stop is 0, StartNoCid is 1 and StartCid is 2. Command sends
        /// these numbers, so the member order matters.
        /// </summary>
        public enum ESwtxMode
        {
            Stop,
            StartNoCid,
            StartCid
        }

        #endregion

        private const string TSCN_PARAM_AUTOMATIC_SWTX_RESPONSE = "42";

        private ESwtxMode _swtxMode;

        /// <summary>
        /// The default mode gives "42 1".
        /// </summary>
        public ClAutomaticSwtxResponse()
        {
            SwtxMode = ESwtxMode.StartNoCid;
        }

        /// <summary>
        /// Stop equals the field's default, so passing it stores nothing new and calls no
        /// OnPropertyChanged; the other two modes do both.
        /// </summary>
        public ClAutomaticSwtxResponse(ESwtxMode mode)
        {
            SwtxMode = mode;
        }

        public ESwtxMode SwtxMode
        {
            get { return _swtxMode; }
            set
            {
                if (value != _swtxMode)
                {
                    _swtxMode = value;
                    OnPropertyChanged();
                }
            }
        }

        string ISequenceAction.Command
        {
            get { return TSCN_PARAM_AUTOMATIC_SWTX_RESPONSE + " " + (int) SwtxMode; }
        }

        public override RemoteCommandCompatibility IsCompatible(ICoupler coupler)
        {
            // Null and non-contactless couplers are incompatible; otherwise the
            // AutoSwtxSequencerReader flag decides.
            if (coupler is DALDETIA.Coupler.CouplerType.CouplerContactless == false)
                return new RemoteCommandCompatibility { IsCompatible = false };
            else
                return new RemoteCommandCompatibility { IsCompatible = (coupler as DALDETIA.Coupler.CouplerType.CouplerContactless).Protocol14443FeatureSupported.AutoSwtxSequencerReader };

        }
    }

    public static class ESwtxModeExtensions
    {
        public static string Name(this ClAutomaticSwtxResponse.ESwtxMode value)
        {
            // Values outside the three members throw ArgumentOutOfRangeException.
            switch (value)
            {
                case ClAutomaticSwtxResponse.ESwtxMode.Stop:
                    return "Stop";
                case ClAutomaticSwtxResponse.ESwtxMode.StartNoCid:
                    return "Start (no CID used)";
                case ClAutomaticSwtxResponse.ESwtxMode.StartCid:
                    return "Start (CID used)";
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }
    }

}
