namespace DALDETIA4.Enums.RemoteOrders
{
    /// <summary>
    /// Orders of a flash sequence. The name of the order is the first word of its command line and
    /// of the device's answer.
    /// </summary>
    public enum RemoteOrders
    {
        /// <summary>Announces an upload: target and size.</summary>
        BeginUpload,

        /// <summary>Uploads or writes one block of data.</summary>
        Write,

        /// <summary>Checks the uploaded data against its checksum.</summary>
        VerifyChecksum,

        /// <summary>Erases the target before it is written.</summary>
        Erase,

        /// <summary>Validates the written image.</summary>
        ProcessValidation
    }
}
