namespace DALDETIA.Coupler
{
    using System;
    using System.Collections.Generic;
    using DALDETIA.Protocol;
    using DALDETIA.HLSimulator.Deprecated;
    using DALDETIA.Test;
    using DALDETIA.Scope;
    
	//=========================================================================
    //*************************************************************************
    /// <summary>
	/// Contient toutes les fonctions d'initialisation du tableau de correspondance pour l'enum <see cref="ESimulatorInterface"/> du <see cref="CTPC1"/> ainsi que les fonctions qui permettent de recuperer les informations de ce tableau.
	/// Le tableau est statique, donc il ne doit euls exister q'une seul perpetuellement dans le programme.
    /// </summary>
    //*************************************************************************
    internal static class CSimulatorEnumTool
    {
        //=========================================================================
        /// <summary>
        /// Table de correspondance
        /// </summary>
        /// <returns>
        /// <list type="table">
        /// <listheader>
        ///     <term><see cref="ESimulatorInterface"/></term>
        ///     <description><see cref="Type"/></description>
        ///     <description>/description>
        /// </listheader>
        /// <item>
        /// <term><see cref="ESimulatorInterface"/></term>
        /// <description><see cref="Type"/></description>
        /// <description>le nom de l'interface</description>
        /// </item>
        /// <item>
        /// <term><see cref="ESimulatorInterface"/></term>
        /// <description><see cref="Type"/></description>
        /// <description>le nom de l'interface</description>
        /// </item>
        /// </list>
        /// </returns>
        //=========================================================================
        private static Dictionary<ESimulatorInterface, Type> CreateTable()
        {
            // Three simulator interfaces are mapped. Asking for an enum value that is not in this
            // table is handled by CEnumInterfaceTool, whose behaviour on a missing key is defined
            // there, not here.
            Dictionary<ESimulatorInterface, Type> GetFunctionaryMap = new Dictionary<ESimulatorInterface, Type>()
            {
                { ESimulatorInterface.ISO7816_3, typeof(IHL7816_3Simulator) },
                { ESimulatorInterface.ISO14443_4, typeof(IHL14443Simulator) },
                { ESimulatorInterface.SWP_LLC, typeof(IHLSWPLLCSimulator) },
            };
            return GetFunctionaryMap;
        }

        //=========================================================================
        /// <summary>
        /// Convertir une valeur de l'enum <see cref="ESimulatorInterface"/> a travers du tableau de correspondance en objet <see cref="Type"/> correspondant.
        /// </summary>
        /// <param name="protocolInterface">
        /// une valeur de l'enum <see cref="ESimulatorInterface"/> a convertir
        /// </param>
        /// <returns>
        /// le nom de interface associe.
        /// </returns>
        //=========================================================================
        public static Type ConvertToType(ESimulatorInterface protocolInterface)
        {
            // Forwards to the shared lookup, which is built once from CreateTable when the class
            // is first used.
            return EnumTool.ConvertToType(protocolInterface);
        }

        //=========================================================================
        /// <summary>
        /// Convertir une valeur de fonctionnalitee du type <see cref="Type"/> en valeur de l'enum <see cref="ESimulatorInterface"/> correspondant a travers du tableau de correspondance.
        /// </summary>
        /// <param name="functionalityType">
        /// le nom identifiant de l'interface
        /// </param>
        /// <returns>
        /// une valeur de l'enum <see cref="ESimulatorInterface"/>
        /// </returns>
        //=========================================================================
        public static ESimulatorInterface ConvertFromType(Type functionalityType)
        {
            // The reverse lookup relies on each Type appearing only once in the table. Two enum
            // values mapped to the same interface would make the result ambiguous.
            return EnumTool.ConvertFromType(functionalityType);
        }

        //=========================================================================
        /// <summary>
        /// Verifie l'appartenance d'un nom de fonctionaliter a l'interface associe au coupler
        /// </summary>
        /// <param name="functionalityType"></param>
        /// <returns>
        /// un bool etant egal a "true" quand "functionalityType" appartient a l'interface associe au coupler
        /// </returns>
        //=========================================================================
        public static bool IsFunctionality(Type functionalityType)
        {
            // Only the types listed in CreateTable count as functionalities of this coupler. A
            // derived or related interface that is not listed is not matched by the table itself.
            return EnumTool.IsFunctionality(functionalityType);
        }

        //=========================================================================
        private static readonly CEnumInterfaceTool<ESimulatorInterface> EnumTool = new CEnumInterfaceTool<ESimulatorInterface>(CreateTable());
        //=========================================================================
    }

