using System;
using System.Threading;

namespace SlWSEnum
{
    abstract class State
    {
        internal StateOwner Owner;
        internal abstract EnumStatus Status { get; }
        internal virtual void Enter() { }
        internal virtual void Exit() { }

        /// <summary>
        /// Exit runs on the old state and Enter on the new one only after the owner points to it,
        /// so Enter can act through the owner.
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
        /// <summary>
        /// By default any abort moves to Aborting.
        /// </summary>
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
        /// Aborting before start does nothing.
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
        /// Up to MaxConnectTryAttempts retries after the first failure, each after
        /// ConnectRetryWaitMS; with 3 that is four tries in all.
        /// </summary>
        internal override void OnError(Exception ex)
        {
            _connectRetryCount++;
            if (_connectRetryCount <= Owner.MaxConnectTryAttempts)
            {
                // Sleeps on the thread that delivered the failed callback.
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
        /// Up to three immediate pulls reuse the same context; the fourth failure moves to
        /// Retrying.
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
                Transition(new Retrying());
            }
        }
    }

    /// <summary>
    /// Lets any outstanding call finish, releases the context, then closes; an error skips the
    /// release.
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
            // An error while aborting goes straight to closing, since the context may not be
            // releasable.
            Owner.DoAbort();
        }

        internal override EnumStatus Status
        {
            get { return EnumStatus.Aborting; }
        }
    }      
}
