/*
 * Represents a wait step whose command is "19" followed by the duration, which is 1000 by default.
 * Mini and Maxi publish the range 1 to 21000000, but the Duration setter neither checks that range
 * nor calls OnPropertyChanged.
 */
using System;
using System.Xml.Serialization;
using DALDETIA.Annotations;
using DALDETIA.Coupler;

namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    [CSeqAction(ESeqCategory.DelayCl, ESeqAction.DelayCl)]
    public class CClDelay : CSeqActionBase, ISequenceAction
    {
        private const string TSCN_DO_TEMPO = "19";
        private const int DefaultMaxi = 21000000;
        private const int DefaultMini = 1;

        private int _duration;

        public CClDelay()
        {
            _duration = 1000;
            Mini = DefaultMini;
            Maxi = DefaultMaxi;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the default duration and range are set
        /// before the null check.
        /// </summary>
        public CClDelay(ICoupler coupler) : this()
        {
            if (coupler == null)
                throw new ArgumentNullException("coupler");
        }

        [XmlIgnore]
        public int Mini { get; private set; }

        [XmlIgnore]
        public int Maxi { get; private set; }

        public int Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        string ISequenceAction.Command
        {
            get { return TSCN_DO_TEMPO+" "+_duration; }
        }

        /// <summary>
        /// Calls base.Copy first and then copies Duration. Mini and Maxi stay as this instance's
        /// constructor set them.
        /// </summary>
        public virtual void Copy(CClDelay clDelay)
        {
            base.Copy(clDelay);
            _duration = clDelay.Duration;
        }
    }

}
