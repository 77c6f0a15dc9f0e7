/*
 * Shows a login failure message chosen from session state, after loading a body string from a
 * stored procedure. Page_Init runs the procedure through X0_exec, which leaves the first
 * 'ç'-separated segment of the last row's first column in G_Titulo. Init copies that into LX_body
 * and calls DataBind so binding expressions in the markup can read it. Page_Load then picks the
 * text and color of lblMensaje from Session["stxt_mesaje"] and Session["SG_user"]. The image
 * button sends the user back to Entrada.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using System.Configuration;

public partial class quarimex_msg : System.Web.UI.Page
{
    private SqlConnection G_ConectaBD = new SqlConnection(ConfigurationManager.AppSettings["G_DatosBD"]);
    /// <summary>
    /// The single quotes are part of the value, so appending it to command text passes it as a SQL
    /// string literal argument.
    /// </summary>
    private string G_Clave = "'CLAVE_PLACEHOLDER'";
    private string G_Titulo;
    private string G_Columnas;
    private String[] G_Col;
    private string G_mesaje;
    private string G_user;
    public string LX_body = "";
    protected void Page_Init(object sender, EventArgs e)
    {
        X0_exec("quarimex$2013..dt_i$_i$zbody 'quarimex_a0$_treemsg'," + G_Clave);
        LX_body = G_Titulo;
        this.DataBind();
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Formatting with "{0}" turns a missing session entry into an empty string, which falls
        // through to the default case.
        G_mesaje = String.Format("{0}", Session["stxt_mesaje"]);
        G_user = String.Format("{0}", Session["SG_user"]);

        switch (G_mesaje)
        {
            case "OCUPADO":
                lblMensaje.ForeColor = System.Drawing.Color.DarkOrange;
                // The user name is HTML-encoded because it is inserted into markup that the label
                // renders as-is.
                lblMensaje.Text = "El USUARIO: <font SIZE=+1 color=Blue> "+HttpUtility.HtmlEncode(G_user)+"</font> está ocupado? <br> Si necesitas Usarlo Favor de verificarlo con el Personal de Sistemas<br>De otra forma consigue otro 'USUARIO' o espera<br>a que este, sea desocupado.";
                break;
            // No ForeColor is set here, so the label keeps the color it already has.
            case "USUARIO":
                lblMensaje.Text = "El nombre de USUARIO: <font SIZE=+1 color=Blue> " + HttpUtility.HtmlEncode(G_user) + "</font>  no existe <br>Favor de verificarlo con el Personal de Sistemas";
                break;
            case "PASSWORD":
                lblMensaje.ForeColor = System.Drawing.Color.Red;
                lblMensaje.Text = "El 'PASSWORD' es incorrecto<br>Favor de escribirlo nuevamente";
                break;
            default:
                lblMensaje.ForeColor = System.Drawing.Color.Red;
                lblMensaje.Text = "Error 1010:Revisar la entrada del Sistema.";
                break;
        }

    }
    protected void imbmesaje_Click(object sender, EventArgs e)
    {
        Response.Redirect("Entrada.aspx");

    }

    protected void X0_exec(string instruccionSQL)
    {
        SqlCommand command1 = new SqlCommand(instruccionSQL, G_ConectaBD);
        // Open sits outside the try, so if it fails there is no open connection for finally to
        // close.
        G_ConectaBD.Open();
        try
        {
            SqlDataReader reader1 = command1.ExecuteReader();
            while (reader1.Read())
            {
                // Appending 'ç' before splitting means "Hola" becomes ["Hola",""], so G_Col[0] is
                // always the text before the first 'ç'. With no rows G_Titulo stays null.
                G_Columnas = String.Format("{0}ç", reader1[0]);
                G_Col = G_Columnas.Split('ç');
                G_Titulo = G_Col[0];
            }
        }
        finally
        {
            G_ConectaBD.Close();
        }
    }
    protected void lnk_cerrar_Click(object sender, EventArgs e)
    {
    }

}
