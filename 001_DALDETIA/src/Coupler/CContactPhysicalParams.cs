using System;
using System.Collections.Generic;
using System.Linq;

using DALDETIA.Config;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Groups contact physical parameters by card pin through reflection on the derived class's
    /// public properties.
    /// </summary>
    internal abstract class CContactPhysicalParams
    {
        /// <summary>
        /// Number of configurable card's pins
        /// </summary>
        private const int PIN_NUMBER = 7;


        /// <summary>
        /// Link between coupler parameter and pins
        /// </summary>
        private Dictionary<EConfigInterface, CConfigurationInterfaceBase> m_PinTable;

        
      
      
      
        
        /// <summary>
        /// Sorts coupler's physical parameters by pin
        /// </summary>
        protected void SortByPin()
        {
            // instance of the dictionnary of pin type
            Dictionary<EConfigInterface, Dictionary<EPhysicalParameter, IPhysicalParameter>> tmpPin = new Dictionary<EConfigInterface, Dictionary<EPhysicalParameter, IPhysicalParameter>>();

            // creates the dictionaries for each pin
            tmpPin.Add(EConfigInterface.PinC1, new Dictionary<EPhysicalParameter, IPhysicalParameter>());
            // Only these seven pins can be used; C5 is not included, and linking to it or to any
            // other value throws KeyNotFoundException.
            tmpPin.Add(EConfigInterface.PinC2, new Dictionary<EPhysicalParameter, IPhysicalParameter>());
            tmpPin.Add(EConfigInterface.PinC3, new Dictionary<EPhysicalParameter, IPhysicalParameter>());
            tmpPin.Add(EConfigInterface.PinC4, new Dictionary<EPhysicalParameter, IPhysicalParameter>());
            tmpPin.Add(EConfigInterface.PinC6, new Dictionary<EPhysicalParameter, IPhysicalParameter>());
            tmpPin.Add(EConfigInterface.PinC7, new Dictionary<EPhysicalParameter, IPhysicalParameter>());
            tmpPin.Add(EConfigInterface.PinC8, new Dictionary<EPhysicalParameter, IPhysicalParameter>());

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
                    // Reading the property runs its getter, so a getter that reads
                    // PinConfiguration would recurse.
                    temp = (p.GetValue(this, null) as IPhysicalParameter);

                    if (temp != null)
                    {
                        // multiplexes the physical parameters in dictionnaries
                        foreach (EConfigInterface temppin in temp.LinkedPins)
                        {
                            // Unlike the contactless version, a second parameter with the same
                            // PhysicalType on one pin makes Add throw ArgumentException.
                            tmpPin[temppin].Add(temp.PhysicalType, temp);
                        }
                    }
                }
            }

            // instance of the dictionnary of pins
            m_PinTable = new Dictionary<EConfigInterface, CConfigurationInterfaceBase>();

            // adds physical parameters to dictionnary...
            foreach (EConfigInterface pin in tmpPin.Keys)
            {
                // All seven pins get an entry, even if empty, so indexing by these keys is always
                // valid after sorting.
                m_PinTable.Add(pin, new CConfigurationInterfaceBase(tmpPin[pin], GetEnumType(pin)));
            }
        }




        /// <summary>
        /// Returns the dictionanry of physical parameters sorted by pins
        /// </summary>
        internal Dictionary<EConfigInterface, CConfigurationInterfaceBase> PinConfiguration
        {
            // Built once on first read; there is no reset, so the table reflects only the
            // parameters present at that moment.
            get
            {
                // checks if an instance of the table is already present...
                if (m_PinTable == null)
                {
                    // ...if not, calls the sorting method
                    SortByPin();
                }

                // returns the table
                return m_PinTable;
            }
        }
      
        
      
        
        /// <summary>
        /// Gets the good pin type from enumeration
        /// </summary>
        /// <param name="pin">pin (hexadecimal)</param>
        /// <returns>pin type</returns>
        private static EConfigInterface GetEnumType(EConfigInterface pin)
        {
            // Returns the same value for each of the seven handled pins and None for any other.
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
                default:
                    return EConfigInterface.None;
            }
        }



    }
}
