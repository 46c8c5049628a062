/*
 * Drives a download as a state machine: Initial, then Enumerating, then a Pulling loop, then a
 * Release and the end action, ending in Done. Retrying, ErroredOut and Aborting handle failures
 * and cancel requests. The client forwards each asynchronous completion to the current state,
 * which either starts the next operation through its Owner or calls Transition. Retry counters
 * live on state instances, so entering a fresh instance starts them at zero.
 */
using System;
using System.Threading;

namespace SlWSEnum
{
    /// <summary>
    /// Events a state does not override are ignored, except Abort, which moves to Aborting, and
    /// end-action done, which moves to Done.
    /// </summary>
    abstract class State
    {
        internal StateOwner Owner;
        internal abstract EnumStatus Status { get; }
        internal virtual void Enter() { }
        internal virtual void Exit() { }

        /// <summary>
        /// CurrentState is set before Enter, so operations and callbacks started by Enter reach the
        /// new state. Enter may itself transition again, as ErroredOut does, so after this returns
        /// CurrentState may no longer be newState.
        /// </summary>
        protected void Transition(State newState)
        {
            Owner.CurrentState.Exit();
            newState.Owner = Owner;
            Owner.CurrentState = newState;
            newState.Enter();
        }

        internal virtual void OnStart() { }
        internal virtual void OnEnumDone() { }
        internal virtual void OnPullDone() { }
        internal virtual void OnEndOfSequence() { }
        internal virtual void OnReleaseDone() { }
        internal virtual void OnError(Exception ex) { }
        internal virtual void OnAbort()
        {
            Transition(new Aborting());
        }
        internal virtual void OnEndActionDone()
        {
            Transition(new Done());
        }
    }

    class Initial : State
    {
        internal override void OnStart()
        {
            Transition(new Enumerating());
        }

        internal override EnumStatus Status
        {
            get { return EnumStatus.Ready; }
        }

        /// <summary>
        /// An Abort before Start is ignored.
        /// </summary>
        internal override void OnAbort() { }
    }

    class Enumerating : State
    {
        internal override void Enter()
        {
            Owner.DoEnumerate();
        }

        internal override EnumStatus Status
        {
            get { return EnumStatus.Connecting; }
        }

        internal override void OnEnumDone()
        {
            Transition(new Pulling());
        }

        private int _connectRetryCount = 0;
        /// <summary>
        /// With 3 allowed retries, errors 1 to 3 each wait ConnectRetryWaitMS and enumerate again;
        /// error 4 moves to ErroredOut, after 4 attempts in all.
        /// </summary>
        internal override void OnError(Exception ex)
        {
            _connectRetryCount++;
            if (_connectRetryCount <= Owner.MaxConnectTryAttempts)
            {
                Thread.Sleep(Owner.ConnectRetryWaitMS);
                Owner.DoEnumerate();
            }
            else
            {
                Transition(new ErroredOut() { Exception = ex });
            }
        }
    }

    class Pulling : State
    {
        private int _immediateRetryCount;

        internal override void Enter()
        {
            Owner.DoPull();
        }

        internal override void OnPullDone()
        {
            Owner.DoPull();
        }

        internal override void OnEndOfSequence()
        {
            Owner.DoRelease();
        }

        internal override void OnReleaseDone()
        {
            Owner.DoEndAction(EnumerationResult.Completed);
        }

        internal override EnumStatus Status
        {
            get { return EnumStatus.Downloading; }
        }

        /// <summary>
        /// The first 3 failures pull again at once; the 4th moves to Retrying with that exception.
        /// </summary>
        internal override void OnError(Exception ex)
        {
            _immediateRetryCount++;

            if (_immediateRetryCount <= 3)
            {
                Owner.DoPull();
            }
            else
            {
                Transition(new Retrying() { Exception = ex });
            }
        }
    }

    /// <summary>
    /// Pulls again with the last context after PullRetryWaitMS, up to MaxPullRetryAttempts times;
    /// a pull that succeeds goes back to Pulling, and the last failure ends in ErroredOut.
    /// </summary>
    class Retrying : Pulling
    {
        internal Exception Exception;
        private int _retryCount;

        /// <summary>
        /// Counts the failure that caused the switch as the first waited retry.
        /// </summary>
        internal override void Enter()
        {
            OnError(Exception);
        }

        internal override EnumStatus Status
        {
            get { return EnumStatus.Retrying; }
        }

        /// <summary>
        /// A successful pull returns to a fresh Pulling, which resets the immediate-retry count and
        /// sends the next Pull from its Enter.
        /// </summary>
        internal override void OnPullDone()
        {
            Transition(new Pulling());
        }

        /// <summary>
        /// With MaxPullRetryAttempts 100, the entering failure and the next 99 each wait and pull
        /// again, 100 pulls in all, and the failure of the 100th moves to ErroredOut; with 0 it
        /// moves there at once.
        /// </summary>
        internal override void OnError(Exception ex)
        {
            Exception = ex;
            _retryCount++;
            if (_retryCount <= Owner.MaxPullRetryAttempts)
            {
                Thread.Sleep(Owner.PullRetryWaitMS);
                Owner.DoPull();
            }
            else
            {
                Transition(new ErroredOut() { Exception = ex });
            }
        }
    }

    /// <summary>
    /// Reports ErroredOut while still the current state, so EndAction can read LastError.
    /// </summary>
    class ErroredOut : State
    {
        internal Exception Exception;

        /// <summary>
        /// Runs the end action, and the inherited end-action handler then moves to Done.
        /// </summary>
        internal override void Enter()
        {
            Owner.DoEndAction(EnumerationResult.ErroredOut);
        }

        internal override EnumStatus Status
        {
            get { return EnumStatus.Error; }
        }

        internal override void OnAbort() { }
    }

    /// <summary>
    /// The work is over: the proxy is closed and nothing more is called.
    /// </summary>
    class Done : State
    {
        internal override void Enter()
        {
            Owner.CloseProxy();
        }

        internal override EnumStatus Status
        {
            get { return EnumStatus.Completed; }
        }

        internal override void OnAbort() { }

        internal override void OnEndActionDone() { }
    }

    /// <summary>
    /// Has no Enter, so it waits for the operation already in flight: a completed Enumerate, Pull
    /// or end of sequence releases the context, and a completed Release or any error closes the
    /// proxy and ends with Aborted.
    /// </summary>
    class Aborting : State
    {
        internal override void OnAbort() { }

        internal override void OnEnumDone()
        {
          Owner.DoRelease();
        }

        internal override void OnPullDone()
        {
          Owner.DoRelease();
        }

        internal override void OnReleaseDone()
        {
            Owner.DoAbort();
        }

        internal override void OnEndOfSequence()
        {
            Owner.DoRelease();
        }

        internal override void OnError(Exception ex)
        {
            Owner.DoAbort();
        }

        internal override EnumStatus Status
        {
            get { return EnumStatus.Aborting; }
        }
    }      
}
