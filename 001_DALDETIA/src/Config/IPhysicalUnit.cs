using System;

namespace DALDETIA.Config
{
    //============================================================================
    /// <summary>
    /// Basic interface of an unit (example EVoltageUnit)
    /// </summary>
    public interface IPhysicalUnit
    {
        /// <summary>
        /// Current unit of the parameter (example: V)
        /// </summary>
        string ActiveUnit { get; set; }

        /// <summary>
        /// Type of Enumeration use for the unit
        /// </summary>
        Type UnitEnumeration { get; }

        /// <summary>
        /// Convert a value from a source unit to a target unit
        /// </summary>
        /// <param name="valueToConvert">Value to convert</param>
        /// <param name="sourceUnit">Source unit (example mV)</param>
        /// <param name="targetUnit">Target unit (example V)</param>
        /// <param name="args">Additional information if needed</param>
        /// <returns>Converted value</returns>
        int Convert(int valueToConvert, string sourceUnit, string targetUnit, object[] args);

        /// <summary>
        /// Validate if the unit is defined
        /// </summary>
        /// <param name="stringRepresentation"></param>
        /// <returns></returns>
        bool IsDefined(string stringRepresentation);
    }
}
