/*
 * Models the output high voltage of a pin, paired with Vol. GetValue reads it through
 * ComConfig.GetVoh. SetDualVoltage sends both output levels in one SetVout call, each value with
 * its own unit. DualParameterType returns Vol as the partner, and the constructor labels the first
 * value entry with the Voh resource text.
 */
using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using DALDETIA.Tools;
using System.Collections.Generic;
using Enums = DALDETIA.Config;

namespace DALDETIA.Config.PhysicalParameter
{
    internal class CVoh : CVoltageDualBase, IPhysicalParameter, IShmooIncrementParameter, IShmooParameter
    {
        private const Enums.EPhysicalParameter PHYSICAL_PARAM = Enums.EPhysicalParameter.Voh;
        private const Enums.EPhysicalParameter DUAL_PHYSICAL_PARAM = Enums.EPhysicalParameter.Vol;

        public CVoh(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            if (m_parameterValues[0] != null && m_parameterValues.Count > 0)
                m_parameterValues[0].Label = CResources.EPP_Voh;
        }

        /// <summary>
        /// Retourne le type de paramètre physique.
        /// </summary>
        public override Enums.EPhysicalParameter PhysicalType
        {
            get { return PHYSICAL_PARAM; }
        }

        protected override Enums.EPhysicalParameter DualParameterType
        {
            get { return DUAL_PHYSICAL_PARAM; }
        }

        public string Name
        {
            get
            {
                return CResources.EPP_Voh;
            }
        }

        /// <summary>
        /// Retourne la liste des EIProtocols dont le paramètre physique a une influence.
        /// </summary>
        public override List<EProtocols> GetProtocols
        {
            // Unlike Vih and Vil, this list also includes Mmc, so a change to Voh concerns four
            // protocols.
            get { return new List<EProtocols> { EProtocols.Iso7816, EProtocols.Usb, EProtocols.InterchipUSB, EProtocols.Mmc }; }
        }

        protected override void SetDualVoltage(EConfigInterface pin, int thisParamValue, CComConfig.EVoltageUnit thisParamUnit, int dualParamValue, CComConfig.EVoltageUnit dualParamUnit)
        {
            // SetVout receives the Vol pair first and this Voh value and unit second, the same
            // low-then-high layout SetVin gets from CVih.
            ComConfig.SetVout((byte)pin, dualParamValue, dualParamUnit, thisParamValue, thisParamUnit);
        }

        protected override int GetValue(EConfigInterface pin)
        {
            return ComConfig.GetVoh((byte)pin);
        }

        /// <summary>
        /// Explicit interface member forwarding to the inherited LimitationUnit.
        /// </summary>
        string IPhysicalParameter.LimitationUnit
        {
            get { return this.LimitationUnit; }
        }
    }
}
