/*
 * Represents a pin's extended high input voltage threshold, paired with VilExt through
 * CVoltageDualBase so that both input thresholds are written together. It supplies the dual type,
 * the combined write and the device read-back, and lists the protocols it applies to.
 */
using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
using System.Collections.Generic;
using MPCom = DALDETIA.CyriRia;

namespace DALDETIA.Config.PhysicalParameter
{
    class CVihExt : CVoltageDualBase, IPhysicalParameter
    {
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.VihExt;
        private const EPhysicalParameter DUAL_PHYSICAL_PARAM = EPhysicalParameter.VilExt;
        public CVihExt(ICoupler coupler
            , int maxi
            , int mini
            , int step
            , int actualValue
            , EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {

        }

        public override EPhysicalParameter PhysicalType
        {
            get { return EPhysicalParameter.VihExt; }
        }

        protected override EPhysicalParameter DualParameterType
        {
            get { return EPhysicalParameter.VilExt; }
        }

        public string Name
        {
            get { return CResources.EPP_Vih; }
        }

        public override System.Collections.Generic.List<DALDETIA.Protocol.EProtocols> GetProtocols
        {
            get { return new List<EProtocols>() { EProtocols.Iso7816, EProtocols.Usb, EProtocols.InterchipUSB}; }
        }

        protected override void SetDualVoltage(EConfigInterface pin, int thisParamValue, MPCom.CComConfig.EVoltageUnit thisParamUnit, int dualParamValue, MPCom.CComConfig.EVoltageUnit dualParamUnit)
        {
            // SetVin takes the low threshold first, so the dual (Vil) value and unit are passed
            // before this parameter's Vih value and unit. CVilExt passes its own values in the
            // opposite roles, so both send the same order.
            ComConfig.SetVin((byte)pin, dualParamValue, dualParamUnit, thisParamValue, thisParamUnit);
        }

        protected override int GetValue(EConfigInterface pin)
        {
            return ComConfig.GetVih((byte)pin);
        }


        /// <summary>
        /// Explicit interface implementation forwarding to the inherited LimitationUnit.
        /// </summary>
        string IPhysicalParameter.LimitationUnit
        {
            get { return LimitationUnit; }
        }
    }
}
