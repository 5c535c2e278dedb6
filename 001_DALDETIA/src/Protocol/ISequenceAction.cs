using System;

namespace DALDETIA.Protocol
{
    //! Interface representing a sequence of actions.
    public interface ISequenceAction
    {
        string Command { get; }

        event EventHandler PropertyChanged;

        /// <summary>
        /// Takes the interface type, so the source may be any implementation.
        /// </summary>
        void Copy(ISequenceAction source);
    }
}
