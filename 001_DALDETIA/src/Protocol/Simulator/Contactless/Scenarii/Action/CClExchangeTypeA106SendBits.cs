/*
 * Simulator action for a Type A exchange that sends command "43" followed by six space-separated
 * fields. In order these are PCD CRC mode, sync flag, PCD frame length, expected PCD frame, PICC
 * frame length and PICC response. Unlike CClExchange it carries no PICC CRC and no frame type.
 * Setters raise PropertyChanged only on change, and Command fills in placeholders for empty frames
 * without altering the stored values.
 */
namespace DALDETIA.Protocol.Simulator.Contactless.Scenarii.Action
{
    using DALDETIA.Protocol.Simulator;
    using System;
    using System.Text;

    [CSimAction(ESimCategory.ExchangeClTypeA106SendBits, ESimAction.ExchangeClTypeA106SendBits)]
    public class CClExchangeTypeA106SendBits : CSimActionBase, ISimulatorAction
    {
        /// <summary>
        /// Starts at 0, which EPcdCrc does not name; Command writes that 0 unless the expected
        /// frame is empty.
        /// </summary>
        private EPcdCrc _pcdCrc;
        private bool _synchro;
        private int _pcdFrameLength;
        /// <summary>
        /// Command treats null and empty alike.
        /// </summary>
        private string _pcdFrameExpected;
        private int _piccFrameLength;
        private string _piccResponse;
        /// <summary>
        /// When true, GetPcdLength replaces the PCD length written into the command.
        /// </summary>
        private bool _piccWaitTrigger;

        public CClExchangeTypeA106SendBits()
        {
        }

        /// <summary>
        /// The coupler is only checked for null; it is not stored.
        /// </summary>
        public CClExchangeTypeA106SendBits(ICoupler coupler)
        {
            if (coupler == null)
            {
                throw new ArgumentNullException("coupler");
            }
        }

        public EPcdCrc PcdCrc
        {
            get
            {
                return this._pcdCrc;
            }
            set
            {
                if (this._pcdCrc != value)
                {
                    this._pcdCrc = value;
                    base.OnPropertyChanged();
                }
            }
        }

        public bool Synchro
        {
            get
            {
                return this._synchro;
            }
            set
            {
                if (this._synchro != value)
                {
                    this._synchro = value;
                    base.OnPropertyChanged();
                }
            }
        }

        public int PcdFrameLength
        {
            get
            {
                return this._pcdFrameLength;
            }
            set
            {
                if (this._pcdFrameLength != value)
                {
                    this._pcdFrameLength = value;
                    base.OnPropertyChanged();
                }
            }
        }

        public string PcdFrameExpected
        {
            get
            {
                return this._pcdFrameExpected;
            }
            set
            {
                if (this._pcdFrameExpected != value)
                {
                    this._pcdFrameExpected = value;
                    base.OnPropertyChanged();
                }
            }
        }

        public int PiccFrameLength
        {
            get
            {
                return this._piccFrameLength;
            }
            set
            {
                if (this._piccFrameLength != value)
                {
                    this._piccFrameLength = value;
                    base.OnPropertyChanged();
                }
            }
        }

        public string PiccResponse
        {
            get
            {
                return this._piccResponse;
            }
            set
            {
                if (this._piccResponse != value)
                {
                    this._piccResponse = value;
                    base.OnPropertyChanged();
                }
            }
        }

        public bool PiccWaitTrigger
        {
            get
            {
                return this._piccWaitTrigger;
            }
            set
            {
                if (this._piccWaitTrigger != value)
                {
                    this._piccWaitTrigger = value;
                    base.OnPropertyChanged();
                }
            }
        }

        string ISimulatorAction.Command
        {
            get
            {
                // Example: PcdCrc EXCHANGE_PCDCRC, Synchro false, PcdFrameLength 7,
                // PcdFrameExpected "9320", PiccFrameLength 4 and an empty PiccResponse give "43 2
                // 0 7 9320 4 0".
                StringBuilder builder = new StringBuilder("43");
                builder.Append(" ");
                // An empty expected PCD frame forces no CRC check, whatever PcdCrc holds. Both
                // string.Empty and null trigger this.
                builder.Append((int)(string.IsNullOrEmpty(this._pcdFrameExpected) ? EPcdCrc.EXCHANGE_NOPCDCRC : this._pcdCrc));
                builder.Append(" ");
                builder.Append(Convert.ToInt32(this._synchro));
                builder.Append(" ");
                builder.Append(this.GetPcdLength());
                builder.Append(" ");
                // Empty frames are sent as "0", so every field still holds exactly one position in
                // the text.
                builder.Append(string.IsNullOrEmpty(this._pcdFrameExpected) ? "0" : this._pcdFrameExpected);
                builder.Append(" ");
                builder.Append(this._piccFrameLength);
                builder.Append(" ");
                builder.Append(string.IsNullOrEmpty(this._piccResponse) ? "0" : this._piccResponse);
                return builder.ToString();
            }
        }

        /// <summary>
        /// The trigger constant replaces PcdFrameLength only in the command text; PcdFrameLength
        /// keeps its stored value, so clearing PiccWaitTrigger brings it back.
        /// </summary>
        private int GetPcdLength()
        {
            if (this._piccWaitTrigger)
            {
                return CContactlessSimulator.PICC_FRAME_SENT_ON_TRIGGER_IN;
            }
            return this._pcdFrameLength;
        }

        /// <summary>
        /// This nested enum is a separate type from the CClExchange enum of the same name, so a
        /// value from one needs a cast to be used in the other.
        /// </summary>
        public enum EPcdCrc
        {
            EXCHANGE_NOPCDCRC = 1,
            EXCHANGE_PCDCRC = 2
        }
    }
}