	//=========================================================================
    //*************************************************************************
    /// <summary>
	/// Contient toutes les fonctions d'initialisation du tableau de correspondance pour l'enum <see cref="ETestInterface"/> du <see cref="CTPC1"/> ainsi que les fonctions qui permettent de recuperer les informations de ce tableau.
	/// Le tableau est statique, donc il ne doit euls exister q'une seul perpetuellement dans le programme.
    /// </summary>
	//*************************************************************************
    internal static class CTestEnumTool
    {
		//=========================================================================
        /// <summary>
        /// Table de correspondance
        /// </summary>
        /// <returns>
        /// <list type="table">
        /// <listheader>
        ///     <term><see cref="ETestInterface"/></term>
        ///     <description><see cref="Type"/></description>
        ///     <description>/description>
        /// </listheader>
        /// <item>
        /// <term><see cref="ETestInterface"/></term>
        /// <description><see cref="Type"/></description>
        /// <description>le nom de l'interface</description>
        /// </item>
        /// <item>
        /// <term><see cref="ETestInterface"/></term>
        /// <description><see cref="Type"/></description>
        /// <description>le nom de l'interface</description>
        /// </item>
        /// </list>
        /// </returns>
        //=========================================================================
        private static Dictionary<ETestInterface, Type> CreateTable()
        {
            // Eleven test interfaces are mapped, more than CTestInterfaces builds here: only
            // parametric, open-short, leakage and shmoo tests have instances in CTPC1. A value is
            // reported as a functionality by this table even when this coupler creates no object
            // for it.
            return new Dictionary<ETestInterface, Type>()
            {
                { ETestInterface.ParametricTest, typeof(IParametricTest) },
                { ETestInterface.OpenShortTest, typeof(IOpenShortTest) },
                { ETestInterface.LeakageMesurementTest, typeof(DALDETIA.Test.Leakage.ILeakageMeasurementTest) },
                { ETestInterface.ImpedanceMesurementTest, typeof(IImpedanceMeasurementTest) },
                { ETestInterface.ResonanceFrequency, typeof(IResonanceFrequencyTest) },
                { ETestInterface.S11, typeof(DALDETIA.Test.ResonanceFrequency.IS11Test) },
                { ETestInterface.LoadModulationAmplitude, typeof(ILoadModulationAmplitudeTest) },
                { ETestInterface.RfFieldMeasurementTest, typeof(DALDETIA.Test.RfFieldMeasurement.IRfFieldMeasurement)},
                { ETestInterface.ViewMeter, typeof(DALDETIA.Test.ViewMeter.IViewMeterTest)},
                { ETestInterface.Shmoo, typeof(DALDETIA.Test.Shmoo.IShmooTest)},
                { ETestInterface.CapacitanceMesurementTest, typeof(DALDETIA.Test.ICapacitanceMeasurementTest) },
            };
        }

        //=========================================================================
        /// <summary>
        /// Convertir une valeur de l'enum <see cref="ETestInterface"/> a travers du tableau de correspondance en objet <see cref="Type"/> correspondant.
        /// </summary>
        /// <param name="testInterface">
        /// une valeur de l'enum <see cref="ETestInterface"/> a convertir
        /// </param>
        /// <returns>
        /// le nom de interface associe.
        /// </returns>
        //=========================================================================
        public static Type ConvertToType(ETestInterface testInterface)
        {
            // All three static members read the one table built when the class is first used.
            // Edits to CreateTable take effect only after a restart.
            return m_EnumTool.ConvertToType(testInterface);
        }

        //=========================================================================
        /// <summary>
        /// Convertir une valeur de fonctionnalitee du type <see cref="Type"/> en valeur de l'enum <see cref="ETestInterface"/> correspondant a travers du tableau de correspondance.
        /// </summary>
        /// <param name="functionalityType">
        /// le nom identifiant de l'interface
        /// </param>
        /// <returns>
        /// une valeur de l'enum <see cref="ETestInterface"/>
        /// </returns>
        //=========================================================================
        public static ETestInterface ConvertFromType(Type functionalityType)
        {
            // Each interface type must map to a single enum value, or this reverse lookup cannot
            // name one result.
            return m_EnumTool.ConvertFromType(functionalityType);
        }

        //=========================================================================
        /// <summary>
        /// Verifie l'appartenance d'un nom de fonctionaliter a l'interface associe au coupler
        /// </summary>
        /// <param name="functionalityType"></param>
        /// <returns>
        /// un bool etant egal a "true" quand "functionalityType" appartient a l'interface associe au coupler
        /// </returns>
        //=========================================================================
        public static bool IsFunctionality(Type functionalityType)
        {
            return m_EnumTool.IsFunctionality(functionalityType);
        }

