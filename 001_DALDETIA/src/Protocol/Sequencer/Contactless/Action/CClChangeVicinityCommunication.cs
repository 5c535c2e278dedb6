/*
 * Holds three Vicinity communication settings for one sequence step and turns them into a single
 * command line: "35" followed by the numeric values of coding mode, receive data rate and
 * sub-carrier, separated by spaces. Each setter calls OnPropertyChanged only when the value
 * actually changes. The coupler constructor only rejects null and leaves the defaults Fast,
 * HighSpeed and Dual in place.
 */
using System;
using DALDETIA.Annotations;
using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration.ContactLess.Vicinity;

namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    [CSeqAction(ESeqCategory.ChangeVicinityCommunication, ESeqAction.ChangeVicinityCommunication)]
    public class CClChangeVicinityCommunication : CSeqActionBase, ISequenceAction
    {
        private const string TSCN_DO_CHANGE_VC_COMMUNICATION = "35";

        private EClVccCodingMode _codingMode = EClVccCodingMode.Fast;
        private EClVccDataRateRx _dataRateRx = EClVccDataRateRx.HighSpeed;
        private EClVccSubCarrier _nbSubCarrier = EClVccSubCarrier.Dual;

        public CClChangeVicinityCommunication()
        {
        }

        public CClChangeVicinityCommunication(ICoupler coupler)
        {
            // The coupler is neither kept nor queried; it only has to be non-null.
            if (coupler == null) throw new ArgumentNullException("coupler");
        }

        public EClVccCodingMode CodingMode
        {
            get { return _codingMode; }
            set
            {
                if (_codingMode != value)
                {
                    _codingMode = value;
                    OnPropertyChanged();
                }
            }
        }

        public EClVccDataRateRx DataRateRx
        {
            get { return _dataRateRx; }
            set
            {
                if (_dataRateRx != value)
                {
                    _dataRateRx = value;
                    OnPropertyChanged();
                }
            }
        }

        public EClVccSubCarrier SubCarrier
        {
            get { return _nbSubCarrier; }
            set
            {
                if (_nbSubCarrier != value)
                {
                    _nbSubCarrier = value;
                    OnPropertyChanged();
                }
            }
        }

        string ISequenceAction.Command
        {
            get
            {
                // The token order is fixed as coding mode, then Rx data rate, then sub-carrier.
                // The enums go out as integers, so renumbering their members changes the command.
                return TSCN_DO_CHANGE_VC_COMMUNICATION + " " +
                       (int)_codingMode + " " +
                       (int)_dataRateRx + " "+
                       (int) _nbSubCarrier;
            }
        }
    }
}
