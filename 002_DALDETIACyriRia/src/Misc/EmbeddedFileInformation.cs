using System;
using System.Globalization;

namespace DALDETIA.CyriRia.Misc
{
    /// <summary>
    /// Details of an embedded file, filled from a space-separated reply in a fixed field order.
    /// </summary>
    public class EmbeddedFileInformation
    {
        /// <summary>
        /// Returns or sets the directory version
        /// </summary>
        public string DirectoryVersion { get; set; }
        /// <summary>
        /// Returns or sets the API version
        /// </summary>
        public string ApiVersion { get; set; }
        /// <summary>
        /// Returns or sets the application name
        /// </summary>
        public string ApplicationName { get; set; }
        /// <summary>
        /// Returns or sets the author name
        /// </summary>
        public string AuthorName { get; set; }
        /// <summary>
        /// Returns or sets the application size
        /// </summary>
        public int ApplicationSize { get; set; }
        /// <summary>
        /// Returns or sets the memory address
        /// </summary>
        public int Address { get; set; }
        /// <summary>
        /// Returns or sets the data area start
        /// </summary>
        public int DataAreaStart { get; set; }
        /// <summary>
        /// Returns or sets the data area size
        /// </summary>
        public int DataAreaSize { get; set; }
        /// <summary>
        /// Returns or sets the creation date
        /// </summary>
        public string CreationDate { get; set; }
        /// <summary>
        /// Returns or sets the creation hour
        /// </summary>
        public string CreationHour { get; set; }
        /// <summary>
        /// Returns or sets the system flags
        /// </summary>
        public int SystemFlags { get; set; }
        /// <summary>
        /// Returns or sets the application entry point
        /// </summary>
        public int ApplicationEntryPoint { get; set; }
        /// <summary>
        /// Returns or sets the reserved value
        /// </summary>
        public int Reserved { get; set; }
        /// <summary>
        /// Returns or sets the application version
        /// </summary>
        public string ApplicationVersion { get; set; }
        /// <summary>
        /// Returns or sets the code address
        /// </summary>
        public int CodeAddress { get; set; }
        /// <summary>
        /// Returns or sets the code size
        /// </summary>
        public int CodeSize { get; set; }
        /// <summary>
        /// Returns or sets the initialized data address
        /// </summary>
        public int InitializedDataAddress { get; set; }
        /// <summary>
        /// Returns or sets the size of initialized data
        /// </summary>
        public int InitializedDataSize { get; set; }
        /// <summary>
        /// Returns or sets the address of uninitialized data
        /// </summary>
        public int UninitializedDataAddress { get; set; }
        /// <summary>
        /// Returns or sets the size of uninitialized data
        /// </summary>
        public int UninitializedDataSize { get; set; }
        /// <summary>
        /// Returns or sets the address of the stack
        /// </summary>
        public int StackAddress { get; set; }
        /// <summary>
        /// Returns or sets the size of the stack
        /// </summary>
        public int StackSize { get; set; }
    
        public EmbeddedFileInformation()
        { }

        /// <summary>
        /// Constructor with the response as parameter, so the information are automatically filled
        /// </summary>
        /// <param name="remoteResponse"></param>
        public EmbeddedFileInformation(string remoteResponse)
        {
            FillInformation(remoteResponse);
        }

