/*
 * Orders physical properties by the position of their EnumType in a fixed rank list, which starts
 * with supply and threshold voltages and ends with the Type B and Felica timing values. Each
 * comparer instance copies the array into its own list, and Compare searches that list with
 * IndexOf. CPhysicalPropertyCollection.Sort passes a new instance to List.Sort.
 */
using System;
using System.Collections.Generic;

namespace DALDETIA.Config
{
    public class CPhysicalParameterComparer : IComparer<CPhysicalProperty>
    {
        /// <summary>
        /// Builds the lookup list from m_sortTable. Compare reads only m_table, so a list swapped
        /// in through Table takes effect while m_sortTable stays as declared.
        /// </summary>
        public CPhysicalParameterComparer()
        {
            m_table = new List<EPhysicalParameter>(m_sortTable);
        }

        private List<EPhysicalParameter> m_table= null;
        /// <summary>
        /// Position in this array is the sort rank: Vcc at index 0 sorts first and Vil at 1 next.
        /// FallTime and RiseTime each appear twice. IndexOf finds the first entry, so they rank at
        /// 14 and 15, ahead of PullUpResistor at 16.
        /// </summary>
        private EPhysicalParameter[] m_sortTable = new[]
            {
                EPhysicalParameter.Vcc, EPhysicalParameter.Vil,
                EPhysicalParameter.Vih,
                EPhysicalParameter.Vol,
                EPhysicalParameter.Voh,
                EPhysicalParameter.VilC6,
                EPhysicalParameter.VihC6,
                EPhysicalParameter.VolC6,
                EPhysicalParameter.VohC6,
                EPhysicalParameter.ClockSource,
                EPhysicalParameter.Frequency,
                EPhysicalParameter.DutyCycle,
                EPhysicalParameter.FieldStrength,
                EPhysicalParameter.CarrierFrequency,
                EPhysicalParameter.FallTime,
                EPhysicalParameter.RiseTime,
                EPhysicalParameter.PullUpResistor,
                EPhysicalParameter.PullUpVoltageMode,
                EPhysicalParameter.PullUpVoltage,
                EPhysicalParameter.VohPu,
                EPhysicalParameter.ASKModulationA, 
				EPhysicalParameter.ASKModulationB, 
				EPhysicalParameter.ASKModulationFelica, 
				EPhysicalParameter.ASKModulationVicinity, 
				EPhysicalParameter.FallTime, 
				EPhysicalParameter.FieldRiseTime, 
				EPhysicalParameter.MeasurementMode, 
				EPhysicalParameter.RiseTime, 
				EPhysicalParameter.TypeAFwtMode, 
				EPhysicalParameter.TypeAFwt, 
				EPhysicalParameter.TypeAPause106, 
				EPhysicalParameter.TypeAPause212, 
				EPhysicalParameter.TypeAPause424, 
				EPhysicalParameter.TypeAPause848, 
				EPhysicalParameter.TypeAPause1695, 
				EPhysicalParameter.TypeAPause3390, 
				EPhysicalParameter.TypeAPause6780, 
				EPhysicalParameter.TypeBFwtMode, 
				EPhysicalParameter.TypeBFwt, 
				EPhysicalParameter.TypeBSofLow106, 
				EPhysicalParameter.TypeBSofLow212, 
				EPhysicalParameter.TypeBSofLow424, 
				EPhysicalParameter.TypeBSofLow848, 
				EPhysicalParameter.TypeBSofHigh106, 
				EPhysicalParameter.TypeBSofHigh212, 
				EPhysicalParameter.TypeBSofHigh424, 
				EPhysicalParameter.TypeBSofHigh848, 
				EPhysicalParameter.TypeBStartBit106, 
				EPhysicalParameter.TypeBStartBit212, 
				EPhysicalParameter.TypeBStartBit424, 
				EPhysicalParameter.TypeBStartBit848, 
				EPhysicalParameter.TypeBBit0_106, 
				EPhysicalParameter.TypeBBit0_212, 
				EPhysicalParameter.TypeBBit0_424, 
				EPhysicalParameter.TypeBBit0_848, 
				EPhysicalParameter.TypeBBit1_106, 
				EPhysicalParameter.TypeBBit1_212, 
				EPhysicalParameter.TypeBBit1_424, 
				EPhysicalParameter.TypeBBit1_848, 
				EPhysicalParameter.TypeBBit2_106, 
				EPhysicalParameter.TypeBBit2_212, 
				EPhysicalParameter.TypeBBit2_424, 
				EPhysicalParameter.TypeBBit2_848, 
				EPhysicalParameter.TypeBBit3_106, 
				EPhysicalParameter.TypeBBit3_212, 
				EPhysicalParameter.TypeBBit3_424, 
				EPhysicalParameter.TypeBBit3_848, 
				EPhysicalParameter.TypeBBit4_106, 
				EPhysicalParameter.TypeBBit4_212, 
				EPhysicalParameter.TypeBBBit4_424, 
				EPhysicalParameter.TypeBBit4_848, 
				EPhysicalParameter.TypeBBit5_106, 
				EPhysicalParameter.TypeBBit5_212, 
				EPhysicalParameter.TypeBBit5_424, 
				EPhysicalParameter.TypeBBit5_848, 
				EPhysicalParameter.TypeBBit6_106, 
				EPhysicalParameter.TypeBBit6_212, 
				EPhysicalParameter.TypeBBit6_424, 
				EPhysicalParameter.TypeBBit6_848, 
				EPhysicalParameter.TypeBBit7_106, 
				EPhysicalParameter.TypeBBit7_212, 
				EPhysicalParameter.TypeBBit7_424, 
				EPhysicalParameter.TypeBBit7_848, 
				EPhysicalParameter.TypeBStopBit106, 
				EPhysicalParameter.TypeBStopBit212, 
				EPhysicalParameter.TypeBStopBit424, 
				EPhysicalParameter.TypeBStopBit848, 
				EPhysicalParameter.TypeBEgt106, 
				EPhysicalParameter.TypeBEgt212, 
				EPhysicalParameter.TypeBEgt424, 
				EPhysicalParameter.TypeBEgt848, 
				EPhysicalParameter.TypeBEof106, 
				EPhysicalParameter.TypeBEof212, 
				EPhysicalParameter.TypeBEof424, 
				EPhysicalParameter.TypeBEof848, 
				EPhysicalParameter.TypeFelicaFwt
            };


        /// <summary>
        /// Lets derived comparers substitute their own ordering. If it is set to null, Compare
        /// throws NullReferenceException.
        /// </summary>
        protected List<EPhysicalParameter> Table
        {
            get
            {
                return m_table;
            }
            set
            {
                m_table = value;
            }
        }

        /// <summary>
        /// Compares the two ranks as integers, and both arguments must be non-null. Example: Vol
        /// (3) against Vih (2) gives a positive result, so Vih sorts first. A type absent from the
        /// table gets rank -1 and sorts before Vcc. Two absent types compare equal, and because
        /// List.Sort is not stable their relative order may change. Each call scans the list
        /// linearly twice.
        /// </summary>
        public int Compare(CPhysicalProperty x, CPhysicalProperty y)
        {
            return m_table.IndexOf(x.EnumType).CompareTo(m_table.IndexOf(y.EnumType));
        }
    }
}
