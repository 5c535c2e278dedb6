/*
 * Collects the firmware files chosen for one update into slots that a firmware manager reads
 * later. AddFirmwareFile checks that the file exists and records the board family in TargetName.
 * It then files the path by kind: boot and system paths go into single slots, drivers into a map
 * keyed by name, and FPGA images into per-key lists with a parallel list of sizes. TargetName
 * follows the last type added, so mixing families in one instance leaves the family of the final
 * call. MP300FirmwareManager reads every slot; the VELNEZA manager reads only SystemFile and
 * SystemMd5, and the MP007 manager reads only the FPGA_MP007 list.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DALDETIA.MB
{
     public class FirmwareUpdateInfo
    {
        /// <summary>
        /// The only publicly settable property; each manager passes it unchanged, null included, to
        /// every send call.
        /// </summary>
        public int? Timeout { get; set; }
        public string TargetName { get; private set; }
        public string BootFile { get; private set; }
        public string SystemFile { get; private set; }
        public Dictionary<string, string> DriverFiles { get; private set; }
        /// <summary>
        /// Lists under one key run in parallel with FpgaSizes: file i here matches size i there.
        /// MP300FirmwareManager reads both by index, so the two lists must grow together.
        /// </summary>
        public Dictionary<string, List<string>> FpgaFiles { get; private set; }
        /// <summary>
        /// FPGA_MP007 gets no entry here, because Mp007Fpga files carry no size.
        /// </summary>
        public Dictionary<string, List<int>> FpgaSizes { get; private set; }
        public string SystemMd5 { get; private set; }

        public FirmwareUpdateInfo()
        {
            TargetName = null;
            BootFile = null;
            SystemFile = null;
            SystemMd5 = null;
            DriverFiles = new Dictionary<string, string>();
            FpgaFiles = new Dictionary<string, List<string>>();
            FpgaSizes = new Dictionary<string, List<int>>();
        }

        /// <summary>
        /// A missing file throws FileNotFoundException before any state changes. A zero fpgaSize
        /// for an MP65 or MP300 FPGA throws only after the first switch has already set TargetName.
        /// targetName matters only for MP300 drivers and FPGAs and for MP65 FPGAs, suffix only for
        /// the MP300 ones, and md5 only for MP500 types.
        /// </summary>
        public void AddFirmwareFile(FirmwareTypes type, string targetName, string suffix, string filePath, int fpgaSize = 0, string md5 = null)
        {
            if (!Alphaleonis.Win32.Filesystem.File.Exists(filePath))
            {
                throw new FileNotFoundException("Firmware file not found", filePath);
            }
            // MP300Application, MP300Kernel and MP300Package have no case here or in the second
            // switch. For them the call keeps the previous TargetName and only checks that the
            // file exists.
            switch (type)
            {
                case FirmwareTypes.MP65Boot:
                case FirmwareTypes.MP65System:
                case FirmwareTypes.MP65Driver:
                case FirmwareTypes.MP65Fpga:
                    // MP300FirmwareManager compares TargetName with "MP65" to choose how it sends
                    // the boot file.
                    TargetName = "MP65";
                    break;
                case FirmwareTypes.MP300Boot:
                case FirmwareTypes.MP300System:
                case FirmwareTypes.MP300Driver:
                case FirmwareTypes.MP300Fpga:
                    TargetName = "MP300";
                    break;

                case FirmwareTypes.MP500Boot:
                case FirmwareTypes.MP500System:
                case FirmwareTypes.MP500Driver:
                case FirmwareTypes.MP500Fpga:
                case FirmwareTypes.MP500Kernel:
                case FirmwareTypes.MP500Package:
                case FirmwareTypes.MP500Firmware:
                case FirmwareTypes.MP500Application:
                    TargetName = "VELNEZA";
                    break;

                case FirmwareTypes.Mp007Fpga:
                    TargetName = "MP007";
                    break;
            }
            // Boot and system are single slots, so a second file of the same kind replaces the
            // first. VELNEZA types all share SystemFile and SystemMd5, so only the last one added is
            // kept.
            switch (type)
            {
                case FirmwareTypes.MP65Boot:
                case FirmwareTypes.MP300Boot:
                    BootFile = filePath;
                    break;
                case FirmwareTypes.MP500Boot:
                case FirmwareTypes.MP500System:
                case FirmwareTypes.MP500Driver:
                case FirmwareTypes.MP500Fpga:
                case FirmwareTypes.MP500Kernel:
                case FirmwareTypes.MP500Package:
                case FirmwareTypes.MP500Firmware:
                case FirmwareTypes.MP500Application:
                    SystemMd5 = md5;
                    SystemFile = filePath;
                    break;
                case FirmwareTypes.MP65System:
                case FirmwareTypes.MP300System:
                    SystemFile = filePath;
                    break;
                case FirmwareTypes.MP300Driver:
                    // The key joins a fixed prefix, the caller's name and the suffix: targetName
                    // "X" with suffix "_2" gives "DRIVER_MP300X_2". The key is later sent as the
                    // driver name, and adding the same key again replaces the path.
                    targetName = "DRIVER_MP300" + targetName + suffix;
                    if (DriverFiles.ContainsKey(targetName))
                    {
                        DriverFiles[targetName] = filePath;
                    }
                    else
                    {
                        DriverFiles.Add(targetName, filePath);
                    }
                    break;
                case FirmwareTypes.MP300Fpga:
                    if (fpgaSize == 0)
                    {
                        throw new ArgumentException("FPGA size must be specified", "fpgaSize");
                    }
                    // Built like the driver key but with the FPGA_MP300 prefix. A repeated key
                    // appends one more file and size instead of replacing them.
                    targetName = "FPGA_MP300" + targetName + suffix;
                    if (!FpgaFiles.ContainsKey(targetName))
                    {
                        FpgaFiles.Add(targetName, new List<string>());
                    }
                    if (!FpgaSizes.ContainsKey(targetName))
                    {
                        FpgaSizes.Add(targetName, new List<int>());
                    }
                    FpgaFiles[targetName].Add(filePath);
                    FpgaSizes[targetName].Add(fpgaSize);
                    break;
                case FirmwareTypes.MP65Driver:
                    // Every MP65 driver shares one fixed key and ignores targetName and suffix, so
                    // only the last MP65 driver added is kept.
                    targetName = "DRIVER_MP65";
                    if (DriverFiles.ContainsKey(targetName))
                    {
                        DriverFiles[targetName] = filePath;
                    }
                    else
                    {
                        DriverFiles.Add(targetName, filePath);
                    }
                    break;
                case FirmwareTypes.MP65Fpga:
                    if (fpgaSize == 0)
                    {
                        throw new ArgumentException("FPGA size must be specified", "fpgaSize");
                    }
                    // The key is FPGA_ plus targetName, with no family prefix or suffix:
                    // targetName "A" gives "FPGA_A".
                    targetName = "FPGA_" + targetName;
                    if (!FpgaFiles.ContainsKey(targetName))
                    {
                        FpgaFiles.Add(targetName, new List<string>());
                    }
                    if (!FpgaSizes.ContainsKey(targetName))
                    {
                        FpgaSizes.Add(targetName, new List<int>());
                    }
                    FpgaFiles[targetName].Add(filePath);
                    FpgaSizes[targetName].Add(fpgaSize);
                    break;
                case FirmwareTypes.Mp007Fpga:
                    // FPGA_MP007 is a fixed key and the only FpgaFiles key that
                    // MP007FirmwareManager flashes. No size is recorded, and fpgaSize is not
                    // checked.
                    targetName = "FPGA_MP007";
                    if (!FpgaFiles.ContainsKey(targetName))
                    {
                        FpgaFiles.Add(targetName, new List<string>());
                    }
                    FpgaFiles[targetName].Add(filePath);
                    break;
            }
        }
    }
}
