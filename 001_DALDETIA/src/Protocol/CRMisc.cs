using System.Collections.Generic;
using MPModel.Platform.AntennaPanel;
using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.CyriRia.Misc;
using System;

namespace DALDETIA.Protocol
{
    /// <summary>
    /// Thin pass-through to CComConfig for reader-wide functions that are not tied to any card
    /// protocol: outputs, LEDs, triggers, embedded applications, RF perturbation and antenna panel
    /// settings.
    /// </summary>
    public class CRMisc : IRMisc
	{

        // Declaration
        private CComConfig m_comConfig;
        /// <summary>
        /// The trigger delay limits and step are given once at construction and are read-only
        /// afterwards; this class does not use them to check any value.
        /// </summary>
        private int m_TrigDelayAfterTxDefault;
        private int m_TrigDelayAfterTxStep;
        private int m_TrigDelayAfterTxMin;
        private int m_TrigDelayAfterTxMax;
        /// <summary>
        /// Both trigger lists stay null when the one-argument constructor is used, so callers of
        /// ListClTriggerOut and ListClTriggerConfig must handle null.
        /// </summary>
        private CClTriggerOutId[] m_ListClTriggerOut;
        private CClTriggerConfig[] m_ListClTriggerConfig;

        // internal constructor - Contactless interface created by CReader
        internal CRMisc(CComConfig comConfig)
        {
            // Only the configuration link is set here; the trigger delay values keep their default
            // of 0.
            m_comConfig = comConfig;
        }

        /// <summary>
        /// Each argument is copied into its matching field unchanged; the min, max and step values
        /// are not checked against one another.
        /// </summary>
        internal CRMisc(CComConfig comConfig, CClTriggerOutId[] l_ListClTriggerOut, CClTriggerConfig[] l_ListClTriggerConfig, int l_TrigDelayAfterTxDefault, int l_TrigDelayAfterTxStep,
                        int l_TrigDelayAfterTxMin, int l_TrigDelayAfterTxMax)
        {
            m_comConfig = comConfig;
            m_ListClTriggerOut = l_ListClTriggerOut;
            m_ListClTriggerConfig = l_ListClTriggerConfig;
            m_TrigDelayAfterTxDefault = l_TrigDelayAfterTxDefault;
            m_TrigDelayAfterTxMin = l_TrigDelayAfterTxMin;
            m_TrigDelayAfterTxMax = l_TrigDelayAfterTxMax;
            m_TrigDelayAfterTxStep = l_TrigDelayAfterTxStep;
        }

        /// <summary>
        /// Returns the default Trigger Delay value for CouplerTRIGachieving 
        /// </summary>
        public int TrigDelayAfterTxDefault
        {
            get { return m_TrigDelayAfterTxDefault; }
        }

        /// <summary>
        /// Returns the step for TRIG output delay
        /// </summary>
        public int TrigDelayAfterTxStep
        {
            get { return m_TrigDelayAfterTxStep; }
        }

        /// <summary>
        /// Returns Minimum Trigger Out Delay for CouplerTRIGachieving
        /// </summary>
        public int TrigDelayAfterTxMin
        {
            get { return m_TrigDelayAfterTxMin; }
        }

        /// <summary>
        /// Returns Maximum Trigger Out Delay for CouplerTRIGachieving  
        /// </summary>
        public int TrigDelayAfterTxMax
        {
            get { return m_TrigDelayAfterTxMax; }
        }

        public CClTriggerOutId[] ListClTriggerOut
        {
            // The array itself is returned, not a copy, so callers can change the entries this
            // instance holds.
            get { return m_ListClTriggerOut; }
        }

        public CClTriggerConfig[] ListClTriggerConfig
        {
            get { return m_ListClTriggerConfig; }
        }

        /// <summary>
        /// Turns on/off Coupler Signaling Diodes.
        /// Coupler signaling Diodes are controlled by this function.
        /// </summary>
        /// <param name="led">led to control. CReader.EPins.CouplerL1, CReader.EPins.CouplerL2, CReader.EPins.CouplerL3, CReader.EPins.CouplerL4</param>
        /// <param name="color">Specifies the color of the given led.</param>
        public void SetCouplerLed(CouplerLed led, MPModel.Enums.ELedColor color)
        {
            // The LED is sent as its raw Value and the color as its enum's integer value, so the
            // enum numbering has to match what the reader expects.
            m_comConfig.SetCouplerLed(led.Value, (int)color);
        }

