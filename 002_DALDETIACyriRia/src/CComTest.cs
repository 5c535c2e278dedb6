using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MPModel.Enums;
using MPModel.Exceptions;
using MPModel.Interfaces;
using DALDETIA.CyriRia.Communicator;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Tools;

namespace DALDETIA.CyriRia
{
    /// <summary>
    /// This class implements the test utilities of the MP300
    /// </summary>
    public class CComTest
    {
        #region Declaration

        /// <summary>
        /// String used to separate arguments
        /// </summary>
        private const string Separator = " ";

        /// <summary>
        /// Used to Identify the end of the request
        /// </summary>
        private const string EndLine = "\r";

        /// <summary>
        /// The ParametricTestTimeout
        /// </summary>
        private const int ParametricTestTimeout = 40000;

        /// <summary>
        /// The OffsetCompensationTimeout
        /// </summary>
        private const int OffsetCompensationTimeout = 25000;

        /// <summary>
        /// The SampleSizeInChars
        /// </summary>
        private const int SampleSizeInChars = 11;

        /// <summary>
        /// the Device
        /// </summary>
        private readonly ISynchCommunicator _device;

        /// <summary>
        /// The actual number of the coupler
        /// </summary>
        private readonly byte _couplerNumber;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CComTest"/> class.
        /// </summary>
        /// <param name="connectedDevice">the Interface Communication</param>
        /// <param name="couplerNumber">the Coupler Number</param>
        public CComTest(ISynchCommunicator connectedDevice, byte couplerNumber)
        {
            _device = connectedDevice;
            _couplerNumber = couplerNumber;
        }

        /// <summary>
        /// Runs a parametric test
        /// </summary>
        /// <param name="pinMask">the pin mask</param>
        /// <param name="mode">The mode of the test</param>
        /// <param name="direction">The direction of the test</param>
        /// <param name="valuesToForce">the values to force on each pin</param>
        /// <param name="index">the index of the first value to force</param>
        /// <param name="count">the number of values to force</param>
        /// <returns>the measured values on each pin</returns>
        public int[] DoParametricTest(EPins pinMask, EParametricTestMode mode,
            EParametricTestDirection direction, int[] valuesToForce, int index, int count)
        {
            // We test the valuesToForce. It is not supposed to be null.
            if (valuesToForce == null)
            {
                throw new CMPException(EErrorCode.InvalidParameter, "CComTest", "DoParametricTest");
            }

            // We test the valuesToForce. it should have the same length 
            if (valuesToForce.Length < index + count)
            {
                throw new CMPException(EErrorCode.IndexOutOfRange, "CComTest", "DoParametricTest",
                    null, "The length of valuesToForce is lower than index+count");
            }

            // The device receives this mask as a decimal byte, not in hex, despite the variable
            // name. Any bits of the mask above the low eight are dropped by the cast.
            var pinMaskHexa = (byte)pinMask;
            // Packs direction into bit 1 and above and mode into bit 0, so direction 1 with mode 1
            // gives (1 << 1) | 1 = 3. This assumes mode only ever takes the values 0 or 1; a
            // larger mode value would overlap the direction bits.
            var testDefinition = (ushort)(((int)direction << 1) | (int)mode);

            // concatenate the digital part in hexa
            var digitalValues = new StringBuilder(count * SampleSizeInChars);

            // Each forced value is preceded by a separator, so the string ends up as " v1 v2 ...".
            // That lets the count be concatenated straight before it in the command. When count is
            // zero, the device receives only the count with no values after it.
            for (var i = index; i < index + count; i++)
            {
                digitalValues.Append(Separator);
                digitalValues.Append(valuesToForce[i]);
            }

            // command construction
            var commandString = "TPFO " + _couplerNumber + Separator + pinMaskHexa + Separator +
                                testDefinition + Separator + count + digitalValues + EndLine;

            // Initial timeout value backup
            var backupTimeout = _device.ReadTimeout;
            // The read timeout is raised for this single exchange. The finally block below puts
            // the caller's value back even if the send throws.
            _device.ReadTimeout = ParametricTestTimeout;

            // Sending command
            string computerResponse;
            try
            {
                // The parametric can take more time than the standard timeout because one complete 
                // SPI transaction is around 2ms.
                computerResponse = _device.SendString(commandString);
            }
            finally
            {
                // restore
                _device.ReadTimeout = backupTimeout;
            }

            var result = CParser.Parse(computerResponse);

            // Autorised error
            var allowedErrors = (EParametricTestDisabledError[])Enum.GetValues(typeof(EParametricTestDisabledError));
            // Error codes listed in EParametricTestDisabledError are accepted without raising an
            // exception. The measured values are then still parsed from whatever arguments came
            // back with those codes.
            var allowedError = allowedErrors.Any(error => result.ErrorCode == (int)error);
            if (!allowedError)
            {
                CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "DoParametricTest");
            }

            var arguments = result.GetArgs();
            var measures = new int[arguments.Length];
            for (var i = 0; i < arguments.Length; i++)
            {
                // int.Parse throws on any argument that is not an integer. The returned array has
                // one entry per argument in the response, not one per forced value.
                measures[i] = int.Parse(arguments[i]);
            }

            return measures;
        }

