/*
 * Vol physical parameter paired with Voh as its dual voltage. Values are read per pin through
 * GetVol. Writes go through SetVout, which receives this Vol value and the dual Voh value
 * together. The constructor replaces the first value's label with the localized Vol text.
 */
using MPModel.Enums;
using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using System.Collections.Generic;
using DALDETIA.MB;

namespace DALDETIA.Config.PhysicalParameter
{
    internal class CVol : CVoltageDualBase, IPhysicalParameter, IShmooIncrementParameter, IShmooParameter
    {
        private const EPhysicalParameter PhysicalParam = EPhysicalParameter.Vol;
        private const EPhysicalParameter DualPhysicalParam = EPhysicalParameter.Voh;

        public CVol(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            if(m_parameterValues[0] != null && m_parameterValues.Count > 0)
            {
                m_parameterValues[0].Label = CResources.EPP_Vol;
            }
        }

        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.Vol; }
        }

        protected override EPhysicalParameter DualParameterType
        {
            get { return EPhysicalParameter.Voh; }
        }

        public string Name
        {
            get { return CResourcesWrapper.EPP_Vol; }
        }

        public override List<EProtocols> GetProtocols
        {
            get
            {
                // A new list is built on each read, so callers can change it without affecting
                // later reads.
                return new List<EProtocols> { EProtocols.Iso7816, EProtocols.Usb, EProtocols.InterchipUSB };
            }
        }

        protected override void SetDualVoltage(EConfigInterface pin, int thisParamValue, CComConfig.EVoltageUnit thisParamUnit, int dualParamValue, CComConfig.EVoltageUnit dualParamUnit)
        {
            // The pin enum is narrowed to a byte. This parameter's value and unit come before the
            // dual's, matching SetVout's order.
            ComConfig.SetVout((byte)pin, thisParamValue, thisParamUnit, dualParamValue, dualParamUnit);
        }

        protected override int GetValue(EConfigInterface pin)
        {
            return ComConfig.GetVol((byte)pin);
        }

        /// <summary>
        /// Explicit interface member that exposes the inherited LimitationUnit through
        /// IPhysicalParameter.
        /// </summary>
        string IPhysicalParameter.LimitationUnit
        {
            get { return LimitationUnit; }
        }
    }
}
