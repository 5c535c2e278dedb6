/*
 * Groups coupler operations that belong to no single protocol. These cover trigger lists and
 * trigger delay limits, LED and output pin control, interrupt reset and read, and launching,
 * messaging and autostarting embedded applications. It also covers embedded file queries, forcing
 * a card emulation mode, external receiver gain, antenna load and input impedance selection, and
 * antenna panel configuration.
 */
using System.Collections.Generic;
using MPModel.Platform.AntennaPanel;
using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using MPModel.Enums;
using DALDETIA.CyriRia.Misc;

namespace DALDETIA.Protocol
{
    //! Interface IRMisc
    public interface IRMisc
    {
        //! Liste des Trig sortants possibles pour le DSP
        CClTriggerOutId[] ListClTriggerOut { get; }

        // Listes le Trig d'entrées possibles pour le DSP
        CClTriggerConfig[] ListClTriggerConfig { get; }

        /// <summary>
        /// Default, step, min and max for the trigger delay after transmission are read-only, so a
        /// caller can check a value against the range before using it.
        /// </summary>
        int TrigDelayAfterTxDefault { get; }

        int TrigDelayAfterTxStep { get; }

        int TrigDelayAfterTxMin { get; }

        int TrigDelayAfterTxMax { get; }

        void SetCouplerLed(CouplerLed led, ELedColor color);

        void DoTempo(int tempoValue);

        //! Les fonctions de gestions des signaux d'interruption du DSP.
        void IRQReset();

        EPins IRQGet();

        void WriteOutput1Contactless(int config, int value);

        void WriteOutput2Contactless(int config, int value);

        void WriteOutput3Contactless(int config, int value);

        void WriteOutput(int output, int state);

        int ReadInputOutput(int output);

        void PulseTriggerOut();

        EmbeddedApplicationReturn LaunchEmbeddedApplication(EmbeddedApplicationParameters parameters);

        /// <summary>
        /// Same as the overload above but adds a callback that takes a string.
        /// </summary>
        EmbeddedApplicationReturn LaunchEmbeddedApplication(EmbeddedApplicationParameters parameters, System.Action<string> intermediateMessageAction);

        void SendMessageToEmbeddedApplication(string message);

        void SetApplicationAutostart(string applicationName, bool autostart);

        string GetAutostartApplicationName();

        EmbeddedFileInformation GetFileInformation(string fileName);

        EmbeddedFileInformation GetFileInformation(bool firstCall);

        void ForceCardEmulationMode(ECardEmulationMode cardEmulationMode);

        /// <summary>
        /// Returns an int from an AdjustRxParameters search, whereas ForceGainExtRx sets a gain
        /// directly.
        /// </summary>
        int FindBestSetUpForExtRx(AdjustRxParameters parameters);

        void ForceGainExtRx(int gain);

        void SelectLoadAntennaNfc(ELoadAntennaNfc load);

        void SelectInputImpedanceAnalogIn(EAnalogInImpedance impedance);

        List<AntennaPanel5xSwitchableConfiguration> GetAntennaPanelConfiguration();

        void ConfigurePanelAntenna(AntennaPanel5xSwitchableConfiguration antennaPanel5);
    }
}
