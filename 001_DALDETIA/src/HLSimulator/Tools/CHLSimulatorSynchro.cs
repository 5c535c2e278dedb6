/*
 * Public class with no members, so it carries no state or behaviour.
 */
namespace DALDETIA.HLSimulator.Tools
{
   public class CHLSimulatorSynchro
    {
       
    }
}
