/*
 * Declares access to an SDK4 device object, a firmware manager that downloads or deletes
 * applications and applies updates, and a byte-sized enum of firmware kinds.
 */
using MPModel.Interfaces;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA4.Layers.Devices;

namespace DALDETIA.MB
{
    public interface IDeviceSDK4
    {
        AbstractDevice Device { get; set; }
    }

    /// <summary>
    /// Both timeouts default to 0; optional defaults are compiled into each call site, so changing
    /// them needs callers rebuilt.
    /// </summary>
    public interface IFirmwareManager
    {
        /// <summary>
        /// DownloadApplication
        /// </summary>
        void DownloadApplication(string fileName, bool overwrite, int timeout = 0);

        /// <summary>
        /// DeleteApplication
        /// </summary>
        void DeleteApplication(string moduleName, int timeout = 0);

        void UpdateFirmware(FirmwareUpdateInfo updateInfo);
    }

    /// <summary>
    /// Byte-backed, with codes running contiguously from 0x00 to 0x14; Unknown is the default
    /// value.
    /// </summary>
    public enum FirmwareTypes : byte
    {
        Unknown = 0x00,
        MP65Boot = 0x01,
        MP65System = 0x02,
        MP65Driver = 0x03,
        MP65Fpga = 0x04,
        MP300Boot = 0x05,
        MP300System = 0x06,
        MP300Driver = 0x07,
        MP300Fpga = 0x08,
        MP300Application = 0x09,
        MP300Kernel = 0x0A,
        MP300Package = 0x0B,
        MP500Boot = 0x0C,
        MP500System = 0x0D,
        MP500Driver = 0x0E,
        MP500Fpga = 0x0F,
        MP500Kernel = 0x10,
        MP500Package = 0x11,
        MP500Firmware = 0x12,
        MP500Application = 0x13,
        Mp007Fpga = 0x14,
    }
}
