/*
 * Handles VELNEZA boards, which take a whole update as one firmware image, along with installing
 * and removing applications and two license file operations. Each call builds a new
 * MP500FirmwareUpdate on the board's communicator, so no transfer object is kept between calls.
 * FirmwareUpdateInfo stores every MP500 type in SystemFile and SystemMd5, so only the last such
 * file added is sent. Boot, driver and FPGA slots are ignored.
 */
using System;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.MotherBoard;

namespace DALDETIA.MB
{
    /// <summary>
    /// VELNEZA manager. Every operation is skipped without notice unless both interfaces exist and
    /// the board is connected.
    /// </summary>
    public class MP500FirmwareManager : IFirmwareManager
    {
        private readonly IMB _mbInterface;
        private readonly CComMotherBoard _comMB;

        public MP500FirmwareManager(IMB mbInterface, CComMotherBoard comMB)
        {
            _mbInterface = mbInterface;
            _comMB = comMB;
        }

        public void DownloadApplication(string fileName, bool overwrite, int timeout = 0)
        {
            if ((_comMB != null) && (_mbInterface != null) && (_mbInterface.IsConnected))
            {
                // Applications go down as ELF files, where the MP300 manager uses SREC.
                _comMB.DownloadElfApplication(fileName, overwrite, timeout);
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
                MP500FirmwareUpdate fw = new MP500FirmwareUpdate(_mbInterface.Communicator);

                if (!String.IsNullOrEmpty(updateInfo.SystemFile))
                {
                    // SystemMd5 is passed as it is, including null when the file was added without
                    // an md5 value.
                    fw.SendFirmware(updateInfo.SystemFile, updateInfo.SystemMd5, updateInfo.Timeout);
                }
            }
        }

        /// <summary>
        /// Only checks the connection and passes fileName and overwrite to MP500FirmwareUpdate;
        /// overwrite defaults to false.
        /// </summary>
        public void GetLicenseContextFile(string fileName, bool overwrite = false)
        {
            if ((_comMB != null) && (_mbInterface != null) && (_mbInterface.IsConnected))
            {
                MP500FirmwareUpdate fw = new MP500FirmwareUpdate(_mbInterface.Communicator);

                fw.GetLicenseContextFile(fileName, overwrite);
            }
        }

        /// <summary>
        /// Takes only a file path; MP007FirmwareManager's license method instead takes a serial
        /// number and a map from license name to license text.
        /// </summary>
        public void ApplyLicenseUpdateFile(string fileName)
        {
            if ((_comMB != null) && (_mbInterface != null) && (_mbInterface.IsConnected))
            {
                MP500FirmwareUpdate fw = new MP500FirmwareUpdate(_mbInterface.Communicator);

                fw.ApplyLicenseUpdateFile(fileName);
            }
        }
    }
}
