/*
 * Models the input low voltage threshold of a pin, the partner of CVih. Reads use ComConfig.GetVil
 * for the pin passed in. Writes go through SetDualVoltage, which sets both input thresholds in one
 * SetVin call. DualParameterType returns Vih.
 */
using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using System.Collections.Generic;
using Enums = DALDETIA.Config;

namespace DALDETIA.Config.PhysicalParameter
{
    internal class CVil : CVoltageDualBase, IPhysicalParameter, IShmooIncrementParameter, IShmooParameter
    {
        private const Enums.EPhysicalParameter PHYSICAL_PARAM = Enums.EPhysicalParameter.Vil;
        private const Enums.EPhysicalParameter DUAL_PHYSICAL_PARAM = Enums.EPhysicalParameter.Vih;

        public CVil(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            // Sets the label of the first value entry to the Vil resource text.
            if (m_parameterValues[0] != null && m_parameterValues.Count > 0)
                m_parameterValues[0].Label = CResources.EPP_Vil;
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
                return CResources.EPP_Vil;
            }
        }

        /// <summary>
        /// Retourne la liste des EIProtocols dont le paramètre physique a une influence.
        /// </summary>
        public override List<EProtocols> GetProtocols
        {
            // Built anew on every read, so a caller changing the list does not alter what other
            // callers get.
            get { return new List<EProtocols> { EProtocols.Iso7816, EProtocols.Usb, EProtocols.InterchipUSB }; }
        }

        protected override void SetDualVoltage(EConfigInterface pin, int thisParamValue, CComConfig.EVoltageUnit thisParamUnit, int dualParamValue, CComConfig.EVoltageUnit dualParamUnit)
        {
            // This value is the low threshold, so it and its unit fill SetVin's first pair and the
            // Vih partner fills the second, the same layout CVih builds from the other side.
            ComConfig.SetVin((byte)pin, thisParamValue, thisParamUnit, dualParamValue, dualParamUnit);
        }

        protected override int GetValue(EConfigInterface pin)
        {
            return ComConfig.GetVil((byte)pin);
        }

        /// <summary>
        /// Explicit IPhysicalParameter member returning the LimitationUnit of the base class.
        /// </summary>
        string IPhysicalParameter.LimitationUnit
        {
            get { return this.LimitationUnit; }
        }
    }
}
