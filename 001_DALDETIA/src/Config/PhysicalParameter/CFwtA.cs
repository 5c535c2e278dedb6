/*
 * Presents the Type A frame waiting time, in etu, as a physical parameter backed by the IsoA
 * FrameWaitTime entry of the contactless defaults held by ComConfig. Nothing is cached here: every
 * read and write of ActualValue goes straight to that store. The value seen here therefore always
 * matches whatever was last written there, by this object or any other path. The constructor only
 * forwards the range limits, step, initial value and linked pins to the base class.
 */
using System.Collections.Generic;

using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;

namespace DALDETIA.Config.PhysicalParameter
{
    internal class CFwtA : CPhysicalParameterBase, IPhysicalParameter
    {
        #region Fields and Properties

        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.TypeAFwt;
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.FrameWTParametersCategory;

        private bool m_visible;
        private CSimpleUnit m_unit = new CSimpleUnit("etu");

        /// <summary>
        /// Visible reads false for the life of the object, because m_visible starts false and the
        /// setter stores false whatever is assigned.
        /// </summary>
        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = false; }
        }

        public override int ActualValue
        {
            get { return ComConfig.GetClDefaultParameters(EClCardType.IsoA, EClIdDefaultParameters.FrameWaitTime); }
            set { ComConfig.SetClDefaultParameters(EClCardType.IsoA, EClIdDefaultParameters.FrameWaitTime, value); }
        }

        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.TypeAFwt; }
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
            get { return CResources.EPP_Fwt; }
        }

        /// <summary>
        /// Builds a new single-entry list on each access, so a caller that changes the returned
        /// list does not affect later calls.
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

        public CFwtA(ICoupler coupler, int maxi, int mini, int step, int actualValue,
            params EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
        }

        #endregion
    }
}
