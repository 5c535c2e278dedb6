using System.Collections.Generic;
using DALDETIA.CyriRia.Enumeration.ContactLess;

namespace DALDETIA.Test
{
  /// <summary>
  /// Interface for the resonance frequency test configuration
  /// </summary>
  public interface  IResonanceFrequencyTest
  {
    /// <summary>
    /// Gets the compensation method.
    /// </summary>
    /// <remarks>
    /// Available compensation methods :
    /// EL_MANUAL_CABLE_COMPENSATION, EL_MANUAL_CABLE_COMPENSATION1 and EL_MANUAL_CABLE_COMPENSATION2 
    /// </remarks>
    /// <value>
    /// The compensation method.
    /// </value>
    EClCableCompensationMethod CompensationMethod { get; }

    /// <summary>
    /// Gets or sets the resonance frequency amplitude.
    /// </summary>
    /// <value>
    /// The resonance frequency amplitude.
    /// </value>
    int? Amplitude { get; set; }

    /// <summary>
    /// Gets or sets the step.
    /// </summary>
    /// <value>
    /// The step.
    /// </value>
    int? Step { get; set; }

    /// <summary>
    /// For a dual head reader : choise Internal or External antenna.
    /// Returns {Test state of the low frequency part}, {Test state of the high frequency part}
    /// </summary>
    /// <param name="freqFrom">frequency value in which the search will begin </param>
    /// <param name="freqTo">frequency value in which the search will end </param>
    /// <param name="dualAntenna">value indicating whether is use the single antenna or dual antennas</param>
    /// <returns>returns the test results. 1st element is the low frequency result, 2nd element is the high frequency result.</returns>
    List<int> DoResonanceFrequencyTest(int freqFrom, int freqTo, bool dualAntenna);

    /// <summary>
    /// Setup the resonance frequency
    /// </summary>
    /// <param name="freqFrom">frequency value in which the search will begin </param>
    /// <param name="freqTo">frequency value in which the search will end </param>
    /// <param name="dualAntenna">value indicating whether is use the single antenna or dual antennas</param>
    void DoResonanceFrequencySetUp(int freqFrom, int freqTo, bool dualAntenna);

    /// <summary>
    /// For a signle head reader.
    /// Returns {Test state of the low frequency part}, {Test state of the high frequency part}
    /// </summary>
    /// <param name="freqFrom">frequency value in which the search will begin </param>
    /// <param name="freqTo">frequency value in which the search will end </param>
    /// <returns>returns the test results. 1st element is the low frequency result, 2nd element is the high frequency result.</returns>
    List<int> DoResonanceFrequencyTest(int freqFrom, int freqTo);

    /// <summary>
    /// Setup the resonance frequency
    /// </summary>
    /// <param name="freqFrom">frequency value in which the search will begin </param>
    /// <param name="freqTo">frequency value in which the search will end </param>
    void DoResonanceFrequencySetUp(int freqFrom, int freqTo);

    /// <summary>
    /// For a dual head reader : Choise Internal or External antenna. 
    /// </summary>
    /// <param name="amplitude">resonance frequency amplitude value</param>
    /// <param name="step">resonance frequency step value</param>
    /// <param name="freqFrom">frequency value in which the search will begin </param>
    /// <param name="freqTo">frequency value in which the search will end </param>
    /// <param name="dualAntenna">value indicating whether is use the single antenna or dual antennas</param>
    void DoResonanceFrequencySetUp( int amplitude, int step, int freqFrom, int freqTo, bool dualAntenna );

    /// <summary>
    /// Gets the resonance frequency measure.
    /// </summary>
    /// <remarks>
    /// If the test is DONE, return the 1st and 2nd frequency in 2 MSB bytes
    /// If the test IN PROGRESS, send back the status bits
    /// </remarks>
    /// <returns></returns>
    List<int> GetResonanceFrequencyMeasure();

    /// <summary>
    /// Sets the resonance frequency init data.
    /// </summary>
    /// <param name="initData">Get device state during initialization</param>
    void SetResonanceFrequencyInitData(List<int> initData);

