/*
 * Simulator action describing one contactless frame exchange: the expected PCD frame with its
 * length, CRC mode, frame type and sync flag, and the PICC response with its length and CRC mode.
 * Each setter raises PropertyChanged only on change. Command reads the fields when it is called
 * and builds "22 pcdCrc piccCrc frameType synchro pcdLength pcdFrame piccLength piccResponse". It
 * substitutes placeholders for empty frames and a fixed length when PiccWaitTrigger is set. These
 * substitutions use locals, so the stored properties keep the values that were entered.
 */
namespace DALDETIA.Protocol.Simulator.Contactless.Action
{
    using DALDETIA.CyriRia.Enumeration.ContactLess;
    using DALDETIA.Protocol.Simulator;
    using System;

    [CSimAction(ESimCategory.ExchangeCl, ESimAction.ExchangeCl)]
    public class CClExchange : CSimActionBase, ISimulatorAction
    {
        /// <summary>
        /// The CRC fields start at 0, which neither enum names, and Command writes that 0 unless
        /// the matching frame is empty.
        /// </summary>
        private EPcdCrc m_PcdCrc;
        private EPiccCrc m_PiccCrc;
        private EPcdFrameType m_PcdFrameType;
        /// <summary>
        /// Starts null, and Command reads its DataCode, so reading Command before this is set
        /// throws NullReferenceException.
        /// </summary>
        private CClCardType m_PcdFrameTypeNew;
        private bool m_Synchro;
        private int m_PcdFrameLength;
        /// <summary>
        /// Command treats null and empty strings alike for both frame texts.
        /// </summary>
        private string m_PcdFrameExpected;
        private int m_PiccFrameLength;
        private string m_PiccResponse;
        private bool m_piccWaitTrigger;

        public CClExchange()
        {
        }

