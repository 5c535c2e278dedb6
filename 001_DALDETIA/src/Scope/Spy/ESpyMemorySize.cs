/*
 * Spy memory sizes whose numeric value is the megabyte count in the name, from 2 to 64.
 */
using DALDETIA.CyriRia;

namespace DALDETIA.Scope.Spy
{
    public enum ESpyMemorySize
    {
        Size_2MB = 2,
        Size_4MB = 4,
        Size_8MB = 8,
        Size_16MB = 16,
        Size_32MB = 32,
        Size_64MB = 64
    }
    
}
