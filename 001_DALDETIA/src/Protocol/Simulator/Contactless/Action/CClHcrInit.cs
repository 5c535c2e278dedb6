using System;
using System.Linq;
using MPModel.Conversions;
using DALDETIA.Coupler;

namespace DALDETIA.Protocol.Simulator.Contactless.Action
{
    /// <summary>
    ///  Initialise the handshake with CLF controller.
    ///  The simulation for Reception is ignored.
    /// </summary>
    [CSimAction(ESimCategory.HcrInitCl, ESimAction.HcrInitCl)]
    public class CClHcrInit : CSimActionBase, ISimulatorAction
    {
        #region const fields

        /// <summary>
        /// Bounds Time to the unsigned 16-bit range, 1 to 65535 in steps of 1; the setter itself
        /// does not enforce them.
        /// </summary>
        public const int TIME_MAXI = UInt16.MaxValue;
        public const int TIME_MINI = 1;
        public const int TIME_STEP = 1;

        #endregion

        #region data members

        /// <summary>
        /// Counts the number of time slots (each time slot is multiple of 128 / fC samples),
        /// during which the HCR provides wake-up messages to the CLF controller.
        /// </summary>
        private int _time = 50;

        /// <summary>
        /// Message for wake-up messages
        /// </summary>
        private byte[] _seMessage;

        #endregion

        #region ctor

        /// <summary>
        /// Constructor initializing all fields
        /// </summary>
        public CClHcrInit()
        {
            // Allocate array
            _seMessage = new byte[1];
        }

        /// <summary>
        /// Constructor taking ICoupler as parameter
        /// </summary>
        /// <param name="coupler">ICoupler</param>
        public CClHcrInit(ICoupler coupler)
        {
            // The coupler is only checked for null; it is not kept.
            if (coupler == null)
                throw new ArgumentNullException("coupler");

            // Allocate array
            _seMessage = new byte[1];
        }

        #endregion

        #region SE_Message

        /// <summary>
        /// SE/CLF Message exchanged.
        /// </summary>
        public string SEMessageAsString
        {
            set
            {
                // Compares hex forms case-insensitively, so "0a" over a stored 0x0A raises no
                // change and no reparse.
                string st = CHexTools.ConvertBytesToHexString(_seMessage);
                if (!String.Equals(value, st, StringComparison.OrdinalIgnoreCase))
                {
                    SE_Message = CHexTools.ConvertHexStringToBytes(value);
                }
            }
            get
            {
                return CHexTools.ConvertBytesToHexString(_seMessage);
            }
        }

        /// <summary>
        /// SE/CLF Message exchanged.
        /// </summary>
        public byte[] SE_Message
        {
            set
            {
                // Is a byte buffer valid
                if (value != null)
                {
                    // Check incoming data
                    // Incoming data are less 1 byte
                    if (value.Length > 1)
                    {
                        // Empty and one-byte buffers pass; anything longer is rejected before the
                        // field is touched.
                        throw new ArgumentException("The SE Message length is limited to 1 byte.", "value");
                    }
                }

                // if (value is not already set and actual value is not null) or not
                if ((value == null && _seMessage != null)
                  || (value != null && (_seMessage == null || !value.SequenceEqual(_seMessage))))
                {
                    _seMessage = value;
                    OnPropertyChanged();
                }
            }
            get
            {
                return _seMessage;
            }
        }
        #endregion

        #region time

        /// <summary>
        /// Counts the number of time slots (each time slot is multiple of 128 / fC samples),
        /// during which the HCR provides wake-up messages to the CLF controller.
        /// </summary>
        public int Time
        {
            get
            {
                return _time;
            }
            set
            {
                if (_time != value)
                {
                    _time = value;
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
                // Sends code 44, the slot count, then the one-byte message as hex, for example "44
                // 50 " followed by that hex.
                return CContactlessSimulator.TSCN_DO_HCR_INIT + " " + _time + " " + CHexTools.ConvertBytesToHexString(_seMessage);
            }
        }

        #endregion
    }
}
