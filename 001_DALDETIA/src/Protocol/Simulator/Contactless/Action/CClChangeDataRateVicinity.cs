/*
 * Simulator action that holds a vicinity receive data rate and a subcarrier mode and turns them
 * into "34 <rate> <subcarrier>", writing each enum as its integer value. Both fields are enums, so
 * Clone yields an independent copy, and setters raise PropertyChanged only on an actual change.
 */
namespace DALDETIA.Protocol.Simulator.Contactless.Action
{
    using DALDETIA.CyriRia.Enumeration.ContactLess.Vicinity;
    using DALDETIA.Protocol.Simulator;
    using System;

    [CSimAction(ESimCategory.ChangeDataRateVicinityCl, ESimAction.ChangeDataRateVicinityCl)]
    public class CClChangeDataRateVicinity : CSimActionBase, ISimulatorAction
    {
        /// <summary>
        /// Defaults used by both constructors until a setter or Copy replaces them.
        /// </summary>
        private EClVccDataRateRx m_DataRate = EClVccDataRateRx.Right6Of256;
        private EClVccSubCarrier m_Subcarrier = EClVccSubCarrier.SubCarrierAlone;

        public CClChangeDataRateVicinity()
        {
        }

        /// <summary>
        /// Rejects a null coupler but keeps no reference to it.
        /// </summary>
        public CClChangeDataRateVicinity(ICoupler coupler)
        {
            if (coupler == null)
            {
                throw new ArgumentNullException("coupler");
            }
        }

        public CClChangeDataRateVicinity Clone()
        {
            return new CClChangeDataRateVicinity { DataRate = this.DataRate, Subcarrier = this.Subcarrier };
        }

        public EClVccDataRateRx DataRate
        {
            get
            {
                return this.m_DataRate;
            }
            set
            {
                if (this.m_DataRate != value)
                {
                    this.m_DataRate = value;
                    base.OnPropertyChanged();
                }
            }
        }

        public EClVccSubCarrier Subcarrier
        {
            get
            {
                return this.m_Subcarrier;
            }
            set
            {
                if (this.m_Subcarrier != value)
                {
                    this.m_Subcarrier = value;
                    base.OnPropertyChanged();
                }
            }
        }

        string ISimulatorAction.Command
        {
            get
            {
                // No range check is made, so an enum holding an undeclared value is still written
                // as its number.
                return string.Format("34 {0} {1}", (int)this.m_DataRate, (int)this.m_Subcarrier);
            }
        }
    }
}
