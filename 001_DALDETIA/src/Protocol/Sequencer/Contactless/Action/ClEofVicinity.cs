/*
 * Sends a Vicinity end-of-frame step. Command is "59" followed by the WaitRx number, and the
 * no-answer delay is added as a third token only when no reply is expected. Compatibility requires
 * a contactless coupler whose Vicinity features report EofVicinityReaderSequencer. WaitRxExtension
 * gives a display label for each WaitRx value.
 */
using System;
using MPModel.Tools.Enums;
using DALDETIA.Annotations;
using DALDETIA.Coupler;
using DALDETIA.Tools;

namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    [UsedImplicitly]
    [CSeqAction(ESeqCategory.EofVicinity, ESeqAction.EofVicinity)]
    public class ClEofVicinity : CSeqActionBase, ISequenceAction
    {
        private const string TSCN_DO_EOF_VICINITY = "59";

        /// <summary>
        /// A separate enum from CClExchange.EWaitRx with the same values; GetName extends only this
        /// one.
        /// </summary>
        public enum EWaitRx
        {
            [EnumDisplayName("Wait Rx")]
            EXCHANGE_WAIT_RX = 1,
            [EnumDisplayName("No Wait Rx")]
            EXCHANGE_NO_WAIT_RX = 2
        }

        private EWaitRx _waitRx = EWaitRx.EXCHANGE_WAIT_RX;
        /// <summary>
        /// Command ignores this value while WaitRx is EXCHANGE_WAIT_RX.
        /// </summary>
        private int _noAnswerDelay;

        /// <summary>
        /// WaitRx starts as EXCHANGE_WAIT_RX here until it is set.
        /// Command would then render "59 1".
        /// </summary>
        public ClEofVicinity()
        {
        }

        /// <summary>
        /// Only rejects null; the field initializers still set WaitRx before this body runs.
        /// </summary>
        public ClEofVicinity(ICoupler coupler)
        {
            if (coupler == null) throw new ArgumentNullException("coupler");
        }

        public EWaitRx WaitRx
        {
            get { return _waitRx; }
            set
            {
                if (_waitRx != value)
                {
                    _waitRx = value;
                    OnPropertyChanged();
                }
            }
        }

        public int NoAnswerDelay
        {
            get { return _noAnswerDelay; }
            set
            {
                if (_noAnswerDelay != value)
                {
                    _noAnswerDelay = value;
                    OnPropertyChanged();
                }
            }
        }

        string ISequenceAction.Command
        {
            get
            {
                var commandString = TSCN_DO_EOF_VICINITY + " " + (int)_waitRx;
                // Example: EXCHANGE_NO_WAIT_RX with a NoAnswerDelay of 500 gives "59 2 500".
                // Switching back to waiting drops the delay token, although the stored value is
                // kept.
                if (_waitRx == EWaitRx.EXCHANGE_NO_WAIT_RX)
                    commandString += " " + _noAnswerDelay;
                return commandString;
            }
        }

        public override RemoteCommandCompatibility IsCompatible(ICoupler coupler)
        {
            // Null and non-contactless couplers are incompatible; otherwise the Vicinity feature
            // flag decides.
            if (coupler is DALDETIA.Coupler.CouplerType.CouplerContactless == false)
                return new RemoteCommandCompatibility { IsCompatible = false };
            else
                return new RemoteCommandCompatibility { IsCompatible = (coupler as DALDETIA.Coupler.CouplerType.CouplerContactless).ProtocolVicinityFeatureSupported.EofVicinityReaderSequencer };
        }

    }

    public static class WaitRxExtension
    {
        public static string GetName(this ClEofVicinity.EWaitRx waitRx)
        {
            // Values outside the two members throw ArgumentOutOfRangeException.
            switch (waitRx)
            {
                case ClEofVicinity.EWaitRx.EXCHANGE_WAIT_RX:
                    return "Wait PICC answer";
                case ClEofVicinity.EWaitRx.EXCHANGE_NO_WAIT_RX:
                    return "No PICC answer expected";
                default:
                    throw new ArgumentOutOfRangeException("waitRx");
            }
        }
    }
}
