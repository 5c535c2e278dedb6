using System;
using System.Collections.Generic;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.Protocol.Simulator.Contactless.HighLevelMode;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using System.Collections.ObjectModel;

namespace DALDETIA.Protocol.Simulator.Contactless
{
    /// <summary>
    /// Scenarios use the same open, add, close, execute order as the sequencer; every execute takes
    /// a timeout in ms.
    /// </summary>
    public interface IContactlessSimulator
    {

        /// <summary>
        /// Available commands
        /// </summary>
        ReadOnlyCollection<ESimAction> AvailableCommands { get; }

        /// <summary>
        /// Gets a flag indicating if the SMA has ended the execution of the scenario
        /// </summary>
        bool IsIdle { get; }

        /// <summary>
        /// Returns the simulator ID for the current simulator
        /// </summary>
        int SimulatorId { get; }

        /// <summary>
        /// Returns true when simulating
        /// </summary>
        bool IsSimulating { get; }

        /// <summary>
        /// Flag which can enable or disable NFC Compatibility mode, for NfcInit command.
        /// </summary>
        bool CompatibilityMode { get; set; }

        /// <summary>
        /// Open channel
        /// </summary>
        void OpenChannel(int spyMode);

        /// <summary>
        /// Close channel
        /// </summary>
        void CloseChannel();

        /// <summary>
        /// Execute String SMA
        /// </summary>
        /// <param name="simulator">Actions to execute</param>
        void ExecuteSimulator(IEnumerable<ISimulatorAction> simulator, int timeoutMs);

        /// <summary>
        /// Execute String SMA
        /// Execute an already build text sequence that already exists in the sequencer. 
        /// This function does not have any parameter since everything was sent in the CMD_BUILD_SEQUENCE command.
        /// It only starts the sequence.
        /// To get the results, we have to call the Receive function once by sequence result (see CMD_SEQUENCE_RESTAT response).
        /// </summary>
        /// <param name="sequenceId">SMAID of the text sequence to execute, retrieved from OpenSequence (not case sensitive)</param>
        void ExecuteSimulator(int sequenceId, int timeoutMs);

        /// <summary>
        /// The overload with no id runs the current SMA.
        /// </summary>
        void ExecuteSimulator(int timeoutMs);

        /// <summary>
        /// Open a new SMA
        /// </summary>
        /// <returns>New SMAId</returns>
        int OpenSimulator();

        /// <summary>
        /// Close a SMA
        /// </summary>
        /// <param name="sequenceId">SMAId of a SMA to close</param>
        void CloseSimulator(int sequenceId);

        /// <summary>
        /// Close the actual SMA
        /// </summary>
        void CloseSimulator();

        /// <summary>
        /// Close the last sequence
        /// </summary>
        void CloseLastSimulator();

        /// <summary>
        /// add a line to a SMA 
        /// </summary>
        /// <param name="sequenceId">SMA Id</param>
        /// <param name="actionToAdd">Action to add</param>
        void AddToSimulator(int sequenceId, ISimulatorAction actionToAdd);

        /// <summary>
        /// Add a line to the actual SMA
        /// </summary>
        /// <param name="actionToAdd">Action to add</param>
        void AddToSimulator(ISimulatorAction actionToAdd);

        /// <summary>
        /// add a line to a SMA 
        /// </summary>
        /// <param name="sequenceId">SMA Id</param>
        /// <param name="actionToAdd">Action to add</param>
        void AddToSimulator(int sequenceId, string actionToAdd);

        /// <summary>
        /// Add a line to the actual SMA
        /// </summary>
        /// <param name="actionToAdd">Action to add</param>
        void AddToSimulator(string actionToAdd);

        /// <summary>
        /// The low and high bounds are passed as a pair, once for card emulation and once for EMD.
        /// </summary>
        void SetLmaForCardEmulation(int low, int high);

        void SetLmaForEmd(int low, int high);

        void SelectLoadAntennaNfc(ELoadAntennaNfc load);
        /// <summary>
        /// Get the rf frequency resolution with the current resolution
        /// </summary>
        /// <param name="resolution"></param>
        /// <returns>Frequency in mHz</returns>
        [Obsolete("Use the TestInterface instead")]
        uint GetRfFrequency(ERfFrequencyResolution resolution);


        /// <summary>
        /// Set the pause Max to use during the simulation. It is the maximum the PCD is allowed during the answer of the card to not be corrupted.
        /// It is in stand of the PCD Stream Tolerance parameter.
        /// </summary>
        /// <param name="cardType">Card type to apply the pause.</param>
        /// <param name="pauseDurationNs">Value of the pause in Nano Seconds.</param>
        /// <param name="frequencyHz">Frequency. Default value is 13 560 000 Hz. If the device can be configured with another frequency you should update this parameter.</param>
        void SetPcdPauseMax(EClCardType cardType, uint pauseDurationNs, int frequencyHz=13560000);
    }
}
