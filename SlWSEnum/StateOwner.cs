/*
 * Sets the contract between the enumeration states and the client that runs them. States read
 * retry limits and start Enumerate, Pull, Release, abort and the end action through these members,
 * and swap CurrentState on each transition.
 */
namespace SlWSEnum
{
    public abstract class StateOwner
    {
        abstract internal State CurrentState { get; set; }
        abstract internal int MaxPullRetryAttempts { get; }
        abstract internal int PullRetryWaitMS { get; }
        abstract internal int MaxConnectTryAttempts { get; }
        abstract internal int ConnectRetryWaitMS { get; }

        abstract internal void DoEnumerate();
        abstract internal void DoPull();
        abstract internal void DoRelease();
        abstract internal void DoEndAction(EnumerationResult enumResult);
        abstract internal void DoAbort();
        abstract internal void CloseProxy();
        
        protected StateOwner() { }
    }
}
