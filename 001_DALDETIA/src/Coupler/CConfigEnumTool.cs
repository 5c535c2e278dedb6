/*
 * Converts configuration interface values to and from types, names and pins. The type table handed
 * to CEnumInterfaceTool is built empty. As built, ConvertToType returns null for every value,
 * IsFunctionality returns false and ConvertFromType throws NotFound for any non-null type, and
 * both throw BadParameter for null. Name lookups use a separate fixed string table instead, and
 * both tables are built once when the class is first used.
 */
using System;
using System.Collections.Generic;
using DALDETIA.Config;

namespace DALDETIA.Coupler
{
    internal static class CConfigEnumTool
    {
        #region Private Members

        /// <summary>
        /// The enum.
        /// </summary>
        private static Dictionary<EConfigInterface, Type> CreateTable()
        {
            Dictionary<EConfigInterface, Type> table;
            // The table has no entries, so no configuration value maps to a type through it.
            table = new Dictionary<EConfigInterface, Type>
                        {
                        };

            return table;
        }

	    /// <summary>
        /// The enum_ tool.
        /// </summary>
        private static readonly CEnumInterfaceTool<EConfigInterface> m_EnumTool =
            new CEnumInterfaceTool<EConfigInterface>(CreateTable());

        /// <summary>
        /// Gets the associated type.
        /// </summary>
        /// <param name="ConfigInterface">
        /// The protocol.
        /// </param>
        /// <returns>The configuration type</returns>
        public static Type ConvertToType(EConfigInterface ConfigInterface)
        {
            // Returns null when the value has no entry, which as built is every value.
            return m_EnumTool.ConvertToType(ConfigInterface);
        }

        /// <summary>
        /// Gets the protocol associated with the type.
        /// </summary>
        /// <param name="functionalityType">
        /// The coupler type.
        /// </param>
        /// <returns>The Functionality</returns>
        public static EConfigInterface ConvertFromType(Type functionalityType)
        {
            return m_EnumTool.ConvertFromType(functionalityType);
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
            return m_EnumTool.IsFunctionality(functionalityType);
        }

        /// <summary>
        /// Built once during type initialization and only read afterwards.
        /// </summary>
        private static Dictionary<string, EConfigInterface> m_tableByName = CreateTableByName();

        public static EConfigInterface ConvertFromName(string propertyName)
        {
            // Checked first because a null key would make ContainsKey throw.
            if(propertyName == null)
            {
                return EConfigInterface.None;
            }

            // Matching is exact and case-sensitive: "Antenna" gives Antenna, while "antenna" or an
            // unlisted name gives None.
            return m_tableByName.ContainsKey(propertyName)
                ? m_tableByName[propertyName]
                : EConfigInterface.None;
        }

        private static Dictionary<string, EConfigInterface> CreateTableByName()
        {
            // Each key is spelled like its enum member, so these 13 names are the only strings
            // that map to something other than None.
            var table =
                new Dictionary<string, EConfigInterface>
                {
					{"PinC1", EConfigInterface.PinC1},
					{"PinC2", EConfigInterface.PinC2},
					{"PinC3", EConfigInterface.PinC3},
					{"PinC4", EConfigInterface.PinC4},
					{"PinC6", EConfigInterface.PinC6},
					{"PinC7", EConfigInterface.PinC7},
					{"PinC8", EConfigInterface.PinC8},
					{"Antenna", EConfigInterface.Antenna},
					{"PcdAntenna", EConfigInterface.PcdAntenna},
					{"TypeA", EConfigInterface.TypeA},
					{"TypeB", EConfigInterface.TypeB},
					{"Felica", EConfigInterface.Felica},
					{"Vicinity", EConfigInterface.Vicinity}
                   };
            return table;
        }

        internal static EConfigInterface ConvertFromPin(EConfigInterface pin)
        {
            // Only the seven pin values and the two antenna values come back unchanged; TypeA,
            // TypeB, Felica, Vicinity and every other value give None.
            switch (pin)
            {
                case EConfigInterface.PinC1:
                    return EConfigInterface.PinC1;
                case EConfigInterface.PinC2:
                    return EConfigInterface.PinC2;
                case EConfigInterface.PinC3:
                    return EConfigInterface.PinC3;
                case EConfigInterface.PinC4:
                    return EConfigInterface.PinC4;
                case EConfigInterface.PinC6:
                    return EConfigInterface.PinC6;
                case EConfigInterface.PinC7:
                    return EConfigInterface.PinC7;
                case EConfigInterface.PinC8:
                    return EConfigInterface.PinC8;
                case EConfigInterface.Antenna:
                    return EConfigInterface.Antenna;
                case EConfigInterface.PcdAntenna:
                    return EConfigInterface.PcdAntenna;
                default:
                    return EConfigInterface.None;
            }
        }

	    #endregion
    }
}
