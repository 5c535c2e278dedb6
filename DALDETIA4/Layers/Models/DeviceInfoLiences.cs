using System.Collections.Generic;

namespace DALDETIA4.Layers.Models
{
    /// <summary>
    /// Identity of a device: serial number (without dots), FPGA version and licences.
    /// </summary>
    public class DeviceInfoLiences
    {
        /// <summary>Serial number, without dots.</summary>
        public string SerialNumber { get; set; }

        /// <summary>FPGA version.</summary>
        public string VersionFPGA { get; set; }

        /// <summary>Licence strings held by the device; the licence code is at characters 16-19.</summary>
        public List<string> LicenseList { get; set; }
    }
}
