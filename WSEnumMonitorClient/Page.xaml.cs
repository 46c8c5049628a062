/*
 * Binds the page to the running App instance, so its XAML bindings read App properties.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using WSEnumMonitorClient.MonitorSvc;

namespace WSEnumMonitorClient
{
	public partial class Page : UserControl
	{
		MonitorObserver _observer = null;

		public Page()
		{
			InitializeComponent();

			DataContext = Application.Current;
		}

	}
}