        public CClExchange(ICoupler coupler)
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
                return this.m_PcdCrc;
            }
            set
            {
                if (this.m_PcdCrc != value)
                {
                    this.m_PcdCrc = value;
                    base.OnPropertyChanged();
                }
            }
        }

        public EPiccCrc PiccCrc
        {
            get
            {
                return this.m_PiccCrc;
            }
            set
            {
                if (this.m_PiccCrc != value)
                {
                    this.m_PiccCrc = value;
                    base.OnPropertyChanged();
                }
            }
        }

        public EPcdFrameType PcdFrameType
        {
            get
            {
                return this.m_PcdFrameType;
            }
            set
            {
                if (this.m_PcdFrameType != value)
                {
                    this.m_PcdFrameType = value;
                    base.OnPropertyChanged();
                }
            }
        }

        public CClCardType PcdFrameTypeNew
        {
            get
            {
                return this.m_PcdFrameTypeNew;
            }
            set
            {
                if (this.m_PcdFrameTypeNew != value)
                {
                    this.m_PcdFrameTypeNew = value;
                    base.OnPropertyChanged();
                }
            }
        }

        public bool Synchro
        {
            get
            {
                return this.m_Synchro;
            }
            set
            {
                if (this.m_Synchro != value)
                {
                    this.m_Synchro = value;
                    base.OnPropertyChanged();
                }
            }
        }

        public int PcdFrameLength
        {
            get
            {
                return this.m_PcdFrameLength;
            }
            set
            {
                if (this.m_PcdFrameLength != value)
                {
                    this.m_PcdFrameLength = value;
                    base.OnPropertyChanged();
                }
            }
        }

        public string PcdFrameExpected
        {
            get
            {
                return this.m_PcdFrameExpected;
            }
            set
            {
                if (this.m_PcdFrameExpected != value)
                {
                    this.m_PcdFrameExpected = value;
                    base.OnPropertyChanged();
                }
            }
        }

        public int PiccFrameLength
        {
            get
            {
                return this.m_PiccFrameLength;
            }
            set
            {
                if (this.m_PiccFrameLength != value)
                {
                    this.m_PiccFrameLength = value;
                    base.OnPropertyChanged();
                }
            }
        }

        public string PiccResponse
        {
            get
            {
                return this.m_PiccResponse;
            }
            set
            {
                if (this.m_PiccResponse != value)
                {
                    this.m_PiccResponse = value;
                    base.OnPropertyChanged();
                }
            }
        }

        public bool PiccWaitTrigger
        {
            get
            {
                return this.m_piccWaitTrigger;
            }
            set
            {
                if (this.m_piccWaitTrigger != value)
                {
                    this.m_piccWaitTrigger = value;
                    base.OnPropertyChanged();
                }
            }
        }

        string ISimulatorAction.Command
        {
            get
            {
                EPiccCrc piccCrc = this.m_PiccCrc;
                string piccResponse = this.m_PiccResponse;
                // An empty response is sent as "0" and forces EXCHANGE_NOPICCCRC, whatever PiccCrc
                // holds.
                if (string.IsNullOrEmpty(piccResponse))
                {
                    piccResponse = "0";
                    piccCrc = EPiccCrc.EXCHANGE_NOPICCCRC;
                }
                EPcdCrc pcdCrc = this.m_PcdCrc;
                string pcdFrameExpected = this.m_PcdFrameExpected;
                // Same rule for the PCD side: no expected frame means "0" and EXCHANGE_NOPCDCRC.
                if (string.IsNullOrEmpty(pcdFrameExpected))
                {
                    pcdFrameExpected = "0";
                    pcdCrc = EPcdCrc.EXCHANGE_NOPCDCRC;
                }
                int pcdFrameLength = this.m_PcdFrameLength;
                // Waiting for the trigger replaces the PCD length with
                // CContactlessSimulator.PICC_FRAME_SENT_ON_TRIGGER_IN; the expected frame text is
                // still written.
                if (this.m_piccWaitTrigger)
                {
                    pcdFrameLength = CContactlessSimulator.PICC_FRAME_SENT_ON_TRIGGER_IN;
                }
                // Fields go out in this fixed order, separated by single spaces. Example: PcdCrc
                // EXCHANGE_PCDCRC, PiccCrc EXCHANGE_PICCCRC, an empty PiccResponse,
                // PcdFrameExpected "26", DataCode d, Synchro true, PcdFrameLength 7 and
                // PiccFrameLength 16 give "22 2 1 d 1 7 26 16 0".
                return "22 " + (int)pcdCrc + " " + (int)piccCrc + " " + this.m_PcdFrameTypeNew.DataCode + " " + Convert.ToInt32(this.m_Synchro) + " " + pcdFrameLength + " " + pcdFrameExpected + " " + this.m_PiccFrameLength + " " + piccResponse;
            }
        }

        /// <summary>
        /// Integer values written by Command: 1 for no PCD CRC, 2 for a PCD CRC.
        /// </summary>
        public enum EPcdCrc
        {
            EXCHANGE_NOPCDCRC = 1,
            EXCHANGE_PCDCRC = 2
        }

        /// <summary>
        /// Each EXCHANGE_ name shares its value with a TYPE_ name, so Enum.ToString may return
        /// either name. TYPE_VICINITY has no such twin, and 3 is not defined.
        /// </summary>
        public enum EPcdFrameType
        {
            TYPE_A = 1,
            EXCHANGE_PCDFRAMETYPE_A = 1,
            TYPE_B = 2,
            EXCHANGE_PCDFRAMETYPE_B = 2,
            TYPE_FELICA = 5,
            EXCHANGE_PCDFRAMETYPE_FELICA = 5,
            TYPE_VICINITY = 4
        }

        /// <summary>
        /// Same 1 and 2 coding as EPcdCrc, applied to the PICC response CRC.
        /// </summary>
        public enum EPiccCrc
        {
            EXCHANGE_NOPICCCRC = 1,
            EXCHANGE_PICCCRC = 2
        }
    }
}
