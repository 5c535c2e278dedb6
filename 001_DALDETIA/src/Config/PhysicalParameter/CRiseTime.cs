/*
 * Models the rise time of a clock pin, the partner of CFallTime. Reads call ComConfig.GetRiseTime
 * for the given pin. Writes go through SetDualTiming, which sends rise and fall together in one
 * SetRiseFallTimes call. DualParameterType returns FallTime, so the pairing can be found from
 * either side.
 */
using DALDETIA.CyriRia;
using DALDETIA.Protocol;
using System;
using System.Collections.Generic;
using Enums = DALDETIA.Config;

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// Class contenant le temps de montée de fin d'état bas de l'horloge.
    /// </summary>
    internal class CRiseTime : CTimingDualBase, IPhysicalParameter
    {
        private const Enums.EPhysicalParameter PHYSICAL_PARAM = Enums.EPhysicalParameter.RiseTime;
        private const Enums.EPhysicalParameter DUAL_PHYSICAL_PARAM = Enums.EPhysicalParameter.FallTime;
        private EConfigInterface m_pin;

        public CRiseTime(ICoupler coupler, int maxi, int mini, int step, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            // A single linked pin is used as is; with more than one, PinC7 is chosen, and an empty
            // array throws.
            if (linkedPins.Length > 1)
                m_pin = EConfigInterface.PinC7;
            else
                m_pin = linkedPins[0];
        }

        public CRiseTime(ICoupler coupler, int maxi, int mini, int step, int actualValue,
                            EConfigInterface[] linkedPins, int[] threshold)
            : base(coupler, maxi, mini, step, actualValue, linkedPins)
        {
            // Sorting happens in place on the passed array, which this object now shares;
            // Array.Sort throws on null. m_pin is not assigned in this overload and keeps its
            // default value.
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
                return CResources.EPP_RiseTime;
            }
        }

        /// <summary>
        /// Retourne la liste des EIProtocols dont le paramètre physique a une influence.
        /// </summary>
        public override List<EProtocols> GetProtocols
        {
            // A new list is built on each read, so a caller may change it without affecting
            // others.
            get { return new List<EProtocols> { EProtocols.Iso7816, EProtocols.InterchipUSB, EProtocols.Mmc, EProtocols.Swp, EProtocols.Usb }; }
        }

        protected override void SetDualTiming(EConfigInterface pin, int thisParamValue, int dualParamValue)
        {
            // Here this value is the rise time and goes first, matching the rise-then-fall order
            // CFallTime also uses.
            ComConfig.SetRiseFallTimes((byte)pin, thisParamValue, dualParamValue);
        }

        protected override int GetValue(EConfigInterface pin)
        {
            return ComConfig.GetRiseTime((byte)pin);
        }

        string IPhysicalParameter.LimitationUnit
        {
            get { return this.LimitationUnit; }
        }
    }
}
