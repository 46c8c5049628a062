/*
 * Supplies the status page's data: StatusProvider is a list filled, when constructed, with the
 * transfer manager's current transfer states.
 */
namespace WSEnum
{
	using System;
	using System.Collections.Generic;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	public partial class Status : System.Web.UI.Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			
		}
	}

	public class StatusProvider : List<WSEnumMonitoring.TransferState>
	{
		public StatusProvider()
			: base(FileTransferManager.Current.CurrentStatus())
		{ }
	}
}
