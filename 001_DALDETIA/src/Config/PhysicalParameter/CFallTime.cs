/*
 * Models the fall time of a clock pin as one half of a rise/fall pair. Reads go through GetValue
 * to ComConfig.GetFallTime for the pin passed in. Writes go through SetDualTiming, which sends
 * both times in one SetRiseFallTimes call. DualParameterType names RiseTime as the partner, and
 * CRiseTime mirrors this class with the two values swapped in that call.
 */
using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using System;
using System.Collections.Generic;
using Enums = DALDETIA.Config;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Class contenant le temps de descente de fin d'état haut de l'horloge.
    /// </summary>
    internal class CFallTime : CTimingDualBase, IPhysicalParameter, IShmooIncrementParameter, IShmooParameter
    {
        private const Enums.EPhysicalParameter PHYSICAL_PARAM = Enums.EPhysicalParameter.FallTime;
        private const Enums.EPhysicalParameter DUAL_PHYSICAL_PARAM = Enums.EPhysicalParameter.RiseTime;
        private EConfigInterface m_pin;

        public CFallTime(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            // With several linked pins, m_pin falls back to PinC7; with exactly one it takes that
            // pin, and an empty array throws on linkedPins[0].
            if (linkedPins.Length > 1)
                m_pin = EConfigInterface.PinC7;
            else
                m_pin = linkedPins[0];
        }

        public CFallTime(ICoupler coupler, int maxi, int mini, int step, int actualValue,
                            EConfigInterface[] linkedPins, int[] threshold)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            // The array is stored by reference, so sorting it here also reorders the array the
            // caller passed; a null array throws in Array.Sort. This overload does not assign
            // m_pin, which keeps its default value.
            m_thresholdRange = threshold;
            Array.Sort(m_thresholdRange);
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
                return CResources.EPP_FallTime;
            }
        }

        /// <summary>
        /// Retourne la liste des EIProtocols dont le paramètre physique a une influence.
        /// </summary>
        public override List<EProtocols> GetProtocols
        {
            get { return new List<EProtocols> { EProtocols.Iso7816, EProtocols.InterchipUSB, EProtocols.Mmc, EProtocols.Swp, EProtocols.Usb }; }
        }

        protected override void SetDualTiming(EConfigInterface pin, int thisParamValue, int dualParamValue)
        {
            // SetRiseFallTimes takes rise before fall, so the partner's rise value goes first and
            // this fall time second.
            ComConfig.SetRiseFallTimes((byte)pin, dualParamValue, thisParamValue);
        }

        protected override int GetValue(EConfigInterface pin)
        {
            return ComConfig.GetFallTime((byte)pin);
        }

        /// <summary>
        /// Explicit IPhysicalParameter member that forwards to the LimitationUnit inherited from
        /// the base class, since this class declares none itself.
        /// </summary>
        string IPhysicalParameter.LimitationUnit
        {
            get { return this.LimitationUnit; }
        }
    }
}
