// Stand-in for the polling duplex binding element of the Silverlight SDK's server library, which
// no package registry serves. Own design: each request carries the client's session in a SessionId
// header; a request with the Poll action is answered with the next message the service sent on that
// session, or an empty reply after PollTimeout; any other request is handed to the service as
// received on that session. A session without requests for InactivityTimeout fails every later
// send and ends.
namespace System.ServiceModel.Channels
{
	using System.Collections.Generic;
	using System.Runtime.Remoting.Messaging;
	using System.Threading;
	using System.Threading.Tasks;

	public class PollingDuplexBindingElement : BindingElement
	{
		public const string Namespace = "urn:pollingduplex";
		public const string SessionIdHeader = "SessionId";
		public const string PollAction = Namespace + "/Poll";

		public TimeSpan PollTimeout { get; set; }
		public TimeSpan InactivityTimeout { get; set; }

		public override BindingElement Clone()
		{
			return new PollingDuplexBindingElement { PollTimeout = PollTimeout, InactivityTimeout = InactivityTimeout };
		}

		public override T GetProperty<T>(BindingContext context)
		{
			return context.GetInnerProperty<T>();
		}

		public override bool CanBuildChannelListener<TChannel>(BindingContext context)
		{
			return typeof(TChannel) == typeof(IDuplexSessionChannel) && context.CanBuildInnerChannelListener<IReplyChannel>();
		}

		public override IChannelListener<TChannel> BuildChannelListener<TChannel>(BindingContext context)
		{
			return (IChannelListener<TChannel>)(object)new PollingDuplexChannelListener(this, context);
		}

		internal static int Milliseconds(TimeSpan timeout)
		{
			return timeout >= TimeSpan.FromDays(1) ? Timeout.Infinite : Math.Max(0, (int)timeout.TotalMilliseconds);
		}

		/// <summary>
		/// Runs a wait on a thread of its own. Mono's thread pool runs about one thread per core and
		/// adds more only slowly, so a wait on a pool thread holds back the work queued behind it,
		/// such as the service's sends.
		/// </summary>
		internal static IAsyncResult BeginWait<T>(Func<T> wait, AsyncCallback callback, object state)
		{
			Task<T> task = new Task<T>(s => wait(), state, TaskCreationOptions.LongRunning);
			if (callback != null)
			{
				task.ContinueWith(t => callback(t), TaskContinuationOptions.ExecuteSynchronously);
			}
			task.Start();
			return task;
		}

		internal static T EndWait<T>(IAsyncResult result)
		{
			return ((Task<T>)result).GetAwaiter().GetResult();
		}

		internal static Delegate Call(IAsyncResult result)
		{
			return (Delegate)((AsyncResult)result).AsyncDelegate;
		}
	}

	/// <summary>
	/// Takes the HTTP transport's requests, sorts them into sessions and hands each new session to
	/// the service as a channel.
	/// </summary>
	class PollingDuplexChannelListener : ChannelListenerBase<IDuplexSessionChannel>
	{
		readonly PollingDuplexBindingElement settings;
		readonly IChannelListener<IReplyChannel> inner;
		readonly Dictionary<string, PollingDuplexSessionChannel> sessions = new Dictionary<string, PollingDuplexSessionChannel>();
		readonly Queue<PollingDuplexSessionChannel> newSessions = new Queue<PollingDuplexSessionChannel>();

		public PollingDuplexChannelListener(PollingDuplexBindingElement settings, BindingContext context)
			: base(context.Binding)
		{
			this.settings = settings;
			inner = context.BuildInnerChannelListener<IReplyChannel>();
		}

		public override Uri Uri
		{
			get { return inner.Uri; }
		}

		public override T GetProperty<T>()
		{
			return base.GetProperty<T>() ?? inner.GetProperty<T>();
		}

		protected override void OnOpen(TimeSpan timeout)
		{
			inner.Open(timeout);
			new Thread(Pump) { IsBackground = true }.Start();
		}

		void Pump()
		{
			IReplyChannel channel = null;
			while (State == CommunicationState.Opened || State == CommunicationState.Opening)
			{
				try
				{
					if (channel == null || channel.State != CommunicationState.Opened)
					{
						channel = inner.AcceptChannel(TimeSpan.FromMinutes(1));
						if (channel == null)
						{
							continue;
						}
						channel.Open();
					}
					RequestContext context;
					if (channel.TryReceiveRequest(TimeSpan.FromMinutes(1), out context) && context != null)
					{
						// A poll waits up to PollTimeout: each request gets a thread of its own.
						new Thread(Handle) { IsBackground = true }.Start(context);
					}
				}
				catch (Exception)
				{
					channel = null;
				}
			}
		}

		void Handle(object state)
		{
			RequestContext context = (RequestContext)state;
			try
			{
				Message request = context.RequestMessage;
				int header = request.Headers.FindHeader(PollingDuplexBindingElement.SessionIdHeader, PollingDuplexBindingElement.Namespace);
				string id = header < 0 ? null : request.Headers.GetHeader<string>(header);
				bool poll = request.Headers.Action == PollingDuplexBindingElement.PollAction;
				PollingDuplexSessionChannel session = null;
				lock (sessions)
				{
					if (id != null && !sessions.TryGetValue(id, out session) && !poll)
					{
						session = new PollingDuplexSessionChannel(this, settings, id);
						sessions[id] = session;
						newSessions.Enqueue(session);
						Monitor.PulseAll(sessions);
					}
				}
				Message reply = null;
				if (poll && session != null)
				{
					reply = session.Poll(settings.PollTimeout);
				}
				else if (session != null)
				{
					session.Deliver(request.CreateBufferedCopy(int.MaxValue).CreateMessage());
				}
				if (reply != null)
				{
					context.Reply(reply);
				}
				// The HTTP handler waits until the context is closed; Close alone answers an empty 200.
				context.Close();
			}
			catch (Exception)
			{
				context.Abort();
			}
		}

		internal void Remove(PollingDuplexSessionChannel session)
		{
			lock (sessions)
			{
				PollingDuplexSessionChannel known;
				if (sessions.TryGetValue(session.Id, out known) && known == session)
				{
					sessions.Remove(session.Id);
				}
			}
		}

		protected override IDuplexSessionChannel OnAcceptChannel(TimeSpan timeout)
		{
			lock (sessions)
			{
				if (newSessions.Count == 0 && State == CommunicationState.Opened)
				{
					Monitor.Wait(sessions, PollingDuplexBindingElement.Milliseconds(timeout));
				}
				return newSessions.Count > 0 ? newSessions.Dequeue() : null;
			}
		}

		protected override IAsyncResult OnBeginAcceptChannel(TimeSpan timeout, AsyncCallback callback, object state)
		{
			return PollingDuplexBindingElement.BeginWait(() => OnAcceptChannel(timeout), callback, state);
		}

		protected override IDuplexSessionChannel OnEndAcceptChannel(IAsyncResult result)
		{
			return PollingDuplexBindingElement.EndWait<IDuplexSessionChannel>(result);
		}

		protected override bool OnWaitForChannel(TimeSpan timeout)
		{
			throw new NotSupportedException();
		}

		protected override IAsyncResult OnBeginWaitForChannel(TimeSpan timeout, AsyncCallback callback, object state)
		{
			throw new NotSupportedException();
		}

		protected override bool OnEndWaitForChannel(IAsyncResult result)
		{
			throw new NotSupportedException();
		}

		protected override void OnClose(TimeSpan timeout)
		{
			OnAbort();
		}

		protected override void OnAbort()
		{
			inner.Abort();
			lock (sessions)
			{
				Monitor.PulseAll(sessions);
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
