/*
 * Login form. Page_Load sets the button images on every request and loads a body fragment on first
 * load. Either accept handler sends the user, password and session ID as parameters to a stored
 * procedure. A_AsignaTitulo reads a status and user data from the first five columns into shared
 * fields, and the status selects a redirect. For statuses that continue into the system,
 * A2_CargaVarGlo copies those fields plus defaults into Session. It must run after A_AsignaTitulo
 * and after Session.Clear, or it would store stale defaults or be wiped.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
public partial class quarimex_inifrm : System.Web.UI.Page
{
    /// <summary>
    /// One connection per page instance; every helper opens it, runs a single command, and closes
    /// it in finally.
    /// </summary>
    protected SqlConnection G_ConectaBD = new SqlConnection(ConfigurationManager.AppSettings["G_DatosBD"]);
    /// <summary>
    /// Already wrapped in single quotes because it is concatenated into SQL text as a literal
    /// argument.
    /// </summary>
    String G_Clave = "'CLAVE_PLACEHOLDER'";
    String G_Titulo;
    /// <summary>
    /// SG_nrec, SG_nmod, SG_nusr and SG_nomu are filled from columns 1–4 by A_AsignaTitulo and
    /// copied into Session by A2_CargaVarGlo. They stay 0 or null if no row comes back.
    /// </summary>
    Int32 SG_nrec;
    Int32 SG_nmod;
    Int32 SG_nusr;
    String SG_nomu;
    String SG_cses;
    String G_sql;
    String G_Columnas;
    String[] G_Col;
    public String LX_body = "";


    protected void Page_Load(object sender, EventArgs e)
    {
        // Assigned on every request, postbacks included, not only on first load.
        Hypsalida.Text = "<img src=\"$di/$def/$bot/Boton-Salida.png\"  border=\"0\" onmouseover='src=\"$di/$def/$bot/Boton-Salida-over.png\"' onmouseout='src=\"$di/$def/$bot/Boton-Salida.png\"'/>";
        lnkaceptar.Text = "<img src=\"$di/$def/$bot/Boton-Aceptar.png\"  border=\"0\" onmouseover='src=\"$di/$def/$bot/Boton-Aceptar-over.png\"' onmouseout='src=\"$di/$def/$bot/Boton-Aceptar.png\"'/>";
        lnkayuda.Text = "<img src=\"$di/$def/$bot/Boton-Ayuda.png\"  border=\"0\" onmouseover='src=\"$di/$def/$bot/Boton-Ayuda-over.png\"' onmouseout='src=\"$di/$def/$bot/Boton-Ayuda.png\"'/>";

        if (!IsPostBack)
        {
            K0_body("quarimex$2013..dt_a$_a$e$scr002 'FIN'," + G_Clave);
            DataBind();
        }
    }


    protected void imbaceptar_Click(Object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // The session ID is sent as @sesion and later stored in Session as SG_cses.
        SG_cses = Session.SessionID;
        G_sql = "EXEC quarimex$2013..dt_a$$_$valp @usuario,@password,@sesion";
        A_AsignaTitulo(G_sql,
            new SqlParameter("@usuario", txtUser.Text),
            new SqlParameter("@password", txtPass.Text),
            new SqlParameter("@sesion", SG_cses));
        // G_Titulo holds column 0 of the last row. If the procedure returns no rows it stays null,
        // which matches no case and falls to default.
        switch (G_Titulo)
        {
            case "OCUPADO":
                // Clearing first means only the keys set below reach quarimex_inimsg, which reads
                // stxt_mesaje and SG_user.
                Session.Clear();
                Session["stxt_mesaje"] = G_Titulo;
                Session["SG_user"] = txtUser.Text;
                // Response.Redirect with only a URL ends the response, so the following break is
                // not reached.
                Response.Redirect("quarimex_inimsg.aspx");
                break;

            case "USUARIO":
                Session.Clear();
                Session["stxt_mesaje"] = G_Titulo;
                Session["SG_user"] = txtUser.Text;
                Response.Redirect("quarimex_inimsg.aspx");
                break;

            // Unlike OCUPADO and USUARIO, the user name is not kept, so the message page shows no
            // name here.
            case "PASSWORD":
                Session.Clear();
                Session["stxt_mesaje"] = G_Titulo;
                Response.Redirect("quarimex_inimsg.aspx");
                break;

            // Continuing statuses load the full session set before redirecting. quarimex_inimsg2
            // and quarimex_inimsg3 then read SG_user from it.
            case "CORRECTO":
                Session.Clear();
                A2_CargaVarGlo();
                Response.Redirect("quarimex_inient.aspx");
                break;

            case "BLOQUEA":
                Session.Clear();
                A2_CargaVarGlo();
                Response.Redirect("quarimex_inimsg2.aspx");
                break;

            case "CAMBIAR":
                Session.Clear();
                A2_CargaVarGlo();
                Response.Redirect("quarimex_inimsg3.aspx");
                break;

            // Any other status, or null when no row was read, clears the session and leaves the
            // user on this form with no message.
            default:
                Session.Clear();
                break;
        }
    }

    

    

    protected void imbayuda_Click(Object sender, System.Web.UI.ImageClickEventArgs e)
    {
        Response.Redirect("h$$/quarimex_hlp_intro.aspx");
    }

    /// <summary>
    /// Reads SG_nrec, SG_nmod, SG_nusr, SG_nomu and SG_cses, so A_AsignaTitulo and the session ID
    /// assignment must have run first. Also stores the typed user and password text.
    /// </summary>
    protected void A2_CargaVarGlo()
    { //Cargar Variables Globales Para la Seguridad
            Session["SG_segi"] = "N"; //Seguridad Si/No
            Session["SG_vers"] = 0; //Local/Version/Otro
            Session["SG_temp"] = "";// Tipo Temporal

            Session["SG_ntop"] = 1; //Nivel de Operacion 1.Menu
            Session["SG_ntra"] = 0;   //Numero de Transaccion
            Session["SG_nope"] = 1;   //Nombre de Operacion
            Session["SG_ncom"] = 1;   //Nombre de Componente
            Session["SG_id"] = 0;     //Id de la tabla
            Session["SG_sta"] = 1;    //==1, Siguiente; ==4, Actualiza
            Session["SG_preg"] = true;    // True = Solo hace CLEAR en Pagina

        //Registros de Seguridad Original
            Session["SE_nren"] = 0d;
            Session["SE_pag"] = 1d;
            Session["SE_rxp"] = 20d;
            Session["SE_ncol"] = 1;
            Session["SE_nlgc"] = 1;
            Session["SE_dato"] = "**";
            Session["SG_user"] = txtUser.Text;
            Session["SG_pass"] = txtPass.Text;

        //Datos de Componente - Direccionesy catalogos
            Session["SG_cont"] = 1;      //Contador de Registros Ordenados y Aprovechados para doto
            Session["SG_nrec"] = SG_nrec;   //Numero de Registro usuario
            Session["SG_nmod"] = SG_nmod;     //Numero de Modulo/menu/opcion en el que usuario tiene acceso
            Session["SG_nusr"] = SG_nusr;   //Numero de Usuario
            Session["SG_nomu"] = SG_nomu;   //Nombre Completo de Usuario
            Session["SG_cses"] = SG_cses;   //ID de Sesion de Usuario

        //Registros de Trabajo
            Session["SG_nomt"] = "";  //Nombre Corto de Menu
            Session["SG_nactiv"] = "";
            Session["SG_ntarea"] = "";
            Session["SG_achiv"] = "";
            Session["SG_napl"] = 0;
            Session["SG_gcns"] = 0;
            Session["SG_ncat"] = 0;
    }

    /// <summary>
    /// Parameterless form; passes an empty array so AddRange adds nothing.
    /// </summary>
    protected void A_AsignaTitulo(String instruccionSQL)
    {
        A_AsignaTitulo(instruccionSQL, new SqlParameter[0]);
    }

    /// <summary>
    /// Needs at least five result columns. It joins them with 'ç' and splits again, so a 'ç' inside
    /// a value shifts the pieces. Columns 1–3 must be numeric text: an empty or DBNull value
    /// formats to "", and Convert.ToInt32 throws FormatException, which is not caught. Only the
    /// last row's values remain.
    /// </summary>
    protected void A_AsignaTitulo(String instruccionSQL, params SqlParameter[] parametros)
    {
        SqlCommand dbcommand = new SqlCommand(instruccionSQL, G_ConectaBD);
        dbcommand.Parameters.AddRange(parametros);
        G_ConectaBD.Open();

        try
        {
            SqlDataReader myReader = dbcommand.ExecuteReader();
            while (myReader.Read())
            {
                // For example, row ("CORRECTO", 5, 3, 7, "Ana") gives "CORRECTOç5ç3ç7çAna". This
                // yields G_Titulo "CORRECTO", SG_nrec 5, SG_nmod 3, SG_nusr 7 and SG_nomu "Ana".
                G_Columnas = string.Format("{0}ç{1}ç{2}ç{3}ç{4}", myReader[0], myReader[1], myReader[2], myReader[3], myReader[4]);
                G_Col = G_Columnas.Split('ç');
                G_Titulo =          G_Col[0];
                SG_nrec =  Convert.ToInt32(G_Col[1]);
                SG_nmod = Convert.ToInt32(G_Col[2]);
                SG_nusr = Convert.ToInt32(G_Col[3]);
                SG_nomu =           G_Col[4];
            };
        }
        finally
        {
            G_ConectaBD.Close();
        }
    }

    /// <summary>
    /// Same body loading as the other pages. A SqlException is swallowed and reported in lblInfo.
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
            lblInfo.Text = "Error: en la lectura";
        }
        finally
        {
            G_ConectaBD.Close();
        }
    }
    /// <summary>
    /// Runs the same steps as imbaceptar_Click, for the link-button version of the accept control.
    /// </summary>
    protected void lnkaceptar_Click(object sender, EventArgs e)
    {
        SG_cses = Session.SessionID;
        G_sql = "EXEC quarimex$2013..dt_a$$_$valp @usuario,@password,@sesion";
        A_AsignaTitulo(G_sql,
            new SqlParameter("@usuario", txtUser.Text),
            new SqlParameter("@password", txtPass.Text),
            new SqlParameter("@sesion", SG_cses));
        switch (G_Titulo)
        {
            case "OCUPADO":
                Session.Clear();
                Session["stxt_mesaje"] = G_Titulo;
                Session["SG_user"] = txtUser.Text;
                Response.Redirect("quarimex_inimsg.aspx");
                break;

            case "USUARIO":
                Session.Clear();
                Session["stxt_mesaje"] = G_Titulo;
                Session["SG_user"] = txtUser.Text;
                Response.Redirect("quarimex_inimsg.aspx");
                break;

            case "PASSWORD":
                Session.Clear();
                Session["stxt_mesaje"] = G_Titulo;
                Response.Redirect("quarimex_inimsg.aspx");
                break;

            case "CORRECTO":
                Session.Clear();
                A2_CargaVarGlo();
                Response.Redirect("quarimex_inient.aspx");
                break;

            case "BLOQUEA":
                Session.Clear();
                A2_CargaVarGlo();
                Response.Redirect("quarimex_inimsg2.aspx");
                break;

            case "CAMBIAR":
                Session.Clear();
                A2_CargaVarGlo();
                Response.Redirect("quarimex_inimsg3.aspx");
                break;

            default:
                Session.Clear();
                break;
        }
    }
    /// <summary>
    /// Same target as imbayuda_Click, for the link-button version of the help control.
    /// </summary>
    protected void lnkayuda_Click(object sender, EventArgs e)
    {
        Response.Redirect("h$$/quarimex_hlp_intro.aspx");
    }
}
