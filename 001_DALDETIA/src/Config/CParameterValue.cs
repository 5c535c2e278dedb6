using System;
using System.Linq;
using DALDETIA.Config.PhysicalParameter;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DALDETIA.Config
{
    /// <summary>
    /// Represent a value of a physical parameter of card emulation
    /// </summary>
    /// <remarks><para>Objects of this type are used to characterize a physical parameter of card emulation (VPCC for example) and are embedded in instances of <see cref="IPhysicalParameter"/>.</para>
    /// <para>To extract <see cref="CParameterValue"/> instances from their <see cref="IPhysicalParameter"/> container, please refer to <see cref="CCouplerExtended.GetPhysicalParameterValue(IPhysicalParameter, string)"/></para></remarks>
    public class CParameterValue
    {
        /// <summary>
        /// Limits and step are in the actim unit; the Get* methods convert them to percent when the
        /// active unit is percent of VCC.
        /// </summary>
        private int m_maxiValue;
        private int m_miniValue;
        private int m_stepValue;
        private int m_defaultValue;
        // actual value expressed in the actim unit
        private int m_actualValue;
        // The label of the main physical unit represented by this instance
        private string m_label = null;
        // This instance can switch between different units
        private IPhysicalUnit m_unit;
        /// <summary>
        /// When set, the ActualValue setter runs and raises its event even if the new value equals
        /// the stored one.
        /// </summary>
        private bool m_forceUpdateValue;

        // percent value. Will be updated when the ActualValue is changed
        /// <summary>
        /// Gets/sets the value expressed in percent
        /// </summary>
        private int m_percentValue;

        // reference value to calculate the percentage
        /// <summary>
        /// Gets/sets the reference value used to compute the percent value.
        /// </summary>
        /// <remarks><para>This attribute is mainly used for the SCReader with VPCC.</para>
        /// <para>It is initialized with as same value as <see cref="MaxiValue" /></para></remarks>
        private int m_referenceValueForPercent;

        // Parameter value changed event. publish the value as it is in the actim unit
        public event OnValueChanged OnActualValueChanged;
        // Active unit changed event
        public event OnUnitChanged OnActualUnitChanged;
        // reference value for percent changed event
        public event OnReferenceForPercentChanged OnReferenceValueForPercentChanged;
        public event OnMessageSent OnInfoMessageSent;

        public delegate void OnValueChanged(string label, int previousValue, int value);
        public delegate void OnUnitChanged(string label, IPhysicalUnit previousValue, IPhysicalUnit value);
        public delegate void OnReferenceForPercentChanged(string label, int previousValue, int value);
        public delegate void OnMessageSent(string message);

        /// <summary>
        /// When false, ActualValue still stores and clamps but raises no event and leaves the
        /// percent untouched, unless ForceUpdateValue is set.
        /// </summary>
        private bool m_updateValue = true;

        public CParameterValue() { }

        /// <summary>
        /// Starts at 0 rather than the default, and the percent is computed against the maximum, so
        /// it is 0 here.
        /// </summary>
        public CParameterValue(int maxiValue, int miniValue, int stepValue, int defaultValue)
        {
            m_maxiValue = maxiValue;
            m_miniValue = miniValue;
            m_stepValue = stepValue;
            m_defaultValue = defaultValue;
            m_actualValue = 0;

            m_referenceValueForPercent = maxiValue;
            m_percentValue = GetPercentValue(m_actualValue);
        }

        /// <summary>
        /// The percent is taken from the caller as is and is not derived from the actual value,
        /// which starts at 0.
        /// </summary>
        public CParameterValue(int maxiValue, int miniValue, int stepValue, int defaultValue, string label, IPhysicalUnit unit, int percent)
        {
            m_maxiValue = maxiValue;
            m_miniValue = miniValue;
            m_stepValue = stepValue;
            m_defaultValue = defaultValue;
            m_actualValue = 0;

            m_referenceValueForPercent = maxiValue;
            m_label = label;
            m_unit = unit;
            m_percentValue = percent;
        }

        /// <summary>
        /// Starts at the default value, but the percent is not computed and stays 0 until
        /// ActualValue changes in millivolts or PercentValue is set.
        /// </summary>
        public CParameterValue(int maxiValue, int miniValue, int stepValue, int defaultValue, string label, IPhysicalUnit unit)
        {
            m_maxiValue = maxiValue;
            m_miniValue = miniValue;
            m_stepValue = stepValue;
            m_defaultValue = defaultValue;
            m_actualValue = defaultValue;

            m_referenceValueForPercent = maxiValue;
            m_label = label;
            m_unit = unit;
        }

        /// <summary>
        /// Starts at the default value with its percent computed, e.g. default 3300 with maximum
        /// 5000 gives 66.
        /// </summary>
        public CParameterValue(int maxiValue, int miniValue, int stepValue, int defaultValue, string label)
        {
            m_maxiValue = maxiValue;
            m_miniValue = miniValue;
            m_stepValue = stepValue;
            m_defaultValue = defaultValue;
            m_actualValue = defaultValue;

            m_referenceValueForPercent = maxiValue;
            m_label = label;
            m_percentValue = GetPercentValue(m_actualValue);
        }
        [XmlElement]
        public int MaxiValue
        {
            get { return m_maxiValue; }
            set { m_maxiValue = value; }
        }
        [XmlElement]
        public int MiniValue
        {
            get { return m_miniValue; }
            set { m_miniValue = value; }
        }

        [XmlIgnore]
        public int StepValue
        {
            get { return m_stepValue; }
        }
        [XmlIgnore]
        public int DefaultValue
        {
            get { return m_defaultValue; }
        }

        [XmlIgnore]
        public bool UpdateValue
        {
            get { return m_updateValue; }
            set { m_updateValue = value; }
        }
        [XmlIgnore]
        public bool ForceUpdateValue
        {
            get { return m_forceUpdateValue; }
            set { m_forceUpdateValue = value; }
        }
        [XmlElement]
        public int ActualValue
        {
            get 
            {
                return m_actualValue;
            }

            set
            {
                // Equal values are skipped so listeners are not notified twice, unless
                // ForceUpdateValue is set.
                if(value != m_actualValue || m_forceUpdateValue)
                {
                    int previous = m_actualValue;
                    m_actualValue = value;

                    // Clamps to [MiniValue, MaxiValue]; the maximum is checked first, so when mini
                    // is greater than maxi, values above maxi end up at maxi.
                    if (m_actualValue > m_maxiValue)
                        m_actualValue = m_maxiValue;
                    else if (m_actualValue < m_miniValue)
                        m_actualValue = m_miniValue;
                    if (this.UpdateValue || this.ForceUpdateValue)
                    {
                        // The event gets the previous stored value and the requested value, which
                        // may differ from the clamped value now stored.
                        if (OnActualValueChanged != null) OnActualValueChanged(m_label, previous, value);
                        // update the percent
                        if (Unit != null && Unit.ActiveUnit == EVoltageUnit.MilliVolt.ToString())
                        {
                            // The percent is kept in step only while the unit is millivolts, e.g.
                            // 2500 over reference 5000 rounds to 0.50, giving 50.
                            m_percentValue = (int)Math.Round(Math.Round((double)ActualValue / (double)ReferenceValueForPercent, 2) * 100);
                        }
                    }
                }
            }
        }

        [XmlIgnore]
        public int PercentValue
        {
            get
            {
                return m_percentValue;
            }

            set
            {
                m_percentValue = value;
                // In percent of VCC the actim value is derived with integer division, e.g. 33% of
                // 5000 gives 1650; in other units only the stored percent changes.
                if (Unit.ActiveUnit == EVoltageUnit.PercentOfVcc.ToString()) ActualValue = ReferenceValueForPercent * m_percentValue / 100;
            }
        }

        // define the unit to use to represent this parameter
        [XmlIgnore]
        public IPhysicalUnit Unit
        {
            get { return m_unit; }
            
            set
            {
                IPhysicalUnit previous = m_unit;
                m_unit = value;
                // Raised on every assignment, even when the same unit object is set again.
                if (OnActualUnitChanged != null) OnActualUnitChanged(m_label, previous, value);
            }
        }

        // define the label to identify this parameter
        [XmlIgnore]
        public string Label
        {
            get { return m_label; }
            set { m_label = value; }
        }
        [XmlIgnore]
        public int ReferenceValueForPercent
        {
            get { return m_referenceValueForPercent; }
            set { 
                int previous = m_referenceValueForPercent;
                m_referenceValueForPercent = value;
                // Raised on every assignment; the stored percent is not recomputed against the new
                // reference.
                if (OnReferenceValueForPercentChanged != null) OnReferenceValueForPercentChanged(m_label, previous, value);
            }
        }

        #region Private methods
        /// <summary>
        /// Compute the percentage from the value in the actim unit
        /// </summary>
        /// <param name="value">Value in the actim unit</param>
        /// <returns>A valid percentage in [0%, 100%]</returns>
        private int GetPercentValue(int value)
        {
            // A reference of zero or less would make the division meaningless, so the percent is
            // reported as 0.
            if (m_referenceValueForPercent > 0)
            {
                // Rounded to the nearest whole percent, e.g. 3333 over 5000 gives 66.66, which
                // becomes 67.
                return (int)(Math.Round(((double)value * 100) / m_referenceValueForPercent));
            }
            else
                return 0;
        }

        /// <summary>
        /// Compute a value expressed in the actim unit based on a percentage
        /// </summary>
        /// <param name="value">Percentage value</param>
        /// <returns>Value in the actim unit</returns>
        private int SetPercentValue(int value)
        {
            // Integer arithmetic truncates toward zero, e.g. 67% of 4999 gives 3349.
            return value * m_referenceValueForPercent / 100;
        }
        #endregion

        #region public methods

        public void SendMessage(string message)
        {
            if (OnInfoMessageSent != null) OnInfoMessageSent(message);
        }
        // be sure to get the actual value in the active unit
        public int GetActualValue()
        {
            // m_unit must not be null here or in the other Get* methods; they read ActiveUnit
            // without a check.
            if (m_unit.ActiveUnit == EVoltageUnit.PercentOfVcc.ToString())
            {   // be sure that the percentage value has been updated
                // Recomputed from the actim value instead of reading m_percentValue, which is only
                // refreshed in millivolts.
                return GetPercentValue(m_actualValue);
            }
            return ActualValue;
        }
        public int GetDefaultValue()
        {
            if (m_unit.ActiveUnit == EVoltageUnit.PercentOfVcc.ToString())
            {
                return GetPercentValue(m_defaultValue);
            }
            return DefaultValue;
        }
        public int GetMaxiValue()
        {
            if (m_unit.ActiveUnit == EVoltageUnit.PercentOfVcc.ToString())
            {
                return GetPercentValue(m_maxiValue);
            }
            return MaxiValue;
        }
        public int GetMiniValue()
        {
            if (m_unit.ActiveUnit == EVoltageUnit.PercentOfVcc.ToString())
            {
                return GetPercentValue(m_miniValue);
            }
            return MiniValue;
        }
        public int GetStepValue()
        {
            int step=1;
            // A small step can round to 0%, e.g. 10 over 5000 is 0.2%, so it is forced to 1 so
            // that stepping still moves.
            if (m_unit.ActiveUnit == EVoltageUnit.PercentOfVcc.ToString())
            {
                step = GetPercentValue(m_stepValue);
                if (step == 0) step = 1;
                return step;
            }
            return StepValue;
        }

        /// <summary>
        /// Represent the value interpreted with the active unit
        /// </summary>
        /// <param name="value"></param>
        public void SetActualValue(int value)
        {
            // The argument is read in the active unit: a percent of the reference in percent of
            // VCC, otherwise the actim value.
            if (m_unit.ActiveUnit == EVoltageUnit.PercentOfVcc.ToString())
            {
                ActualValue = SetPercentValue(value);
            }
            else
            {
                ActualValue = value;
            }
        }
        #endregion
    }
}
