using System;
using MPModel.Interfaces;
using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.SmartCard;

namespace DALDETIA.Protocol
{
  /// <summary>
  /// ISO 14443 Type A layer. The casts depend on the base holding the CComIso14443_TypeA passed in
  /// the constructor.
  /// </summary>
  public class CR14443_TypeA : CR14443_Common, IR14443_TypeA
  {
    /// <summary>
    /// Constructor of CR14443_TypeA
    /// </summary>
    /// <param name="comConfig">Object CComConfig</param>
    /// <param name="communicator">Object Communicator coupler</param>
	  /// <param name="couplerNumber">Coupler number</param>
    internal CR14443_TypeA(CComConfig comConfig, ISynchCommunicator communicator, byte couplerNumber)
      : base(new CComIso14443_TypeA(communicator, couplerNumber), comConfig)
    {
    }

    #region IR14443TypeA Members

    /// <summary>
    /// request the answer to reset procedure from the selected contactless card type
    /// </summary>
    /// <returns>answer to reset string</returns>
    public virtual string RequestA()
    {
      return ((CComIso14443_TypeA) m_comIsoCl).ReqA();
    }

    public void SelectCardType()
    {
      // Failures are written to the console and then rethrown, so callers are told that
      // selection failed.
      try
      {
        m_comIsoCl.SelectCardType(EClCardType.TYPE_A);
      }
      catch (Exception e)
      {
        Console.WriteLine(e.Message);
        throw;
      }
    }

    public string[] AntiCollision()
    {
      return ((CComIso14443_TypeA) m_comIsoCl).AntiCollisionA();
    }

    public void SelectDataRate(EClDataRateTx PCDToPICCDataRate, EClDataRateRx PICCToPCDDataRate)
    {
      // The data rates are set through the shared configuration object, so they affect that
      // configuration, not just this protocol object.
      m_comConfig.SetDataRate(PCDToPICCDataRate, PICCToPCDDataRate);
    }

    public void HaltA()
    {
      ((CComIso14443_TypeA) m_comIsoCl).HaltA();
    }

    public string WakeUpA()
    {
      return ((CComIso14443_TypeA) m_comIsoCl).WakeUpA();
    }

    public string[] SendRATS()
    {
      return ((CComIso14443_TypeA) m_comIsoCl).SendRATS();
    }

    /// <summary>
    /// Sends a Free RATS command.
    /// This command is mainly used to test a frame does not match with ISO
    /// </summary>
    /// <param name="nbBytesExpected">Expected length of answser, as written in SG Library documentation</param>
    /// <param name="frame">Frame to send</param>
    /// <returns>Frame response, divided in its various parts</returns>
    public CFrame SendFreeRATS(int nbBytesExpected, string frame)
    {
      // Returns the frame split into parts. The caller must pass the expected answer length,
      // because the layer does not check the frame against ISO.
      return ((CComIso14443_TypeA) m_comIsoCl).SendFreeRATS(nbBytesExpected, frame);
    }

    public void SendPps(int CID, int DriPparameter, int DsiParameter)
    {
      ((CComIso14443_TypeA) m_comIsoCl).SendPps(CID, DriPparameter, DsiParameter);
    }

    /// <summary>
    /// Forwarded directly to the contactless layer, so the value stays in effect for later commands
    /// that use that layer.
    /// </summary>
    public int CreateParityError
    {
      set
      {
        m_comIsoCl.CreateParityError = value;
      }
      get
      {
        return m_comIsoCl.CreateParityError;
      }
    }

    public int ProtocolErrorManagement
    {
      set
      {
        m_comIsoCl.ProtocolErrorManagement = value;
      }
      get
      {
        return m_comIsoCl.ProtocolErrorManagement;
      }
    }

    #endregion

    #region Nested Types

    private enum ETimeUnit
    {
      SECONDS = 1,
      MILLISECONDS = 2
    }

    #endregion
  }
}
