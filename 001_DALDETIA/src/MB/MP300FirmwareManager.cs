/*
 * Runs firmware updates and application management for MP65 and MP300 boards through a motherboard
 * communication object. Every method does nothing unless both collaborators exist and the board
 * reports that it is connected. UpdateFirmware reads a FirmwareUpdateInfo and sends its boot file,
 * system file, drivers and FPGA images, in that order. It sends them through a new
 * MP300FirmwareUpdate built on the board's communicator.
 */
using System;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.MotherBoard;

namespace DALDETIA.MB
{
    public class MP300FirmwareManager : IFirmwareManager
    {
        private readonly IMB _mbInterface;
        private readonly CComMotherBoard _comMB;

        public MP300FirmwareManager(IMB mbInterface, CComMotherBoard comMB)
        {
            _mbInterface = mbInterface;
            _comMB = comMB;
        }

        /// <summary>
        /// Applications are downloaded as SREC files, while the VELNEZA manager sends ELF files.
        /// </summary>
        public void DownloadApplication(string fileName, bool overwrite, int timeout = 0)
        {
            if ((_comMB != null) && (_mbInterface != null) && (_mbInterface.IsConnected))
            {
                _comMB.DownloadSrecApplication(fileName, overwrite, timeout);
            }
        }

        public void DeleteApplication(string moduleName, int timeout = 0)
        {
            if ((_comMB != null) && (_mbInterface != null) && (_mbInterface.IsConnected))
            {
                _comMB.DeleteApplication(moduleName, timeout);
            }
        }

        public void UpdateFirmware(FirmwareUpdateInfo updateInfo)
        {
            if ((_comMB != null) && (_mbInterface != null) && (_mbInterface.IsConnected))
            {
                MP300FirmwareUpdate fw = new MP300FirmwareUpdate(_mbInterface.Communicator);

                if (!String.IsNullOrEmpty(updateInfo.BootFile))
                {
                    // The third argument is true only if the last file added to updateInfo was an
                    // MP65 type, because TargetName follows the latest AddFirmwareFile call.
                    fw.SendBoot(updateInfo.BootFile, updateInfo.Timeout, updateInfo.TargetName == "MP65");
                }
                if (!String.IsNullOrEmpty(updateInfo.SystemFile))
                {
                    fw.SendSystem(updateInfo.SystemFile, false, updateInfo.Timeout);
                }
                foreach (var driverFileName in updateInfo.DriverFiles.Keys)
                {
                    // The dictionary key, such as DRIVER_MP65 or DRIVER_MP300 plus name and
                    // suffix, is sent as the driver name.
                    fw.SendDriverFile(updateInfo.DriverFiles[driverFileName], driverFileName, updateInfo.Timeout);
                }
                foreach (var fpgaFilename in updateInfo.FpgaFiles)
                {
                    for (int i = 0; i < fpgaFilename.Value.Count; i++)
                    {
                        // File i is sent with size i from the FpgaSizes list under the same key.
                        // Every FpgaFiles key must therefore have a matching FpgaSizes key, which
                        // holds for MP65 and MP300 entries but not for FPGA_MP007; a missing key
                        // throws KeyNotFoundException.
                        fw.SendFpgaFile(fpgaFilename.Value[i], fpgaFilename.Key, updateInfo.FpgaSizes[fpgaFilename.Key][i], updateInfo.Timeout);
                    }
                }
            }
        }
    }
}
