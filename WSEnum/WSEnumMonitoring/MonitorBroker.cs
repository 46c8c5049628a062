/*
 * Batches transfer changes from FileTransferManager and republishes them once a second.
 * RecordEvent, subscribed in Start, folds incoming Set and Removed snapshots into two dictionaries
 * keyed by transfer. A one-second timer runs Broadcast off the timer thread; Broadcast sends one
 * combined MonitorEvent to each Updated subscriber and then empties both dictionaries. The
 * dictionaries, and the subscriber list behind Updated, are read and changed under _sync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Runtime.Remoting;
using System.Threading;
using System.Diagnostics;

namespace WSEnumMonitoring
{
	public class MonitorBroker
	{
		public const int TIMER_INTERVAL = 1000; //milliseconds

		private static MonitorBroker _current = null;
		private System.Timers.Timer _timer = null;

		/// <summary>
		/// Backing delegate for the Updated accessors; Broadcast reads it under the same lock.
		/// </summary>
		public event MonitorEventHandler _updated;

		/// <summary>
		/// Pending changes since the last broadcast, keyed by transfer key.
		/// </summary>
		private Dictionary<string, TransferState> _updatedTransfers = new Dictionary<string, TransferState>();
		private Dictionary<string, TransferState> _removedTransfers = new Dictionary<string, TransferState>();

		private object _sync = new object();
		public static MonitorBroker Current
		{
			get
			{
				if (_current == null)
				{
					lock (typeof(MonitorBroker))
					{
						if (_current == null)
						{
							_current = new MonitorBroker();
						}
					}
				}
				return _current;
			}
		}

		internal void Start()
		{
			Stop();
			_timer = new System.Timers.Timer(TIMER_INTERVAL);
			_timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);
			_timer.Start();
			// The Stop at the top also removes an earlier subscription, so a repeated Start keeps
			// a single RecordEvent handler.
			WSEnum.FileTransferManager.Current.Updated += new MonitorEventHandler(RecordEvent);
		}

		public event MonitorEventHandler Updated
		{
			add
			{
				lock(_sync)
					_updated += value;
			}
			remove
			{
				lock (_sync)
					_updated -= value;
			}
		}

		internal void Stop()
		{
			if (_timer != null)
				_timer.Stop();
			_timer = null;
			// A fresh delegate still removes the earlier one, because delegate equality compares
			// target and method.
			WSEnum.FileTransferManager.Current.Updated -= new MonitorEventHandler(RecordEvent);
		}

		private void _timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			ThreadStart asyncBroadcast = () =>
			{
				Broadcast();
			};
			asyncBroadcast.BeginInvoke(null, null);
		}

		private void Broadcast()
		{
			lock (_sync)
			{
				// Nothing is sent on a tick with no changes.
				if ((_updatedTransfers.Count > 0) || (_removedTransfers.Count > 0))
				{
					MonitorEvent me = new MonitorEvent();
					me.Set = _updatedTransfers.Values.ToArray();
					me.Removed = _removedTransfers.Values.ToArray();
					MonitorEventArgs meArgs = new MonitorEventArgs();
					meArgs.MonitorEvent = me;

					if (_updated != null)
					{
						Delegate[] dels = _updated.GetInvocationList();
						foreach (Delegate del in dels)
						{
							MonitorEventHandler updatedHandler = del as MonitorEventHandler;
							if (updatedHandler != null)
							{
								try
								{
									updatedHandler.BeginInvoke(this, meArgs, null, null);
								}
								catch (Exception ex)
								{
									Debug.WriteLine(ex.Message);
								}
							}
						}
					}
				}
				// Cleared even when there are no subscribers, so changes seen while nobody listens
				// are dropped, not queued.
				_updatedTransfers.Clear();
				_removedTransfers.Clear();
			}
		}

		public void RecordEvent(object sender, MonitorEventArgs e)
		{
			lock (_sync)
			{
				if (e.MonitorEvent.Set != null)
				{
					foreach (TransferState ts in e.MonitorEvent.Set)
					{
						// Keyed by transfer, so several changes within one second collapse to the
						// latest state; a transfer removed within the same second stays removed.
						if (!_removedTransfers.ContainsKey(ts.Key))
							_updatedTransfers[ts.Key] = ts;
					}
				}
				if (e.MonitorEvent.Removed != null)
				{
					foreach (TransferState ts in e.MonitorEvent.Removed)
					{
						// Removal also drops a pending update. For example, Set A then Removed A
						// within one tick sends only Removed A.
						_removedTransfers[ts.Key] = ts;
						_updatedTransfers.Remove(ts.Key);
					}
				}
			}
		}
	}
}
