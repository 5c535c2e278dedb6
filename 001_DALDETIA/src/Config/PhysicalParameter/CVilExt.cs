/*
 * Represents a pin's extended low input voltage threshold, the counterpart of CVihExt.
 * CVoltageDualBase handles the shared logic, and this class supplies the dual type, the write and
 * the read-back.
 */
using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol;
using System.Collections.Generic;
using MPCom = DALDETIA.CyriRia;

namespace DALDETIA.Config.PhysicalParameter
{
    class CVilExt : CVoltageDualBase, IPhysicalParameter
    {
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.VilExt;
        private const EPhysicalParameter DUAL_PHYSICAL_PARAM = EPhysicalParameter.VihExt;
        public CVilExt(ICoupler coupler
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
            get { return EPhysicalParameter.VilExt; }
        }

        protected override EPhysicalParameter DualParameterType
        {
            get { return EPhysicalParameter.VihExt; }
        }

        public string Name
        {
            get { return CResources.EPP_Vil; }
        }

        public override System.Collections.Generic.List<DALDETIA.Protocol.EProtocols> GetProtocols
        {
            get { return new List<EProtocols>() { EProtocols.Iso7816, EProtocols.Usb, EProtocols.InterchipUSB}; }
        }

        protected override void SetDualVoltage(EConfigInterface pin, int thisParamValue, MPCom.CComConfig.EVoltageUnit thisParamUnit, int dualParamValue, MPCom.CComConfig.EVoltageUnit dualParamUnit)
        {
            // This parameter's Vil goes into SetVin's first value and unit slots and the dual's
            // Vih into the second, matching the order CVihExt uses.
            ComConfig.SetVin((byte)pin, thisParamValue, thisParamUnit, dualParamValue, dualParamUnit);
        }

        protected override int GetValue(EConfigInterface pin)
        {
            // Queries the coupler on every call rather than reading a cache.
            return ComConfig.GetVil((byte)pin);
        }

        /// <summary>
        /// Maps the interface member onto the inherited LimitationUnit, which this class does not
        /// redeclare.
        /// </summary>
        string IPhysicalParameter.LimitationUnit
        {
            get { return LimitationUnit; }
        }
    }
}
