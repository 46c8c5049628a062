namespace WSEnum
{
	using System.Collections.Generic;
	using System.ServiceModel;
	using System.ServiceModel.Channels;
	using WSEnumMonitoring;

	/// <summary>
	/// One instance serves one registered callback client; it gets a snapshot first and then every
	/// broker update.
	/// </summary>
	public class MonitorProvider : IMonitorProvider
	{
		MonitorConsumer _client;

		public void Register(Message message)
		{
			_client = new MonitorConsumer(OperationContext.Current.GetCallbackChannel<IMonitorConsumer>(), "Silverlight/IMonitorProvider/MonitorEvent");
			_client.Faulted += OnClientFaulted;
			// The snapshot is sent before subscribing to updates, so updates always come after the
			// initial state.
			InitialReply();
			MonitorBroker.Current.Updated += Current_Updated;
			// A client that faulted before the subscription above is unsubscribed here.
			if (_client == null)
			{
				MonitorBroker.Current.Updated -= Current_Updated;
			}
		}

		private void InitialReply()
		{
			List<TransferState> undetailedState = FileTransferManager.Current.CurrentStatus();
			MonitorEvent me = new MonitorEvent() { Set = undetailedState.ToArray() };
			_client.Send(me);
		}

		private void Current_Updated(object sender, MonitorEventArgs e)
		{
			// Read once, as a fault on another thread can drop the client at any time.
			MonitorConsumer client = _client;
			if (client != null)
			{
				client.Send(e.MonitorEvent);
			}
		}

		/// <summary>
		/// Unsubscribes from the broker and drops the client once its channel fails; the null check
		/// makes repeat fault reports harmless.
		/// </summary>
		private void OnClientFaulted(object sender, FaultedEventArgs e)
		{
			if (_client != null)
			{
				MonitorBroker.Current.Updated -= Current_Updated;
				_client = null;
			}
		}
	}
}
