/*
 * Configures a contactless sequence error injection and turns three settings into one command: "32
 * <byteNumber> <sequenceNumber> <errorCode>". The error kind comes from the nested enum, and its
 * numeric value, not its name, goes into the command. Each setter stores its value without checks
 * and calls OnPropertyChanged only when the value changes. The public constants give callers the
 * ranges for sequence and byte numbers.
 */
#region NameSpaces

using MPModel.Tools.Enums;
using DALDETIA.Coupler;
using DALDETIA.Coupler.CouplerType;

#endregion

namespace DALDETIA.Protocol.Simulator.Contactless.Action
{
    // ReSharper disable once InconsistentNaming
    [CSimAction(ESimCategory.SequenceErrorCl, ESimAction.SequenceErrorCl)]
    public class CClSequenceError : CSimActionBase, ISimulatorAction
    {
        #region Datas

        /// <summary>
        /// The explicit values 1, 2 and 7 are the codes written into the command, so renumbering a
        /// member changes what is sent; EnumDisplayName supplies the text shown for each.
        /// </summary>
        public enum ESequenceError
        {
            [EnumDisplayName("Sequence error C")]
            SEQUENCE_ERROR_C = 1,

            [EnumDisplayName("Sequence error D")]
            SEQUENCE_ERROR_D = 2,

            [EnumDisplayName("Sequence error E")]
            SEQUENCE_ERROR_E = 7
        }

        #endregion

        #region Constants

        public const int DEFAULT_SEQUENCE_NUMBER_MAXI = 9;
        public const int DEFAULT_SEQUENCE_NUMBER_MINI = 1;
        public const int DEFAULT_SEQUENCE_NUMBER_STEP = 1;

        /// <summary>
        /// Equal to int.MaxValue, so the byte number range is bounded only by the int type.
        /// </summary>
        public const int DEFAULT_BYTE_NUMBER_MAXI = 2147483647;
        public const int DEFAULT_BYTE_NUMBER_MINI = 0;
        public const int DEFAULT_BYTE_NUMBER_STEP = 1;

        #endregion

        #region Fields

        /// <summary>
        /// Starts at 0 like any int field, so with the other defaults a new instance sends "32 0 1
        /// 1".
        /// </summary>
        private int m_byteNumber;
        private int m_sequenceNumber = 1;
        private ESequenceError m_SequencerError = ESequenceError.SEQUENCE_ERROR_C;

        #endregion

        #region Builders

        public CClSequenceError()
        {
        }

        public CClSequenceError(ICoupler coupler)
        {
            if (coupler == null)
            {
                throw new System.ArgumentNullException("coupler");
            }
        }

        #endregion

        #region Properties

        public int ByteNumber
        {
            get { return m_byteNumber; }
            set
            {
                if (m_byteNumber != value)
                {
                    m_byteNumber = value;
                    OnPropertyChanged();
                }
            }
        }

        public int SequenceNumber
        {
            get { return m_sequenceNumber; }
            set
            {
                if (m_sequenceNumber != value)
                {
                    m_sequenceNumber = value;
                    OnPropertyChanged();
                }
            }
        }

        public ESequenceError SequencerError
        {
            get { return m_SequencerError; }
            set
            {
                if (m_SequencerError != value)
                {
                    m_SequencerError = value;
                    OnPropertyChanged();
                }
            }
        }

        #endregion

        #region ISimulatorAction
        string ISimulatorAction.Command
        {
            get
            {
                // Example: ByteNumber 5, SequenceNumber 3 and SEQUENCE_ERROR_E give "32 5 3 7".
                return "32 " + m_byteNumber + " " + m_sequenceNumber + " "
                       + (int) m_SequencerError;
            }
        }

        #endregion
    }
}
