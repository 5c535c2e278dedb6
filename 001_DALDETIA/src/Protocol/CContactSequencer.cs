using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DALDETIA.Coupler;
using DALDETIA.CyriRia;
using DALDETIA.Protocol.Sequencer;

namespace DALDETIA.Protocol
{
    /// <summary>
    /// Sends whole action sequences to a contact coupler and reports which actions that coupler
    /// supports.
    /// </summary>
    public class CContactSequencer : IContactSequencer
    {
        private CComSequencer m_comSeq;
        private ReadOnlyCollection<ESeqAction> m_availableCommands;

        internal CContactSequencer(ICoupler coupler)
        {
            if (coupler == null)
            {
                throw new ArgumentNullException("coupler");
            }

            var unknowCoupler = coupler as ISequencerLimits;
            // Supported commands are copied into a read-only list, so callers cannot change the
            // coupler's own collection.
            if (unknowCoupler != null && unknowCoupler.SequencerInfo != null && unknowCoupler.SequencerInfo.AvailableCommands != null)
            {
                var al = new List<ESeqAction>(unknowCoupler.SequencerInfo.AvailableCommands);
                m_availableCommands = new ReadOnlyCollection<ESeqAction>(al);
            }
            else
            {
                throw new ArgumentException("coupler");
            }

            // The coupler must also give access to its communicator; otherwise no sequence can be
            // sent and construction fails.
            var cpr = coupler as ICouplerInternal;
            if (cpr != null)
            {
                m_comSeq = new CComSequencer(cpr.Communicator, coupler.CouplerNumber);
            }
            else
            {
                throw new ArgumentException("coupler");
            }
        }

        public ReadOnlyCollection<ESeqAction> AvailableCommands
        {
            get
            {
                return m_availableCommands;
            }
        }

        public bool IsIdle
        {
            get { return m_comSeq.IsIdleSequencer(); }
        }

        /// <summary>
        /// Execute the entire sequence.
        /// </summary>
        /// <param name="sequence">the sequence.</param>
        /// <param name="timeout_ms">the execution timeout.</param>
        public void ExecuteSequence(IEnumerable<ISequenceAction> sequence, int timeout_ms)
        {
            int timeout = timeout_ms;
            // -1 and 0 are special values passed on unchanged; any other value goes from ms to
            // whole seconds with rounding down, so 2500 ms becomes 2, but never below 1, so 999 ms
            // becomes 1.
            if (timeout_ms != -1 && timeout_ms != 0)
            {
                // convert in Coupler unit (s)
                timeout = Math.Max(1, timeout_ms / 1000);
            }

            // The sequence is opened, filled with every action's command in order, then run.
            int seqID = m_comSeq.OpenSequence();
            foreach (ISequenceAction s in sequence)
            {
                m_comSeq.AddToSequence(seqID, s.Command);
            }

            m_comSeq.ExecuteSequence(seqID, timeout);

            // a timeout equal to 0 means that the sequence will be closed when the response is received
            if (timeout_ms != 0)
            {
                m_comSeq.CloseSequence(seqID);
            }
        }

        /// <summary>
        /// Execute the entire sequence.
        /// </summary>
        /// <param name="sequenceID">the id of the sequence.</param>
        /// <param name="timeout_ms">the execution timeout.</param>
        public void ExecuteSequence(int sequenceID, int timeout_ms)
        {
            int timeout = timeout_ms;
            // Same timeout conversion as above; this overload never closes the sequence.
            if (timeout_ms != -1 && timeout_ms != 0)
            {
                // convert in Coupler unit (s)
                timeout = Math.Max(1, timeout_ms / 1000);
            }

            m_comSeq.ExecuteSequence(sequenceID, timeout);
        }

        /// <summary>
        /// Open the sequence.
        /// </summary>
        public int OpenSequence()
        {
            return m_comSeq.OpenSequence();
        }

        /// <summary>
        /// Closes the specified sequence.
        /// </summary>
        /// <param name="sequenceID">The id of the sequence to close.</param>
        public void CloseSequence(int sequenceID)
        {
            m_comSeq.CloseSequence(sequenceID);
        }

        /// <summary>
        /// Closes the last sequence created.
        /// </summary>
        public void CloseLastSequence()
        {
            m_comSeq.CloseLastSequence();
        }

        /// <summary>
        /// Add a step to the Communicator sequence.
        /// </summary>
        /// <param name="sequenceID">the id of the sequence.</param>
        /// <param name="actionToAdd">the SeqAction.</param>
        public void AddToSequence(int sequenceID, ISequenceAction actionToAdd)
        {
            m_comSeq.AddToSequence(sequenceID, actionToAdd.Command);
        }

        /// <summary>
        /// The raw text goes to the instrument as is, so it must already follow the command syntax.
        /// </summary>
        public void AddToSequence(int sequenceID, string actionToAdd)
        {
            m_comSeq.AddToSequence(sequenceID, actionToAdd);
        }

        /// <summary>
        /// Aborts the executing sequence .
        /// </summary>
        public void AbortExecution()
        {
            m_comSeq.AbortSequence();
        }

        internal const string PARAMETER = "PARAMETER";
        internal const string PERTURBATION = "PERTURBATION";
        internal const string CONTACT = "CONTACT";
        internal const string WAIT = "WAIT";
        internal const string DATAEXCHANGE = "EXCHG";
        internal const string ACTIVATION = "ACTIVATION";
        internal const string DEACTIVATION = "DEACTIVATION";
        internal const string USEREVENT = "USEREVENT";
        internal const string MEASURE = "MEASURE";
        internal const string SIGNAL = "SIGNAL";
    }
}
