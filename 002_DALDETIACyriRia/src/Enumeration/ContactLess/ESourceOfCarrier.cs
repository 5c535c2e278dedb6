namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Carrier incoming source used by the card
    /// </summary>
    public enum ESourceOfCarrier
    {
        /// <summary>
        /// Numbering starts at 1, so an unset value matches no carrier source.
        /// </summary>
        InternalCarrier = 1,
        ExternalCarrier = 2,
        InternalFixedCarrier = 3
    }
}
