using System.Collections.Generic;
using System.Collections.ObjectModel;
using DALDETIA.Protocol.Sequencer.Action;

namespace DALDETIA.Protocol.Sequencer.Contactless
{
    /// <summary>
    /// A sequence is opened, filled with actions, closed, and then executed, in that order.
    /// </summary>
    public interface IContactlessSequencer
    {
        /// <summary>
        /// Available commands
        /// </summary>
        ReadOnlyCollection<ESeqAction> AvailableCommands { get; }

        /// <summary>
        /// Gets a flag indicating if the sequencer has ended the execution of the sequence
        /// </summary>
        bool IsIdle { get; }

        /// <summary>
        /// Execute the given sequence actions
        /// </summary>
        void ExecuteSequence(IEnumerable<ISequenceAction> sequence, int rfu);

        /// <summary>
        /// Execute an already built sequence
        /// </summary>
        void ExecuteSequence(int sequenceId, int rfu);

        /// <summary>
        /// The overload with no id runs the current sequence.
        /// </summary>
        void ExecuteSequence(int rfu);

        /// <summary>
        /// Open a new sequence
        /// </summary>
        /// <returns>New sequence Id</returns>
        int OpenSequence();

        /// <summary>
        /// Close a sequence
        /// </summary>
        void CloseSequence(int sequenceId);

        /// <summary>
        /// Close the actual sequence
        /// </summary>
        void CloseSequence();

        /// <summary>
        /// Close the last sequence
        /// </summary>
        void CloseLastSequence();

        /// <summary>
        /// The string overloads take a raw sequencer script line, such as
        /// "SEQ_AWAITS_'C8_FALLING_EDGE'=...", instead of a typed action.
        /// </summary>
        void AddToSequence(int sequenceId, ISequenceAction actionToAdd);

        void AddToSequence(ISequenceAction actionToAdd);

        void AddToSequence(int sequenceId, string actionToAdd);

        void AddToSequence(string actionToAdd);
    }
}
