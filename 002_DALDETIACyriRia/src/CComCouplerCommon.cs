/*
 * Sends coupler-level text commands over a shared ISynchCommunicator and decodes the replies: a
 * full EEPROM read, one license query per license, and a calibration date read from EEPROM. Each
 * request is a mnemonic, the coupler number and its arguments, separated by spaces and ended with
 * a carriage return. It is sent with SendString and the reply is parsed by CParser.Parse. The
 * resource ID given at construction never changes afterwards. It picks the EEPROM read length and,
 * in one simulator case, which license object is reported. Reply error codes go through
 * CErrorManager.ManageErrorCode, except two license codes that GetLicenses handles itself.
 */
using System;
using System.Collections.Generic;
using MPModel.Interfaces;
using MPModel.Tools;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Communicator;


namespace DALDETIA.CyriRia
{
    /// <summary>
    /// This class implements all methos of Coupler Common level.
    /// </summary>
    public class CComCouplerCommon
    {
        #region Constants
        /// <summary>
        /// Separator between words in the request.
        /// </summary>
        protected const string Separator = " ";
        
        /// <summary>
        /// End of command
        /// </summary>
        protected const string EndLine = "\r";

        /// <summary>
        /// Reply code from the license query that GetLicenses treats as "not enabled": it skips
        /// that license and moves on to the next one.
        /// </summary>
        private const int NoLicenseErrorCode = 3;
        /// <summary>
        /// Reply code for an unrecognized command; GetLicenses stops querying at the first one and
        /// returns what it has collected so far.
        /// </summary>
        private const int UnknownCommandErrorCode = 1;
        #endregion

        #region Private members
        /// <summary>
        /// Set only by the constructor; every request in this class goes through it, and EepromDump
        /// temporarily changes its timeouts.
        /// </summary>
        private ISynchCommunicator m_device;
        /// <summary>
        /// Written into every request right after the mnemonic.
        /// </summary>
        private byte m_couplerNumber;
        /// <summary>
        /// EepromDump uses this ID to choose the byte count, and GetLicenses uses it to substitute
        /// the TCL2 simulator license when it equals 122.
        /// </summary>
        private int m_resourceID;
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the CouplerCommon class.
        /// This constructor specifies a connection device and a coupler number.
        /// </summary>
        /// <param name="connectedDevice">Instance of connected <see cref="ISynchCommunicator"/> interface implementation.</param>
        /// <param name="couplerNumber">Coupler number.</param>
        public CComCouplerCommon(ISynchCommunicator connectedDevice, byte couplerNumber, int resourceId)
        {
            m_device = connectedDevice;
            m_couplerNumber = couplerNumber;
            m_resourceID = resourceId;
        }
        #endregion

        #region Property
        /// <summary>
        /// Gets the <see cref="ISynchCommunicator"/> interface used in the current object. 
        /// </summary>
        protected ISynchCommunicator Device
        {
            // Protected, so derived classes can send their own commands on the same connection.
            get { return m_device; }
        }


