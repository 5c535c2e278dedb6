/*
 * Configures a contactless trigger output (line T2 or T3), its configuration and its value, and
 * picks the command format from the coupler it was built with. Command uses the short form "26
 * <output> <value>". It switches to the long form "65 <output> <config> <value>" only for a CTCL3
 * coupler that is virtual, or whose daughter board driver version passes the comparison against
 * "1.11". GetTriggerConfigs applies the same kind of version test to choose which configurations
 * to offer. TriggerState is derived from TriggerValue rather than stored.
 */
#region NameSpaces

using System.Collections.Generic;
using DALDETIA.Coupler;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol.Simulator.Contactless.Action;
using DALDETIA.Tools;

#endregion

namespace DALDETIA.Protocol.Simulator.Contactless.Action
{
    [CSimAction(ESimCategory.TriggerOutCl, ESimAction.TriggerOutCl)]
    // ReSharper disable once InconsistentNaming
    public class CClTriggerOut : CSimActionBase, ISimulatorAction
    {

        #region Datas

        /// <summary>
        /// The values 2 and 3 are written into both command forms as the output number.
        /// </summary>
        public enum ETriggerOut
        {
            T2 = 0x02,
            T3 = 0x03
        }

        public enum ETriggerState
        {
            OFF = 0,
            ON = 1
        }

        // ReSharper disable once IdentifierTypo
        public enum ETriggerCeConfig
        {
            /// <summary>
            /// The hexadecimal codes are sent as decimal integers in the "65" command; for example
            /// TRIG_RX_ON (0x06) becomes 6 and TRIG_CE_PCD_TYPE_F_424 (0x22) becomes 34.
            /// </summary>
            TRIG_FORCE = 0x01,
            TRIG_TX_ON = 0x02,
            TRIG_TX_OUT = 0x03,
            TRIG_RX_ON = 0x06,
            TRIG_CE_SEQ_Z_DETECTED = 0x0A,
            TRIG_CE_TYPE_B_DETECTED = 0x0B,
            TRIG_EMD_GENERATION = 0x11,
            TRIG_IN = 0x14,
            TRIG_RF_FIELD_OFF = 0x16,
            TRIG_RF_FIELD_ON = 0x17,
            TRIG_CE_PCD_TYPE_F_212 = 0x20,
            TRIG_CE_PCD_TYPE_F_424 = 0x22
        }
        #endregion

        #region Fields

        /// <summary>
        /// Set only by the coupler constructor. After the parameterless constructor it stays null,
        /// and Command then returns the short form because the CTCL3 type test yields null.
        /// </summary>
        private readonly ICoupler _coupler;
        private ETriggerCeConfig _triggerConfig;
        private int _triggerValue;
        /// <summary>
        /// Default T2, so with TriggerValue at 0 a new instance built from a non-CTCL3 coupler
        /// sends "26 2 0".
        /// </summary>
        private ETriggerOut m_TriggerOut = ETriggerOut.T2;

        #endregion

        #region Builders
        public CClTriggerOut()
        {
        }

        public CClTriggerOut(ICoupler coupler)
        {
            if (coupler == null)
            {
                throw new System.ArgumentNullException("coupler");
            }
            _coupler = coupler;
            // Assigned through the property, so OnPropertyChanged is raised. The parameterless
            // constructor does not do this and leaves the field at 0, which matches no declared
            // member.
            TriggerConfig = ETriggerCeConfig.TRIG_FORCE;
        }

        #endregion

        #region Properties