        /// <summary>
        /// Fill the properties using the remote response provided
        /// </summary>
        /// <param name="remoteResponse"></param>
        public void FillInformation(string remoteResponse)
        {
            // A null or blank response leaves every property unchanged.
            if (string.IsNullOrWhiteSpace(remoteResponse))
            {
                return;
            }


            //Tokanizer
            var items = remoteResponse.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // The index moves forward by one field per step, whether or not that field parses.
            int index = 0;

            //Check items count
            if (items.Length == index)
            {
                return;
            }
            DirectoryVersion = items[index++].Trim();
            //Check items count
            if (items.Length == index)
            {
                return;
            }
            ApiVersion = items[index++].Trim();
            //Check items count
            if (items.Length == index)
            {
                return;
            }
            // Names are single tokens; a name containing a space shifts every later field by one
            // position.
            ApplicationName = items[index++];
            //Check items count
            if (items.Length == index)
            {
                return;
            }
            AuthorName = items[index++];

            int valueInt;
            //Check items count
            if (items.Length == index)
            {
                return;
            }
            // Numeric fields are hexadecimal without a "0x" prefix, for example "1F40" gives 8000.
            // A token that does not parse leaves the property unchanged but is still consumed.
            if (int.TryParse(items[index++], NumberStyles.HexNumber, CultureInfo.CurrentCulture, out valueInt))
            {
                ApplicationSize = valueInt;
            }
            //Check items count
            if (items.Length == index)
            {
                return;
            }
            if (int.TryParse(items[index++], NumberStyles.HexNumber, CultureInfo.CurrentCulture, out valueInt))
            {
                Address = valueInt;
            }
            //Check items count
            if (items.Length == index)
            {
                return;
            }
            if (int.TryParse(items[index++], NumberStyles.HexNumber, CultureInfo.CurrentCulture, out valueInt))
            {
                DataAreaStart = valueInt;
            }
            //Check items count
            if (items.Length == index)
            {
                return;
            }
            if (int.TryParse(items[index++], NumberStyles.HexNumber, CultureInfo.CurrentCulture, out valueInt))
            {
                DataAreaSize = valueInt;
            }
            //Check items count
            if (items.Length == index)
            {
                return;
            }
            // Date and time are kept as raw text.
            CreationDate = items[index++];
            //Check items count
            if (items.Length == index)
            {
                return;
            }
            CreationHour = items[index++];

            //Check items count
            if (items.Length == index)
            {
                return;
            }
            if (int.TryParse(items[index++], NumberStyles.HexNumber, CultureInfo.CurrentCulture, out valueInt))
            {
                SystemFlags = valueInt;
            }
            //Check items count
            if (items.Length == index)
            {
                return;
            }
            if (int.TryParse(items[index++], NumberStyles.HexNumber, CultureInfo.CurrentCulture, out valueInt))
            {
                ApplicationEntryPoint = valueInt;
            }
            //Check items count
            if (items.Length == index)
            {
                return;
            }
            if (int.TryParse(items[index++], NumberStyles.HexNumber, CultureInfo.CurrentCulture, out valueInt))
            {
                Reserved = valueInt;
            }
            //Check items count
            if (items.Length == index)
            {
                return;
            }
            // The application version is kept as raw text, between two numeric fields.
            ApplicationVersion = items[index++];
            //Check items count
            if (items.Length == index)
            {
                return;
            }
            if (int.TryParse(items[index++], NumberStyles.HexNumber, CultureInfo.CurrentCulture, out valueInt))
            {
                CodeAddress = valueInt;
            }
            //Check items count
            if (items.Length == index)
            {
                return;
            }
            if (int.TryParse(items[index++], NumberStyles.HexNumber, CultureInfo.CurrentCulture, out valueInt))
            {
                CodeSize = valueInt;
            }
            //Check items count
            if (items.Length == index)
            {
                return;
            }
            if (int.TryParse(items[index++], NumberStyles.HexNumber, CultureInfo.CurrentCulture, out valueInt))
            {
                InitializedDataAddress = valueInt;
            }
            //Check items count
            if (items.Length == index)
            {
                return;
            }
            if (int.TryParse(items[index++], NumberStyles.HexNumber, CultureInfo.CurrentCulture, out valueInt))
            {
                InitializedDataSize = valueInt;
            }
            //Check items count
            if (items.Length == index)
            {
                return;
            }
            if (int.TryParse(items[index++], NumberStyles.HexNumber, CultureInfo.CurrentCulture, out valueInt))
            {
                UninitializedDataAddress = valueInt;
            }
            //Check items count
            if (items.Length == index)
            {
                return;
            }
            if (int.TryParse(items[index++], NumberStyles.HexNumber, CultureInfo.CurrentCulture, out valueInt))
            {
                UninitializedDataSize = valueInt;
            }
            //Check items count
            if (items.Length == index)
            {
                return;
            }
            if (int.TryParse(items[index++], NumberStyles.HexNumber, CultureInfo.CurrentCulture, out valueInt))
            {
                StackAddress = valueInt;
            }
            //Check items count
            if (items.Length == index)
            {
                return;
            }
            // Tokens past the stack size are ignored.
            if (int.TryParse(items[index++], NumberStyles.HexNumber, CultureInfo.CurrentCulture, out valueInt))
            {
                StackSize = valueInt;
            }
        }
    }
}
