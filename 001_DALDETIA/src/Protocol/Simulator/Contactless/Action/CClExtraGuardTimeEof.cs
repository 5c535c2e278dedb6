/*
 * Simulator action holding one Time value, sent as the command text "53 <time>". The setter raises
 * PropertyChanged only when the value changes.
 */
namespace DALDETIA.Protocol.Simulator.Contactless.Action
{
    using DALDETIA.Protocol.Simulator;
    using System;

    [CSimAction(ESimCategory.ExtraGuardTimeEofCl, ESimAction.ExtraGuardTimeEofCl)]
    public class CClExtraGuardTimeEof : CSimActionBase, ISimulatorAction
    {
        /// <summary>
        /// Limits and step for Time, in decimal 65535, 0 and 10; the setter does not apply them.
        /// </summary>
        public const int DEFAULT_MAXI = 0xffff;
        public const int DEFAULT_MINI = 0;
        public const int DEFAULT_STEP = 10;
        /// <summary>
        /// Starts at 0, so a fresh action sends "53 0".
        /// </summary>
        private int m_time;

        public CClExtraGuardTimeEof()
        {
        }

        public CClExtraGuardTimeEof(ICoupler coupler)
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
                return ("53 " + this.m_time);
            }
        }
    }
}
