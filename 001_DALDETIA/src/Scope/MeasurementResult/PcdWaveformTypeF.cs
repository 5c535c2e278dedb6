namespace DALDETIA.Scope.MeasurementResult
{
  /// <summary>
  /// Handles the data for PCD waveform measurement for <see cref="DALDETIA.MPCom.CComMeasure.PcdWaveformTypeF"/>
  /// </summary>
  public class PcdWaveformTypeF : PcdWaveformTypeB
  {

  }
}
