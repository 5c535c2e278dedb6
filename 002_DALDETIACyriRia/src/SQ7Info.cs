/*
 * Holds version data for a device CPU and its boot and kernel software. The constructor parses the
 * CPU serial and revision from hex text once and keeps the other values as strings.
 */
using System;
using System.Globalization;

namespace DALDETIA.CyriRia
{
    public struct SQ7Info
    {
        public SQ7Info(String cpuSerial, String cpuRevision, String bootVersion,
                       String kernelVersion, String kernelRevision = "", String rootFsDate="")
        {
            // The serial and revision are parsed as bare hex with the invariant culture: "1A2B"
            // gives 6699. Text with a 0x prefix, non-hex characters, null, or a value too large
            // for the type fails and leaves 0.
            if (!UInt64.TryParse(cpuSerial, NumberStyles.HexNumber,
                CultureInfo.InvariantCulture,out _cpuSerial))
            { _cpuSerial = 0;}

            if (!UInt32.TryParse(cpuRevision, NumberStyles.HexNumber,
                 CultureInfo.InvariantCulture, out _cpuRevision))
            { _cpuRevision = 0;}

            _bootVersion = bootVersion;
            _kernelVersion = kernelVersion;
            _kernelRevision = kernelRevision;
            // rootFsDate must not be null, since Replace is called on it. Underscores become
            // spaces, so "a_b" becomes "a b"; the RootFSDate setter stores its value without this
            // change.
            _rootFsDate = rootFsDate.Replace('_',' ');
        }


        public String RootFSDate
        {
            get { return _rootFsDate; }
            set { _rootFsDate = value; }
        }

        public String BootLoaderVersion
        {
            get { return _bootVersion; }
            set { _bootVersion = value; }
        }

        public String KernelVersion
        {
            get { return _kernelVersion; }
            set { _kernelVersion = value; }
        }

        public String KernelRevision
        {
            get { return _kernelRevision; }
            set { _kernelRevision = value; }
        }

        public UInt64 CpuSerial
        {
            get { return _cpuSerial; }
            set { _cpuSerial = value; }
        }

        public UInt32 CpuRevision
        {
            get { return _cpuRevision; }
            set { _cpuRevision = value; }
        }
    
        #region Fields

        private UInt64 _cpuSerial;
        private UInt32 _cpuRevision;
        private String _bootVersion;
        private String _kernelVersion;
        private String _kernelRevision;
        private String _rootFsDate;

        #endregion
    }
}
