/*
 * Keeps the CR14443_Mifare name usable: it adds no members and passes its constructor arguments
 * unchanged to CRMifare, which supplies all behaviour.
 */
using System;
using MPModel.Conversions;
using MPModel.Interfaces;
using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol.RMifare;

namespace DALDETIA.Protocol
{
  [Obsolete("Use DALDETIA.Protocol.RMifare.CRMifare instead")]
  public class CR14443_Mifare : CRMifare, IR14443_Mifare
  {
    public CR14443_Mifare(CComConfig comConfig, ISynchCommunicator communicator, byte couplerNumber)
      : base(comConfig, communicator, couplerNumber)
    {
    }
  }
}
