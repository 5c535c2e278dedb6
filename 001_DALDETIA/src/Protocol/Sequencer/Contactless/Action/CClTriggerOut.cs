/*
 * Turns a choice of trigger output line, trigger condition and value into a sequencer command for
 * contactless couplers, and reports which lines and conditions a given coupler can use. The
 * extension class supplies display names and descriptions for the trigger enums. CClTriggerOut
 * keeps the coupler it was last given, by its constructor or by IsCompatible, and Command depends
 * on that coupler: with none the command is empty, otherwise it uses either the older two-code
 * form or the "43" form that also carries the condition. GetTriggerList and GetTriggerConfigs
 * supply choices to callers, and IsCompatible applies the same rules to decide whether the action
 * is sent.
 */
using System;
using System.Collections.Generic;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Tools;
using MPCom = DALDETIA.CyriRia;

namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    /// <summary>
    /// Display strings for the trigger enums, plus a bridge from the sequencer trigger condition to
    /// the communication layer's condition enum so its description can be looked up.
    /// </summary>
    public static class SequencerTriggerEnumExtension
    {
        private const string TriggerSource1 = "Trigger 1";
        private const string TriggerSource2 = "Trigger 2";
        private const string TriggerSource3 = "Trigger 3";
        private const string TriggerSource4 = "Trigger 4";

        private const string TriggerStateOff = "Off";
        private const string TriggerStateOn = "On";

        private const string TriggerConfigForce = "Trigger force";
        private const string TriggerConfigTxOn = "TX on";
        private const string TriggerConfigTxOut = "TX out";
        private const string TriggerConfigRxOn = "RX on";
        private const string TriggerConfigDelayAfterTx = "Delay after TX";
        private const string TriggerConfigCarrier = "Carrier detection";
        private const string TriggerConfigTrigIn = "Trigger IN";
        private const string TriggerConfigRfOff = "RF field off";
        private const string TriggerConfigRfOn = "RF field on";

        /// <summary>
        /// Maps T1 to T4 onto "Trigger 1" to "Trigger 4". A value outside the enum, such as
        /// (ETriggerOut)5, throws ArgumentOutOfRangeException.
        /// </summary>
        public static string Name(this CClTriggerOut.ETriggerOut triggerSource)
        {
            switch (triggerSource)
            {
                case CClTriggerOut.ETriggerOut.T1:
                    return TriggerSource1;
                case CClTriggerOut.ETriggerOut.T2:
                    return TriggerSource2;
                case CClTriggerOut.ETriggerOut.T3:
                    return TriggerSource3;
                case CClTriggerOut.ETriggerOut.T4:
                    return TriggerSource4;
                default:
                    throw new ArgumentOutOfRangeException("triggerSource");
            }
        }

        public static string Name(this CClTriggerOut.ETriggerState triggerState)
        {
            switch (triggerState)
            {
                case CClTriggerOut.ETriggerState.OFF:
                    return TriggerStateOff;
                case CClTriggerOut.ETriggerState.ON:
                    return TriggerStateOn;
                default:
                    throw new ArgumentOutOfRangeException("triggerState");
            }
        }

        /// <summary>
        /// Every ETriggerConfig member has a name here, including TRIG_IN, which neither
        /// GetTriggerConfigs nor GetTriggerList offers. Undefined values throw.
        /// </summary>
        public static string Name(this CClTriggerOut.ETriggerConfig triggerConfig)
        {
            switch (triggerConfig)
            {
                case CClTriggerOut.ETriggerConfig.TRIG_FORCE:
                    return TriggerConfigForce;
                case CClTriggerOut.ETriggerConfig.TRIG_TX_ON:
                    return TriggerConfigTxOn;
                case CClTriggerOut.ETriggerConfig.TRIG_TX_OUT:
                    return TriggerConfigTxOut;
                case CClTriggerOut.ETriggerConfig.TRIG_RX_ON:
                    return TriggerConfigRxOn;
                case CClTriggerOut.ETriggerConfig.TRIG_DELAY_AFTER_TX:
                    return TriggerConfigDelayAfterTx;
                case CClTriggerOut.ETriggerConfig.TRIG_CARRIER:
                    return TriggerConfigCarrier;
                case CClTriggerOut.ETriggerConfig.TRIG_IN:
                    return TriggerConfigTrigIn;
                case CClTriggerOut.ETriggerConfig.TRIG_RF_FIELD_OFF:
                    return TriggerConfigRfOff;
                case CClTriggerOut.ETriggerConfig.TRIG_RF_FIELD_ON:
                    return TriggerConfigRfOn;
                default:
                    throw new ArgumentOutOfRangeException("triggerConfig");
            }
        }

        /// <summary>
        /// Maps each member to the identically named EClTriggerConfig member by name, so the result
        /// does not depend on the two enums sharing numbers.
        /// </summary>
        private static MPCom.Enumeration.ContactLess.CClTriggerConfig.EClTriggerConfig ConvertSequencerTriggerToTriggerConfig(CClTriggerOut.ETriggerConfig triggerConfig)
        {
            switch (triggerConfig)
            {
                case CClTriggerOut.ETriggerConfig.TRIG_FORCE:
                    return CClTriggerConfig.EClTriggerConfig.TRIG_FORCE;
                case CClTriggerOut.ETriggerConfig.TRIG_TX_ON:
                    return CClTriggerConfig.EClTriggerConfig.TRIG_TX_ON;
                case CClTriggerOut.ETriggerConfig.TRIG_TX_OUT:
                    return CClTriggerConfig.EClTriggerConfig.TRIG_TX_OUT;
                case CClTriggerOut.ETriggerConfig.TRIG_RX_ON:
                    return CClTriggerConfig.EClTriggerConfig.TRIG_RX_ON;
                case CClTriggerOut.ETriggerConfig.TRIG_DELAY_AFTER_TX:
                    return CClTriggerConfig.EClTriggerConfig.TRIG_DELAY_AFTER_TX;
                case CClTriggerOut.ETriggerConfig.TRIG_CARRIER:
                    return CClTriggerConfig.EClTriggerConfig.TRIG_CARRIER;
                case CClTriggerOut.ETriggerConfig.TRIG_IN:
                    return CClTriggerConfig.EClTriggerConfig.TRIG_IN;
                case CClTriggerOut.ETriggerConfig.TRIG_RF_FIELD_OFF:
                    return CClTriggerConfig.EClTriggerConfig.TRIG_RF_FIELD_OFF;
                case CClTriggerOut.ETriggerConfig.TRIG_RF_FIELD_ON:
                    return CClTriggerConfig.EClTriggerConfig.TRIG_RF_FIELD_ON;

                default:
                    throw new ArgumentOutOfRangeException("triggerConfig");
            }
        }

        /// <summary>
        /// The text comes from CClTriggerConfig.GetDescription. An undefined value throws during
        /// the conversion, before that call is reached.
        /// </summary>
        public static string Description(this CClTriggerOut.ETriggerConfig triggerConfig)
        {
            MPCom.Enumeration.ContactLess.CClTriggerConfig.EClTriggerConfig configValue =
                ConvertSequencerTriggerToTriggerConfig(triggerConfig);

            return CClTriggerConfig.GetDescription(configValue);
        }

    }

    /// <summary>
    /// Sequencer Commande : Trigger Out
    /// </summary>
    [CSeqAction(ESeqCategory.TriggerOutCl, ESeqAction.TriggerOutCl)]
    public class CClTriggerOut : CSeqActionBase, ISequenceAction
    {
        /// <summary>
        /// "26" and "41" make up the older command, chosen by whether the condition is TRIG_FORCE.
        /// "43" is the newer form, which sends the condition as its own number.
        /// </summary>
        private const string TSCN_DO_TRIGGER_OUT = "26"; // Activate trigger on transition
        private const string TSCN_DO_TRIGGER_RX_ON = "41"; // Activate trigger on transition
        private const string TSCN_DO_TRIGGER = "43"; // Activate trigger on transition

        private int _triggerValue;
        private ETriggerConfig _triggerConfig;
        /// <summary>
        /// Set by the coupler constructor and overwritten by every IsCompatible call. Command reads
        /// it, so the last coupler checked decides the command text.
        /// </summary>
        private ICoupler _coupler;

        /// <summary>
        /// The defaults are output T1, condition TRIG_FORCE and value 1, so the newer command reads
        /// "43 1 1 1" and the older one "26 1 1". These assignments go through the setters and
        /// raise change notifications.
        /// </summary>
        public CClTriggerOut()
        {
            TriggerOut = ETriggerOut.T1;
            TriggerConfig = ETriggerConfig.TRIG_FORCE;
            TriggerValue = 1;
        }

        public CClTriggerOut(ICoupler coupler) : this()
        {
            if (coupler == null)
            {
                throw new ArgumentNullException("coupler");
            }
            _coupler = coupler;
        }


        private ETriggerOut _triggerOut = ETriggerOut.T1;

        /// <summary>
        /// This setter skips notification when the value is unchanged, while TriggerValue and
        /// TriggerConfig notify on every assignment.
        /// </summary>
        public ETriggerOut TriggerOut
        {
            get { return _triggerOut; }
            set
            {
                if (_triggerOut != value)
                {
                    _triggerOut = value;
                    OnPropertyChanged();
                }
            }
        }

        private ETriggerState _triggerState = ETriggerState.ON;
        /// <summary>
        /// Derived from TriggerValue: any nonzero value reads as ON. Setting OFF stores 0 and
        /// setting ON stores 1, so a value of 5 becomes 1 after ON is set. Notification is raised
        /// once through TriggerValue and once more here.
        /// </summary>
        public ETriggerState TriggerState
        {
            get
            {
                return (TriggerValue != 0) ? ETriggerState.ON : ETriggerState.OFF;
            }
            set
            {
                TriggerValue = (int)value == 0 ? 0 : 1;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Sent as the last number of both command forms without a range check. For example, 0 on
        /// T2 with TRIG_FORCE gives "43 2 1 0" in the newer form.
        /// </summary>
        public int TriggerValue
        {
            get { return _triggerValue; }
            set
            {
                _triggerValue = value;
                OnPropertyChanged();
            }
        }


        public ETriggerConfig TriggerConfig
        {
            get { return _triggerConfig; }
            set
            {
                _triggerConfig = value;
                OnPropertyChanged();
            }
        }

        #region ISequenceAction Members
        /// <summary>
        /// Checks are made in this order. No coupler gives an empty string. A coupler named "TCL2"
        /// always gets the older form. A virtual coupler, or one whose daughter board driver
        /// version compares at zero or above against "1.01", gets the "43" form. Every other
        /// coupler, including a real one with no daughter board, falls back to the older form.
        /// </summary>
        string ISequenceAction.Command
        {
            get
            {
                if (_coupler == null)
                {
                    return "";
                }
                if (_coupler.Name == "TCL2")
                {
                    return OldCommand();
                }
                // Only the DriverVersion text of this CDBVersion is read, as the reference for the
                // comparison.
                var driverversion101 = new CDBVersion(null, 0)
                {
                    DriverVersion = "1.01"
                };

                //Since the command 43 is emulated as a simple 25 command on some couplers that doesn't have the corresponding firmware
                // 43 is then considered as a simple command addition to 25's version compatibility test
                if (_coupler.IsVirtual || (_coupler.DaughterBoard != null && CVersionComparer.CompareCouplerDriverVersion(driverversion101.DriverVersion, _coupler.DaughterBoard.Version.DriverVersion) >=0 ))
                {
                    //new command
                    return TSCN_DO_TRIGGER + " " + (int)TriggerOut + " " + (int)TriggerConfig + " " + TriggerValue;
                }

                //old command
                return OldCommand();
            }
        }

        /// <summary>
        /// Drops the condition number: TRIG_FORCE sends "26" and every other condition sends "41".
        /// So TRIG_RX_ON on T3 with value 1 gives "41 3 1", and TRIG_CARRIER would give the same.
        /// </summary>
        private string OldCommand()
        {
            return (TriggerConfig == CClTriggerOut.ETriggerConfig.TRIG_FORCE ? TSCN_DO_TRIGGER_OUT : TSCN_DO_TRIGGER_RX_ON) + " " + (int)TriggerOut + " " + TriggerValue;
        }

        /// <summary>
        /// Returns the possible triggers considering the coupler
        /// </summary>
        /// <param name="coupler"></param>
        /// <returns></returns>
        public List<ETriggerConfig> GetTriggerConfigs(ICoupler coupler)
        {
            var driverversion101 = new CDBVersion(null, 0)
            {
                DriverVersion = "1.01"
            };

            var driverversion111 = new CDBVersion(null, 0)
                {
                    DriverVersion = "1.11"
                };

            // TRIG_FORCE and TRIG_RX_ON are offered for every coupler, including null.
            List<ETriggerConfig> res = new List<ETriggerConfig>()
            {
                ETriggerConfig.TRIG_FORCE, ETriggerConfig.TRIG_RX_ON
            };

            // The extra conditions depend on the coupler's type being CTCL3, whereas
            // GetTriggerList and IsCompatible test the names "TCL3" and "PT1NFC".
            var tcl3 = coupler as CTCL3;
            if (tcl3 != null)
            {
                // && binds tighter than ||, so a virtual coupler skips the daughter board test. A
                // real coupler needs a daughter board whose driver version compares at zero or
                // above against "1.01" to get the three TX conditions, and against "1.11" to get
                // the carrier and RF field conditions.
                if (coupler.IsVirtual || coupler.DaughterBoard != null && CVersionComparer.CompareCouplerDriverVersion(driverversion101.DriverVersion, coupler.DaughterBoard.Version.DriverVersion) >= 0)
                {
                    res.Add(ETriggerConfig.TRIG_TX_ON);
                    res.Add(ETriggerConfig.TRIG_TX_OUT);
                    res.Add(ETriggerConfig.TRIG_DELAY_AFTER_TX);
                }
                if (coupler.IsVirtual || coupler.DaughterBoard != null && CVersionComparer.CompareCouplerDriverVersion(driverversion111.DriverVersion, coupler.DaughterBoard.Version.DriverVersion) >= 0)
                {
                    res.Add(ETriggerConfig.TRIG_CARRIER);
                    res.Add(ETriggerConfig.TRIG_RF_FIELD_OFF);
                    res.Add(ETriggerConfig.TRIG_RF_FIELD_ON);
                }

            }

            return res;
        }


        /// <summary>
        /// T1 to T3 are always listed, also for a null coupler. T4 is added only for couplers named
        /// "TCL3" or "PT1NFC" that are virtual or pass the "1.01" driver check.
        /// </summary>
        public List<ETriggerOut> GetTriggerList(ICoupler coupler)
        {

            var driverversion101 = new CDBVersion(null, 0)
            {
                DriverVersion = "1.01"
            };



            List<ETriggerOut> lstTrigger = new List<ETriggerOut>()
            {
                ETriggerOut.T1, ETriggerOut.T2, ETriggerOut.T3
            };

            if (coupler != null)
            {
                if (coupler.Name == "TCL3" || coupler.Name == "PT1NFC")
                {
                    //driver T4 since version 1.01
                    if (coupler.IsVirtual)
                    {
                        lstTrigger.Add(ETriggerOut.T4);
                    }
                    else if (coupler.DaughterBoard != null && CVersionComparer.CompareCouplerDriverVersion(driverversion101.DriverVersion, coupler.DaughterBoard.Version.DriverVersion) >= 0)
                    {
                        lstTrigger.Add(ETriggerOut.T4);
                    }
                }
            }

            return lstTrigger;
        }

        /// <summary>
        /// Stores the coupler first, so this call also decides what Command returns afterwards;
        /// after a null coupler, Command is empty even when the result reports compatible. The
        /// output line must appear in GetTriggerList, so T4 with a null coupler is incompatible.
        /// </summary>
        public override RemoteCommandCompatibility IsCompatible(ICoupler coupler)
        {

            _coupler = coupler;
            var lstTriggerOut = GetTriggerList(coupler);
            bool isTriggerOutCompatible = lstTriggerOut.Contains(TriggerOut);
            if (coupler != null)
            {
                // TX conditions need a coupler named "TCL3" or "PT1NFC" and a daughter board
                // passing the "1.01" driver check. IsVirtual is not consulted here, so a virtual
                // coupler also needs a daughter board.
                if (TriggerConfig == ETriggerConfig.TRIG_DELAY_AFTER_TX
                      || TriggerConfig == ETriggerConfig.TRIG_TX_ON
                      || TriggerConfig == ETriggerConfig.TRIG_TX_OUT)
                {
                    if (coupler.Name == "TCL3" || coupler.Name == "PT1NFC")
                    {
                        var driverversion101 = new CDBVersion(null, 0)
                        {
                            DriverVersion = "1.01"
                        };
                        if (coupler.DaughterBoard == null || CVersionComparer.CompareCouplerDriverVersion(driverversion101.DriverVersion, coupler.DaughterBoard.Version.DriverVersion) < 0)
                        {
                            isTriggerOutCompatible = false;
                        }

                    }
                    else
                    {
                        isTriggerOutCompatible = false;
                    }
                }
                else if (TriggerConfig == ETriggerConfig.TRIG_CARRIER
                      || TriggerConfig == ETriggerConfig.TRIG_RF_FIELD_OFF
                      || TriggerConfig == ETriggerConfig.TRIG_RF_FIELD_ON)
                {
                    // Carrier and RF field conditions follow the same rule with "1.11".
                    // TRIG_FORCE, TRIG_RX_ON and TRIG_IN fall through both branches and depend
                    // only on the output line.
                    if (coupler.Name == "TCL3" || coupler.Name == "PT1NFC")
                    {
                        if (coupler.DaughterBoard == null || CVersionComparer.CompareCouplerDriverVersion("1.11", coupler.DaughterBoard.Version.DriverVersion) < 0)
                        {
                            isTriggerOutCompatible = false;
                        }
                    }
                    else
                    {
                        isTriggerOutCompatible = false;
                    }
                }
            }

            return new RemoteCommandCompatibility()
            {
                IsCompatible = isTriggerOutCompatible
            };
        }

        #endregion

        /// <summary>
        /// These numbers are written as decimal text in the "43" command, so TRIG_IN (0x14) appears
        /// as 20 and TRIG_RF_FIELD_ON (0x17) as 23.
        /// </summary>
        public enum ETriggerConfig
        {
            TRIG_FORCE = 0x01, // Force the trigger now
            TRIG_TX_ON = 0x02, //Trigger out when TX sent
            TRIG_TX_OUT = 0x03, //Trigger OUT whith specific value during TX send
            TRIG_RX_ON = 0x06, //Trigger OUT on ISO responses ECP
            TRIG_DELAY_AFTER_TX = 0x07, //Trigger OUT on ISO Request ECP
            TRIG_CARRIER = 0x08, //Trigger when carrier detected
            TRIG_IN = 0x14, //Trigger OUT linked with the trigger in
            TRIG_RF_FIELD_OFF = 0x16, //trigger on RF field off transition
            TRIG_RF_FIELD_ON = 0x17 //trigger on RF field on transition
        }

        public enum ETriggerOut
        {
            T1 = 0x01,
            T2 = 0x02,
            T3 = 0x03,
            T4 = 0x04
        }

        public enum ETriggerState
        {
            OFF = 0x00,
            ON = 0x01
        }
    }
}
