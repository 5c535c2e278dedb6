/*
 * Maps each FirmwareTypes value to two strings held in two static lookup tables. The first string
 * is a general kind label such as Boot or Fpga, which several board families share. The second is
 * a lowercase identifier that differs for each value. Name and IsEqual index the tables directly,
 * so a value missing from a table throws KeyNotFoundException rather than returning a default.
 * GetallTypes returns the key set of the label table.
 */
using System.Collections.Generic;

namespace DALDETIA.MB
{
    public static class FirmwareTypesExtension
    {
        private const string Boot = "Boot";
        private const string Driver = "Driver";
        private const string Fpga = "Fpga";
        private const string Package = "Package";
        /// <summary>
        /// MP300Kernel and MP500Kernel both get the label OS, not Kernel.
        /// </summary>
        private const string Kernel = "OS";
        private const string System = "System";
        private const string Firmware = "Firmware";
        private const string Application = "Application";
        /// <summary>
        /// Several types share one label, so Name cannot be reversed: Name(MP65Boot) and
        /// Name(MP500Boot) both give Boot. Mp007Fpga is labelled Firmware, not Fpga.
        /// </summary>
        private static readonly Dictionary<FirmwareTypes, string> Mapper = new Dictionary<FirmwareTypes, string>()
        {
            {FirmwareTypes.MP65Boot, Boot},
            {FirmwareTypes.MP65System, System},
            {FirmwareTypes.MP65Driver, Driver},
            {FirmwareTypes.MP65Fpga, Fpga},
            {FirmwareTypes.MP300Boot, Boot},
            {FirmwareTypes.MP300System, System},
            {FirmwareTypes.MP300Driver, Driver},
            {FirmwareTypes.MP300Fpga, Fpga},
            {FirmwareTypes.MP300Application, Application},
            {FirmwareTypes.MP300Kernel, Kernel},
            {FirmwareTypes.MP300Package, Package },
            {FirmwareTypes.MP500Boot, Boot},
            {FirmwareTypes.MP500System, System},
            {FirmwareTypes.MP500Driver, Driver},
            {FirmwareTypes.MP500Fpga, Fpga},
            {FirmwareTypes.MP500Kernel, Kernel},
            {FirmwareTypes.MP500Package, Package},
            {FirmwareTypes.MP500Firmware, Firmware},
            {FirmwareTypes.MP500Application, Application},
            {FirmwareTypes.Mp007Fpga,Firmware }

        };
        public static string Name(this FirmwareTypes type)
        {
            // Dictionary indexing throws KeyNotFoundException for an enum value with no entry, for
            // example a numeric value cast to FirmwareTypes.
            return Mapper[type];
        }
        /// <summary>
        /// Returns the same keys whatever value it is called on; the receiver only lets it be
        /// called as an extension. Keys is the dictionary's live key view, not a snapshot.
        /// </summary>
        public static IEnumerable<FirmwareTypes> GetallTypes(this FirmwareTypes type)
        {
            return Mapper.Keys;
        }
        private static readonly Dictionary<FirmwareTypes, string> EqualDictionary = new Dictionary<FirmwareTypes, string>()
        {
            {FirmwareTypes.MP65Boot, "mp65boot"},
            {FirmwareTypes.MP65System, "mp65system"},
            {FirmwareTypes.MP65Driver, "mp65driver"},
            {FirmwareTypes.MP65Fpga, "mp65fpga"},
            {FirmwareTypes.MP300Boot, "mp300boot"},
            {FirmwareTypes.MP300System, "mp300system"},
            {FirmwareTypes.MP300Driver, "mp300driver"},
            {FirmwareTypes.MP300Fpga, "mp300fpga"},
            {FirmwareTypes.MP300Application, "mp300application"},
            {FirmwareTypes.MP300Kernel, "mp300kernel"},
            {FirmwareTypes.MP300Package, "mp300package"},
            {FirmwareTypes.MP500Boot, "mp500boot"},
            {FirmwareTypes.MP500System, "mp500system"},
            {FirmwareTypes.MP500Driver, "mp500driver"},
            {FirmwareTypes.MP500Fpga, "mp500fpga"},
            {FirmwareTypes.MP500Kernel, "mp500kernel"},
            {FirmwareTypes.MP500Package, "mp500package"},
            {FirmwareTypes.MP500Firmware, "mp500firmware"},
            {FirmwareTypes.MP500Application, "mp500application"},
            {FirmwareTypes.Mp007Fpga,"mp007fpga" }
        };
        /// <summary>
        /// The comparison is ordinal and case sensitive, so IsEqual(MP300Fpga, "MP300FPGA") is
        /// false and only "mp300fpga" matches. A null value gives false.
        /// </summary>
        public static bool IsEqual(this FirmwareTypes type, string value)
        {
            return EqualDictionary[type] == value;
        }
    }
}
