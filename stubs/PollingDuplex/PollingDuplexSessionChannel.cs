// Part of the stand-in for the Silverlight SDK's polling duplex server library (see
// PollingDuplexBindingElement.cs): one client session, as the service's duplex channel.
namespace System.ServiceModel.Channels
{
	using System.Collections.Generic;
	using System.Threading;

	/// <summary>
	/// What the client sends waits in received until the service takes it; what the service sends
	/// waits in toSend until the client's next poll.
	/// </summary>
	class PollingDuplexSessionChannel : ChannelBase, IDuplexSessionChannel, IDuplexSession
	{
		readonly PollingDuplexChannelListener listener;
		readonly PollingDuplexBindingElement settings;
		readonly Queue<Message> received = new Queue<Message>();
		readonly Queue<Message> toSend = new Queue<Message>();
		DateTime lastRequest = DateTime.UtcNow;

		public PollingDuplexSessionChannel(PollingDuplexChannelListener listener, PollingDuplexBindingElement settings, string id)
			: base(listener)
		{
			this.listener = listener;
			this.settings = settings;
			Id = id;
		}

		public string Id { get; private set; }

		public IDuplexSession Session
		{
			get { return this; }
		}

		public EndpointAddress LocalAddress
		{
			get { return new EndpointAddress(listener.Uri); }
		}

		public EndpointAddress RemoteAddress
		{
			get { return new EndpointAddress(EndpointAddress.AnonymousUri); }
		}

		public Uri Via
		{
			get { return listener.Uri; }
		}

		bool Inactive
		{
			get { return DateTime.UtcNow - lastRequest > settings.InactivityTimeout; }
		}

		internal void Deliver(Message message)
		{
			lock (received)
			{
				lastRequest = DateTime.UtcNow;
				received.Enqueue(message);
				Monitor.PulseAll(received);
			}
		}

		internal Message Poll(TimeSpan timeout)
		{
			lastRequest = DateTime.UtcNow;
			lock (toSend)
			{
				// A new session waits too: the service may not have opened it yet.
				if (toSend.Count == 0 && State < CommunicationState.Closing)
				{
					Monitor.Wait(toSend, PollingDuplexBindingElement.Milliseconds(timeout));
				}
				return toSend.Count > 0 ? toSend.Dequeue() : null;
			}
		}

		public void Send(Message message, TimeSpan timeout)
		{
			ThrowIfDisposedOrNotOpen();
			if (Inactive)
			{
				throw new CommunicationException("The polling duplex session '" + Id + "' has been inactive past its InactivityTimeout");
			}
			lock (toSend)
			{
				toSend.Enqueue(message.CreateBufferedCopy(int.MaxValue).CreateMessage());
				Monitor.PulseAll(toSend);
			}
		}

		/// <summary>
		/// False once the session is closed, has been inactive past InactivityTimeout or the timeout
		/// passed; the service then closes the channel.
		/// </summary>
		public bool TryReceive(TimeSpan timeout, out Message message)
		{
			DateTime end = timeout >= TimeSpan.FromDays(1) ? DateTime.MaxValue : DateTime.UtcNow.Add(timeout);
			lock (received)
			{
				while (received.Count == 0 && State == CommunicationState.Opened && !Inactive && DateTime.UtcNow < end)
				{
					Monitor.Wait(received, 1000);
				}
				message = received.Count > 0 ? received.Dequeue() : null;
				return message != null;
			}
		}

		public bool WaitForMessage(TimeSpan timeout)
		{
			lock (received)
			{
				if (received.Count == 0)
				{
					Monitor.Wait(received, PollingDuplexBindingElement.Milliseconds(timeout));
				}
				return received.Count > 0;
			}
		}

		public void Send(Message message)
		{
			Send(message, DefaultSendTimeout);
		}

		public IAsyncResult BeginSend(Message message, AsyncCallback callback, object state)
		{
			return BeginSend(message, DefaultSendTimeout, callback, state);
		}

		public IAsyncResult BeginSend(Message message, TimeSpan timeout, AsyncCallback callback, object state)
		{
			return new Action<Message, TimeSpan>(Send).BeginInvoke(message, timeout, callback, state);
		}

