/*
 * Drives a coupler's contactless sequencer: a sequence is opened, command texts are appended, and
 * it is executed and closed through a CComContactlessSequencer built on the coupler's
 * communicator. Before an ISequenceAction is appended, any action that is also an IRemoteCommand
 * is asked whether it fits this coupler and is dropped if not. Raw string commands skip that
 * check. Overloads without a sequence id use the wrapper's current SequenceId.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DALDETIA.Coupler;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia;
using DALDETIA.Protocol.Sequencer.Contactless.Action;

namespace DALDETIA.Protocol.Sequencer.Contactless
{
    /// <summary>
    /// Represents a sequencer (contactless) which can execute various commands sequentially
    /// </summary>
    public class CContactlessSequencer : IContactlessSequencer
    {
        /// <summary>
        /// Holds the sequence ids and does the command exchange; every member except
        /// AvailableCommands delegates to it.
        /// </summary>
        private readonly CComContactlessSequencer _comSeq;
        /// <summary>
        /// Copied from the coupler's SequencerInfo at construction, so later changes to that array
        /// do not show here.
        /// </summary>
        private readonly ReadOnlyCollection<ESeqAction> _availableCommands;
        private readonly ICoupler _coupler;
        
        /// <summary>
        /// The coupler must expose sequencer limits with a non-null AvailableCommands, and must
        /// also be an ICouplerInternal to supply its communicator. Failing either throws
        /// ArgumentException, and a null coupler throws ArgumentNullException.
        /// </summary>
        internal CContactlessSequencer(ICoupler coupler)
        {
            if (coupler == null)
            {
                throw new ArgumentNullException("coupler");
            }

            ISequencerLimits couplerSeq = coupler as ISequencerLimits;
            if (couplerSeq != null &&
                couplerSeq.SequencerInfo != null &&
                couplerSeq.SequencerInfo.AvailableCommands != null)
            {
                List<ESeqAction> lstTmp = new List<ESeqAction>(couplerSeq.SequencerInfo.AvailableCommands);
                _availableCommands = new ReadOnlyCollection<ESeqAction>(lstTmp);
            }
            else
            {
                throw new ArgumentException("coupler");
            }

            var localCoupler = coupler as DALDETIA.Coupler.ICouplerInternal;
            if (localCoupler != null)
            {
                _comSeq = new CComContactlessSequencer(localCoupler.Communicator, coupler.CouplerNumber);
            }
            else
            {
                throw new ArgumentException("coupler");
            }

            _coupler = coupler;
        }

        public ReadOnlyCollection<ESeqAction> AvailableCommands
        {
            get
            {
                return _availableCommands;
            }
        }

        public bool IsIdle
        {
            get
            {
                // Every read asks the sequencer through the communicator; no state is cached.
                return _comSeq.IsIdleSequencer();
            }
        }

        /// <summary>
        /// A rfu of -1 or 0 is passed through unchanged. Any other value is divided by 1000 with
        /// integer division, but never below 1, so 2500 gives 2 and 999 gives 1. With rfu 0 the
        /// opened sequence is left open.
        /// </summary>
        public void ExecuteSequence(IEnumerable<ISequenceAction> sequence, int rfu)
        {
            int tempRfu = rfu;

            if (rfu != -1 && rfu != 0)
            {
                //Not use if OpenSeqAll < 0 (OpenSeqAll = null or -1)
                //Not use if OpenSeqAll == 0 (Not used)

                //else OpenSeqAll  > 0
                //Use OpenSeqAll / 1000 for execute
                tempRfu = Math.Max(1, rfu / 1000);
            }

            // If IsCompatible, Command or the communicator throws while actions are being
            // appended, the close below is not reached and this sequence stays open.
            int seqAdd = _comSeq.OpenSequence();

            foreach (ISequenceAction action in sequence)
            {
                //Not used in the sequencer, only for global command
                var remoteCommand = action as IRemoteCommand;
                bool okToAdd = true;
                if (remoteCommand != null)
                {
                    // Calling IsCompatible also lets actions such as CClTriggerOut record this
                    // coupler, and their Command text depends on it.
                    var compat = remoteCommand.IsCompatible(_coupler);
                    okToAdd = compat.IsCompatible;
                }

                if (okToAdd)
                {
                    _comSeq.AddToSequence(seqAdd, action.Command);
                }
            }
            // Runs with the scaled value. The close that follows happens for every rfu except 0,
            // including -1.
            _comSeq.ExecuteSequence(seqAdd, tempRfu);
            if (rfu != 0)
            {
                _comSeq.CloseSequence(seqAdd);
            }
        }

        /// <summary>
        /// Passes rfu through unscaled, unlike the overload that builds the sequence.
        /// </summary>
        public void ExecuteSequence(int sequenceId, int rfu)
        {
            _comSeq.ExecuteSequence(sequenceId, rfu);
        }

        public void ExecuteSequence(int rfu)
        {
            _comSeq.ExecuteSequence(_comSeq.SequenceId, rfu);
        }

        public int OpenSequence()
        {
            return _comSeq.OpenSequence();
        }

        public void CloseSequence(int sequenceId)
        {
            _comSeq.CloseSequence(sequenceId);
        }

        public void CloseSequence()
        {
            _comSeq.CloseSequence();
        }

        public void CloseLastSequence()
        {
            _comSeq.CloseLastSequence();
        }

        /// <summary>
        /// An incompatible remote command is skipped without any error.
        /// </summary>
        public void AddToSequence(int sequenceId, ISequenceAction actionToAdd)
        {
            //Not used in the sequencer, only for global command
            var remoteCommand = actionToAdd as IRemoteCommand;
            bool okToAdd = true;
            if (remoteCommand != null)
            {
                var compat = remoteCommand.IsCompatible(_coupler);
                okToAdd = compat.IsCompatible;
            }

            if (okToAdd)
            {
                _comSeq.AddToSequence(sequenceId, actionToAdd.Command);
            }
        }

        public void AddToSequence(ISequenceAction actionToAdd)
        {
            AddToSequence(_comSeq.SequenceId, actionToAdd);
        }

        /// <summary>
        /// Sends the text as given, with no compatibility check.
        /// </summary>
        public void AddToSequence(int sequenceId, string actionToAdd)
        {
            _comSeq.AddToSequence(sequenceId, actionToAdd);
        }

        public void AddToSequence(string actionToAdd)
        {
            AddToSequence(_comSeq.SequenceId, actionToAdd);
        }
    }
}
