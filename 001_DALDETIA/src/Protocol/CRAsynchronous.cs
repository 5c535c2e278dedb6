using MPModel.Interfaces;
using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.SmartCard;

namespace DALDETIA.Protocol
{
  /// <summary>
  /// CRAsynchronous
  /// 
  /// Used to interact with to a smart card using ISO 7816 communication protocol
  /// </summary>
  public class CRAsynchronous : IRAsynchronous
  {
    private readonly CComAsynchronous m_comAsynchronous;
    private readonly CComConfig m_config;

    /// <summary>
    /// Constructor of CRAsynchronous
    /// </summary>
    public CRAsynchronous(ICoupler coupler)
    {
      m_comAsynchronous = GetComAsynchronous(coupler);
      m_config = GetComConfig(coupler);
    }

    private CComAsynchronous GetComAsynchronous(ICoupler coupler)
    {
      // Throws a NullReferenceException if the coupler does not implement ICouplerInternal.
      ICouplerInternal internalCoupler = coupler as ICouplerInternal;

      return new CComAsynchronous(internalCoupler.Communicator, coupler.CouplerNumber);
    }

    private CComConfig GetComConfig(ICoupler coupler)
    {
      // A new CComConfig is built for each CRAsynchronous, using the coupler's resource ID.
      ICouplerInternal internalCoupler = coupler as ICouplerInternal;

      return new CComConfig(internalCoupler.Communicator, coupler.CouplerNumber, coupler.ResourceID);
    }
    #region IRAsynchronous Members

    /// <summary>
    /// Allows you to control the logical state of one of the pins of the card using glue logic
    /// Note that this function does not work with I2C memory cards
    /// </summary>
    /// <param name="pin">Which pin should be controlled (RST/CLK/I/O)</param>
    /// <param name="pinState">The desired logical state of the pin (0/1)</param>
    public void PinWrite(EPin pin, EPinState pinState)
    {
      m_comAsynchronous.PinWrite(pin, pinState);
    }

    /// <summary>
    /// Reads the state of the pin on which there is no file opened
    /// </summary>
    /// <param name="pin">Which pin should be read (RST/CLK/I/O)</param>
    /// <returns>The logical state of the pin read (L0/L1)</returns>
    public EPinState PinRead(EPin pin)
    {
      return m_comAsynchronous.PinRead(pin);
    }

    /// <summary>
    /// Opens a channel of communication with the specific reader and sets the desired Vcc.
    /// This function depends on the type of reader. Please refer to Actcom specifications.
    /// </summary>
    /// <param name="vcc">
    /// - 0 : 2.85 V
    /// - 1 : 4.60 V
    /// - 2 : 0.00 V (powers down the smart card)
    /// - 3 : 5.30 V
    /// </param>
    public void InitVcc(int vcc)
    {
      // Code 2 powers the card down instead of selecting a supply voltage.
      m_config.SetVccVinVout(vcc);
    }

    /// <summary>
    /// Opens a channel of communication with the specific reader and sets the desired Vforce.
    /// This function depends on the type of reader. Please refer to Actcom specifications.
    /// </summary>
    /// <param name="vforce">
    /// - 0 : 3.30 V
    /// - 1 : 4.85 V
    /// - 2 : 1.80 V
    /// </param>
    public void InitVforce(int vforce)
    {
      m_config.SetVforceVinVout(vforce);
    }

    /// <summary>
    /// Opens a channel of communication with the specific reader and sets the desired Iforce.
    /// This function depends on the type of reader. Please refer to Actcom specifications.
    /// </summary>
    /// <param name="iforce">
    /// - 0 : 150 mA
    /// - 1 : 105 mA
    /// - 2 : 160 mA
    /// - 3 : 90 mA
    /// - 4 : 120 mA
    /// - 5 : 145 mA
    /// </param>
    public void InitIforce(int iforce)
    {
      m_config.SetIforceVinVout(iforce);
    }


    /// <summary>
    /// Sets the electrical limitation current of the card
    /// </summary>
    /// <param name="iccSelect">
    /// - 0 : 100mA No Step Up, Depends on the coupler
    /// - 1 : 80mA No Step Up
    /// </param>
    public void InitIccSelect(int iccSelect)
    {
      m_config.SetIccSelect(iccSelect);
    }

    /// <summary>
    /// Activates the mode asynchronous and desactivates the mode ISO
    /// </summary>
    public void ActivateModeAsynchronous(bool isModeAsynchronousActivate)
    {
      // The two modes exclude each other. false selects ISO mode rather than leaving the current
      // mode unchanged.
      if (isModeAsynchronousActivate)
      {
        m_comAsynchronous.ModeSelect(EMode.ASYNCHRONOUS);
      }
      else
      {
        m_comAsynchronous.ModeSelect(EMode.ISO);
      }
    }
    #endregion
  }
}
