/*
 * Simulator action holding a Command9360 flag and a SAK value, sent as the command text "35 <flag>
 * <SAK>". Both setters raise PropertyChanged only when the value changes.
 */
namespace DALDETIA.Protocol.Simulator.Contactless.Action
{
    using DALDETIA.Protocol.Simulator;
    using System;

    [CSimAction(ESimCategory.CompleteAnticollisionTypeACl, ESimAction.CompleteAnticollisionTypeACl)]
    public class CClCompleteAnticollisionTypeA : CSimActionBase, ISimulatorAction
    {
        private bool m_Command9360;
        /// <summary>
        /// SAK starts at 0x20, which the command text prints in decimal as 32.
        /// </summary>
        private int m_SAK = 0x20;

        public CClCompleteAnticollisionTypeA()
        {
        }

        public CClCompleteAnticollisionTypeA(ICoupler coupler)
        {
            if (coupler == null)
            {
                throw new ArgumentNullException("coupler");
            }
        }

        public int SAK
        {
            get
            {
                return this.m_SAK;
            }
            set
            {
                if (this.m_SAK != value)
                {
                    this.m_SAK = value;
                    base.OnPropertyChanged();
                }
            }
        }

        public bool Command9360
        {
            get
            {
                return this.m_Command9360;
            }
            set
            {
                if (this.m_Command9360 != value)
                {
                    this.m_Command9360 = value;
                    base.OnPropertyChanged();
                }
            }
        }

        string ISimulatorAction.Command
        {
            get
            {
                // Convert.ToInt32 turns the flag into 1 or 0, and SAK is written in decimal, so
                // the defaults give "35 0 32". SAK has no range check, so negative values or
                // values above 255 are written as typed.
                return string.Format("35 {0} {1}", Convert.ToInt32(this.m_Command9360), this.SAK);
            }
        }
    }
}
