using DALDETIA.Protocol;
using System.Collections.Generic;
using Enums = DALDETIA.Config;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Représentation du coefficient d'utilisation de l'horloge.
    /// </summary>
    internal class CDutyCycle : CPhysicalParameterBase, IPhysicalParameter, IShmooIncrementParameter, IShmooParameter
    {
        private const Enums.EPhysicalParameter PHYSICAL_PARAM = Enums.EPhysicalParameter.DutyCycle;
        private const Enums.EPhysicalCategory PHYSICAL_CATEGORY = Enums.EPhysicalCategory.Clock;
        /// <summary>
        /// Duty cycle is expressed as a percentage of the clock period.
        /// </summary>
        private CSimpleUnit m_unit = new CSimpleUnit("%");

        /// <summary>
        /// Format d'enregistrement des valeurs de la flash du coupleur.
        /// </summary>
        public CDutyCycle(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
        }

        #region IPhysicalElement properties
        /// <summary>
        /// Retourne ou applique la valeur actuelle du coefficient d'utilisation de l'horloge.
        /// </summary>
        public override int ActualValue
        {
            get
            {
                // Read straight from the coupler on every access; nothing is cached locally.
                return ComConfig.GetDutyCycle();
            }
            set
            {
                // The value is passed as is; this class does no clamping against the maximum,
                // minimum or step given to the constructor.
                ComConfig.SetDutyCycle(value);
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
            get { return m_unit; }
        }
        public string LimitationUnit
        {
            get { return m_unit.ActiveUnit; }
        }
        public string Name
        {
            get { return CResources.EPP_DutyCycle; }
        }
        #endregion

        #region IProtocolObserver implementation
        /// <summary>
        /// Retourne la liste des EIProtocols dont le paramètre physique a une influence.
        /// </summary>
        public override List<EProtocols> GetProtocols
        {
            // Only the ISO 7816 clock is affected by the duty cycle.
            get { return new List<EProtocols> { EProtocols.Iso7816 }; }
        }
        #endregion
    }
}
