namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Indicate if we want to read the 50 ohms rho value in return loss, real or imaginary part. 
    /// </summary>
    public enum ES11Type
    {
        /// <summary>
        /// The values select which S11 quantity is read, with return loss as the zero default.
        /// </summary>
        ReturnLoss = 0,
        RealPart = 1,
        ImaginaryPart = 2,
        DbResult = ReturnLoss,
        ResistanceResult = RealPart,
        ReactanceResult = ImaginaryPart
    }
}
