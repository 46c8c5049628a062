/*
 * Keeps a live list of file transfer states in step with a monitoring service.
 * SubscribeMonitorEvents opens a polling duplex channel to WSEnum/MonitorProvider.svc on the
 * page's own host and port, sends a Register message, then starts a receive loop on the thread
 * pool. Each received MonitorEvent is posted to the owner Dispatcher and merged into
 * TransferStateList by Key. The channel, the AutoResetEvent and the wait registration are shared
 * by the loop's steps.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ServiceModel;
using System.ServiceModel.PollingDuplex;
using System.ServiceModel.Channels;
using System.Windows.Browser;
using System.Threading;
using WSEnumMonitorClient.MonitorSvc;
using System.Windows.Threading;
using System.ServiceModel.Dispatcher;

namespace WSEnumMonitorClient
{
	public class MonitorObserver
	{

		private readonly Dispatcher owner = null;
		private readonly AutoResetEvent waitObject = new AutoResetEvent(false);
		private IDuplexSessionChannel channel = null; 
		private RegisteredWaitHandle receiveWait = null;
		private readonly TransferStateList _xferStateList = new TransferStateList();

		public TransferStateList TransferStateList { get { return _xferStateList; } }


		public MonitorObserver(Dispatcher owner)
		{
			if (null == owner)
				throw new ArgumentNullException("owner");

			this.owner = owner;
		}


		public void SubscribeMonitorEvents()
		{
			var factory = new PollingDuplexHttpBinding().BuildChannelFactory<IDuplexSessionChannel>();
			Open(factory);

			var endpoint = new UriBuilder(Uri.UriSchemeHttp, Application.Current.Host.Source.Host, Application.Current.Host.Source.Port, "WSEnum/MonitorProvider.svc").Uri;
			var address = new EndpointAddress(endpoint);

			channel = factory.CreateChannel(address);
			Open(channel);

			Message message = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "Silverlight/IMonitorProvider/Register");
			Send(channel, message);
			// With timeout -1 and executeOnlyOnce false, this callback runs on every signal of
			// waitObject, and each run starts one BeginReceive. Because the event auto-resets,
			// only one receive is pending at a time.
			receiveWait = ThreadPool.RegisterWaitForSingleObject(waitObject, (e, x) => { Receive(channel, this.CompleteReceive); }, null, -1, false);
			// Signals once to start the first receive. CompleteReceive signals again to start the
			// next one.
			waitObject.Set();
		}


		/// <summary>
		/// Returns once the open has finished, as the factory and channel are used right after.
		/// </summary>
		private static readonly Action<ICommunicationObject> Open = ico => ico.EndOpen(ico.BeginOpen(null, ico));
		
		/// <summary>
		/// Returns before the send ends. EndSend runs later in the completion callback.
		/// </summary>
		private static readonly Action<IDuplexSessionChannel, Message> Send = (idc, msg) => idc.BeginSend(msg, iar => idc.EndSend(iar), idc);
		
		/// <summary>
		/// The completion callback hands EndReceive's message, which may be null, to the given
		/// action.
		/// </summary>
		private static readonly Action<IDuplexSessionChannel, Action<Message>> Receive = (idc, act) => idc.BeginReceive(iar => act(idc.EndReceive(iar)), idc);


		void CompleteReceive(Message message)
		{
			// A null message means the service closed the session: no further receive is started.
			if (null == message)
			{
				receiveWait.Unregister(null);
				return;
			}
			var mEvent = message.GetBody<MonitorEvent>();
			Action<MonitorEvent> update = UpdateMonitorList;
			// Posts the merge to the owner's thread before signalling, so the list is changed only
			// there.
			owner.BeginInvoke(update, mEvent);
			waitObject.Set();
		}

		private void UpdateMonitorList(MonitorEvent mEvent)
		{
			// Reached through the BeginInvoke above; a call from any other thread fails here.
			if (!owner.CheckAccess()) throw new InvalidOperationException("The calling thread cannot access this method because a different thread owns it.");

			// Dictionary.Add throws if two list entries share a Key. The map is a snapshot, so
			// entries added below are not found in it.
			var xferDict = new Dictionary<string, TransferState>();

			foreach(var t in TransferStateList)
				xferDict.Add(t.Key, t);

			if (null != mEvent.Set)
			{
				// Example: list holds A and B, Set holds B and C, Removed holds A. B is updated in
				// place, C is appended and A is removed.
				foreach(TransferState t in mEvent.Set)
				{
					TransferState xfer = null;
					if(xferDict.TryGetValue(t.Key, out xfer))
					{
						xfer.Status = t.Status;
						xfer.Position = t.Position;
						xfer.Expires = t.Expires;
						xfer.LastActivity = t.LastActivity;
					}
					else 
					{
						TransferStateList.Add(t);
					}
				}
			}

			if (null != mEvent.Removed)
			{
				foreach (TransferState t in mEvent.Removed)
				{
					TransferState xfer = null;
					if(xferDict.TryGetValue(t.Key, out xfer))
					{
						TransferStateList.Remove(xfer);
					}
				}
			}
		}
	}
}
