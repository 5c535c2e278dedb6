/*
 * Describes a contactless RF field reset step and renders it as a command starting with code 40.
 * The command carries the ASK setting, reset duration, guard time, bit count and a user-supplied
 * command string, in that order. The bounds for ASK, reset and guard time are fixed literals
 * exposed read-only, and no setter enforces them. The public Command property holds only the user
 * payload, while the explicit ISequenceAction.Command builds the full line around it.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using DALDETIA.Annotations;
using DALDETIA.Coupler;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.Protocol.Sequencer.Action;


namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    [CSeqAction(ESeqCategory.RfFieldClCommand, ESeqAction.RfFieldClCommand)]
    public class CClRfFieldResetCommand : CSeqActionBase, ISequenceAction
    {
        private const string TSCN_DO_RF_RESET_CMD = "40";

        /// <summary>
        /// Defaults are ASK 1000, reset 5000 and guard time 5000. NbBits starts at 0 and the
        /// payload starts null.
        /// </summary>
        public CClRfFieldResetCommand()
        {
            _ask = 1000;
            _resetDuration = 5000;
            _guardTime = 5000;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so defaults are set before the null
        /// check. The coupler is otherwise unused.
        /// </summary>
        public CClRfFieldResetCommand(ICoupler coupler)
            : this()
        {
            if (coupler == null)
            {
                throw new ArgumentNullException("coupler");
            }
        }

        /// <summary>
        /// Fixed ranges: ASK 10 to 1000 step 10, reset 1 to 500000 step 100, guard time 10 to
        /// 1000000 step 100.
        /// </summary>
        [XmlIgnore]
        public int MinAsk
        {
            get
            {
                return 10;
            }
        }

        [XmlIgnore]
        public int MaxAsk
        {
            get
            {
                return 1000;
            }
        }

        [XmlIgnore]
        public int StepAsk
        {
            get
            {
                return 10;
            }
        }

        public int Ask
        {
            get
            {
                return _ask;
            }

            set
            {
                if (_ask != value)
                {
                    _ask = value;
                    OnPropertyChanged();
                }
            }
        }

        [XmlIgnore]
        public int MinReset
        {
            get
            {
                return 1;
            }
        }

        [XmlIgnore]
        public int MaxReset
        {
            get
            {
                return 500000;
            }
        }

        [XmlIgnore]
        public int StepReset
        {
            get
            {
                return 100;
            }
        }

        public int ResetDuration
        {
            get
            {
                return _resetDuration;
            }

            set
            {
                if (_resetDuration != value)
                {
                    _resetDuration = value;
                    OnPropertyChanged();
                }
            }
        }

        [XmlIgnore]
        public int MinGuardTime
        {
            get
            {
                return 10;
            }
        }

        [XmlIgnore]
        public int MaxGuardTime
        {
            get
            {
                return 1000000;
            }
        }

        [XmlIgnore]
        public int StepGuardTime
        {
            get
            {
                return 100;
            }
        }

        public int GuardTime
        {
            get
            {
                return _guardTime;
            }

            set
            {
                if (_guardTime != value)
                {
                    _guardTime = value;
                    OnPropertyChanged();
                }
            }
        }
        public int NbBits
        {
            get
            {
                return _nbBits;
            }

            set
            {
                if (_nbBits != value)
                {
                    _nbBits = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// User payload inserted at the end of the built command. This is not the text sent to the
        /// coupler.
        /// </summary>
        public string Command
        {
            get
            {
                return _command;
            }

            set
            {
                if (_command != value)
                {
                    _command = value;
                    OnPropertyChanged();
                }
            }
        }
        private string _command;

        string ISequenceAction.Command
        {
            get
            {
                // Fields are joined by single spaces, e.g. the defaults with payload "AABB" give
                // "40 1000 5000 5000 0 AABB".
                var cmd = new StringBuilder(TSCN_DO_RF_RESET_CMD);
                cmd.Append(" ");
                cmd.Append(Ask);
                cmd.Append(" ");
                cmd.Append(ResetDuration);
                cmd.Append(" ");
                cmd.Append(GuardTime);
                cmd.Append(" ");
                cmd.Append(NbBits);

                cmd.Append(" ");
                // Inside this getter Command resolves to the public payload property, not to this
                // interface member. A null payload appends nothing and leaves a trailing space.
                cmd.Append(Command);

                // Add command string  - the hexastring given by the user

                return cmd.ToString();
            }
        }

        private int _ask;
        private int _resetDuration;
        private int _guardTime;
        private int _nbBits;
    }
}
