/*
 * Extension methods that turn the three enums nested in CClTriggerOut into display text. Each Name
 * overload maps every declared member to a fixed string through a switch, and throws
 * ArgumentOutOfRangeException for any other value, such as an integer cast to the enum.
 * Description works differently: it first translates a simulator trigger configuration into the
 * matching CClTriggerConfig.EClTriggerConfig member, then asks CClTriggerConfig for that member's
 * description. The two enums therefore need matching members.
 */
#region NameSpaces

using System;
using DALDETIA.CyriRia.Enumeration.ContactLess;

#endregion

namespace DALDETIA.Protocol.Simulator.Contactless.Action
{
    public static class SequencerTriggerEnumExtension
    {
        #region Constants

        /// <summary>
        /// Labels for the two trigger outputs, returned by the ETriggerOut overload of Name.
        /// </summary>
        private const string TriggerSource2 = "Trigger 2";
        private const string TriggerSource3 = "Trigger 3";

        /// <summary>
        /// Labels for the two trigger states; TriggerState reads ON for any nonzero TriggerValue,
        /// so the ON label covers every such value.
        /// </summary>
        private const string TriggerStateOff = "Off";
        private const string TriggerStateOn = "On";

        /// <summary>
        /// One label for each ETriggerCeConfig member, twelve in all, returned by the
        /// ETriggerCeConfig overload of Name.
        /// </summary>
        private const string TriggerConfigForce = "Trigger force";
        private const string TriggerConfigTxOn = "TX on";
        private const string TriggerConfigTxOut = "TX out";
        private const string TriggerConfigRxOn = "RX on";
        private const string TriggerConfigEmdGeneration = "Ouput EMD";
        private const string TriggerConfigCeSeqZ = "Type A Sequence Z";
        private const string TriggerConfigCeTypeB = "Type B PCD SOF";
        private const string TriggerConfigTrigIn = "Trigger IN";
        private const string TriggerConfigRfOff = "RF field off";
        private const string TriggerConfigRfOn = "RF field on";
        private const string TriggerConfigCePcdF212 = "Type F 212 PCD SOF";
        private const string TriggerConfigCePcdF424 = "Type F 424 PCD SOF";

        #endregion

        #region Methods

        /// <summary>
        /// T2 gives "Trigger 2" and T3 gives "Trigger 3"; a value cast from another integer, such
        /// as 4, throws.
        /// </summary>
        public static string Name(this CClTriggerOut.ETriggerOut triggerSource)
        {
            switch (triggerSource)
            {
                case CClTriggerOut.ETriggerOut.T2:
                    return TriggerSource2;
                case CClTriggerOut.ETriggerOut.T3:
                    return TriggerSource3;
                default:
                    throw new ArgumentOutOfRangeException("triggerSource");
            }
        }

        /// <summary>
        /// TriggerState only ever returns OFF or ON, so the throw is reached only for values cast
        /// from other integers.
        /// </summary>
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
        /// Has a case for all twelve members; a member added to ETriggerCeConfig without a case
        /// here throws when its name is asked for.
        /// </summary>
        public static string Name(this CClTriggerOut.ETriggerCeConfig triggerConfig)
        {
            switch (triggerConfig)
            {
                case CClTriggerOut.ETriggerCeConfig.TRIG_FORCE:
                    return TriggerConfigForce;
                case CClTriggerOut.ETriggerCeConfig.TRIG_TX_ON:
                    return TriggerConfigTxOn;
                case CClTriggerOut.ETriggerCeConfig.TRIG_TX_OUT:
                    return TriggerConfigTxOut;
                case CClTriggerOut.ETriggerCeConfig.TRIG_RX_ON:
                    return TriggerConfigRxOn;
                case CClTriggerOut.ETriggerCeConfig.TRIG_EMD_GENERATION:
                    return TriggerConfigEmdGeneration;
                case CClTriggerOut.ETriggerCeConfig.TRIG_CE_SEQ_Z_DETECTED:
                    return TriggerConfigCeSeqZ;
                case CClTriggerOut.ETriggerCeConfig.TRIG_CE_TYPE_B_DETECTED:
                    return TriggerConfigCeTypeB;
                case CClTriggerOut.ETriggerCeConfig.TRIG_IN:
                    return TriggerConfigTrigIn;
                case CClTriggerOut.ETriggerCeConfig.TRIG_RF_FIELD_OFF:
                    return TriggerConfigRfOff;
                case CClTriggerOut.ETriggerCeConfig.TRIG_RF_FIELD_ON:
                    return TriggerConfigRfOn;
                case CClTriggerOut.ETriggerCeConfig.TRIG_CE_PCD_TYPE_F_212:
                    return TriggerConfigCePcdF212;
                case CClTriggerOut.ETriggerCeConfig.TRIG_CE_PCD_TYPE_F_424:
                    return TriggerConfigCePcdF424;
                default:
                    throw new ArgumentOutOfRangeException("triggerConfig");
            }
        }

