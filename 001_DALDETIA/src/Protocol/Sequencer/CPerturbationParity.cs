/*
 * Describes a parity perturbation step and renders it as coupler command text. When IsParityOut is
 * false the perturbation targets incoming parity. When it is true it targets outgoing parity with
 * a chosen error count.
 */
using System.Xml.Serialization;

namespace DALDETIA.Protocol.Sequencer
{
    [CSeqAction(ESeqCategory.Perturbations, ESeqAction.PerturbParityInOut)]
    public class CPerturbationParity : CSeqActionBase, ISequenceAction
    {
        private bool m_isParityOut;
        /// <summary>
        /// The error count starts at 1. Its range of 1 to 8 is fixed and exposed only as read-only
        /// bounds; the setter does not enforce it.
        /// </summary>
        private int m_errorNumberOut = 1;
        private int m_errorNumberOutMin = 1;
        private int m_errorNumberOutMax = 8;

        public int ErrorNumberOut
        {
            get
            {
                return m_errorNumberOut;
            }

            set
            {
                if (m_errorNumberOut != value)
                {
                    m_errorNumberOut = value;
                    OnPropertyChanged();
                }
            }
        }

        [XmlIgnore]
        public int ErrorNumberOutMin
        {
            get { return m_errorNumberOutMin; }
        }

        [XmlIgnore]
        public int ErrorNumberOutMax
        {
            get { return m_errorNumberOutMax; }
        }

        public bool IsParityOut
        {
            get
            {
                return m_isParityOut;
            }

            set
            {
                if (m_isParityOut != value)
                {
                    m_isParityOut = value;
                    OnPropertyChanged();
                }
            }
        }


        /// <summary>
        /// Gets the Command to be sent to the coupler.
        /// </summary>
        string ISequenceAction.Command
        {
            get
            {
                string command = "PERTURBATION";
                // Output mode appends the error count, e.g. "PERTURBATION PARITYOUT 3". Input mode
                // yields "PERTURBATION PARITYIN" and ignores ErrorNumberOut.
                if (m_isParityOut)
                {
                    command += " PARITYOUT " + m_errorNumberOut;
                }
                else
                {
                    command = command + " PARITYIN";
                }

                return command;
            }
        }
    }
}
