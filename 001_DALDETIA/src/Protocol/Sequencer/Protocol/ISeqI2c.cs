using System;
using System.Collections.Generic;
using DALDETIA.Protocol.Sequencer.Action;

namespace DALDETIA.Protocol.Sequencer.Protocol
{
    /// <summary>
    /// The example sends SAD 0x50, NAD 0, PCB 0x08 or 0x18, and then 7 data bytes after sub-address
    /// 0x00.
    /// </summary>
    public interface ISeqI2c
    {
        /// <summary>
        /// Transmit data stored in the I2C buffer to the device
        /// </summary>
        /// <param name="couplerName">Port name ["DOWNLOAD_INTERFACE" or custom coupler name]</param>
        /// <param name="sad">Bit[0:7] Address(es) of the device(s)</param>
        /// <param name="nad">Bit[0]==0 lower address of the EEPROM, Bit[0]==1 upper address of the EEPROM</param>
        /// <param name="pcb">(Protocol Control Byte) Direction R(1) or W(0) (bit 0) and the control type of the slave : Block frame (18) / Chained frame (40)</param>
        /// <param name="length">Length of the application data. Range is 1 (0x00) - 256 (0xFF).</param>
        /// <param name="apdu">Command to send</param>
        /// <example>
        /// e.g. Transmit the multiple I2C commands 0x00CAFEDECOFFEE (meaning EEPROM sub address '0x00', followed by the 7 bytes of data) to the device with the SAD '50':
        /// SAD (option 1): Address of the secure element
        /// NAD: Bit 0 '0', indicating an EEPROM
        /// PCB: R/W '0', block control type '0'
        /// LEN: 7 bytes of data
        /// DATA: Multiple I2C commands 0x00CAFEDECOFFEE (meaning EEPROM sub address '0x00', followed by the 7 bytes of data)
        /// (I2CBytes(1) ←“0x0050006008”CAFEDECOFFEE)
        /// SequenceId  = OpenSequence()
        /// AddToSequence(“I2C_SEQ_ON”)
        /// AddToSequence(“SEQ_AWAITS_’START_TRANSMIT_CHARACTER_I2C’=0000#0005!0000#0000!2”)
        /// AddToSequence(I2CBytes(1) ←“0x0050500818CAFEDECOFFEE”)
        /// AddToSequence(“SEQ_AWAITS_’END_TRANSMIT_CHARACTER_I2C’=0000#0002!0000#0000!2”)
        /// AddToSequence(“SND_TX_DELAY=500000 ”)
        /// AddToSequence(CloseSequence())
        /// ExecuteSequence(“SMAID”)
        /// </example>
        List<ESeqAction> GetListSeqCommand(string couplerName);
    }
}
