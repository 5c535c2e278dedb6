/*
 * Drives Mifare contactless cards through the common contactless base. The constructor hands the
 * base a new CComMifare, and almost every member casts m_comIsoCl back to that type and forwards
 * its arguments unchanged. MifareCompleteAnticollision has its own logic: it chains anticollision
 * and select across up to three cascade levels and assembles the full serial number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using MPModel.Conversions;
using MPModel.Interfaces;
using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol.RMifare;

namespace DALDETIA.Protocol.RMifare
{
  public class CRMifare : CR14443_Common, IRMifare
  {
    #region Nested Types

    private enum ETimeUnit
    {
      SECONDS = 1,
      MILLISECONDS = 2
    }

    #endregion

    /// <summary>
    /// Constructor of CRMifare
    /// </summary>
    /// <param name="comConfig">Object CComConfig</param>
    /// <param name="communicator">Object Communicator coupler</param>
	/// <param name="couplerNumber">Coupler number</param>
    internal CRMifare(CComConfig comConfig, ISynchCommunicator communicator, byte couplerNumber)
      : base(new CComMifare(communicator, couplerNumber), comConfig)
    {
    }

    #region IRMifare Members

    /// <summary>
    /// Uses the base object without a cast. Any exception from it propagates unchanged.
    /// </summary>
    public void SelectCardType()
    {
      m_comIsoCl.SelectCardType(EClCardType.MIFARE);
    }

    /// <summary>
    /// bc is passed through as given; MifareCompleteAnticollision calls all three levels with 0.
    /// </summary>
    public string[] AntiCollision(int bc)
    {
      return ((CComMifare) m_comIsoCl).AntiCollision(bc);
    }

    public string[] AntiCollisionCl2(int bc)
    {
      return ((CComMifare) m_comIsoCl).AntiCollisionCl2(bc);
    }

    public string[] AntiCollisionCl3(int bc)
    {
      return ((CComMifare) m_comIsoCl).AntiCollisionCl3(bc);
    }

    public string[] MifareRequest(string mode)
    {
      return ((CComMifare) m_comIsoCl).MifareRequest(mode);
    }

    public string[] MifareSelect(string serialNumber)
    {
      return ((CComMifare) m_comIsoCl).MifareSelect(serialNumber);
    }

    public string[] MifareSelectCl2(string serialNumber)
    {
      return ((CComMifare) m_comIsoCl).MifareSelectCl2(serialNumber);
    }

    public string[] MifareSelectCl3(string serialNumber)
    {
      return ((CComMifare) m_comIsoCl).MifareSelectCl3(serialNumber);
    }

    /// <summary>
    /// Returns three strings: the serial number's byte count in decimal, the serial number as hex,
    /// and the SAK from the last select. Any failed check throws, discarding the parts gathered so
    /// far.
    /// </summary>
    public string[] MifareCompleteAnticollision()
    {
      bool cascadeRequired = false;
      string response;
      List<byte> serialNumber = new List<byte>();
      // Initial value of Cascade Level is ID1
      int cascadelevel = 1;

      do
      {
        // Cleared at the start of each level so that only a part ending in 88 leads to the next
        // level.
        cascadeRequired = false;

        // Anti Collision at current Cascade level
        string[] anticollisionResponse = cascadelevel switch
        {
          1 => AntiCollision(0),
          2 => AntiCollisionCl2(0),
          _ => AntiCollisionCl3(0)
        };

        // Index 0 is the status and index 1 the serial-number part, so fewer than two entries
        // cannot be used.
        if (anticollisionResponse.Length < 2)
        {
          throw new Exception("Mifare error at Anticollision Cascade level " + cascadelevel + ": invalid size of return value");
        }

        // The status must parse as an integer and be non-zero; text that does not parse throws
        // just like 0.
        int anticollisionStatus;
        // Get Anticollision error status => continue if success
        if ((!int.TryParse(anticollisionResponse [0], out anticollisionStatus)) || (anticollisionStatus == 0))
        {
          throw new Exception("Mifare error at Anticollision Cascade level " + cascadelevel + ": return value is FALSE");
        }

        // Get Serial Number Value
        List<byte> serialNumberPart = new List<byte>();
        int nb2Copy = anticollisionResponse [1].Length;
        // Example: a level-1 part of 8 hex characters ending in 88 keeps its first 6 (3 bytes) and
        // asks for level 2; a level-2 part of 8 characters without 88 keeps all 8 (4 bytes) and
        // ends the loop, giving a count of 7.
        if (anticollisionResponse [1].EndsWith("88"))
        {
          nb2Copy -= 2;
          cascadeRequired = true;
        }

        serialNumberPart.AddRange(CHexTools.ConvertHexStringToBytes(anticollisionResponse [1].Substring(0, nb2Copy), true));

        // The select is sent the untrimmed part, including a trailing 88, while only the trimmed
        // part enters the serial number.
        string[] selectResponse = cascadelevel switch
        {
          1 => MifareSelect(anticollisionResponse [1]),
          2 => MifareSelectCl2(anticollisionResponse [1]),
          _ => MifareSelectCl3(anticollisionResponse [1])
        };

        if (selectResponse.Length < 2)
        {
          throw new Exception("Mifare error at Select Cascade level " + cascadelevel + ": invalid size of return value");
        }

        // Unlike the anticollision status, this one is compared as text: only exactly "0" throws,
        // so any other string passes.
        if (selectResponse [0].Equals("0"))
        {
          throw new Exception("Mifare error at Select Cascade level " + cascadelevel + ": return value is FALSE");
        }

        // Retrieve Sak value
        response = selectResponse [1];

        // Copy serial number value in output variable
        serialNumber.AddRange(serialNumberPart);

        // Level 3 ends the loop even if its part ends in 88, so at most three parts are gathered.
        if (cascadelevel == 3)
        {
          break;
        }

        cascadelevel++;
      } while (cascadeRequired);

      // The count is formatted with the invariant culture, so it is plain digits whatever the
      // thread culture.
      return new []
      {
        serialNumber.Count.ToString(CultureInfo.InvariantCulture),
        CHexTools.ConvertBytesToHexString(serialNumber.ToArray()),
        response
      };

    }

    /// <summary>
    /// The remaining Mifare commands forward their arguments unchanged to the matching CComMifare
    /// method and return its result, if any.
    /// </summary>
    public string MifareAuthenticationSequence(string mode, string key, string address)
    {
      return ((CComMifare) m_comIsoCl).MifareAuthenticationSequence(mode, key, address);
    }

    public void MifareULAuthenticationSequence(string key1, string key2)
    {
      ((CComMifare) m_comIsoCl).MifareULAuthenticationSequence(key1, key2);
    }

    public string[] MifareReadBlock(string blockNumber)
		{
      return ((CComMifare) m_comIsoCl).MifareReadBlock(blockNumber);
    }

    public string MifareULReadPage(string pageNumber)
    {
      return ((CComMifare) m_comIsoCl).MifareULReadPage(pageNumber);
    }

    public string MifareWriteBlock(string blockNumber, string data)
    {
      return ((CComMifare) m_comIsoCl).MifareWriteBlock(blockNumber, data);
    }

    public void MifareULWritePage(string pageNumber, string data)
    {
      ((CComMifare) m_comIsoCl).MifareULWritePage(pageNumber, data);
    }

    public string MifareLoadKey(string mode, string blockNumber, string key)
    {
      return ((CComMifare) m_comIsoCl).MifareLoadKey(mode, blockNumber, key);
    }

    public void MifareULWriteKey(string key1, string key2)
    {
      ((CComMifare) m_comIsoCl).MifareULWriteKey(key1, key2);
    }

    public string MifareGetLastErrorCode()
    {
      return ((CComMifare) m_comIsoCl).MifareGetLastErrorCode();
    }

    #endregion

    /// <summary>
    /// Both accessors go straight to CComMifare; the value is not stored in this class.
    /// </summary>
    public CClMifareTimeout MifareTimeout
    {
      set
      {
        ((CComMifare) m_comIsoCl).MifareTimeout = value;
      }
      get
      {
        return ((CComMifare) m_comIsoCl).MifareTimeout;
      }
    }
  }
}
