/*
 * Simulator action that pairs a PCD transmit rate with a PICC receive rate and turns them into the
 * command text "24 <pcd> <picc>", using each object's DataRate cast to int. Setters raise
 * PropertyChanged only when the new reference compares unequal to the one held.
 */
namespace DALDETIA.Protocol.Simulator.Contactless.Action
{
    using DALDETIA.CyriRia.Enumeration.ContactLess;
    using DALDETIA.Protocol.Simulator;
    using System;

    [CSimAction(ESimCategory.ChangeDataRateCl, ESimAction.ChangeDataRateCl)]
    public class CClChangeDataRate : CSimActionBase, ISimulatorAction
    {
        /// <summary>
        /// Each rate starts from Clone() of the first entry of its list, so both lists must hold at
        /// least one entry or construction throws.
        /// </summary>
        private CClDataRateTx m_Pcd = CClDataRateTxList.ListClDataRateTx[0].Clone();
        private CClDataRateRx m_Picc = CClDataRateRxList.ListClDataRateRx[0].Clone();

        public CClChangeDataRate()
        {
        }

        /// <summary>
        /// The coupler is only checked for null; it is not stored.
        /// </summary>
        public CClChangeDataRate(ICoupler coupler)
        {
            if (coupler == null)
            {
                throw new ArgumentNullException("coupler");
            }
        }

        public CClChangeDataRate Clone()
        {
            return new CClChangeDataRate { Pcd = this.Pcd.Clone(), Picc = this.Picc.Clone() };
        }

        public CClDataRateTx Pcd
        {
            get
            {
                return this.m_Pcd;
            }
            set
            {
                if (this.m_Pcd != value)
                {
                    this.m_Pcd = value;
                    base.OnPropertyChanged();
                }
            }
        }

        public CClDataRateRx Picc
        {
            get
            {
                return this.m_Picc;
            }
            set
            {
                if (this.m_Picc != value)
                {
                    this.m_Picc = value;
                    base.OnPropertyChanged();
                }
            }
        }

        string ISimulatorAction.Command
        {
            get
            {
                // With DataRate values 1 and 2 the text is "24 1 2". A null Pcd or Picc throws
                // when this is read.
                return string.Format("24 {0} {1}", (int)this.m_Pcd.DataRate, (int)this.m_Picc.DataRate);
            }
        }
    }
}
