using System.Collections.Generic;
using DALDETIA.Protocol.Sequencer.Action;

namespace DALDETIA.Protocol.Sequencer.Protocol
{
    /// <summary>
    /// The coupler names listed in values are the inputs this member documents.
    /// </summary>
    public interface ISeqIso
    {
        /// <summary>
        /// Get list of sequencer duplicate scenario commands
        /// </summary>
        /// <param name="couplerName">Coupler name</param>
        /// <values>“ISO_S1_D1”, “ISO_S1_D2”, “ISO_S2_D1”, “ISO_S2_D2”, “ISO_S3_D1”, “ISO_S3_D2”, “ISO_S3_D3”</values>
        /// <remarks>When developing a sequence a .NET SDK developer must go through the series of steps below:
        /// <para>SequenceId = OpenSequence()</para>
        /// <para>AddToSequence() for EACH required instruction or command in order </para>
        /// <para>CloseSequence()</para>
        /// <para>ExecuteSequence(SequenceId)</para> 
        /// </remarks>
        /// <example>
        /// An example of a dialog between the secure element and a smart card (ISO exchanges) using the sequencer.
        /// <code>
        /// //1we need to run the communication under sequencer. This instruction is used to enter into sequencer mode.
        /// SequenceId  = OpenSequence()
        /// </code>
        /// <code>
        /// // Now we have finished to define a sequence. We re-activate the communication under the ISO stack.
        /// AddToSequence(“ISO_CONTROL=STOP”)
        /// </code>
        /// <code>
        /// // Now we setup the secure element to only send a pulse on pad2 when there is a transmission on I/O.
        /// AddToSequence(“TTL_OUT_GENERATOR=PIN2, #FFFFFF#FFFFFF#FFFFFF, #FFFFFF#FFFFFF#000001“)
        /// </code>
        /// <code>
        /// // We set the level of pad C2 to low.
        /// AddToSequence(“SND_TX_TRANSMIT=C2,[LOW]”)
        /// </code>
        /// <code>
        /// // The secure element is ready and waits for a falling edge on I/O.
        /// AddToSequence(“SEQ_AWAITS_’C8_FALLING_EDGE’=#FFFFFF#FFFFFF#FFFFFF”)
        /// </code>
        /// <code>
        /// // There is a falling edge on I/O, set the level of pad C2 to high.
        /// AddToSequence(“SND_TX_TRANSMIT=C2,[HIGH]”)
        /// </code>
        /// <code>
        /// // the secure element sends the ATR: command 3B F0 B1 00 82 80 51 DB E0 52 44 43 03 11 F6 A3 00
        /// AddToSequence(“ATR_COMPOSITION=BA9FF4B10082FF0023026015345F4D494E454141523134F98809F7FF”)
        /// </code>
        /// <code>
        /// // The smart card will send the PCB.
        /// AddToSequence(“MSK_APDU_SKIP=TRUE”)
        /// AddToSequence(“SEQ_AWAITS_’START_RECEIVE_CHARACTER_ISO’-(T->B)=#FF#FF#FF”)
        /// AddToSequence(“SEQ_AWAITS_’END_RECEIVE_CHARACTER_ISO’-(T->B)=#FF#FF#FF”)
        /// AddToSequence(“MSK_APDU_SKIP=FALSE”)
        /// </code>
        /// <code>
        /// // For every byte received in the frame, we wait for the start of transmission and retransmit it immediatly.
        /// AddToSequence(“LOOP=08”)
        /// AddToSequence(“MULTI_SEQ_BEGINTAG=RELAY_ATR”)
        /// AddToSequence(“SEQ_AWAITS_’START_RECEIVE_CHARACTER_ISO’-(T->B)=#FFFFFF#FFFFFF#000001”)
        /// AddToSequence(“SND_TX_RX_ON_FLIGHT=Y”)
        /// AddToSequence(“RCV_RX_FRAME”)
        /// AddToSequence(“MULTI_SEQ_ENDTAG”)
        /// AddToSequence(“EXECUTE_LOOP_EXIT”)
        /// </code>
        /// <code>
        /// // Then we wait for the end of the transmission of the PPS.
        /// AddToSequence(“SEQ_AWAITS_’END_RECEIVE_CHARACTER_ISO’-( T->B)=#FFFFFF#FFFFFF#000001” )
        /// </code>
        /// <code>
        /// // The PPS PTS response from the reader has been correct . We must change the etu.
        /// AddToSequence(“SCP_PARAMETERS=F0,EDGE_ETU”)
        /// </code>
        /// <code>
        /// // And we reconstitute the PPS response to them smart card
        /// AddToSequence(“SND_TX_PCB=[0B]”)
        /// AddToSequence(“LOOP=08”)
        /// AddToSequence(“MULTI_SEQ_BEGINTAG=RELAY_PPS_ON_FLIGHT”)
        /// AddToSequence(“SEQ_AWAITS_’END_RECEIVE_CHARACTER_ISO’-(T->B) =#FFFFFF#FFFFFF#FFFFFF”)
        /// AddToSequence(“SCP_PARAMETERS=T1”)
        /// AddToSequence(“SND_TX_RX_ON_FLIGHT=Y”)
        /// AddToSequence(“RCV_RX_FRAME”)
        /// AddToSequence(“SCP_PARAMETERS=F0,EDGE_ETU”)
        /// AddToSequence(“MULTI_SEQ_ENDTAG”)
        /// AddToSequence(“EXECUTE_LOOP_EXIT”)
        /// AddToSequence(“SCP_PARAMETERS=F0,EDGE_ETU”)
        /// </code>
        /// <code>
        /// // The following instructions mean that we excess to the traces and take them but do not write them to log file OutputClk.mpl. We then wait for a rising edge on pad C1.
        /// AddToSequence(“SEQ_CAPTURE=#FFFFFF#FFFFFF#FFFFFF”)
        /// AddToSequence(“LOG_FILE=CA#000001#FFFFFF#FFFFFF#FFFFFF#FFFFFF#FFFFFF#FFFFFF”)
        /// AddToSequence(“SEQ_AWAITS_’C1_RISING_EDGE’=#FFFFFF#FFFFFF#FFFFFF”)
        /// AddToSequence(“SEQ_STOP_CAPTURE”)
        /// </code>
        /// <code>
        /// // output trace to file for T->B direction, filter all trace except the T->B.
        /// AddToSequence(“SEQ_CAPTURE=#FFFFFF#FFFFFF#FFFFFF”)
        /// AddToSequence(“LOG_FILE=CA#000001#FFFFFF#FFFFFF#FFFFFF#FFFFFF#FFFFFF#FFFFFF -(T->B)”)
        /// AddToSequence(“SND_TX_RX_ON_FLIGHT=Y”)
        /// AddToSequence(“RCV_RX_FRAME”)
        /// AddToSequence(“SEQ_STOP_CAPTURE”)
        /// </code>
        /// </example>
        List<ESeqAction> GetListSeqCommand(string couplerName);
    }
}