		public void EndSend(IAsyncResult result)
		{
			((Action<Message, TimeSpan>)PollingDuplexBindingElement.Call(result)).EndInvoke(result);
		}

		public Message Receive()
		{
			return Receive(DefaultReceiveTimeout);
		}

		public Message Receive(TimeSpan timeout)
		{
			Message message;
			if (!TryReceive(timeout, out message))
			{
				throw new TimeoutException();
			}
			return message;
		}

		public IAsyncResult BeginReceive(AsyncCallback callback, object state)
		{
			return BeginReceive(DefaultReceiveTimeout, callback, state);
		}

		public IAsyncResult BeginReceive(TimeSpan timeout, AsyncCallback callback, object state)
		{
			return PollingDuplexBindingElement.BeginWait(() => Receive(timeout), callback, state);
		}

		public Message EndReceive(IAsyncResult result)
		{
			return PollingDuplexBindingElement.EndWait<Message>(result);
		}

		public IAsyncResult BeginTryReceive(TimeSpan timeout, AsyncCallback callback, object state)
		{
			return PollingDuplexBindingElement.BeginWait(() =>
			{
				Message message;
				TryReceive(timeout, out message);
				return message;
			}, callback, state);
		}

		public bool EndTryReceive(IAsyncResult result, out Message message)
		{
			message = PollingDuplexBindingElement.EndWait<Message>(result);
			return message != null;
		}

		public IAsyncResult BeginWaitForMessage(TimeSpan timeout, AsyncCallback callback, object state)
		{
			return PollingDuplexBindingElement.BeginWait(() => WaitForMessage(timeout), callback, state);
		}

		public bool EndWaitForMessage(IAsyncResult result)
		{
			return PollingDuplexBindingElement.EndWait<bool>(result);
		}

		/// <summary>
		/// CloseOutputSession does nothing in this stub, nor does its overload below, so the client
		/// is given no sign that output has ended. Under WCF's IDuplexSession contract, this call
		/// shuts down the session's output side, after which no more messages go to the other
		/// party.
		/// </summary>
		public void CloseOutputSession()
		{
		}

		public void CloseOutputSession(TimeSpan timeout)
		{
		}

		public IAsyncResult BeginCloseOutputSession(AsyncCallback callback, object state)
		{
			return BeginCloseOutputSession(DefaultCloseTimeout, callback, state);
		}

		public IAsyncResult BeginCloseOutputSession(TimeSpan timeout, AsyncCallback callback, object state)
		{
			return new Action<TimeSpan>(CloseOutputSession).BeginInvoke(timeout, callback, state);
		}

		public void EndCloseOutputSession(IAsyncResult result)
		{
			((Action<TimeSpan>)PollingDuplexBindingElement.Call(result)).EndInvoke(result);
		}

		protected override void OnOpen(TimeSpan timeout)
		{
		}

		protected override void OnClose(TimeSpan timeout)
		{
			OnAbort();
		}

		protected override void OnAbort()
		{
			listener.Remove(this);
			lock (received)
			{
				Monitor.PulseAll(received);
			}
			lock (toSend)
			{
				Monitor.PulseAll(toSend);
			}
		}

		protected override IAsyncResult OnBeginOpen(TimeSpan timeout, AsyncCallback callback, object state)
		{
			return new Action<TimeSpan>(OnOpen).BeginInvoke(timeout, callback, state);
		}

		protected override void OnEndOpen(IAsyncResult result)
		{
			((Action<TimeSpan>)PollingDuplexBindingElement.Call(result)).EndInvoke(result);
		}

		protected override IAsyncResult OnBeginClose(TimeSpan timeout, AsyncCallback callback, object state)
		{
			return new Action<TimeSpan>(OnClose).BeginInvoke(timeout, callback, state);
		}

		protected override void OnEndClose(IAsyncResult result)
		{
			((Action<TimeSpan>)PollingDuplexBindingElement.Call(result)).EndInvoke(result);
		}
	}
}
