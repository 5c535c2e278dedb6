/*
 * Models one configuration interface as a type tag plus a keyed collection of its physical
 * properties, both written as XML elements for serialization. IsDoubleParameter pairs a property
 * with its counterpart in the same collection: a fixed switch maps each paired parameter type to
 * its partner type, and the partner is then fetched from ElecParamCollection if it is present.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;
namespace DALDETIA.Config
{
    public class CConfigInterface
    {
        /// <summary>
        /// Leaves ElecParamCollection null; XmlSerializer needs this parameterless constructor and
        /// fills the collection from the XML, and IsDoubleParameter checks for null because of this
        /// path.
        /// </summary>
        public CConfigInterface()
        { 
        
        }

        /// <summary>
        /// Starts with an empty property collection, so callers can add properties right away.
        /// </summary>
        public CConfigInterface(EConfigInterface enumType)
        {
            m_enumType = enumType;
            m_elecParamCollection = new CPhysicalPropertyCollection();
        }

        /// <summary>
        /// Electrical parameters collection.
        /// </summary>
        private CPhysicalPropertyCollection m_elecParamCollection;
    
        [XmlElement]
        public CPhysicalPropertyCollection ElecParamCollection
        {
            get
            {
                return m_elecParamCollection;
            }
            set
            {
                m_elecParamCollection = value;
            }
        }

        private EConfigInterface m_enumType;

        [XmlElement]
        public EConfigInterface EnumType
        {
            get { return m_enumType; }
            set { m_enumType = value; }
        }

        /// <summary>
        /// Returns true and sets dualParameter only when the paired type exists in this interface's
        /// collection. A null parameter, an unpaired type or a missing partner all give false with
        /// dualParameter null. Example: a Vih property, with a Vil item in the collection, yields
        /// that Vil item; a Vcc property hits the default case and returns false.
        /// </summary>
        public bool IsDoubleParameter(CPhysicalProperty parameter, out CPhysicalProperty dualParameter)
        {
            CPhysicalProperty _dualParameter = null;
            dualParameter = null;

            if (parameter == null)
                return false;

            EPhysicalParameter dualParameter2;

            // Every mapping goes both ways, so asking from either side of a pair finds the other
            // side.
            switch(parameter.EnumType)
            {
                case EPhysicalParameter.Vih:
                    dualParameter2 = EPhysicalParameter.Vil;
                    break;
                case EPhysicalParameter.Vil:
                    dualParameter2 = EPhysicalParameter.Vih;
                    break;
                case EPhysicalParameter.Voh:
                    dualParameter2 = EPhysicalParameter.Vol;
                    break;
                case EPhysicalParameter.Vol:
                    dualParameter2 = EPhysicalParameter.Voh;
                    break;
                case EPhysicalParameter.RiseTime:
                    dualParameter2 = EPhysicalParameter.FallTime;
                    break;
                case EPhysicalParameter.FallTime:
                    dualParameter2 = EPhysicalParameter.RiseTime;
                    break;
                case EPhysicalParameter.VihExt:
                    dualParameter2 = EPhysicalParameter.VilExt;
                    break;
                case EPhysicalParameter.VilExt:
                    dualParameter2 = EPhysicalParameter.VihExt;
                    break;
                case EPhysicalParameter.VihC6:
                    dualParameter2 = EPhysicalParameter.VilC6;
                    break;
                case EPhysicalParameter.VilC6:
                    dualParameter2 = EPhysicalParameter.VihC6;
                    break;
                case EPhysicalParameter.VohC6:
                    dualParameter2 = EPhysicalParameter.VolC6;
                    break;
                case EPhysicalParameter.VolC6:
                    dualParameter2 = EPhysicalParameter.VohC6;
                    break;
                case EPhysicalParameter.UsbIcSpyMode:
                    dualParameter2 = EPhysicalParameter.UsbIcSpyActivate;
                    break;
                case EPhysicalParameter.UsbIcSpyActivate:
                    dualParameter2 = EPhysicalParameter.UsbIcSpyMode;
                    break;
                default:
                    return false;
            }

            // Contains is checked first because the KeyedCollection indexer throws
            // KeyNotFoundException for an absent key.
            if (ElecParamCollection != null && ElecParamCollection.Contains(dualParameter2))
            {
                _dualParameter = ElecParamCollection[dualParameter2];
            }

            if (_dualParameter != null)
            {
                dualParameter = _dualParameter;
                return true;
            }
            else
            {
                return false;
            }

        }
    }
}
