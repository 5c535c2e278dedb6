using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using DALDETIA.Tools;
using System.Collections.Generic;
using Enums = DALDETIA.Config;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Représentation du mode de puissance des pull-up.
    /// </summary>
    internal class CPuVMode : CPhysicalParameterBase, IPhysicalParameter
    {
        private const Enums.EPhysicalParameter PHYSICAL_PARAM = Enums.EPhysicalParameter.PullUpVoltageMode;
        private const Enums.EPhysicalCategory PHYSICAL_CATEGORY = Enums.EPhysicalCategory.PullUp;

        public CPuVMode(ICoupler coupler, CExtendedDictionary<string, int> discreteValues,
                               int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, discreteValues, actualValue, linkedPins)
        {
        }

        #region IPhysicalElement properties
        /// <summary>
        /// Retourne ou applique la valeur actuelle du mode de tension des pull-up.
        /// </summary>
        public override int ActualValue
        {
            // The mode enum from the hardware is exposed as its integer value.
            get { return (int)ComConfig.GetPullUpVoltageMode(); }
            set
            {
                // The integer is cast to the mode enum without any check, so an undefined value
                // passes through to the coupler.
                ComConfig.SetPullUpVoltageMode((ComDefine.EPuMode)value);
            }
        }
        /// <summary>
        /// Retourne le type de paramètre physique.
        /// </summary>
        public override Enums.EPhysicalParameter PhysicalType
        {
            get { return PHYSICAL_PARAM; }
        }
        /// <summary>
        /// Retourne la catégorie du paramètre physique.
        /// </summary>
        public override Enums.EPhysicalCategory PhysicalCategory
        {
            get { return PHYSICAL_CATEGORY; }
        }
        /// <summary>
        /// String de l'unité utilisée pour ce paramètre.
        /// </summary>
        public override IPhysicalUnit Unit
        {
            // A mode has no physical unit, so both the unit and the limitation unit are null.
            get { return null; }
        }
        public string LimitationUnit
        {
            get { return null; }
        }
        public string Name
        {
            get { return CResources.EPP_PuVMode; }
        }
        #endregion

        #region IProtocolObserver implementation
        /// <summary>
        /// Retourne la liste des EIProtocols dont le paramètre physique a une influence.
        /// </summary>
        public override List<EProtocols> GetProtocols
        {
            // Affects the same protocols as the pull-up voltage.
            get { return new List<EProtocols> { EProtocols.Iso7816, EProtocols.Usb, EProtocols.InterchipUSB }; }
        }
        #endregion
    }
}
