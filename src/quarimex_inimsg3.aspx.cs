/*
 * Password-change form reached after a CAMBIAR login status. It sends the session user with the
 * old, new and confirmation passwords to a procedure and displays the text it returns. It
 * redirects to Default.aspx only on "Completado...". X0_password sets the shared G_Titulo and the
 * Lx_err flag that the handler reads right after the call. The body fragment reloads on every
 * request.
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

public partial class quarimex_inimsg3 : System.Web.UI.Page
{
    bool Lx_err;
    protected SqlConnection G_ConectaBD = new SqlConnection(ConfigurationManager.AppSettings["G_DatosBD"]);
    String G_Clave = "'CLAVE_PLACEHOLDER'";
    String[] G_Col = new string[10];
    String G_Columnas;
    String G_Titulo;
    public String LX_body = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on postbacks too, because there is no IsPostBack guard.
        K0_body("quarimex$2013..dt_a$_a$e$scr002 'FIN',"+G_Clave);
        DataBind();
    }
    protected void imbaceptar_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // The three text boxes are passed unchanged. This code does not compare the new and
        // confirmation values, so the procedure's reply is the only outcome shown.
        X0_password("EXEC quarimex$2013..dt_a$$_$valpk2 @usuario,@pasant,@pasnvo,@pasconf",
            new SqlParameter("@usuario", string.Format("{0}", Session["SG_user"])),
            new SqlParameter("@pasant", txtpasant.Text),
            new SqlParameter("@pasnvo", txtpasnvo.Text),
            new SqlParameter("@pasconf", txtpasconf.Text));
        if (Lx_err)
        {
            lblmensaje.Text = "Error al Accesar la Base de Datos?";
            return;
        }
        else
        {
            // Shows whatever text the procedure returned. If no row came back, G_Titulo is null
            // and the label reads "( )".
            lblmensaje.Text = "( " + G_Titulo + ")";
        }

        // Exact match, including the three dots, is required to leave the page.
        if (G_Titulo == "Completado...")
        {
            Response.Redirect("Default.aspx");
        }
    }
    protected void X0_password(String instruccionSQL)
    {
        X0_password(instruccionSQL, new SqlParameter[0]);
    }
    /// <summary>
    /// Returns its result in G_Titulo and Lx_err instead of a return value. Errors from Open are
    /// not caught.
    /// </summary>
    protected void X0_password(String instruccionSQL, params SqlParameter[] parametros)
    {
        Lx_err=false;
        SqlCommand dbcommand = new SqlCommand(instruccionSQL, G_ConectaBD);
        dbcommand.Parameters.AddRange(parametros);
        G_ConectaBD.Open();

        try 
        {
        SqlDataReader myReader = dbcommand.ExecuteReader();
        while (myReader.Read())      
        {
            // The trailing 'ç' makes the split give at least two pieces, so index 0 exists even
            // for an empty value.
            G_Columnas = string.Format("{0}ç", myReader[0]);
            G_Col = G_Columnas.Split('ç');
            G_Titulo          = G_Col[0];
        };   
        }
        catch (System.Data.SqlClient.SqlException)
        {
            Lx_err=true;
        }
        finally
        {
            G_ConectaBD.Close();
        }
    }

    protected void imbmesaje_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        Response.Redirect("Default.aspx");
    }

    /// <summary>
    /// Same fragment loading as the other pages. A read error is shown in lblmensaje.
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
            lblmensaje.Text = "Error: en la lectura";
        }
        finally
        {
            G_ConectaBD.Close();
        }
    }
}
