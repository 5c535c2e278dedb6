/*
 * Builds text commands for one coupler of a connected device, sends each through an
 * ISynchCommunicator and checks the parsed reply. The commands cover current and voltage
 * acquisition, RF and burst measurements, trigger outputs, spy log setup and analog signal
 * downloads. Every command method follows the same path: it joins a mnemonic, the coupler number
 * and its arguments into one line, calls SendString, runs the reply through CParser.Parse and
 * passes the error code to CErrorManager before reading any argument. Spy logs are downloaded in
 * one of three ways: by a BackgroundWorker writing to a file, by a task feeding a caller's stream,
 * or by an external spy process linked through named wait handles and a pipe.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MPModel;
using MPModel.Communication;
using MPModel.Communication.Usb;
using MPModel.Conversions;
using MPModel.Enums;
using MPModel.Exceptions;
using MPModel.Interfaces;
using MPModel.Resources;
using MPModel.Tools;
using MPModel.Tools.ExtensionMethods;
using MPModel.Tools.Ini;
using MPModel.Tools.MpatFormat;
using MPModel.Tools.Wpf;
using DALDETIA.CyriRia.Communicator;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.SmartCard;
using DALDETIA.Tools;
using DALDETIA.Tools.ExtEventArgs;
using MPSpy.Business;
using MPSpy.Business.Enums;
using MPSpy.Business.SpyObjects;
using File = Alphaleonis.Win32.Filesystem.File;
using SpyDataFactory = DALDETIA.CyriRia.SpyDataFactory;
using MessageBoxTools = MPModel.Tools.Wpf.MessageBoxTools;

namespace DALDETIA.CyriRia
{
    /// <summary>
    /// Provides the methods for the measures
    /// </summary>
    public class CComMeasure
    {
        /// <summary>
        /// Template for the name of a named event. The static constructor fills in the current
        /// process id, so each running copy of the program gets its own spy wait handle, and that
        /// handle is shared by every CComMeasure object in the process.
        /// </summary>
        private const string SynchroSpyProcessEventHandleNameFormatter = "SpyWaitHandle{0}";
        /// <summary>
        /// Same naming scheme for the event that the external spy process signals back.
        /// StartDownloadIntoStream(ManualResetEvent) waits on this event after starting the
        /// process.
        /// </summary>
        private const string SynchroRemoteCommandEventHandleNameFormatter = "CommHandle{0}";
        /// <summary>
        /// StopDownladStreaming treats this exit code like zero when it reads the result of the spy
        /// process, so it shows no error box for it.
        /// </summary>
        private const int KilledProcessExitCode = -1;

        /// <summary>
        /// Device error code on which the timeout overloads of GetCurrentMeasurements,
        /// GetSwpCurrentMeasurements and GetVoltageMeasurements try again. Any other
        /// CMP300Exception code ends their loop.
        /// </summary>
        private const int BusyErrorCode = 224;
        /// <summary>
        /// When LGED returns this code, EndDownload() records it in m_isOverrun instead of passing
        /// it to CErrorManager, so ending a download does not fail on it.
        /// </summary>
        private const int OverrunErrorCode = 272;
        /// <summary>
        /// Code passed to CErrorManager, with the original exception attached, when the raw data
        /// transfer in PerformAnalogMeasurement or DownloadSignalFile raises a CMPException.
        /// </summary>
        private const int UnknownAnswerErrorCode = 531;

        /// <summary>
        /// This field is static, so one auto-reset event per process is shared by every instance.
        /// StopDownladStreaming sets it to release the external spy process and then waits for that
        /// process to exit.
        /// </summary>
        private static readonly EventWaitHandle SynchroSpyProcessWaitHandle;
        /// <summary>
        /// The external spy process signals this event. StartDownloadIntoStream(ManualResetEvent)
        /// waits on it for up to its timeout before it connects the pipe.
        /// </summary>
        private static readonly EventWaitHandle SynchroRemoteCommandWaitHandle;
        /// <summary>
        /// The names are kept so they can be passed to the spy process on its command line as /spwh
        /// and /srcwh, where the process opens the same events.
        /// </summary>
        private static readonly string SynchroSpyProcessEventHandleName;
        private static readonly string SynchroRemoteCommandEventHandleName;

        public bool HideErrors { get; set; }


        /// <summary>
        /// Exit code read from the external spy process by the last StopDownladStreaming call that
        /// found the process still running.
        /// </summary>
        private int _spyProcessExitCode;

        /// <summary>
        /// Runs once per process. With a process id of 4321 the events are named
        /// "SpyWaitHandle4321" and "CommHandle4321". Both start unsignalled and are auto-reset:
        /// each Set releases one waiting thread and the event then resets itself. If a named event
        /// with the same name already exists in the session, the constructor opens that event
        /// instead of creating a new one.
        /// </summary>
        static CComMeasure()
        {
            SynchroSpyProcessEventHandleName =
                string.Format(SynchroSpyProcessEventHandleNameFormatter, Process.GetCurrentProcess().Id);
            SynchroRemoteCommandEventHandleName =
                string.Format(SynchroRemoteCommandEventHandleNameFormatter, Process.GetCurrentProcess().Id);

            SynchroSpyProcessWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset,
                SynchroSpyProcessEventHandleName);
            SynchroRemoteCommandWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset,
                SynchroRemoteCommandEventHandleName);
        }

        /// <summary>
        /// Every command joins its tokens with one space and ends with a carriage return. For
        /// coupler 1, StopMeasure sends "ISTM 1\r".
        /// </summary>
        private const string Separator = " ";
        private const string EndLine = "\r";

        /// <summary>
        /// Create a new instance of the CComMeasure
        /// </summary>
        /// <param name="connectedDevice">Use the connected device.</param>
        public CComMeasure(ISynchCommunicator connectedDevice, byte couplerNumber)
        {
            // Every command and download method uses this communicator. Later casts to
            // ISpyDownloader, CUsbComSynch and CTcpComSynch decide how spy data is received and
            // which arguments the spy process gets.
            _device = connectedDevice;
            // The coupler number is sent as the second token of every command, so one instance
            // addresses exactly one coupler.
            _couplerNumber = couplerNumber;

            // The process is only configured here. StartDownloadIntoStream(ManualResetEvent) sets
            // its window options and arguments and then starts it.
            _spyProcess = new Process();

            //--------------------

            var fileInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
            if (fileInfo == null || fileInfo.Directory == null)
            {
                throw new FileNotFoundException("Unable to find the Spy Process Directory.", fileInfo.FullName);
            }

            // The spy executable is looked for in the directory of the executing assembly, under
            // the name held in CPersistentContext.SpyExternalProgramName.
            var fullPath = Path.Combine(fileInfo.Directory.FullName, CPersistentContext.SpyExternalProgramName);

            _spyProcess.StartInfo.FileName = fullPath;
            // With UseShellExecute false the file is started directly instead of through the
            // shell. This setting is also required for the CreateNoWindow value set later to take
            // effect.
            _spyProcess.StartInfo.UseShellExecute = false;
            _spyProcess.StartInfo.RedirectStandardOutput = false;
        }

        /// <summary>
        /// Return the acquisition from the specified pin with the specified range.
        /// </summary>
        /// <param name="pin"></param>
        /// <param name="range"></param>
        /// <param name="nbSample">Number of sample.</param>
        /// <returns>The result of to acquisition.</returns>
        public int GetCurrent(EPin pin, ECurrentRange range, int nbSample)
        {
            // For coupler 2, 10 samples, a converted pin value of 3 and a range value of 1, the
            // command is "ICGC 2 10 3 1\r". Here the sample count comes before the pin. The reply
            // must hold exactly one argument that parses as a decimal int, and BadArgumentNumber
            // is thrown if either check fails.
            const int expectedNumberOfArgs = 1;
            var pinInt = (byte) CConvertionTools.ConvertEPin(pin);
            var rangeInt = (byte) range;

            var commandToSend = "ICGC" + Separator + _couplerNumber + Separator + nbSample + Separator + pinInt + Separator + rangeInt + EndLine;
            // The call blocks until the device answers. The reply string is then split by CParser
            // into an error code and an argument list.
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            // Device error codes are handled before the arguments are read, so the argument checks
            // below only see replies that passed CErrorManager.
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "GetCurrent");

            //-----------------
            var args = parseResult.GetArgs();
            if (args.Length != expectedNumberOfArgs)
            {
                throw new CMPException(EErrorCode.BadArgumentNumber, "ComMeasure", "GetCurrent");
            }

            //-------------------------

            int current;
            var parsed = int.TryParse(args[0], out current);
            if (!parsed)
            {
                throw new CMPException(EErrorCode.BadArgumentNumber, "ComMeasure", "GetCurrent");
            }

            return current;
        }


        /// <summary>
        /// Return the mean of the current measures and a table of the current measures in uA
        /// </summary>
        /// <param name="average">The mean of all the current measures</param>
        /// <returns>Table with all the current measures in Ampere</returns>
        public int[] GetCurrentMeasurements(out int average)
        {
            // Reads back an acquisition started by StartCurrentMeasure. The reply must hold
            // exactly two arguments: a decimal average, then one string of hex fields of 8
            // characters each, joined together.
            var commandToSend = "ICGM" + Separator + _couplerNumber + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "GetMeasureCurrent");

            //-----------------
            var args = parseResult.GetArgs();
            if (args.Length != 2)
            {
                throw new CMPException(EErrorCode.BadArgumentNumber, "ComMeasure", "GetMeasureCurrent");
            }

            //-------------------------

            var parsed = int.TryParse(args[0], out average);

            if (!parsed)
            {
                throw new CMPException(EErrorCode.BadArgumentNumber, "ComMeasure", "GetMeasureCurrent");
            }

            //-------------
            var data = args[1];
            // Each sample takes eight characters. A 20-character string gives a count of 2 and the
            // last four characters are ignored. An empty string gives an empty array.
            var count = data.Length / 8;
            var average1 = new int[count];

            for (var i = 0; i < count; ++i)
            {
                var currentStr = data.Substring(i * 8, 8);
                // Each slice is converted by CHexTools with the flag set to true. BitConverter
                // then reads the first four bytes of the result as an Int32, in the byte order of
                // the machine.
                var currentByte = CHexTools.ConvertHexStringToBytes(currentStr, true);

                average1[i] = BitConverter.ToInt32(currentByte, 0);
            }

            return average1;
        }

        /// <summary>
        /// Returns the mean of the current measurements with a timeout
        /// </summary>
        /// <param name="average">The mean of all the current measurements</param>
        /// <param name="timeout">The timeout in ms</param>
        /// <returns>Table with all the current measures in Ampere</returns>
        public int[] GetCurrentMeasurements(out int average, int timeout)
        {
            // Retries the single read while the device reports BusyErrorCode, with five seconds
            // between tries. With a timeout of 12000, tries happen at 0, 5000 and 10000 ms. After
            // the third busy failure the timer reaches 15000 and the loop ends. Any other
            // CMP300Exception code sets sendCancel, but the sleep still runs once before the loop
            // exits. Exceptions of any other type propagate at once, without StopMeasure.
            const int sleepTimeMs = 5000;

            var timer = 0;
            var sendCancel = false;
            // This plain exception is thrown as is when timeout is zero or negative, because then
            // no read is attempted. Otherwise it is replaced by the last CMP300Exception caught.
            Exception exc = new Exception();

            while (!sendCancel)
            {
                if (timer < timeout)
                {
                    try
                    {
                        var measures = GetCurrentMeasurements(out average);
                        return measures;
                    }
                    catch (CMP300Exception ex)
                    {
                        // Only the busy code leaves sendCancel false. Every caught exception is
                        // kept in exc, so the exception rethrown later is always the most recent
                        // one.
                        if (ex.ErrorCode != BusyErrorCode)
                        {
                            sendCancel = true;
                        }
                        exc = ex;
                    }

                    // If we are here, an exception has been catched when trying to get the measures...

                    Thread.Sleep(sleepTimeMs);
                    timer += sleepTimeMs;
                }
                else
                {
                    sendCancel = true;
                }
            }

            // The acquisition is stopped before the saved exception is rethrown, so a failed call
            // never leaves the measurement running. If StopMeasure itself throws, its exception
            // replaces the saved one.
            StopMeasure();

            throw exc;
        }

        #region getMeasureExtended

        /// <summary>
        /// Returns the results of SWGM subcommand in an extended structure
        /// </summary>
        public SSwpCurrentMeasurementResult GetSwpCurrentMeasurements()
        {
            // The reply must hold exactly four decimal arguments, in this order: sample count,
            // average, minimum, maximum. Each failed parse throws BadArgumentNumber with its own
            // message.
            var commandToSend = "SWGM" + Separator + _couplerNumber + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "GetSwpCurrentMeasurements");

            //-----------------
            var args = parseResult.GetArgs();
            if (args.Length != 4)
            {
                throw new CMPException(EErrorCode.BadArgumentNumber, "ComMeasure", "GetSwpCurrentMeasurements", null,
                    "Answer had bad number of arguments");
            }

            //-------------------------

            int sampleNumber;
            if (!int.TryParse(args[0], out sampleNumber))
            {
                throw new CMPException(EErrorCode.BadArgumentNumber, "ComMeasure", "GetSwpCurrentMeasurements", null,
                    "Unable to parse sample number");
            }

            int average;
            if (!int.TryParse(args[1], out average))
            {
                throw new CMPException(EErrorCode.BadArgumentNumber, "ComMeasure", "GetSwpCurrentMeasurements", null,
                    "Unable to parse average");
            }

            int minimum;
            if (!int.TryParse(args[2], out minimum))
            {
                throw new CMPException(EErrorCode.BadArgumentNumber, "ComMeasure", "GetSwpCurrentMeasurements", null,
                    "Unable to parse minimum");
            }

            int maximum;
            if (!int.TryParse(args[3], out maximum))
            {
                throw new CMPException(EErrorCode.BadArgumentNumber, "ComMeasure", "GetSwpCurrentMeasurements", null,
                    "Unable to parse maximum");
            }

            // The constructor takes maximum before minimum, which is the reverse of the reply
            // order. Keep this argument order if either side changes.
            return new SSwpCurrentMeasurementResult(sampleNumber, average, maximum, minimum);
        }

        /// <summary>
        /// Returns the results of SWGM subcommand in an extended structure with specified timeout
        /// </summary>
        /// <param name="timeout">timeout in milliseconds.</param>
        public SSwpCurrentMeasurementResult GetSwpCurrentMeasurements(int timeout)
        {
            // Same busy-retry scheme as the current-measurement overload. It retries in
            // five-second steps until the timeout is reached, and leaves after one more sleep on
            // any other CMP300Exception code. It then calls StopMeasure and rethrows.
            const int sleepTimeMs = 5000;

            var timer = 0;
            var sendCancel = false;
            Exception exc = new Exception();

            while (!sendCancel)
            {
                if (timer < timeout)
                {
                    try
                    {
                        var measures = GetSwpCurrentMeasurements();
                        return measures;
                    }
                    catch (CMP300Exception ex)
                    {
                        if (ex.ErrorCode != BusyErrorCode)
                        {
                            sendCancel = true;
                        }
                        exc = ex;
                    }

                    // If we are here, an exception has been catched when trying to get the measures...

                    Thread.Sleep(sleepTimeMs);
                    timer += sleepTimeMs;
                }
                else
                {
                    sendCancel = true;
                }
            }

            StopMeasure();

            throw exc;
        }

        #endregion

        /// <summary>
        /// Start a measure on a pin and gets the measure with calling getMeasure command.
        /// </summary>
        /// <param name="pin">Pin to acquire.</param>
        /// <param name="range">Range to use.</param>
        /// <param name="trigger">Trigger to use.</param>
        /// <param name="delayUs">Delay before the trigger .</param>
        /// <param name="nbSample">Number of samples to acquire.</param>
        /// <param name="periodUs">Periode in us between two acquisitions.</param>
        public void StartCurrentMeasure(EPin pin, ECurrentRange range, EMeasureTrigger trigger, int delayUs, int nbSample, int periodUs)
        {
            var pinInt = (byte) CConvertionTools.ConvertEPin(pin);
            var rangeInt = (byte) range;
            // The trigger is sent as eight uppercase hex digits, so a trigger value of 5 becomes
            // "00000005". Delay, sample count and period are sent in decimal.
            var triggerValue = ((uint) trigger).ToString("X8");

            var commandToSend = "ICSM" + Separator + _couplerNumber + Separator + pinInt + Separator + rangeInt + Separator + triggerValue +
                                Separator + delayUs + Separator + nbSample + Separator + periodUs + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "StartMeasureCurrent");
        }

        /// <summary>
        /// Start a measure on a pin and gets the measure with calling getMeasure command.
        /// </summary>
        /// <param name="pin">Pin to acquire.</param>
        /// <param name="range">Range to use.</param>
        /// <param name="trigger">Trigger to use.</param>
        /// <param name="delayUs">Delay before the trigger .</param>
        /// <param name="nbSample">Number of samples to acquire.</param>
        /// <param name="periodUs">Periode in us between two acquisitions.</param>
        public void StartCurrentMeasure(EPin pin, ECurrentRange range, uint trigger, int delayUs, int nbSample, int periodUs)
        {
            var pinInt = (byte)CConvertionTools.ConvertEPin(pin);
            var rangeInt = (byte)range;
            // Same as the enum overload, except that any raw trigger word can be sent; 0x80000001
            // becomes "80000001".
            var triggerValue = trigger.ToString("X8");

            var commandToSend = "ICSM" + Separator + _couplerNumber + Separator + pinInt + Separator + rangeInt + Separator + triggerValue +
                                Separator + delayUs + Separator + nbSample + Separator + periodUs + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "StartMeasureCurrent");
        }

        /// <summary>
        /// Launch a SWP current measurment on the coupler direct output
        /// </summary>
        /// <param name="nbSample">Number of samples to acquire</param>
        public void StartSwpCurrentMeasure(int nbSample)
        {
            // Only the coupler and the sample count are sent. The results are read later with
            // GetSwpCurrentMeasurements.
            var commandToSend = "SWSM" + Separator + _couplerNumber + Separator + nbSample + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "StartSwpCurrentMeasure");
        }

        /// <summary>
        /// Read or write the reference in mA of the auto align function during an ICC test
        /// </summary>
        /// <param name="type">Write or read value</param>
        /// <param name="range">Specifies the range to be used</param>
        /// <returns>Time of execution in ms</returns>
        public int IccMonitor(EIccMonitorType type, ECurrentRange range)
        {
            // The type byte tells the device whether to read or to write. Only the read case
            // expects exactly one decimal argument, which it returns. The write case returns 0
            // without looking at the reply arguments.
            const int expectedNumberOfArgs = 1;
            var commandName = "ICMO";
            var typeInt = (byte) type;
            var rangeInt = (byte) range;
            var commandToSend = commandName + Separator + _couplerNumber + Separator + typeInt + Separator + rangeInt + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "IccMonitor");

            // Read case
            if (type == EIccMonitorType.Read)
            {
                //-----------------
                var args = parseResult.GetArgs();
                if (args.Length != expectedNumberOfArgs)
                {
                    throw new CMPException(EErrorCode.BadArgumentNumber, "ComMeasure", "IccMonitor");
                }

                //-------------------------
                int readTime;
                var canParse = int.TryParse(args[0], out readTime);
                if (!canParse)
                {
                    throw new CMPException(EErrorCode.BadArgumentNumber, "ComMeasure", "IccMonitor");
                }

                return readTime;
            }

            // Write case
            return 0;
        }


        #region Voltage measurement

        /// <summary>
        /// Return the voltage from the specified pin.
        /// </summary>
        /// <param name="pin"></param>
        /// <returns>The result of to acquisition.</returns>
        public int GetVoltage(EPin pin)
        {
            // For coupler 1 and a converted pin value of 2, the command is "CPGV 1 2\r". The reply
            // must hold exactly one decimal argument.
            const int expectedNumberOfArgs = 1;

            var cmdName = "CPGV";
            var pinInt = (byte)CConvertionTools.ConvertEPin(pin);
            var commandToSend = cmdName + Separator + _couplerNumber + Separator + pinInt + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "GetVoltage");

            //-----------------
            var args = parseResult.GetArgs();
            if (args.Length != expectedNumberOfArgs)
            {
                throw new CMPException(EErrorCode.BadArgumentNumber, "ComMeasure", "GetVoltage");
            }

            //-------------------------

            int voltage;
            var parsed = int.TryParse(args[0], out voltage);
            if (!parsed)
            {
                throw new CMPException(EErrorCode.BadArgumentNumber, "ComMeasure", "GetVoltage");
            }

            return voltage;
        }

        /// <summary>
        /// Return the mean of the voltage measures and a table of the voltage measures in uA
        /// </summary>
        /// <param name="average">The mean of all the voltage measures</param>
        /// <returns>Table with all the voltage measures in Voltmeter</returns>
        public int[] GetVoltageMeasurements(out int average)
        {
            // On attend 2 arguments.
            const int expectedNumberOfArgs = 2;
            // These constants describe the IVGM reply: argument 0 is the decimal average and
            // argument 1 is a string of 8-character hex samples. The samples are decoded the same
            // way as in GetCurrentMeasurements.
            const int indexNumberVComRespond = 0;
            const int indexDataVComResponse = 1;
            const int charactersInVComData = 8;

            var cmdName = "IVGM";
            var commandToSend = cmdName + Separator + _couplerNumber + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "GetMeasureVoltage");

            //-----------------
            var args = parseResult.GetArgs();
            if (args.Length != expectedNumberOfArgs)
            {
                throw new CMPException(EErrorCode.BadArgumentNumber, "ComMeasure", "GetMeasureVoltage");
            }

            //-------------------------

            var parsed = int.TryParse(args[indexNumberVComRespond], out average);

            if (!parsed)
            {
                throw new CMPException(EErrorCode.BadArgumentNumber, "ComMeasure", "GetMeasureVoltage");
            }

            //-------------
            var data = args[indexDataVComResponse];
            // Integer division drops a trailing partial field, so a 17-character string gives two
            // values.
            var count = data.Length / charactersInVComData;
            var granularityVol = new int[count];

            for (var i = 0; i < count; ++i)
            {
                var currentStr = data.Substring(i * charactersInVComData, charactersInVComData);
                var currentByte = CHexTools.ConvertHexStringToBytes(currentStr, true);

                granularityVol[i] = BitConverter.ToInt32(currentByte, 0);
            }

            return granularityVol;
        }

        /// <summary>
        /// Returns the mean of the voltage measurements with a timeout
        /// </summary>
        /// <param name="average">The mean of all the current measurements</param>
        /// <param name="timeout">The timeout in ms</param>
        /// <returns>Table with all the voltage measures in Voltmeter</returns>
        public int[] GetVoltageMeasurements(out int average, int timeout)
        {
            // Attendre 5 Seconds
            const int intervalMesComandSend = 5000;

            // Same busy-retry loop as for current. BusyErrorCode is retried every five seconds
            // until the timer reaches the timeout. Any other CMP300Exception ends the loop after
            // one more sleep. StopMeasure runs before the last exception is rethrown.
            var timer = 0;
            var sendCancel = false;
            Exception exc = new Exception();

            while (!sendCancel)
            {
                if (timer < timeout)
                {
                    try
                    {
                        var measures = GetVoltageMeasurements(out average);
                        return measures;
                    }
                    catch (CMP300Exception ex)
                    {
                        if (ex.ErrorCode != BusyErrorCode)
                        {
                            sendCancel = true;
                        }
                        exc = ex;
                    }

                    Thread.Sleep(intervalMesComandSend);
                    timer += intervalMesComandSend;
                }
                else
                {
                    sendCancel = true;
                }
            }

            StopMeasure();

            throw exc;
        }

        /// <summary>
        /// Start a measure on a pin with specific parameters and gets the measure with calling getMeasure command.
        /// </summary>
        /// <param name="pin">Pin to acquire.</param>
        /// <param name="trigger">Trigger to use.</param>
        /// <param name="delayUs">Delay before the trigger .</param>
        /// <param name="nbSample">Number of samples to acquire.</param>
        /// <param name="periodUs">Periode in us between two acquisitions.</param>
        public void StartVoltageMeasure(EPin pin, EMeasureTrigger trigger, int delayUs, int nbSample, int periodUs)
        {
            const string CommandToSend = "IVSM";

            var pinInt = (byte)CConvertionTools.ConvertEPin(pin);
            // Unlike the current command, IVSM has no range token. The token order is pin, trigger
            // as eight hex digits, delay, sample count, period.
            var triggerValue = ((uint)trigger).ToString("X8");

            var commandToSend = CommandToSend + Separator + _couplerNumber + Separator + pinInt + Separator + triggerValue +
                                Separator + delayUs + Separator + nbSample + Separator + periodUs + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "StartMeasureVoltage");
        }

        /// <summary>
        /// Start a measure on a pin with specific parameters and gets the measure with calling getMeasure command.
        /// </summary>
        /// <param name="pin">Pin to acquire.</param>
        /// <param name="trigger">Trigger to use.</param>
        /// <param name="delayUs">Delay before the trigger .</param>
        /// <param name="nbSample">Number of samples to acquire.</param>
        /// <param name="periodUs">Periode in us between two acquisitions.</param>
        public void StartVoltageMeasure(EPin pin, uint trigger, int delayUs, int nbSample, int periodUs)
        {
            var cmdName = "IVSM";

            var pinInt = (byte)CConvertionTools.ConvertEPin(pin);
            // The raw trigger word is written as eight uppercase hex digits. This is the only
            // difference from the enum overload.
            var triggerValue = trigger.ToString("X8");

            var commandToSend = cmdName + Separator + _couplerNumber + Separator + pinInt + Separator + triggerValue +
                                Separator + delayUs + Separator + nbSample + Separator + periodUs + EndLine;

            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "StartMeasureVoltage");
        }

        #endregion

        #region StartStop

        /// <summary>
        /// Stop current measure acquisition.
        /// </summary>
        public void StopMeasure()
        {
            // The timeout overloads of the measurement reads also call this before they rethrow,
            // so it must work whether or not a measurement has finished.
            var commandToSend = "ISTM" + Separator + _couplerNumber + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "StopMeasure");
        }

        #endregion



        /// <summary>
        /// Get the number of measurements already done in current measures
        /// </summary>
        /// <returns></returns>
        public int GetMeasureCount()
        {
            // A reply with no argument or a non-numeric argument returns 0 instead of throwing, so
            // 0 cannot tell "nothing measured" from a reply without a count. Device error codes
            // still go through CErrorManager first.
            var commandToSend = "ICMC" + Separator + _couplerNumber + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "StopMeasure");

            var parseArguments = parseResult.GetArgs();

            int number;
            if (parseArguments.Length <= 0 || !int.TryParse(parseArguments[0], out number))
            {
                number = 0;
            }

            return number;
        }

        /// <summary>
        /// Start a burst on the coupler
        /// </summary>
        /// <param name="pin">Pin of the coupler to use</param>
        /// <param name="range">Range of the measurement</param>
        /// <param name="trigger">Trigger to use</param>
        /// <param name="delayUs">Delay before the first acquisition in µs</param>
        /// <param name="sampleNb">Number of samples per burst</param>
        /// <param name="period_ns">Delay between two samples in ns</param>
        /// <param name="count">Number of burst</param>
        public void StartCurrentBurst(EPin pin, ECurrentRange range, EMeasureTrigger trigger, int delayUs, EBurstSampleCount sampleNb,
            int period_ns, int count)
        {
            const string CommandName = "ICSB";

            var pinInt = (byte)CConvertionTools.ConvertEPin(pin);
            var rangeInt = (byte)range;
            int periodNsInt = period_ns;
            // The burst count occupies the upper 16 bits of the trigger, sent in decimal (as IMSB).
            var triggerValue = ((uint)trigger | ((uint)count << 16)).ToString(CultureInfo.InvariantCulture);
            // The sample-count enum value is sent in hex without padding, so 16 becomes "10". The
            // trigger word is decimal: a trigger value of 1 with a count of 3 gives 1 | 196608 =
            // 196609. Range is the last token here, unlike in ICSM.
            var samplints = ((int)sampleNb).ToString("X");

            var commandToSend = CommandName + Separator + _couplerNumber + Separator + pinInt + Separator +
                                triggerValue + Separator + delayUs + Separator + samplints + Separator +
                                periodNsInt + Separator + rangeInt + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "StartCurrentBurst");
        }

        /// <summary>
        /// Starts a RF measure at trigger event
        /// </summary>
        /// <param name="trigger">Trigger event to be used</param>
        public void StartRfMeasure(ERfMeasureTrigger trigger)
        {
            const string CommandName = "RFSM";

            // The two trailing tokens are fixed at 0. The other overloads put the delay word and
            // the pattern length in these places.
            var commandToSend = CommandName + Separator + _couplerNumber + Separator + (int)trigger + " 0 0" + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "StartRfMeasure");

        }

        /// <summary>
        /// Starts a RF measure after a waiting delay
        /// </summary>
        /// <param name="trigger">Trigger event to be used</param>
        /// <param name="delay">waiting time in clock cycles before measurement is taken</param>
        /// <param name="count">Number of measurement</param>
        public void StartRfMeasure(ERfMeasureTrigger trigger, int delay, int count = 0)
        {
            // With a count of 0 the delay is sent on its own. Otherwise the count goes into bits
            // 24 and up: a count of 2 with a delay of 100 gives 33554432 | 100 = 33554532. A delay
            // of 2^24 or more overlaps the count bits. The pattern-length token is fixed at 0.
            int startParam = delay;

            // Handle measure count param
            if (count != 0)
            {
                startParam = count << 24;
                startParam |= delay;
            }

            const string CommandName = "RFSM";
            var commandToSend = CommandName + Separator + _couplerNumber + Separator + (int)trigger + Separator + startParam + " 0" + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "StartRfMeasure");
        }

        /// <summary>
        /// Starts a RF measure upon match of a bit pattern
        /// </summary>
        /// <param name="trigger">Trigger event to be used</param>
        /// <param name="delay">waiting time in clock cycles before measurement is taken</param>
        /// <param name="pattern">bits to be match in order to trigger RF signal</param>
        /// <param name="mask">mask used to pick-up significant bits in the pattern</param>
        /// <param name="count">Number of measurements</param>
        public void StartRfMeasure(int trigger, int delay, string pattern, string mask, int count = 0)
        {
            int startParam = delay;

            // Handle measure count param
            if (count != 0)
            {
                startParam = count << 24;
                startParam |= delay;
            }

            const string CommandName = "RFSM";
            // The pattern-length token is half the number of characters in the pattern, which is
            // its byte count for a hex string: "A5F0" gives 2. The mask follows the pattern as
            // given, with no length token of its own.
            var commandToSend = CommandName + Separator + _couplerNumber + Separator + trigger + Separator + startParam + Separator + pattern.Length / 2 + Separator + pattern + Separator + mask + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "StartRfMeasure");
        }

        /// <summary>
        /// Starts a RF measure upon match of a bit pattern
        /// </summary>
        /// <param name="trigger">Trigger event to be used</param>
        /// <param name="delay">waiting time in clock cycles before measurement is taken</param>
        /// <param name="pattern">bits to be match in order to trigger RF signal</param>
        /// <param name="mask">mask used to pick-up significant bits in the pattern</param>
        /// <param name="count">Number of measurements</param>
        public void StartRfMeasure(ERfMeasureTrigger trigger, int delay, string pattern, string mask, int count = 0)
        {
            // Casts the trigger enum to int and delegates, so both overloads send the same
            // command.
            StartRfMeasure((int) trigger, delay, pattern, mask, count);
        }

        /// <summary>
        /// Start a burst on the coupler in Voltmeter and Current
        /// </summary>
        /// <param name="voltagePin">Pin of the coupler to use in Voltmeter</param>
        /// <param name="currentPin">Pin of the coupler to use in Current</param>
        /// <param name="currentRange">Current Range to be used</param>
        /// <param name="trigger">Coupler trigger to be used</param>
        /// <param name="delayNs">Delay before first acquisition in ns</param>
        /// <param name="count">Number of Burst</param>
        public void StartBurstMeasures(EPin voltagePin, EPin currentPin, ECurrentRange currentRange, EMeasureTrigger trigger, int delayNs, int count)
        {
            const string commandName = "IMSB";

            var vPinInt = (byte)CConvertionTools.ConvertEPin(voltagePin);
            var cPinInt = (byte)CConvertionTools.ConvertEPin(currentPin);
            int rangeInt = (byte)currentRange;
            // The count goes into bits 16 and up, as in ICSB, but this trigger word is a signed
            // int sent in decimal. The last token is fixed at 0, where the other overload sends
            // its sampling parameter.
            int trig = ((int) trigger | (count << 16));

            var commandToSend = commandName + Separator + _couplerNumber + Separator + vPinInt + Separator + cPinInt + Separator + rangeInt +
                                Separator + trig + Separator + delayNs + Separator + 0 + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);
    
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "StartBurstMeasures");
        }

        /// <summary>
        /// Start a burst on the coupler in Voltmeter and Current
        /// </summary>
        /// <param name="voltagePin">Pin of the coupler to use in Voltmeter</param>
        /// <param name="currentPin">Pin of the coupler to use in Current</param>
        /// <param name="currentRange">Current Range to be used</param>
        /// <param name="trigger">Coupler trigger to be used</param>
        /// <param name="delayNs">Delay before first acquisition in ns</param>
        /// <param name="count">Number of Burst</param>
        /// <param name="samplingWidth">Number of samples per burst of value</param>
        /// <param name="samplingPeriod">Delay between Samples i ns</param>
        public void StartBurstMeasures(EPin voltagePin, EPin currentPin, ECurrentRange currentRange, EMeasureTrigger trigger, int delayNs, int count, EBurstSampleCount samplingWidth, int samplingPeriod)
        {
            const string commandName = "IMSB";

            var vPinInt = (byte)CConvertionTools.ConvertEPin(voltagePin);
            var cPinInt = (byte)CConvertionTools.ConvertEPin(currentPin);
            int rangeInt = (byte)currentRange;
            int trig = ((int)trigger | (count << 16));
            // Built from "000", then the decimal enum value of samplingWidth, then the output of
            // CHexTools.IntToHex for the period with its first four characters removed.
            var sampParam = "000" + (((int)samplingWidth)) + (CHexTools.IntToHex(samplingPeriod)).Substring(4);

            var commandToSend = commandName + Separator + _couplerNumber + Separator + vPinInt + Separator + cPinInt + Separator + rangeInt +
                                Separator + trig + Separator + delayNs + Separator + sampParam + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "StartBurstMeasures");
        }

        /// <summary>
        /// Triggers an event either on logger (open or virtual), on CRD or/and TRIOUT 
        /// </summary>
        /// <param name="triggerOut">Object where event will be send to</param>
        /// <param name="count">Measure count to be add in logger file</param>
        public void TriggerOut(ESpyTriggerOut triggerOut, int count)
        {
            const string CommandName = "TRIO";

            // Two 4-digit hex fields are joined and read back as one number, so the count ends up
            // in the upper 16 bits. A triggerOut of 2 with a count of 5 gives "00050002", which
            // CHexTools.HexToInt turns into the value sent. A count above 0xFFFF needs more than
            // four digits and shifts the whole word.
            string triggerParamLow = ((int)triggerOut).ToString("X4");
            string triggerParamHigh = count.ToString("X4");

            var trigInt = CHexTools.HexToInt(triggerParamHigh + triggerParamLow);

            var commandToSend = CommandName + Separator + _couplerNumber + Separator + trigInt + Separator + 0 + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "TriggerOut");
        }

        /// <summary>
        /// Triggers an event either on logger (open or virtual), on CRD or/and TRIOUT with a delay
        /// </summary>
        /// <param name="triggerOut">Object where event will be send to</param>
        /// <param name="TriggerIndex">Index of the trigger</param>
        /// <param name="delayType">Delay type in us or in clock cycles</param>
        /// <param name="delay">Delay value</param>
        /// <param name="pattern">bits to be match in order to trigger RF signal</param>
        /// <param name="mask">mask used to pick-up significant bits in the pattern</param>
        public void TriggerOutFrame(ESpyTriggerOut triggerOut, int TriggerIndex, ESpyTriggerOutFrameDelayType delayType, int delay, string pattern, string mask)
        {
            const string commandName = "TRFO";

            var delayVal = delay;
            // A delay given in clock cycles is divided by 20 with integer division, so 45 becomes
            // 2. Any value below 20, negative values included, becomes 0. A delay in microseconds
            // is sent unchanged.
            if (delayType == ESpyTriggerOutFrameDelayType.InClockCycles)
            {
                if (delayVal < 20)
                {
                    delayVal = 0;
                }
                else
                {
                    delayVal = delayVal / 20;
                }
            }

            // The pattern length is half the number of pattern characters, as in StartRfMeasure.
            // It is followed by the pattern and the mask, both as given.
            var commandToSend = commandName + Separator + _couplerNumber + Separator + TriggerIndex + Separator + (int)triggerOut + Separator + (int)delayType + Separator + delayVal + Separator + pattern.Length / 2 + Separator + pattern + Separator  + mask + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "TriggerOutFrame");
        }

        /// <summary>
        /// Selects the protocol on which all subsequent commands apply
        /// </summary>
        /// <param name="hexMask">Hexadecimal mask for protocol selection</param>
        public void SpyProtSelect(string hexMask)
        {
            const string commandName = "SPPR";
            // With one mask, the second mask token is eight zeros. The result is the same as
            // calling the two-mask overload with "00000000".
            var commandToSend = commandName + Separator + _couplerNumber + Separator + hexMask + " 00000000" + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "SpyProtSelect");
        }


        /// <summary>
        /// Selects the protocol on which all subsequent commands apply using 2 masks
        /// </summary>
        /// <param name="hexMask">Hexadecimal mask for protocol selection</param>
        /// <param name="hexMask2">Possible hexadecima mask for protocol selection</param>
        public void SpyProtSelect(string hexMask, string hexMask2)
        {
            const string CommandName = "SPPR";
            // Both masks are passed through as given; no check of their hex form happens here.
            var commandToSend = CommandName + Separator + _couplerNumber + Separator + hexMask + Separator + hexMask2 + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "SpyProtSelect");
        }

        /// <summary>
        /// Selects the log clock to use
        /// </summary>
        /// <param name="clockMode">Clock mode chosen</param>
        public void SelectLogClock(ESpyClockMode clockMode)
        {
            # region Command First Step
            const string CommandName = "LGCM";
            // The clock mode is sent as its decimal enum value.
            var commandToSend = CommandName + Separator + _couplerNumber + Separator + (int)clockMode + EndLine;
            var answer = _device.SendString(commandToSend);
            #endregion

            #region Command Second Step

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "SelectLogClock");
            #endregion
        }

        /// <summary>
        /// Set a specific spy parameter
        /// </summary>
        /// <param name="paramType">Parameter type to be set</param>
        /// <param name="ParamValue">First parameter value</param>
        /// <param name="ParamValue2">Second parameter value</param>
        /// <param name="ParamValue3">Third parameter value</param>
        public void SetSpyParameters(ESpySpecificParameter paramType, int ParamValue, int ParamValue2, int ParamValue3)
        {
            # region Command First Step
            const string CommandName = "LGPA";
            // The three values are sent in decimal after the parameter type. Errors are reported
            // under the "ComConfig" module name, not "ComMeasure".
            var commandToSend = CommandName + Separator + _couplerNumber + Separator + (int)paramType + Separator + ParamValue + Separator + ParamValue2 + Separator + ParamValue3 +
                                EndLine;
            var answer = _device.SendString(commandToSend);
            #endregion

            #region Command Second Step

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComConfig", "SetSpyParameters");
            #endregion
        }

        /// <summary>
        /// Set the maximum total event number for a log file
        /// </summary>
        /// <param name="EventCount">Maximum number of events</param>
        public void SetLogEventLimit(long EventCount)
        {
            #region Command First Step
            const string CommandName = "SLEL";
            // The long limit is sent in decimal, so values beyond the int range pass through
            // unchanged.
            var commandToSend = CommandName + Separator + _couplerNumber + Separator + EventCount + EndLine;
            var answer = _device.SendString(commandToSend);
            #endregion

            #region Command Second Step

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "SetLogEventLimit");
            #endregion
        }

        /// <summary>
        /// Sets the Clock divider for Logger
        /// </summary>
        /// <param name="nbClkCount">Number of sampling cycles</param>
        public void SetClkDiv(EClockDivider nbClkCount)
        {
            #region Command First Step
            const string CommandName = "CPCK";
            // The divider is sent as its decimal enum value.
            var commandToSend = CommandName + Separator + _couplerNumber + Separator + (int)nbClkCount + EndLine;
            var answer = _device.SendString(commandToSend);
            #endregion

            #region Command Second Step

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "SetClkDiv");
            #endregion
        }

        /// <summary>
        /// Starts SIO storage during ATR or PPS answer reception
        /// </summary>
        /// <param name="mode">Mode (0,1,2)</param>
        /// <returns>Estimated maximum delay before answer is received</returns>
        public int SetSioMonitor(int mode)
        {
            # region Command First Step
            const string CommandName = "SIMO";
            var commandToSend = CommandName + Separator + _couplerNumber + Separator + mode + EndLine;
            var answer = _device.SendString(commandToSend);
            #endregion

            #region Command Second Step

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "SetSioMonitor");
            #endregion

            #region Answer
            var args = parseResult.GetArgs();
            int argLength = 0;
            if (args.Length > 0)
            {
                // Returns 0 when the reply has no argument. Otherwise int.Parse reads the first
                // argument and throws FormatException if it is not a decimal integer.
                argLength = int.Parse(args[0]);
            }

            return argLength;
            #endregion
        }

        /// <summary>
        /// Forces the card direction
        /// </summary>
        /// <param name="charDirection">Force direction</param>
        /// <returns>Pin change and Connexion State</returns>
        public int[] SelectSioDirection(string charDirection)
        {
            # region Command First Step
            const string CommandName = "SISD";
            var commandToSend = CommandName + Separator + _couplerNumber + Separator + charDirection + EndLine;
            var answer = _device.SendString(commandToSend);
            #endregion

            #region Command Second Step

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "SelectSioDirection");
            #endregion

            #region Answer
            var args = parseResult.GetArgs();
            // The result always has two entries. Both stay 0 unless the reply has exactly two
            // arguments, which are then read with int.Parse.
            var argLengths = new int[2];
            if (args.Length == (2))
            {
                argLengths[0] = int.Parse(args[0]);
                argLengths[1] = int.Parse(args[1]);
            }
            return argLengths;
            #endregion
        }

        /// <summary>
        /// Launches the DMA transfer
        /// </summary>
        /// <param name="target">IP adress of the Tcp computer</param>
        public void LaunchDownload(string target)
        {
            #region Command First Step
            const string CommandName = "LGBD";
            // The fixed token "00000001" sits between the coupler and the target. The target comes
            // either from ISpyDownloader.CreateSpySocket or from the USB or TCP string built in
            // StartDownloadIntoStream(ManualResetEvent).
            var commandToSend = CommandName + Separator + _couplerNumber + " 00000001 " + target + EndLine;
            var answer = _device.SendString(commandToSend);
            #endregion

            #region Command Second Step

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "LaunchDownload");
            #endregion
        }

        /// <summary>
        /// The EndDownload(int) and EndDownloadStreaming timeout paths read m_isOverrun to choose
        /// between an Overrun and a TimeOut error. This method is called by StopDownladStreaming
        /// and by both timed end methods.
        /// </summary>
        public void EndDownload()
        {
            var commandToSend = "LGED" + Separator + _couplerNumber + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            //Since overrun is based on JUSTIN data and not on MB1 bus, we should not fail
            if (parseResult.ErrorCode == OverrunErrorCode)
            {
                m_isOverrun = true;
                //We should terminate spy anyway
            }
            else
            {
                CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "EndDownload");
            }
        }

        /// <summary>
        /// Flushes the spy log buffer
        /// </summary>
        public void FlushLog()
        {
            #region Command First Step
            var commandToSend = "CPFL" + Separator + _couplerNumber + EndLine;
            var answer = _device.SendString(commandToSend);
            #endregion

            #region Command Second Step

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "FlushLog");
            #endregion
        }

        /// <summary>
        /// Opens the spy log buffer
        /// </summary>
        /// <param name="maskEvents">Events to be spied</param>
        /// <param name="startOnTrigIn"></param>
        public void OpenLog(ESpyEvents maskEvents, bool startOnTrigIn = false)
        {
            // The mask is written as eight uppercase hex digits. When startOnTrigIn is true the
            // second token is "80000000", otherwise "0".
            int mask = (int)maskEvents;
            #region Command First Step
            var maskEventsLow = ((uint)mask).ToString("X8");
            var commandToSend = "CPOL" + Separator + _couplerNumber + Separator + maskEventsLow + Separator +
                (startOnTrigIn ? @"80000000" : @"0") + EndLine;
            var answer = _device.SendString(commandToSend);
            #endregion

            #region Command Second Step

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "OpenLog");
            #endregion
        }

        /// <summary>
        /// Negative values keep their bit pattern through the uint cast, so -1 is sent as
        /// "FFFFFFFF".
        /// </summary>
        public void SetUserEvent(int userEvent)
        {
            const string setUserEventCommand = "LGUE";
            var userEventHex = ((uint) userEvent).ToString("X8");
            var commandToSend = setUserEventCommand + Separator + _couplerNumber + Separator + userEventHex + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "SetUserEvent");
        }

        /// <summary>
        /// Opens the spy log buffer
        /// </summary>
        /// <param name="maskEvents">Events to be spied</param>
        /// <param name="startOnTrigIn"></param>
        public void OpenLog(Enumeration.ContactLess.EClSpyEvent maskEvents, bool startOnTrigIn = false)
        {
            // Same wire format as the ESpyEvents overload; only the type of the mask enum differs.
            int mask = (int) maskEvents;
            #region Command First Step
            var maskEventsLow = ((uint)mask).ToString("X8");
            var commandToSend = "CPOL" + Separator + _couplerNumber + Separator + maskEventsLow + Separator + (startOnTrigIn ? @"80000000" : @"0") +EndLine;
            var answer = _device.SendString(commandToSend);
            #endregion

            #region Command Second Step

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "OpenLog");
            #endregion
        }
        #region Old spy

        /// <summary>
        /// Ends a spy run that uses the external process. StopLog, FlushLog and EndDownload run in
        /// that order. The process check runs in finally even if one of them throws, and the
        /// exception then propagates. Returns true only when the process was still running and
        /// exits with 0 or KilledProcessExitCode. If it had already exited, the result is false and
        /// no message is shown.
        /// </summary>
        public bool StopDownladStreaming ()
        {
            bool res = false;
                    try
                    {
                        //--- first : stop spying and wait for end of streaming
                        StopLog();
                        FlushLog();
                        EndDownload();
                    }
                    finally
                    {
                        // Wait external spy program.
                        if (!_spyProcess.HasExited) // when streaming fails
                        {
                            // Wait for exit
                            SynchroSpyProcessWaitHandle.Set();
                            // Setting the shared event releases the spy process. This call then
                            // blocks, with no timeout, until the process exits.
                            _spyProcess.WaitForExit();

                            // handle process exit.
                            _spyProcessExitCode = _spyProcess.ExitCode;

                            // Default text for codes that SpyExitCode does not define; an exit
                            // code of 300 reads "Unknown Exit Code(0x012C)". Defined codes get
                            // their text from ExitCodeManager.
                            var message = string.Format("Unknown Exit Code(0x{0:X4})", _spyProcessExitCode);
                            var spyExitCode = SpyExitCode.OtherErrorCode;

                            if (System.Enum.IsDefined(typeof(SpyExitCode), _spyProcessExitCode))
                            {
                                spyExitCode = (SpyExitCode) _spyProcessExitCode;
                                message = ExitCodeManager.GetErrorMessage(spyExitCode);
                            }

                            // A defined non-zero code, or an undefined code mapped to
                            // OtherErrorCode, shows a modal error box. The exception is a code
                            // equal to KilledProcessExitCode, which is counted as success.
                            if (spyExitCode != 0 && _spyProcessExitCode != KilledProcessExitCode)
                            {
                                MessageBoxTools.ShowModal(message, "Spy Process Error", EModalMessageBoxButton.Ok,
                                    System.Windows.MessageBoxImage.Hand);
                            }
                            else
                            {
                                res = true;
                            }
                        }
                    }
            return res;
        }

        public void StopLog()
        {
            #region Command First Step
            // StopDownladStreaming sends this close command first, before FlushLog and the LGED
            // end command.
            var commandToSend = "CPCL" + Separator + _couplerNumber + EndLine;
            var answer = _device.SendString(commandToSend);
            #endregion

            #region Command Second Step

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "StopLog");
            #endregion
        }

        /// <summary>
        /// Set the Spy mode
        /// </summary>
        /// <param name="externalSpyEnabled">Whether the external spy is enabled</param>
        public void SetSpyMode(bool externalSpyEnabled)
        {

            // Sends mode 2 when the external spy is enabled and mode 1 otherwise.
            uint modeToSend = (uint)(externalSpyEnabled? 2 : 1);

            #region Command First Step
            var commandToSend = "LGMS " + _couplerNumber + Separator + modeToSend + EndLine;
            var answer = _device.SendString(commandToSend);
            #endregion

            #region Command Second Step

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "SetSpyMode");
            #endregion
        }

        public void OpenChannel(int spyMode)
        {
            #region Command First Step
            // The mnemonic already includes its trailing space. spyMode is sent in decimal.
            var commandToSend = "CHOP " + _couplerNumber + Separator + spyMode + EndLine;
            var answer = _device.SendString(commandToSend);
            #endregion

            #region Command Second Step

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "OpenChannel");
            #endregion
        }

        public void CloseChannel()
        {
            #region Command First Step
            var commandToSend = "CHCL" + Separator + _couplerNumber + EndLine;
            var answer = _device.SendString(commandToSend);
            #endregion

            #region Command Second Step

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComMeasure", "CloseChannel");
            #endregion
        }

        public void ConfigureSpyCardType(string arg1, string arg2)
        {
            // Both arguments are sent as given, with no check.
            var commandToSend = "HPST" + Separator + _couplerNumber + Separator + arg1 + Separator + arg2 + EndLine;

            var answer = _device.SendString(commandToSend);
            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "ConfigureSpyCardType");
        }

        #endregion



        #region Old spy

        private bool m_spyChars;
        /// <summary>
        /// Copied into each SpyCallbackFunction that DownloadingWork and DownloadStreamingWork
        /// create. The start method that uses the external process always uses true instead.
        /// </summary>
        public bool SpyChars
        {
            set { m_spyChars = value; }
            get { return m_spyChars; }
        }

        /// <summary>
        /// Throws SpyError when there is no thread context or no downloader. It only works after
        /// the worker of StartDownloadTo, or StartDownloadIntoStream(Stream), has set
        /// ThreadContext.
        /// </summary>
        private ISpyDownloader SpyDownloader
        {
            get
            {
                if (ThreadContext == null || ThreadContext.SpyDownloader == null)
                {
                    throw new CMPException(EErrorCode.SpyError, "CComMeasure", "StartDownloadTo");
                }

                return ThreadContext.SpyDownloader;
            }
        }

        /// <summary>
        /// Setting this property raises Callback with the new array. The backing field is static,
        /// so every instance in the process shares the last value.
        /// </summary>
        public CCharEvent[] DownloadValue
        {
            get { return _downloadValue; }
            set
            {
                _downloadValue = value;
                OnCallback(new CCharEventArrayEventArgs(_downloadValue));
            }
        }

        /// <summary>
        /// The getter throws SpyError while the field is unset, and the setter throws
        /// MissingArgument for null. The field therefore cannot be reset to null through this
        /// property.
        /// </summary>
        private CThreadDataClient ThreadContext
        {
            get
            {
                if (_threadContext == null)
                {
                    throw new CMPException(EErrorCode.SpyError, "CComMeasure", "StartDownloadTo");
                }

                return _threadContext;
            }
            set
            {
                if (value == null)
                {
                    throw new CMPException(EErrorCode.MissingArgument, "CComMeasure", "l_bgWorker_DoWork", null,
                        "eventArgs doesn't contain socket");
                }

                _threadContext = value;
            }
        }

        /// <summary>
        /// Downloads to a file. Clears the overrun flag, creates the target directory, asks the
        /// device's ISpyDownloader for a socket and a target, and starts a BackgroundWorker before
        /// LaunchDownload tells the device where to send. On any failure the spy socket is freed, a
        /// busy worker is asked to cancel, and the exception is rethrown. Throws SpyError when the
        /// device is not an ISpyDownloader.
        /// </summary>
        public void StartDownloadTo(string filename)
        {
            m_isOverrun = false;
            CFileTools.CreateDirectoryIfNecessary(filename);

            var spyDownloader = _device as ISpyDownloader;
            if (spyDownloader == null)
            {
                throw new CMPException(EErrorCode.SpyError, "CComMeasure", "StartDownloadTo");
            }

            var currentTimeout = _device.ReadTimeout;
            
            try
            {
                var threadContext = new CThreadDataClient {LogFilename = filename};

                threadContext.SpyDownloader = _device as ISpyDownloader;
                var target = spyDownloader.CreateSpySocket(threadContext);

                // The previous worker is disposed before it is replaced, so only one worker is
                // tracked at a time.
                if (_worker != null)
                {
                    _worker.Dispose();
                }

                _worker = new BackgroundWorker();
                _worker.WorkerSupportsCancellation = true;
                _worker.WorkerReportsProgress = true;
                _worker.DoWork += OnBackgroundWorkerDoWork;
                _worker.RunWorkerCompleted += OnRunWorkerCompleted;
                _worker.ProgressChanged += OnWorkerProgressChanged;
                // The context goes to the worker as its argument, and OnBackgroundWorkerDoWork
                // stores it in ThreadContext on the worker thread.
                _worker.RunWorkerAsync(threadContext);

                LaunchDownload(target);
            }
            catch (Exception)
            {
                spyDownloader.FreeSpySocket();
                if (_worker != null && _worker.IsBusy)
                {
                    _worker.CancelAsync();
                }

                throw;
            }
            finally
            {
                // The read timeout is restored whether or not the start succeeded.
                _device.ReadTimeout = currentTimeout;
            }
        }

        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// When RunWorkerAsync was called on a thread with a synchronization context,
        /// BackgroundWorker raises this event on that thread. A state that is an Exception shows
        /// its message, or a default text if the message is blank, and raises Callback with false.
        /// Any other state is cast to CCharEvent[] and stored; a failed cast is swallowed.
        /// </summary>
        private void OnWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var exception = e.UserState as Exception;
            if (exception != null)
            {
                var ex = e.UserState.Cast<Exception>();
                MessageBoxTools.ShowModal(!string.IsNullOrWhiteSpace(ex.Message) ? ex.Message : "Error occured during Spy.");
                OnCallback(new CBoolEventArgs(false));
            }
            else
            {
                try
                {
                    DownloadValue = (CCharEvent[]) e.UserState;
                }
                catch
                {
                }
            }
        }
	
        /// <summary>
        /// Runs on the worker thread. The ThreadContext setter throws if the argument is not a
        /// CThreadDataClient, and BackgroundWorker then reports that error through
        /// RunWorkerCompleted.
        /// </summary>
        private void OnBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            ThreadContext = e.Argument as CThreadDataClient;

            SpyDownloader.InitReceptionSocket(ThreadContext);

            if (ThreadContext == null) return;

            DownloadingWork();
        }

        /// <summary>
        /// Reads records until cancellation, an error flag, or a record of type 1, and writes each
        /// record through the spy callback. A record is a type word, a count word and, when the
        /// count is positive, that many data bytes. Any exception is reported as progress so
        /// OnWorkerProgressChanged can show it, and then traced. Both sockets are always freed.
        /// </summary>
        private void DownloadingWork()
        {
            bool error = false;
            try
            {
                var cbFunction = new SpyCallbackFunction {SpyChars = m_spyChars};

                try
				{
					// FileMode.Create empties an existing log. FileShare.Read lets other readers
					// open the file while it is being written.
					ThreadContext.WriteStream =
						File.Open(ThreadContext.LogFilename, FileMode.Create, FileAccess.Write, FileShare.Read);
				}
				catch (IOException)
				{					
					// One retry after CFileTools.UnlockFile. A second IOException reaches the
					// outer catch.
					CFileTools.UnlockFile(ThreadContext.LogFilename);
					ThreadContext.WriteStream =
						File.Open(ThreadContext.LogFilename, FileMode.Create, FileAccess.Write, FileShare.Read);
				}

                // Disposing this writer in finally also closes WriteStream.
                var bw = new BinaryWriter(ThreadContext.WriteStream, Encoding.ASCII);
                try
                {
                    while (_worker != null && !_worker.CancellationPending)
                    {
                        var type = SpyDownloader.GetNextInt32(ref error, _worker);
                        if (error)
                        {
                            break;
                        }

                        var count = SpyDownloader.GetNextInt32(ref error, _worker);
                        if (error)
                        {
                            break;
                        }

                        byte[] data;
                        if (count > 0)
                        {
                            // Passes whether cancellation was pending at this moment; the worker
                            // is passed too, so later checks are possible.
                            data = SpyDownloader.GetData(_worker.CancellationPending, count, _worker, ref error);
                            if (error)
                            {
                                break;
                            }
                        }
                        else
                        {
                            data = new byte[0];
                        }

                        // Both words are passed as uint, so a negative count read from the stream
                        // reaches the callback as a large unsigned value with empty data.
                        cbFunction.ToCallbackFunction((uint) type, (uint) count, data, bw);
                        if (cbFunction.LastEventSpied != null)
                        {
                            // Each spied event is passed to the thread that started the worker
                            // through progress reporting. The percentage is not used and is set to
                            // 0.
                            _worker.ReportProgress(0, cbFunction.LastEventSpied);
                        }

                        // A record of type 1 is still passed to the callback first and only then
                        // ends the loop.
                        if (type == 1)
                        {
                            break;
                        }
                    }
                }
                finally
                {
                    if (bw != null)
                        bw.Dispose();
                }
            }
            catch (Exception ex)
            {
				if (_worker != null)
				{
					_worker.ReportProgress(0, ex);
				}

                CFileTools.TraceError(ex);

            }
            finally
            {
                SpyDownloader.FreeSpySocket();
                SpyDownloader.FreeReceptionSocket();
            }
        }

		/// <summary>
		/// Runs as the streaming task. SpyDataFactory.Initialize binds the callback, the
		/// downloader, the pipe name and the token, and ProcessSpyRecord is then called until it
		/// returns false. Exceptions are only traced, so the continuation still runs
		/// FinalizeStreamingWork.
		/// </summary>
		private void DownloadStreamingWork(CThreadDataClient threadContext, string pipeName, CancellationToken token)
		{
			try
			{
                SpyDownloader.InitReceptionSocket(ThreadContext);

				var bw = new BinaryWriter(threadContext.WriteStream, Encoding.ASCII);

				var cbFunction = new SpyCallbackFunction {SpyChars = m_spyChars};

				SpyDataFactory.Initialize(cbFunction, SpyDownloader, pipeName, token);

				// Download data until callback indicates we should stop
				do
				{
				} while (SpyDataFactory.ProcessSpyRecord(bw, cbFunction));
			}
			catch (Exception ex)
			{
				CFileTools.TraceError(ex);
			}
		}

		private void FinalizeStreamingWork(Stream stream)
		{
			// Disposing this writer also closes the caller's stream once finalization is done.
			using (var bw = new BinaryWriter(stream))
			{
				try
				{
					// Uses _oldTimeout, which EndDownload(int) or EndDownloadStreaming store
					// before they end the download. It stays 0 until one of them has run.
					SpyDataFactory.EnsureFinalize(bw, SpyDataFactory.Callback, _oldTimeout);
				}
                catch (Exception ex)
                {
                    CFileTools.TraceError(ex);
                }
                finally
                {
                    // Cleanup runs even when EnsureFinalize throws. The SpyDataFactory state is
                    // cleared before the sockets are freed.
                    SpyDataFactory.Clean();
                    SpyDownloader.FreeSpySocket();
                    SpyDownloader.FreeReceptionSocket();
                }
			}
		}

		/// <summary>
		/// Ends a worker-based download. Sends LGED with timeoutMs as the read timeout, restores
		/// the previous timeout, then waits until the worker is no longer busy. Any error,
		/// including the timeout and overrun errors thrown here, is only traced and makes the
		/// method return false. The worker is always disposed and cleared.
		/// </summary>
		public bool EndDownload(int timeoutMs)
        {
            _oldTimeout = timeoutMs;

            bool res = true;
			int currentTimeout = _device.ReadTimeout;
			try
            {
                _device.ReadTimeout = timeoutMs;
                EndDownload();
                _device.ReadTimeout = currentTimeout;

                if (_worker != null)
                {
                    var start = DateTime.Now;
                    var diff = new TimeSpan(0);
                    bool inLoop = true;
                    // Checks IsBusy in a loop with no sleep. The loop ends when the worker is idle
                    // or the elapsed time reaches timeoutMs.
                    while (inLoop)
                    {
                        if (_worker == null || !_worker.IsBusy)
                        {
                            inLoop = false;
                        }
                        else
                        {
                            diff = DateTime.Now.Subtract(start);
                            inLoop = (timeoutMs > diff.TotalMilliseconds);
                        }                                                
                    }

                    // diff only changes while the worker is busy, so a worker that finishes early
                    // leaves diff below timeoutMs and raises no error. When the wait does run out,
                    // m_isOverrun decides between Overrun and TimeOut.
                    if (diff.TotalMilliseconds > timeoutMs)
                    {
                        if (m_isOverrun)
                        {
                            throw new CMPException(EErrorCode.Overrun, "CComMeasure", "EndDownload", null,
                                "overrun with m_downloadFinished");
                        }
                        throw new CMPException(EErrorCode.TimeOut, "CComMeasure", "EndDownload", null,
                            "timeout with m_downloadFinished");
                    }
                }
            }
            catch (Exception ex)
            {
                CFileTools.TraceError(ex);
                res = false;
            }
            finally
            {
                if (_worker != null)
                {
                    _worker.Dispose();
                    _worker = null;
                }
            }

			return res;
        }

		/// <summary>
		/// Ends a task-based download. Does the same LGED exchange, then cancels the token and
		/// waits up to timeoutMs for the streaming task. An elapsed time above timeoutMs raises
		/// Overrun or TimeOut as in EndDownload(int); the error is caught and traced, and the
		/// method returns false.
		/// </summary>
		public bool EndDownloadStreaming(int timeoutMs)
		{
		    _oldTimeout = timeoutMs;
            bool res = true;
			int currentTimeout = _device.ReadTimeout;
			try
			{
				_device.ReadTimeout = timeoutMs;
				EndDownload();
				_device.ReadTimeout = currentTimeout;

				var start = DateTime.Now;

				if (_streamingWorkTask != null)
				{
					if (_cancelTokenSource != null)
						_cancelTokenSource.Cancel(true);
					// Returns when the task ends or when timeoutMs has passed. It does not stop
					// the task.
					_streamingWorkTask.Wait(timeoutMs);

					var diff = DateTime.Now.Subtract(start);

					if (diff.TotalMilliseconds > timeoutMs)
					{
						if (m_isOverrun)
						{
							throw new CMPException(EErrorCode.Overrun, "CComMeasure", "EndDownload", null,
								"overrun with m_downloadFinished");
						}
						throw new CMPException(EErrorCode.TimeOut, "CComMeasure", "EndDownload", null,
							"timeout with m_downloadFinished");
					}
				}                    
			}
			catch (Exception ex)
			{
                CFileTools.TraceError(ex);
				res = false;
            }
			finally
			{
			    if (_cancelTokenSource != null)
			    {
			        _cancelTokenSource.Dispose();
			        _cancelTokenSource = null;
			    }
                // A task that is still Running is kept in the field instead of being disposed.
                if (_streamingWorkTask != null && _streamingWorkTask.Status != TaskStatus.Running)
				{
					_streamingWorkTask.Dispose();
					_streamingWorkTask = null;
				}
			}

		    return res;
		}

        #region Public events

        public delegate void CallbackEventHandler(object sender, EventArgs e);
        public event CallbackEventHandler Callback;

        /// <summary>
        /// The delegate is copied first, so a handler removed on another thread between the null
        /// check and the call cannot cause a NullReferenceException.
        /// </summary>
        protected void OnCallback(EventArgs e)
        {
            var handler = Callback;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        public void VccSpyStepSelect(EPin pin, int VccValue)
        {
            # region Command First Step
            const string CommandName = "LGVS";
            var pinInt = (byte)CConvertionTools.ConvertEPin(pin);
            // The converted pin and VccValue are sent in decimal after the coupler.
            var commandToSend = CommandName + Separator + _couplerNumber + Separator + pinInt + Separator + VccValue +
                                EndLine;
            var answer = _device.SendString(commandToSend);
            #endregion

            #region Command Second Step

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "VccSpyStepSelect");
            #endregion
        }

        public void IccSpyStepSelect(EPin pin, ECurrentRange Range, int IccPercent)
        {
            # region Command First Step
            const string CommandName = "LGIS";
            var pinInt = (byte)CConvertionTools.ConvertEPin(pin);
            // The range is cast to byte and then to int, so its number is sent rather than its
            // enum name.
            var commandToSend = CommandName + Separator + _couplerNumber + Separator + pinInt + Separator + (int)((byte)Range) + Separator + IccPercent +
                                EndLine;
            var answer = _device.SendString(commandToSend);
            #endregion

            #region Command Second Step

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "IccSpyStepSelect");
            #endregion
        }

        public void SpyChangeParameters(ESpyParamType paramType, uint param)
        {
            # region Command First Step
            const string CommandName = "LGCP";

            // Builds "LGCP <coupler> <type> <param>\r" with the same layout as the other commands,
            // with all numbers in decimal.
            var parameters = new StringBuilder();
            parameters.Append(CommandName);
            parameters.Append(Separator);

            parameters.Append(_couplerNumber);
            parameters.Append(Separator);

            parameters.Append((uint)paramType);
            parameters.Append(Separator);

            parameters.Append(param);
            parameters.Append(EndLine);

            var answer = _device.SendString(parameters.ToString());
            #endregion


            #region Command Second Step

            var parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "SpyChangeParameters");
            #endregion
        }

        private bool m_isOverrun;
        /// <summary>
        /// True once EndDownload() has received the overrun code since the last start.
        /// StartDownloadTo and both StartDownloadIntoStream overloads clear it.
        /// </summary>
        public bool IsOverrun
        {
            get { return m_isOverrun; }
        }

        /// <summary>
        /// Streams into a caller's stream in this process. Builds a context with
        /// StreamingSpyEnabled set, creates the spy socket, starts a task running
        /// DownloadStreamingWork with FinalizeStreamingWork as its continuation, then calls
        /// LaunchDownload. End it with EndDownloadStreaming, which cancels the token created here.
        /// </summary>
        public void StartDownloadIntoStream(Stream stream)
        {
            m_isOverrun = false;
            var spyDownloader = _device as ISpyDownloader;
            if (spyDownloader == null)
                throw new CMPException(EErrorCode.SpyError, "CComMeasure", "StartDownloadTo");

            var currentTimeout = _device.ReadTimeout;

            try
            {
                var threadContext = new CThreadDataClient
                {
                    SpyDownloader = _device as ISpyDownloader,
                    WriteStream = stream,
                    StreamingSpyEnabled = true
                };

                var target = spyDownloader.CreateSpySocket(threadContext);
                _cancelTokenSource = new CancellationTokenSource();

				ThreadContext = threadContext;
				string pipeName = string.Format(CPersistentContext.SpyPipeNameFormat, Process.GetCurrentProcess().Id);
				// The lambda reads ThreadContext and _cancelTokenSource when the task runs, not
				// when it is created.
				_streamingWorkTask = TaskFactoryHelper.Create(() => DownloadStreamingWork(ThreadContext, pipeName, _cancelTokenSource.Token));
                TaskFactoryHelper.ContinueWith(_streamingWorkTask, () => FinalizeStreamingWork(stream));

				TaskFactoryHelper.Start(_streamingWorkTask);
                LaunchDownload(target);                
            }
            catch (Exception e)
            {
                // On failure only the spy socket is freed. This path does not use _worker, so the
                // cancel check only affects a worker left over from StartDownloadTo.
                spyDownloader.FreeSpySocket();
                if (_worker != null && _worker.IsBusy)
                {
                    _worker.CancelAsync();
                }

                throw e;
            }
            finally
            {
                _device.ReadTimeout = currentTimeout;
            }
        }

        /// <summary>
        /// Starts the external spy process and tells the device to send to it. Stray spy processes
        /// are killed, window options are set, and arguments are built: pipe name, both event
        /// names, USB or TCP address, trace level, log file and flags. SpyDataFactory is set up,
        /// the process is started, its signal awaited and the pipe connected before LaunchDownload.
        /// resetEvent is set on every exit, so a waiting caller is released even on failure.
        /// </summary>
        public void StartDownloadIntoStream(ManualResetEvent resetEvent)
        {
            m_isOverrun = false;
            var spyDownloader = _device as ISpyDownloader;
            
            if (spyDownloader == null)
                throw new CMPException(EErrorCode.SpyError, "CComMeasure", "StartDownloadIntoStream");

            var currentTimeout = _device.ReadTimeout;


            var fileInfo = new FileInfo(_spyProcess.StartInfo.FileName);
            // Every process with the spy program's file name, minus its extension, is killed
            // first, including ones started elsewhere. A failed kill is only traced.
            foreach (Process process in Process.GetProcessesByName(fileInfo.Name.Replace(fileInfo.Extension, string.Empty)))
            {
                try
                {
                    process.Kill();
                }
                catch (Exception ex)
                {
                    CFileTools.TraceError("Error while killing process " + CPersistentContext.SpyExternalProgramName);
                    CFileTools.TraceError(ex.ToString());
                }
            }            

            // The window is shown minimized when either the display setting or the debug setting
            // is on; otherwise it is hidden.
            if (MPManagerIniFile.Instance.DisplaySpyProcessWindow || MPManagerIniFile.Instance.DebugMode)
            {                
                _spyProcess.StartInfo.CreateNoWindow = false;
                _spyProcess.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
            }
            else
            {
                _spyProcess.StartInfo.CreateNoWindow = true;
                _spyProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            }
            
            try
            {
                string target;
                var usb = (int) 102;
                // Fixed target string used on the USB branch; the TCP branch replaces it.
                target = string.Format(@"USB:{0}",usb);

                var pipeName = string.Format(CPersistentContext.SpyPipeNameFormat, Process.GetCurrentProcess().Id);

                var args = new StringBuilder();
                args.AppendFormat(@"/pn={0}", pipeName);
                args.AppendFormat(" /spwh={0}", SynchroSpyProcessEventHandleName);
                args.AppendFormat(" /srcwh={0}", SynchroRemoteCommandEventHandleName);

                

                // A USB communicator passes the fixed target and its Settings as /usb and /sn. Any
                // other communicator takes the TCP branch.
                if (_device is CUsbComSynch)
                {
                    args.AppendFormat(" /usb={0}", target);
                    args.AppendFormat(" /sn={0}", (_device as CUsbComSynch).Settings);
                }
                else
                {
                    int chosenPort = CTcpComSynch.CheckAndChooseSpyTcpPort();
                    // Takes the first IPv4 address of the host name. If there is none, or it is a
                    // loopback address, an ApplicationException is thrown.
                    var ip = Dns.GetHostEntry(Dns.GetHostName()).AddressList.FirstOrDefault(address => address.AddressFamily == AddressFamily.InterNetwork);
                    if (ip == null || IPAddress.IsLoopback(ip))
                    {
                        throw new ApplicationException("The current machine does not seem to have a valid IP address.");
                    }
                    // A port of 0 means none was chosen. Binding a socket to port 0 makes the
                    // operating system assign a free port, which is read back, and the socket is
                    // disposed before the port is passed as /p.
                    if (chosenPort == 0)
                    {
                        var socket = new Socket (AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                        try
                        {
                            var endpoint = new IPEndPoint(ip, chosenPort);
                            socket.Bind(endpoint);
                            chosenPort = ((IPEndPoint)socket.LocalEndPoint).Port;
                        }
                        finally
                        {
                            if (socket != null)
                            {
                                socket.Dispose();
                            }
                        }
                    }
                    // The TCP target puts the port first and the address second, as "port:ip".
                    target = string.Format(@"{0}:{1}",chosenPort,ip);
                    args.AppendFormat(" /adr={0}", ip);                    
                    args.AppendFormat(" /p={0}", chosenPort);
                }                
                // SpyChars is forced to true here, whatever the SpyChars property says.
                var cbFunction = new SpyCallbackFunction {SpyChars = true};
                _cancelTokenSource = new CancellationTokenSource();
                SpyDataFactory.Initialize(cbFunction, spyDownloader, pipeName, _cancelTokenSource.Token);

                var logLevelVal = (int)MPManagerIniFile.Instance.SpyProcessTraceLevel;
                var logLevel = LogLevel.Fatal;
                // Values that LogLevel does not define fall back to Fatal, and the enum name is
                // what goes into /tl.
                if (System.Enum.IsDefined(typeof(LogLevel), logLevelVal))
                {
                    logLevel = (LogLevel) logLevelVal;
                }
                
                args.AppendFormat(" /tl={0}",logLevel);

                if (!MPManagerIniFile.Instance.RedirectLogToConsole)
                {
                    var fileInfo1 = new FileInfo(Assembly.GetExecutingAssembly().Location);
                    if (fileInfo1.Directory != null)
                    {
                    // The log file sits next to the executing assembly, and its name includes the
                    // UTC time to the second, so each run gets a new file.
                    var logFile = new FileInfo(Path.Combine(fileInfo1.Directory.FullName, string.Format("SpyProcessLog[{0:yyMMddHHmmss}].log", DateTime.UtcNow)));
                    args.AppendFormat(" /lfn={0}", logFile.FullName);
                    }
                }
 
                if (MPManagerIniFile.Instance.DumpDataIntoFile)
                {
                    args.Append(@" /DUMP");
                }

                // The same timeout applies to the start signal and to the pipe connection: 10 s,
                // or 30 s in debug mode.
                var timeout = 10000;
                if (MPManagerIniFile.Instance.DebugMode)
                {
                    args.Append(@" /DEBUG");
                    timeout = 30000;
                }

                _spyProcess.StartInfo.Arguments = args.ToString();

                try
                {
                    // If Start returns false, nothing more happens here except setting resetEvent.
                    if (_spyProcess.Start())
                    {
                        // Wait excute spy
                        SynchroRemoteCommandWaitHandle.WaitOne(timeout);
                        // Runs whether or not the wait above was signalled within the timeout.
                        SpyDataFactory.Instance.ConnectClientPipe(timeout);

                        LaunchDownload(target);
                    }

                }
                finally
                {
                    // Setting a ManualResetEvent twice, here and in the catch, just leaves it
                    // signalled.
                    resetEvent.Set();
                }

            }
            catch (Exception)
            {
                resetEvent.Set();
                spyDownloader.FreeSpySocket();
                if (_worker != null && _worker.IsBusy)
                {
                    _worker.CancelAsync();
                }
                throw;
            }
            finally
            {
                _device.ReadTimeout = currentTimeout;                
            }
        }

        #endregion

        #region Analog MPs

        /// <summary>
        /// Dumps the analog measurements in a TXT file for voltmeter and returns file size and synchronization informations
        /// </summary>
        public List<int> PerformAnalogMeasurement(int measurementType, EClCardType cardType, EClDataRateRx dataRate, bool downloadFile, string filePath)
        {
            // Builds "VMGM <coupler> <type> <card> <rate> <0|1> 0\r".
            var commandToSend = new StringBuilder();
            commandToSend.Append("VMGM");
            commandToSend.Append(Separator);

            commandToSend.Append(_couplerNumber);
            commandToSend.Append(Separator);

            commandToSend.Append(measurementType);
            commandToSend.Append(Separator);

            commandToSend.Append((int)cardType);
            commandToSend.Append(Separator);
            // A data rate of 0 is replaced by RX_106KB. Other rates are sent as their number.
            var idataRate = (int)((int)dataRate == 0 ?(EClDataRateRx.RX_106KB) : dataRate);
            commandToSend.Append(idataRate);
            commandToSend.Append(Separator);

            commandToSend.Append(downloadFile ? 1 : 0);
            commandToSend.Append(Separator);

            commandToSend.Append("0");

            commandToSend.Append(EndLine);

            var answer = _device.SendString(commandToSend.ToString());

            var parseResult = CParser.Parse(answer);
            try
            {
                CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComMeasure", "GetAnalyzedMeasureVoltmeterToFile");
            }
            catch (Exception ex)
            {
                // On a device error over TCP, an empty string is sent and any error from it is
                // swallowed before the original exception is rethrown. The zero-size TCP path
                // below does the same.
                if (_device is CTcpComSynch)
                {
                    try
                    {
                        _device.SendString(string.Empty);
                    }
                    catch
                    {
                    }
                }
                throw ex;
            }

            // Reply layout: argument 0 is the file size, argument 1 the value count, then the
            // values. For ["1024","3","10","x","30"], fileSize is 1024 and the list is [10, 30].
            // Entries that do not parse are skipped but still counted, and reading stops at the
            // count or at the end of the arguments. Parse failures leave fileSize or count at 0.
            var args = parseResult.GetArgs();
            var fileSize = 0;
            var list = new List<int>();
            var index = 1;

            if (args.Length > 0)
            {
                int.TryParse(args[0], out fileSize);
            }
            if (args.Length > 1)
            {
                int count;
                var pos = 0;
                int.TryParse(args[index++], out count);
                while (pos < count && index < args.Length)
                {
                    int val;
                    if (int.TryParse(args[index++], out val))
                    {
                        list.Add(val);
                    }
                    pos++;
                }
            }

            if (fileSize > 0)
            {
                // A positive size starts a raw transfer. "VMGM 0000" is sent without waiting for
                // an answer, and any existing file at filePath is deleted first.
                _device.SendStringWithoutAnswer("VMGM 0000" + EndLine);
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
                try
                {
                    // Exactly fileSize bytes are received and written. An empty send then collects
                    // the final status, which also goes through CErrorManager. A CMPException
                    // raised in these steps becomes UnknownAnswerErrorCode, with the original
                    // attached.
                    var buffer = _device.ReceiveRawData(fileSize);
                    File.WriteAllBytes(filePath, buffer);
                    answer = _device.SendString(string.Empty);
                    parseResult = CParser.Parse(answer);
                    CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComMeasure", "GetAnalyzedMeasureVoltmeterToFile");
                }
                catch (CMPException Exc)
                {
                    //If the file size is <> 0, there is only 2 cases for failing 
                    //      1st case : hardware error
                    //      2nd case : that it is not a valid MP. 
                    CErrorManager.ManageErrorCode(UnknownAnswerErrorCode, "CComMeasure", "GetAnalyzedMeasureVoltmeterToFile", Exc);
                }                
            }
            else if (_device is CTcpComSynch)
            {
                try
                {
                    _device.SendString(string.Empty);
                }
                catch
                {
                }
            }

            //----------------
            // Download case
            if (fileSize == 0)
            {
                // A zero size is only an error when a download was requested; otherwise the list
                // is returned, possibly empty.
                if (downloadFile)
                {
                    throw new CMPException(EErrorCode.FileEmpty, "CComMeasure", "GetAnalyzedMeasureVoltmeterToFile");
                }
            }
            return list;
        }

        /// <summary>
        /// Dumps the analog measurements in .mpat format for voltmeter and returns a Signal object
        /// </summary>
        public Signal DownloadSignalFile(int pointNumber, string destinationFilePath = "", bool overwrite = true)
        {
            // The sampling rate is 135.6 MHz, so each point lies 1/135.6e6 ≈ 7.37 ns after the one
            // before.
            var result = new Signal {Characteristics = {SamplingRate = 135.6M* 1000000}, Points = new List<Point>()};
            var timestamp = 1 / 135.6e6;
            double time = 0;
            var commandToSend = new StringBuilder();
            commandToSend.Append("VMGF");
            commandToSend.Append(Separator);

            commandToSend.Append(_couplerNumber);
            commandToSend.Append(Separator);

            commandToSend.Append(pointNumber);

            var answer = _device.SendString(commandToSend.ToString());
            var parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComMeasure", "DownloadSignalFile");
            var args = parseResult.GetArgs();
            var fileSize = 0;

            // A missing or non-numeric size leaves fileSize at 0, which leads to FileEmpty below.
            if (args.Length > 0 && int.TryParse(args[0], out fileSize))
            {
                //----------------
                // Download case
                if (fileSize > 0)
                {
                    // As in VMGM, the raw transfer is requested without an answer, and the final
                    // status is read by the empty send after parsing.
                    _device.SendStringWithoutAnswer("VMGF 0000" + EndLine);
                    try
                    {
                        var buffer = _device.ReceiveRawData(fileSize);
                        var downloadStream = new MemoryStream(buffer);
                        var reader = new StreamReader(downloadStream);
                        var line = reader.ReadLine();
                        while (!string.IsNullOrWhiteSpace(line))
                        {
                            // time += timestamp yields the updated time, so the first point is at
                            // about 7.37 ns, not at 0. Each line is a decimal integer scaled by
                            // 1e-6, so "1500000" gives 1.5. Reading stops at the first blank line
                            // or at the end of the data.
                            result.Points.Add(new Point(time += timestamp, int.Parse(line)*1e-6));
                            line = reader.ReadLine();
                        }
                        
                        // When a destination path is given, the signal is also written as an MPAT
                        // V2 file, replacing any existing file.
                        if (!string.IsNullOrEmpty(destinationFilePath))
                        {
                            if (File.Exists(destinationFilePath))
                            {
                                File.Delete(destinationFilePath);
                            }
                            MpatWriter.WriteSignalInFile(destinationFilePath, result, EMpatVersion.V2);
                        }
                        answer = _device.SendString(string.Empty);
                    }
                    catch (CMPException Exc)
                    {
                        //If the file size is <> 0, there is only 2 cases for failing 
                        //      1st case : hardware error
                        //      2nd case : that it is not a valid MP. 
                        CErrorManager.ManageErrorCode(UnknownAnswerErrorCode, "CComMeasure", "GetAnalyzedMeasureVoltmeterToFile", Exc);
                    }
                }
                else if (_device is CTcpComSynch)
                {
                    try
                    {
                        _device.SendString(string.Empty);
                    }
                    catch
                    {
                    }
                }
            }

            //----------------
           
            if (fileSize == 0)
            {
                // Thrown for every size that is zero or missing, whether or not the device
                // answered with data.
                throw new CMPException(EErrorCode.FileEmpty, "CComMeasure", "DownloadSignalFile");
            }

            return result;
        }

        /// <summary>
        /// Sets the range on which subsequent commands apply
        /// </summary>
        /// <param name="range">Range to be set</param>
        public void SelectRange(EVoltRange range)
        {
            # region Command First Step
            const string CommandName = "SLVR";
            // The range is sent as its decimal enum value.
            var commandToSend = CommandName + Separator + _couplerNumber + Separator + (int)range + EndLine;
            var answer = _device.SendString(commandToSend);
            #endregion

            #region Command Second Step

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "SelectRange");
            #endregion
        }

        /// <summary>
        /// Returns the CL Data rate computed by the coupler
        /// </summary>
        public uint GetDataRate(EClCardType cardType)
        {
            // Returns 0 when the first argument is not a decimal uint.
            var commandToSend = "CLPD" + Separator + _couplerNumber + Separator + (int)cardType + EndLine;
            var answer = _device.SendString(commandToSend);

            var parseResult = CParser.Parse(answer);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMeasure", "GetDataRate");

            uint val;
            if (!uint.TryParse(parseResult.GetArgs()[0], out val))
                return 0;
            return val;
        }

        /// <summary>
        /// Returns the value of Vdc-in
        /// </summary>
        public uint GetVdcIn(uint duration)
        {
            # region Command First Step
            const string CommandName = "GVDC";

            // Builds "GVDC <coupler> <duration> 0\r". Returns 0 when the first reply argument is
            // not a decimal uint.
            var commandToSend = new StringBuilder();
            commandToSend.Append(CommandName);
            commandToSend.Append(Separator);
            commandToSend.Append(_couplerNumber);
            commandToSend.Append(Separator);
            commandToSend.Append(duration);
            commandToSend.Append(Separator);
            commandToSend.Append((int)0);
            commandToSend.Append(EndLine);
            var answer = _device.SendString(commandToSend.ToString());
            #endregion

            #region Command Second Step
            var parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComMeasure", "GetVdcIn");
            uint val;
            if (!uint.TryParse(parseResult.GetArgs()[0], out val))
                return 0;
            return val;
            #endregion
        }

        /// <summary>
        /// Set the Vp Spy Voltage step
        /// </summary>
        /// <param name="stepMv">value in mV for a bit</param>
        public void SetVpSpyStep(uint stepMv)
        {
            #region Command First Step
            const string CommandName = "SVSS";
            // Builds "SVSS <coupler> <step>\r", with the step in decimal.
            var commandToSend = new StringBuilder();
            commandToSend.Append(CommandName);
            commandToSend.Append(Separator);
            commandToSend.Append(_couplerNumber);
            commandToSend.Append(Separator);
            commandToSend.Append(stepMv);
            commandToSend.Append(EndLine);
            var answer = _device.SendString(commandToSend.ToString());
            #endregion

            #region Command Second Step
            var parseResult = CParser.Parse(answer);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComMeasure", "SetVpSpyStep");
            #endregion
        }

        #endregion

        #region Member

        //---------------
        // Old spy member
        private static CCharEvent[] _downloadValue;
        /// <summary>
        /// Created by StartDownloadTo and disposed and cleared by EndDownload(int). DownloadingWork
        /// uses it for cancellation checks and progress reports.
        /// </summary>
        private BackgroundWorker _worker;

        /// <summary>
        /// Written by EndDownload(int) and EndDownloadStreaming, and read by FinalizeStreamingWork
        /// as its finalize timeout.
        /// </summary>
        private int _oldTimeout = 0;
        /// <summary>
        /// Set through ThreadContext, either by the worker thread or by
        /// StartDownloadIntoStream(Stream).
        /// </summary>
        private CThreadDataClient _threadContext;
        //----------------

        #endregion


        private readonly ISynchCommunicator _device;
        /// <summary>
        /// Readonly, so the same Process object is configured again and reused each time the spy
        /// process is started.
        /// </summary>
        private readonly Process _spyProcess;
        private readonly byte _couplerNumber;

        /// <summary>
        /// Created by each StartDownloadIntoStream overload, then cancelled and disposed by
        /// EndDownloadStreaming.
        /// </summary>
        private CancellationTokenSource _cancelTokenSource;
		/// <summary>
		/// The task created by StartDownloadIntoStream(Stream). EndDownloadStreaming waits on it
		/// and disposes it once it is no longer running.
		/// </summary>
		private Task _streamingWorkTask;
    }
}
