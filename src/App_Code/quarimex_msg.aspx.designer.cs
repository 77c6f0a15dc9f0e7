public partial class quarimex_msg
{
    protected global::System.Web.UI.WebControls.Label lblMensaje;
    protected global::System.Web.UI.WebControls.Table Table1;
    protected global::System.Web.UI.WebControls.Table Table2;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
