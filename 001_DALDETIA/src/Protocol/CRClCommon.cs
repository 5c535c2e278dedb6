using DALDETIA.Coupler;
using DALDETIA.CyriRia;

namespace DALDETIA.Protocol
{
  /// <summary>
  /// CRClCommon
  /// 
  /// Used to manage commands in ContactLess protocols
  /// </summary>
  public class CRClCommon : IRClCommon
  {
    /// <summary>
    /// Each CRClCommon builds its own communication objects from the coupler's communicator and
    /// number. They are not shared with other protocol objects.
    /// </summary>
    private readonly CComClCommon _mComClCommon;
    private readonly CComConfig _mConfig;

    /// <summary>
    /// Constructor of CRClCommon
    /// </summary>
    /// <param name="coupler"></param>
    public CRClCommon(ICoupler coupler)
    {
      _mComClCommon = GetComClCommon(coupler);
      _mConfig = GetComConfig(coupler);
    }

    private CComClCommon GetComClCommon(ICoupler coupler)
    {
      // Throws a NullReferenceException if the coupler does not implement ICouplerInternal.
      ICouplerInternal internalCoupler = coupler as ICouplerInternal;

      return new CComClCommon(internalCoupler.Communicator, coupler.CouplerNumber);
    }

    private  CComConfig GetComConfig(ICoupler coupler)
    {
      ICouplerInternal internalCoupler = coupler as ICouplerInternal;
      
      return new CComConfig(internalCoupler.Communicator, coupler.CouplerNumber, coupler.ResourceID);
    }

    #region IRClCommon Members

    /// <summary>
    /// Set the Field Level
    /// </summary>
    /// <param name="FieldLevel">Value</param>
    public void SetFieldLevel(int FieldLevel)
    {
      // This goes through the contactless common layer, while power on and off go through the
      // configuration layer.
      _mComClCommon.SetFieldStrength(FieldLevel);
    }

    /// <summary>
    /// Power On
    /// </summary>
    public void SetPowerOn()
    {
      // Field strength code 3 turns the RF field on. The second argument is 0 in both power calls.
      _mConfig.SetFieldStrength(3, 0);
    }

    /// <summary>
    /// Power Off
    /// </summary>
    public void SetPowerOff()
    {
      // Field strength code 1 turns the RF field off.
      _mConfig.SetFieldStrength(1, 0);
    }
    #endregion
  }
}
