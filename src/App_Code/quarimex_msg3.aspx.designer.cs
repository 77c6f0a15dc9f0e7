public partial class quarimex_msg3
{
    protected global::System.Web.UI.WebControls.LinkButton lnk_atras;
    protected global::System.Web.UI.WebControls.Label txtdusr;
    protected global::System.Web.UI.WebControls.TextBox txtpasant;
    protected global::System.Web.UI.WebControls.TextBox txtpasnvo;
    protected global::System.Web.UI.WebControls.TextBox txtpasconf;
    protected global::System.Web.UI.WebControls.LinkButton lnk_aceptar;
    protected global::System.Web.UI.WebControls.TableCell TableCell2;
    protected global::System.Web.UI.WebControls.TableRow TableRow2;
    protected global::System.Web.UI.WebControls.Table tab_b;
    protected global::System.Web.UI.WebControls.Label lblmensaje;
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
}