    /// <summary>
    /// Gets the resonance frequency init data.
    /// </summary>
    /// <returns>Get device state during initialization</returns>
    List<int> GetResonanceFrequencyInitData();

    /// <summary>
    /// For a dual head reader : Choise Internal or External antenna. Do NOT catch MpcomException
    /// Returns {Test state of the low frequency part}, {Test state of the high frequency part}
    /// </summary>
    /// <param name="amplitude">resonance frequency amplitude.</param>
    /// <param name="freqFrom">frequency value in which the search will begin </param>
    /// <param name="freqTo">frequency value in which the search will end </param>
    /// <param name="flag">The ResonanceFrequency test mode flag.</param>
    /// <returns>returns the test results. 1st element is the low frequency result, 2nd element is the high frequency result.</returns>
    List<int> DoResonanceFrequencyTest(int amplitude, int freqFrom, int freqTo, int flag);

    /// <summary>
    /// For a signle head reader : Do NOT catch MpcomException
    /// Returns {Test state of the low frequency part}, {Test state of the high frequency part}
    /// </summary>
    /// <param name="freqFrom">frequency value in which the search will begin </param>
    /// <param name="freqTo">frequency value in which the search will end </param>
    /// <param name="flag">The ResonanceFrequency test mode flag.</param>
    /// <returns>returns the test results. 1st element is the low frequency result, 2nd element is the high frequency result.</returns>
    List<int> DoResonanceFrequencyTest(int freqFrom, int freqTo, int flag);

    /// <summary>
    /// For a dual head reader : Choise Internal or External antenna. Do NOT catch MpcomException
    /// </summary>
    /// <param name="freqFrom">The freq from.</param>
    /// <param name="freqTo">The freq to.</param>
    /// <param name="dualAntenna">if set to <c>true</c> [dual antenna].</param>
    /// <returns>List of int</returns>
    List<int> DoResonanceFrequencyTestNoCatch(int freqFrom, int freqTo, bool dualAntenna);

    /// <summary>
    /// Resonances the frequency set up.
    /// </summary>
    /// <param name="amplitude">The amplitude.</param>
    /// <param name="freqFrom">The freq from.</param>
    /// <param name="freqTo">The freq to.</param>
    /// <param name="dualAntenna">if set to <c>true</c> [dual antenna].</param>
    void DoResonanceFrequencySetUp(int amplitude, int freqFrom, int freqTo, bool dualAntenna);

    /// <summary>
    /// For a signle head reader : Do NOT catch MpcomException
    /// </summary>
    /// <param name="amplitude">The amplitude.</param>
    /// <param name="freqFrom">The freq from.</param>
    /// <param name="freqTo">The freq to.</param>
    void DoResonanceFrequencySetUp(int amplitude, int freqFrom, int freqTo);

    /// <summary>
    /// For a dual head reader : Choise Internal or External antenna. Do NOT catch MpcomException
    /// </summary>
    /// <param name="amplitude">The amplitude.</param>
    /// <param name="step">The step.</param>
    /// <param name="freqFrom">The freq from.</param>
    /// <param name="freqTo">The freq to.</param>
    /// <param name="dualAntenna">if set to <c>true</c> [dual antenna].</param>
    void DoResonanceFrequencySetUpNoCatch(int amplitude, int step, int freqFrom, int freqTo, bool dualAntenna);

    /// <summary>
    /// Do resonance frequency cable compensation procedure
    /// </summary>
    /// <param name="step"></param>
    /// <returns></returns>
    bool DoResonanceFrequencyCableCompensation(EClCableCompensationStep step = default(EClCableCompensationStep));

    /// <summary>
    /// Switch the device state to internal or external near field connector
    /// </summary>
    /// <param name="connector"></param>
    void SwitchResonanceFrequencyConnector(EResonanceFrequencyConnector connector);

    /// <summary>
    /// Restores the default connector .
    /// </summary>
    /// <param name="connector">the current connector used</param>
    void DefaultResonanceFrequencyConnector( EResonanceFrequencyConnector connector);

    /// <summary>
    /// Gets the default frequency connector.
    /// </summary>
    EResonanceFrequencyConnector DefaultFrequencyConnector { get; }
  }
}
