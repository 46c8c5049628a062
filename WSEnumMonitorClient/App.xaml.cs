using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.ServiceModel;
using System.ServiceModel.PollingDuplex;
using System.ServiceModel.Channels;
using WSEnumMonitorClient.MonitorSvc;

namespace WSEnumMonitorClient
{
	public partial class App : Application
	{
		MonitorProviderClient _proxy = null;

		ObservableCollection<MonitorSvc.TransferState> _transfers = new ObservableCollection<MonitorSvc.TransferState>();
		public ObservableCollection<MonitorSvc.TransferState> Transfers { get { return _transfers; } }

		public App()
		{
			this.Startup += this.Application_Startup;
			this.Exit += this.Application_Exit;
			this.UnhandledException += this.Application_UnhandledException;

			InitializeComponent();
		}

		void Application_Startup(object sender, StartupEventArgs e)
		{
			this.RootVisual = new Page();
			Proxy.RegisterAsync();
		}

		void Application_Exit(object sender, EventArgs e)
		{

		}

		public MonitorProviderClient Proxy
		{
			get
			{
				// A new client is built only when none exists or the last one closed or faulted,
				// and each new client gets its own MonitorReceived handler.
				if (null == _proxy || _proxy.State == CommunicationState.Closed || _proxy.State == CommunicationState.Faulted)
				{
					var binding = new PollingDuplexHttpBinding();

					var endpoint = new UriBuilder(Uri.UriSchemeHttp, Application.Current.Host.Source.Host, Application.Current.Host.Source.Port, "MonitorProvider.svc").Uri;
					var address = new EndpointAddress(endpoint);

					_proxy = new MonitorProviderClient(binding, address);
					_proxy.MonitorReceived += new EventHandler<MonitorReceivedEventArgs>(MonitorReceived);
				}

				return _proxy;
			}
		}

		void MonitorReceived(object sender, MonitorReceivedEventArgs e)
		{
			if (null == e.Error)
			{
				// Transfers is bound to the grid, so it is changed only on the UI dispatcher.
				Deployment.Current.Dispatcher.BeginInvoke(() =>
					{
						var me = e.me;
						// An event that carries only removals has no Set.
						var set = me.Set ?? Enumerable.Empty<MonitorSvc.TransferState>();

						// Known transfers are updated in place, so their grid rows keep their
						// identity.
						var matched = 
							from t1 in Transfers
							join t2 in set
							on t1.Key equals t2.Key
							select new { t1, t2 };

						foreach (var m in matched)
						{
							m.t1.Position = m.t2.Position;
							m.t1.Status = m.t2.Status;
							m.t1.Expires = m.t2.Expires;
						}

						// ToList materializes the result before adding, since Except reads
						// Transfers lazily. Except also yields each Key once, so a duplicated Key
						// in Set adds one row.
						var newItems = set.Except(Transfers, new TransferStateComparer()).ToList();
						foreach (var t in newItems)
						{
							Transfers.Add(t);
						}

						if (null != me.Removed)
						{
							// Materialized before removing, for the same reason as newItems.
							var delItems = Transfers.Intersect(me.Removed, new TransferStateComparer()).ToList();
							foreach (var t in delItems)
							{
								Transfers.Remove(t);
							}
						}

					});
			}  // if(e.Error == null)
			
        }

		void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
		{
			// If the app is running outside of the debugger then report the exception using
			// the browser's exception mechanism. On IE this will display it a yellow alert 
			// icon in the status bar and Firefox will display a script error.
			if (!System.Diagnostics.Debugger.IsAttached)
			{

				// NOTE: This will allow the application to continue running after an exception has been thrown
				// but not handled. 
				// For production applications this error handling should be replaced with something that will 
				// report the error to the website and stop the application.
				e.Handled = true;
				Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
			}
		}

		void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
		{
			try
			{
				string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
				// Backslashes are doubled first so the \n escapes added later stay single, and
				// quotes become ' so they cannot end the script string. "\r\n" is replaced before
				// "\n", so "a\r\nb" becomes a\nb rather than a\n\nb.
				errorMsg = errorMsg.Replace("\\", "\\\\").Replace('"', '\'').Replace("\r\n", @"\n").Replace("\n", @"\n").Replace("\r", @"\n");

				System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight 2 Application " + errorMsg + "\");");
			}
			catch (Exception)
			{
			}
		}
	}
}
