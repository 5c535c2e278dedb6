/*
 * Maps sensitivity classes A, B and C to 50, 30 and 15, decreasing from A to C.
 */
namespace DALDETIA.Scope
{
    public enum EIsoSensitivity
    {
        ClassA = 50,
        ClassB = 30,
        ClassC = 15
    } 
}
