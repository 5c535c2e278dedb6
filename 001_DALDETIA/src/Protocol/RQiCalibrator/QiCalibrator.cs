/*
 * Provides a Qi calibrator interface on a coupler by forwarding calls to a CComQiCalibrator built
 * from the coupler's communicator. Skew compensation runs with fixed arguments. Antenna-loss
 * compensation goes through one call whose first argument selects the step: 0 in Start, 1 in Run,
 * 2 in Store. Run then fetches the histogram the communication object holds.
 */
using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.Protocol.RQiBaseStation;
using DALDETIA.Protocol.RQiMobileDevice;

namespace DALDETIA.Protocol.RQiCalibrator
{
  public sealed class QiCalibrator : RQiCommon.RQi, IQiCalibrator
  {
    /// <summary>
    /// The cast holds because the constructor gives the base class the CComQiCalibrator from
    /// GetComQi.
    /// </summary>
    private CComQiCalibrator ComCalibrator
    {
      get { return (CComQiCalibrator) CommunicationQi; }
    }

    internal QiCalibrator(ICoupler attachedCoupler) : 
      base(GetComQi(attachedCoupler))
    {
    }

    /// <summary>
    /// Throws InvalidCastException if the coupler does not implement ICouplerInternal.
    /// </summary>
    private static CComQiCalibrator GetComQi(ICoupler coupler)
    {
      ICouplerInternal c = (ICouplerInternal)coupler;
      CComQiCalibrator communicationQi =
        new CComQiCalibrator(c.Communicator,
                        coupler.CouplerNumber);
      return communicationQi;
    }

    public void Open()
    {
      ComCalibrator.Open();
    }

    public void Close()
    {
      ComCalibrator.Close();
    }

    /// <summary>
    /// Uses fixed argument values; callers cannot change them.
    /// </summary>
    public void SecondarySkewCompensation()
    {
      ComCalibrator.SecondarySkewCompensation(9600, 160000, 7500);
    }

    public void PrimarySkewCompensation()
    {
      ComCalibrator.PrimarySkewCompensation(160000, 7500);
    }

    /// <summary>
    /// Step 0 carries the position count and both antennas, with a measure timeout of 30000 and a
    /// stop timeout of 10000.
    /// </summary>
    public void StartAntennaLossesCompensation(EQiTPT tptAntenna, EQiTPR tprAntenna, int positionsNumber)
    {
      ComCalibrator.AntennaLossesCompensation(0, positionsNumber, (int)tptAntenna, (int)tprAntenna,
                                                            30000, 10000);
    }

    /// <summary>
    /// Uses the default measure timeout of 30000.
    /// </summary>
    public int[] RunAntennaLossesCompensation(int positionNumber)
    {
      return RunAntennaLossesCompensation(positionNumber, 30000);
    }

    public void StoreAntennaLossesCompensation()
    {
      StoreAntennaLossesCompensation(10000);
    }

    /// <summary>
    /// Step 1 sends only the position and timeouts, leaving the antennas as 0. It then returns the
    /// histogram read right after that call.
    /// </summary>
    public int[] RunAntennaLossesCompensation(int positionNumber, int timeoutMeasure)
    {
      ComCalibrator.AntennaLossesCompensation(1, positionNumber, 0, 0, timeoutMeasure,
                                                            10000);
      return ComCalibrator.GetAntennaLossesHistogram();
    }

    /// <summary>
    /// Step 2 passes a measure timeout of 30000 and the caller's stop timeout.
    /// </summary>
    public void StoreAntennaLossesCompensation(int timeoutStop)
    {
      ComCalibrator.AntennaLossesCompensation(2, 0, 0, 0, 30000, timeoutStop);
    }
  }
}
