namespace WSEnumMonitoring
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    [ServiceContract]
    public interface IMonitorConsumer
    {
        /// <summary>
        /// Starts sending a monitor event message to the client.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="callback"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        [OperationContract(AsyncPattern = true, IsOneWay = true)]
        IAsyncResult BeginMonitorEvent(Message message, AsyncCallback callback, object state);
        /// <summary>
        /// Completes sending a monitor event message.
        /// </summary>
        /// <param name="result"></param>
        void EndMonitorEvent(IAsyncResult result);
    }
}
