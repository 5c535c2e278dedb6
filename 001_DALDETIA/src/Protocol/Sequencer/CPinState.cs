/*
 * Describes a sequencer step that puts one card pin into a chosen state, in blocking or
 * non-blocking execution mode. PinStateAvailable gives the states each pin may take. It comes from
 * a built-in table in the parameterless constructor or from the coupler's sequencer info.
 * GetStateListFromPin gives a separate, pin-specific mapping from display labels to states for the
 * UI. When the command is built, the public EPinState is translated into the coupler's numeric
 * state code, and some public states share one code.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MPModel.Enums;
using MPModel.Exceptions;
using DALDETIA.CyriRia;
using DALDETIA.Protocol.Sequencer.Action;
using DALDETIA.SmartCard;

namespace DALDETIA.Protocol.Sequencer
{
    [CSeqAction(ESeqCategory.PinState, ESeqAction.Contact)]
    public class CPinState : CSeqActionBase, ISequenceAction
    {
        /// <summary>
        /// Numeric state codes written into the CONTACT command. The gaps between values are part
        /// of the coupler encoding, so the numbers must not be renumbered.
        /// </summary>
        private enum EPossibleState
        {
            Off = 0x00,
            On = 0x01,
            Voh = 0x04,
            PullUp = 0x05,
            HighImpedance = 0x06,
            ClockApplied = 11,
            ClockStopHigh = 12,
            ClockStopLow = 13,
            ClockResume = 14
        }

        /// <summary>
        /// Display labels used as dictionary keys by GetStateListFromPin. One label can stand for
        /// different states depending on the pin.
        /// </summary>
        private const string StateOff = "Off (0V)";
        private const string StateOn = "On (Vcc)";
        private const string StateVol = "Vol";
        private const string StateVoh = "Voh";
        private const string StateHighImpedance = "High impedance";
        private const string StateClockApplied = "Clock applied";
        private const string StateClockStopHigh = "Clock stop high";
        private const string StateClockStopLow = "Clock stop low";
        private const string StateClockResume = "Clock resume";
        private const string StateActivePullup = "Active Pullup to Voh";
        private const string StatePullup = "Pullup to Voh";
        private const string StateTriggerOff = "Off";
        private const string StateTriggerOn = "On";

        private EPin m_pin;

        /// <summary>
        /// Maps each pin to the states offered for it. It holds no entry for PinTrigg0 when built
        /// by the parameterless constructor.
        /// </summary>
        private Dictionary<EPin, EPinState[]> m_stateAvailable;

        private EPinState m_state = EPinState.Off;

        private EExecutionMode m_mode = EExecutionMode.Blocking;

        public CPinState()
        {
            // This single array instance is shared by six of the seven default entries, so
            // changing an element through one pin's entry changes it for all of them.
            EPinState[] def = { EPinState.Off, EPinState.On, EPinState.HighImpedance };

            // Seven entries are added into a capacity of 8. Only the clock pin also offers the
            // four clock-control states.
            m_stateAvailable = new Dictionary<EPin, EPinState[]>(8)
            {
                { EPin.PinC1, def },
                { EPin.PinReset, def },
                {
                    EPin.PinClk, new[]
                    {
                        EPinState.Off,
                        EPinState.On,
                        EPinState.HighImpedance,
                        EPinState.ClockApplied,
                        EPinState.ClockResume,
                        EPinState.ClockStopHigh,
                        EPinState.ClockStopLow
                    }
                },
                { EPin.PinVSC1, def },
                { EPin.PinVSC5, def },
                { EPin.PinVSC6, def },
                { EPin.PinVSC7, def }
            };
        }

        /// <summary>
        /// Takes the per-pin state table straight from the coupler's sequencer info. It throws
        /// ArgumentNullException for null and ArgumentException when that info is unavailable.
        /// </summary>
        public CPinState(ICoupler coupler)
        {
            if (coupler == null)
            {
                throw new ArgumentNullException("coupler");
            }

            var unknowCoupler = coupler as ISequencerLimits;
            if (unknowCoupler != null && unknowCoupler.SequencerInfo != null)
            {
                m_stateAvailable = unknowCoupler.SequencerInfo.PinStateAvailable;
            }
            else
            {
                throw new ArgumentException("coupler");
            }
        }

        [XmlIgnore]
        public Dictionary<EPin, EPinState[]> PinStateAvailable
        {
            get { return m_stateAvailable; }
        }

        public EExecutionMode Mode
        {
            get
            {
                return m_mode;
            }

            set
            {
                if (m_mode != value)
                {
                    m_mode = value;
                    OnPropertyChanged();
                }
            }
        }

        public EPinState State
        {
            get
            {
                return m_state;
            }

            set
            {
                if (m_state != value)
                {
                    m_state = value;
                    OnPropertyChanged();
                }
            }
        }

        public EPin Pin
        {
            get
            {
                return m_pin;
            }

            set
            {
                if (m_pin != value)
                {
                    m_pin = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets the command to be sent to the coupler
        /// </summary>
        string ISequenceAction.Command
        {
            get
            {
                EPossibleState s;

                // Translates the public state into a coupler code. Several public states collapse
                // onto one code, e.g. High and On on any pin except C1 both become Voh.
                switch (m_state)
                {
                    case EPinState.On:
                        // Only the Vcc pin C1 uses the On code for On. Every other pin is driven
                        // to Voh instead.
                        s = (m_pin == EPin.PinC1) ? EPossibleState.On : EPossibleState.Voh;
                        break;
                    case EPinState.Off:
                        s = EPossibleState.Off;
                        break;
                    case EPinState.HighImpedance:
                        s = EPossibleState.HighImpedance;
                        break;
                    case EPinState.ClockApplied:
                        s = EPossibleState.ClockApplied;
                        break;
                    case EPinState.ClockStopHigh:
                        s = EPossibleState.ClockStopHigh;
                        break;
                    case EPinState.ClockStopLow:
                        s = EPossibleState.ClockStopLow;
                        break;
                    case EPinState.ClockResume:
                        s = EPossibleState.ClockResume;
                        break;
                    case EPinState.PullUp:
                        s = EPossibleState.PullUp;
                        break;
                    case EPinState.High:
                        s = EPossibleState.Voh;
                        break;
                    // Any state without a case here, such as one present in EPinState but not
                    // listed, makes the getter throw instead of sending a command.
                    default:
                        throw new CMPException(EErrorCode.COM_NOT_SUPPORTED, "CPinState", "Get Command", null);
                }

                // Waiting for end of trigger case
                if (m_pin == EPin.PinTrigg0)
                {
                    // For the trigger pin the stored mode is overwritten with Blocking as a side
                    // effect of reading the command, without calling OnPropertyChanged, so Mode
                    // reads Blocking afterwards.
                    m_mode = EExecutionMode.Blocking;
                }

                // Produces "CONTACT <pin> <state code> <mode>" with all three values as integers,
                // e.g. pin C1 in state On sends state code 1.
                return string.Format("{0} {1} {2} {3}", "CONTACT", (int)m_pin, (int)s, (int)m_mode);
            }
        }

        /// <summary>
        /// Gets all the available states for a <see cref="CPinState"/> based on the specified pin.
        /// </summary>
        /// <param name="pin">The pin to determine the support states list.</param>
        /// <returns>a Dictionary representing all the states supported for this pin.
        /// the keys are the displayed names that will be used to populate UI.
        /// the values are the actual states.</returns>
        public static Dictionary<string, object> GetStateListFromPin(EPin pin)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();

            // Each case adds distinct labels, so Add never throws. A pin with no case returns an
            // empty dictionary.
            switch (pin)
            {
                case EPin.PinC1:
                    dic.Add(StateOff, EPinState.Off);
                    dic.Add(StateOn, EPinState.On);
                    dic.Add(StateHighImpedance, EPinState.HighImpedance);
                    break;
                case EPin.PinReset:
                    // On the reset pin the label "Vol" maps to Off and "Voh" maps to On.
                    dic.Add(StateVol, EPinState.Off);
                    dic.Add(StateVoh, EPinState.On);
                    dic.Add(StateHighImpedance, EPinState.HighImpedance);
                    break;
                case EPin.PinClk:
                    dic.Add(StateVol, EPinState.Off);
                    // On the clock pin "Voh" maps to High rather than On, while On is still
                    // encoded as Voh by the command getter.
                    dic.Add(StateVoh, EPinState.High);
                    dic.Add(StateHighImpedance, EPinState.HighImpedance);
                    dic.Add(StateClockApplied, EPinState.ClockApplied);
                    dic.Add(StateClockResume, EPinState.ClockResume);
                    dic.Add(StateClockStopHigh, EPinState.ClockStopHigh);
                    dic.Add(StateClockStopLow, EPinState.ClockStopLow);
                    break;
                case EPin.PinVSC1:
                    dic.Add(StateVol, EPinState.Off);
                    dic.Add(StateVoh, EPinState.High);
                    // For VSC1, VSC6 and VSC7 the On state is shown as an active pull-up, and
                    // "Voh" is the High state.
                    dic.Add(StateActivePullup, EPinState.On);
                    dic.Add(StatePullup, EPinState.PullUp);
                    dic.Add(StateHighImpedance, EPinState.HighImpedance);
                    break;
                case EPin.PinVSC5:
                    dic.Add(StateVol, EPinState.Off);
                    dic.Add(StateVoh, EPinState.On);
                    dic.Add(StateHighImpedance, EPinState.HighImpedance);
                    break;
                case EPin.PinVSC6:
                    dic.Add(StateVol, EPinState.Off);
                    dic.Add(StateVoh, EPinState.High);
                    dic.Add(StateActivePullup, EPinState.On);
                    dic.Add(StatePullup, EPinState.PullUp);
                    dic.Add(StateHighImpedance, EPinState.HighImpedance);
                    break;
                case EPin.PinVSC7:
                    dic.Add(StateVol, EPinState.Off);
                    dic.Add(StateVoh, EPinState.High);
                    dic.Add(StateActivePullup, EPinState.On);
                    dic.Add(StatePullup, EPinState.PullUp);
                    dic.Add(StateHighImpedance, EPinState.HighImpedance);
                    break;
                case EPin.PinTrigg0:
                    // The trigger pin offers only plain Off and On labels.
                    dic.Add(StateTriggerOff, EPinState.Off);
                    dic.Add(StateTriggerOn, EPinState.On);
                    break;
            }

            return dic;
        }
    }
}
