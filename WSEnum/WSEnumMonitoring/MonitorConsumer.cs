namespace WSEnumMonitoring
{
    using System;
    using System.ServiceModel.Channels;
    using System.ServiceModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Sends MonitorEvent messages to one client over its callback channel as SOAP 1.1 messages
    /// with a fixed action. Send failures are recorded in HasFaulted and raise Faulted.
    /// </summary>
    public class MonitorConsumer
    {
        #region Constructors

        /// <summary>
        /// Creates a consumer that sends monitor events to the given callback channel.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="soapAction"></param>
        public MonitorConsumer(IMonitorConsumer client, string soapAction)
        {
            this.client = client;
            this.SoapAction = soapAction;
        }
        #endregion Constructors

        readonly DataContractSerializer monitorEventSerializer = new DataContractSerializer(typeof(global::WSEnumMonitoring.MonitorEvent));

        readonly IMonitorConsumer client = null;

        event EventHandler<FaultedEventArgs> FaultedEvent;
        string soap;
        bool faulted;

        string SoapAction
        {
            get { return this.soap; }
            set { this.soap = value; }
        }

        public bool HasFaulted
        {
            get { return faulted; }
            private set { faulted = value; }
        }

        // The lock used to handle events.
        static readonly object eventlock = new object();

		/// <summary>
		/// Sends a monitor event to the client.
		/// </summary>
		/// <param name="monitorEvent"></param>
		public void Send(MonitorEvent monitorEvent)
        {
            // Serializing with the class's own DataContractSerializer keeps the payload in the
            // MonitorEvent data contract namespace.
            Message response = Message.CreateMessage(MessageVersion.Soap11, this.SoapAction, monitorEvent, this.monitorEventSerializer);
            try
            {
                // The send is asynchronous; a failure can come either here or later in EndSend.
                this.client.BeginMonitorEvent(response, new AsyncCallback(EndSend), null);
            }
            catch(Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.ToString());
                this.HasFaulted = true;
            }
            finally
            {
                // If the HasFaulted property is true, call the OnFaulted event.
                if (this.HasFaulted) OnFaulted(new FaultedEventArgs(this));
            }
        }

        /// <summary>
        /// Completes an asynchronous send.
        /// </summary>
        /// <param name="ar"></param>
        void EndSend(IAsyncResult ar)
        {
            try
            {                
                this.client.EndMonitorEvent(ar);
            }
            catch(Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.ToString());
                this.HasFaulted = true;
            }
            finally
            {
                // If the HasFaulted property is true, call the OnFaulted event.
                if (this.HasFaulted) OnFaulted(new FaultedEventArgs(this));
            }
        }
        #region Event
        /// <summary>
        /// Occurs when the transmission faults.
        /// </summary>
        public event EventHandler<FaultedEventArgs> Faulted
        {
            add { lock (eventlock) { this.FaultedEvent += value; } }
            remove { lock (eventlock) this.FaultedEvent -= value; }
        }


        /// <summary>
        /// Called when [faulted].
        /// </summary>
        /// <param name="e">The <see cref="FaultedEventArgs"/> instance containing the event data.</param>
        private void OnFaulted(FaultedEventArgs e)
        {
            // The handler is copied under the lock and invoked outside it, so a handler can
            // unsubscribe without deadlocking.
            EventHandler<FaultedEventArgs> temp = null;
            lock (eventlock) temp = FaultedEvent;
            if (temp != null)
                temp(this, e);
        }
        #endregion
    }

    public class FaultedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the FaultedEventArgs class with no fault information.
        /// </summary>
        public FaultedEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the FaultedEventArgs class with specific fault information.
        /// </summary>
        /// <param name="consumer">The MonitorConsumer where the error occurred.</param>
        public FaultedEventArgs(MonitorConsumer consumer)
        {
            this.MonitorConsumer = consumer;
        }

        /// <summary>
        /// Provides a value to use with events that do not have event data.
        /// </summary>
        public static readonly new FaultedEventArgs Empty = new FaultedEventArgs();

        MonitorConsumer monitorConsumer;

        public MonitorConsumer MonitorConsumer
        {
            get { return this.monitorConsumer; }
            set { this.monitorConsumer = value; }
        }
    }
}
