/*
 * Runs a WS-Enumeration session against a service proxy for items of type T, as set by a Settings
 * object. It owns the current State and forwards each asynchronous Enumerate, Pull and Release
 * completion to it, and the states call back into the Do methods to send the next request. The
 * enumeration context from the last response is kept for later Pulls and for Release. Each state
 * change raises PropertyChanged for Status on the calling thread.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.Threading;
using SlWSEnum.WsEnumSvc;

namespace SlWSEnum
{
    public class WSEnumClient<T> : StateOwner, INotifyPropertyChanged
    {
        private State _currentState;
        internal Settings<T> Settings { get; private set; }
        private DataSourceClient _proxy = null;
        /// <summary>
        /// Updated by Enumerate and by any Pull response that carries a context, and sent on every
        /// Pull and Release.
        /// </summary>
        private EnumerationContextType _currentContext;
        
        /// <summary>
        /// The state is set before any handler can subscribe, so this first Status change reaches
        /// no one; Validate throws ArgumentNullException if a required delegate is null.
        /// </summary>
        public WSEnumClient(Settings<T> settings)
        {
            CurrentState = new Initial() { Owner = this };
            Settings = settings;
            Settings.Validate();
        }

        /// <summary>
        /// Creates a new proxy through NewClient when there is none or the current one is closing,
        /// closed or faulted, and hooks the three completion handlers onto it.
        /// </summary>
        internal DataSourceClient Proxy
        {
            get
            {
                if (IsProxyNullClosedOrFaulted)
                {
                    _proxy = Settings.NewClient();
                    _proxy.EnumerateOpCompleted += new EventHandler<EnumerateOpCompletedEventArgs>(EnumerateOpCompleted);
                    _proxy.PullOpCompleted += new EventHandler<PullOpCompletedEventArgs>(PullOpCompleted);
                    _proxy.ReleaseOpCompleted += new EventHandler<ReleaseOpCompletedEventArgs>(ReleaseOpCompleted);
                }

                return _proxy;
            }
        }

        protected bool IsProxyNullClosedOrFaulted
        {
            get
            {
                return _proxy == null
                            || _proxy.State == CommunicationState.Closed
                            || _proxy.State == CommunicationState.Closing
                            || _proxy.State == CommunicationState.Faulted;
            }
        }

        /// <summary>
        /// A completed Enumerate stores the context and lets the state start pulling; an error goes
        /// to the state's OnError.
        /// </summary>
        private void EnumerateOpCompleted(Object sender, EnumerateOpCompletedEventArgs e)
        {
            CheckErrorDo(e.Error, () =>
            {
                _currentContext = e.Result.EnumerationContext;
                CurrentState.OnEnumDone();
            });
        }

        /// <summary>
        /// The error is checked first because reading e.Result of a failed call throws.
        /// </summary>
        private void CheckErrorDo(Exception ex, Action dlg)
        {
            if (ex != null)
            {
                CurrentState.OnError(ex);
            }
            else
            {
                dlg();
            }
        }

        /// <summary>
        /// A context missing from a response keeps the previous one. Items go to ItemsAction in the
        /// order received, before the state is told whether the sequence ended.
        /// </summary>
        private void PullOpCompleted(Object sender, PullOpCompletedEventArgs e)
        {
            CheckErrorDo(e.Error, () =>
            {
                if (e.Result.EnumerationContext != null)
                {
                    _currentContext = e.Result.EnumerationContext;
                }

                foreach (T item in e.Result.Items.Items)
                {
                    Settings.ItemsAction(item);
                }

                if (e.Result.EndOfSequence != null)
                {
                    CurrentState.OnEndOfSequence();
                }
                else
                {
                    CurrentState.OnPullDone();
                }
            });
        }

        private void ReleaseOpCompleted(Object sender, ReleaseOpCompletedEventArgs e)
        {
            CheckErrorDo(e.Error, () =>
            {
                CurrentState.OnReleaseDone();
            });
        }
        
        public void Start()
        {
            CurrentState.OnStart();
        }

        public EnumStatus Status
        {
            get
            {
                return CurrentState.Status;
            }
        }

        /// <summary>
        /// Null unless the current state is ErroredOut, so it is only useful while the end action
        /// for that state runs.
        /// </summary>
        public Exception LastError
        {
            get
            {
                Exception exception = null;
                var errorState = CurrentState as ErroredOut;
                if(errorState != null)
                {
                    exception = errorState.Exception;
                }
                return exception;
            }
        }

        public void Abort()
        {
            CurrentState.OnAbort();
        }

        private void CheckError(Exception exception)
        {
            if (exception is CommunicationObjectAbortedException)
            {
                return;
            }
            else if (exception != null)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Reads _proxy rather than Proxy inside the wait, since Proxy would build a new client
        /// while the old one is still Closing. It waits up to 5 times 2000 ms for Closed or
        /// Faulted, aborts the proxy if neither is reached, and then reports Aborted.
        /// </summary>
        internal override void DoAbort()
        {
            if (!IsProxyNullClosedOrFaulted)
            {
                try
                {
                    Proxy.CloseAsync();
                    for (int i = 0; i < 5; i++)
                    {
                        // A proxy still Closing has not finished: only Closed or Faulted ends the wait.
                        if (_proxy.State == CommunicationState.Closed || _proxy.State == CommunicationState.Faulted)
                        {
                            break;
                        }
                        else
                        {
                            Thread.Sleep(2000);
                        }
                    }

                    if (_proxy.State != CommunicationState.Closed && _proxy.State != CommunicationState.Faulted)
                    {
                        _proxy.Abort();
                    }
                }
                catch
                {
                    
                }
            }
            DoEndAction(EnumerationResult.Aborted);
        }

        internal override void DoEnumerate()
        {
            var request = new Enumerate();
            request.Filter = Settings.Filter();
            Proxy.EnumerateOpAsync(request);
        }

        /// <summary>
        /// Sends MaxCharacters only for a positive size, as a string; 0 or less leaves the response
        /// size to the service.
        /// </summary>
        internal override void DoPull()
        {
            var request = new Pull() { EnumerationContext = _currentContext };
            if (Settings.MaxPullResponseSize > 0)
            {
                request.MaxCharacters = Settings.MaxPullResponseSize.ToString();
            }
            Proxy.PullOpAsync(request);
        }

        /// <summary>
        /// Notifies the state after the end action returns; every state then moves to Done except
        /// Done, which ignores it.
        /// </summary>
        internal override void DoEndAction(EnumerationResult enumResult)
        {
            Settings.EndAction(enumResult);
            CurrentState.OnEndActionDone();
        }

        internal override void DoRelease()
        {
            Proxy.ReleaseOpAsync(new Release() { EnumerationContext = _currentContext });
        }

        /// <summary>
        /// Closes the proxy only if it is still usable; it is called when Done is entered.
        /// </summary>
        internal override void CloseProxy()
        {
            if (!IsProxyNullClosedOrFaulted)
            {
                Proxy.CloseAsync();
            }
        }

        internal override State CurrentState
        {
            get
            {
                return _currentState;
            }
            set
            {
                _currentState = value;
                OnPropertyChanged("Status");
            }
        }

        internal override int MaxPullRetryAttempts
        {
            get { return Settings.MaxPullRetryAttempts; }
        }

        internal override int PullRetryWaitMS
        {
            get { return Settings.PullRetryWaitMS; }
        }

        internal override int MaxConnectTryAttempts
        {
            get { return Settings.MaxConnectTryAttempts; }
        }

        internal override int ConnectRetryWaitMS
        {
            get { return Settings.ConnectRetryWaitMS; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string pName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(pName));
            }
        }
    }
}
