/*
 * Exposes the field rise time, in µs, as a physical parameter whose value lives in the contactless
 * default-parameter store behind ComConfig rather than in a local field. Every read comes from the
 * IsoA entry for SlopeRiseTimeAm. A write either copies the value to the IsoA, IsoB, Felica and
 * IsoIec entries or updates IsoA alone. Which of the two happens depends on a flag the constructor
 * takes from the coupler's RF generation features.
 */
using System.Collections.Generic;

using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
using DALDETIA.Tools;
using DALDETIA.Coupler.CouplerType;

namespace DALDETIA.Config.PhysicalParameter
{
    internal class CFieldRiseTime : CPhysicalParameterBase, IPhysicalParameter, IShmooIncrementParameter
    {
        #region Fields and Properties

        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.FieldRiseTime;
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Carrier;

        private CSimpleUnit m_unit = new CSimpleUnit("µs");
        /// <summary>
        /// True when the coupler reports common modulation configuration, in which case one IsoA
        /// write is enough. It starts false and stays false for any coupler that is not a
        /// CouplerContactless.
        /// </summary>
        private bool _commonConfiguration = false;


        public override int ActualValue
        {
            // Reads only the IsoA entry, so in the per-card-type case it shows the other entries
            // correctly only while no other path has changed them.
            get { return ComConfig.GetClDefaultParameters(EClCardType.IsoA, EClIdDefaultParameters.SlopeRiseTimeAm); }
            set
            {

                // Without common configuration each card type keeps its own entry, so the same
                // value is written four times in a fixed order. If one of those writes throws, the
                // card types after it keep their old values.
                if (!_commonConfiguration)
                {
                    ComConfig.SetClDefaultParameters(EClCardType.IsoA, EClIdDefaultParameters.SlopeRiseTimeAm, value);
                    ComConfig.SetClDefaultParameters(EClCardType.IsoB, EClIdDefaultParameters.SlopeRiseTimeAm, value);
                    ComConfig.SetClDefaultParameters(EClCardType.Felica, EClIdDefaultParameters.SlopeRiseTimeAm, value);
                    ComConfig.SetClDefaultParameters(EClCardType.IsoIec, EClIdDefaultParameters.SlopeRiseTimeAm, value);
                }
                else
                {
                    ComConfig.SetClDefaultParameters(EClCardType.IsoA, EClIdDefaultParameters.SlopeRiseTimeAm, value);
                }

            }
        }

        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.FieldRiseTime; }
        }

        public override EPhysicalCategory PhysicalCategory
        {
            get { return EPhysicalCategory.Carrier; }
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
            get { return CResources.EPP_RiseTime; }
        }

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

        public CFieldRiseTime(ICoupler coupler, int maxi, int mini, int step, int actualValue,
            params EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {

            // Assigned after the base constructor has run, so any code inside the base constructor
            // still sees the initializer value false.
            if (coupler is CouplerContactless)
            {
                _commonConfiguration = (coupler as CouplerContactless).RfGenerationFeatureSupported.CommonConfigModulationSupported;
            }


        }

        #endregion

    }
}
