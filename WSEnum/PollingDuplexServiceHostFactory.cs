using System;
using System.Web;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Activation;
using System.Text;

namespace WSEnum
{
	/// <summary>
	/// Hosting the monitor service needs this factory so the polling duplex endpoint is added in
	/// code rather than through configuration.
	/// </summary>
	public class PollingDuplexServiceHostFactory : ServiceHostFactory
	{
		// Override the CreateServiceHost method.
		public override ServiceHostBase CreateServiceHost(string constructorString, Uri[] baseAddresses)
		{
			// Mono's .svc handler can hand this factory the site's other services too.
			if (constructorString != typeof(MonitorProvider).FullName)
			{
				return CreateServiceHost(GetType().Assembly.GetType(constructorString, true), baseAddresses);
			}
			// Create the custom ServiceHost.
			return new PollingDuplexSimplexServiceHost(baseAddresses);
		}
	}

	internal class PollingDuplexSimplexServiceHost : ServiceHost
	{
		public PollingDuplexSimplexServiceHost(params Uri[] addresses)
		{
			// Call Initialize description to create the appropriate service description 
			// for this scenario.
			InitializeDescription(typeof(MonitorProvider), new UriSchemeKeyedCollection(addresses));
		}

		protected override void InitializeRuntime()
		{
			// Clients poll with a held request; each poll returns after 3 seconds without
			// messages, and a client silent for a minute loses its session.
			PollingDuplexBindingElement pollingDuplexBindingElement =
				new PollingDuplexBindingElement
				{
					PollTimeout = TimeSpan.FromSeconds(3),
					InactivityTimeout = TimeSpan.FromMinutes(1)
				};

			// The empty address puts the endpoint at the service's base address.
			AddServiceEndpoint(typeof(WSEnumMonitoring.IMonitorProvider),
					new CustomBinding(pollingDuplexBindingElement, 
										new TextMessageEncodingBindingElement(MessageVersion.Soap11, Encoding.UTF8),
										new HttpTransportBindingElement())
					, string.Empty);

			// Endpoints must be added before the base runtime is built, so this call comes last.
			base.InitializeRuntime();
        }
    }
}
