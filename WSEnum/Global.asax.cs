/*
 * Ties both singletons to the web application's lifetime. Application_Start starts the transfer
 * manager's cleanup timer, then the monitor broker, which subscribes to the manager.
 * Application_End stops both, and the other handlers are empty.
 */
using System;
using System.Web;
using System.Web.SessionState;

namespace WSEnum
{
	public class Global : System.Web.HttpApplication
	{

		protected void Application_Start(object sender, EventArgs e)
		{
			FileTransferManager.Current.Start();
			WSEnumMonitoring.MonitorBroker.Current.Start();
		}

		protected void Session_Start(object sender, EventArgs e)
		{

		}

		protected void Application_BeginRequest(object sender, EventArgs e)
		{

		}

		protected void Application_AuthenticateRequest(object sender, EventArgs e)
		{

		}

		protected void Application_Error(object sender, EventArgs e)
		{

		}

		protected void Session_End(object sender, EventArgs e)
		{

		}

		protected void Application_End(object sender, EventArgs e)
		{
			FileTransferManager.Current.Stop();
			WSEnumMonitoring.MonitorBroker.Current.Stop();
		}
	}
}
