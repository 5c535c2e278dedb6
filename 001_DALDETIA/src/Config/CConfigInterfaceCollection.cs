/*
 * Keys configuration interfaces by EnumType, allowing one per type; adding a duplicate type throws
 * ArgumentException.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using GalaSoft.MvvmLight;

namespace DALDETIA.Config
{ 
    public class CConfigInterfaceCollection : KeyedCollection<EConfigInterface, CConfigInterface>
    {
        protected override EConfigInterface GetKeyForItem(CConfigInterface item)
        {
            return item.EnumType;
        }
    }
}
