/*
 * Serves as the base for timing parameters in ns that come in pairs on one configuration
 * interface, where changing one may force its dual into a matching band. A write runs through
 * SetActualValue, which finds the dual parameter on the same interface and moves the dual value
 * into the threshold band of the new value when thresholds were given. It then sends both values
 * in one subclass-supplied SetDualTiming call, caches the new value and updates the dual parameter
 * object. Subclasses name the dual type, perform the combined write and read a value back from a
 * pin.
 */
using DALDETIA.Coupler;
using System;

namespace DALDETIA.Config.PhysicalParameter
{
    abstract class CTimingDualBase : CPhysicalParameterBase
    {
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Timing;
        private CSimpleUnit m_unit = new CSimpleUnit("ns");

        EConfigInterface m_pin;
        private int m_actualValue;
        /// <summary>
        /// Sorted ascending by the second constructor; null when built with the first one, in which
        /// case no band adjustment is made.
        /// </summary>
        protected int[] m_thresholdRange;

        protected abstract EPhysicalParameter DualParameterType { get; }
        protected abstract void SetDualTiming(EConfigInterface pin, int thisParamValue, int dualParamValue);
        protected abstract int GetValue(EConfigInterface pin);

        public CTimingDualBase(ICoupler coupler
            , int maxi
            , int mini
            , int step
            , int actualValue
            , EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            m_actualValue = actualValue;
            // With several linked pins, PinC7 is used for all reads and writes; otherwise the
            // first pin is used, and an empty array throws IndexOutOfRangeException.
            if (linkedPins.Length > 1)
            {
                m_pin = EConfigInterface.PinC7;

            }
            else
            {
                m_pin = linkedPins[0];
            }
        }

        /// <summary>
        /// This overload sets the pin and value as above and also takes the threshold bands.
        /// </summary>
        public CTimingDualBase(ICoupler coupler
                    , int maxi
                    , int mini
                    , int step
                    , int actualValue
                    , EConfigInterface[] linkedPins
                    , int[] threshold)
            : this(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            m_thresholdRange = threshold;
            // Sorts in place, so the caller's array is reordered too; the band search below
            // depends on ascending order.
            Array.Sort(m_thresholdRange);
        }

        public override int ActualValue
        {
            get
            {
                return m_actualValue;
            }
            set
            {
                // Writing the cached value again sends nothing to the coupler and leaves the dual
                // untouched.
                if (m_actualValue != value)
                {
                    SetActualValue(value);
                }
            }
        }

        public override EPhysicalCategory PhysicalCategory
        {
            get { return EPhysicalCategory.Timing; }
        }

        public override IPhysicalUnit Unit
        {
            get { return m_unit; }
        }

        public string LimitationUnit
        {
            get { return m_unit.ActiveUnit; }
        }

        private void ResetValue(int newValue)
        {
            // Changes only the cache; nothing is sent to the coupler.
            m_actualValue = newValue;
        }

        private void SetActualValue(int newValue)
        {
            int dualValue = 0;
            bool updateDual = false;
            IPhysicalParameter dualParam = null;

            // Only Pin C7 has several part of it to manage
            IConfigInterface cfgInterface = this.Coupler.GetConfigInterface(CConfigEnumTool.ConvertFromPin(m_pin));

            if (cfgInterface != null)
            {
                // With no interface or no dual of that type, dualParam stays null and 0 is sent as
                // the dual value.
                dualParam = cfgInterface.GetPhysicalParameter(DualParameterType);

                if (dualParam != null && m_thresholdRange != null && m_thresholdRange.Length > 0)
                {
                    // Bands are up to t0, then (t0, t1], and so on, then above the last threshold.
                    // With thresholds [10, 20, 30] and step 1, a new value of 15 with dual 25
                    // moves the dual to 20, and with dual 5 moves it to 10. A new value of 35 with
                    // dual 12 moves the dual to 31.
                    for (int i = 0; i < m_thresholdRange.Length; i++)
                    {
                        if (newValue <= m_thresholdRange[i])
                        {
                            if (i == 0)
                            {
                                if (dualParam.ActualValue <= m_thresholdRange[i])
                                {
                                    // Nothing to do, this is the first range and the 
                                    // guy didn't exceed it.
                                }
                                else
                                {
                                    // The new value lies in the first band but the dual is above
                                    // it, so the dual is clamped down to the first threshold.
                                    dualValue = m_thresholdRange[i];
                                    updateDual = true;

                                }

                                break;
                            }
                            else
                            {
                                if (newValue < m_thresholdRange[i - 1])
                                {
                                    continue;
                                }
                                else
                                {
                                    if (dualParam.ActualValue > m_thresholdRange[i])
                                    {
                                        // The dual value is above the current range
                                        dualValue = m_thresholdRange[i];
                                        updateDual = true;
                                    }
                                    else
                                    {
                                        if (dualParam.ActualValue > m_thresholdRange[i - 1])
                                        {
                                            // Nothing to do, the dual value is already in the current range
                                        }
                                        else
                                        {
                                            // The dual value is below the current range
                                            dualValue = m_thresholdRange[i - 1];
                                            updateDual = true;
                                        }

                                    }
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // When the new value exceeds the last threshold, a dual at or below it
                            // is lifted to that threshold plus StepValue, one step into the top
                            // band.
                            if (i == m_thresholdRange.Length - 1) // last threshold
                            {
                                if (dualParam.ActualValue > m_thresholdRange[i])
                                {
                                    // Nothing to do, the dual value is already above the last threshold
                                }
                                else
                                {
                                    // The dual value has to go above the last threshold
                                    dualValue = m_thresholdRange[i] + StepValue;
                                    updateDual = true;
                                }
                                break;
                            }

                        }
                    }
                }
            }

            if (!updateDual && dualParam != null)
            {
                // Without an adjustment the dual's current value is re-sent, since SetDualTiming
                // takes both values in one call.
                dualValue = dualParam.ActualValue;
            }

            SetDualTiming(m_pin, newValue, dualValue);
            // This value is cached before the dual object is updated. If the dual is itself a
            // CTimingDualBase, its setter runs this method in turn and reads this object's value
            // from the cache.
            m_actualValue = newValue;

            if (updateDual && dualParam != null)
            {
                dualParam.ActualValue = dualValue;
                // The first entry of the dual's ParameterValues is also set, so it reports the
                // adjusted value.
                dualParam.ParameterValues[0].ActualValue = dualValue;
            }
        }

        private int GetActualValue(int Vcc)
        {
            // Reads back from the coupler through the subclass's GetValue for the stored pin.
            return GetValue(m_pin);
        }

    }
}
