/*
 * Defines a fixed set of I2C configuration parameters, each pairing a display label and
 * description with an integer code from 1 to 11. The eleven instances are private statics that
 * callers reach only through I2cParameterTypeList, which keeps declaration order.
 * GetParameterTypeListFromValue maps an integer code back to its listed instance by scanning that
 * array. Equality compares only the integer code, so an object rebuilt from XML or by hand with a
 * matching Value equals the listed one.
 */
using System.Xml.Serialization;

namespace DALDETIA.CyriRia.Enumeration
{
    public class CI2cParameterType
    {
        private string m_label;
        private string m_description;
        private int m_value;

        #region list of I2C Parameter
        /// <summary>
        /// These fields are private, so the array below and the value lookup are the only ways to
        /// reach them; each code must stay unique or the lookup returns only the first match.
        /// </summary>
        private static CI2cParameterType I2C_CP_ADDRESS_WIDTH = new CI2cParameterType("Address Width", "Address field width (7 or 10 bits)", 1);
        private static CI2cParameterType I2C_CP_RX_TIMEOUT = new CI2cParameterType("Rx Timeout", "Reception timeout (in ms)", 2);
        private static CI2cParameterType I2C_CP_TX_TIMEOUT = new CI2cParameterType("Tx Timeout", "Transmission timeout (in ms)", 3);
        private static CI2cParameterType I2C_CP_TSU_DAT = new CI2cParameterType("Data Setup", "Setup time (in ns) for SDA line", 4);
        private static CI2cParameterType I2C_CP_THD_DAT = new CI2cParameterType("Data Hold", "Hold time (in ns) for SDA line", 5);
        private static CI2cParameterType I2C_CP_TSU_STA = new CI2cParameterType("Start Setup", "Setup time (in ns) for Start Condition", 6);
        private static CI2cParameterType I2C_CP_THD_STA = new CI2cParameterType("Start Hold", "Hold time (in ns) for Start Condition", 7);
        private static CI2cParameterType I2C_CP_THD_STO = new CI2cParameterType("Stop Setup", "Setup time (in ns) for Stop Condition", 8);
        private static CI2cParameterType I2C_CP_THIGH_SCL = new CI2cParameterType("Clock High", "SCL High state duration (in ns)", 9);
        private static CI2cParameterType I2C_CP_TLOW_SCL = new CI2cParameterType("Clock Low", "SCL Low state duration (in ns)", 10);
        private static CI2cParameterType I2C_CP_AUTO_NACK = new CI2cParameterType("Nack Auto Managed", "Automatic Nack management", 11);
        #endregion

        /// <summary>
        /// Static fields initialise in textual order, so this array must stay below the instances
        /// it lists; moved above them, it would hold nulls. XmlSerializer skips this member because
        /// of the attribute.
        /// </summary>
        [XmlIgnore]
        public static CI2cParameterType[] I2cParameterTypeList =
        {
            I2C_CP_ADDRESS_WIDTH,
            I2C_CP_RX_TIMEOUT,
            I2C_CP_TX_TIMEOUT,
            I2C_CP_TSU_DAT,
            I2C_CP_THD_DAT,
            I2C_CP_TSU_STA,
            I2C_CP_THD_STA,
            I2C_CP_THD_STO,
            I2C_CP_THIGH_SCL,
            I2C_CP_TLOW_SCL,
            I2C_CP_AUTO_NACK
        };

        /// <summary>
        /// Default constructor
        /// </summary>
        public CI2cParameterType()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="l_label">Label</param>
        /// <param name="l_description">Description</param>
        /// <param name="l_value">Parameter value</param>
        public CI2cParameterType(string l_label, string l_description, int l_value)
        {
            this.m_label = l_label;
            this.m_description = l_description;
            this.m_value = l_value;
        }

        /// <summary>
        /// Getter/setter to the label.
        /// </summary>
        public string Label
        {
            get { return this.m_label; }
            set { this.m_label = value; }
        }

        /// <summary>
        /// Getter/setter to the description.
        /// </summary>
        public string Description
        {
            get { return this.m_description; }
            set { this.m_description = value; }
        }

        /// <summary>
        /// Getter/setter to the parameter value.
        /// </summary>
        public int Value
        {
            get { return this.m_value; }
            set { this.m_value = value; }
        }

        /// <summary>
        /// To display CI2cParameterType variable.
        /// </summary>
        public override string ToString()
        {
            // An instance made with the parameterless constructor and no Label set has a null
            // label, so this call throws NullReferenceException.
            return this.m_label.ToString();
        }

        /// <summary>
        /// Labels and descriptions are ignored: two objects with Value 4 are equal even if one says
        /// "Data Setup" and the other does not.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var p = obj as CI2cParameterType;

            if (p == null)
            {
                return false;
            }

            return this.m_value == ((CI2cParameterType)obj).Value;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Performs a linear scan in list order and returns the first entry whose code matches,
        /// e.g. 9 gives "Clock High", while 0 or 12 fall through and give null.
        /// </summary>
        public static CI2cParameterType GetParameterTypeListFromValue(int ParameterTypeValue)
        {
            foreach (var parameter in I2cParameterTypeList)
            {
                if (parameter.m_value == ParameterTypeValue)
                {
                    return parameter;
                }
            }
            
               return null;
            
        }
    }
}
