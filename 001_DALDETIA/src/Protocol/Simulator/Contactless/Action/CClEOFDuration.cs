/*
 * Simulator action holding one Time value, sent as the command text "5 <time>". The setter raises
 * PropertyChanged only on change.
 */
namespace DALDETIA.Protocol.Simulator.Contactless.Action
{
    using DALDETIA.Protocol.Simulator;
    using System;

    [CSimAction(ESimCategory.EofDurationCl, ESimAction.EofDurationCl)]
    public class CClEOFDuration : CSimActionBase, ISimulatorAction
    {
        /// <summary>
        /// Limits and step for Time, in decimal 16000, 0 and 16; the setter stores any value
        /// without applying them.
        /// </summary>
        public const int DEFAULT_MAXI = 0x3e80;
        public const int DEFAULT_MINI = 0;
        public const int DEFAULT_STEP = 0x10;
        /// <summary>
        /// Default 0x540, so a fresh action sends "5 1344".
        /// </summary>
        private int m_time = 0x540;

        public CClEOFDuration()
        {
        }

        public CClEOFDuration(ICoupler coupler)
        {
            if (coupler == null)
            {
                throw new ArgumentNullException("coupler");
            }
        }

        public int Time
        {
            get
            {
                return this.m_time;
            }
            set
            {
                if (this.m_time != value)
                {
                    this.m_time = value;
                    base.OnPropertyChanged();
                }
            }
        }

        string ISimulatorAction.Command
        {
            get
            {
                return ("5 " + this.m_time);
            }
        }
    }
}
