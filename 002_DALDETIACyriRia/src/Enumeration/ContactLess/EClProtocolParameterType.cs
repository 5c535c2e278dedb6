namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Contactless protocol parameters set through ChangeProtocolParameters; the values are the
    /// identifiers of <see cref="ComDefine"/>'s CPP_* constants.
    /// </summary>
    public enum EClProtocolParameterType : uint
    {
        CL_PARAMETER_BIT_BOUNDARIES = ComDefine.CPP_CHANGE_BIT_BOUNDARY
    }
}
