/*
 * Sends ISO 15693 vicinity-card commands through the contactless base class. The constructor hands
 * the base a new CComVicinity, and each command method casts the base's m_comIsoCl back to that
 * type and sends the command. Most commands then wrap the returned string array in a typed
 * response object through Decode. Overloads that take byte arrays turn them into hex strings and
 * defer to the string form, and the short Inventory overloads fill in defaults for the full one.
 * Error code and last answer are read back from CComVicinity after a command.
 */
using MPModel.Conversions;
using MPModel.Interfaces;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.ContactLess.Vicinity;
using DALDETIA.SmartCard.P14443_3.TypeVicinity;

namespace DALDETIA.Protocol
{
  /// <summary>
  /// The casts to CComVicinity succeed as long as m_comIsoCl still holds the object created in the
  /// constructor below.
  /// </summary>
  public class CR15693 : CR14443_Common, IR15693
  {
    /// <summary>
    /// Constructor of CR15693
    /// </summary>
    /// <param name="comConfig">Object CComConfig</param>
    /// <param name="communicator">Object Communicator coupler</param>
	/// <param name="couplerNumber">Coupler number</param>
    internal CR15693(CComConfig comConfig, ISynchCommunicator communicator, byte couplerNumber)
      : base(new CComVicinity(communicator, couplerNumber), comConfig)
		{
    }

    #region IOProtocol90003 Members

    /// <summary>
    /// Hands coding mode, receive data rate and subcarrier straight to CComVicinity; no setting is
    /// kept in this class.
    /// </summary>
    public void VicinityConfigure(EClVccCodingMode codingMode, EClVccDataRateRx dataRateRx, EClVccSubCarrier subCarrier)
    {
      ((CComVicinity) m_comIsoCl).VicinityConfigure(codingMode, dataRateRx, subCarrier);
    }

    public string[] VicinityExchangeCmd(string dataTosend, int nbByteToSend)
    {
      // CComVicinity takes the byte count before the data, so the arguments are passed in the
      // reverse of this method's own parameter order.
      return ((CComVicinity) m_comIsoCl).VicinityExchangeCmd(nbByteToSend, dataTosend);
    }

    public void SetPauseWidthVicinity(int pauseWidthValue)
    {
      // The pause width goes to the shared CComConfig rather than to the vicinity object.
      m_comConfig.SetPauseWidthVicinity(pauseWidthValue);
    }

    #region P14443 Part 3 (Type Vicinity) commands

    public InventoryResponse Inventory(EVicinityNumberOfSlots slotMode)
    {
      // Plain inventory: AFI not sent, mask length 0 and no mask value.
      return Inventory(slotMode, false, 0x00, 0x00, null);
    }

    public InventoryResponse Inventory(EVicinityNumberOfSlots slotMode, byte afi)
    {
      // afiMustBeSent is true here, so the given AFI is sent even when it is 0x00; in the other
      // overloads 0x00 is only a placeholder.
      return Inventory(slotMode, true, afi, 0x00, null);
    }

    public InventoryResponse Inventory(EVicinityNumberOfSlots slotMode, byte maskLen, string maskValue)
    {
      // Mask-only inventory: the AFI flag is off, and mask length and value are passed through as
      // given.
      return Inventory(slotMode, false, 0x00, maskLen, maskValue);
    }

    public InventoryResponse Inventory(EVicinityNumberOfSlots slotMode, bool afiMustBeSent, byte afi, byte maskLen, string maskValue)
    {
      // The coupler's raw answer comes back as a string array, and Decode then fills the typed
      // response from it.
      string[] brutReturnCode = ((CComVicinity) m_comIsoCl).Inventory(slotMode, afiMustBeSent, afi, maskLen, maskValue);
      InventoryResponse inventoryResponse = new InventoryResponse();
      inventoryResponse.Decode(brutReturnCode);

      return inventoryResponse;
    }

    /// <summary>
    /// Unlike the other commands, no response object is built and the call returns nothing.
    /// </summary>
    public void StayQuiet()
    {
      ((CComVicinity) m_comIsoCl).StayQuiet();
    }

    public SelectResponse Select()
    {
      string[] brutReturnCode = ((CComVicinity) m_comIsoCl).Select();
      SelectResponse selectResponse = new SelectResponse();
      selectResponse.Decode(brutReturnCode);

      return selectResponse;
    }

