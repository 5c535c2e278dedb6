using System;
using System.Linq;
using System.Text;
using MPModel.Conversions;
using DALDETIA.CyriRia.Enumeration.ContactLess.Qi;

namespace DALDETIA.CyriRia
{
    public abstract class ComQi
    {
        protected const String Separator = " ";
        protected const String EndLine = "\r";

        protected MPModel.Interfaces.ISynchCommunicator Device { get; private set; }
        protected Byte CouplerNumber { get; private set; }

        protected ComQi(MPModel.Interfaces.ISynchCommunicator connectedDevice, Byte couplerNumber)
        {
            Device = connectedDevice;
            CouplerNumber = couplerNumber;
        }

        protected String ReadMotherBoardEeprom(int address, int size, String function)
        {
            var command = new StringBuilder("EE2R");
            command.Append(Separator);
            command.Append(CouplerNumber);
            command.Append(Separator);
            command.Append("81"); // Specifies that the request is to a motherboard
            command.Append(Separator);
            command.Append(address);
            command.Append(Separator);
            command.Append(size);
            command.Append(EndLine);

            var strCmd = Device.SendString(command.ToString());
            var parseRes = Communicator.CParser.Parse(strCmd);
            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "ComQi", function);

            return parseRes.GetArgs()[0];
        }
        protected String ReadDaughterBoardEeprom(int address, int size, String function)
        {
            var command = new StringBuilder("EE2R");
            command.Append(Separator);
            command.Append(CouplerNumber);
            command.Append(Separator);
            command.Append("80"); // Specifies that the request is to a daughterboard
            command.Append(Separator);
            command.Append(address);
            command.Append(Separator);
            command.Append(size);
            command.Append(EndLine);

            var strCmd = Device.SendString(command.ToString());
            var parseRes = Communicator.CParser.Parse(strCmd);
            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "ComQi", function);

            return parseRes.GetArgs()[0];
        }

        public DateTime ReadCalibrationDate()
        {
            const int address = 10;
            const int length = 2;

            var calibrationDate = ReadMotherBoardEeprom(address, length, "ReadCalibrationDate");

            if (calibrationDate.Length >= 2 * 2 + 2 * 2) // DAY(2) + MONTH(2) + YEAR(2) + CHECKSUM(2)
            {
                var readDay = Convert.ToByte(calibrationDate.Substring(0, 2), 16); // day with hex format
                var readMonth = Convert.ToByte(calibrationDate.Substring(2, 2), 16); // month with hex format
                var readYear = Convert.ToByte(calibrationDate.Substring(4, 2), 16); // year with hex format
                var checksum = Convert.ToByte(calibrationDate.Substring(6, 2), 16); // Checksum read

                // Check the cheksum
                if ((readDay + readMonth + readYear) == checksum)
                {
                    try
                    {
                        return new DateTime(2000 + Convert.ToInt32(readYear), Convert.ToInt32(readMonth), Convert.ToInt32(readDay));
                    }
                    catch
                    {
                        return new DateTime();
                    }
                }
                else
                {
                    return new DateTime();
                }
            }
            else
            {
                return new DateTime();
            }
        }
        public String ReadMotherBoardPartNumber()
        {
            const int address = 8; // There is padding before...
            const int length = 1;

            return ReadMotherBoardEeprom(address, length, "ReadMotherBoardPartNumber");
        }
        public String ReadMotherBoardCardNumber()
        {
            const int address = 9; // There is padding before...
            const int length = 1;

            return ReadMotherBoardEeprom(address, length, "ReadMotherBoardCardNumber");
        }
        public String ReadMotherBoardCardRevision()
        {
            const int address = 13; // There is padding before...
            const int length = 1;

            var hexRev = ReadMotherBoardEeprom(address, length, "ReadMotherBoardCardRevision");
            return System.Text.Encoding.ASCII.GetString(MPModel.Conversions.CHexTools.ConvertHexStringToBytes(hexRev));
        }
        public string MotherboardEepromDump()
        {
            string data = "";

            for (int x = 0;x < 7000;x += 1000)
            {
                data += this.ReadMotherBoardEeprom(x, 1000, "MotherboardEepromDump");
            }

            return data;
        }

        public String ReadDaughterBoardPartNumber()
        {
            const int address = 8; // There is padding before...
            const int length = 1;

            return ReadDaughterBoardEeprom(address, length, "ReadDaughterBoardPartNumber");
        }
        public String ReadDaughterBoardCardNumber()
        {
            const int address = 9; // There is padding before...
            const int length = 1;

            return ReadDaughterBoardEeprom(address, length, "ReadDaughterBoardCardNumber");
        }
        public String ReadDaughterBoardCardRevision()
        {
            const int address = 13; // There is padding before...
            const int length = 1;

            var hexRev = ReadDaughterBoardEeprom(address, length, "ReadDaughterBoardCardRevision");
            return System.Text.Encoding.ASCII.GetString(MPModel.Conversions.CHexTools.ConvertHexStringToBytes(hexRev));
        }
        public String ReadSerialNumber()
        {
            const int address = 0x1A;
            const int length = 2;

            var r = ReadMotherBoardEeprom(address, length, "ReadMotherBoardCardRevision");
            var bytes = MPModel.Conversions.CHexTools.ConvertHexStringToBytes(r);
            if (bytes == null || bytes.Length < 4)
            {
                return String.Empty;
            }

            if (bytes[2] != 0)
            {
                return "ACC." + bytes[0].ToString("X2") + "." + bytes[1].ToString("X2") + "." + bytes[2].ToString("X2") + bytes[3].ToString("X2");
            }
            else
            {
                return "ACC." + bytes[0].ToString("X2") + "." + bytes[1].ToString("X2") + "." + bytes[3].ToString("X2");
            }
        }

        public void StoreCoilLossCoefficient(EQiCalAntenna ant, ImpedanceLossCoeffValue lossCoeff)
        {
            String command = CommandRemoteBuilder.QiRemoteBuilder.CVS2(CouplerNumber, ant, lossCoeff);

            var strCmd = Device.SendString(command.ToString());
            var parseRes = Communicator.CParser.Parse(strCmd);
            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiMobileDevice", "StoreCoilLossCoefficient");
        }
        public void StoreCableLossCoefficient(EQiCalAntenna ant, ImpedanceLossCoeffValue lossCoeff)
        {
            String command = CommandRemoteBuilder.QiRemoteBuilder.CVS2_CableLoss(CouplerNumber, ant, lossCoeff);

            var strCmd = Device.SendString(command.ToString());
            var parseRes = Communicator.CParser.Parse(strCmd);
            CErrorManager.ManageErrorCode(parseRes.ErrorCode, "CComQiBaseStation", "StoreCableLossCoefficient");
        }

        public abstract string GetFpgaVersion();
    }
}
