/*
 * Connects to the monitor service over a duplex channel and turns what the service sends back into
 * MonitorReceived events. The public constructor creates a Callback and wraps it in the
 * InstanceContext that the base client needs. It then points the callback back at the client, so
 * incoming MonitorEvent messages can raise the client's event. RegisterAsync starts the flow. A
 * failed Register and every incoming message, whether or not it could be read, reach subscribers
 * through the same event.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace WSEnumMonitorClient.MonitorSvc
{
	/// <summary>
	/// The WSEnum site's MonitorProvider.svc as its IMonitorProvider (namespace "Silverlight")
	/// defines it: Register is sent one way, and MonitorEvent messages come back on the callback.
	/// </summary>
	[ServiceContract(Namespace = "Silverlight", CallbackContract = typeof(IMonitorConsumer))]
	public interface IMonitorProvider
	{
		/// <summary>
		/// The operation is one way, so EndRegister can report only a failure to send, and no reply
		/// comes back.
		/// </summary>
		[OperationContract(AsyncPattern = true, IsOneWay = true, Action = "Silverlight/IMonitorProvider/Register")]
		IAsyncResult BeginRegister(Message message, AsyncCallback callback, object state);

		void EndRegister(IAsyncResult result);
	}

	public interface IMonitorConsumer
	{
		[OperationContract(IsOneWay = true, Action = "Silverlight/IMonitorProvider/MonitorEvent")]
		void MonitorEvent(Message message);
	}

	public class MonitorReceivedEventArgs : EventArgs
	{
		public MonitorReceivedEventArgs(MonitorEvent me, Exception error)
		{
			this.me = me;
			Error = error;
		}

		public MonitorEvent me { get; private set; }

		public Exception Error { get; private set; }
	}

	public class MonitorProviderClient : DuplexClientBase<IMonitorProvider>
	{
		/// <summary>
		/// Raised for each MonitorEvent the service sends, and with Error when Register or reading
		/// an event failed.
		/// </summary>
		public event EventHandler<MonitorReceivedEventArgs> MonitorReceived;

		public MonitorProviderClient(Binding binding, EndpointAddress remoteAddress)
			: this(new Callback(), binding, remoteAddress)
		{
		}

		/// <summary>
		/// The Callback must exist before the base constructor runs, because the InstanceContext is
		/// built from it. Owner is set only afterwards, because this is not usable until then.
		/// </summary>
		private MonitorProviderClient(Callback callback, Binding binding, EndpointAddress remoteAddress)
			: base(new InstanceContext(callback), binding, remoteAddress)
		{
			callback.Owner = this;
		}

		public void RegisterAsync()
		{
			// The body is empty, and only the action tells the service to register this session.
			Message message = Message.CreateMessage(Endpoint.Binding.MessageVersion, "Silverlight/IMonitorProvider/Register");
			Channel.BeginRegister(message, result =>
			{
				try
				{
					Channel.EndRegister(result);
				}
				catch (Exception ex)
				{
					// EndRegister runs on the completion callback, so a failure is raised as an
					// event with me null and the exception set, not thrown.
					OnMonitorReceived(new MonitorReceivedEventArgs(null, ex));
				}
			}, null);
		}

		private void OnMonitorReceived(MonitorReceivedEventArgs e)
		{
			// The delegate is copied first, so an unsubscribe between the null check and the call
			// cannot leave a null handler.
			EventHandler<MonitorReceivedEventArgs> handler = MonitorReceived;
			if (null != handler)
			{
				handler(this, e);
			}
		}

		class Callback : IMonitorConsumer
		{
			internal MonitorProviderClient Owner;

			public void MonitorEvent(Message message)
			{
				MonitorEvent me = null;
				Exception error = null;
				try
				{
					// A body that does not deserialize as MonitorEvent still raises the event,
					// with me null and Error set.
					me = message.GetBody<MonitorEvent>();
				}
				catch (Exception ex)
				{
					error = ex;
				}
				Owner.OnMonitorReceived(new MonitorReceivedEventArgs(me, error));
			}
		}
	}
}
