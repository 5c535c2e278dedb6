/*
 * Translates between protocol interface values and the interface types that expose each protocol,
 * for example R7816 and IR7816. The fixed table is built once when the class is first used and
 * wrapped in a single CEnumInterfaceTool, to which each public method delegates. Forward lookups
 * index the dictionary, and reverse lookups compare against the table's values by exact type
 * equality.
 */
using System;
using System.Collections.Generic;
using DALDETIA.Protocol;

namespace DALDETIA.Coupler
{
    internal static class CProtocolEnumTool
    {
        /// <summary>
        /// The enum.
        /// </summary>
        private static Dictionary<EProtocolInterface, Type> CreateTable()
        {
            Dictionary<EProtocolInterface, Type> table;
            // Each value maps to one interface type and no type appears twice, so the two
            // directions invert each other. A repeated key would make this initializer throw
            // ArgumentException during type initialization, leaving the class unusable. A repeated
            // type would make ConvertFromType return whichever key the scan reaches first.
            table = new Dictionary<EProtocolInterface, Type>
                        {
                            {EProtocolInterface.R7816, typeof (IR7816)},
                            {EProtocolInterface.R7816Ll, typeof (IR7816Ll)},
                            {EProtocolInterface.SSwp, typeof (ISSwp)},
                            {EProtocolInterface.RLlc, typeof (IRLlc)},
                            {EProtocolInterface.RMmcTarget, typeof (IRMmcTarget)},
                            {EProtocolInterface.RMmcMass, typeof (IRMmcMass)},
                            {EProtocolInterface.RSwp, typeof (IRSwp)},
                            {EProtocolInterface.RI2c, typeof (IRI2c)},
                            {EProtocolInterface.RSpi, typeof (IRSpi)},
                            {EProtocolInterface.ContactSequencer, typeof (IContactSequencer)},
                            {EProtocolInterface.RUsb, typeof (IRUsb)},
                            {EProtocolInterface.RUsbLl, typeof (IRUsbLl)},
                            {EProtocolInterface.RUsbIc, typeof (IRUsbIC)},
                            {EProtocolInterface.RASynchronous, typeof (IRAsynchronous)},
                            {EProtocolInterface.RCardDetect, typeof (IRCardDetect)},
                            {EProtocolInterface.RClCommon, typeof (IRClCommon)},
                            {EProtocolInterface.R14443_TypeA, typeof(DALDETIA.Protocol.IR14443_TypeA)},
		                    {EProtocolInterface.R14443_TypeB, typeof(DALDETIA.Protocol.IR14443_TypeB)},
		                    {EProtocolInterface.R14443_Mifare, typeof(DALDETIA.Protocol.RMifare.IRMifare)},
		                    {EProtocolInterface.R14443_Felica, typeof(DALDETIA.Protocol.RFeliCa.IRFeliCa)},
                            {EProtocolInterface.ContactlessSequencer, typeof(DALDETIA.Protocol.Sequencer.Contactless.IContactlessSequencer)},
                            {EProtocolInterface.ContactlessSimulator, typeof (DALDETIA.Protocol.Simulator.Contactless.IContactlessSimulator)},
                            {EProtocolInterface.ContactlessSimulatorHighLevelMode_TypeA, typeof(DALDETIA.Protocol.Simulator.Contactless.HighLevelMode.I14443Simulator_TypeA)},
		                    {EProtocolInterface.ContactlessSimulatorHighLevelMode_TypeB, typeof(DALDETIA.Protocol.Simulator.Contactless.HighLevelMode.I14443Simulator_TypeB)},
                            {EProtocolInterface.NFC, typeof (IRNfc)},
                            {EProtocolInterface.R15693, typeof (IR15693)},
                            {EProtocolInterface.RMisc, typeof (IRMisc)},
                            {EProtocolInterface.RCouplerCommon, typeof (DALDETIA.Connect.ICouplerCommon)},
                            {EProtocolInterface.RQiMobileDevice, typeof (DALDETIA.Protocol.RQiMobileDevice.IRQiMobileDevice)},
                            {EProtocolInterface.RQiBaseStation, typeof (DALDETIA.Protocol.RQiBaseStation.IRQiBaseStation)},
                            {EProtocolInterface.RQiCalibrator, typeof (DALDETIA.Protocol.RQiCalibrator.IQiCalibrator)},
							{EProtocolInterface.RThermometer, typeof (DALDETIA.Protocol.RMisc.IThermometer)}
                        };

            return table;
        }
        #region Private Members

        /// <summary>
        /// The enum_ tool.
        /// </summary>
        private static readonly CEnumInterfaceTool<EProtocolInterface> EnumTool =
            new CEnumInterfaceTool<EProtocolInterface>(CreateTable());

        #endregion

        #region Internal Methods

        /// <summary>
        /// Gets the associated type.
        /// </summary>
        /// <param name="protocolInterface">
        /// The protocol.
        /// </param>
        /// <returns>
        /// The configuration type
        /// </returns>
        public static Type ConvertToType(EProtocolInterface protocolInterface)
        {
            // Returns null instead of throwing when the value has no entry, for instance any enum
            // member not listed in the table.
            return EnumTool.ConvertToType(protocolInterface);
        }

        /// <summary>
        /// Gets the protocol associated with the type.
        /// </summary>
        /// <param name="functionalityType">
        /// The coupler type.
        /// </param>
        /// <returns>
        /// Converts a Functionality Type to protocol interface
        /// </returns>
        public static EProtocolInterface ConvertFromType(Type functionalityType)
        {
            // Throws CMPException with BadParameter for null and NotFound for an unlisted type.
            // Matching is exact, so a class that implements IR7816 is not found; only
            // typeof(IR7816) itself is.
            return EnumTool.ConvertFromType(functionalityType);
        }

        /// <summary>
        /// Determines whether the specified coupler type is generic.
        /// </summary>
        /// <param name="functionalityType">Type of the coupler.</param>
        /// <returns>
        ///   <c>true</c> if the specified coupler type is generic; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsFunctionality(Type functionalityType)
        {
            // Uses the same exact match as ConvertFromType but answers false instead of throwing
            // when the type is not in the table; null still throws BadParameter.
            return EnumTool.IsFunctionality(functionalityType);
        }

        #endregion
    }
}
