/*
 * Wraps one of the three Qi protocol interfaces of a coupler behind a single set of calls. The
 * constructor accepts only the base-station, calibrator or mobile-device kinds. Each call then
 * fetches the interface from the coupler and casts it by kind. Calls with no calibrator
 * counterpart return 0 or do nothing for a calibrator.
 */
using DALDETIA.CyriRia.Enumeration.ContactLess.Qi;
using DALDETIA.Protocol.RQiBaseStation;
using DALDETIA.Protocol.RQiCalibrator;
using DALDETIA.Protocol.RQiMobileDevice;

namespace DALDETIA.Protocol.RQiCommon
{
  public class QiCommonWrapper
  {
    private readonly EProtocolInterface _protocolInterface;
    private readonly ICoupler _coupler;

    /// <summary>
    /// Any other interface kind throws ArgumentException before a field is set.
    /// </summary>
    public QiCommonWrapper(EProtocolInterface protocolInterface, ICoupler coupler)
    {
      switch (protocolInterface)
      {
        case EProtocolInterface.RQiBaseStation:
        case EProtocolInterface.RQiCalibrator:
        case EProtocolInterface.RQiMobileDevice:
          break;
        default:
          throw new System.ArgumentException("Invalid interface: only Qi interfaces is allowed", "protocolInterface");
      }
      _protocolInterface = protocolInterface;
      _coupler = coupler;
    }

    /// <summary>
    /// Asks the coupler on every access; nothing is kept between calls.
    /// </summary>
    public IRQi ProtocolInterface
    {
      get { return (IRQi)_coupler.GetProtocolInterface(_protocolInterface); }
    }

    /// <summary>
    /// The calibrator's Open takes no argument, so forceUpdate is ignored for it.
    /// </summary>
    public void Open(bool forceUpdate = false)
    {
      if (_protocolInterface == EProtocolInterface.RQiBaseStation)
        ((IRQiBaseStation)ProtocolInterface).Open(forceUpdate);
      else if (_protocolInterface == EProtocolInterface.RQiMobileDevice)
        ((IRQiMobileDevice)ProtocolInterface).Open(forceUpdate);
      else
        ((IQiCalibrator)ProtocolInterface).Open();
    }

    public void Close()
    {
      if (_protocolInterface == EProtocolInterface.RQiBaseStation)
        ((IRQiBaseStation)ProtocolInterface).Close();
      else if (_protocolInterface == EProtocolInterface.RQiMobileDevice)
        ((IRQiMobileDevice)ProtocolInterface).Close();
      else
        ((IQiCalibrator)ProtocolInterface).Close();
    }

    /// <summary>
    /// For a calibrator the getter returns 0 and the setter does nothing.
    /// </summary>
    public uint AntennaIndex
    {
      get
      {
        if (_protocolInterface == EProtocolInterface.RQiBaseStation)
          return ((IRQiBaseStation)ProtocolInterface).TPTIdx;
        if (_protocolInterface == EProtocolInterface.RQiMobileDevice)
          return ((IRQiMobileDevice)ProtocolInterface).TPRIdx;
        return 0;
      }

      set
      {
        if (_protocolInterface == EProtocolInterface.RQiBaseStation)
          ((IRQiBaseStation)ProtocolInterface).TPTIdx = value;
        else if (_protocolInterface == EProtocolInterface.RQiMobileDevice)
          ((IRQiMobileDevice)ProtocolInterface).TPRIdx = value;
      }
    }
    /// <summary>
    /// Does nothing for a calibrator.
    /// </summary>
    public void OffsetCompensation()
    {
      if (_protocolInterface == EProtocolInterface.RQiBaseStation)
        ((IRQiBaseStation)ProtocolInterface).OffsetCompensation();
      else if (_protocolInterface == EProtocolInterface.RQiMobileDevice)
        ((IRQiMobileDevice)ProtocolInterface).OffsetCompensation();
    }

    /// <summary>
    /// Fetches the base-station and mobile-device interfaces directly from the coupler, whichever
    /// kind this wrapper holds. Each flag is checked on its own, so both, one or neither store may
    /// run.
    /// </summary>
    public void StoreAntennaInductance(EQiCalAntenna ant, QiAntennaParameter antennaParameter)
    {
      if (antennaParameter.ApplyLp)
        ((IRQiBaseStation) (_coupler.GetProtocolInterface(EProtocolInterface.RQiBaseStation)))
          .StoreTptInductance(ant, antennaParameter.Lp);
      if (antennaParameter.ApplyLsLsp)
        ((IRQiMobileDevice) (_coupler.GetProtocolInterface(EProtocolInterface.RQiMobileDevice)))
          .StoreTprInductance(ant, antennaParameter.Ls, antennaParameter.LsPrime);
    }

    /// <summary>
    /// Goes through IRQi, so it works for any of the three kinds.
    /// </summary>
    public void StoreCableLossCoefficient(EQiCalAntenna ant, ImpedanceLossCoeffValue lossCoeff)
    {
      ProtocolInterface.StoreCableLossCoefficient(ant, lossCoeff);
    }

    public void StoreCoilLossCoefficient(EQiCalAntenna ant, ImpedanceLossCoeffValue lossCoeff)
    {
      ProtocolInterface.StoreCoilLossCoefficient(ant, lossCoeff);
    }

  }
}
