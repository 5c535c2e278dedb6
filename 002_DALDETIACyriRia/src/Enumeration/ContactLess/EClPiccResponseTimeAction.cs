/*
 * Actions for PICC response time, converted through EnumTypeConverter; the values follow
 * declaration order: get 0, enable 1, disable 2 and get TR1 3.
 */
using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// PICC response time actions.
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EClPiccResponseTimeAction
    {
        [EnumDisplayName("Get")]
        PR_GET = 0,
        [EnumDisplayName("Enable")]
        PR_ENABLE,
        [EnumDisplayName("Disable")]
        PR_DISABLE,
        [EnumDisplayName("Get TR1")]
        PR_GET_TR1
    }
}