        /// <summary>
        /// Runs the 'open circuit' and 'short circuit' tests
        /// </summary>
        /// <param name="pinMask">A mask describing which pins to test</param>
        /// <param name="vdh">The list of values expected on pins when 'open circuit' test is run</param>
        /// <param name="vdl">The list of values expected on pins when 'short circuit' test is run</param>
        /// <param name="vccCapacitor">The capacitor on Vcc</param>
        /// <param name="vppCapacitor">The capacitor on Vpp</param>
        /// <param name="iForced">The reference current</param>
        /// <returns>The list of detected open circuits and short circuits</returns>
        public string[] DoOpenShortTest(int pinMask, IEnumerable<int> vdh, IEnumerable<int> vdl, int vccCapacitor, int vppCapacitor, int iForced)
        {
            try
            {
                InitializeOpenShortTest();
            }
            catch (CMP300Exception mpException)
            {
                // A Coordinator error from the preparation step is tolerated, and the test goes
                // ahead anyway. Any other error from that step stops the test.
                if (mpException.ErrorCode != (int)EErrorCode.Coordinator) throw;
            }

            // conversion en chaine hexa des valDH
            var valDh = string.Empty;
            // Each value becomes exactly four uppercase hex digits with no separator, so 10 and
            // 300 give "000A012C". An empty sequence gives an empty string, which leaves two
            // separators side by side in the request.
            var valDhString = vdh.Aggregate(valDh, (current, vdhValue) => current + vdhValue.ToString("X4"));

            // conversion en chaine hexa des valDL
            var valDl = string.Empty;
            var valDlString = vdl.Aggregate(valDl, (current, vdlValue) => current + vdlValue.ToString("X4"));

            var request = "TSO4" + Separator + _couplerNumber + Separator + pinMask.ToString("X") + Separator
                          + valDhString + Separator + valDlString + Separator + vccCapacitor + Separator
                          + vppCapacitor + Separator + iForced + EndLine;

            var bufferReceived = _device.SendString(request);
            var result = CParser.Parse(bufferReceived);
            var args = result.GetArgs();
            var arrayResult = args;

            // Codes 221, 222 and 223 are not raised as exceptions. The argument list, which lists
            // the detected opens and shorts, is returned to the caller instead.
            if (result.ErrorCode != 0 && result.ErrorCode != 221 && result.ErrorCode != 222 && result.ErrorCode != 223)
            {
                CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "DoOpenShortTest");
            }

