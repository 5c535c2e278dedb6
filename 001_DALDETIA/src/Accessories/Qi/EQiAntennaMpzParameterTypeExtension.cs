/*
 * Maps MPZ text to EQiAntennaMpzParameterType values in two ways. GetParameterType needs the whole
 * string to equal one of six keywords, ignoring case. GetParameterTypeFromMpzSection only needs
 * the section name to begin with one, so "coil_2" maps to Coil. Both test the keywords in a fixed
 * order and throw ArgumentOutOfRangeException when none matches, so neither returns Unknown.
 */
using System;

namespace DALDETIA.Accessories.Qi
{
    public static class EQiAntennaMpzParameterTypeExtension
    {
        /// <summary>
        /// These keywords are shared by both lookups, so editing one changes how exact and prefix
        /// matching both read MPZ section names.
        /// </summary>
        private const string PrimaryTool = "PrimaryTool";
        private const string SecondaryTool = "SecondaryTool";
        private const string Coil = "Coil";
        private const string Wire = "Wire";
        private const string Param = "Param";
        private const string Core = "Core";

        /// <summary>
        /// A null type fails every Equals test and reaches the ArgumentOutOfRangeException rather
        /// than raising ArgumentNullException.
        /// </summary>
        public static EQiAntennaMpzParameterType GetParameterType(string type)
        {
            if (PrimaryTool.Equals(type, StringComparison.InvariantCultureIgnoreCase))
            {
                return EQiAntennaMpzParameterType.PrimaryTool;
            }
            if (SecondaryTool.Equals(type, StringComparison.InvariantCultureIgnoreCase))
            {
                return EQiAntennaMpzParameterType.SecondaryTool;
            }
            if (Coil.Equals(type, StringComparison.InvariantCultureIgnoreCase))
            {
                return EQiAntennaMpzParameterType.Coil;
            }
            if (Wire.Equals(type, StringComparison.InvariantCultureIgnoreCase))
            {
                return EQiAntennaMpzParameterType.Wire;
            }
            if (Param.Equals(type, StringComparison.InvariantCultureIgnoreCase))
            {
                return EQiAntennaMpzParameterType.Param;
            }
            if (Core.Equals(type, StringComparison.InvariantCultureIgnoreCase))
            {
                return EQiAntennaMpzParameterType.Core;
            }

            throw new ArgumentOutOfRangeException("type", type, null);
        }

        /// <summary>
        /// No keyword is a prefix of another, so the test order does not change the outcome:
        /// "ParamX" resolves to Param, while "XCoil" matches nothing and throws.
        /// MpzReader.GetMpzParameter catches that exception.
        /// </summary>
        public static EQiAntennaMpzParameterType GetParameterTypeFromMpzSection(string sectionName)
        {
            if (sectionName == null) throw new ArgumentNullException("sectionName");

            if (sectionName.StartsWith(PrimaryTool, StringComparison.InvariantCultureIgnoreCase))
            {
                return EQiAntennaMpzParameterType.PrimaryTool;
            }
            if (sectionName.StartsWith(SecondaryTool, StringComparison.InvariantCultureIgnoreCase))
            {
                return EQiAntennaMpzParameterType.SecondaryTool;
            }
            if (sectionName.StartsWith(Coil, StringComparison.InvariantCultureIgnoreCase))
            {
                return EQiAntennaMpzParameterType.Coil;
            }
            if (sectionName.StartsWith(Wire, StringComparison.InvariantCultureIgnoreCase))
            {
                return EQiAntennaMpzParameterType.Wire;
            }
            if (sectionName.StartsWith(Param, StringComparison.InvariantCultureIgnoreCase))
            {
                return EQiAntennaMpzParameterType.Param;
            }
            if (sectionName.StartsWith(Core, StringComparison.InvariantCultureIgnoreCase))
            {
                return EQiAntennaMpzParameterType.Core;
            }

            throw new ArgumentOutOfRangeException("sectionName", sectionName, null);
        }
    }
}
