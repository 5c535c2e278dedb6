/*
 * Drives calibration commands on one Qi coupler over a synchronous text link. Each method formats
 * a command ending in a carriage return, holding a QC code and the coupler number. It sends the
 * command with Device.SendString, parses the reply with CParser.Parse and passes the reply's error
 * code to CErrorManager.ManageErrorCode before reading any reply argument. Antenna losses
 * compensation lengthens the link timeouts for its slow steps and restores the earlier ones
 * afterwards.
 */
using System;
using System.Globalization;
using System.Text;
using MPModel.Enums;
using MPModel.Exceptions;
using MPModel.Interfaces;
using DALDETIA.CyriRia.Communicator;

namespace DALDETIA.CyriRia
{
    public sealed class CComQiCalibrator : ComQi
    {
        /// <summary>
        /// The Device and CouplerNumber members used by every command come from the ComQi base,
        /// which receives both arguments.
        /// </summary>
        public CComQiCalibrator(ISynchCommunicator connectedDevice, byte couplerNumber)
            : base(connectedDevice, couplerNumber)
        {
        }

        public void Open()
        {
            var sRemote = "QCOP " + CouplerNumber + "\r";

            var strAnswer = Device.SendString(sRemote);

            var aAnswer = CParser.Parse(strAnswer);

            CErrorManager.ManageErrorCode(aAnswer.ErrorCode, "CComQiCalibrator", "Open");
        }

        public void Close()
        {
            var sRemote = "QCCL " + CouplerNumber + "\r";

            var strAnswer = Device.SendString(sRemote);

            var aAnswer = CParser.Parse(strAnswer);

            CErrorManager.ManageErrorCode(aAnswer.ErrorCode, "CComQiCalibrator", "Close");
        }

        /// <summary>
        /// Triggers a Secondary Skew Compensation (SSC) for the Tx path only
        /// </summary>
        /// <param name="load"></param>
        /// <param name="frequency"></param>
        /// <param name="phase"></param>
        /// <returns></returns>
        public void SecondarySkewCompensation(int load = 9600, int frequency = 160000, int phase = 7500)
        {
            // The field after the coupler is 1 here and 0 in the primary command, which also sends
            // 0 for load; coupler 2 with the defaults gives "QCAD 2 1 9600 0 0 160000 7500\r".
            var sRemote = "QCAD " + CouplerNumber + " 1 " + load + " 0 0 " + frequency + " " + phase + "\r";

            var strAnswer = Device.SendString(sRemote);

            var aAnswer = CParser.Parse(strAnswer);

            CErrorManager.ManageErrorCode(aAnswer.ErrorCode, "CComQiCalibrator", "SecondarySkewCompensation");
        }

        /// <summary>
        /// Triggers a Primary Kew Compensation (PSC) for the Rx path only
        /// </summary>
        /// <param name="frequency"></param>
        /// <param name="phase"></param>
        /// <returns></returns>
        public void PrimarySkewCompensation(int frequency = 160000, int phase = 7500)
        {
            // Coupler 2 with the defaults gives "QCAD 2 0 0 0 0 160000 7500\r", the same field
            // count as the secondary command.
            var sRemote = "QCAD " + CouplerNumber + " 0 0 0 0 " + frequency + " " + phase + "\r";

            var strAnswer = Device.SendString(sRemote);

            var aAnswer = CParser.Parse(strAnswer);

            CErrorManager.ManageErrorCode(aAnswer.ErrorCode, "CComQiCalibrator", "PrimarySkewCompensation");
        }