        public ETriggerOut TriggerOut
        {
            get { return m_TriggerOut; }
            set
            {
                if (m_TriggerOut != value)
                {
                    m_TriggerOut = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Any nonzero TriggerValue reads as ON; for example 5 gives ON. Setting the state writes 0
        /// for OFF or 1 for ON, so a value such as 5 is replaced by 1.
        /// </summary>
        public ETriggerState TriggerState
        {
            get
            {
                // Trigger state off because trigger value == 0
                if (TriggerValue == 0)
                    return ETriggerState.OFF;

                // Trigger state on because trigger value != 0
                return ETriggerState.ON;
            }
            set
            {
                // Set the trigger value to 0 or any value different from 0 according to the state value
                TriggerValue = (int)value;
            }
        }
        /// <summary>
        /// This setter and the one for TriggerConfig raise OnPropertyChanged even when the value is
        /// unchanged, unlike the other setters here.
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

        public ETriggerCeConfig TriggerConfig
        {
            get { return _triggerConfig; }
            set
            {
                _triggerConfig = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region ISimulatorAction
        string ISimulatorAction.Command
        {
            get
            {
                // default TriggerOut command is a simple one, without any TriggerConfig definition.
                var command = OldCommand();

                // If coupler is TCL3, and trigger config is available, use the trigger-out-config command
                var couplerTCL3 = _coupler as CTCL3;
                if (couplerTCL3 == null)
                {
                    return command;
                }

                // Since V1.11 of the TCL3 driver, trigger out commands contain a new configuration parameter.
                CDBVersion cdbVersionTcl3 = new CDBVersion(null, 0) {DriverVersion = "1.11"};
                // Because && binds tighter than ||, a virtual coupler takes the long form without
                // any version check. The null test on DaughterBoard keeps Version from being read
                // when there is no board.
                if (_coupler.IsVirtual || _coupler.DaughterBoard != null && CVersionComparer.CompareCouplerDriverVersion(cdbVersionTcl3.DriverVersion, _coupler.DaughterBoard.Version.DriverVersion) >= 0)
                {
                    return string.Concat("65 ",(int)TriggerOut, " ", (int)TriggerConfig, " ",TriggerValue);
                }
                return OldCommand();
            }
        }

        /// <summary>
        /// Short form, leaving TriggerConfig out; for example T3 with value 1 gives "26 3 1".
        /// </summary>
        private string OldCommand()
        {
            return "26 " + (int) m_TriggerOut + " " + TriggerValue;
        }
        #endregion

        /// <summary>
        /// Returns a new list holding T2 and T3 on each call.
        /// </summary>
        public List<ETriggerOut> GetTriggerList(ICoupler coupler)
        {
            var listTriggers = new List<ETriggerOut> { ETriggerOut.T2, ETriggerOut.T3 };
            return listTriggers;
        }

        /// <summary>
        /// Builds the configurations offered for the given coupler: TRIG_FORCE and TRIG_RX_ON
        /// always, TX_ON and TX_OUT when the "1.01" test passes, and six more when the "1.11" test
        /// passes. A null coupler fails the CTCL3 test and gets only the first two.
        /// </summary>
        public List<ETriggerCeConfig> GetTriggerConfigs(ICoupler coupler)
        {
            var cdbVersionTcl3 = new CDBVersion(null, 0) { DriverVersion = "1.01" };
            var cdbVersionTcl3SequenceZOnly = new CDBVersion(null, 0) { DriverVersion = "1.11" };

            // default trigger configuration list, these configurations are allowed for all version of TCL3 driver
            var listTrigger = new List<ETriggerCeConfig>
            {
                ETriggerCeConfig.TRIG_FORCE,
                ETriggerCeConfig.TRIG_RX_ON,
            };

            // If the coupler is a TCL3 coupler, some trigger can be configured according to
            // the coupler driver version, other cases, only some triggers can be chosen
            var couplerTcl3 = coupler as CTCL3;
            if (couplerTcl3 == null)
            {
                return listTrigger;
            }

            // As in Command, a virtual CTCL3 coupler passes both version tests and receives all
            // ten entries.
            if (coupler.IsVirtual || coupler.DaughterBoard != null 
                && CVersionComparer.CompareCouplerDriverVersion(cdbVersionTcl3.DriverVersion, coupler.DaughterBoard.Version.DriverVersion) >= 0)
            {
                listTrigger.Add(ETriggerCeConfig.TRIG_TX_ON);
                listTrigger.Add(ETriggerCeConfig.TRIG_TX_OUT);
            }
            if (coupler.IsVirtual || coupler.DaughterBoard != null && CVersionComparer.CompareCouplerDriverVersion(cdbVersionTcl3SequenceZOnly.DriverVersion, coupler.DaughterBoard.Version.DriverVersion) >= 0)
            {
                listTrigger.Add(ETriggerCeConfig.TRIG_RF_FIELD_OFF);
                listTrigger.Add(ETriggerCeConfig.TRIG_RF_FIELD_ON);
                listTrigger.Add(ETriggerCeConfig.TRIG_CE_SEQ_Z_DETECTED);
                listTrigger.Add(ETriggerCeConfig.TRIG_CE_TYPE_B_DETECTED);
                listTrigger.Add(ETriggerCeConfig.TRIG_CE_PCD_TYPE_F_212);
                listTrigger.Add(ETriggerCeConfig.TRIG_CE_PCD_TYPE_F_424);
            }
            return listTrigger;
        }
    }
}
