/*
 * Shows the reason a login attempt stopped, using the status key stxt_mesaje and the user name
 * SG_user left in Session by the login form. The message is chosen on every request, then the body
 * fragment loads on first load only. The button sends the user back to the login form.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Drawing;
public partial class quarimex_inimsg : System.Web.UI.Page
{
    protected SqlConnection G_ConectaBD = new SqlConnection(ConfigurationManager.AppSettings["G_DatosBD"]);
    String G_Clave = "'CLAVE_PLACEHOLDER'";
    String   G_Columnas;
    String[] G_Col;
    String   G_mesaje;
    String   G_user;
    public String LX_body = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Formatting with {0} turns a missing key into "", so opening the page directly lands in
        // the default branch.
        G_mesaje = string.Format("{0}", Session["stxt_mesaje"]);
        // The label text is emitted as HTML and the name comes from user input, so it is encoded;
        // "<b>" becomes "&lt;b&gt;".
        G_user = HttpUtility.HtmlEncode(string.Format("{0}", Session["SG_user"]));
        switch (G_mesaje)
        {
            case "OCUPADO":
                lblMensaje.ForeColor = Color.DarkOrange;
                lblMensaje.Text = "El USUARIO: <font SIZE=+1 color=Blue> " + G_user + "</font> está ocupado? <br> Si necesitas Usarlo Favor de verificarlo con el Personal de Sistemas<br>De otra forma consigue otro 'USUARIO' o espera<br>a que este, sea desocupado.";
                break;
            case "USUARIO":
                lblMensaje.ForeColor = Color.Black;
                lblMensaje.Text = "El nombre de USUARIO: <font SIZE=+1 color=Blue> " + G_user + "</font>  no existe <br>Favor de verificarlo con el Personal de Sistemas";
                break;
            case "PASSWORD":
                lblMensaje.ForeColor = Color.Red;
                lblMensaje.Text = "El 'PASSWORD' es incorrecto<br>Favor de escribirlo nuevamente";
                break;
            // Covers any unrecognised status, including the empty string.
            default:
                lblMensaje.ForeColor = Color.Red;
                lblMensaje.Text = "Error 1010:Revisar la entrada del Sistema.";
                break;
        }
        if (!IsPostBack)
        {
            K0_body("quarimex$2013..dt_a$_a$e$scr002 'FIN'," + G_Clave);
            DataBind();
        }
    }
    
    

    protected void imbmesaje_Click(Object sender, System.EventArgs e)
    {
        Response.Redirect("quarimex_inifrm.aspx");
    }
    /// <summary>
    /// Splits the first column on 'ç' and keeps the first piece of the last row. On a SqlException,
    /// lblMensaje's status text is replaced by the read error.
    /// </summary>
    protected void K0_body(String instruccionSQL)
    {
        SqlCommand dbcommand = new SqlCommand(instruccionSQL, G_ConectaBD);
        G_ConectaBD.Open();
        try
        {
            SqlDataReader myReader = dbcommand.ExecuteReader();
            while (myReader.Read())
            {
                G_Columnas = string.Format("{0}", myReader[0]);
                G_Col = G_Columnas.Split('ç');
                LX_body = G_Col[0];
            };
        }
        catch (System.Data.SqlClient.SqlException)
        {
            lblMensaje.Text = "Error: en la lectura";
        }
        finally
        {
            G_ConectaBD.Close();
        }
    }
}
