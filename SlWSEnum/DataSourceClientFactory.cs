using System.ServiceModel;
using System.ServiceModel.Channels;

namespace SlWSEnum
{
    /// <summary>
    /// Makes the proxies of one service endpoint; the caller of FileDownloadCtrl hands one in, and
    /// WSEnumClient asks it for a new proxy whenever the last one closed or faulted.
    /// </summary>
    public class DataSourceClientFactory
    {
        public Binding Binding { get; set; }
        public EndpointAddress Address { get; set; }

        public DataSourceClientFactory(Binding binding, EndpointAddress address)
        {
            Binding = binding;
            Address = address;
        }

        public WsEnumSvc.DataSourceClient NewClient()
        {
            return new WsEnumSvc.DataSourceClient(Binding, Address);
        }
    }
}
