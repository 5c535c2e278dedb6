using MPModel.Exceptions;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
using DALDETIA.Tools;
using System;
using MPCom = DALDETIA.CyriRia;
namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Implements the logic of a Voltage unit
    /// </summary>
    public class CUnitVoltage : IPhysicalUnit
    {
        private string m_activeUnit;
        private Type m_unitEnumeration = typeof(EVoltageUnit);

        public CUnitVoltage(string activeUnit)
        {
            m_activeUnit = activeUnit;
        }

        #region IPhysicalUnit Members

        public string ActiveUnit
        {
            get
            {
                return m_activeUnit;
            }
            set
            {
                m_activeUnit = value;
            }
        }

        public Type UnitEnumeration
        {
            get { return m_unitEnumeration; }
        }

        /// <summary>
        /// Converts between mV and percent of Vcc; args[0] must be a boxed int holding Vcc in mV
        /// and is required whenever the units differ.
        /// </summary>
        public int Convert(int valueToConvert, string sourceUnit, string targetUnit, params object[] args)
        {
            // Same units return early, before args are checked, so null args are accepted in that
            // case.
            if (sourceUnit == targetUnit)
            {
                return valueToConvert;
            }

            // Treatment of argument
            int currentVcc;
            // Only an exact int passes; a boxed long or short is rejected. A null args[0] throws
            // NullReferenceException, not CMPException.
            if (args != null && args.Length > 0 && args[0].GetType() == typeof(int))
            {
                currentVcc = (int)args[0];
            }
            else
            {
                throw new CMPException(MPModel.Enums.EErrorCode.E_ARGUMENT_UNEXPECTED,
                    "CUnitVoltage",
                    "InterpretValues",
                    null,
                    "args is invalid or null");
            }

            // Verify which are source and target unit to send the correct conversion
            // method
            // 1. From absolute to percent
            if (sourceUnit == EVoltageUnit.MilliVolt.ToString()
                && targetUnit == EVoltageUnit.PercentOfVcc.ToString()) 
            {
                // With Vcc 0 a percentage has no meaning, so 0 is returned instead of dividing.
                if (currentVcc == 0) // Check for division by zero impossible
                {
                    return 0;
                }
                return CUnitConversion.ToPercent(valueToConvert, currentVcc);
            }
            // 2. From percent to absolute
            else if (sourceUnit == EVoltageUnit.PercentOfVcc.ToString()
                && targetUnit == EVoltageUnit.MilliVolt.ToString())
            {
                // No zero guard is needed here; with Vcc 0 this direction has nothing to divide
                // by.
                return CUnitConversion.ToAbsolute(valueToConvert, currentVcc);
            }
            else
            {
                throw new CMPException(MPModel.Enums.EErrorCode.E_VALUE_UNEXPECTED,
                    "CUnitVoltage",
                    "InterpretValues",
                    null,
                    "One or two units are unknown");
            }
        }

        public bool IsDefined(string stringRepresentation)
        {
            // Enum.Parse throws on null, so null is answered up front.
            if (stringRepresentation == null || m_unitEnumeration == null)
            {
                return false;
            }
            else
            {
                try
                {
                    // No need to store the retrieved value
                    Enum.Parse(m_unitEnumeration, stringRepresentation);
                    return true;
                }
                catch (ArgumentException)
                {
                    return false;
                }
            }
        }

        #endregion

        #region Static
        /// <summary>
        /// Gives access to internal EVoltageUnit funcionality of the Coupler library and platform
        /// in which statically converts to MPCom.CComConfig.EVoltageUnit the local enumeration
        /// EVoltageUnit.
        /// </summary>
        /// <param name="unit">An abstracted unit, which can be a relative or absolute one. Throws
        /// a CMPException when the unit isn't one of the two defined units.</param>
        /// <returns>The correct enumeration value of MPCom.CComConfig.EVoltageUnit</returns>
        public static MPCom.CComConfig.EVoltageUnit ConvertDALDETIAUnit(EVoltageUnit unit)
        {
            switch (unit)
            {
                case EVoltageUnit.MilliVolt:
                    return MPCom.CComConfig.EVoltageUnit.ABSOLUTE_mV;
                case EVoltageUnit.PercentOfVcc:
                    return MPCom.CComConfig.EVoltageUnit.RELATIVE_PERCENT_VCC;
                default:
                    throw new CMPException(MPModel.Enums.EErrorCode.E_VALUE_UNEXPECTED,
                        "CUnitVoltage",
                        "ConvertDALDETIAUnit");
            }
        }

        /// <summary>
        /// Gives access to internal EVoltageUnit funcionality of the Coupler library and platform
        /// in which statically converts to MPCom.CComConfig.EVoltageUnit the local enumeration
        /// EVoltageUnit.
        /// </summary>
        /// <param name="unit">A string of an unit which can be a relative or absolute one. This string
        /// needs to be one of the *EVoltageUnit*. Throws a CMPException when the unit isn't one of the
        /// two defined units.</param>
        /// <returns>The correct enumeration value of MPCom.CComConfig.EVoltageUnit</returns>
        public static MPCom.CComConfig.EVoltageUnit ConvertDALDETIAUnit(string unit)
        {
            try
            {
                // Enum.Parse errors are rewrapped as CMPException, but a null unit throws
                // ArgumentNullException, which is an ArgumentException and so is wrapped too.
                EVoltageUnit tempUnit = (EVoltageUnit)Enum.Parse(typeof(EVoltageUnit), unit);
                return ConvertDALDETIAUnit(tempUnit);
            }
            catch (ArgumentException e)
            {
                throw new CMPException(MPModel.Enums.EErrorCode.E_VALUE_UNEXPECTED,
                    "CUnitVoltage",
                    "ConvertDALDETIAUnit",
                    e);
            }
        }

        #endregion
    }
}
