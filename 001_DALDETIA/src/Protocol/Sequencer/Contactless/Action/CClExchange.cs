/*
 * Models a raw frame exchange step made of a CRC choice, a bit count, the frame text, whether to
 * wait for a reply, and a no-answer delay. Command joins "22" and these five values with single
 * spaces, always in that order, and writes the enums as their integer values. Every setter calls
 * OnPropertyChanged only when the value changes.
 */
using System;
using MPModel.Tools.Enums;
using DALDETIA.Annotations;
using DALDETIA.Coupler;

namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    [CSeqAction(ESeqCategory.ExchangeCl, ESeqAction.ExchangeCl)]
    public class CClExchange : CSeqActionBase, ISequenceAction
    {
        private const string TSCN_DO_EXCHANGE = "22";

        /// <summary>
        /// Values start at 1 and are sent as integers by Command.
        /// </summary>
        public enum EPcdCrc
        {
            EXCHANGE_NOPCDCRC = 1,
            EXCHANGE_PCDCRC = 2
        }

        /// <summary>
        /// The labels come from EnumDisplayName; Command sends only the numeric value.
        /// </summary>
        public enum EWaitRx
        {
            [EnumDisplayName("Wait Rx")]
            EXCHANGE_WAIT_RX = 1,
            [EnumDisplayName("No Wait Rx")]
            EXCHANGE_NO_WAIT_RX = 2
        }

        private EPcdCrc _pcdCrc;
        private int _nbBitsToSend;
        /// <summary>
        /// Null until set. Command then writes it as an empty token, which leaves two adjacent
        /// spaces.
        /// </summary>
        private string _frame;
        private EWaitRx _waitRx = EWaitRx.EXCHANGE_WAIT_RX;
        private int _noAnswerDelay;

        /// <summary>
        /// PcdCrc starts at 0, which matches no defined member, until it is set; WaitRx starts as
        /// EXCHANGE_WAIT_RX.
        /// </summary>
        public CClExchange()
        {
        }

        /// <summary>
        /// Only rejects null and does not store the coupler. The field initializers still apply,
        /// because C# runs them before any constructor body.
        /// </summary>
        public CClExchange(ICoupler coupler)
        {
            if (coupler == null) throw new ArgumentNullException("coupler");
        }

        public EPcdCrc PcdCrc
        {
            get { return _pcdCrc; }
            set
            {
                if (_pcdCrc != value)
                {
                    _pcdCrc = value;
                    OnPropertyChanged();
                }
            }
        }

        public int NbBitsToSend
        {
            get { return _nbBitsToSend; }
            set
            {
                if (_nbBitsToSend != value)
                {
                    _nbBitsToSend = value;
                    OnPropertyChanged();
                }
            }
        }

        public string Frame
        {
            get { return _frame; }
            set
            {
                if (_frame != value)
                {
                    _frame = value;
                    OnPropertyChanged();
                }
            }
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
                // NoAnswerDelay is always included, whatever WaitRx is. With nothing set the
                // result is "22 0 0  1 0": PcdCrc 0, zero bits, an empty frame, EXCHANGE_WAIT_RX
                // as 1, and a zero delay.
                return TSCN_DO_EXCHANGE + " " + (int)_pcdCrc + " " + _nbBitsToSend + " " + _frame +
                       " " + (int)_waitRx + " " + _noAnswerDelay;
            }
        }
    }
}
