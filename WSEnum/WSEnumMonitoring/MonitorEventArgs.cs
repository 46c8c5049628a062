/*
 * Event arguments, and a matching delegate, that carry one MonitorEvent to handlers.
 */
namespace WSEnumMonitoring
{
	using System;

	public delegate void MonitorEventHandler(object sender, MonitorEventArgs e);

	public class MonitorEventArgs : EventArgs
	{
		public MonitorEvent MonitorEvent { get; set; }
	}
}