        /// <summary>
        /// Triggers the Antenna Losses Compensation of the modulation parameter
        /// </summary>
        /// <param name="step"></param>
        /// <param name="position">Pattern : [A][-]B where A is the steamId and B is the rank of the histogram (between -4 and 4)</param>
        /// <param name="tpt">load value (in Ohm) in TX</param>
        /// <param name="tpr">load value (in Ohm) in RX</param>
        public void AntennaLossesCompensation(int step, int position, int tpt, int tpr, int timeoutMeasure = 30000, int timeoutStop = 10000)
        {
            // Stays -1 unless step is 1 or 2; while it is -1 the link timeouts are left as they
            // are.
            var currenttimeout = -1;

            var previousReadTimeout = Device.ReadTimeout;
            var previousWriteTimeout = Device.WriteTimeout;

            var sRemote = new StringBuilder();

            sRemote.Append("QCAC " + CouplerNumber + " ");
            sRemote.Append(step);

            // Step 0 appends position and both loads, step 1 only position and step 2 nothing,
            // while any other step is sent bare; coupler 1, step 1 and position -3 give "QCAC 1 1
            // -3\r", sent with 30000 as both timeouts by default.
            switch (step)
            {
                case 0:
                    sRemote.Append(" " + position + " " + tpt + " " + tpr);
                    break;

                case 1:
                    currenttimeout = timeoutMeasure;
                    sRemote.Append(" " + position);
                    break;

                case 2:
                    currenttimeout = timeoutStop;
                    break;
            }

            //add final \r
            sRemote.Append("\r");

            // A zero or negative timeout argument is treated like no timeout and changes nothing
            // on the link.
            if (currenttimeout > 0)
            {
                Device.ReadTimeout = currenttimeout;
                Device.WriteTimeout = currenttimeout;
            }

            // The finally block puts back the timeouts saved above even if sending, parsing or
            // error handling throws, so later commands on Device do not inherit the long values.
            try
            {
                var strAnswer = Device.SendString(sRemote.ToString());

                var aAnswer = CParser.Parse(strAnswer);

                CErrorManager.ManageErrorCode(aAnswer.ErrorCode, "CComQiCalibrator", "AntennaLossesCompensation");
            }
            finally
            {
                Device.ReadTimeout = previousReadTimeout;
                Device.WriteTimeout = previousWriteTimeout;
            }
        }

        /// <summary>
        /// Gives the current histogram of the ALC
        /// </summary>
        /// <returns></returns>
        public Int32[] GetAntennaLossesHistogram()
        {
            var sRemote = "QCAC " + CouplerNumber + " 5\r";

            // Unlike the other commands here, trailing whitespace is trimmed from the reply before
            // parsing.
            var strAnswer = Device.SendString(sRemote).TrimEnd();

            var aAnswer = CParser.Parse(strAnswer);

            CErrorManager.ManageErrorCode(aAnswer.ErrorCode, "CComQiCalibrator", "GetAntennaLossesHistogram");

            var args = aAnswer.GetArgs();

            // A null or empty argument list returns null, not an empty array.
            if (args != null && args.Length > 0)
            {
                var values = new Int32[args.Length];

                for (var i = 0; i < args.Length; i++)
                {
                    Int32 temp;

                    // Arguments "0", "12" and "-3" become {0, 12, -3}; the first one that is not
                    // an Int32 aborts the whole read with a CMPException.
                    if (!Int32.TryParse(args[i], out temp))
                        throw new CMPException(EErrorCode.ParserReturnInvalidParameterNumber, "CComQiCalibrator",
                                               "GetAntennaLossesHistogram", null, "Parse error");

                    values[i] = temp;
                }

                return values;
            }

            return null;
        }

        public override String GetFpgaVersion()
        {
            var sRemote = "QCHM " + CouplerNumber + "\r";

            var strAnswer = Device.SendString(sRemote);

            var aAnswer = CParser.Parse(strAnswer);

            CErrorManager.ManageErrorCode(aAnswer.ErrorCode, "CComQiCalibrator", "GetFpgaVersion");

            var args = aAnswer.GetArgs();

            if (args != null && args.Length > 1)
            {
                // Arguments "3" and "05" give "3.05"; any after the second are ignored, and fewer
                // than two end in the "Unexpected answer" exception.
                var version = args[0] + "." + args[1];

                float temp;

                // The invariant-culture float parse only validates the text; the joined string
                // itself is returned, so a minor part such as "05" keeps its leading zero.
                if (!float.TryParse(version, NumberStyles.Float, CultureInfo.InvariantCulture, out temp))
                    throw new CMPException(EErrorCode.ParserReturnInvalidParameterNumber, "CComQiCalibrator",
                                           "GetFpgaVersion", null, "Parse error");

                return version;
            }
            
            throw new CMPException(EErrorCode.ParserReturnInvalidParameterNumber, "CComQiCalibrator",
                                           "GetFpgaVersion", null, "Unexpected answer");
        }
    }
}
