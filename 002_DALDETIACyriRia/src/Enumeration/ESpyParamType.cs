/*
 * Spy parameter identifiers with values 2 to 4, plus descriptive aliases that share them; 0 and 1
 * are not defined here.
 */
namespace DALDETIA.CyriRia.Enumeration
{
    /// <summary>
    /// "Spy" parameter type.
    /// </summary>
    public enum ESpyParamType
    {
        CP_SPY_MEMORY_SIZE_MB = 2,
        CP_SPY_BLOCK_SIZE_KB = 3,
        CP_SPY_EMV_TIMINGS = 4,
        ChangeSpyBufferSizeAllocation = CP_SPY_MEMORY_SIZE_MB,
        ChangeSpyBlockSize = CP_SPY_BLOCK_SIZE_KB,
        ActivateEmvcoSpyTimings = CP_SPY_EMV_TIMINGS
    }
}
