namespace WSEnumMonitoring
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    /// <summary>
    /// Duplex contract for browser clients; the client calls Register once and then receives events
    /// on IMonitorConsumer.
    /// </summary>
    [ServiceContract(Namespace = "Silverlight", CallbackContract = typeof(IMonitorConsumer))]
    public interface IMonitorProvider
    {
        /// <summary>
        /// Registers the calling client for monitor events.
        /// </summary>
        /// <param name="message"></param>
        [OperationContract(IsOneWay = true)]
        void Register(Message message);
    }
}