    public ResetToReadyResponse ResetToReady(bool selectedMode = false, bool addressedMode = false, bool optionFlag = false)
    {
      // All three flags default to false and are passed to CComVicinity in the same order.
      string[] brutReturnCode = ((CComVicinity) m_comIsoCl).ResetToReady(selectedMode, addressedMode, optionFlag);
      ResetToReadyResponse resetToReadyResponse = new ResetToReadyResponse();
      resetToReadyResponse.Decode(brutReturnCode);

      return resetToReadyResponse;
    }

    public ReadSingleBlockResponse ReadSingleBlock(byte blockNumber, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false)
    {
      string[] brutReturnCode = ((CComVicinity) m_comIsoCl).ReadSingleBlock(selectedMode, addressedMode, optionFlag, blockNumber);
      // The response is built with the requested block number before Decode runs, unlike the
      // Select and ResetToReady responses, which take no arguments.
      ReadSingleBlockResponse resetToReadyResponse = new ReadSingleBlockResponse(blockNumber);
      resetToReadyResponse.Decode(brutReturnCode);

      return resetToReadyResponse;
    }

    /// <summary>
    /// Declared to return ReadSingleBlockResponse, yet it builds an
    /// ExtendedReadSingleBlockResponse, which must therefore be assignable to that type; callers
    /// need a cast to reach any extended-only members.
    /// </summary>
    public ReadSingleBlockResponse ExtendedReadSingleBlock(ushort blockNumber, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false)
    {
      string[] brutReturnCode = ((CComVicinity) m_comIsoCl).ExtendedReadSingleBlock(selectedMode, addressedMode, optionFlag, blockNumber);
      ExtendedReadSingleBlockResponse resetToReadyResponse = new ExtendedReadSingleBlockResponse(blockNumber);
      resetToReadyResponse.Decode(brutReturnCode);

      return resetToReadyResponse;
    }

    public ReadMultipleBlockResponse ReadMultipleBlock(byte blockNumber, byte nbAdditionalBlocks, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false)
    {
      string[] brutReturnCode = ((CComVicinity) m_comIsoCl).ReadMultipleBlock(selectedMode, addressedMode, optionFlag, blockNumber, nbAdditionalBlocks);
      // The response is told how many blocks to expect: the first plus the additional ones. For
      // nbAdditionalBlocks 2 that is 3 blocks, and a count of 255 gives 256.
      ReadMultipleBlockResponse resetToReadyResponse = new ReadMultipleBlockResponse(blockNumber, 1 + nbAdditionalBlocks);
      resetToReadyResponse.Decode(brutReturnCode);

      return resetToReadyResponse;
    }

    public ExtendedReadMultipleBlockResponse ExtendedReadMultipleBlock(ushort blockNumber, ushort nbAdditionalBlocks, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false)
    {
      // The sum below is computed as int, so nbAdditionalBlocks of 65535 yields 65536 rather than
      // wrapping to 0.
      string[] brutReturnCode = ((CComVicinity) m_comIsoCl).ExtendedReadMultipleBlock(selectedMode, addressedMode, optionFlag, blockNumber, nbAdditionalBlocks);
      // Like ReadMultipleBlock, this passes 1 + the additional-block count.
      ExtendedReadMultipleBlockResponse resetToReadyResponse = new ExtendedReadMultipleBlockResponse(blockNumber, 1 + nbAdditionalBlocks);
      resetToReadyResponse.Decode(brutReturnCode);

      return resetToReadyResponse;
    }

    public WriteSingleBlockResponse WriteSingleBlock(byte blockNumber, byte[] data, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false)
    {
      string dataValue;
      if ((data == null) || (data.Length == 0))
      {
        // Null and empty arrays both become an empty string, so the string overload never receives
        // null from this path.
        dataValue = "";
      }
      else
      {
        dataValue = CHexTools.ConvertBytesToHexString(data);
      }
      return WriteSingleBlock(blockNumber, dataValue, selectedMode, addressedMode, optionFlag);
    }

