namespace DALDETIA.SmartCard.ePassport
{
    /// <summary>
    /// Base of the arguments of a protection protocol (BAC, EAC).
    /// </summary>
    public abstract class CAbstractProtectionArgs
    {
    }
}
