namespace System.ServiceModel.Channels
{
	public class PollingDuplexBindingElement : BindingElement
	{
		public TimeSpan PollTimeout { get; set; }
		public TimeSpan InactivityTimeout { get; set; }
		public override BindingElement Clone() { return this; }
		public override T GetProperty<T>(BindingContext context) { return context.GetInnerProperty<T>(); }
	}
}
