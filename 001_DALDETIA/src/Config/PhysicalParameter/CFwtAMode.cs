/*
 * Holds the Type A frame waiting time mode as a discrete-valued physical parameter with no unit.
 * Unlike the frame waiting time value classes, ActualValue is kept only in m_fwtMode and is never
 * pushed to ComConfig. Changing it therefore has no device effect unless other code reads it back.
 * The constructor passes the name-to-value dictionary of allowed choices, the initial value and
 * the linked pins to the base class.
 */
using System.Collections.Generic;

using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
using DALDETIA.Tools;

namespace DALDETIA.Config.PhysicalParameter
{
    internal class CFwtAMode : CPhysicalParameterBase, IPhysicalParameter
    {
        #region Fields and Properties

        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.TypeAFwtMode;
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.FrameWTParametersCategory;

        private bool m_visible;
        /// <summary>
        /// Starts at 0 by field default, and only the ActualValue setter changes it.
        /// </summary>
        private int m_fwtMode;
        /// <summary>
        /// The unit string is empty, so LimitationUnit shows no unit next to the mode.
        /// </summary>
        private CSimpleUnit m_unit = new CSimpleUnit("");

        /// <summary>
        /// Always reads false, because the setter ignores its argument.
        /// </summary>
        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = false; }
        }

        public override int ActualValue
        {
            get { return m_fwtMode; }
            set { m_fwtMode = value; }
        }

        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.TypeAFwtMode; }
        }

        public override EPhysicalCategory PhysicalCategory
        {
            get { return EPhysicalCategory.FrameWTParametersCategory; }
        }

        public override IPhysicalUnit Unit
        {
            get { return m_unit; }
        }

        public string LimitationUnit
        {
            get { return m_unit.ActiveUnit; }
        }

        public string Name
        {
            get { return CResources.EPP_FwtAMode; }
        }

        /// <summary>
        /// Builds a new one-element list on each access.
        /// </summary>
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

        #endregion

        #region Constructors

        public CFwtAMode(ICoupler coupler, CExtendedDictionary<string, int> discreteValues, int actualValue,
            params EConfigInterface[] linkedPins)
            : base(coupler, discreteValues, actualValue, linkedPins)
        {
        }

        #endregion
    }
}
