/*
 * Holds one configurable physical parameter: its type, its owning interface, its active unit, min
 * and max bounds, and either a single integer value or a list of parameter values. Changing Value
 * or replacing ParametersValue raises ValueChangedEvent with this instance; the other properties
 * change without notice. Every property except Step is written as an XML element, and
 * XmlSerializer builds instances through the parameterless constructor.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using GalaSoft.MvvmLight;

namespace DALDETIA.Config
{
    public class CPhysicalProperty
    {
        public CPhysicalProperty()
        {        
        }
        
        /// <summary>
        /// Scalar form: ParametersValue stays null.
        /// </summary>
        public CPhysicalProperty(EPhysicalParameter type, EConfigInterface parentType, int value, string unit)
        {
            m_type = type;
            m_parentType = parentType;
            m_activeUnit = unit;
            m_value = value;
            _parameterValues = null;
        }

        /// <summary>
        /// List form: Value stays 0, and the caller's list is stored by reference.
        /// </summary>
        public CPhysicalProperty(EPhysicalParameter type, EConfigInterface parentType, List<CParameterValue> parameters, string unit)
        {
            m_type = type;
            m_parentType = parentType;
            _parameterValues = parameters;
            m_activeUnit = unit;
        }

        [XmlElement]
        public List<CParameterValue> ParametersValue
        {
            get
            {
                return _parameterValues;
            }
            set
            {
                // The lists are compared by reference, so editing items inside the current list
                // raises no event; only assigning a different list does.
                if (_parameterValues != value)
                {
                    _parameterValues = value;
                    OnValueChangedEvent(new CPhysicalPropertyEventArgs(this));
                }
            }
        }

        private List<CParameterValue> _parameterValues = null;

        private int m_value = 0;
        [XmlElement]
        public int Value
        {
            get
            {
                return m_value;
            }
            set
            {
                // Assigning the current value again raises no event.
                if (m_value != value)
                {
                    m_value = value;
                    OnValueChangedEvent(new CPhysicalPropertyEventArgs(this));
                }
            }
        }

        /// <summary>
        /// Neither Mini nor Maxi constrains Value; their setters only store the number.
        /// </summary>
        private int m_maxi = 0;
        [XmlElement]
        public int Maxi
        {
            get { return m_maxi; }
            set 
            {
                m_maxi = value;
            }
        }

        private int m_mini = 0;
        [XmlElement]
        public int Mini
        {
            get 
            {
                return m_mini; 
            }
            set 
            {
                m_mini = value;
            }
        }

        private int m_step = 0;
        /// <summary>
        /// Not serialized, so after loading from XML Step is 0 until code sets it.
        /// </summary>
        [XmlIgnore]
        public int Step
        {
            get { return m_step; }
            set { m_step = value; }
        }

        private EPhysicalParameter m_type;
        [XmlElement]
        public EPhysicalParameter EnumType
        {
            get { return m_type; }
            set { m_type = value; }
        }

        private EConfigInterface m_parentType;
        [XmlElement]
        public EConfigInterface ParentType
        {
            get { return m_parentType; }
            set { m_parentType = value; }
        }

        private string m_activeUnit;
        [XmlElement]
        public string ActiveUnit
        {
            get { return m_activeUnit; }
            set {
                    m_activeUnit = value;
            }
        }

        /// <summary>
        /// Value changed event
        /// </summary>
        public event EventHandler<CPhysicalPropertyEventArgs> ValueChangedEvent;

        /// <summary>
        /// Copies the delegate to a local first, so an unsubscribe on another thread between the
        /// null check and the call cannot cause a null delegate to be invoked. Derived classes can
        /// override this to intercept every change notification.
        /// </summary>
        protected virtual void OnValueChangedEvent(CPhysicalPropertyEventArgs e)
        {
            EventHandler<CPhysicalPropertyEventArgs> handler = ValueChangedEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
