/*
 * Describes a simulation step in which the simulated vicinity card waits for an end-of-frame from
 * the tester. It builds its command text from three settings: whether the card response carries a
 * CRC, a frame length, and the response bytes as text. Each property setter raises a change
 * notification only when the value actually changes.
 */
using System;
using DALDETIA.Coupler;

namespace DALDETIA.Protocol.Simulator.Contactless.Scenarii.Action
{
    /// <summary>
    /// Simulate a VICC waiting for an EOF from the tester
    /// </summary>
    [CSimAction(ESimCategory.VicinityWaitEofCl, ESimAction.VicinityWaitEofCl)]
    public class CClVicinityWaitEof : CSimActionBase, ISimulatorAction
    {
        #region enum
        /// <summary>
        /// The first member is 1 and the second follows as 2; the command carries these integers,
        /// not the names.
        /// </summary>
        public enum EPiccCrc
        {
            /// <summary>
            /// PiccCRC = NO
            /// </summary>
            VICINITY_WAIT_EOF_NOPICCCRC = 1,

            /// <summary>
            /// PiccCRC = YES
            /// </summary>
            VICINITY_WAIT_EOF_PICCCRC
        };
        #endregion

        #region data members

        /// <summary>
        /// Starts at 0, which matches neither EPiccCrc member, until PiccCrc is set.
        /// </summary>
        private EPiccCrc m_PiccCrc;
        private int m_PiccFrameLength;
        private string m_PiccResponse;

        #endregion

        #region ctor
        public CClVicinityWaitEof()
        {
        }

        /// <summary>
        /// Constructor taking ICoupler as parameter
        /// </summary>
        /// <param name="coupler">ICoupler</param>
        public CClVicinityWaitEof(ICoupler coupler)
        {
            if (coupler == null)
                throw new ArgumentNullException("coupler");

        }

        #endregion

        #region properties

        public EPiccCrc PiccCrc
        {
            get
            {
                return this.m_PiccCrc;
            }
            set
            {
                if (this.m_PiccCrc != value)
                {
                    this.m_PiccCrc = value;
                    OnPropertyChanged();
                }
            }
        }

        public int PiccFrameLength
        {
            get
            {
                return this.m_PiccFrameLength;
            }
            set
            {
                if (this.m_PiccFrameLength != value)
                {
                    this.m_PiccFrameLength = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Goes into the command exactly as given, without hex validation or trimming.
        /// </summary>
        public string PiccResponse
        {
            get
            {
                return m_PiccResponse;
            }
            set
            {
                if (m_PiccResponse != value)
                {
                    m_PiccResponse = value;
                    OnPropertyChanged();
                }
            }
        }

        #endregion

        #region ISimAction Members

        /// <summary>
        /// Gets the command
        /// </summary>
        string ISimulatorAction.Command
        {
            get
            {
                var response = m_PiccResponse;
                // Set defined values by default
                var crc = m_PiccCrc;

                // A null or empty response is replaced by "00" and forces the no-CRC code,
                // whatever PiccCrc holds; the frame length is kept. For example, with PiccCrc =
                // VICINITY_WAIT_EOF_PICCCRC, length 8 and no response the command is "36 1 8 00",
                // while response "A1B2" with the same settings gives "36 2 8 A1B2".
                if (string.IsNullOrEmpty(response))
                {
                    response = "00";
                    crc = EPiccCrc.VICINITY_WAIT_EOF_NOPICCCRC;
                }
                return CContactlessSimulator.TSCN_DO_VICINITY_WAIT_EOF + " " + (int)crc + " " + m_PiccFrameLength + " " + response;
            }
        }

        #endregion
    }
}
