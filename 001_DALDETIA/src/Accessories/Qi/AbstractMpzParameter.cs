using DALDETIA.CyriRia.Enumeration.ContactLess.Qi;

namespace DALDETIA.Accessories.Qi
{
    /// <summary>
    /// Base for one parsed calibration section; MpzReader fills only the members that match
    /// ParameterType, so AntennaParameter or LossCoefficients may stay null.
    /// </summary>
    public abstract class AbstractMpzParameter
    {
        /// <summary>
        /// Gets or sets the type of the parameter.
        /// </summary>
        public EQiAntennaMpzParameterType ParameterType { get; set; }

        /// <summary>
        ///     Gets or sets TPR Antenna parameter
        /// </summary>
        public QiAntennaParameter AntennaParameter { get; set; }

        /// <summary>
        ///     Gets or sets TPT loss coefficients
        /// </summary>
        public ImpedanceLossCoeffValue LossCoefficients { get; set; }

        /// <summary>
        /// Gets or sets the antenna.
        /// </summary>
        /// <value>
        /// The antenna.
        /// </value>
        public EQiCalAntenna Antenna { get; set; }
    }
}
