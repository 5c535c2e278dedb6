using DALDETIA.Config;
using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using System.Collections.Generic;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Représentation de la fréquence d'utilisation du coupleur.
    /// </summary>
    internal class CFrequency : CPhysicalParameterBase, IPhysicalParameter, IShmooIncrementParameter, IShmooParameter
    {
        private const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.Frequency;
        private const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Clock;
        private int m_actualValue;
        private CSimpleUnit m_unit = new CSimpleUnit("Hz");

        /// <summary>
        /// Format d'enregistrement des valeurs de la flash du coupleur.
        /// </summary>
        public CFrequency(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
        }

        #region IPhysicalElement properties
        /// <summary>
        /// Retourne ou applique la valeur actuelle de la fréquence utilisée par le coupleur.
        /// </summary>
        public override int ActualValue
        {
            get
            {
                // Older firmware cannot report the frequency; in that case the last value written
                // through this setter is returned instead.
                try
                {
                    return ComConfig.GetFrequency();
                }
                catch (Tools.CMP300Exception e)
                {
                    // Any other coupler error is rethrown; "throw e" resets the stack trace to
                    // this point.
                    if (e.ErrorCode == (int)MPModel.Enums.EErrorCode.WrongFirmwareVersion)
                        return m_actualValue;
                    else
                        throw e;
                }
            }
            set
            {
                ComConfig.SetFrequency(value);
                // Cached only after the hardware call succeeds, so a failed write leaves the
                // previous cached value.
                m_actualValue = value;
            }
        }
        /// <summary>
        /// Retourne le type de paramètre physique.
        /// </summary>
        public override EPhysicalParameter PhysicalType
        {
            get { return PHYSICAL_PARAM; }
        }
        /// <summary>
        /// Retourne la catégorie du paramètre physique.
        /// </summary>
        public override EPhysicalCategory PhysicalCategory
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
            get { return CResources.EPP_Frequency; }
        }
        #endregion

        #region IProtocolObserver implementation
        /// <summary>
        /// Retourne la liste des EIProtocols dont le paramètre physique a une influence.
        /// </summary>
        public override List<EProtocols> GetProtocols
        {
            // Frequency affects both the ISO 7816 and MMC clocks.
            get { return new List<EProtocols> { EProtocols.Iso7816, EProtocols.Mmc }; }
        }
        #endregion
    }
}
