using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using DALDETIA.Tools;
using System;
using System.Collections.Generic;
using Enums = DALDETIA.Config;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Représentation de l'horloge utilisée sur le coupleur.
    /// </summary>
    internal class CClockSource : CPhysicalParameterBase, IPhysicalParameter
    {
        private const Enums.EPhysicalParameter PHYSICAL_PARAM = Enums.EPhysicalParameter.ClockSource;
        private const Enums.EPhysicalCategory PHYSICAL_CATEGORY = Enums.EPhysicalCategory.Clock;

        /// <summary>
        /// Format d'enregistrement des valeurs de la flash du coupleur.
        /// </summary>
        public CClockSource(ICoupler coupler, CExtendedDictionary<string, int> discreteValues,
                              int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, discreteValues, actualValue, linkedPins)
        {
        }

        #region IPhysicalElement properties
        /// <summary>
        /// Retourne ou applique la valeur actuelle de la source d'horloge.
        /// </summary>
        public override int ActualValue
        {
            get
            {
                // The getter asks the coupler each time, so the value reflects the hardware and
                // not what was last assigned here.
                int actualValue = (int)ComConfig.GetClockSource();
                return actualValue;
            }
            set
            {
                // Only 1 and 2 are accepted; any other integer, including 0, throws rather than
                // falling back to a default source.
                ComDefine.EClockSource clockSource;
                // La valeur 2 <=> using PLL source
                if (value == 2)
                    clockSource = ComDefine.EClockSource.ClockPll;
                // La valeur 1 <=> using Card Reader source
                else if (value == 1)
                    clockSource = ComDefine.EClockSource.CrClock;
                else
                    throw new MPModel.Exceptions.CMPException(MPModel.Enums.EErrorCode.InvalidIntegerParameter, "CClockSource", "ActualValue.Set", null);
                // Reached only after a valid mapping, so an invalid value never sends a command to
                // the coupler.
                ComConfig.SetClockSource(clockSource);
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
            // The clock source is a choice among discrete values and has no physical unit, so
            // callers must handle a null unit.
            get { return null; }
        }
        public string LimitationUnit
        {
            get { return null; }
        }
        public string Name
        {
            get { return CResources.EPP_Clock; }
        }
        #endregion

        #region IProtocolObserver implementation
        /// <summary>
        /// Retourne la liste des EIProtocols dont le paramètre physique a une influence.
        /// </summary>
        public override List<EProtocols> GetProtocols
        {
            // A new list is built on every read, so callers may modify it without affecting other
            // readers.
            get { return new List<EProtocols> { EProtocols.Iso7816 }; }
        }
        #endregion
    }
}
