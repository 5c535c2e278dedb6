using System;
using MPModel.Conversions;
using DALDETIA.Coupler;

namespace DALDETIA.Protocol.Simulator.Contactless.Action
{
    /// <summary>
    /// Command simulator that simulates the message exchange between HCR and CLF controller.
    /// </summary>
    [CSimAction(ESimCategory.HcrClfExchangeCl, ESimAction.HcrClfExchangeCl)]
    public class CClHcrClfExchange : CSimActionBase, ISimulatorAction
    {
        #region data members

        /// <summary>
        /// Message from CLF controller to SE
        /// </summary>
        private byte[] _clfMessage;

        /// <summary>
        /// Message from SE to CLF controller
        /// </summary>
        private byte[] _seMessage;

        #endregion

        #region ctor

        /// <summary>
        /// Constructor initializing all fields
        /// </summary>
        public CClHcrClfExchange()
        {
            // Allocate array
            _clfMessage = new byte[1];
            // Both messages start as one zero byte so the hex conversions in the getters have a
            // buffer from the start.
            _seMessage = new byte[1];
        }

        /// <summary>
        /// Constructor taking ICoupler as parameter
        /// </summary>
        /// <param name="coupler">ICoupler</param>
        public CClHcrClfExchange(ICoupler coupler)
        {
            if (coupler == null)
                throw new ArgumentNullException("coupler");

            // Allocate array
            _clfMessage = new byte[1];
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
                        throw new ArgumentException("The SE Message length is limited to 1 byte.", "value");
                    }
                }

                // if (value is not already set and actual value is not null) or not
                if (!string.Equals(CHexTools.ConvertBytesToHexString(value), this.SEMessageAsString, StringComparison.OrdinalIgnoreCase))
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

        #region CLF_Message

        /// <summary>
        /// CLF/SE Message exchanged.
        /// </summary>
        public string CLFMessageAsString
        {
            set
            {
                string st = CHexTools.ConvertBytesToHexString(_clfMessage);
                if (!String.Equals(value, st, StringComparison.OrdinalIgnoreCase))
                {
                    CLF_Message = CHexTools.ConvertHexStringToBytes(value);
                }
            }
            get
            {
                return CHexTools.ConvertBytesToHexString(_clfMessage);
            }
        }

        /// <summary>
        /// CLF/SE Message exchanged.
        /// </summary>
        public byte[] CLF_Message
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
                        throw new ArgumentException("The CLF Message length is limited to 1 byte.", "value");
                    }
                }

                // if (value is not already set and actual value is not null) or not
                if (!string.Equals(CHexTools.ConvertBytesToHexString(value), this.CLFMessageAsString, StringComparison.OrdinalIgnoreCase))
                {
                    _clfMessage = value;
                    OnPropertyChanged();
                }
            }
            get
            {
                return _clfMessage;
            }
        }
        #endregion

        #region ISimAction Members

        /// <summary>
        /// Gets the command
        /// </summary>
        string ISimulatorAction.Command
        {
            // The literal "45" is the same value as TSCN_DO_HCR_EXCHANGE; each message is preceded
            // by a "1".
            get { return "45 1 " + CHexTools.ConvertBytesToHexString(_clfMessage) + " 1 " + CHexTools.ConvertBytesToHexString(_seMessage); }
        }

        #endregion
    }
}
