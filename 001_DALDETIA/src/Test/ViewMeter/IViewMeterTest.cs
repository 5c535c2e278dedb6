using System.Collections.Generic;

namespace DALDETIA.Test.ViewMeter
{
  /// <summary>
  /// Interface for the View Meter configuration
  /// </summary>
  public interface IViewMeterTest
  {
    /// <summary>
    /// brief Initialize settings for view meter test. <code>Mode</code> is to indicate default operational mode. This function also calibrates the signal processing chain for reliable decoding
    /// </summary>
    /// <param name="mode">Selects simulation mode if <code>1</code>, spy mode if <code>0</code></param>
    /// <param name="gain">sets the gain nb of the device</param>
    void InitializeViewMeterTest(int mode, int gain);

    /// <summary>
    /// Returns the number of events with 0-255 bit field representing level on each sample in an 8-bit word increasing over time
    /// </summary>
    /// <param name="nbMeasurement">sets the number of measurement to realize</param>
    /// <returns></returns>
    List<int> DoViewMeterTest(int nbMeasurement);

    /// <summary>
    /// Retrieves PICC and PCD values during view meter test.
    /// </summary>
    /// <returns></returns>
    string RetrievePiccPcdValues();

    /// <summary>
    /// Retrieves the current value of GAIN being used by smartcard
    /// </summary>
    /// <returns></returns>
    string RetrieveGainValue();

    /// <summary>
    /// Gets a value indicating the threshold value used in green bar filter
    /// </summary>
    /// <value>
    /// The threshold.
    /// </value>
    int Threshold { get; }
    
    /// <summary>
    /// Sets the device to spy mode.
    /// </summary>
    void SetSpyMode();

    /// <summary>
    /// Sets the device to simulation mode.
    /// </summary>
    void SetSimulationMode();
  }
}