        //=========================================================================
        private static CEnumInterfaceTool<ETestInterface> m_EnumTool = new CEnumInterfaceTool<ETestInterface>(CreateTable());
        //=========================================================================
    }

	//=========================================================================
    //*************************************************************************
    /// <summary>
    /// Contient toutes les fonctions d'initialisation du tableau de correspondance pour l'enum <see cref="EScopeInterface"/> du <see cref="CTPC1"/> ainsi que les fonctions qui permettent de recuperer les informations de ce tableau.
	/// Le tableau est statique, donc il ne doit euls exister q'une seul perpetuellement dans le programme.
    /// </summary>
    //*************************************************************************
    internal static class CScopeEnumTool
    {
        //=========================================================================
        /// <summary>
        /// Table de correspondance
        /// </summary>
        /// <returns>
        /// <list type="table">
        /// <listheader>
        ///     <term><see cref="EScopeInterface"/></term>
        ///     <description><see cref="Type"/></description>
        ///     <description>/description>
        /// </listheader>
        /// <item>
        /// <term><see cref="EScopeInterface"/></term>
        /// <description><see cref="Type"/></description>
        /// <description>le nom de l'interface</description>
        /// </item>
        /// <item>
        /// <term><see cref="EScopeInterface"/></term>
        /// <description><see cref="Type"/></description>
        /// <description>le nom de l'interface</description>
        /// </item>
        /// </list>
        /// </returns>
        //=========================================================================
        private static Dictionary<EScopeInterface, Type> CreateTable()
        {
            // Six scope interfaces are mapped. They are all served through the scope table, since
            // CScopeInterfaces exposes no members.
            Dictionary<EScopeInterface, Type> GetFunctionaryMap = new Dictionary<EScopeInterface, Type>()
            {
                { EScopeInterface.BurstMeasure, typeof(IBurstMeasure) },
                { EScopeInterface.BurstClMeasure, typeof(IBurstClMeasure) },
                { EScopeInterface.LowFreqMeasureCurrent, typeof(ILowFreqMeasureCurrent) },
                { EScopeInterface.LowFreqMeasureVoltage, typeof(ILowFreqMeasureVoltage) },
                { EScopeInterface.Spy, typeof(ISpy) },
                { EScopeInterface.LowFreqMeasureSwpCurrent, typeof(ILowFreqMeasureSwpCurrent) },
            };
            // Returns a new dictionary on each call, but CreateTable is called only once, by the
            // static field initializer below.
            return GetFunctionaryMap;
        }

        //=========================================================================
        /// <summary>
        /// Convertir une valeur de l'enum <see cref="EScopeInterface"/> a travers du tableau de correspondance en objet <see cref="Type"/> correspondant.
        /// </summary>
        /// <param name="protocolInterface">
        /// une valeur de l'enum <see cref="EScopeInterface"/> a convertir
        /// </param>
        /// <returns>
        /// le nom de interface associe.
        /// </returns>
        //=========================================================================
        public static Type ConvertToType(EScopeInterface protocolInterface)
        {
            // The parameter is named protocolInterface but takes a scope interface value. It is
            // looked up in the scope table only.
            return m_EnumTool.ConvertToType(protocolInterface);
        }

        //=========================================================================
        /// <summary>
        /// Convertir une valeur de fonctionnalitee du type <see cref="Type"/> en valeur de l'enum <see cref="EScopeInterface"/> correspondant a travers du tableau de correspondance.
        /// </summary>
        /// <param name="functionalityType">
        /// le nom identifiant de l'interface
        /// </param>
        /// <returns>
        /// une valeur de l'enum <see cref="EScopeInterface"/>
        /// </returns>
        //=========================================================================
        public static EScopeInterface ConvertFromType(Type functionalityType)
        {
            // Reverse lookup in the scope table. It relies on each interface type being listed
            // once.
            return m_EnumTool.ConvertFromType(functionalityType);
        }

        //=========================================================================
        /// <summary>
        /// Verifie l'appartenance d'un nom de fonctionaliter a l'interface associe au coupler
        /// </summary>
        /// <param name="functionalityType"></param>
        /// <returns>
        /// un bool etant egal a "true" quand "functionalityType" appartient a l'interface associe au coupler
        /// </returns>
        //=========================================================================
        public static bool IsFunctionality(Type functionalityType)
        {
            // True only for types listed in this scope table. Interfaces from the test or
            // simulator tables are not matched here.
            return m_EnumTool.IsFunctionality(functionalityType);
        }

        //=========================================================================
        private static CEnumInterfaceTool<EScopeInterface> m_EnumTool = new CEnumInterfaceTool<EScopeInterface>(CreateTable());
        //=========================================================================
    }
}