    public WriteSingleBlockResponse WriteSingleBlock(byte blockNumber, string data, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false)
    {
      // The string data is passed on as given; no hex or length check is made here.
      string[] brutReturnCode = ((CComVicinity) m_comIsoCl).WriteSingleBlock(selectedMode, addressedMode, optionFlag, blockNumber, data);
      WriteSingleBlockResponse writeSingleBlockResponse = new WriteSingleBlockResponse();
      writeSingleBlockResponse.Decode(brutReturnCode);

      return writeSingleBlockResponse;
    }

    public ExtendedWriteSingleBlockResponse ExtendedWriteSingleBlock(ushort blockNumber, byte[] data, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false)
    {
      string dataValue;
      if ((data == null) || (data.Length == 0))
      {
        dataValue = "";
      }
      else
      {
        dataValue = CHexTools.ConvertBytesToHexString(data);
      }
      return ExtendedWriteSingleBlock(blockNumber, dataValue, selectedMode, addressedMode, optionFlag);
    }

    public ExtendedWriteSingleBlockResponse ExtendedWriteSingleBlock(ushort blockNumber, string data, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false)
    {
      // blockNumber is a ushort here, allowing block numbers above 255, unlike the byte-based
      // WriteSingleBlock.
      string[] brutReturnCode = ((CComVicinity) m_comIsoCl).ExtendedWriteSingleBlock(selectedMode, addressedMode, optionFlag, blockNumber, data);
      ExtendedWriteSingleBlockResponse writeSingleBlockResponse = new ExtendedWriteSingleBlockResponse();
      writeSingleBlockResponse.Decode(brutReturnCode);

      return writeSingleBlockResponse;
    }

    public LockSingleBlockResponse LockSingleBlock(byte blockNumber, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false)
    {
      // As with the write responses, the lock response is built without the block number.
      string[] brutReturnCode = ((CComVicinity) m_comIsoCl).LockSingleBlock(selectedMode, addressedMode, optionFlag, blockNumber);
      LockSingleBlockResponse writeSingleBlockResponse = new LockSingleBlockResponse();
      writeSingleBlockResponse.Decode(brutReturnCode);

      return writeSingleBlockResponse;
    }

    public ExtendedLockSingleBlockResponse ExtendedLockSingleBlock(ushort blockNumber, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false)
    {
      string[] brutReturnCode = ((CComVicinity) m_comIsoCl).ExtendedLockSingleBlock(selectedMode, addressedMode, optionFlag, blockNumber);
      ExtendedLockSingleBlockResponse writeSingleBlockResponse = new ExtendedLockSingleBlockResponse();
      writeSingleBlockResponse.Decode(brutReturnCode);


      return writeSingleBlockResponse;
    }

    public GenericResponse GenericCommand(ushort timeoutMs, byte cmd, byte[] data, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false, uint option = 0x00)
    {
      string dataValue;
      if ((data == null) || (data.Length == 0))
      {
        dataValue = "";
      }
      else
      {
        dataValue = CHexTools.ConvertBytesToHexString(data);
      }
      // Converts the data as WriteSingleBlock does, then defers with every other argument
      // unchanged.
      return GenericCommand(timeoutMs, cmd, dataValue, selectedMode, addressedMode, optionFlag, option);
    }

    public GenericResponse GenericCommand(ushort timeoutMs, byte cmd, string data, bool selectedMode = false, bool addressedMode = false, bool optionFlag = false, uint option = 0x00)
    {
      // CComVicinity takes the timeout first, then the three flags, then command code, data and
      // option; option defaults to 0.
      string[] brutReturnCode = ((CComVicinity) m_comIsoCl).GenericCommand(timeoutMs, selectedMode, addressedMode, optionFlag, cmd, data, option);
      GenericResponse writeSingleBlockResponse = new GenericResponse();
      writeSingleBlockResponse.Decode(brutReturnCode);

      return writeSingleBlockResponse;
    }

    #endregion

    public byte GetLastErrorCode()
    {
      // The error code is stored in CComVicinity, not in this class, and is read back on each
      // call.
      return ((CComVicinity) m_comIsoCl).GetLastErrorCode();
    }

    public string GetLastAnswer()
    {
      // Like GetLastErrorCode, the answer is read back from CComVicinity on each call.
      return ((CComVicinity)m_comIsoCl).GetLastAnswer();
    }

    #endregion
  }
}
