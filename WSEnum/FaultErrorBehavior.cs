namespace WSEnum
{
	using System;
	using System.Collections.ObjectModel;
	using System.ServiceModel;
	using System.ServiceModel.Channels;
	using System.ServiceModel.Configuration;
	using System.ServiceModel.Description;
	using System.ServiceModel.Dispatcher;

	/// <summary>
	/// Sends a FaultException that an operation throws as the fault it describes, with its code and
	/// reason. Mono's dispatcher otherwise answers every exception with a general internal fault.
	/// Web.config adds it to the service's behavior as faultErrors.
	/// </summary>
	public class FaultErrorBehavior : BehaviorExtensionElement, IServiceBehavior, IErrorHandler
	{
		public override Type BehaviorType
		{
			get { return typeof(FaultErrorBehavior); }
		}

		protected override object CreateBehavior()
		{
			return new FaultErrorBehavior();
		}

		public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
		{
			FaultException fe = error as FaultException;
			if (fe != null)
			{
				// Mono leaves the code of a FaultException made from a reason alone empty, where .NET
				// gives Sender.
				MessageFault mf = string.IsNullOrEmpty(fe.Code.Name)
					? MessageFault.CreateFault(FaultCode.CreateSenderFaultCode(null), fe.Reason)
					: fe.CreateMessageFault();
				fault = Message.CreateMessage(version, mf, fe.Action);
			}
		}

		public bool HandleError(Exception error)
		{
			return false;
		}

		public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
		{
			foreach (ChannelDispatcher cd in serviceHostBase.ChannelDispatchers)
			{
				cd.ErrorHandlers.Add(this);
			}
		}

		public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
		{
		}

		public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
		{
		}
	}
}
