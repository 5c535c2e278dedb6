using System;
using System.Collections.Generic;
using System.Linq;

using DALDETIA.Config;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Groups contactless physical parameters by interface (antenna, type A, type B, FeliCa,
    /// vicinity, PCD antenna) through reflection on the derived class's public properties.
    /// </summary>
    internal abstract class CContactLessPhysicalParams
    {
        /// <summary>
        /// Number of configurable device pins
        /// </summary>
        private const int NB_OF_CONFIG_TYPE = 1;


        /// <summary>
        /// Link between coupler parameter and pins
        /// </summary>
        private Dictionary<EConfigInterface, CConfigurationInterfaceBase> m_ConfigTable;


        /// <summary>
        /// Sorts coupler's physical parameters by type (Pin C1, C3, C6...)
        /// </summary>
        protected void SortByConfig()
        {
            // instance of the dictionnary of pin type
            Dictionary<EConfigInterface, Dictionary<EPhysicalParameter, IPhysicalParameter>> tmpConfig = new Dictionary<EConfigInterface, Dictionary<EPhysicalParameter, IPhysicalParameter>>();

            // creates the dictionaries for each pin
            tmpConfig.Add(EConfigInterface.Antenna, new Dictionary<EPhysicalParameter, IPhysicalParameter>());
            // Only the six interfaces added here can be used; a parameter linked to any other
            // EConfigInterface throws KeyNotFoundException during sorting.
            tmpConfig.Add(EConfigInterface.TypeA, new Dictionary<EPhysicalParameter, IPhysicalParameter>());
            tmpConfig.Add(EConfigInterface.TypeB, new Dictionary<EPhysicalParameter, IPhysicalParameter>());
            tmpConfig.Add(EConfigInterface.Felica, new Dictionary<EPhysicalParameter, IPhysicalParameter>());
            tmpConfig.Add(EConfigInterface.Vicinity, new Dictionary<EPhysicalParameter, IPhysicalParameter>());
            tmpConfig.Add(EConfigInterface.PcdAntenna, new Dictionary<EPhysicalParameter, IPhysicalParameter>());

            IPhysicalParameter temp;
            List<Type> interfaceType;
            Type propertyType;

            // gets all the coupler's caracteristics...
            System.Reflection.PropertyInfo[] properties = this.GetType().GetProperties();
            foreach (System.Reflection.PropertyInfo p in properties)
            {
                // gets type of the property...
                propertyType = p.PropertyType;

                // gets interfaces of the property;
                interfaceType = new List<Type>(propertyType.GetInterfaces());
                                    
                // checks if the property is a physical paramter
                if (interfaceType.Contains(typeof(IPhysicalParameter)))
                {
                    // Reading the property runs its getter, so a getter that reads this table
                    // would recurse.
                    temp = (p.GetValue(this, null) as IPhysicalParameter);

                    if (temp != null)
                    {
                        // multiplexes the physical parameters in dictionnaries
                        foreach (EConfigInterface config in temp.LinkedPins)
                        {
                            // When two parameters share a PhysicalType on one interface, the first
                            // one found is kept and the other is dropped; GetProperties does not
                            // guarantee an order, so which one is kept is not fixed.
                            if (!tmpConfig[config].ContainsKey(temp.PhysicalType))
                            {
                                tmpConfig[config].Add(temp.PhysicalType, temp);
                            }
                        }
                    }
                }
            }

            // instance of the dictionnary of configuration
            m_ConfigTable = new Dictionary<EConfigInterface, CConfigurationInterfaceBase>();

            // adds physical parameters to dictionnary...
            foreach (EConfigInterface config in tmpConfig.Keys)
            {
                // Every interface gets an entry even when it has no parameters, so lookups by
                // these six keys never fail.
                m_ConfigTable.Add(config, new CConfigurationInterfaceBase(tmpConfig[config], GetEnumType(config)));
            }
        }

        
        /// <summary>
        /// Returns the dictionanry of physical parameters sorted by config
        /// </summary>
        internal Dictionary<EConfigInterface, CConfigurationInterfaceBase> Configuration
        {
            // Sorting is lazy and runs once; parameters changed to link other interfaces
            // afterwards are not re-sorted.
            get
            {
                // checks if an instance of the table is already present...
                if (m_ConfigTable == null)
                {
                    // ...if not, calls the sorting method
                    SortByConfig();
                }

                // returns the table
                return m_ConfigTable;
            }
        }
      
        
      
        
        /// <summary>
        /// Gets the good pin type from enumeration
        /// </summary>
        /// <param name="Config">pin (hexadecimal)</param>
        /// <returns>pin type</returns>
        private static EConfigInterface GetEnumType(EConfigInterface Config)
        {
            // Returns the same value for each of the six handled interfaces and None for any
            // other.
            switch (Config)
            {
                case EConfigInterface.Antenna:
                    return EConfigInterface.Antenna;

                case EConfigInterface.TypeA:
                    return EConfigInterface.TypeA;

                case EConfigInterface.TypeB:
                    return EConfigInterface.TypeB;

                case EConfigInterface.Felica:
                    return EConfigInterface.Felica;

                case EConfigInterface.Vicinity:
                    return EConfigInterface.Vicinity;

                case EConfigInterface.PcdAntenna:
                    return EConfigInterface.PcdAntenna;

                default:
                    return EConfigInterface.None;

            }
        }



    }
}
