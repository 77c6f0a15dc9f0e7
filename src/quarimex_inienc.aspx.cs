/*
 * Fills a page's header labels and body fragment from the database on first load. Each
 * A_AsignaTitulo call runs one query and leaves its last first-column value in the shared G_Titulo
 * field, which Page_Load copies into a label before the next call overwrites it. K0_body then
 * loads LX_body, and DataBind runs last so binding expressions see the loaded value. Each helper
 * opens the shared connection, reads, and closes it in finally, so calls must not overlap.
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

public partial class quarimex_inienc : System.Web.UI.Page
{
    protected SqlConnection G_ConectaBD = new SqlConnection(ConfigurationManager.AppSettings["G_DatosBD"]);
    String G_Clave = "'CLAVE_PLACEHOLDER'";
    String[] G_Col=new string[10];
    String G_Columnas;
    String G_Titulo;
    public String LX_body   = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // G_Titulo is scratch shared by all three calls, so each label is assigned immediately
            // after its own query.
            A_AsignaTitulo("quarimex$2013..dt_a$$_$org ");
            lblInfo.Text = G_Titulo;
            A_AsignaTitulo("quarimex$2013..dt_a$$_$sis ");
            lblSistem.Text = G_Titulo;
            A_AsignaTitulo("quarimex$2013..dt_a$$_$fech ");
            lblFech.Text = G_Titulo;
            // G_Clave is already single-quoted, so it is appended raw as the procedure's second
            // literal argument after 'FIN'.
            K0_body("quarimex$2013..dt_a$_a$e$scr001 'FIN'," + G_Clave);
            DataBind();
        }
    }

    /// <summary>
    /// Keeps only the last row's first column. With no rows, G_Titulo keeps its previous value, so
    /// a label can repeat the prior query's text. SQL errors are not caught here; finally still
    /// closes the connection.
    /// </summary>
    protected void A_AsignaTitulo(String instruccionSQL)
    {
        SqlCommand dbcommand = new SqlCommand(instruccionSQL, G_ConectaBD);
        G_ConectaBD.Open();
        try
        {
            SqlDataReader myReader = dbcommand.ExecuteReader();
            while (myReader.Read())
            {
                G_Titulo = string.Format("{0}", myReader[0]);
            };
        }
        finally
        {
            G_ConectaBD.Close();
        }
    }

    /// <summary>
    /// For each row, splits the first column on 'ç' and keeps the first piece, so the last row
    /// wins. For example, "abcçdef" gives LX_body "abc". A SqlException is swallowed and its
    /// message replaces lblInfo's organization text.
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
                LX_body  = G_Col[0];
            };
        }
        catch (System.Data.SqlClient.SqlException)
        {
            lblInfo.Text = "Error: en la lectura";
        }
        finally
        {
            G_ConectaBD.Close();
        }
    }
}
