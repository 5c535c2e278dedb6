using System;

namespace DALDETIA.DB
{
    /// <summary>
    /// name:DbFpga.cs
    /// Description :  this class describes an Fpga of the coupler
    /// Used By : CDB
    /// </summary>
    public class DbFpga
    {
        #region Constructor
        /// <summary>
        /// Default values, used until a caller sets real ones.
        /// </summary>
        public DbFpga()
        {
            // Every instance starts as "FPGA" version "1" until these are assigned.
            Name = "FPGA";
            Version = "1";
        }
        #endregion

        #region Properties
        /// <summary>
        /// the Name of the FPGA.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// the Version of the FPGA.
        /// </summary>
        public string Version { get; set; }

        #endregion
    }
}
