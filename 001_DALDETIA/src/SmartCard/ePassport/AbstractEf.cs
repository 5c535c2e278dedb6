using System;

namespace DALDETIA.SmartCard.ePassport
{
    /// <summary>
    /// Base of the elementary files of the passport: tells a listener before each APDU is sent.
    /// </summary>
    [Serializable]
    public abstract class AbstractEf
    {
        /// <summary>
        /// Gets or sets the handler called before each APDU is sent.
        /// </summary>
        [field: NonSerialized]
        public EventHandler<ActionOnApduEventArgs> ActionBeforeSendApdu { get; set; }

        /// <summary>
        /// Calls ActionBeforeSendApdu, when set.
        /// </summary>
        /// <param name="e">Rank of the APDU about to be sent.</param>
        protected void RaiseEvent(ActionOnApduEventArgs e)
        {
            EventHandler<ActionOnApduEventArgs> handler = ActionBeforeSendApdu;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
