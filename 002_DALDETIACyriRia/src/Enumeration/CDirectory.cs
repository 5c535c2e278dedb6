/*
 * Turns one space-separated directory line that describes a module into an object whose name,
 * creator, version, flags, flash start address, combined size and timestamp are exposed as
 * XML-serializable properties. The string constructor needs exactly fourteen tokens; any other
 * count leaves every field empty, which is the same state the parameterless constructor gives.
 * XmlSerializer needs that parameterless constructor to read objects back. The header version,
 * system version, flash data address, entry point and reserved token are stored but have no
 * property.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace DALDETIA.CyriRia.Enumeration
{
    public class CDirectory
    {
        private string _headerVersion;
        private string _systemVersion;
        private string _moduleName;
        private string _creatorName;
        /// <summary>
        /// Code size and flash data size hold hexadecimal text, because the Size getter parses both
        /// with base 16; any other text makes that getter throw FormatException.
        /// </summary>
        private string _codeSize;
        private string _flashModuleAddress;
        private string _flashDataAddress;
        private string _flashDataSize;
        private string _flags;
        private string _entryPoint;
        private string _rfu;
        private string _version;
        /// <summary>
        /// Keeps its default, DateTime.MinValue, when the line has the wrong token count or when
        /// its date or time parts do not all parse as integers.
        /// </summary>
        private DateTime _date;

        public CDirectory()
        {
            _headerVersion = String.Empty;
            _systemVersion = String.Empty;
            _moduleName = String.Empty;
            _creatorName = String.Empty;
            _codeSize = String.Empty;
            _flashModuleAddress = String.Empty;
            _flashDataAddress = String.Empty;
            _flashDataSize = String.Empty;
            _date = DateTime.MinValue;
            _flags = String.Empty;
            _entryPoint = String.Empty;
            _rfu = String.Empty;
            _version = String.Empty;
        }
        /// <summary>
        /// Token positions are fixed: 0 header version, 1 system version, 2 module name, 3 creator,
        /// 4 code size, 5 flash module address, 6 flash data address, 7 flash data size, 8 date, 9
        /// time, 10 flags, 11 entry point, 12 reserved, 13 version.
        /// </summary>
        public CDirectory(string directory)
        {
            // Splitting on a single space makes each extra space produce an empty token, so a
            // doubled, leading or trailing space changes the count and sends the line to the empty
            // branch. A null argument throws here.
            string[] file_info = directory.Split(' ');
            // On verifie si on a suffisamment d'elements a decoder
            if (file_info.Length == 14)
            {
                _headerVersion = file_info[0];
                _systemVersion = file_info[1];
                _moduleName = file_info[2];
                _creatorName = file_info[3];
                _codeSize = file_info[4];
                _flashModuleAddress = file_info[5];
                _flashDataAddress = file_info[6];
                _flashDataSize = file_info[7];
                string date = file_info[8];
                string time = file_info[9];
                _flags = file_info[10];
                _entryPoint = file_info[11];
                _rfu = file_info[12];
                _version = file_info[13];

                // The date token is read as day/month/year and the time token as
                // hour:minute:second, and each must split into exactly three parts.
                string[] dateelements = date.Split('/');
                string[] timeelements = time.Split(':');

                int year;
                int month;
                int nday;
                int nhour;
                int nmin;
                int nsec;

                // All six parts must parse before a DateTime is built. If one part fails, only the
                // date stays at its default, and the text fields assigned above keep their values.
                if ((dateelements.Length == 3) && (timeelements.Length == 3) &&
                    (int.TryParse(dateelements[2], out year)) && (int.TryParse(dateelements[1], out month)) && (int.TryParse(dateelements[0], out nday)) &&
                    (int.TryParse(timeelements[0], out nhour)) && (int.TryParse(timeelements[1], out nmin)) && (int.TryParse(timeelements[2], out nsec)))
                {
                    // Parts that parse but are out of range, such as month 13 or hour 24, make the
                    // constructor throw ArgumentOutOfRangeException instead of falling back to
                    // MinValue.
                    _date = new DateTime(year, month, nday, nhour, nmin, nsec);
                }
            }
            else
            {
                //On initialise a vide
                _headerVersion = String.Empty;
                _systemVersion = String.Empty;
                _moduleName = String.Empty;
                _creatorName = String.Empty;
                _codeSize = String.Empty;
                _flashModuleAddress = String.Empty;
                _flashDataAddress = String.Empty;
                _flashDataSize = String.Empty;
                _date = DateTime.MinValue;
                _flags = String.Empty;
                _entryPoint = String.Empty;
                _rfu = String.Empty;
                _version = String.Empty;
            }
        }

        /// <summary>
        /// Propriete Flag.
        /// </summary>
        [XmlElement]
        public string Flag
        {
            get { return _flags; }
            set { _flags = value; }
        }

        /// <summary>
        /// Propriete Name.
        /// </summary>
        [XmlElement]
        public string Name
        {
            get { return _moduleName; }
            set { _moduleName = value; }
        }

        /// <summary>
        /// Propriete Date.
        /// </summary>
        [XmlElement]
        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        /// <summary>
        /// Propriete Version.
        /// </summary>
        [XmlElement]
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        /// <summary>
        /// Propriete Start Address.
        /// </summary>
        [XmlElement]
        public string StartAddress
        {
            // Returns the flash module address token exactly as it was read, without parsing or
            // validating it.
            get { return _flashModuleAddress; }
            set { _flashModuleAddress = value; }
        }

        /// <summary>
        /// Propriete Code Size.
        /// </summary>
        [XmlElement]
        public string Size
        {
            // Adds code size and data size, both read as hex, and returns the sum as decimal text:
            // "1000" and "200" give 0x1200, returned as "4608". The setter discards its value; it
            // exists so XmlSerializer writes this computed property.
            // If either size is empty, the result is an empty string.
            get { if (String.IsNullOrEmpty(_codeSize) || String.IsNullOrEmpty(_flashDataSize)) return String.Empty; return (Convert.ToUInt32(_codeSize, 16)+ Convert.ToUInt32(_flashDataSize, 16)).ToString(CultureInfo.InvariantCulture); }
            set { }
        }


        /// <summary>
        /// Propriete Author.
        /// </summary>
        [XmlElement]
        public string Author
        {
            // Exposes the creator token, position 3 of the directory line.
            get { return _creatorName; }
            set { _creatorName = value; }
        }
        
    }
}