        /// <summary>
        /// Matches members by name through the switch, not by number, so the result does not depend
        /// on both enums using the same numeric codes.
        /// </summary>
        private static CClTriggerConfig.EClTriggerConfig ConvertSimulatorTriggerToTriggerConfig(CClTriggerOut.ETriggerCeConfig triggerConfig)
        {
            switch (triggerConfig)
            {
                case CClTriggerOut.ETriggerCeConfig.TRIG_FORCE:
                    return CClTriggerConfig.EClTriggerConfig.TRIG_FORCE;
                case CClTriggerOut.ETriggerCeConfig.TRIG_TX_ON:
                    return CClTriggerConfig.EClTriggerConfig.TRIG_TX_ON;
                case CClTriggerOut.ETriggerCeConfig.TRIG_TX_OUT:
                    return CClTriggerConfig.EClTriggerConfig.TRIG_TX_OUT;
                case CClTriggerOut.ETriggerCeConfig.TRIG_RX_ON:
                    return CClTriggerConfig.EClTriggerConfig.TRIG_RX_ON;
                case CClTriggerOut.ETriggerCeConfig.TRIG_IN:
                    return CClTriggerConfig.EClTriggerConfig.TRIG_IN;
                case CClTriggerOut.ETriggerCeConfig.TRIG_RF_FIELD_OFF:
                    return CClTriggerConfig.EClTriggerConfig.TRIG_RF_FIELD_OFF;
                case CClTriggerOut.ETriggerCeConfig.TRIG_RF_FIELD_ON:
                    return CClTriggerConfig.EClTriggerConfig.TRIG_RF_FIELD_ON;
                case CClTriggerOut.ETriggerCeConfig.TRIG_EMD_GENERATION:
                    return CClTriggerConfig.EClTriggerConfig.TRIG_EMD_GENERATION;
                case CClTriggerOut.ETriggerCeConfig.TRIG_CE_SEQ_Z_DETECTED:
                    return CClTriggerConfig.EClTriggerConfig.TRIG_CE_SEQ_Z_DETECTED;
                case CClTriggerOut.ETriggerCeConfig.TRIG_CE_TYPE_B_DETECTED:
                    return CClTriggerConfig.EClTriggerConfig.TRIG_CE_TYPE_B_DETECTED;
                case CClTriggerOut.ETriggerCeConfig.TRIG_CE_PCD_TYPE_F_212:
                    return CClTriggerConfig.EClTriggerConfig.TRIG_CE_PCD_TYPE_F_212;
                case CClTriggerOut.ETriggerCeConfig.TRIG_CE_PCD_TYPE_F_424:
                    return CClTriggerConfig.EClTriggerConfig.TRIG_CE_PCD_TYPE_F_424;
                default:
                    // Reached only for values cast from integers outside the declared members.
                    throw new ArgumentOutOfRangeException("triggerConfig");
            }
        }

        /// <summary>
        /// Converts first, then looks the result up. For a value that is not a declared member, the
        /// conversion throws ArgumentOutOfRangeException before CClTriggerConfig is consulted.
        /// </summary>
        public static string Description(this CClTriggerOut.ETriggerCeConfig triggerConfig)
        {
            var config = ConvertSimulatorTriggerToTriggerConfig(triggerConfig);
            return CClTriggerConfig.GetDescription(config);
        }

        #endregion
    }
}