            return arrayResult;
        }

        /// <summary>
        /// Runs the 'open circuit' and 'short circuit' tests
        /// </summary>
        /// <param name="pinMask">A mask describing which pins to test</param>
        /// <param name="vccCapacitor">The capacitor on Vcc</param>
        /// <param name="vppCapacitor">The capacitor on Vpp</param>
        /// <param name="iForced">The reference current</param>
        /// <returns>The list of detected open circuits and short circuits</returns>
        public string[] DoOpenShortTest(int pinMask, int vccCapacitor, int vppCapacitor, int iForced)
        {
            try
            {
                InitializeOpenShortTest();
            }
            catch (CMP300Exception mpException)
            {
                if (mpException.ErrorCode != (int)EErrorCode.Coordinator) throw;
            }

            // Zero takes the place of both the open-circuit and short-circuit value lists in this
            // overload.
            var request = "TSO4" + Separator + _couplerNumber + Separator + pinMask.ToString("X") + Separator
                          + "0" + Separator + "0" + Separator + vccCapacitor + Separator
                          + vppCapacitor + Separator + iForced + EndLine;

            var bufferReceived = _device.SendString(request);
            var result = CParser.Parse(bufferReceived);

            var args = result.GetArgs();
            var arrayResult = args;

            if (result.ErrorCode != 0 && result.ErrorCode != 221 && result.ErrorCode != 222 && result.ErrorCode != 223)
            {
                CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "DoOpenShortTest");
            }

            return arrayResult;
        }

        /// <summary>
        /// Runs the 'open circuit' and 'short circuit' tests
        /// </summary>
        /// <param name="pinMask">A mask describing which pins to test</param>
        /// <returns>The list of detected open circuits and short circuits</returns>
        public string[] DoOpenShortTest(int pinMask)
        {
            // This overload uses a different command, TSCO, and sends no capacitor, current or
            // reference values. Unlike the other two overloads, it also skips the preparation
            // step.
            var request = "TSCO" + Separator + _couplerNumber + Separator + pinMask.ToString("X") + EndLine;

            var bufferReceived = _device.SendString(request);
            var result = CParser.Parse(bufferReceived);

            var args = result.GetArgs();
            var arrayResult = args;

            if (result.ErrorCode != 0 && result.ErrorCode != 221 && result.ErrorCode != 222 && result.ErrorCode != 223)
            {
                CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "DoOpenShortTest");
            }
            return arrayResult;
        }

        /// <summary>
        /// Initializes the system for open short test
        /// </summary>
        private void InitializeOpenShortTest()
        {
            // The request sends the coupler number followed by the fixed arguments 32, 4 and 1.
            var request = "CPCP" + Separator + _couplerNumber + " 32" + Separator + 4 + Separator + 1 + EndLine;
            var bufferReceived = _device.SendString(request);
            var result = CParser.Parse(bufferReceived);

            if (result.ErrorCode != 0)
            {
                CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "InitializeOpenShortTest");
            }
        }

        /// <summary>
        /// Initializes the View Meter Test
        /// </summary>
        /// <param name="mode">The Voltage Range</param>
        /// <param name="gain">The Gain</param>
        public void InitializeViewMeterTest(int mode, int gain)
        {
            var request = "FTST" + Separator + _couplerNumber + Separator + mode + Separator + gain + EndLine;
            var bufferReceived = _device.SendString(request);
            var result = CParser.Parse(bufferReceived);

            if (result.ErrorCode != 0)
            {
                CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "InitializeViewMeterTest");
            }
        }

        /// <summary>
        /// retrieves the values of Piccco and Pcd
        /// </summary>
        /// <returns>Piccco and Pcd</returns>
        public string RetrievePiccPcdValues()
        {
            // This is a fixed request sent without the coupler number. Only the first argument is
            // returned, and an empty argument list makes args[0] throw an index exception.
            const string request = "MHGD F0050130\r";
            var bufferReceived = _device.SendString(request);
            var result = CParser.Parse(bufferReceived);
            var args = result.GetArgs();
            return args[0];
        }

        /// <summary>
        /// retrieves the values of Gain
        /// </summary>
        /// <returns>Gain</returns>
        public string RetrieveGainValue()
        {
            // This is a fixed request sent without the coupler number. Its error code is never
            // checked, so only the first argument is returned.
            const string request = "MHGD F00500D0\r";
            var bufferReceived = _device.SendString(request);
            var result = CParser.Parse(bufferReceived);
            var args = result.GetArgs();
            return args[0];
        }

        /// <summary>
        /// Open Coupler
        /// </summary>
        /// <param name="spyMode">the Spy Mode</param>
        public void OpenChannel(int spyMode)
        {
            var request = "CHOP" + Separator + _couplerNumber + Separator + spyMode + EndLine;
            var bufferReceived = _device.SendString(request);
            var result = CParser.Parse(bufferReceived);
            // Unlike most methods in this class, the error code is passed on even when it is zero.
            // The handler is called on every response.
            CErrorManager.ManageErrorCode(result.ErrorCode, "CComContactLessSimulator", "OpenChannel");
        }

        /// <summary>
        /// Close Coupler
        /// </summary>
        public void CloseChannel()
        {
            var request = "CHCL" + Separator + _couplerNumber + EndLine;
            var bufferReceived = _device.SendString(request);
            var result = CParser.Parse(bufferReceived);
            CErrorManager.ManageErrorCode(result.ErrorCode, "CComContactLessSimulator", "CloseChannel");
        }

        /// <summary>
        /// Computes the View Meter Test
        /// </summary>
        /// <param name="nbMeasures">The Length of samples</param>
        /// <returns>All measures</returns>
        public List<int> DoViewMeterTest(int nbMeasures)
        {
            var measures = new List<int>();

            string request = "FTGM" + Separator + _couplerNumber + Separator + nbMeasures + EndLine;
            var bufferReceived = _device.SendString(request);
            var result = CParser.Parse(bufferReceived);
            var args = result.GetArgs();

            // Arguments that cannot be parsed become 0 instead of failing. This keeps each sample
            // at its original position in the list.
            foreach (var t in args)
            {
                try
                {
                    measures.Add(int.Parse(t));
                }
                catch
                {
                    measures.Add(0);
                }
            }

            // The error is checked only after parsing, so a parsed list is built even when the
            // device reports a failure.
            if (result.ErrorCode != 0)
            {
                CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "DoViewMeterTest");
            }

            return measures;
        }

        /// <summary>
        /// Store Calibration Data from EEPROM
        /// </summary>
        /// <param name="re1">Calibration data Re1 </param>
        /// <param name="im1">Calibration data Im1 </param>
        /// <param name="re2">Calibration data Re2 </param>
        /// <param name="im2">Calibration data Im2 </param>
        public bool StoreCalibrationValue(int re1, int im1, int re2, int im2)
        {
            // string.Join with params object[] formats each value with its ToString method. The
            // coupler byte is therefore sent as a decimal number.
            var request = string.Join(Separator, "SHCV", _couplerNumber, re1, im1, re2, im2) + EndLine;
            var bufferReceived = _device.SendString(request);
            var result = CParser.Parse(bufferReceived);

            if (result.ErrorCode == 0)
            {
                return true;
            }

            // Returns false only if the error handler returns without throwing for this code.
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "StoreCalibrationValue");
            return false;
        }

        /// <summary>
        /// Store Calibration Data from EEPROM
        /// </summary>
        /// <param name="re1">Calibration data Re1 </param>
        /// <param name="im1">Calibration data Im1 </param>
        public bool StoreCalibrationValue(int re1, int im1)
        {
            // This overload leaves a trailing separator before the end-of-line, which the
            // four-value overload does not.
            var request = "SHCV" + Separator + _couplerNumber + Separator + re1 + Separator + im1 + Separator + EndLine;
            var bufferReceived = _device.SendString(request);
            var result = CParser.Parse(bufferReceived);

            if (result.ErrorCode == 0)
            {
                return true;
            }

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "StoreCalibrationValue");
            return false;
        }

        /// <summary>
        /// Does the Compensation Procedure
        /// </summary>
        /// <param name="cmpOperation">Compensation sequence element</param>
        /// <param name="msrNbr">Number of measurements to compute for the offset calculation</param>
        /// <param name="cmpComponent">Offset component selection</param>
        /// <param name="re">Two’s complement Value of the Re offset</param>
        /// <param name="im">Two’s complement Value of the Im offset</param>
        public bool DoCompensationProcedure(int cmpOperation, int msrNbr, int cmpComponent = 0, int re = 0, int im = 0)
        {
            // Optional arguments default to 0, so every CLIC request always carries all six
            // values.
            var request = string.Join(Separator, "CLIC", _couplerNumber, cmpOperation, msrNbr
                , cmpComponent, re, im) + EndLine;

            var bufferReceived = _device.SendString(request);
            var result = CParser.Parse(bufferReceived);

            if (result.ErrorCode == 0)
            {
                return true;
            }

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "DoCompensationProcedure");
            return false;
        }

        /// <summary>
        ///  To compensate the impedance mismatch
        /// </summary>
        /// <returns>Returns 1 if S11 value is under the threshold value</returns>
        public bool RxTxLoopCompensationProcedure()
        {
            var request = string.Join(Separator, "CLRC", _couplerNumber) + EndLine;
            var bufferReceived = _device.SendString(request);
            var result = CParser.Parse(bufferReceived);

            if (result.ErrorCode == 0)
            {
                return true;
            }

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "RxTxLoopCompensationProcedure");
            return false;
        }

        /// <summary>
        /// Does the Autocalibration Procedure
        /// </summary>
        /// <param name="timeOutMs">Timeout used for the command</param>
        /// <returns> to identify the status of the command</returns>
        public bool DoAutoCalibrationProcedure(int timeOutMs)
        {
            // The names of these two locals are swapped. The first one holds the read timeout and
            // the second the write timeout, and they are put back to the matching properties
            // below.
            var writeTimeout = _device.ReadTimeout;
            var readTimeout = _device.WriteTimeout;

            _device.WriteTimeout = timeOutMs;
            _device.ReadTimeout = timeOutMs;

            var request = string.Join(Separator, "CLAC", _couplerNumber) + EndLine;
            var bufferReceived = _device.SendString(request);
            var result = CParser.Parse(bufferReceived);
            // The timeouts are restored only when the send succeeds, because there is no finally
            // block here.
            _device.WriteTimeout = readTimeout;
            _device.ReadTimeout = writeTimeout;

            if (result.ErrorCode == 0)
            {
                return true;
            }

            CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "DoAutoCalibrationProcedure");
            return false;
        }

        /// <summary>
        /// Does the impedance measurement Procedure
        /// </summary>
        /// <param name="testMode">The Measurement Phase</param>
        /// <returns>result of the test </returns>
        public string[] DoImpedanceMeasurementTest(EClImpedanceTestMode testMode)
        {
            // A trailing 0 argument is always appended after the test mode.
            var request = "CLGI" + Separator + _couplerNumber + Separator + (int)testMode + Separator + 0 + EndLine;
            var bufferReceived = _device.SendString(request);
            var result = CParser.Parse(bufferReceived);

            var args = result.GetArgs();

            if (result.ErrorCode != 0)
            {
                CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "DoImpedanceMeasurementTest");
            }

            return args;
        }

        /// <summary>
        /// Does the Impedance Measurement Procedure
        /// </summary>
        /// <param name="arg">Argument used for the measurement</param>
        /// <returns> returns the status of the measurement</returns>
        public string[] DoImpedanceMeasurementTest(int arg)
        {
            var request = "CLGI" + Separator + _couplerNumber + Separator + arg + Separator + 0 + EndLine;
            var bufferReceived = _device.SendString(request);
            var result = CParser.Parse(bufferReceived);

            var args = result.GetArgs();

            if (result.ErrorCode != 0)
            {
                CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "DoImpedanceMeasurementTest");
            }

            return args;
        }

        /// <summary>
        /// Does the Resonance Frequency Test
        /// </summary>
        /// <param name="setUp">Setup type to configure Hardware</param>
        /// <param name="amplitude">Amplitude level of the field</param>
        /// <param name="freqFrom">Start scanning at a given frequency</param>
        /// <param name="freqTo">Stop scanning at a given frequency</param>
        /// <returns>resonance frequency values</returns>
        public List<int> DoResonanceFrequencyTest(int setUp, int amplitude, int freqFrom, int freqTo)
        {
            var timeOutBck = _device.ReadTimeout;
            var requestResonanceFrequency = "REFR" + Separator + _couplerNumber + Separator + setUp + Separator + amplitude + Separator + freqFrom + Separator + freqTo + EndLine;

            // Raises the read timeout to at least 30000. A larger timeout the caller already set
            // is kept as it is.
            if (_device.ReadTimeout < 30000)
            {
                _device.ReadTimeout = 30000;
            }

            var bufferResonanceFrequencyReceived = _device.SendString(requestResonanceFrequency);
            // The timeout is restored right after the send. If the send throws, the raised timeout
            // stays in place.
            _device.ReadTimeout = timeOutBck;
            var resultResonanceFrequency = CParser.Parse(bufferResonanceFrequencyReceived);
            if (resultResonanceFrequency.ErrorCode != 0)
            {
                CErrorManager.ManageErrorCode(resultResonanceFrequency.ErrorCode, "ComTest", "DoResonanceFrequencyTest");
            }

            var argResult = resultResonanceFrequency.GetArgs();
            return GetResonanceFrequencyResults(argResult, "DoResonanceFrequencyTest");
        }

        /// <summary>
        /// Does the Resonance Frequency Test With Step
        /// </summary>
        /// <param name="setUp">Setup type to configure Hardware</param>
        /// <param name="fieldPower">Power of RF Field</param>
        /// <param name="step">Step to use between each frequency scanning</param>
        /// <param name="freqFrom">Start scanning at a given frequency</param>
        /// <param name="freqTo">Stop scanning at a given frequency</param>
        /// <returns>resonance frequency values</returns>
        public List<int> DoResonanceFrequencyTestWithStep(int setUp, int fieldPower, int step, int freqFrom, int freqTo)
        {
            var timeOutBck = _device.ReadTimeout;
            var requestResonanceFrequency = new StringBuilder("REFS");
            requestResonanceFrequency.Append(Separator);
            requestResonanceFrequency.Append(_couplerNumber);
            requestResonanceFrequency.Append(Separator);
            requestResonanceFrequency.Append(setUp);
            
            requestResonanceFrequency.Append(Separator);
            requestResonanceFrequency.Append(fieldPower);
            requestResonanceFrequency.Append(Separator);
            requestResonanceFrequency.Append(step);
            requestResonanceFrequency.Append(Separator);
            // A fixed 0 is sent between the step and the start frequency.
            requestResonanceFrequency.Append(0);

            requestResonanceFrequency.Append(Separator);
            requestResonanceFrequency.Append(freqFrom);

            requestResonanceFrequency.Append(Separator);
            requestResonanceFrequency.Append(freqTo);

            requestResonanceFrequency.Append(EndLine);

            if (_device.ReadTimeout < 30000)
            {
                _device.ReadTimeout = 30000;
            }

            var bufferResonanceFrequencyReceived = _device.SendString(requestResonanceFrequency.ToString());
            _device.ReadTimeout = timeOutBck;
            var resultResonanceFrequency = CParser.Parse(bufferResonanceFrequencyReceived);

            if (resultResonanceFrequency.ErrorCode != 0)
            {
                CErrorManager.ManageErrorCode(resultResonanceFrequency.ErrorCode, "ComTest", "DoResonanceFrequencyTestWithStep");
            }

            var argResult = resultResonanceFrequency.GetArgs();
            return GetResonanceFrequencyResults(argResult, "DoResonanceFrequencyTestWithStep");
        }

        /// <summary>
        /// Gets the resonance frequency results.
        /// </summary>
        /// <param name="argResult">The arg result.</param>
        /// <param name="functionSource">The function source.</param>
        /// <returns>the minimum and maximum frequencies</returns>
        private List<int> GetResonanceFrequencyResults(string[] argResult, string functionSource)
        {
            // Code 507 is raised when there are fewer than two arguments or either one is not an
            // integer. If the handler returns without throwing, the index access or the zero
            // defaults from TryParse follow.
            if (argResult.Length < 2)
            {
                CErrorManager.ManageErrorCode(507, "ComTest", functionSource);
            }

            int minFrequency;
            if (!int.TryParse(argResult[0], out minFrequency))
            {
                CErrorManager.ManageErrorCode(507, "ComTest", functionSource);
            }

            int maxFrequency;
            if (!int.TryParse(argResult[1], out maxFrequency))
            {
                CErrorManager.ManageErrorCode(507, "ComTest", functionSource);
            }

            return new List<int> { minFrequency, maxFrequency };
        }

        /// <summary>
        /// Runs the 'DoRelaySwitch' tests
        /// </summary>
        /// <param name="state">Requested state of the relay switch</param>
        public void DoRelaySwitch(bool state)
        {
            var request = "CLRL" + Separator + _couplerNumber + Separator + 1 + Separator
                          + (state ? "1" : "0") + EndLine;

            var bufferReceived = _device.SendString(request);

            var result = CParser.Parse(bufferReceived);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "DoRelaySwitch");
        }

        /// <summary>
        /// Retreive measurments during 'Resonance frequency' test
        /// </summary>
        /// <returns>List of measurment</returns>
        public List<int> GetResonanceFrequencyMeasure()
        {
            var measures = new List<int>();

            var request = "REGM" + Separator + _couplerNumber + EndLine;

            var bufferReceived = _device.SendString(request);

            var result = CParser.Parse(bufferReceived);
            var args = result.GetArgs();
            // The first argument is skipped, and measurements are read from index 1 onward.
            // int.Parse throws on any argument that is not a number.
            for (var i = 1; i < args.Length; i++)
            {
                measures.Add(int.Parse(args[i]));
            }

            // The error is checked only after parsing, so a malformed argument throws a format
            // exception before any device error is reported.
            if (result.ErrorCode != 0)
            {
                CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "GetResonanceFrequencyMeasure");
            }

            return measures;
        }

        /// <summary>
        /// Set Resonance frequency initialization data used for capacitance measurement
        /// </summary>
        /// <param name="initData">List of data</param>
        /// <param name="step20">True for initializing '20% step' capacitance measure</param>
        public void SetResonanceFrequencyInitData(IEnumerable<int> initData, bool step20 = false)
        {
            var prefixCommand = step20 ? "RES2" : "RESI";
            var stringBuilder = new StringBuilder(prefixCommand);
            stringBuilder.Append(Separator);
            stringBuilder.Append(_couplerNumber);
            // A null initData sends only the prefix and the coupler number.
            if (initData != null)
            {
                foreach (var data in initData)
                {
                    stringBuilder.Append(Separator);
                    stringBuilder.Append(data);
                }
            }

            stringBuilder.Append(EndLine);

            var bufferReceived = _device.SendString(stringBuilder.ToString());

            var result = CParser.Parse(bufferReceived);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "SetResonanceFrequencyInitData");
        }

        /// <summary>
        /// Get Resonance frequency initialization data used for capacitance measurement
        /// </summary>
        /// <param name="step20">True for '20% step' capacitance measure</param>
        /// <returns>list of data</returns>
        public List<int> GetResonanceFrequencyInitData(bool step20 = false)
        {
            // The step20 flag chooses between the REG2 and REGI commands, mirroring RES2 and RESI
            // in the setter.
            var prefixCommand = step20 ? "REG2" : "REGI";
            var data = new List<int>();

            var request = prefixCommand + Separator + _couplerNumber + EndLine;

            var bufferReceived = _device.SendString(request);

            var result = CParser.Parse(bufferReceived);
            var args = result.GetArgs();
            foreach (var arg in args)
            {
                try
                {
                    data.Add(int.Parse(arg));
                }
                catch
                {
                    data.Add(0);
                }
            }

            if (result.ErrorCode != 0)
            {
                CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "GetResonanceFrequencyInitData");
            }

            return data;
        }

        /// <summary>
        /// Get the RF field measure
        /// </summary>
        /// <param name="calibrationCoil">the calibration coil</param>
        /// <returns>the RF field measure</returns>
        public int GetRfFieldMeasure(int calibrationCoil)
        {
            var fieldPower = 0;

            var request = "CLGF" + Separator + _couplerNumber + Separator + calibrationCoil + EndLine;

            var bufferReceived = _device.SendString(request);

            var result = CParser.Parse(bufferReceived);
            var args = result.GetArgs();

            // Returns 0 when no argument comes back. A non-numeric first argument makes int.Parse
            // throw.
            if ((args != null) && (args.Length >= 1))
            {
                fieldPower = int.Parse(args[0]);
            }

            if (result.ErrorCode != 0)
            {
                CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "GetRfFieldMeasure");
            }

            return fieldPower;
        }

        /// <summary>
        /// Executes cable compensation
        /// </summary>
        /// <param name="withAccessory">Accessory's availability</param>
        /// <param name="fieldStrength">Requested field strength during measure</param>
        public void LMACableCompensation(bool withAccessory, int fieldStrength)
        {
            var request = "LM01" + Separator + _couplerNumber + Separator + (withAccessory ? "1" : "0")
                          + Separator + fieldStrength + " 0" + EndLine;

            var bufferReceived = _device.SendString(request);

            var result = CParser.Parse(bufferReceived);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "LMACableCompensation");
        }

        /// <summary>
        /// Starts Read-Write range measurement when RF field is detected
        /// </summary>
        public void LMAStartMeasure()
        {
            var request = "LM02" + Separator + _couplerNumber + EndLine;

            var bufferReceived = _device.SendString(request);

            var result = CParser.Parse(bufferReceived);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "LMAStartMeasure");
        }

        /// <summary>
        /// Stops Read-Write range measurement
        /// </summary>
        public void LMAStopMeasure()
        {
            var request = "LM03" + Separator + _couplerNumber + EndLine;

            var bufferReceived = _device.SendString(request);

            var result = CParser.Parse(bufferReceived);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "LMAStopMeasure");
        }

        /// <summary>
        /// Retreive last Lma measurment
        /// </summary>
        /// <param name="average"> the Average</param>
        /// <param name="maximum">the Maximum</param>
        /// <param name="minimum">the Minimum</param>
        /// <param name="maxAmplitude">the MaxAmplitude</param>
        public void LMAGetMeasure(out int average, out int maximum, out int minimum, out int maxAmplitude)
        {
            var request = "LM04" + Separator + _couplerNumber + EndLine;
            var bufferReceived = _device.SendString(request);
            var result = CParser.Parse(bufferReceived);
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "LMAGetMeasure");

            // The device errors are handled before this point, so the size and parse checks below
            // apply only to responses it accepted.
            var measures = result.GetArgs();

            // Checks requiered size (5 = 4 + nbMeasure)
            if (measures.Length != 5)
            {
                throw new CMPException(EErrorCode.INTERNAL_ERROR, "ComTest", "LMAGetMeasure");
            }

            // Checks average conversion
            if (!int.TryParse(measures[0], out average))
            {
                throw new CMPException(EErrorCode.INTERNAL_ERROR, "ComTest", "LMAGetMeasure");
            }

            // Checks maximum conversion
            if (!int.TryParse(measures[1], out maximum))
            {
                throw new CMPException(EErrorCode.INTERNAL_ERROR, "ComTest", "LMAGetMeasure");
            }

            // Checks minimum conversion
            if (!int.TryParse(measures[2], out minimum))
            {
                throw new CMPException(EErrorCode.INTERNAL_ERROR, "ComTest", "LMAGetMeasure");
            }

            // Checks maximum amplitude conversion
            if (!int.TryParse(measures[3], out maxAmplitude))
            {
                throw new CMPException(EErrorCode.INTERNAL_ERROR, "ComTest", "LMAGetMeasure");
            }
        }

        /// <summary>
        /// Starts a capacitance measurement
        /// </summary>
        /// <returns>The result of the capacitance measurement</returns>
        public int DoCapacitanceMeasurement()
        {
            var capacitance = 0;
            // A fixed 0 argument follows the coupler number.
            var request = "CAME" + Separator + _couplerNumber + " 0" + EndLine;

            var bufferReceived = _device.SendString(request);

            var result = CParser.Parse(bufferReceived);
            var args = result.GetArgs();

            if ((args != null) && (args.Length >= 1))
            {
                capacitance = int.Parse(args[0]);
            }

            if (result.ErrorCode != 0)
            {
                CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "DoCapacitanceMeasurement");
            }

            return capacitance;
        }

        /// <summary>
        /// Does the offset compensation.
        /// </summary>
        /// <param name="pinMask">The pin mask.</param>
        public void DoOffsetCompensation(int pinMask)
        {
            var cmdString = "CTOC" + Separator + _couplerNumber + Separator + pinMask.ToString("X") + EndLine;

            var result = string.Empty;

            // With no device, an empty string is parsed. What that yields depends on CParser.
            if (_device != null)
            {
                var readTimeoutBackup = _device.ReadTimeout;
                _device.ReadTimeout = OffsetCompensationTimeout;
                try
                {
                    result = _device.SendString(cmdString);
                }
                finally
                {
                    _device.ReadTimeout = readTimeoutBackup;
                }
            }

            var parseResult = CParser.Parse(result);

            if (parseResult.ErrorCode != 0)
            {
                CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComTest", "DoOffsetCompensation");
            }
        }

        /// <summary>
        /// Clears the offset compensation.
        /// </summary>
        public void ClearOffsetCompensation()
        {
            var cmdString = "CVCO" + Separator + _couplerNumber + EndLine;

            var bufferReceived = _device.SendString(cmdString);

            var parseResult = CParser.Parse(bufferReceived);

            if (parseResult.ErrorCode != 0)
            {
                CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComTest", "ClearOffsetCompensation");
            }
        }

        /// <summary>
        /// Switches the resonance frequency connector.
        /// </summary>
        /// <param name="connector">The connector.</param>
        public void SwitchResonanceFrequencyConnector(EResonanceFrequencyConnector connector)
        {
            var cmdString = new StringBuilder("RESC");
            cmdString.Append(Separator);
            cmdString.Append(_couplerNumber);
            cmdString.Append(Separator);
            cmdString.Append((int)connector);
            cmdString.Append(EndLine);

            var bufferReceived = _device.SendString(cmdString.ToString());

            var parseResult = CParser.Parse(bufferReceived);

            if (parseResult.ErrorCode != 0)
            {
                CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComTest", "SwitchResonanceFrequencyConnector");
            }
        }

        /// <summary>
        /// Defaults the resonance frequency connector.
        /// </summary>
        /// <param name="connector">The connector.</param>
        public void DefaultResonanceFrequencyConnector(EResonanceFrequencyConnector connector)
        {
            var cmdString = new StringBuilder("REDC");
            cmdString.Append(Separator);
            cmdString.Append(_couplerNumber);
            cmdString.Append(Separator);
            cmdString.Append((int)connector);
            cmdString.Append(EndLine);

            var bufferReceived = _device.SendString(cmdString.ToString());

            var parseResult = CParser.Parse(bufferReceived);

            if (parseResult.ErrorCode != 0)
            {
                CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComTest", "DefaultResonanceFrequencyConnector");
            }
        }

        /// <summary>
        /// Starts a S11 measurement
        /// </summary>
        /// <param name="fmin">The minimum frequency (MHz)</param>
        /// <param name="fmax">The maximum frequency (MHz)</param>
        /// <param name="step">The frequency step (kHz)</param>
        /// <param name="power">The power (mW)</param>
        public void S11StartMeasurement(int fmin, int fmax, int step, int power)
        {
            var cmdString = new StringBuilder("S1SM");
            cmdString.Append(Separator + _couplerNumber);
            cmdString.Append(Separator);
            cmdString.Append(fmin);
            cmdString.Append(Separator);
            cmdString.Append(fmax);

            cmdString.Append(Separator);
            cmdString.Append(step);
            cmdString.Append(Separator);
            cmdString.Append(power);
            cmdString.Append(Separator);
            cmdString.Append(0);
            cmdString.Append(EndLine);

            var bufferReceived = _device.SendString(cmdString.ToString());

            var result = CParser.Parse(bufferReceived);

            if (result.ErrorCode != 0)
            {
                CErrorManager.ManageErrorCode(result.ErrorCode, "ComTest", "S11StartMeasurement");
            }
        }

        /// <summary>
        /// Gets the S11 measurements
        /// </summary>
        /// <param name="type">The type of the requested measurements</param>
        /// <returns>All requested measurements</returns>
        public List<double> GetMeasureS11(ES11Type type)
        {
            var cmdString = new StringBuilder("S1GM");
            cmdString.Append(Separator);
            cmdString.Append(_couplerNumber);
            cmdString.Append(Separator);
            cmdString.Append((int)type);
            cmdString.Append(EndLine);

            var bufferReceived = _device.SendString(cmdString.ToString());

            var parseResult = CParser.Parse(bufferReceived);

            if (parseResult.ErrorCode != 0)
            {
                CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComTest", "GetMeasureS11");
            }

            var results = parseResult.GetArgs();

            // The first argument is not a measurement, so at least one value must follow it.
            // Values are parsed with the invariant culture, so a dot is always the decimal
            // separator.
            if ((results == null) || (results.Length < 2))
            {
                throw new CMPException(EErrorCode.S11LMODataFileNotFound, "CComTest", "GetMeasureS11", null, "No result");
            }

            var parsedResults = new List<double>();

            for (var index = 1; index < results.Length; index++)
            {
                double parsedResult;

                if (!double.TryParse(results[index], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out parsedResult))
                {
                    throw new CMPException(EErrorCode.S11LMODataFileNotFound, "CComTest", "GetMeasureS11", null, "Invalid value: " + results[index]);
                }

                parsedResults.Add(parsedResult);
            }

            return parsedResults;
        }

        /// <summary>
        /// Gets the S11 results for a given fréquency
        /// </summary>
        /// <param name="frequency">The frequency to obtain the S11 results</param>
        /// <returns>All S11 results</returns>
        public List<double> GetS11(int frequency)
        {
            var cmdString = new StringBuilder("S1GT");
            cmdString.Append(Separator);
            cmdString.Append(_couplerNumber);
            cmdString.Append(Separator);
            cmdString.Append(frequency);
            cmdString.Append(EndLine);

            var bufferReceived = _device.SendString(cmdString.ToString());

            var parseResult = CParser.Parse(bufferReceived);

            if (parseResult.ErrorCode != 0)
            {
                CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComTest", "GetS11");
            }

            var results = parseResult.GetArgs();

            // At least nine arguments are required, so the list returned here holds eight or more
            // values after the first argument is skipped.
            if ((results == null) || (results.Length < 9))
            {
                throw new CMPException(EErrorCode.S11LMODataFileNotFound, "CComTest", "GetS11", null, "No result");
            }

            var parsedResults = new List<double>();

            for (var index = 1; index < results.Length; index++)
            {
                double parsedResult;

                if (!double.TryParse(results[index], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out parsedResult))
                {
                    throw new CMPException(EErrorCode.S11LMODataFileNotFound, "CComTest", "GetS11", null, "Invalid value: " + results[index]);
                }

                parsedResults.Add(parsedResult);
            }

            return parsedResults;
        }

        /// <summary>
        /// Gets the rf frequency.
        /// </summary>
        /// <param name="resolution">The resolution.</param>
        /// <param name="timeout">The timeout.</param>
        /// <returns>the RF frequency</returns>
        public uint GetRfFrequency(ERfFrequencyResolution resolution, int timeout)
        {
            var cmdString = new StringBuilder("RFFR");
            cmdString.Append(Separator);
            cmdString.Append(_couplerNumber);
            cmdString.Append(Separator);
            cmdString.Append((int)resolution);
            cmdString.Append(Separator);
            cmdString.Append(timeout);
            cmdString.Append(EndLine);

            var bufferReceived = _device.SendString(cmdString.ToString());

            var parseResult = CParser.Parse(bufferReceived);

            if (parseResult.ErrorCode != 0)
            {
                CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComTest", "GetRfFrequency");
            }

            var results = parseResult.GetArgs();

            // Returns 0 when no argument comes back. uint.Parse throws on a negative or
            // non-numeric value.
            if ((results != null) && (results.Length >= 1))
            {
                return uint.Parse(results[0]);
            }

            return 0;
        }

        /// <summary>
        /// Gets the VOV measurement.
        /// </summary>
        /// <param name="duration">The duration.</param>
        /// <returns>The VOV measurement</returns>
        public uint GetVovMeasurement(uint duration)
        {
            var cmdString = new StringBuilder("GVOV");
            cmdString.Append(Separator);
            cmdString.Append(_couplerNumber);
            cmdString.Append(Separator);
            cmdString.Append(duration);
            cmdString.Append(Separator);
            cmdString.Append(0);
            cmdString.Append(EndLine);

            var bufferReceived = _device.SendString(cmdString.ToString());

            var parseResult = CParser.Parse(bufferReceived);

            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComMeasure", "GetVovMeasurement");

            uint vovMeasurement;
            // GetArgs()[0] throws if the list is empty. A non-numeric value returns 0 instead of
            // failing.
            if (!uint.TryParse(parseResult.GetArgs()[0], out vovMeasurement))
            {
                return 0;
            }

            return vovMeasurement;
        }
    }
}
