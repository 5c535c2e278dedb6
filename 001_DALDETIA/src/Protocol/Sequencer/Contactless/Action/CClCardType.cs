/*
 * Builds the card-type selection step of a contactless sequence: its Command is "1" followed by
 * the numeric value of the chosen EClCardType. The coupler constructor asks the coupler for four
 * protocol interfaces and adds one ListCardType entry for each interface it gets back. It then
 * takes the first entry's card type as the starting selection. The parameterless constructor
 * leaves the list empty and the selection at CARD_TYPE_A1, and CardType is never checked against
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using DALDETIA.Annotations;
using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol.RFeliCa;

namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    [CSeqAction(ESeqCategory.SelectCardTypeCl, ESeqAction.SelectCardType)]
    public class CClCardType : CSeqActionBase, ISequenceAction
    {
        private const string TSCN_PARAM_CARD_TYPE = "1";

        /// <summary>
        /// Stays CARD_TYPE_A1 when the coupler constructor gets none of the four interfaces back.
        /// </summary>
        private EClCardType _cardType = EClCardType.CARD_TYPE_A1;

        private List<DALDETIA.CyriRia.Enumeration.ContactLess.CClCardType> _listCardType = new List<DALDETIA.CyriRia.Enumeration.ContactLess.CClCardType>();

        public CClCardType()
        {
        }

        public CClCardType(ICoupler coupler)
        {
            if (coupler == null)
                throw new ArgumentNullException("coupler");

            var rA = coupler.GetProtocolInterface(EProtocolInterface.R14443_TypeA) as IR14443_TypeA;
            var rB = coupler.GetProtocolInterface(EProtocolInterface.R14443_TypeB) as IR14443_TypeB;
            var rF = coupler.GetProtocolInterface(EProtocolInterface.R14443_Felica) as IRFeliCa;
            var rV = coupler.GetProtocolInterface(EProtocolInterface.R15693) as IR15693;

            _listCardType.Clear();
            if (rA != null)
                _listCardType.Add(CContactLessEFactory.TYPE_A_SEQUENCER);

            if (rB != null)
                _listCardType.Add(CContactLessEFactory.TYPE_B_SEQUENCER);

            // A coupler named "TCL1" never gets the FeliCa or Vicinity entries, even when it
            // returns those interfaces; the A and B entries still come first, in that order.
            if (coupler.Name != "TCL1")
            {
                if (rF != null)
                    _listCardType.Add(CContactLessEFactory.TYPE_Felica_SEQUENCER);

                if (rV != null)
                    _listCardType.Add(CContactLessEFactory.TYPE_Vicinity_SEQUENCER);
            }

            // Written to the field rather than through CardType, so no OnPropertyChanged call
            // happens during construction.
            if (_listCardType.Count > 0)
                _cardType = _listCardType[0].CardType;
        }

        public EClCardType CardType
        {
            get { return _cardType; }
            set
            {
                if (_cardType != value)
                {
                    _cardType = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Left out of XML serialization, so an instance built by XmlSerializer keeps the empty
        /// list from the parameterless constructor.
        /// </summary>
        [XmlIgnore]
        public List<DALDETIA.CyriRia.Enumeration.ContactLess.CClCardType> ListCardType
        {
            get { return _listCardType; }
            set { _listCardType = value; }
        }

        string ISequenceAction.Command
        {
            // Example: a CardType whose numeric value is 3 gives "1 3".
            get { return TSCN_PARAM_CARD_TYPE + " " + (int)_cardType; }
        }

    }
}
