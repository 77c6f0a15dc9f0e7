/*
 * Asks the session user to re-enter a password and checks it through a stored procedure. Page_Load
 * sets both link buttons' text to image markup with hover images, loads LX_body through K0_body
 * and data-binds the page. On accept, X0_password runs a parameterized call with the session user
 * and txtpas2. It sets Lx_err on a SqlException; otherwise it leaves the procedure's reply in
 * G_Titulo. "Completado..." redirects to Default.aspx, and any other reply is shown in
 * parentheses. The back link also goes to Default.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using System.Configuration;

public partial class quarimex_msg2 : System.Web.UI.Page
{
    private SqlConnection G_ConectaBD = new SqlConnection(ConfigurationManager.AppSettings["G_DatosBD"]);
    private string G_Clave = "'CLAVE_PLACEHOLDER'";
    private String[] G_Col = new String[10];
    private string G_Titulo;
    private string G_Columnas;
    public string LX_body = "";
    private Boolean Lx_err;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // The '"' characters wrap the hover attribute values in double quotes inside markup that
        // the link renders as-is.
        lnk_aceptar.Text = "<img src='$di/$def/$bot/Boton-Aceptar.png'  border='0' onmouseover="+'"'+" src='$di/$def/$bot/Boton-Aceptar-over.png' "+'"'+
            " onmouseout= "+'"'+" src='$di/$def/$bot/Boton-Aceptar.png' "+'"'+" />";
        
        lnk_atras.Text = "<img src='$di/$def/$bot/Boton-Atras.png'  border='0' onmouseover=" + '"' + " src='$di/$def/$bot/Boton-Atras-over.png' " + '"' +
        " onmouseout= " + '"' + " src='$di/$def/$bot/Boton-Atras.png' " + '"' + " />";
        
        // This runs on every load, postbacks included, so LX_body is refilled before DataBind
        // reads it.
        K0_body("quarimex$2013..dt_a$_a$e$scr002 'FIN'," +G_Clave);
        this.DataBind();
    }

    protected void lnk_aceptar_Click(object sender, EventArgs e)
    {
        // The user and password travel as parameter values rather than being pasted into the
        // command text.
        X0_password("quarimex$2013..dt_a$$_$valpk @usr,@pas2",
            new SqlParameter("@usr", String.Format("{0}", Session["SG_user"])),
            new SqlParameter("@pas2", txtpas2.Text));
        if (Lx_err == true)
        {
            lblmensaje.Text = "Error al Accesar la Base de Datos?";
        }
        else
        {
            // If the procedure returned no rows, G_Titulo is null and the label shows "( )".
            lblmensaje.Text = "( " + G_Titulo + ")";
            if (G_Titulo == "Completado...")
            {
                // Redirect(string) ends the current response, so nothing after it runs for this
                // request.
                Response.Redirect("Default.aspx");
            }
        }

    }

    protected void X0_password(string instruccionSQL, params SqlParameter[] parametros)
    {
        // Reset on each call so the check above reflects only this execution.
        Lx_err = false;
        SqlCommand command1 = new SqlCommand(instruccionSQL, G_ConectaBD);
        command1.Parameters.AddRange(parametros);
        // Open sits outside the try, so a failure to open propagates instead of setting Lx_err.
        G_ConectaBD.Open();
        try
        {
            SqlDataReader reader1 = command1.ExecuteReader();
            while (reader1.Read())
            {
                G_Columnas = String.Format("{0}ç", reader1[0]);
                G_Col = G_Columnas.Split('ç');
                G_Titulo = G_Col[0];
            }

        }
        catch (SqlException )
        {
            // Only SqlException is caught here, and any other exception type propagates to the
            // caller.
            Lx_err = true;
        }
        finally
        {
            G_ConectaBD.Close();
        }
    }
    protected void lnk_atras_Click(object sender, EventArgs e)
    {
        Response.Redirect("Default.aspx");
    }

    protected void K0_body(string instruccionSQL)
    {
        SqlCommand command1 = new SqlCommand(instruccionSQL, G_ConectaBD);
        G_ConectaBD.Open();
        try
        {
            SqlDataReader reader1 = command1.ExecuteReader();
            while (reader1.Read())
            {
                // No 'ç' is appended here, but Split still returns the whole string when none is
                // present, so "abcçdef" yields "abc" and "abc" yields "abc".
                G_Columnas = String.Format("{0}", reader1[0]);
                G_Col = G_Columnas.Split('ç');
                
                LX_body = G_Col[0];
            }
        }
        catch (SqlException )
        {
            // On a read error LX_body keeps its prior value, an empty string unless an earlier row
            // set it.
            lblmensaje.Text = "Error: en la lectura";
        }
        finally
        {
            G_ConectaBD.Close();
        }
    }
    
}
