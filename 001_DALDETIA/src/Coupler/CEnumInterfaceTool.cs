using System;
using System.Collections.Generic;
using MPModel.Exceptions;
using MPModel.Enums;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Two-way lookup between identifier values and types over a single table. Reverse lookups scan
    /// the table, so their cost grows with its size.
    /// </summary>
    internal class CEnumInterfaceTool<T>
    {
        #region Private Members

        /// <summary>
        /// Gets or sets the table.
        /// </summary>
        internal Dictionary<T, System.Type> Table
        {
            get
            {
                return m_table;
            }
            set
            {
                m_table = value;
            }
        }

        /// <summary>
        /// <see cref="Dictionary{K,V}"/> used to convert
        /// a coupler to its type.
        /// </summary>
        private Dictionary<T, Type> m_table;

        #endregion

        #region Constructors
        internal CEnumInterfaceTool(Dictionary<T, Type> table)
        {
            m_table = table;
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Gets the associated type.
        /// </summary>
        /// <param name="functionality">
        /// The protocol.
        /// </param>
        /// <returns>
        /// The configuration type
        /// </returns>
        internal Type ConvertToType(T functionality)
        {
            // A missing key gives null rather than throwing.
            if (m_table.ContainsKey(functionality))
            {
                return m_table[functionality];
            }
            return null;
        }

        /// <summary>
        /// Gets the protocol associated with the type.
        /// </summary>
        /// <param name="functionalityType">
        /// The coupler type.
        /// </param>
        /// <returns>
        /// Converts a functionality type to an Enum interface
        /// </returns>
        /// <exception cref="CMPException">
        /// Exception thrown if the functionality type does not correspond
        /// to any coupler type.
        /// </exception>
        internal T ConvertFromType(Type functionalityType)
        {
            // Null is rejected with BadParameter before the scan.
            if (functionalityType == null)
            {
                throw new CMPException(EErrorCode.BadParameter, "CouplerFunction", "ConvertFromType", null);
            }

            // If two keys share one type, the first one met while scanning is returned, and
            // dictionary order is not fixed.
            if (m_table.ContainsValue(functionalityType))
            {
                foreach (KeyValuePair<T, Type> entry in m_table)
                {
                    if (entry.Value.Equals(functionalityType))
                    {
                        return entry.Key;
                    }
                }
            }

            // Reached when no entry maps to the type.
            throw new CMPException(EErrorCode.NotFound, "CEnumInterfaceTool", "ConvertFromType", null);
        }

        /// <summary>
        /// Determines whether the specified functionality type is generic.
        /// </summary>
        /// <param name="functionalityType">Type of the functionality.</param>
        /// <returns>
        ///   <c>true</c> if the specified protocol type is generic; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="CMPException">
        /// Exception thrown if the functionality type does not correspond
        /// to any coupler type.
        /// </exception>
        internal bool IsFunctionality(Type functionalityType)
        {
            // Null throws here instead of returning false.
            if (functionalityType == null)
            {
                throw new CMPException(EErrorCode.BadParameter, "CouplerFunction", "ConvertFromType", null);
            }

            return m_table.ContainsValue(functionalityType);
        }
        #endregion
    }
}
