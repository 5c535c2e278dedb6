/*
 * Describes a step that changes the contactless data rates. It pairs a transmit rate (Pcd) with a
 * receive rate (Picc) and renders them as "24" followed by both rates' numeric values. Both rates
 * start as clones of the first entry in their static lists.
 */
using System;
using DALDETIA.Annotations;
using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration.ContactLess;

namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    [CSeqAction(ESeqCategory.ChangeDataRateCl, ESeqAction.ChangeDataRateCl)]
    public class CClDataRate : CSeqActionBase, ISequenceAction
    {
        private const string TSCN_DO_CHANGE_DATA_RATE = "24";

        private CClDataRateTx _pcd = CClDataRateTxList.ListClDataRateTx[0].Clone();
        private CClDataRateRx _picc = CClDataRateRxList.ListClDataRateRx[0].Clone();

        public CClDataRate()
        {
        }

        public CClDataRate(ICoupler coupler)
        {
            if (coupler == null) throw new ArgumentNullException("coupler");
        }

        public CClDataRateTx Pcd
        {
            get { return _pcd; }
            set
            {
                // A new value is stored only while the current one is non-null and not Equal to
                // it. An equal value leaves the existing instance in place and calls nothing.
                if (_pcd != null && !_pcd.Equals(value) )
                {
                    _pcd = value;
                    OnPropertyChanged();
                }
            }
        }

        public CClDataRateRx Picc
        {
            get { return _picc; }
            set
            {
                if (_picc != null && !_picc.Equals(value))
                {
                    _picc = value;
                    OnPropertyChanged();
                }
            }
        }

        string ISequenceAction.Command
        {
            // Reads DataRate from both objects, so neither may be null when the command is built.
            get { return TSCN_DO_CHANGE_DATA_RATE + " " + (int)_pcd.DataRate + " "+ (int)_picc.DataRate; }
        }

        public CClDataRate Clone()
        {
            // Assigns through the setters, so a copied rate that Equals the initial default leaves
            // that default instance in place.
            return new CClDataRate {Pcd = Pcd.Clone(), Picc = Picc.Clone()};
        }
    }

}
