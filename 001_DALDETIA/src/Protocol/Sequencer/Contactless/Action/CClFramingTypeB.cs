/*
 * Adjusts one element of Type B framing. CommandType picks the element (SOF low or high, start
 * bit, bits 0 to 7, stop bit, EGT or EOF) and ParameterValue gives its value. Unlike the other
 * steps, Command has no constant prefix, and the element's enum number leads the line. The range 0
 * to 10000 with step 1 is published but not applied to ParameterValue.
 */
using System;
using System.Xml.Serialization;
using MPModel.Tools.Enums;
using DALDETIA.Annotations;
using DALDETIA.Coupler;

namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    [CSeqAction(ESeqCategory.FramingBCl, ESeqAction.FramingBCl)]
    public class CClFramingTypeB : CSeqActionBase, ISequenceAction
    {
        /// <summary>
        /// The numbers run from 2 to 15 but not in declaration order: EGT is 4, EOF is 5 and bit 7
        /// is 14. Command sends these numbers, so renumbering any member changes what is sent.
        /// </summary>
        public enum EType
        {
            [EnumDisplayName("SOF Low")]
            SOF_Low = 2,
            [EnumDisplayName("SOF High")]
            SOF_High = 3,
            [EnumDisplayName("Start bit")]
            Start = 6,
            [EnumDisplayName("bit 0")]
            b0 = 7,
            [EnumDisplayName("bit 1")]
            b1 = 8,
            [EnumDisplayName("bit 2")]
            b2 = 9,
            [EnumDisplayName("bit 3")]
            b3 = 10,
            [EnumDisplayName("bit 4")]
            b4 = 11,
            [EnumDisplayName("bit 5")]
            b5 = 12,
            [EnumDisplayName("bit 6")]
            b6 = 13,
            [EnumDisplayName("bit 7")]   
            b7 = 14,
            [EnumDisplayName("Stop bit")]
            Stop = 15,
            [EnumDisplayName("EGT")]
            EGT = 4,
            [EnumDisplayName("EOF")]
            EOF = 5
        }

        private const int DefaultMaxi = 10000;
        private const int DefaultMini = 0;
        private const int DefaultStep = 1;

        private readonly int _maxi;
        private readonly int _mini;
        private readonly int _step;

        /// <summary>
        /// The defaults pair bit 0 with 128, giving "7 128".
        /// </summary>
        private int _parameterValue = 128;
        private EType _commandType = EType.b0;

        public CClFramingTypeB()
        {
            _maxi = DefaultMaxi;
            _mini = DefaultMini;
            _step = DefaultStep;
        }

        public CClFramingTypeB(ICoupler coupler)
        {
            // Repeats the parameterless constructor's range setup rather than chaining to it.
            if (coupler == null) throw new ArgumentNullException("coupler");
            _maxi = DefaultMaxi;
            _mini = DefaultMini;
            _step = DefaultStep;
        }

        [XmlIgnore]
        public int Mini
        {
            get { return _mini; }
        }

        [XmlIgnore]
        public int Maxi
        {
            get { return _maxi; }
        }

        public int Step
        {
            get { return _step; }
        }

        public int ParameterValue
        {
            get { return _parameterValue; }

            set
            {
                if (_parameterValue != value)
                {
                    _parameterValue = value;
                    OnPropertyChanged();
                }
            }
        }

        public EType CommandType
        {
            get { return _commandType; }
            set
            {
                if (_commandType != value)
                {
                    _commandType = value;
                    OnPropertyChanged();
                }
            }
        }

        string ISequenceAction.Command
        {
            // Example: CommandType Stop with a ParameterValue of 50 gives "15 50".
            get { return (int)_commandType + " " + _parameterValue; }
        }
    }

}