        /// <summary>
        /// Delays the thread using performance timers.
        /// </summary>
        /// <param name="tempoValue">Delay value, in milliseconds.</param> 
        public void DoTempo(int tempoValue)
        {
            m_comConfig.DoTempo(tempoValue);
        }

        /// <summary>
        /// Turns all outputs to their inactive state.
        /// </summary>
        public void IRQReset()
        {
            m_comConfig.IRQReset();
        }

        /// <summary>
        /// Gets all CReader outputs value.
        /// </summary>
        /// <returns>1 if at least one bit is not equal 0 ; otherwise 0 (none of the other return values are useful).</returns>
        public EPins IRQGet()
        {
            // Per the doc comment, only zero versus non-zero in the result is meaningful.
            return m_comConfig.IRQGet();
        }

        /// <summary>
        /// Configure output1 in case of contacless mode is activated
        /// </summary>
        public void WriteOutput1Contactless(int config, int value)
        {
            m_comConfig.WriteOutput1Contactless(config, value);
        }

        /// <summary>
        /// Configure output2 in case of contacless mode is activated
        /// </summary>
        public void WriteOutput2Contactless(int config, int value)
        {
            m_comConfig.WriteOutput2Contactless(config, value);
        }

        /// <summary>
        /// Configure output3 in case of contacless mode is activated
        /// </summary>
        public void WriteOutput3Contactless(int config, int value)
        {
            m_comConfig.WriteOutput3Contactless(config, value);
        }

        /// <summary>
        /// Sets value of 1 output.
        /// </summary>
        /// <param name="output">Output Number</param>
        /// <param name="state">value of output.</param>
        public void WriteOutput(int output, int state)
        {
            m_comConfig.WriteOutput(output, state);
        }

        /// <summary>
        /// Gets value of one Input or Outputs.
        /// </summary>
        /// <param name="output">Output Number</param>
        /// <returns>Value of the Input/Output.</returns>
        public int ReadInputOutput(int output)
        {
            return m_comConfig.ReadInputOutput(output);
        }

        /// <summary>
        /// Pulse the trigger output (high level => active) according to the parameters number and width.
        /// </summary>
        public void PulseTriggerOut()
        {
            m_comConfig.PulseTriggerOut();
        }

        /// <summary>
        /// Launch an embedded application
        /// </summary>
        /// <param name="parameters">embedded application parameters</param>
        /// <returns>application return object</returns>
        public EmbeddedApplicationReturn LaunchEmbeddedApplication(EmbeddedApplicationParameters parameters)
        {
            // This overload offers no callback, so any intermediate messages from the application
            // are not delivered to the caller.
            return m_comConfig.LaunchEmbeddedApplication(parameters);
        }

        /// <summary>
        /// Launch an embedded application and provide a call back allowing reader to send application
        /// intermediate message.
        /// </summary>
        /// <param name="parameters">embedded application parameters</param>
        /// <param name="intermediateMessageAction">
        /// callback for intermediate message is provided by calling application
        /// </param>
        /// <returns>application return object</returns>
        public EmbeddedApplicationReturn LaunchEmbeddedApplication(EmbeddedApplicationParameters parameters, Action<string> intermediateMessageAction)
        {
            // The callback receives each intermediate message as a string while the application
            // runs.
            return m_comConfig.LaunchEmbeddedApplication(parameters, intermediateMessageAction);
        }

        /// <summary>
        /// Send a message to the reader. The application running must wait
        /// for this message.
        /// </summary>
        /// <param name="message">the message to send to the embedded applcation</param>
        public void SendMessageToEmbeddedApplication(string message)
        {
            // The running embedded application has to be waiting for this message.
            m_comConfig.SendMessageToEmbeddedApplication(message);
        }

        /// <summary>
        /// Sets embedded application auto start parameters
        /// </summary>
        /// <param name="applicationName">application name or unique identifier</param>
        /// <param name="autostart">status to set</param>
        public void SetApplicationAutostart(string applicationName, bool autostart)
        {
            m_comConfig.SetApplicationAutostart(applicationName, autostart);
        }

        /// <summary>
        /// Gets embedded application autostart user parameter
        /// </summary>
        /// <returns>unique identifier or application name</returns>
        public string GetAutostartApplicationName()
        {
            return m_comConfig.GetAutostartApplicationName();
        }

