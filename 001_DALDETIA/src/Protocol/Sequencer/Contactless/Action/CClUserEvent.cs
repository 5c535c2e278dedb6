/*
 * Produces the user event command "25 <n>", where n is the integer value of the chosen EUserEvent.
 * If no event has been chosen, the enum's zero value is used. ListUserEvent offers the events a
 * caller may pick from.
 */
using System;
using System.Collections.Generic;

namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    /// <summary>
    /// Sequencer Commande : User Event
    /// </summary>
    [CSeqAction(ESeqCategory.UserEventCl, ESeqAction.UserEventCl)]
    public class CClUserEvent : CSeqActionBase, ISequenceAction
    {
        private const string TSCN_DO_USER_EVENT = "25";//Set user event
        private EUserEvent _userEvent;
        private List<EUserEvent> _listUserevent = new List<EUserEvent>();

        /// <summary>
        /// Leaves ListUserEvent empty; only the coupler constructor fills it.
        /// </summary>
        public CClUserEvent()
        {

        }

        /// <summary>
        /// The coupler is only checked for null, and every coupler gets the same eight events, 0
        /// through 7.
        /// </summary>
        public CClUserEvent(ICoupler coupler)
        {
            if (coupler == null)
            {
                throw new ArgumentNullException("coupler");
            }
            _listUserevent.Clear();
            _listUserevent.Add(EUserEvent.User_Event_0);
            _listUserevent.Add(EUserEvent.User_Event_1);
            _listUserevent.Add(EUserEvent.User_Event_2);
            _listUserevent.Add(EUserEvent.User_Event_3);
            _listUserevent.Add(EUserEvent.User_Event_4);
            _listUserevent.Add(EUserEvent.User_Event_5);
            _listUserevent.Add(EUserEvent.User_Event_6);
            _listUserevent.Add(EUserEvent.User_Event_7);
        }

        #region ISequenceAction Members

        public EUserEvent UserEvent
        {
            get { return _userEvent; }
            set
            {
                if (_userEvent != value)
                {
                    _userEvent = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The setter replaces the list as a whole and accepts null. Command does not read the
        /// list, so UserEvent is not limited to its entries.
        /// </summary>
        public List<EUserEvent> ListUserEvent
        {
            get { return _listUserevent; }
            set { _listUserevent = value; }
        }

        string ISequenceAction.Command
        {
            get { return (TSCN_DO_USER_EVENT + " " + (int)_userEvent); }
        }

        #endregion
    }
}
