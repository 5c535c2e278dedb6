/*
 * Drives one coupler through a line-based text command protocol. Most public methods build an
 * ASCII command from a four-letter mnemonic, the coupler number and space-separated arguments,
 * ended by a carriage return. They send it through the shared ISynchCommunicator, parse the reply
 * with CParser and hand the status code to CErrorManager with a context name. Setters return
 * nothing. Getters read the first (occasionally the second) reply argument and fall back to a
 * default when it is missing or not numeric. Pins are numbered 1 to 8 in the API and 0 to 7 on the
 * wire. Two flags carry state between calls: the DoTempo abort flag, and the USB input-voltage
 * gate written by SelectUsbIcSpyMode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

using MPModel;
using MPModel.Enums;
using MPModel.Exceptions;
using MPModel.Interfaces;
using MPModel.Conversions;
using MPModel.Platform;
using MPModel.Platform.AntennaPanel;
using MPModel.Tools;

using DALDETIA.CyriRia.Communicator;
using DALDETIA.CyriRia.CommandRemoteBuilder;
using DALDETIA.Tools;

using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.CyriRia.Misc;

namespace DALDETIA.CyriRia
{
    /// <summary>
    /// Classe statiques regroupant des fonctions de configuration générales des coupleurs.
    /// </summary>
    public class CComConfig
    {
        /// <summary>
        /// Joins the mnemonic, the coupler number and each argument. A string argument that itself
        /// contains spaces therefore reaches the wire as several tokens.
        /// </summary>
        private const string SEPARATOR = " ";
        /// <summary>
        /// Carriage return that closes most commands built here. Reboot, the APxx commands and the
        /// per-coupler commands all append it after their last argument.
        /// </summary>
        private const string END_LINE = "\r";
        /// <summary>
        /// Supply voltage in mV that SetVin and SetVout use in place of a Vcc reading of 0. With
        /// it, percent thresholds still convert against a nonzero supply when GetVcc gets no usable
        /// answer.
        /// </summary>
        private const int DEFAULT_VCC_VALUE = 5000;

        /// <summary>
        /// Connection used by every exchange, assigned only in the constructor. Most methods
        /// dereference it directly, so a null connection makes them throw NullReferenceException.
        /// GetClockMode, SetDeafTime, SelectLoadAntennaNfc, SelectInputImpedanceAnalogIn,
        /// LaunchEmbeddedApplication, SendMessageToEmbeddedApplication and
        /// GetFileInformation(string) test it and skip the exchange instead.
        /// </summary>
        private ISynchCommunicator m_device = null;

        /// <summary>
        /// Coupler address sent as the second token of most commands; for coupler 2,
        /// SetVccVinVout(3300) sends "SVCM 2 3300\r". Reboot and the APxx commands leave it out.
        /// </summary>
        private byte m_couplerNumber;
        /// <summary>
        /// Read only by IRQGet, where two particular values limit how far the soft-mute bit is
        /// expanded into other pin flags.
        /// </summary>
        private int m_resourceID;
        /// <summary>
        /// Abort request for DoTempo. DoTempo clears it on entry and on exit, and another thread
        /// sets it through AbordTempo.
        /// </summary>
        private bool m_abordTempo = false;
        /// <summary>
        /// Gate for SelectUsbInputVoltage. It starts true and is rewritten by SelectUsbIcSpyMode
        /// from its mode argument.
        /// </summary>
        private bool m_enableUsbInputVoltage = true;
        /// <summary>
        /// Setting this to true while DoTempo runs on another thread ends the wait at the next 2000
        /// ms boundary. A value set before DoTempo starts has no effect, because DoTempo clears the
        /// flag first.
        /// </summary>
        public bool AbordTempo
        {
            get { return m_abordTempo; }
            set { m_abordTempo = value; }
        }

        #region Constructeur 

        /// <summary>
        /// Stores the connection, the coupler number and the resource id as given. There is no
        /// validation and no device exchange; nothing is sent until a command method is called.
        /// </summary>
        public CComConfig(ISynchCommunicator connectedDevice, byte couplerNumber, int resourceId)
        {
            m_device = connectedDevice;
            m_couplerNumber = couplerNumber;
            m_resourceID = resourceId;
        }

        #endregion


        #region Alim / Force I et V

        /// <summary>
        /// Sends "SVCM &lt;coupler&gt; &lt;mV&gt;" with the value unchecked. Out-of-range values
        /// are left to the device and come back through the parsed error code.
        /// </summary>
        public void SetVccVinVout(int Vcc_mV)
        {
            string cmnd = "SVCM";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + Vcc_mV + END_LINE;

            // SendString blocks until the reply arrives. CParser then extracts the status code,
            // and ManageErrorCode receives it with the ComConfig context and a method label.
            // PulseTriggerOut relies on this path raising CMP300Exception for a rejected pin.
            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "SetVccVinVout");
        }

        /// <summary>
        /// Consigne Tension Force de toutes les entrées/sorties
        /// </summary>
        public void SetVforceVinVout(int Vforce_mV)
        {
            // Same exchange as SetVccVinVout with mnemonic SVVF; the force voltage is sent in mV
            // exactly as passed.
            string cmnd = "SVVF";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + Vforce_mV + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "SetVforceVinVout");
        }

        /// <summary>
        /// Consigne courant limite pour Vforce 
        /// </summary>
        public void SetIforceVinVout(int Iforce_uA)
        {
            // Mnemonic SVIF. The current limit is sent in µA without scaling, so 20 mA must be
            // passed as 20000.
            string cmnd = "SVIF";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + Iforce_uA + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "SetIforceVinVout");
        }

        /// <summary>
        /// Consigne Courant maximal de mesure pour le trigout ou vc6out. Pour les autres sorties, utilisez SelectIout.
        /// </summary>
        public void SetIccSelect(int IccSelect_uA)
        {
            // Mnemonic SVIC, value in µA. Per-pin current limits for other outputs go through
            // SetIout instead.
            string cmnd = "SVIC";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + IccSelect_uA + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "SetIccSelect");
        }

        #endregion

        #region Tension d'entrée et sortie, courant

        /// <summary>
        /// Only two distinct values exist. Millivolt and ABSOLUTE_mV are aliases of MilliVolt, and
        /// RELATIVE_PERCENT_VCC is an alias of PercentOfVcc, so each alias passes the same equality
        /// tests in SetVin, SetVout and SetPullUpVoltage.
        /// </summary>
        public enum EVoltageUnit
        {
            MilliVolt,
            PercentOfVcc,
            Millivolt = MilliVolt,
            ABSOLUTE_mV = MilliVolt,
            RELATIVE_PERCENT_VCC = PercentOfVcc
        }

        /// <summary>
        /// Sets input thresholds for one pin. Percent values are converted to absolute mV before
        /// sending, so the device always receives mV. Example: SetVin(3, 800, MilliVolt, 2000,
        /// MilliVolt) on coupler 1 sends "SVIN 1 2 800 2000\r", since pin 3 goes out as index 2.
        /// </summary>
        public void SetVin(byte pinNumber, int Vil, EVoltageUnit VilUnit, int Vih, EVoltageUnit VihUnit)
        {
            string cmnd = "SVIN";
            // Pin 0 and pins above 8 raise WrongCouplerPin before any device exchange, so an
            // invalid pin never costs a round trip.
            if (pinNumber == 0 || pinNumber > 8)
            {
                throw new CMPException(EErrorCode.WrongCouplerPin, "CComConfig", "SetVin(byte,int,EVoltageUnit,int,EVoltageUnit)");
            }
            
            // Converts the 1-based API pin to the 0-based index used on the wire; pin 1 becomes 0
            // and pin 8 becomes 7.
            int iPinNumber = (int)pinNumber - 1;
            int iVil = Vil;
            int iVih = Vih;
            int iVcc = 0;

            // GetVcc is queried at most once, and only when at least one threshold is in percent.
            // An all-mV call costs a single exchange; a percent call costs two.
            if ((VilUnit == EVoltageUnit.PercentOfVcc) || (VihUnit == EVoltageUnit.PercentOfVcc))
            {
                iVcc = GetVcc();
                // En cas d'erreur, on met une valeur par défaut
                if (iVcc == 0) iVcc = CComConfig.DEFAULT_VCC_VALUE;
            }

            // Each threshold is converted on its own, so Vil in percent and Vih in mV (or the
            // reverse) can be mixed in one call. Both use the same Vcc reading.
            if (VilUnit == EVoltageUnit.PercentOfVcc)
                iVil = CUnitConversion.ToAbsolute(Vil, iVcc);
            
            if (VihUnit == EVoltageUnit.PercentOfVcc)
                iVih = CUnitConversion.ToAbsolute(Vih, iVcc);

            // Threshold order on the wire is low then high: "SVIN <coupler> <pin index> <Vil>
            // <Vih>".
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + iPinNumber + SEPARATOR + iVil + SEPARATOR + iVih + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "SetVin");
        }

        /// <summary>
        /// Mirrors SetVin for output levels with mnemonic SVOU. Pins 1 to 8 go out as 0 to 7, and
        /// percent values are converted against one Vcc reading.
        /// </summary>
        public void SetVout(byte pinNumber, int Vol, EVoltageUnit VolUnit, int Voh, EVoltageUnit VohUnit)
        {
            string cmnd = "SVOU";
            if (pinNumber == 0 || pinNumber > 8)
            {
                throw new CMPException(EErrorCode.WrongCouplerPin, "CComConfig", "SetVout(byte,int,EVoltageUnit,int,EVoltageUnit)");
            }
            
            int iPinNumber = (int)pinNumber - 1;
            int iVol = Vol;
            int iVoh = Voh;
            int iVcc = 0;
            
            // Vcc is fetched only when a percent unit appears. A reading of 0 is replaced by
            // DEFAULT_VCC_VALUE before conversion, as in SetVin.
            if ((VolUnit == EVoltageUnit.PercentOfVcc) || (VohUnit == EVoltageUnit.PercentOfVcc))
            {
                iVcc = GetVcc();
                // En cas d'erreur, on met une valeur par défaut
                if (iVcc == 0) iVcc = CComConfig.DEFAULT_VCC_VALUE;
            }

            if (VolUnit == EVoltageUnit.PercentOfVcc)
                iVol = CUnitConversion.ToAbsolute(Vol, iVcc);
            
            if (VohUnit == EVoltageUnit.PercentOfVcc)
                iVoh = CUnitConversion.ToAbsolute(Voh, iVcc);

            // Order on the wire is low level then high level: "SVOU <coupler> <pin index> <Vol>
            // <Voh>".
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + iPinNumber + SEPARATOR + iVol + SEPARATOR + iVoh + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "SetVout");
        }

        /// <summary>
        /// Consigne de la tension de Pull-Up pour la pin spécifiée.
        /// </summary>
        public void SetPullUpVoltage(byte pinNumber, int voltagePullUp, EVoltageUnit voltagePuUnit)
        {
            // Sends "SVOP <coupler> <pin index> <mV>". Pins outside 1 to 8 raise WrongCouplerPin
            // before anything is sent.
            string cmnd = "SVOP";
            if (pinNumber == 0 || pinNumber > 8)
            {
                throw new CMPException(EErrorCode.WrongCouplerPin, "CComConfig", "SetPullUpVoltage(byte,int,EVoltageUnit)");
            }

            int iPinNumber = (int)pinNumber - 1;
            int iVoltagePu = voltagePullUp;
            // No 5000 mV substitution is applied here: whatever GetVcc returns, including 0, goes
            // straight into the percent conversion.
            if (voltagePuUnit == EVoltageUnit.PercentOfVcc)
            {
                int iVcc = GetVcc();
                iVoltagePu = CUnitConversion.ToAbsolute(voltagePullUp, iVcc);
            }
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + iPinNumber + SEPARATOR + iVoltagePu + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "SetVoltagePullUp");
        }

        /// <summary>
        /// Permet de spécifier le mode de pull-up.
        /// Dans le cas où le mode de pull-up AUTOMATIC_VCC est spécifié, les pull-up sont alimenté par l'alimentation générale (Vcc MP).
        /// Avec VOLTAGE_SELECTOR, les pull-up sont alimentés par le sélecteur de tension Vpu.
        /// </summary>
        public void SetPullUpVoltageMode(ComDefine.EPuMode pullUpVoltageMode)
        {
            // The pull-up mode travels as a CPCP parameter write: parameter id
            // PULLUP_VOLTAGE_MODE, a third field fixed at 0, then the enum's integer value.
            // GetPullUpVoltageMode reads the same parameter back through CPGP.
            string cmnd = "CPCP";
            uint paramType = (uint)ComDefine.EUsbSwpParameters.PULLUP_VOLTAGE_MODE;
            int unit = 0;
            int protocol = (int)pullUpVoltageMode;
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + paramType + SEPARATOR + unit + SEPARATOR + protocol + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "SetPullUpVoltageMode");
        }
        
        /// <summary>
        /// Consigne du temps de montée pour la sortie spécifiée. les temps de montée et de descente sont identiques sur les coupleurs PIC3.0 et supérieurs.
        /// </summary>
        /// <param name="pinNumber">Numéro de la sortie à configurer.</param>
        /// <param name="riseTime_ns">Temps de montée souhaité pour la sortie spécifiée, en ns.</param>
        /// <param name="fallTime_ns">Temps de descente souhaité pour la sortie spécifiée, en ns.</param>
        public void SetRiseFallTimes(byte pinNumber, int riseTime_ns, int fallTime_ns)
        {
            // Sets both edge times of one pin in a single SVRT exchange, in ns. Pins 1 to 8 go out
            // as 0 to 7, and the rise time comes before the fall time on the wire.
            string cmnd = "SVRT";
            if (pinNumber == 0 || pinNumber > 8)
            {
                throw new CMPException(EErrorCode.WrongCouplerPin, "CComConfig", "SetRiseFallTimes(byte,int,int)");
            }

            int p = ((int)pinNumber) - 1;

            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + p + SEPARATOR + riseTime_ns + SEPARATOR + fallTime_ns + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "SetRiseFallTimes");
        }

        /// <summary>
        /// Sends "CPFS &lt;coupler&gt; &lt;Hz&gt;" unchecked. GetFrequency reads the value back
        /// through SVGP on the TRIG_OUT pin.
        /// </summary>
        public void SetFrequency(int frequency_Hz)
        {
            string cmnd = "CPFS";

            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + frequency_Hz + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "SetFrequency");
        }

        /// <summary>
        /// The clock source goes out as the integer value of the enum. GetClockSource reads it back
        /// and casts the reply to the same enum.
        /// </summary>
        public void SetClockSource(ComDefine.EClockSource clockSource)
        {
            string cmnd = "SVCS";

            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + (int)clockSource + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "SetClockSource");
        }

        /// <summary>
        /// Assigne la valeur du rapport cyclique du signal en ‰.
        /// </summary>
        public void SetDutyCycle(int dutyCycle)
        {
            // The duty cycle is sent as passed, with no scaling and no range check; the device
            // reports rejections through the error code.
            string cmnd = "CPDC";

            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + dutyCycle + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "SetDutyCycle");
        }

        /// <summary>
        /// Pull-up resistance in ohms for one pin. The 1-based pin is narrowed to a byte index 0 to
        /// 7 after the range check, so the subtraction cannot wrap.
        /// </summary>
        public void SetPullUpResistor(byte pinNumber, int resistorPullUp_ohm)
        {
            string cmnd = "CPPL";
            if (pinNumber == 0 || pinNumber > 8)
            {
                throw new CMPException(EErrorCode.WrongCouplerPin, "CComConfig", "SetPullUpResistor(byte,int)");
            }
            byte p = (byte)(pinNumber - 1);

            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + p + SEPARATOR + resistorPullUp_ohm + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "SetPullUpResistor");
        }

        /// <summary>
        /// Configure la limite de courant à ne pas dépasser pour la sortie spécifiée. La valeur est en µA.
        /// </summary>
        /// <param name="pinNumber">numéro de la sortie</param>
        /// <param name="iol">courant maximal en sortie basse</param>
        /// <param name="ioh">courant maximal en sortie haute</param>
        public void SetIout(byte pinNumber, int iol, int ioh)
        {
            // Only pin 6 passes this check; every other pin number raises WrongCouplerPin. The pin
            // itself is not sent. SICG carries just the coupler number and the two limits, e.g.
            // "SICG 1 500 1000\r" for iol 500 µA and ioh 1000 µA.
            if (pinNumber != 6)
            {
                throw new CMPException(EErrorCode.WrongCouplerPin, "CComConfig", "SetIout(byte,int,int)");
            }

            List<string> commandParameters = new List<string>();
            string par1 = Convert.ToString(iol);
            commandParameters.Add(par1);
            string par2 = Convert.ToString(ioh);
            commandParameters.Add(par2);

            // Builds the same space-separated shape as the other commands, iol first and ioh
            // second, followed by the carriage return.
            StringBuilder command = new StringBuilder("SICG " + m_couplerNumber);
            foreach (string parameter in commandParameters)
            {
                command.Append(" " + parameter);
            }
            command.Append(END_LINE);
            {
                var answer = m_device.SendString(command.ToString());
                {
                    CParseResult parsedanswer = CParser.Parse(answer);
                    CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "SelectIcc(int,int)");
                }
            }
        }

        /// <summary>
        /// Sends "CPMS &lt;coupler&gt; &lt;mode&gt;" with the integer value of EMode. GetClockMode
        /// reads it back from SVGP with pin field 3.
        /// </summary>
        public void SetClockMode(EMode mode)
        {
            string cmnd = "CPMS";

            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + ((int)mode) + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "SetModeSelect");
        }

        /// <summary>
        /// Another CPCP parameter write: parameter id STANDARD, third field 0, then the standard
        /// number in decimal.
        /// </summary>
        public void SetStandardMode(int standard)
        {
            string cmnd = "CPCP";
            string parameterType = ((uint)ComDefine.EUsbSwpParameters.STANDARD).ToString();

            string cmd = string.Concat(cmnd, SEPARATOR, m_couplerNumber, SEPARATOR, parameterType, SEPARATOR, 0, SEPARATOR, standard.ToString(), END_LINE);

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "SetStandardMode");
        }

        /// <summary>
        /// CPCP write of the MP_EMULATION parameter with the third field set to 1 (SetStandardMode
        /// and SetPullUpVoltageMode send 0 there). GetDeviceStarMode reads it back through CPGP.
        /// </summary>
        public void SetDeviceStarMode(EDeviceMode mode)
        {
            string cmnd = "CPCP";
            string parameterType = ((uint)ComDefine.EUsbSwpParameters.MP_EMULATION).ToString();

            string cmd = string.Concat(cmnd, SEPARATOR, m_couplerNumber, SEPARATOR, parameterType, SEPARATOR, 1, SEPARATOR, (int)mode, END_LINE);

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "SetDeviceStarMode");
        }


        /// <summary>
        /// REBO carries no coupler number and is sent without waiting for a reply. No answer is
        /// parsed and no error code is checked.
        /// </summary>
        public void Reboot()
        {
            string cmnd = "REBO";

            string cmd = cmnd + END_LINE;

            m_device.SendStringWithoutAnswer(cmd);
        }


        /// <summary>
        /// Retourne la tension appliquée en mV de la pin système Vcc.
        /// </summary>
        public int GetVcc()
        {
            // Sends "SVGP <coupler> <VCC_VOLTAGE> 0" with the pin field fixed at 0. It returns 0
            // when the reply has no argument or its first argument is not an integer; SetVin and
            // SetVout treat that 0 as a failed read.
            string cmnd = "SVGP";
            const int param = (int)ComDefine.EUsbSwpGetSetParameters.VCC_VOLTAGE;
            const byte pin = 0;

            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + param + SEPARATOR + pin + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "GetVcc");

            int iVcc = 0;
            // int.TryParse already leaves 0 in the out variable on failure, and the explicit reset
            // keeps that result visible. The same pattern recurs in each integer getter below.
            if (!(parsedanswer.GetArgs().Length > 0 && int.TryParse(parsedanswer.GetArgs()[0], out iVcc)))
            {
                iVcc = 0;
            }
            return iVcc;
        }

        /// <summary>
        /// Retourne la fréquence d'horloge appliqué en Hz.
        /// </summary>
        public int GetFrequency()
        {
            // The frequency is read from the TRIG_OUT pin's entry, the output SetFrequency
            // configures. It returns 0 when no integer comes back.
            string cmnd = "SVGP";
            const int param = (int)ComDefine.EUsbSwpGetSetParameters.FREQUENCY;
            const byte pin = (byte)ComDefine.EIoPicIc4.TRIG_OUT;

            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + param + SEPARATOR + pin + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "GetFrequency");

            int iFreq = 0;
            if (!(parsedanswer.GetArgs().Length > 0 && int.TryParse(parsedanswer.GetArgs()[0], out iFreq)))
            {
                iFreq = 0;
            }
            return iFreq;
        }

        /// <summary>
        /// Retourne la valeur du rapport cyclique du signal en %.
        /// </summary>
        public int GetDutyCycle()
        {
            // Reads the DUTY_CYCLE parameter of TRIG_OUT with SVGP and returns 0 when the reply
            // has no numeric argument.
            string cmnd = "SVGP";
            const int param = (int)ComDefine.EUsbSwpGetSetParameters.DUTY_CYCLE;
            const byte pin = (byte)ComDefine.EIoPicIc4.TRIG_OUT;

            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + param + SEPARATOR + pin + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "GetDutyCycle");

            int iDutyCycle = 0;
            if (!(parsedanswer.GetArgs().Length > 0 && int.TryParse(parsedanswer.GetArgs()[0], out iDutyCycle)))
            {
                iDutyCycle = 0;
            }
            return iDutyCycle;
        }

        /// <summary>
        /// Retourne la tension de sortie haute appliqué pour la pin spécifiée.
        /// </summary>
        public int GetVoh(byte pinNumber)
        {
            // Reads the high output level for pins 1 to 8 (sent as 0 to 7) and returns 0 when no
            // integer comes back.
            string cmnd = "SVGP";
            int param = (int)ComDefine.EUsbSwpGetSetParameters.HIGH_OUTPUT_VOLTAGE;
            if (pinNumber == 0 || pinNumber > 8)
            {
                throw new CMPException(EErrorCode.WrongCouplerPin, "CComConfig", "GetVoh(byte)");
            }

            byte p = (byte)(pinNumber - 1);

            // Pin 1 (index 0) asks for the VCC_VOLTAGE parameter instead of HIGH_OUTPUT_VOLTAGE.
            // GetVoh(1) therefore sends the same command as GetVcc and returns that reading.
            if (p == 0)
            {
                param = (int)ComDefine.EUsbSwpGetSetParameters.VCC_VOLTAGE;
            }

            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + param + SEPARATOR + p + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "GetVoh");

            int iVoh = 0;
            if (!(parsedanswer.GetArgs().Length > 0 && int.TryParse(parsedanswer.GetArgs()[0], out iVoh)))
            {
                iVoh = 0;
            }
            return iVoh;
        }

        /// <summary>
        /// Retourne la tension de sortie basse appliquée pour la pin spécifiée.
        /// </summary>
        public int GetVol(byte pinNumber)
        {
            // Unlike the other per-pin getters, pin 1 is rejected here as well, so only pins 2 to
            // 8 (indexes 1 to 7) reach the device.
            string cmnd = "SVGP";
            int param = (int)ComDefine.EUsbSwpGetSetParameters.LOW_OUTPUT_VOLTAGE;
            if (pinNumber == 0 || pinNumber == 1 || pinNumber > 8)
            {
                throw new CMPException(EErrorCode.WrongCouplerPin, "CComConfig", "GetVol(byte)");
            }

            byte p = (byte)(pinNumber - 1);
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + param + SEPARATOR + p + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "GetVol");

            int iVol = 0;
            if (!(parsedanswer.GetArgs().Length > 0 && int.TryParse(parsedanswer.GetArgs()[0], out iVol)))
            {
                iVol = 0;
            }
            return iVol;
        }
        
        /// <summary>
        /// Retourne la tension du seuil haut en entrée pour la pin spécifiée.
        /// </summary>
        public int GetVih(byte pinNumber)
        {
            // Reads the high input threshold stored by SetVin. Pins 1 to 8 map to 0 to 7, and a
            // missing or non-numeric reply gives 0.
            string cmnd = "SVGP";
            int param = (int)ComDefine.EUsbSwpGetSetParameters.HIGH_INPUT_VOLTAGE;
            if (pinNumber == 0 || pinNumber > 8)
            {
                throw new CMPException(EErrorCode.WrongCouplerPin, "CComConfig", "GetVih(byte)");
            }

            byte p = (byte)(pinNumber - 1);
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + param + SEPARATOR + p + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "GetVih");

            int iVih = 0;
            if (!(parsedanswer.GetArgs().Length > 0 && int.TryParse(parsedanswer.GetArgs()[0], out iVih)))
            {
                iVih = 0;
            }
            return iVih;
        }

        /// <summary>
        /// Retourne la tension du seuil bas en entrée pour la pin spécifiée.
        /// </summary>
        public int GetVil(byte pinNumber)
        {
            // Reads the low input threshold stored by SetVin. It follows the same pin mapping and
            // 0 fallback as GetVih.
            string cmnd = "SVGP";
            int param = (int)ComDefine.EUsbSwpGetSetParameters.LOW_INPUT_VOLTAGE;
            if (pinNumber == 0 || pinNumber > 8)
            {
                throw new CMPException(EErrorCode.WrongCouplerPin, "CComConfig", "GetVil(byte)");
            }

            byte p = (byte)(pinNumber - 1);
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + param + SEPARATOR + p + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "GetVil");

            int iVil = 0;
            if (!(parsedanswer.GetArgs().Length > 0 && int.TryParse(parsedanswer.GetArgs()[0], out iVil)))
            {
                iVil = 0;
            }
            return iVil;
        }

        /// <summary>
        /// Retourne la tension de pullup de la pin spécifiée.
        /// </summary>
        public int GetPuVoltage(byte pinNumber)
        {
            // Reads the PULL_UP_VOLTAGE parameter per pin, the value set by SetPullUpVoltage. It
            // returns 0 on a missing or non-numeric reply.
            string cmnd = "SVGP";
            int param = (int)ComDefine.EUsbSwpGetSetParameters.PULL_UP_VOLTAGE;
            if (pinNumber == 0 || pinNumber > 8)
            {
                throw new CMPException(EErrorCode.WrongCouplerPin, "CComConfig", "GetPuVoltage(byte)");
            }

            byte p = (byte)(pinNumber - 1);
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + param + SEPARATOR + p + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "GetPuVoltage");

            int iVcc = 0;
            if (!(parsedanswer.GetArgs().Length > 0 && int.TryParse(parsedanswer.GetArgs()[0], out iVcc)))
            {
                iVcc = 0;
            }
            return iVcc;
        }

        /// <summary>
        /// Retourne la valeur de la tension de pull-up du coupleur (Vpp.bc_outpu)
        /// </summary>
        public ComDefine.EPuMode GetPullUpVoltageMode()
        {
            // Unlike SVGP, CPGP carries only the parameter id, with no pin field. A missing or
            // non-numeric reply is mapped to enum value 0 instead of being raised.
            string cmnd = "CPGP";
            uint paramType = (uint)ComDefine.EUsbSwpParameters.PULLUP_VOLTAGE_MODE;
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + paramType + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "GetPullUpVoltageMode");

            int iMode;
            // Si coupleur = PIC3.0 et pas OK ce n'est pas une erreur.
            if (!(parsedanswer.GetArgs().Length > 0 && int.TryParse(parsedanswer.GetArgs()[0], out iMode)))
            {
                iMode = 0;
            }
            return (ComDefine.EPuMode)iMode;
        }

        /// <summary>
        /// Retourne la valeur de la résistance de pull-up en ohm utilisée sur la pin spécifiée.
        /// </summary>
        public int GetPuResistor(byte pinNumber)
        {
            // Reads the pull-up resistance in ohms per pin, the value SetPullUpResistor writes. It
            // returns 0 on a missing or non-numeric reply.
            string cmnd = "SVGP";
            int param = (int)ComDefine.EUsbSwpGetSetParameters.PULL_UP_RESISTOR;
            if (pinNumber == 0 || pinNumber > 8)
            {
                throw new CMPException(EErrorCode.WrongCouplerPin, "CComConfig", "GetPuResistor(byte)");
            }

            byte p = (byte)(pinNumber - 1);
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + param + SEPARATOR + p + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "GetPuResistor");

            int iRoh = 0;
            if (!(parsedanswer.GetArgs().Length > 0 && int.TryParse(parsedanswer.GetArgs()[0], out iRoh)))
            {
                iRoh = 0;
            }
            return iRoh;
        }

        /// <summary>
        /// Retourne la source d'horloge utilisée.
        /// </summary>
        public ComDefine.EClockSource GetClockSource()
        {
            // Reads CLOCK_SOURCE on the TRIG_OUT pin. A parsed integer is cast directly, so values
            // outside the enum's members come back unchanged; no integer gives InternalClock.
            string cmnd = "SVGP";
            int param = (int)ComDefine.EUsbSwpGetSetParameters.CLOCK_SOURCE;
            int pin = (int)ComDefine.EIoPicIc4.TRIG_OUT;
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + param + SEPARATOR + pin + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "GetClockSource");

            ComDefine.EClockSource source;
            if (parsedanswer.GetArgs().Length > 0 && int.TryParse(parsedanswer.GetArgs()[0], out int intSource))
            {
                source = (ComDefine.EClockSource)intSource;
            }
            else
            {
                source = ComDefine.EClockSource.InternalClock;
            }
            return source;
        }

        /// <summary>
        /// Retourne la valeur du temps de montée sur la pin spécifiée.
        /// </summary>
        public int GetRiseTime(byte pinNumber)
        {
            // Reads RISE_TIME for pins 1 to 8 (indexes 0 to 7) and returns 0 on a missing or
            // non-numeric reply.
            string cmnd = "SVGP";
            int param = (int)ComDefine.EUsbSwpGetSetParameters.RISE_TIME;
            if (pinNumber == 0 || pinNumber > 8)
            {
                throw new CMPException(EErrorCode.WrongCouplerPin, "CComConfig", "GetRiseTime(byte)");
            }
            
            byte p = (byte)(pinNumber - 1);
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + param + SEPARATOR + p + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "GetRiseTime");

            int iRise = 0;
            if (!(parsedanswer.GetArgs().Length > 0 && int.TryParse(parsedanswer.GetArgs()[0], out iRise)))
            {
                iRise = 0;
            }
            return iRise;
        }

        /// <summary>
        /// Retourne la valeur du temps de descente sur la pin spécifiée.
        /// </summary>
        public int GetFallTime(byte pinNumber)
        {
            // Reads FALL_TIME with the same pin mapping and 0 fallback as GetRiseTime.
            string cmnd = "SVGP";
            int param = (int)ComDefine.EUsbSwpGetSetParameters.FALL_TIME;
            if (pinNumber == 0 || pinNumber > 8)
            {
                throw new CMPException(EErrorCode.WrongCouplerPin, "CComConfig", "GetFallTime(byte)");
            }
            
            byte p = (byte)(pinNumber - 1);
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + param + SEPARATOR + p + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "GetFallTime");

            int iFall = 0;
            if (!(parsedanswer.GetArgs().Length > 0 && int.TryParse(parsedanswer.GetArgs()[0], out iFall)))
            {
                iFall = 0;
            }
            return iFall;
        }

        /// <summary>
        /// Retourne le protocole utilisé.
        /// </summary>
        public ComDefine.EInternalProcotols GetProtocol()
        {
            // The pin field is fixed at 6, the same pin SetIout accepts. A reply without an
            // integer yields Iso, and any parsed integer is cast to the enum unchecked.
            string cmnd = "SVGP";
            int param = (int)ComDefine.EUsbSwpGetSetParameters.PROTOCOLS;
            int pin = 6;
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + param + SEPARATOR + pin + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "GetProtocol");

            int intProtocol;
            ComDefine.EInternalProcotols protocol;
            if (parsedanswer.GetArgs().Length > 0 && int.TryParse(parsedanswer.GetArgs()[0], out intProtocol))
            {
                protocol = (ComDefine.EInternalProcotols)intProtocol;
            }
            else
            {
                protocol = ComDefine.EInternalProcotols.Iso;
            }
            return protocol;
        }

        /// <summary>
        /// Retourne le courant pour un signal haut en sortie de la pin spécifiée.
        /// </summary>
        public int GetIoh(byte pinNumber)
        {
            // Reads HIGH_OUTPUT_CURRENT for pins 1 to 8 and returns 0 when no integer comes back.
            string cmnd = "SVGP";
            int param = (int)ComDefine.EUsbSwpGetSetParameters.HIGH_OUTPUT_CURRENT;
            if (pinNumber == 0 || pinNumber > 8)
            {
                throw new CMPException(EErrorCode.WrongCouplerPin, "CComConfig", "GetIih(byte)");
            }

            byte p = (byte)(pinNumber - 1);
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + param + SEPARATOR + p + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "GetIih");

            int iIoh = 0;
            if (!(parsedanswer.GetArgs().Length > 0 && int.TryParse(parsedanswer.GetArgs()[0], out iIoh)))
            {
                iIoh = 0;
            }
            return iIoh;
        }

        /// <summary>
        /// Retourne le courant pour un signal bas en sortie de la pin spécifiée.
        /// </summary>
        public int GetIol(byte pinNumber)
        {
            // Reads LOW_OUTPUT_CURRENT with the same mapping and fallback as GetIoh.
            string cmnd = "SVGP";
            int param = (int)ComDefine.EUsbSwpGetSetParameters.LOW_OUTPUT_CURRENT;
            if (pinNumber == 0 || pinNumber > 8)
            {
                throw new CMPException(EErrorCode.WrongCouplerPin, "CComConfig", "GetIil(byte)");
            }

            byte p = (byte)(pinNumber - 1);
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + param + SEPARATOR + p + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "GetIil");

            int iIol = 0;
            if (!(parsedanswer.GetArgs().Length > 0 && int.TryParse(parsedanswer.GetArgs()[0], out iIol)))
            {
                iIol = 0;
            }
            return iIol;
        }

        /// <summary>
        /// Demande l'usage interne ou externe de l'horloge.
        /// </summary>
        public EMode GetClockMode()
        {
            // The pin field is fixed at 3. With a null connection nothing is sent and Synchronous
            // is returned; the same default stands when the reply has no integer argument.
            string cmnd = "SVGP";
            int param = (int)ComDefine.EUsbSwpGetSetParameters.FREQUENCY_MODE;
            int pin = 3;
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + param + SEPARATOR + pin + END_LINE;
            EMode mode = EMode.Synchronous;
            if (m_device != null)
            {
                string answer = m_device.SendString(cmd);

                CParseResult parsedanswer = CParser.Parse(answer);

                CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "GetClockSource");
             

                int intMode;
                if (parsedanswer.GetArgs().Length > 0 && int.TryParse(parsedanswer.GetArgs()[0], out intMode))
                {
                    mode = (EMode)intMode;
                }
            }
            return mode;
        }

        /// <summary>
        /// Retourne le mode de communication du coupleur Mini Link
        /// </summary>
        public EDeviceMode GetDeviceStarMode()
        {
            // Reads the MP_EMULATION parameter written by SetDeviceStarMode, using CPGP with no
            // pin field.
            string cmnd = "CPGP";
            int paramType = (int)ComDefine.EUsbSwpParameters.MP_EMULATION; // mode MP emulation
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + paramType + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "GetDeviceStarMode");
            // MP300 is the default both before parsing and in the else branch. Any parsed integer,
            // defined in EDeviceMode or not, replaces it.
            EDeviceMode mode = EDeviceMode.MP300;
            int intProtocol;
            if (parsedanswer.GetArgs().Length > 0 && int.TryParse(parsedanswer.GetArgs()[0], out intProtocol))
            {
                mode = (EDeviceMode)intProtocol;
            }
            else
            {
                mode = EDeviceMode.MP300;
            }
            return mode;
        }
        
        /// <summary>
        /// Retourne le mode de compatibilité du coupleur
        /// </summary>
        public bool GetDeviceCompatibilityMode()
        {
            // Reads the COMPATIBILITY_MODE parameter with CPGP.
            string cmnd = "CPGP";
            int paramType = (int)ComDefine.EUsbSwpParameters.COMPATIBILITY_MODE;
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + paramType + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "GetDeviceCompatibilityMode");
            // Returns true only when the first argument parses to exactly 1. Values 0 or 2, a
            // non-numeric argument or an empty reply all give false.
            return (parsedanswer.GetArgs().Length > 0 && int.TryParse(parsedanswer.GetArgs()[0], out int intProtocol) && 1 == intProtocol);
        }

        /// <summary>
        /// Set Threshold of sensitivity.
        /// </summary>
        public void SetSwpThreshold(int threshold)
        {
            // SWTH threshold write. Errors are reported under the ComSwp context rather than
            // ComConfig.
            string cmnd = "SWTH";

            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + threshold + END_LINE;

            string answer = m_device.SendString(cmd);

            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComSwp, "SelectThreshold");
        }

        /// <summary>
        /// Set the baudrate.
        /// </summary>
        public void SetSwpBaudrate(int baudrate)
        {
            // Baud rate is sent as a plain decimal with SWBR, with no check; errors are reported
            // under ComSwp.
            string cmnd = "SWBR";

            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + baudrate + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComSwp, "SelectBaudrate");
        }

        /// <summary>
        /// Sends the two symbol durations and their unit in that order: "SWMO &lt;coupler&gt;
        /// &lt;duration0&gt; &lt;duration1&gt; &lt;unit&gt;".
        /// </summary>
        public void SetSwpModulation(int duration0, int duration1, int unit)
        {
            string cmnd = "SWMO";

            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + duration0 + SEPARATOR + duration1 + SEPARATOR + unit + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComSwp, "SetSwpModulation");
        }

        /// <summary>
        /// SWCP write of the VC6 parameter: parameter id, the ESwpVc6 level, then a fixed 0.
        /// </summary>
        public void SetSwpOutputVoltage(ESwpVc6 level)
        {
            string cmnd = "SWCP";
            int param = (int)ComDefine.EUsbSwpParameters.VC6;
            int protocol = 0;

            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + param + SEPARATOR + (int)level + SEPARATOR + protocol + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComSwp, "SetSwpOutputVoltage");
        }

        /// <summary>
        /// Reads VC6 back with SWGP, sending 1 in the field that is 0 in the write. It returns 0
        /// when no integer comes back, and errors go to the ComConfig context.
        /// </summary>
        public int GetSwpOutputVoltage()
        {
            string cmnd = "SWGP";
            int param = (int)ComDefine.EUsbSwpParameters.VC6;
            int protocol = 1;

            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + param + SEPARATOR + protocol + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "GetSwpOutputVoltage");

            int iVcc = 0;
            if (!(parsedanswer.GetArgs().Length > 0 && int.TryParse(parsedanswer.GetArgs()[0], out iVcc)))
            {
                iVcc = 0;
            }
            return iVcc;
        }
        #endregion

        #region Contactless

        #region MP SpyMode
        /// <summary>
        /// Spy sensitivity is passed as a percentage to LGSS, unscaled.
        /// </summary>
        public void SetSpySensitivity(int threshold_percent)
        {
            string cmnd = "LGSS";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + threshold_percent + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "SetSpySensitivity");
        }
        
        #endregion

        #region MP301

        /// <summary>
        /// Paramétrage du champ. Unité est en pourcent.
        /// </summary>
        public void SetFieldStrength(int Field)
        {
            // Fixes the unit field to EClFieldUnit.Percent, so Field is read as a percentage. The
            // two-argument overload lets the caller choose the unit code.
            const EClFieldUnit unit = EClFieldUnit.Percent;
            string cmnd = "CLFS";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + ((int)unit) + SEPARATOR + Field + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "SetFieldStrength");
        }

        /// <summary>
        /// Paramétrage du champ. Unité est  en V/M.
        /// </summary>
        /// <param name="PowerCode">0 : unité V/m x 10
        ///                         1 : rms A/m x 100 </param>
        /// <param name="Field">valeur du paramètre</param>
        public void SetFieldStrength(int PowerCode, int Field)
        {
            // PowerCode is sent as given in the unit field. Per the remarks above, 0 means V/m ×
            // 10 and 1 means rms A/m × 100, so 1.5 A/m is passed as code 1 with Field 150.
            string cmnd = "CLFS";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + PowerCode + SEPARATOR + Field + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "SetFieldStrength");
        }

        /// <summary>
        /// Indicates if the Emd Handling is turned on or off.
        /// </summary>
        public bool EmdHandling
        {
            // Every read or write is a device exchange. Reading goes through
            // GetProtocolParameters, so a missing or non-numeric reply throws instead of
            // defaulting, and any nonzero value counts as enabled. Writing sends 1 or 0.
            get { return GetProtocolParameters((uint)ComIsoCl.EIsoClProtocol.StopInIsoClCollision) == 0 ? false : true; }
            set { ChangeProtocolParameters((uint)ComIsoCl.EIsoClProtocol.StopInIsoClCollision, value ? (uint)1 : (uint)0); }
        }

        /// <summary>
        /// Unlike the SVGP getters, this one does not fall back to a default. An empty reply throws
        /// GeneralError "Unexpected answer", and a first argument that uint.TryParse rejects, such
        /// as a negative or hex value, throws GeneralError "Parse error".
        /// </summary>
        public virtual uint GetProtocolParameters(uint paramType)
        {
            string cmnd = "CLGP";

            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + paramType + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComIsoCl, "GetProtocolParameters. ParamType = " + paramType);

            string[] args = parsedanswer.GetArgs();
            if (args != null && args.Length > 0)
            {
                string strParamValue = args[0];
                if (uint.TryParse(strParamValue, out uint uiParamValue))
                {
                    return uiParamValue;
                }
                else
                {
                    throw new CMPException(EErrorCode.GeneralError, "CComConfig", "GetProtocolParameters. ParamType = " + paramType, null, "Parse error");
                }
            }
            else
            {
                throw new CMPException(EErrorCode.GeneralError, "CComConfig", "GetProtocolParameters. ParamType = " + paramType, null, "Unexpected answer");
            }
        }

        /// <summary>
        /// Sends "CLCP &lt;coupler&gt; &lt;paramType&gt; 4 &lt;value&gt;" with the unit field
        /// always 4.
        /// </summary>
        public virtual void ChangeProtocolParameters(uint paramType, uint paramValue)
        {
            string cmd;
            string cmnd = "CLCP";

            const uint unit = 4;
            // Recalibration and SpyAdjustement values are sent as eight uppercase hex digits;
            // every other parameter goes out in decimal. For 255 that is "000000FF" versus "255".
            if (paramType == (uint)ComIsoCl.EIsoClProtocol.Recalibration || paramType == (uint)ComIsoCl.EIsoClProtocol.SpyAdjustement)
            {
                cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + paramType + SEPARATOR + unit + SEPARATOR + paramValue.ToString("X08") + END_LINE;
            }
            else
            {
                cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + paramType + SEPARATOR + unit + SEPARATOR + paramValue + END_LINE;
            }

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComIsoCl, "ChangeProtocolParameters. ParamType = " + paramType);
        }

        /// <summary>
        /// Modifie la pente du front de montée du champ
        /// </summary>
        /// <param name="FieldRiseTime">valeur de la pente en ns</param>
        public void SetFieldRiseTime(int FieldRiseTime)
        {
            // Field rise slope in ns, sent as the single argument of SRFS.
            string cmnd = "SRFS";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + FieldRiseTime + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "SetFieldRiseTime");
        }

        /// <summary>
        /// CLAS carries the ASK value unscaled. SetAskModulationPerThousand offers a finer unit
        /// through a separate mnemonic.
        /// </summary>
        public void SetAskModulation(int AskValue)
        {
            string cmnd = "CLAS";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + AskValue + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "SetAskModulation");
        }

        /// <summary>
        /// Same setting as SetAskModulation but through CLAT, whose value is expressed in
        /// thousandths.
        /// </summary>
        public void SetAskModulationPerThousand(int AskValueThousand)
        {
            string cmnd = "CLAT";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + AskValueThousand + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "SetAskModulationPerThousand");
        }

        /// <summary>
        /// ForceStatus is sent as given to CLFA; the device decides which values it accepts.
        /// </summary>
        public void ForceAskModulation(int ForceStatus)
        {
            string cmnd = "CLFA";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + ForceStatus + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "ForceAskModulation");
        }

        public void SetSensitivityThreshold(int pcdValue, int piccValue)
        {
            // Sends "SNSY <coupler> <pcdValue> 0", with the second threshold field always 0.
            string cmnd = "SNSY";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + pcdValue + SEPARATOR + 0 + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "SetThresholdSensitivity");
        }

        /// <summary>
        /// The card type goes out as the integer value of EClCardType.
        /// </summary>
        public void SetCardType(EClCardType CardType)
        {
            string cmnd = "CLTY";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + (int)CardType + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "SetCardType");
        }

        /// <summary>
        /// Pause width for CLPS, sent as passed.
        /// </summary>
        public void SetPauseWidth(int PauseWidthValue)
        {
            string cmnd = "CLPS";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + PauseWidthValue + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "SetPauseWidth");
        }

        /// <summary>
        /// Vicinity variant of the pause width, with its own mnemonic CLPV.
        /// </summary>
        public void SetPauseWidthVicinity(int pauseWidthValue)
        {
            string cmnd = "CLPV";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + pauseWidthValue + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "SetPauseWidthVicinity");
        }

        /// <summary>
        /// Both rates travel in one CLDR command, transmit first then receive, each as its enum
        /// integer.
        /// </summary>
        public void SetDataRate(EClDataRateTx DataRateTx, EClDataRateRx DataRateRx)
        {
            string cmnd = "CLDR";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + (int)DataRateTx + SEPARATOR + (int)DataRateRx + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "SetDataRate");
        }

        /// <summary>
        /// Paramétrage de la fréquence du signal transmis pour tous les mode de communication hors type A.
        /// </summary>
        public void SetCarrier(int carrierValue)
        {
            // The carrier value goes straight into CLFQ, unscaled.
            string cmnd = "CLFQ";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + carrierValue + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "SetCarrier");
        }

        /// <summary>
        /// Modifie la pente du front de montée du signal de Trig In
        /// </summary>
        /// <param name="RiseFallTimeValue">Valeur de la pente en ns</param>
        public void SetRiseFallTime(int RiseFallTimeValue)
        {
            // One slope value for SRFT. The per-pin SetRiseFallTimes uses SVRT with separate rise
            // and fall values.
            string cmnd = "SRFT";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + RiseFallTimeValue + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "SetRiseFallTime");
        }

        /// <summary>
        /// Modifie la pente de front de montée et descente du signal de RF (Type A)
        /// </summary>
        /// <param name="FallTimeValue">Valeur de la pente de descente en ns</param>
        /// <param name="RiseTimeValue">Valeur de la pente de montée en ns</param>
        public void SetFallAndRiseTime(int FallTimeValue, int RiseTimeValue)
        {
            // The wire order is fall time before rise time. This is the reverse of
            // SetRiseFallTimes, so swapped arguments go unnoticed by the compiler.
            string cmnd = "SFRT";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + FallTimeValue + SEPARATOR + RiseTimeValue + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "SetFallAndRiseTime");
        }

        /// <summary>
        /// CLSD writes one default parameter for a card type. The unit field is always
        /// EClParameterSettingUnit.Value and the value follows in decimal.
        /// </summary>
        public void SetClDefaultParameters(EClCardType cardType, EClIdDefaultParameters idParameter, int value)
        {
            string cmnd = "CLSD";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR
                                 + ((int)cardType) + SEPARATOR + ((int)idParameter) + SEPARATOR + (int)EClParameterSettingUnit.Value + SEPARATOR
                                 + value + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "SetDefaultParameters");
        }

        public int GetClDefaultParameters(EClCardType cardType, EClIdDefaultParameters idParameter)
        {
            // Reads the default written by SetClDefaultParameters for the same card type and id.
            // It returns 0 when the reply has no integer argument.
            string cmnd = "CLGD";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR
                                 + ((int)cardType) + SEPARATOR + ((int)idParameter) + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "GetDefaultParameters");

            int iParameter = 0;
            if (!(parsedanswer.GetArgs().Length > 0 && int.TryParse(parsedanswer.GetArgs()[0], out iParameter)))
            {
                iParameter = 0;
            }
            return iParameter;
        }

        public void SetRelay(byte onOff)
        {
            string cmnd = "CLRL";
            // A fixed field of 1 precedes the on/off byte, giving "CLRL <coupler> 1 <onOff>".
            const byte CLRL_VALUE = 1;
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + CLRL_VALUE + SEPARATOR + onOff + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "SetRelay");
        }

        public void OpenChannel(int spyMode)
        {
            // CHOP opens the channel with the given spy mode. CloseChannel sends the matching CHCL
            // with no argument.
            string cmnd = "CHOP";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + spyMode + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "OpenChannel");
        }

        public void CloseChannel()
        {
            // Takes no argument beyond the coupler number.
            string cmnd = "CHCL";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "CloseChannel");
        }

        public void ActivateSeparatedRx(int IsActivated)
        {
            // IsActivated is sent as an integer rather than a bool, so the caller chooses the
            // exact value.
            string cmnd = "SLRX";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + IsActivated + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "ActivateSeparatedRx");
        }

        public void AdjustRxChannel()
        {
            // ADRX sends no parameter; any adjustment values come from the device side.
            string cmnd = "ADRX";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "AdjustRxChannel");
        }

        public void SetExternRxThreshold(int rxThreshold)
        {
            string cmnd = "XX02";
            // Generic XX02 write with sub-code 27. The threshold is converted to hex text by
            // CHexTools.IntToHex before sending.
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + 27 + SEPARATOR + CHexTools.IntToHex(rxThreshold) + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "SetExternRxThreshold");
        }

        public void SetExternalRxGain(int gain)
        {
            string cmnd = "XX02";
            // Same XX02 mechanism with sub-code 28 and a hex-encoded gain. GetExternalRxGain reads
            // it back with sub-code 29.
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + 28 + SEPARATOR + CHexTools.IntToHex(gain) + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "SetExternalRxGain");
        }

        public int GetExternalRxGain()
        {
            string cmnd = "XX02";
            // The read request carries sub-code 29 and a placeholder 0.
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + 29 + SEPARATOR + 0 + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "GetExternalRxGain");

            string[] arguments = parsedanswer.GetArgs();
            int gain = 0;
            // The gain is the second reply argument, decoded from hex. A reply with fewer than two
            // arguments yields 0.
            if (arguments.Length > 1)
            {
                gain = CHexTools.HexToInt(arguments[1]);
            }
            return gain;
        }

        public void SetLoadModulation(int amplitude, int angle, int forceModulation)
        {
            string cmnd = "CLLM";

            // Amplitude, angle and the force flag are followed by a fixed trailing 0 field.
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + amplitude + SEPARATOR + angle + SEPARATOR + forceModulation + SEPARATOR + 0 + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "SetLoadModulation");
        }

        public void SetModulationShape(int fallingPointsCount, int risingPointsCount, string pointsFallingEdge, string pointsRisingEdge)
        {
            string cmnd = "CLSH";
            // The counts precede the point lists, and the point strings are inserted verbatim. The
            // caller must format each list to match its count, because the arguments are only
            // joined by single spaces.
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + fallingPointsCount.ToString() + SEPARATOR
                                 + risingPointsCount.ToString() + SEPARATOR + pointsFallingEdge + SEPARATOR + pointsRisingEdge + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "SetModulationShape");
        }

        public void SelectModulationGeneration(int mode)
        {
            // The generation mode goes out as an integer to CLMG.
            string cmnd = "CLMG";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + mode + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "SelectModulationGeneration");
        }

        public void SetDeafTime(int deafTime)
        {
            string cmnd = "CLDT";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + deafTime + END_LINE;
            // With a null connection the call returns silently, without sending or reporting
            // anything.
            if (m_device != null)
            {
                string answer = m_device.SendString(cmd);
                CParseResult parsedanswer = CParser.Parse(answer);
                CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "SetDeafTime");
            }
        }

        public void SelectLoadAntennaNfc(ELoadAntennaNfc load)
        {
            string cmnd = "NF24";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + (int)load + END_LINE;
            // Null-connection calls are silently skipped. Otherwise the ELoadAntennaNfc value is
            // sent as an integer with NF24.
            if (m_device != null)
            {
                string answer = m_device.SendString(cmd);
                CParseResult parsedanswer = CParser.Parse(answer);
                CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "SelectLoadAntennaNfc");
            }
        }

        public void SelectInputImpedanceAnalogIn(EAnalogInImpedance impedance)
        {
            string cmnd = "SLIP";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + (int)impedance + END_LINE;
            // Same null-skip behaviour as SelectLoadAntennaNfc. The impedance goes out as its enum
            // integer.
            if (m_device != null)
            {
                string answer = m_device.SendString(cmd);
                CParseResult parsedanswer = CParser.Parse(answer);
                CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ContactLessComConfig, "SelectInputImpedanceAnalogIn");
            }
        }

        #endregion

        #region MP302

        /// <summary>
        /// Allumer une led de l'Idstudio. self_couplerNumber : le numéro de la led (valeur de 1 a 13) dont on souhaite changer la couleur
        /// </summary>
        public void SetCouplerLed(int ledNum, int color)
        {
            // Sends LDC2 with the LED number and colour. The reply is parsed but its error code is
            // never passed to CErrorManager, so a rejected LED number raises nothing here.
            string cmnd = "LDC2";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + ledNum + SEPARATOR + color + END_LINE;

            string answer = m_device.SendString(cmd);
            CParser.Parse(answer);
        }

        /// <summary>
        /// Attendre un certain temps (en millisecondes).
        /// </summary>
        public void DoTempo(int TempoValue)
        {
            // Clearing first means an abort requested before the call has no effect.
            m_abordTempo = false;

            const int maxSleepDuration = 2000;

            // Waits of up to 2000 ms are one uninterruptible sleep. A negative value goes straight
            // to Thread.Sleep, where -1 waits forever and other negatives throw
            // ArgumentOutOfRangeException.
            if (TempoValue <= maxSleepDuration)
            {
                Thread.Sleep(TempoValue);
            }
            else
            {
                // Longer waits are split into 2000 ms chunks plus a remainder, checking the abort
                // flag before each chunk. For 4500 ms this gives two 2000 ms sleeps and then 500
                // ms.
                int sleepCount = TempoValue / maxSleepDuration;
                for (int i = 0; i < sleepCount; i++)
                {
                    // An abort is seen only between chunks, so it can take up to 2000 ms to act.
                    // Returning clears the flag for the next call.
                    if (m_abordTempo)
                    {
                        m_abordTempo = false;
                        return;
                    }

                    Thread.Sleep(maxSleepDuration);
                }

                // The remainder sleep runs without an abort check. For an exact multiple such as
                // 6000 ms it is Thread.Sleep(0).
                Thread.Sleep(TempoValue % maxSleepDuration);
            }

            m_abordTempo = false;
        }

        public void IRQReset()
        {
            // Sends IRQR with no argument and reports errors under the Miscalleneous context.
            string cmnd = "IRQR";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.Miscalleneous, "IRQReset");
        }

        public EPins IRQGet()
        {
            // Starts empty, so a reply without an argument, or with one that is not hex, returns
            // no pins.
            EPins result = 0;
            string cmnd = "IRQG";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.Miscalleneous, "IRQGet");

            int intResult = 0;
            // The status is parsed as hexadecimal. "0C" is 12, setting bits 2 and 3: DigMute plus
            // Osc, widened further by the soft-mute rule below.
            if (parsedanswer.GetArgs().Length > 0 && int.TryParse(parsedanswer.GetArgs()[0], System.Globalization.NumberStyles.HexNumber, null, out intResult))
            {
                // LO (Bit 0)
                if ((intResult & 0x01) != 0) result |= EPins.A0;
                // HI (Bit 1)
                if ((intResult & 0x02) != 0) result |= EPins.A1;
                // Soft MUTE
                if ((intResult & 0x04) != 0)
                {
                    // The soft-mute bit always adds DigMute. For any resource id other than 82 or
                    // 131 it also sets A1, Osc, Iip and Chi, even when their own bits are clear.
                    // With id 82, a status of 0x04 gives DigMute alone.
                    result |= EPins.DigMute;
                    if (m_resourceID != 82 && m_resourceID != 131)
                    {
                        result |= EPins.A1 | EPins.Osc | EPins.Iip | EPins.Chi | EPins.PotHi;
                    }
                }
                // OSC. (Bit 3)
                if ((intResult & 0x08) != 0) result |= EPins.Osc;
                // IIP3 (Bit 4 or 5)
                if ((intResult & 0x10) != 0 || (intResult & 0x20) != 0) result |= EPins.Iip;
                // CHI (Bit 6)
                if ((intResult & 0x40) != 0) result |= EPins.Chi;
                // OTR (Bit 7)
                if ((intResult & 0x80) != 0) result |= EPins.PotHi;
            }
            // Bits 4 and 5 both map to Iip, so 0x10, 0x20 and 0x30 give the same result.
            return result;
        }
        #endregion

        #endregion

        #region TriggerOut

        public void WriteOutput1Contactless(int config, int value)
        {
            // Delegates to WriteOutputContactless with TRIGOUT1. That target uses mnemonic CLTO
            // and reports errors as WriteOutput1Contactless.
            WriteOutputContactless(config, value, (int)ComDefine.EUsbSwpOutput.TRIGOUT1, "WriteOutput1Contactless");
        }

        public void WriteOutput2Contactless(int config, int value)
        {
            // Same path for TRIGOUT2, whose mnemonic is CLT followed by that enum member's integer
            // value.
            WriteOutputContactless(config, value, (int)ComDefine.EUsbSwpOutput.TRIGOUT2, "WriteOutput2Contactless");
        }

        public void WriteOutput3Contactless(int config, int value)
        {
            // Same path for TRIGOUT3, naming the mnemonic after TRIGOUT3's integer value.
            WriteOutputContactless(config, value, (int)ComDefine.EUsbSwpOutput.TRIGOUT3, "WriteOutput3Contactless");
        }

        private void WriteOutputContactless(int config, int value, int triggerOutNumber, string functionName)
        {
            // TRIGOUT1 maps to "CLTO". Any other output appends its numeric value to "CLT", so the
            // mnemonic follows the enum's numbering.
            string cmnd = "CLT";
            if (triggerOutNumber == (int)ComDefine.EUsbSwpOutput.TRIGOUT1)
            {
                cmnd += "O";
            }
            else
            {
                cmnd += triggerOutNumber;
            }

            // Config and value follow the coupler number: "<mnemonic> <coupler> <config> <value>".
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + config + SEPARATOR + value + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, functionName);
        }

        public void WriteOutput(int output, int state)
        {
            // TTWR sets an output to a state. Errors are reported under ComIso, and
            // PulseTriggerOut relies on a WrongCouplerPin error surfacing from here.
            string cmnd = "TTWR";

            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + output + SEPARATOR + state + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComIso, "WriteOutput");
        }

        public int ReadInputOutput(int output)
        {
            // Reads with TTRE and takes the second reply argument, not the first.
            string cmnd = "TTRE";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + output + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComIso, "ReadInputOutput");

            string[] arguments = parsedanswer.GetArgs();
            int result = 0;

            if (arguments.Length > 1)
            {
                // int.Parse throws FormatException on a non-numeric second argument. A reply with
                // one argument or none returns 0.
                result = int.Parse(arguments[1]);
            }

            return result;
        }

        public void SetMeasurementMode(int mode)
        {
            // The measurement mode is passed straight to MSST as an integer.
            string cmnd = "MSST";

            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + mode + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "SetMeasurementMode");
        }

        #endregion

        #region USB

        public void SelectUsbIcSpyMode(int activate, int mode)
        {
            // Sends LGUI with the activation flag and mode.
            string cmnd = "LGUI";
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + activate + SEPARATOR + mode + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "SelectUsbIcSpyMode");

            // Mode 0 blocks later SelectUsbInputVoltage calls; any other mode allows them. The
            // flag is written after the error check, so if that check raises, the previous setting
            // stays.
            if (mode == 0)
            {
                m_enableUsbInputVoltage = false;
            }
            else
            {
                m_enableUsbInputVoltage = true;
            }
        }

        public void SelectUsbInputVoltage(int vi)
        {
            // While the gate is closed the call returns without sending UVIS and without any
            // error.
            if (m_enableUsbInputVoltage)
            {
                string cmnd = "UVIS";

                string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + vi + END_LINE;

                string answer = m_device.SendString(cmd);
                CParseResult parsedanswer = CParser.Parse(answer);

                CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "SelectUsbInputVoltage");
            }
        }

        /// <summary>
        /// Puslse the COM TriggerOut pin. Handle Contactless boards.
        /// </summary>
        public void PulseTriggerOut()
        {
            // Pulses TRIG_OUT low then high with two TTWR writes, in that order.
            try
            {
                this.WriteOutput(CAuxiliarySignalState.TRIG_OUT.Value, 0);
                this.WriteOutput(CAuxiliarySignalState.TRIG_OUT.Value, 1);
            }
            catch (CMP300Exception ex)
            {
                // A WrongCouplerPin rejection is caught, and the same 0-then-1 pulse is sent
                // through the TRIGOUT2 contactless command with config 1. If the first write
                // succeeded and the second was rejected, the fallback still sends both writes.
                if (ex.ErrorCode == (int)EErrorCode.WrongCouplerPin)
                {
                    // Contactless boards
                    this.WriteOutput2Contactless(1, 0);
                    this.WriteOutput2Contactless(1, 1);
                }
                else
                {
                    // Any other CMP300Exception is rethrown with its stack intact. Other exception
                    // types are not caught at all.
                    throw;
                }
            }
        }
        #endregion

        #region Miscellaneous

        /// <summary>
        /// Starts the embedded application on the firmware. 
        /// </summary>
        /// <param name="parameters">Parameters of the embedded application.</param>
        /// <returns>Answer of the embedded application.</returns>
        public EmbeddedApplicationReturn LaunchEmbeddedApplication(EmbeddedApplicationParameters parameters)
        {
            // Passes null as the intermediate-message callback.
            return this.LaunchEmbeddedApplication(parameters, null);
        }

        /// <summary>
        /// Starts the embedded application on the firmware. 
        /// </summary>
        /// <param name="parameters">Parameters of the embedded application.</param>
        /// <param name="intermediateMessageAction">Action called by incoming intermediate messages.</param>
        /// <returns>Answer of the embedded application.</returns>
        public EmbeddedApplicationReturn LaunchEmbeddedApplication(EmbeddedApplicationParameters parameters, Action<string> intermediateMessageAction)
        {
            // Prepare command.
            if (parameters == null)
            {
                // A null parameters object is rejected before the connection is checked.
                throw new ArgumentNullException("parameters", "LaunchEmbeddedApplication: parameters cannot be null.");
            }

            // Without a connection an empty EmbeddedApplicationReturn comes back and nothing is
            // sent.
            if (m_device == null)
            {
                return new EmbeddedApplicationReturn();
            }

            // Send command.
            string answer = m_device.SendString(parameters.ToString(), "APGO", intermediateMessageAction);

            // Check data.
            if (!string.IsNullOrWhiteSpace(answer))
            {
                // Extract last answer.
                int index = answer.LastIndexOf("APGO", StringComparison.Ordinal);
                // The reply can hold intermediate output before the final status. Only the text
                // from the last "APGO" on is parsed for the error code; if "APGO" never appears,
                // no error check runs.
                if (index > -1)
                {
                    string lastAnswer = answer.Substring(index);
                    CParseResult parsedAnswer = CParser.Parse(lastAnswer);
                    CErrorManager.ManageErrorCode(parsedAnswer.ErrorCode, CErrorManager.ComConfig, "LaunchEmbeddedApplication");
                }

                // Retrieve the messages sent by embedded app to PC
                string message = answer.Replace("APGO 0000", "").Trim();

                // The message returned is the whole reply with every "APGO 0000" removed and the
                // ends trimmed. Intermediate text therefore stays in it.
                return new EmbeddedApplicationReturn(message);
            }


            return new EmbeddedApplicationReturn();
        }

        /// <summary>
        /// Send a message to the embedded application when the emebedded application is running
        /// </summary>
        /// <param name="message">Message to send.</param>
        public void SendMessageToEmbeddedApplication(string message)
        {
            // If the string ends with \\r, replace it with \r
            if (message.EndsWith(@"\r"))
            {
                // A literal backslash-r typed as two characters is turned into a real carriage
                // return. "abc\r" written with a visible backslash becomes "abc" plus CR.
                message = message.Remove(message.Length - 2);
                message = message.Insert(message.Length, "\r");
            }
            // Without a connection the message is dropped silently, after the backslash-r
            // conversion above.
            if (m_device != null)
            {
                // Add \r and \n if needed.
                if (message.EndsWith("\r"))
                {
                    // A message ending in CR gets only LF added. The else branch adds CRLF only
                    // when the text does not already end with CRLF, so "abc" becomes "abc\r\n" and
                    // an existing "\r\n" is left alone.
                    message = message + "\n";
                }
                else if (!message.EndsWith("\r\n"))
                {
                    message = message + "\r\n";
                }

                // Sent without waiting for an answer, so no status is parsed or checked here.
                m_device.SendStringWithoutAnswerNoLock(message);
            }
        }

        /// <summary>
        /// Get the infomration of the firmwareby asking them one by one
        /// </summary>
        /// <param name="fileName">fileName for which information are required.</param>
        /// <returns>FileName information, null if the file is not found on the board.</returns>
        public EmbeddedFileInformation GetFileInformation(string fileName)
        {
            // With no connection an empty EmbeddedFileInformation is returned instead of null.
            if (m_device == null)
            {
                return new EmbeddedFileInformation();
            }

            // Prepare command.
            bool go = true;
            // The loop ends only when a returned entry's ApplicationName equals fileName, compared
            // ordinally and case-sensitively. An error reported by the inner call ends it with an
            // exception.
            EmbeddedFileInformation info2Return = null;
            bool firstCall = true;
            do
            {
                // The first request sends APGD with flag 0 and every later one sends flag 1, so
                // entries are read one per round trip.
                EmbeddedFileInformation info = this.GetFileInformation(firstCall);
                if (!string.IsNullOrWhiteSpace(info.ApplicationName) && info.ApplicationName.Equals(fileName))
                {
                    info2Return = info;
                    go = false;
                }

                firstCall = false;
            }
            while (go);

            return info2Return;
        }

        /// <summary>
        /// Ask the firmware for the different files to find. Cannot check on the filename. 
        /// </summary>
        /// <param name="firstCall">True if first incomming call, false else.</param>
        public EmbeddedFileInformation GetFileInformation(bool firstCall)
        {
            // Prepare command.
            string command = "APGD" + (firstCall ? " 0" : " 1") + END_LINE;

            // Send command.
            string answer = m_device.SendString(command);

            // Extract last answer.
            CParseResult parsedanswer = CParser.Parse(answer);
            // The flag is 0 on the first call and 1 afterwards, as driven by
            // GetFileInformation(string). APGD carries no coupler number.
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, CErrorManager.ComConfig, "GetFileInformation");

            // Removes the "APGD 0000" status prefix. EmbeddedFileInformation parses the trimmed
            // rest.
            string strippedAnswer = answer.Replace("APGD 0000", "").Trim();
            return new EmbeddedFileInformation(strippedAnswer);
        }

        /// <summary> 
        /// Set the autostart application name.
        /// </summary>
        /// <param name="applicationName">Application filename to autostart at device startup.</param>
        /// <param name="autostart">True if activation, false if desactivation.</param>
        public void SetApplicationAutostart(string applicationName, bool autostart)
        {
            // Prepare command.
            string command;

            // Enabling sends "APST 2 <name>"; the name is inserted verbatim.
            if (autostart)
            {
                command = "APST 2 " + applicationName + END_LINE;
            }
            else
            {
                // Disabling clears the autostart only when it currently names this application.
                // Otherwise the method returns after that single query.
                string currentAutostart = this.GetAutostartApplicationName();
                if (currentAutostart != applicationName)
                {
                    return;
                }
                // APCL takes no name and clears whatever autostart is set.
                command = "APCL" + END_LINE;
            }

            // Send command.
            string answer = m_device.SendString(command);

            // Extract last answer.
            CParseResult parsedanswer = CParser.Parse(answer);
            // The error context is the literal "CComConfig" rather than one of the CErrorManager
            // constants used elsewhere.
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, "CComConfig", "SetApplicationAutostart");
        }

        /// <summary>
        /// Get the autostart application name.
        /// </summary>
        /// <returns>Autostart application name.</returns>
        public string GetAutostartApplicationName()
        {
            // Prepare command.
            string command = "APGT 2" + END_LINE;

            // Send command.
            string answer = m_device.SendString(command);
            
            // Extract last answer.
            CParseResult parsedAnswer = CParser.Parse(answer);
            // A FileNotFound status means no autostart is set. It becomes an empty string before
            // the error manager sees it, so it never raises.
            if (parsedAnswer.ErrorCode == (int)EErrorCode.FileNotFound)
            {
                return string.Empty;
            }
            CErrorManager.ManageErrorCode(parsedAnswer.ErrorCode, "CComConfig", "GetAutostartApplicationName");

            string[] arguments = parsedAnswer.GetArgs();
            // An accepted reply without arguments also yields an empty string; otherwise the first
            // argument is the name.
            if (arguments.Length <= 0)
            {
                // No autostart.
                return string.Empty;
            }

            // Autostart application returned.
            return arguments[0];
        }

        /// <summary>
        /// Forces the Card Emulation mode.
        /// </summary>
        public void ForceCardEmulationMode(ECardEmulationMode cardEmulationMode)
        {
            // Enum value 0 selects characteristic "50", and every other value selects "51".
            string characteristic = (int)cardEmulationMode == 0 ? "50" : "51";

            uint value = 0;
            // CFC_7816ForcedMode: 0 : T0, 1 : T1
            // CFC_DynamicSEMD_Mode: 0 : Forced SEMD, 1 : Static SEMD
            string cmnd = "XX02";

            // Goes through the generic XX02 command with the value field always 0.
            string cmd = cmnd + SEPARATOR + m_couplerNumber + SEPARATOR + characteristic + SEPARATOR + value + END_LINE;

            string answer = m_device.SendString(cmd);
            CParseResult parsedanswer = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, "CComConfig", "ForceCardEmulationMode");
        }

        /// <summary>
        /// Find the BestSetUp using parameters
        /// </summary>
        /// <param name="parameters">Parameters of the command</param>
        /// <returns>Answer for frequency and RfLevel</returns>
        public int FindBestSetUpForExtRx(AdjustRxParameters parameters)
        {
            // Null parameters throw ArgumentNullException before anything is sent.
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            // Prepare command
            string command = "BSER" + SEPARATOR + m_couplerNumber + SEPARATOR + parameters.GetArguments() + END_LINE;

            // Send command.
            string answer = m_device.SendString(command);

            // Extract arguments.
            CParseResult parsedanswer = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, "CComConfig", "FindBestSetUpForExtRx");

            string[] args = parsedanswer.GetArgs();
            int value = 0;
            if (args.Length > 0)
            {
                // The first reply argument is read with int.Parse, so a non-numeric value throws
                // FormatException. An empty reply returns 0.
                value = int.Parse(args[0]);
            }

            return value;
        }

        /// <summary>
        /// Set the ForceGainExtRx command
        /// </summary>
        /// <param name="gain">Set the gain to be forced.</param>
        public void ForceGainExtRx(int gain)
        {
            // Prepare command
            string command = "FGER" + SEPARATOR + m_couplerNumber + SEPARATOR + gain + END_LINE;

            // Send command.
            string answer = m_device.SendString(command);

            // Extract arguments.
            CParseResult parsedanswer = CParser.Parse(answer);
            // Sends "FGER <coupler> <gain>" in decimal. SetExternalRxGain uses XX02 with hex
            // instead.
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, "CComConfig", "ForceGainExtRx");
        }

        /// <summary>
        /// Add an rf perturbation in an infinite loop
        /// </summary>
        /// <param name="parameters">Parameter of the perturbation</param>
        public void AddRfPerturbation(RfPerturbationParameters parameters)
        {
            // Prepare command.
            string command = RfGenerationRemoteBuilder.DGGD(m_couplerNumber, parameters);

            // Send command.
            string answer = m_device.SendString(command);

            // CheckAnswer
            CParseResult parsedanswer = CParser.Parse(answer);
            // The DGGD command is built by RfGenerationRemoteBuilder. Only its status is checked
            // here.
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, "CComConfig", "AddRfPerturbation");
        }

        /// <summary>
        /// Cancel the Rf perturbation that are looped
        /// </summary>
        public void CancelRfPerturbation()
        {
            // Cancels the addition generator first, then the multiplication generator. If the
            // first cancel raises, the second is never sent.
            this.CancelRfPerturbation(EDisturbedRfSignal.CarrierAddition);
            this.CancelRfPerturbation(EDisturbedRfSignal.CarrierMultiplication);
        }

        /// <summary>
        /// Cancel the rf perturbation on one rf generator
        /// </summary>
        private void CancelRfPerturbation(EDisturbedRfSignal disturbedSignal)
        {
            // Prepare command.
            string command = "DGDR" + SEPARATOR + m_couplerNumber + SEPARATOR + ((int)disturbedSignal) + END_LINE;

            // Send command.
            string answer = m_device.SendString(command);

            // CheckAnswer
            CParseResult parsedanswer = CParser.Parse(answer);
            // Sends "DGDR <coupler> <signal>", where the signal is the EDisturbedRfSignal integer.
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, "CComConfig", "CancelRfPerturbation");
        }

        /// <summary>
        /// This command add rf perturbation on Carrier A and B when requested by trigger
        /// </summary>
        /// <param name="parameters">Parameter of the perturbation</param>
        public void StartRfPerturbation(RfPerturbationParameters parameters)
        {
            // Prepare command.
            string command = FormatStartTriggerCommand(parameters);

            // Send command.
            string answer = m_device.SendString(command);

            // CheckAnswer
            CParseResult parsedanswer = CParser.Parse(answer);
            // Sends the DGTG command from FormatStartTriggerCommand; errors are reported under the
            // AddRfPerturbation label.
            CErrorManager.ManageErrorCode(parsedanswer.ErrorCode, "CComConfig", "AddRfPerturbation");
        }

        /// <summary>
        /// Builds "DGTG &lt;coupler&gt; &lt;type&gt; &lt;trigger&gt; &lt;delay&gt;
        /// &lt;occurrences&gt;\r" from five long values. Example: coupler 1, Glitch, occurrences
        /// int.MaxValue gives "DGTG 1 1 &lt;trigger&gt; &lt;delay&gt; 4294967295\r".
        /// </summary>
        public string FormatStartTriggerCommand(RfPerturbationParameters parameters)
        {
            long[] commandParameters = new long[5];
            commandParameters[0] = m_couplerNumber;
            // AmplitudeSlope, Glitch and RfModulation send 1, and SinusoidalRfAddition sends 0.
            // Any other type keeps the array default of 0.
            switch (parameters.PerturbationType)
            {
                case ERfPerturbation.AmplitudeSlope:
                    {
                        commandParameters[1] = 1;
                        break;
                    }

                case ERfPerturbation.Glitch:
                    {
                        commandParameters[1] = 1;
                        break;
                    }

                case ERfPerturbation.RfModulation:
                    {
                        commandParameters[1] = 1;
                        break;
                    }

                case ERfPerturbation.SinusoidalRfAddition:
                    {
                        commandParameters[1] = 0;
                        break;
                    }
            }

            // Signal
            commandParameters[2] = (int)parameters.StartTrigger;

            // Delay
            commandParameters[3] = (long)parameters.Delay;

            // Occurretions
            if (parameters.Occurences == int.MaxValue)
            {
                // int.MaxValue occurrences is sent as uint.MaxValue (4294967295). The long array
                // holds that value, which an int could not.
                commandParameters[4] = uint.MaxValue;
            }
            else
            {
                commandParameters[4] = parameters.Occurences;
            }

            // Set the current command
            StringBuilder command = new StringBuilder("DGTG");
            // Each value is preceded by a single space, giving exactly five space-separated
            // numbers after the mnemonic.
            foreach (long parameter in commandParameters)
            {
                command.Append(" ");
                command.Append(parameter);
            }

            command.Append(END_LINE);

            return command.ToString();
        }

        /// <summary>
        /// Check if a MP coupler is well allocated
        /// </summary>
        /// <returns>True if the coupler is allocated, false if not.</returns>
        public bool IsCouplerResourceAllocated()
        {
            // Sends "EECR <coupler> 0 1\r".
            StringBuilder command = new StringBuilder();
            command.Append("EECR");
            command.Append(SEPARATOR);
            command.Append(m_couplerNumber);
            command.Append(SEPARATOR);
            command.Append(0);
            command.Append(SEPARATOR);
            command.Append(1);
            command.Append(CComConfig.END_LINE);

            try
            {
                // Sending the message to the device
                var data = m_device.SendString(command.ToString());

                // Parsing the answer
                CParseResult res = CParser.Parse(data);
                // Any nonzero status means false. CErrorManager is not consulted, so a rejection
                // never raises here.
                return (res.ErrorCode == 0);
            }
            catch (Exception e)
            {
                // Any exception during the exchange, including a null connection, is traced and
                // reported as false.
                CFileTools.TraceError(e);
                return false;
            }
        }

        /// <summary>
        /// Retrieve the current antenna panel configuration.
        /// </summary>
        /// <returns> A list of the current antenna panel configuration </returns>
        public List<AntennaPanel5xSwitchableConfiguration> GetAntennaPanelConfiguration()
        {
            // Sends "GCPA <coupler>\r".
            StringBuilder command = new StringBuilder("GCPA");
            command.Append(SEPARATOR);
            command.Append(m_couplerNumber);

            var data = m_device.SendString(command.ToString());

            // Parsing the answer
            CParseResult res = CParser.Parse(data);
            CErrorManager.ManageErrorCode(res.ErrorCode, CErrorManager.ComAntennaPanel5Switch, "GetAntennaPanelConfiguration");

            // Retrieving antenna config from the result
            string[] args = res.GetArgs();

            List<AntennaPanel5xSwitchableConfiguration> configurations = new List<AntennaPanel5xSwitchableConfiguration>();

            // The first argument is the configuration count. An empty reply makes args[0] throw
            // IndexOutOfRangeException.
            int numberOfConfigs = Convert.ToInt32(args[0]);
            int confCount = 1;
            // Loop for every antennaConfiguration returned in the result
            for (int i = 1; i < (numberOfConfigs * 10); i = i + 10)
            {
                AntennaPanel5xSwitchableConfiguration conf = new AntennaPanel5xSwitchableConfiguration()
                {
                    Name = "Configuration " + confCount,
                    Antenna = Convert.ToInt32(args[i]),
                    NQ = Convert.ToInt32(args[i + 1]),
                    Real = Convert.ToDouble(args[i + 2]),
                    Imaginary = Convert.ToDouble(args[i + 3]),
                    RLossMin = Convert.ToDouble(args[i + 4]),
                    Frequency = Convert.ToDouble(args[i + 5]),
                    QS11 = Convert.ToDouble(args[i + 6])
                };
                configurations.Add(conf);

                confCount++;
            }

            return configurations;
        }

        /// <summary>
        /// Configure the Antenna Panel 
        /// </summary>
        /// <param name="antennaPanel5">Antenna Panel configuration</param>
        public void ConfigurePanelAntenna(AntennaPanel5xSwitchableConfiguration antennaPanel5)
        {
            // Sends "CFPA <coupler> <antenna> <NQ>\r" from the configuration's Antenna and NQ
            // fields only. A null configuration throws NullReferenceException before anything is
            // sent.
            StringBuilder command = new StringBuilder("CFPA");
            command.Append(SEPARATOR);
            command.Append(m_couplerNumber);
            command.Append(SEPARATOR);
            command.Append(antennaPanel5.Antenna);
            command.Append(SEPARATOR);
            command.Append(antennaPanel5.NQ);

            var data = m_device.SendString(command.ToString());

            // Parsing the answer
            CParseResult res = CParser.Parse(data);
            CErrorManager.ManageErrorCode(res.ErrorCode, CErrorManager.ComAntennaPanel5Switch, "GetAntennaPanelConfiguration");
        }

        #endregion
    }
}