        /// <summary>
        /// Gets a file informations from the embedded file system of the reader.
        /// </summary>
        /// <param name="fileName">Bget file information for this file</param>
        /// <returns>file informations object</returns>
        public EmbeddedFileInformation GetFileInformation(string fileName)
        {
            return m_comConfig.GetFileInformation(fileName);
        }

        /// <summary>
        /// Gets first or next file informations. To iterate over files, call this method
        /// with parameter set to true, it returns informations about first file. Following
        /// files can be read executing the same method with firstCall set to false.
        /// </summary>
        /// <param name="firstCall">indicates this is the first call</param>
        /// <returns>file informations object</returns>
        public EmbeddedFileInformation GetFileInformation(bool firstCall)
        {
            // Iteration state is kept on the reader side: call once with true, then with false to
            // get each next file.
            return m_comConfig.GetFileInformation(firstCall);
        }


        /// <summary>
        /// Forces card emulation mode at MiFare S70 level.
        /// </summary>
        /// <param name="cardEmulationMode">emulation mode to set</param>
        public void ForceCardEmulationMode(ECardEmulationMode cardEmulationMode)
        {
            m_comConfig.ForceCardEmulationMode(cardEmulationMode);
        }

        /// <summary>
        /// Finds the best configuration to receive external data.
        /// </summary>
        /// <returns> The best configuration </returns>
        public int FindBestSetUpForExtRx(AdjustRxParameters parameters)
        {
            return m_comConfig.FindBestSetUpForExtRx(parameters);
        }

        /// <summary>
        /// Forces matching circuit resistive load of the NFC antenna during Rx.
        /// </summary>
        /// <param name="gain"> Identifier of the matching circuit resistive load </param>
        public void ForceGainExtRx(int gain)
        {
            m_comConfig.ForceGainExtRx(gain);
        }

        /// <summary>
        /// Selects the resistive load of the matching circuit(EXT_PAD1_PAD2)
        /// during reception of ISO14443-A106 data.
        /// </summary>
        /// <param name="load">2.2k(default), 2.7k, 3.2k or 3.7k </param>
        public void SelectLoadAntennaNfc(ELoadAntennaNfc load)
        {
            m_comConfig.SelectLoadAntennaNfc(load);
        }

        /// <summary>
        /// Selects the input impedance to analog in Gain Table.
        /// </summary>
        /// <param name="impedance">3.3k or 10k</param>
        public void SelectInputImpedanceAnalogIn(EAnalogInImpedance impedance)
        {
            m_comConfig.SelectInputImpedanceAnalogIn(impedance);
        }

        /// <summary>
        /// Add antenna perturbation.
        /// </summary>
        /// <param name="parameters">configuration for both perturbation.</param>
        public void AddRfPerturbation(RfPerturbationParameters parameters)
        {
            // Adds a perturbation to the configuration; StartRfPerturbation starts it and
            // CancelRfPerturbation stops it.
            m_comConfig.AddRfPerturbation(parameters);
        }

        /// <summary>
        /// Starts the RF perturbation.
        /// </summary>
        /// <param name="parameters">configuration for both perturbation.</param>
        public void StartRfPerturbation(RfPerturbationParameters parameters)
        {
            m_comConfig.StartRfPerturbation(parameters);
        }

        /// <summary>
        /// Stops the RF perturbation.
        /// </summary>
        public void CancelRfPerturbation()
        {
            m_comConfig.CancelRfPerturbation();
        }

        /// <summary>
        /// Read current antenna panel matrix configuration.
        /// </summary>
        /// <returns>list of antenna panel configurations</returns>
        public List<AntennaPanel5xSwitchableConfiguration> GetAntennaPanelConfiguration()
        {
            // Reads back the antenna panel matrix that ConfigurePanelAntenna writes.
            return m_comConfig.GetAntennaPanelConfiguration();
        }

        /// <summary>
        /// Change and write antenna configuratio
        /// </summary>
        /// <param name="antennaPanel5">antenna panel configuration to write</param>
        public void ConfigurePanelAntenna(AntennaPanel5xSwitchableConfiguration antennaPanel5)
        {
            m_comConfig.ConfigurePanelAntenna(antennaPanel5);
        }
    }
}
