namespace MPModel.Platform.AntennaPanel
{
    /// <summary>
    /// One configuration of the switchable 5-antenna panel (GCPA, CFPA).
    /// </summary>
    public class AntennaPanel5xSwitchableConfiguration
    {
        /// <summary>Name of the configuration.</summary>
        public string Name { get; set; }

        /// <summary>Antenna selected.</summary>
        public int Antenna { get; set; }

        /// <summary>NQ setting of the antenna.</summary>
        public int NQ { get; set; }

        /// <summary>Real part of the impedance.</summary>
        public double Real { get; set; }

        /// <summary>Imaginary part of the impedance.</summary>
        public double Imaginary { get; set; }

        /// <summary>Minimum return loss.</summary>
        public double RLossMin { get; set; }

        /// <summary>Frequency.</summary>
        public double Frequency { get; set; }

        /// <summary>Quality factor from S11.</summary>
        public double QS11 { get; set; }
    }
}
