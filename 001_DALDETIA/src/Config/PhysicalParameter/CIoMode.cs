/*
 * Exposes the clock mode of the contact interface as an ISO 7816 clock parameter chosen from
 * discrete values. The getter reads the mode from the coupler and casts it to int. The setter maps
 * an integer back onto one of two accepted modes before sending it. The parameter has no unit
 * because its value is an enum code rather than a measured quantity.
 */
using System.Collections.Generic;
using DALDETIA.Coupler;
using DALDETIA.Protocol;
using MPModel.Exceptions;
using MPModel.Enums;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.Tools;

namespace DALDETIA.Config.PhysicalParameter
{
    internal class CIoMode : CPhysicalParameterBase, IPhysicalParameter
    {
        const EPhysicalParameter PHYSICAL_PARAM = EPhysicalParameter.ClockMode;
        const EPhysicalCategory PHYSICAL_CATEGORY = EPhysicalCategory.Clock;

        /// <summary>
        /// The discrete-values base constructor sets an unbounded range (int.MinValue to
        /// int.MaxValue, step 1) and keeps the dictionary as the list of allowed values.
        /// </summary>
        public CIoMode(ICoupler coupler, CExtendedDictionary<string, int> discreteValues, int actualValue, EConfigInterface[] linkedPins)
            : base(coupler, discreteValues, actualValue, linkedPins)
        {
        }

        public override int ActualValue
        {
            get { return (int)ComConfig.GetClockMode(); }
            // Only the integer codes of Sync__Low_power_Clk and Sync are accepted. Any other value
            // raises an InternalSWError CMPException before the coupler is called, so the device
            // keeps its previous mode.
            set
            {
                DALDETIA.CyriRia.Enumeration.EMode mode;
                if (value == (int)DALDETIA.CyriRia.Enumeration.EMode.Sync__Low_power_Clk)
                {
                    mode = DALDETIA.CyriRia.Enumeration.EMode.Sync__Low_power_Clk;
                }
                else if (value == (int)DALDETIA.CyriRia.Enumeration.EMode.Sync)
                {
                    mode = DALDETIA.CyriRia.Enumeration.EMode.Sync;
                }
                else
                {
                    throw new CMPException(EErrorCode.InternalSWError, "CIoMode", "ActualValue.Set");
                }
                ComConfig.SetClockMode(mode);
            }
        }

        public override EPhysicalParameter PhysicalType { get { return EPhysicalParameter.ClockMode; } }
        public override EPhysicalCategory PhysicalCategory { get { return EPhysicalCategory.Clock; } }
        /// <summary>
        /// A null unit means callers must not assume a unit object exists for this parameter.
        /// </summary>
        public override IPhysicalUnit Unit { get { return null; } }
        public string LimitationUnit { get { return null; } }
        public string Name { get { return CResources.EPP_Clock; } }
        public override List<EProtocols> GetProtocols
        {
            get { return new List<EProtocols> { EProtocols.Iso7816 }; }
        }
    }
}