        /// <summary>
        /// Gets the Coupler number used in the current object. 
        /// </summary>
        protected byte CouplerNumber
        {
            get { return m_couplerNumber; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads the complete content of an Eeprom.
        /// </summary>
        /// <returns>Contents of an Eeprom in Hex format.</returns>
        public string EepromDump()
        {
            string nbreadbytes;
            // Both timeouts are saved so they can be put back after the read below.
            int originalReadTimeout = m_device.ReadTimeout;
            int originalWriteTimeout = m_device.WriteTimeout;
                              
            // The chosen byte count string is sent as it is; any resource ID not listed falls into
            // the default count.
            switch (m_resourceID)
            {
                case 67:
                case 206:
                case 207:
                case 211:
                case 224:
                case 228:                
                    nbreadbytes = "1023";
                    break;
                case 60:
                case 65:
                    nbreadbytes = "1020";
                    break;
                case 107:
                    nbreadbytes = "32770";
                    // Only resource 107 can raise the timeouts. With a read timeout of 5000, both
                    // read and write become 10000. A read timeout already at 10000 or more leaves
                    // both untouched, even if the write timeout is lower.
                    if (originalReadTimeout < 10000)
                    {
                        m_device.ReadTimeout = 10000;
                        m_device.WriteTimeout = 10000;
                    }
                    break;
                default:
                    nbreadbytes = "4095";
                    break;
            }

            // Reads from offset 0; the separators are written literally instead of using the
            // Separator constant, which gives the same single spaces.
            string requestEep = "EECR " + m_couplerNumber + " " + "0 " + nbreadbytes + "\r";
            // request : EECR OC OffsetHex NBytesHex
            string responseEep = m_device.SendString(requestEep);

            CParseResult responseParseResultEep = CParser.Parse(responseEep);
            // Timeouts are restored before the error check, so a reply carrying an error code
            // still leaves the device with its original timeouts.
            m_device.ReadTimeout = originalReadTimeout;
            m_device.WriteTimeout = originalWriteTimeout;
            CErrorManager.ManageErrorCode(responseParseResultEep.ErrorCode, "CComCouplerCommon", "EepromDump");
            // Returns the first reply argument as it is; the caller receives the hex text, not
            // bytes.
            return responseParseResultEep.GetArgs()[0];
        }


        /// <summary>
        /// Gets all enabled licenses.
        /// </summary>
        /// <returns>List of available licenses.</returns>
        public List<CLicense> GetLicenses()
        {
            // Copies the static list so the overload works on its own list; the license objects
            // inside it are the same ones.
            return GetLicenses(new List<CLicense>(CLicense.LicensesList));
        }

        /// <summary>
        /// Gets only specified enabled licenses.
        /// </summary>
        /// <param name="availableLicenses">List of licenses to request.</param>
        /// <returns>List of available licenses among requested</returns>
        public List<CLicense> GetLicenses(List<CLicense> availableLicenses)
        {
            List<CLicense> lstLicenses = new List<CLicense>();

            // A null or empty list sends nothing and returns an empty list.
            if ((availableLicenses != null) && (availableLicenses.Count > 0))
            {
                foreach(CLicense Lic in availableLicenses)
                {
                    // One request per license, in list order, so the result keeps that order minus
                    // the licenses that were left out.
                    string request = "EECL " + m_couplerNumber + " " + Lic.Value + "\r";
                    string response = m_device.SendString(request);
                    CParseResult responseParseResult = CParser.Parse(response);
                    if(responseParseResult.ErrorCode == NoLicenseErrorCode)
                    {
                        //no license no problem
                        continue;
                    }
                    else if(responseParseResult.ErrorCode == UnknownCommandErrorCode)
                    {
                        //Capt doesn't manage this type of license
                        break; 
                    }

                    // Any code other than the two handled above goes to the error manager before
                    // the reply argument is read.
                    CErrorManager.ManageErrorCode(responseParseResult.ErrorCode, "CComCouplerCommon", "EepromDump");

                    uint LicenseHourRemaining;
                    // The first argument is read as remaining hours in decimal. Zero hours leaves
                    // the license out, and text that is not a decimal uint is traced and skipped.
                    if (uint.TryParse(responseParseResult.GetArgs()[0], out LicenseHourRemaining))
                    {
                        if (LicenseHourRemaining > 0)
                        {    
                            // On resource 122, the simulator license is reported as the TCL2
                            // simulator license object instead, carrying the hours read for the
                            // simulator one.
                            if ((Lic.Equals(CLicense.LICENSE_SIMULATOR))
                                && (this.m_resourceID == 122))
                            {
                                CLicense.LICENSE_SIMULATOR_TCL2.LicenseRemainingHours = LicenseHourRemaining;
                                lstLicenses.Add(CLicense.LICENSE_SIMULATOR_TCL2);
                            }
                            else
                            {
                                // Writes the hours onto the shared license object itself, so any
                                // other holder of that object sees the new value.
                                Lic.LicenseRemainingHours = LicenseHourRemaining;
                                lstLicenses.Add(Lic);
                            }
                        }
                    }
                    else
                    {
                        CFileTools.TraceError(String.Format("Unable to parse {0} as uint.",responseParseResult.GetArgs()[0]));
                    }
                }
            }
            return lstLicenses;
        }

        /// <summary>
        /// Reads the calibration record at EEPROM offset 10 and decodes it as day, month, year and
        /// checksum bytes. A short reply, a checksum mismatch or an impossible date yields
        /// default(DateTime) instead of a date.
        /// </summary>
        public DateTime GetCalibrationDate()
        {
            const string CMD_EECR = "EECR";
            const string OFFSET = "10";
            const string LENGTH = "2";

            string request = CMD_EECR + " " + m_couplerNumber + " " + OFFSET + " " + LENGTH + "\r";
            string response = m_device.SendString(request);

            CParseResult parseResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComCouplerCommon", "GetCalibrationDate");

            string CalibrationDateHexString = parseResult.GetArgs()[0];

            DateTime precautionaryMeasureDate;
            // Fewer than 8 hex characters means the four fields are not all present.
            if (CalibrationDateHexString.Length >= 8)
            {
                // Each field is two hex digits: for example 0C, 05, 18 and 29 give day 12, month
                // 5, year byte 24 and checksum 41.
                byte Day = Convert.ToByte(CalibrationDateHexString.Substring(0, 2), 16);
                byte Month = Convert.ToByte(CalibrationDateHexString.Substring(2, 2), 16);
                byte Year = Convert.ToByte(CalibrationDateHexString.Substring(4, 2), 16);
                byte Checksum = Convert.ToByte(CalibrationDateHexString.Substring(6, 2), 16);

                // The three values are added as ints: 12 + 5 + 24 = 41 matches the checksum above.
                // Because the checksum is one byte, a sum above 255 never matches.
                if (Day + Month + Year == Checksum)
                {
                    try
                    {
                        // The year byte is an offset from 2000; a day or month out of range makes
                        // the constructor throw, which the catch below turns into the default
                        // value.
                        precautionaryMeasureDate = new DateTime(2000 + Convert.ToInt32(Year), Convert.ToInt32(Month), Convert.ToInt32(Day));
                    }
                    catch
                    {
                        precautionaryMeasureDate = new DateTime();
                    }
                }
                else
                {
                    precautionaryMeasureDate = new DateTime();
                }
            }
            else
            {
                precautionaryMeasureDate = new DateTime();
            }
            return precautionaryMeasureDate;
        }               
        #endregion
    }
}
