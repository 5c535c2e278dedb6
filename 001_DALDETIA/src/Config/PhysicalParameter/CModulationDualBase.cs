/*
 * Shared base for the two halves of the load-modulation pair. Every ActualValue write is routed to
 * the subclass's SetActualValue. Reads are resolved from two fields: m_actualValue, where -1 means
 * no direct value, and SavedValue, which the subclasses update on every write. The category is
 * None and the limitation unit is millivolts, and subclasses replace the mV Unit with their own.
 */
using System.Collections.Generic;

using DALDETIA.Coupler;
using DALDETIA.Protocol;

namespace DALDETIA.Config.PhysicalParameter
{
    internal abstract class CModulationDualBase : CPhysicalParameterBase, IPhysicalParameter
    {
        #region Fields and Properties

        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.None;

        private CSimpleUnit m_unit = new CSimpleUnit("mV");
        /// <summary>
        /// A -1 sentinel: while it holds -1, the getter returns SavedValue instead. A real value of
        /// -1 cannot be told apart from the sentinel, but reads still give -1 because the
        /// subclasses set SavedValue to the same value.
        /// </summary>
        protected int m_actualValue = -1;
        protected int SavedValue;

        protected abstract EPhysicalParameter DualParameterType { get; }
        /// <summary>
        /// Implemented by each subclass to push the pair to the device or cache the value; it must
        /// leave SavedValue or m_actualValue holding the new value.
        /// </summary>
        protected abstract void SetActualValue(int newValue);

        public override int ActualValue
        {
            get
            {
                if (m_actualValue == -1)
                {
                    return SavedValue;
                }
                else
                {
                    return m_actualValue;
                }
            }

            set
            {
                SetActualValue(value);
            }
        }

        public override EPhysicalCategory PhysicalCategory
        {
            get { return PHYSICAL_CATEGORY; }
        }

        public override IPhysicalUnit Unit
        {
            get { return m_unit; }
        }

        public override string LimitationUnit
        {
            get { return EVoltageUnit.MilliVolt.ToString(); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called after a successful device write so that later reads come from SavedValue.
        /// </summary>
        protected void ResetActualValue()
        {
            m_actualValue = -1;
        }

        #endregion

        #region Constructors

        public CModulationDualBase(ICoupler coupler,
            int maxi, int mini, int step, int actualValue,
            params EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            // Before any write, m_actualValue is -1, so ActualValue returns this DefaultValue from
            // the base class.
            SavedValue = DefaultValue;
        }

        #endregion

        public override List<EProtocols> GetProtocols
        {
            get
            {
                return new List<EProtocols>()
                {
                    EProtocols.Iso14443
                };
            }
        }
    }
}
