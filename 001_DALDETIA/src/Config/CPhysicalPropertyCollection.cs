/*
 * Keys physical properties by EnumType and can reorder them in place using the fixed rank in
 * CPhysicalParameterComparer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

using GalaSoft.MvvmLight;

namespace DALDETIA.Config
{
    /// <summary>
    /// Physical properties collection
    /// </summary>
    public class CPhysicalPropertyCollection : KeyedCollection<EPhysicalParameter, CPhysicalProperty>
    {
        protected override EPhysicalParameter GetKeyForItem(CPhysicalProperty item)
        {
            return item.EnumType;
        }

        /// <summary>
        /// Items of a Collection built with the default constructor is a List, so the sort normally
        /// runs; otherwise the call does nothing. Key lookup still works afterwards because keys do
        /// not depend on position.
        /// </summary>
        public void Sort()
        {
            if (Items is List<CPhysicalProperty>)
            {
                
                (Items as List<CPhysicalProperty>).Sort(new CPhysicalParameterComparer());
            }
        }
    }
}
