/*
 * Lists the events a sequencer step can wait for. These are rising and falling edges on contact
 * pads C1 to C8, on the MDR and trigger inputs, on three TTL inputs and on S2, plus start and end
 * markers of ISO, SWP, USB and I²C character traffic. Each member carries a readable label for
 * display. Member names match the tokens written inside SEQ_AWAITS_'...' lines in this library's
 * sequence examples, such as SEQ_AWAITS_'C8_FALLING_EDGE'.
 */
using System.ComponentModel;
using MPModel.Tools.Enums;
using DALDETIA.Protocol.Sequencer.Contactless;

namespace DALDETIA.Protocol.Sequencer.Action
{
    /// <summary>
    /// The TypeConverter attribute sends string conversion of these values through
    /// EnumTypeConverter, which sits next to the EnumDisplayName labels below.
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EWaitEvent
    {
        /// <summary>
        /// Edge events come in consecutive pairs: the odd value is the rising edge and the next
        /// even value is the falling edge of the same signal. For example, C1 is 1/2 and C2 is 3/4.
        /// </summary>
        [EnumDisplayName("C1 Rising Edge")]
        C1_RISING_EDGE             = 1,
        [EnumDisplayName("C1 Falling Edge")]
        C1_FALLING_EDGE            = 2,
        [EnumDisplayName("C2 Rising Edge")]
        C2_RISING_EDGE             = 3,
        [EnumDisplayName("C2 Falling Edge")]
        C2_FALLING_EDGE            = 4,
        [EnumDisplayName("C3 Rising Edge")]
        C3_RISING_EDGE             = 5,
        [EnumDisplayName("C3 Falling Edge")]
        C3_FALLING_EDGE            = 6,
        [EnumDisplayName("C4 Rising Edge")]
        C4_RISING_EDGE             = 7,
        [EnumDisplayName("C4 Falling Edge")]
        C4_FALLING_EDGE            = 8,
        /// <summary>
        /// There is no C5 member, so C6 takes 9 and 10, straight after C4's pair at 7 and 8.
        /// </summary>
        [EnumDisplayName("C6 Rising Edge")]
        C6_RISING_EDGE             = 9,
        [EnumDisplayName("C6 Falling Edge")]
        C6_FALLING_EDGE            = 10,
        [EnumDisplayName("C7 Rising Edge")]
        C7_RISING_EDGE             = 11,
        [EnumDisplayName("C7 Falling Edge")]
        C7_FALLING_EDGE            = 12,
        [EnumDisplayName("C8 Rising Edge")]
        C8_RISING_EDGE             = 13,
        [EnumDisplayName("C8 Falling Edge")]
        C8_FALLING_EDGE            = 14,
        /// <summary>
        /// ISO character events run from 15 to 18: transmit start and end, then receive start and
        /// end. The ISO example waits on the receive pair with a direction suffix such as
        /// -(T-&gt;B).
        /// </summary>
        [EnumDisplayName("Start transmission of ISO character")]
        START_TRANSMIT_CHARACTER_ISO = 15,
        [EnumDisplayName("End transmission of ISO character")]
        END_TRANSMIT_CHARACTER_ISO = 16,
        [EnumDisplayName("Start reception of ISO character")]
        START_RECEIVE_CHARACTER_ISO = 17,
        [EnumDisplayName("End reception of ISO character")]
        END_RECEIVE_CHARACTER_ISO = 18,
        /// <summary>
        /// The odd-rising, even-falling pairing resumes here and runs to 30, covering MDR, trigger,
        /// the three TTL inputs and S2.
        /// </summary>
        [EnumDisplayName("MDR IN Rising Edge")]
        MDR_IN_RISING_EDGE         = 19,
        [EnumDisplayName("MDR IN Falling Edge")]
        MDR_IN_FALLING_EDGE        = 20,
        [EnumDisplayName("Trigger IN Rising Edge")]
        TRIG_IN_RISING_EDGE        = 21,
        [EnumDisplayName("Trigger IN Falling Edge")]
        TRIG_IN_FALLING_EDGE       = 22,
        [EnumDisplayName("TTL IN 1 Rising Edge")]
        TTL_IN_1_RISING_EDGE       = 23,
        [EnumDisplayName("TTL IN 1 Falling Edge")]
        TTL_IN_1_FALLING_EDGE      = 24,
        [EnumDisplayName("TTL IN 2 Rising Edge")]
        TTL_IN_2_RISING_EDGE       = 25,
        [EnumDisplayName("TTL IN 2 Falling Edge")]
        TTL_IN_2_FALLING_EDGE      = 26,
        [EnumDisplayName("TTL IN 3 Rising Edge")]
        TTL_IN_3_RISING_EDGE       = 27,
        [EnumDisplayName("TTL IN 3 Falling Edge")]
        TTL_IN_3_FALLING_EDGE      = 28,
        [EnumDisplayName("S2 Rising Edge")]
        S2_RISING_EDGE             = 29,
        [EnumDisplayName("S2 Falling Edge")]
        S2_FALLING_EDGE            = 30,
        /// <summary>
        /// From 31 on, members are protocol framing events rather than edge pairs, so the odd/even
        /// rule no longer applies.
        /// </summary>
        [EnumDisplayName("Start transmission of SWP character")]
        START_TRANSMIT_CHARACTER_SWP = 31,
        [EnumDisplayName("End transmission of SWP character")]
        END_RECEIVE_CHARACTER_SWP = 32,
        [EnumDisplayName("Exchange of USB character")]
        EXCHANGE_CHARACTER_USB = 33,
        [EnumDisplayName("SYNC USB")]
        SYNC_USB  = 34,
        [EnumDisplayName("EOP USB")]
        EOP_USB = 35,
        [EnumDisplayName("Reception of SOF SWP")]
        RECEIVE_SOF_SWP = 36,
        [EnumDisplayName("Transmission of SOF SWP")]
        TRANSMIT_SOF_SWP = 37,
        [EnumDisplayName("Reception of EOF SWP")]
        RECEIVE_EOF_SWP = 38,
        [EnumDisplayName("Transmission of EOF SWP")]
        TRANSMIT_EOF_SWP = 39,
        [EnumDisplayName("Start I²C")]
        START_I2C = 40,
        [EnumDisplayName("Stop I²C")]
        STOP_I2C = 41,
        [EnumDisplayName("End tranmsission of I²C character")]
        END_TRANSMIT_CHARACTER_I2C = 42,
        /// <summary>
        /// Values run without gaps from 1 to 43 and no member is 0, so default(EWaitEvent) is not a
        /// named event.
        /// </summary>
        [EnumDisplayName("End reception of I²C character")]
        END_RECEIVE_CHARACTER_I2C = 43
    }
}
