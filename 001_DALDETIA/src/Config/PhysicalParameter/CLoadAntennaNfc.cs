/*
 * Lets the NFC antenna load, in Ω, be chosen from a discrete set of values, and keeps a typed
 * ELoadAntennaNfc copy of the last choice. A write first sends the integer to the IsoA
 * LoadAntennaNfc default in ComConfig and only then updates the cached enum, so a failing call
 * leaves the cache untouched. Reads never query the device. The constructor makes the parameter
 * visible only when the coupler is a CouplerContactless that reports an NFC antenna.
 */
using System.Collections.Generic;

using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
using DALDETIA.Tools;
using DALDETIA.Coupler.CouplerType;

namespace DALDETIA.Config.PhysicalParameter
{
    internal class CLoadAntennaNfc : CPhysicalParameterBase, IPhysicalParameter, IPhysicalCardEmulationParameter, IShmooEmurableParameter
    {
        #region Fields and Properties

        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.LoadAntennaNfc;
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Carrier;

        private CSimpleUnit m_unit = new CSimpleUnit("Ω");
        /// <summary>
        /// Starts at D2, so ActualValue returns the integer of D2 until the first write completes.
        /// </summary>
        private ELoadAntennaNfc _loadAntennaNfc = ELoadAntennaNfc.D2;

        public override int ActualValue
        {
            get
            {
                return (int)_loadAntennaNfc;
            }
            set
            {
                ComConfig.SetClDefaultParameters(EClCardType.IsoA, EClIdDefaultParameters.LoadAntennaNfc, value);
                // The value is converted through IntToELoadAntennaNfc so the getter can cast it
                // back. The device receives the raw integer, not the converted enum.
                _loadAntennaNfc = value.IntToELoadAntennaNfc();
            }
        }

        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.LoadAntennaNfc; }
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
            get { return CResources.LoadAntennaNfc; }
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

        /// <summary>
        /// An auto-property that is false until set.
        /// </summary>
        public bool IsCardEmulation { get; set; }

        #endregion

        #region Constructors

        public CLoadAntennaNfc(ICoupler coupler,
                CExtendedDictionary<string, int> discreteValues, int actualValue,
                params EConfigInterface[] linkedPins)
            : base(coupler, discreteValues, actualValue, linkedPins)
        {
            // Any other coupler type leaves the parameter hidden.
            if (coupler is CouplerContactless)
            {
                Visible = (coupler as CouplerContactless).NfcAntennaAvailable;
            }else
            {
                Visible = false;
            }
        }

        #endregion

    }
}
