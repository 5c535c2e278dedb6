/*
 * Pairs a synchronous communicator with connection settings typed as object.
 */
using MPModel.Interfaces;

namespace DALDETIA
{
  public interface IConnect
  {
    ISynchCommunicator Communicator { get; }
    object Settings { get; }
  }
}
