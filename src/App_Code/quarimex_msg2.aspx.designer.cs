public partial class quarimex_msg2
{
    protected global::System.Web.UI.WebControls.LinkButton lnk_atras;
    protected global::System.Web.UI.WebControls.Label txtdusr;
    protected global::System.Web.UI.WebControls.TextBox txtpas2;
    protected global::System.Web.UI.WebControls.LinkButton lnk_aceptar;
    protected global::System.Web.UI.WebControls.TableCell TableCell1;
    protected global::System.Web.UI.WebControls.TableRow TableRow1;
    protected global::System.Web.UI.WebControls.Table tab_a;
    protected global::System.Web.UI.WebControls.Label lblmensaje;
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
}
