namespace WSEnum
{
	public partial class Status
	{
		/// <summary>
		/// Designer fields for the controls declared in the status page markup.
		/// </summary>
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;

		protected global::System.Web.UI.WebControls.Panel Panel1;

		protected global::System.Web.UI.WebControls.GridView GridView1;

		protected global::System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;
	}
}
