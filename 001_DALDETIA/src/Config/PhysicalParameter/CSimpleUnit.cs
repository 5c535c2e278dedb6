/*
 * Provides a fixed unit label with no conversion, for parameters whose values are used as given.
 */
using System;

namespace DALDETIA.Config.PhysicalParameter
{
    public class CSimpleUnit : IPhysicalUnit
    {
        string m_activeUnit;

        public CSimpleUnit(string unit)
        {
            m_activeUnit = unit;
        }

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
            get { return null; }
        }

        /// <summary>
        /// Returns the value unchanged whatever units and args are passed; IsDefined below accepts
        /// any string, and UnitEnumeration is null.
        /// </summary>
        public int Convert(int valueToConvert, string sourceUnit, string targetUnit, object[] args)
        {
            return valueToConvert;
        }

        public bool IsDefined(string stringRepresentation)
        {
            return true;
        }
    }
}
