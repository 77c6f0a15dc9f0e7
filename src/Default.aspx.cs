/*
 * Serves a sign-in page whose look comes from database settings and whose accept button routes the
 * user by a status string returned from a stored procedure. On every request Page_Load reads 47
 * display settings through X1_log, applies them to the table and text boxes in
 * A0_IngresaInformacion, then fills LX_body through X0_exec. ASP.NET runs the accept handler after
 * Page_Load. The handler checks the credentials through A_AsignaTitulo and then, by the value of
 * G_String, shows a message dialog, seeds a fresh session with A2_CargaVarGlo, or redirects. All
 * query methods share one connection and the G_String and G_Col fields, so they run one after
 * another and each reads what the previous call left behind.
 */
using System;

public class _Default : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Appended straight onto the command text of every procedure call that uses it, so it must
    /// already be a complete SQL argument with its own quotes.
    /// </summary>
    private readonly string G_Clave = "'G_CLAVE_PLACEHOLDER'";

    /// <summary>
    /// One connection per page instance, built from the G_DatosBD app setting. Every query method
    /// opens and closes it in turn, so no two of them may overlap.
    /// </summary>
    private readonly System.Data.SqlClient.SqlConnection G_ConectaBD = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.AppSettings["G_DatosBD"]);

    private readonly System.Data.DataSet L_dataset = new System.Data.DataSet();

    /// <summary>
    /// Replaced by the result of each Split in the query methods, so after any query it holds only
    /// as many slots as that query joined columns, not 50.
    /// </summary>
    private string[] G_Col = new string[50];

    private string[] G_Ren = new string[20];

    private Sys_FontSize F_FontSize = new Sys_FontSize();

    private Sys_HorizontalAlign F_HorizontalAlign = new Sys_HorizontalAlign();

    private Sys_CaptionAlign F_CaptionAlign = new Sys_CaptionAlign();

    /// <summary>
    /// Status holder shared across calls: X0_exec and A_AsignaTitulo overwrite it, and the accept
    /// handler and A1_PreparaURL branch on whatever value it holds at that moment.
    /// </summary>
    private string G_String;

    /// <summary>
    /// Starts empty, so if A2_AsignaRec reads no row, the built URL begins with a bare slash.
    /// </summary>
    private string L_prefijo = "";

    private string L_subfijo = "";

    private string L_url = "";

    private string L_modelo = "";

    private string L_javascript;

    private string G_Columnas;

    private string G_Renglones;

    /// <summary>
    /// Public so the page can reach it; Page_Load sets it from the last X0_exec result before
    /// DataBind runs.
    /// </summary>
    public string LX_body;

    /// <summary>
    /// SG_nrec, SG_nmod, SG_nusr and SG_nomu are filled by A_AsignaTitulo and later copied into the
    /// session by A2_CargaVarGlo, so that copy is only meaningful after a credential check in the
    /// same request.
    /// </summary>
    private int SG_nrec;

    private int SG_nmod;

    private int SG_nusr;

    private string L_nusr;

    private string SG_nomu;

    private string SG_cses;

    private string G_sql;

    private string T_String;

    /// <summary>
    /// The following L_ fields receive, in order, columns 0 to 46 of the X1_log row and drive
    /// A0_IngresaInformacion.
    /// </summary>
    private string L_NLOG;

    private string L_CAPT;

    private string L_CAPA;

    private string L_BAKI;

    private string L_BAKC;

    private string L_BORC;

    private string L_BORS;

    private string L_BORZ;

    private string L_LETT;

    private string L_LETC;

    private string L_LETZ;

    private string L_LETB;

    private string L_IMAG;

    private string L_AIMA;

    private string L_TXTE;

    private string L_AENT;

    private string L_TXTC;

    private string L_ACUE;

    private string L_TXTP;

    private string L_APIE;

    private string L_HEIG;

    private string L_WIDT;

    private string L_MODE;

    private string L_MODA;

    private string L_MSSU;

    private string L_ULNG;

    private string L_UMAX;

    private string L_UCLR;

    private string L_ULEC;

    private string L_UBRC;

    private string L_UBRS;

    private string L_UBRZ;

    private string L_MSSP;

    private string L_PLNG;

    private string L_PMAX;

    private string L_PCLR;

    private string L_PLEC;

    private string L_PBRC;

    private string L_PBRS;

    private string L_PBRZ;

    private string L_XPOS;

    private string L_TPOS;

    private string L_POSI;

    private string L_PTOP;

    private string L_PRIG;

    private string L_PBOT;

    private string L_PLEF;

    protected global::System.Web.UI.WebControls.Label lbl_mensaje;

    protected global::System.Web.UI.WebControls.Image img_login;

    protected global::System.Web.UI.WebControls.TableCell t_tab_0_r1_C11;

    protected global::System.Web.UI.WebControls.TableRow t_tab_0_r1;

    protected global::System.Web.UI.WebControls.Label lbl_titu;

    protected global::System.Web.UI.WebControls.TableCell t_tab_0_r2_C21;

    protected global::System.Web.UI.WebControls.TableRow t_tab_0_r2;

    protected global::System.Web.UI.WebControls.Label lbl_leyenda;

    protected global::System.Web.UI.WebControls.TableCell t_tab_0_r3_C31;

    protected global::System.Web.UI.WebControls.TableRow t_tab_0_r3;

    protected global::System.Web.UI.WebControls.Label lbl_user;

    protected global::System.Web.UI.WebControls.Literal lit_mod1;

    protected global::System.Web.UI.WebControls.TextBox txtUser;

    protected global::System.Web.UI.WebControls.Literal lit_mod2;

    protected global::System.Web.UI.WebControls.Label lbl_pass;

    protected global::System.Web.UI.WebControls.Literal lit_mod3;

    protected global::System.Web.UI.WebControls.TextBox txtPass;

    protected global::System.Web.UI.WebControls.TableCell t_tab_0_r4_C41;

    protected global::System.Web.UI.WebControls.TableRow t_tab_0_r4;

    protected global::System.Web.UI.WebControls.LinkButton lnk_aceptar;

    protected global::System.Web.UI.WebControls.LinkButton lnk_ayuda;

    protected global::System.Web.UI.WebControls.LinkButton lnk_salida;

    protected global::System.Web.UI.WebControls.TableCell t_tab_0_r5_C51;

    protected global::System.Web.UI.WebControls.TableRow t_tab_0_r5;

    protected global::System.Web.UI.WebControls.Label lbl_pie;

    protected global::System.Web.UI.WebControls.TableCell t_tab_0_r6_C61;

    protected global::System.Web.UI.WebControls.TableRow t_tab_0_r6;

    protected global::System.Web.UI.WebControls.Table t_tab_0;

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Init(object sender, System.EventArgs e)
    {
    }

    protected void lnk_aceptar_Click(object sender, System.EventArgs e)
    {
        // The session id is sent as @sesion and is also what A2_CargaVarGlo later stores as
        // SG_cses.
        this.SG_cses = this.Session.SessionID;
        this.G_sql = "quarimex$2013..dt_a$$_$valp @usuario,@password,@sesion";
        // Sets G_String from column 0 of the last row returned. If the procedure returns no row,
        // G_String keeps the value Page_Load left there, and the chain below falls to its final
        // else unless that value matches.
        this.A_AsignaTitulo(this.G_sql,
            new System.Data.SqlClient.SqlParameter("@usuario", this.txtUser.Text),
            new System.Data.SqlClient.SqlParameter("@password", this.txtPass.Text),
            new System.Data.SqlClient.SqlParameter("@sesion", this.SG_cses));
        if (this.G_String == "OCUPADO")
        {
            // The session is cleared before the message values are written; the reverse order
            // would wipe them before the dialog page could read them.
            this.Session.Clear();
            this.Session["stxt_mesaje"] = this.G_String;
            this.Session["SG_user"] = this.txtUser.Text;
            // The same startup script is used for OCUPADO, USUARIO and PASSWORD. It opens the
            // message page in a modal dialog once the response loads, and that page reads
            // stxt_mesaje from the session.
            this.L_javascript = "window.showModalDialog('quarimex_msg.aspx', window, ' dialogLeft:500px; dialogTop:300px; dialogHeight:400px; dialogWidth:600px; status:no;');";
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "MiScript", this.L_javascript, true);
        }
        else if (this.G_String == "USUARIO")
        {
            this.Session.Clear();
            this.Session["stxt_mesaje"] = this.G_String;
            this.Session["SG_user"] = this.txtUser.Text;
            this.L_javascript = "window.showModalDialog('quarimex_msg.aspx', window, ' dialogLeft:500px; dialogTop:300px; dialogHeight:400px; dialogWidth:600px; status:no;');";
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "MiScript", this.L_javascript, true);
        }
        else if (this.G_String == "PASSWORD")
        {
            // Unlike the two branches above, this one does not store SG_user.
            this.Session.Clear();
            this.Session["stxt_mesaje"] = this.G_String;
            this.L_javascript = "window.showModalDialog('quarimex_msg.aspx', window, ' dialogLeft:500px; dialogTop:300px; dialogHeight:400px; dialogWidth:600px; status:no;');";
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "MiScript", this.L_javascript, true);
        }
        else if (this.G_String == "CORRECTO")
        {
            // Order matters: clear, then seed the session, then build the target URL and redirect.
            // A1_PreparaURL relies on SG_nusr, which A_AsignaTitulo has just set.
            this.Session.Clear();
            this.A2_CargaVarGlo();
            this.A1_PreparaURL();
        }
        else if (this.G_String == "BLOQUEA")
        {
            // BLOQUEA and CAMBIAR seed the full session like CORRECTO but redirect to fixed
            // message pages instead of the computed URL.
            this.Session.Clear();
            this.A2_CargaVarGlo();
            this.Response.Redirect("quarimex_msg2.aspx");
        }
        else if (this.G_String == "CAMBIAR")
        {
            this.Session.Clear();
            this.A2_CargaVarGlo();
            this.Response.Redirect("quarimex_msg3.aspx");
        }
        else
        {
            // Any other status, including one left over from Page_Load, only empties the session,
            // and the page renders again.
            this.Session.Clear();
        }
    }

    protected void A1_PreparaURL()
    {
        // G_String becomes column 0 of the last row; the switch below maps it to a page-name
        // suffix.
        this.X0_exec("quarimex$2013..dt_a$_z$zzmodsis " + this.G_Clave);
        // For example, TRE gives _tree and MEN gives _menu; CAJ and every unlisted value fall back
        // to _k_inisel.
        switch (this.G_String)
        {
        case "CAJ":
            this.L_modelo = "_k_inisel";
            break;
        case "TRE":
            this.L_modelo = "_tree";
            break;
        case "MEN":
            this.L_modelo = "_menu";
            break;
        default:
            this.L_modelo = "_k_inisel";
            break;
        }
        // SG_nusr is appended as plain integer text, for example 42 gives the argument 42. The
        // call fills L_prefijo and L_subfijo from the last row.
        this.A2_AsignaRec("quarimex$2013..dt_a$_z$zzselrec " + this.SG_nusr);
        // The x$$ prefix bypasses the computed URL and goes to the fixed exit page.
        if (this.L_prefijo.Equals("x$$"))
        {
            this.Response.Redirect("quarimex_k_inisal.aspx");
        }
        else
        {
            // Example: prefix p, suffix s and TRE give the path p, a slash, the fixed page stem,
            // then s_tree.aspx. An empty prefix makes the path start at the root.
            this.L_url = this.L_prefijo + "/quarimex_" + this.L_subfijo + this.L_modelo + ".aspx";
            // Response.Redirect ends the response here, so nothing runs after it in this request.
            this.Response.Redirect(this.L_url);
        }
    }

    protected void A2_CargaVarGlo()
    {
        // Seeds every session key the later pages read. The stored types matter because readers
        // must unbox to the same type: the SE_nren, SE_pag and SE_rxp entries are double, SG_preg
        // is bool, and the rest are int or string.
        this.Session["SG_segi"] = "N";
        this.Session["SG_vers"] = 0;
        this.Session["SG_temp"] = "";
        this.Session["SG_ntop"] = 1;
        this.Session["SG_ntra"] = 0;
        this.Session["SG_nope"] = 1;
        this.Session["SG_ncom"] = 1;
        this.Session["SG_id"] = 0;
        this.Session["SG_sta"] = 1;
        this.Session["SG_preg"] = true;
        this.Session["SE_nren"] = 0d;
        this.Session["SE_pag"] = 1d;
        this.Session["SE_rxp"] = 20d;
        this.Session["SE_ncol"] = 1;
        this.Session["SE_nlgc"] = 1;
        this.Session["SE_dato"] = "**";
        // The raw text box values are stored as entered.
        this.Session["SG_user"] = this.txtUser.Text;
        this.Session["SG_pass"] = this.txtPass.Text;
        this.Session["SG_cont"] = 1;
        // These four values come from the last A_AsignaTitulo call, so this method must run after
        // the credential check and before any redirect.
        this.Session["SG_nrec"] = this.SG_nrec;
        this.Session["SG_nmod"] = this.SG_nmod;
        this.Session["SG_nusr"] = this.SG_nusr;
        this.Session["SG_nomu"] = this.SG_nomu;
        this.Session["SG_cses"] = this.SG_cses;
        this.Session["SG_nomt"] = "";
        this.Session["SG_nactiv"] = "";
        this.Session["SG_ntarea"] = "";
        this.Session["SG_achiv"] = "";
        this.Session["SG_napl"] = 0;
        this.Session["SG_gcns"] = 0;
        this.Session["SG_ncat"] = 0;
    }

    protected void lnk_ayuda_Click(object sender, System.EventArgs e)
    {
        // Opens the help page in a modal dialog through a startup script; the page itself stays
        // where it is.
        this.L_javascript = "window.showModalDialog('h$$/quarimex_hlp_intro.aspx', window, ' dialogLeft:350px; dialogTop:100px; dialogHeight:500px; dialogWidth:400px; status:no;');";
        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "MiScript", this.L_javascript, true);
    }

    protected void lnk_salida_Click(object sender, System.EventArgs e)
    {
        // Leaves for the exit page without touching the session.
        this.Response.Redirect("quarimex_k_inisal.aspx");
    }

    protected void X0_exec(string instruccionSQL)
    {
        var comando = new System.Data.SqlClient.SqlCommand(instruccionSQL, this.G_ConectaBD);
        // Open throws if the shared connection is already open, which is why the query methods
        // must not nest.
        this.G_ConectaBD.Open();
        try
        {
            var Reader = comando.ExecuteReader();
            while (Reader.Read())
            {
                // A value such as CAJ becomes CAJç, and splitting on ç gives CAJ followed by an
                // empty entry, so slot 0 holds the whole first column unless that column itself
                // contains ç.
                this.G_Columnas = string.Format("{0}ç", Reader[0]);
                this.G_Col = this.G_Columnas.Split('ç');
                // Each row overwrites G_String, so the last row wins. With no rows, G_String keeps
                // its earlier value.
                this.G_String = this.G_Col[0];
            }
        }
        finally
        {
            this.G_ConectaBD.Close();
        }
    }

    protected void A_AsignaTitulo(string instruccionSQL)
    {
        // Convenience overload for command text with no parameters; it passes an empty array, so
        // AddRange adds nothing.
        this.A_AsignaTitulo(instruccionSQL, new System.Data.SqlClient.SqlParameter[0]);
    }

    private void A_AsignaTitulo(string instruccionSQL, params System.Data.SqlClient.SqlParameter[] parametros)
    {
        var comando = new System.Data.SqlClient.SqlCommand(instruccionSQL, this.G_ConectaBD);
        // Parameters are bound by name to the @ placeholders in the command text.
        comando.Parameters.AddRange(parametros);
        this.G_ConectaBD.Open();
        try
        {
            var Reader = comando.ExecuteReader();
            while (Reader.Read())
            {
                // Joins the first five columns with ç and splits them back, so column i ends in
                // G_Col[i] as text. A null column formats as empty text.
                this.G_Columnas = string.Format("{0}ç{1}ç{2}ç{3}ç{4}", Reader[0], Reader[1], Reader[2], Reader[3], Reader[4]);
                this.G_Col = this.G_Columnas.Split('ç');
                this.G_String = this.G_Col[0];
                // Columns 1 to 3 must hold integer text. Anything else, including empty text,
                // makes Convert.ToInt32 throw; the finally block still closes the connection.
                this.SG_nrec = System.Convert.ToInt32(this.G_Col[1]);
                this.SG_nmod = System.Convert.ToInt32(this.G_Col[2]);
                this.SG_nusr = System.Convert.ToInt32(this.G_Col[3]);
                this.SG_nomu = this.G_Col[4];
            }
        }
        finally
        {
            this.G_ConectaBD.Close();
        }
    }

    protected void A2_AsignaRec(string instruccionSQL)
    {
        var comando = new System.Data.SqlClient.SqlCommand(instruccionSQL, this.G_ConectaBD);
        this.G_ConectaBD.Open();
        try
        {
            var Reader = comando.ExecuteReader();
            while (Reader.Read())
            {
                // Only the first two columns are read; the last row sets both the prefix and the
                // suffix.
                this.G_Columnas = string.Format("{0}ç{1}", Reader[0], Reader[1]);
                this.G_Col = this.G_Columnas.Split('ç');
                this.L_prefijo = this.G_Col[0];
                this.L_subfijo = this.G_Col[1];
            }
        }
        finally
        {
            this.G_ConectaBD.Close();
        }
    }

    protected void X1_log(string instruccionSQL)
    {
        var comando = new System.Data.SqlClient.SqlCommand(instruccionSQL, this.G_ConectaBD);
        this.G_ConectaBD.Open();
        try
        {
            try
            {
                var Reader = comando.ExecuteReader();
                while (Reader.Read())
                {
                    // The row must have at least 47 columns, since the reader throws
                    // IndexOutOfRangeException for a missing index. Each value is joined with ç
                    // and then split, so index i in G_Col matches column i.
                    this.G_Columnas = string.Format("{0}ç{1}ç{2}ç{3}ç{4}ç{5}ç{6}ç{7}ç{8}ç{9}ç{10}ç{11}ç{12}ç{13}ç{14}ç{15}ç{16}ç{17}ç{18}ç{19}ç{20}ç{21}ç{22}ç{23}ç{24}ç{25}ç{26}ç{27}ç{28}ç{29}ç{30}ç{31}ç{32}ç{33}ç{34}ç{35}ç{36}ç{37}ç{38}ç{39}ç{40}ç{41}ç{42}ç{43}ç{44}ç{45}ç{46}", Reader[0], Reader[1], Reader[2], Reader[3], Reader[4], Reader[5], Reader[6], Reader[7], Reader[8], Reader[9], Reader[10], Reader[11], Reader[12], Reader[13], Reader[14], Reader[15], Reader[16], Reader[17], Reader[18], Reader[19], Reader[20], Reader[21], Reader[22], Reader[23], Reader[24], Reader[25], Reader[26], Reader[27], Reader[28], Reader[29], Reader[30], Reader[31], Reader[32], Reader[33], Reader[34], Reader[35], Reader[36], Reader[37], Reader[38], Reader[39], Reader[40], Reader[41], Reader[42], Reader[43], Reader[44], Reader[45], Reader[46]);
                    this.G_Col = this.G_Columnas.Split('ç');
                    this.L_NLOG = this.G_Col[0];
                    this.L_CAPT = this.G_Col[1];
                    this.L_CAPA = this.G_Col[2];
                    this.L_BAKI = this.G_Col[3];
                    this.L_BAKC = this.G_Col[4];
                    this.L_BORC = this.G_Col[5];
                    this.L_BORS = this.G_Col[6];
                    this.L_BORZ = this.G_Col[7];
                    this.L_LETT = this.G_Col[8];
                    this.L_LETC = this.G_Col[9];
                    this.L_LETZ = this.G_Col[10];
                    this.L_LETB = this.G_Col[11];
                    this.L_IMAG = this.G_Col[12];
                    this.L_AIMA = this.G_Col[13];
                    this.L_TXTE = this.G_Col[14];
                    this.L_AENT = this.G_Col[15];
                    this.L_TXTC = this.G_Col[16];
                    this.L_ACUE = this.G_Col[17];
                    this.L_TXTP = this.G_Col[18];
                    this.L_APIE = this.G_Col[19];
                    this.L_HEIG = this.G_Col[20];
                    this.L_WIDT = this.G_Col[21];
                    this.L_MODE = this.G_Col[22];
                    this.L_MODA = this.G_Col[23];
                    this.L_MSSU = this.G_Col[24];
                    this.L_ULNG = this.G_Col[25];
                    this.L_UMAX = this.G_Col[26];
                    this.L_UCLR = this.G_Col[27];
                    this.L_ULEC = this.G_Col[28];
                    this.L_UBRC = this.G_Col[29];
                    this.L_UBRS = this.G_Col[30];
                    this.L_UBRZ = this.G_Col[31];
                    this.L_MSSP = this.G_Col[32];
                    this.L_PLNG = this.G_Col[33];
                    this.L_PMAX = this.G_Col[34];
                    this.L_PCLR = this.G_Col[35];
                    this.L_PLEC = this.G_Col[36];
                    this.L_PBRC = this.G_Col[37];
                    this.L_PBRS = this.G_Col[38];
                    this.L_PBRZ = this.G_Col[39];
                    this.L_XPOS = this.G_Col[40];
                    this.L_TPOS = this.G_Col[41];
                    this.L_POSI = this.G_Col[42];
                    this.L_PTOP = this.G_Col[43];
                    this.L_PRIG = this.G_Col[44];
                    this.L_PBOT = this.G_Col[45];
                    this.L_PLEF = this.G_Col[46];
                }
            }
            catch (System.Data.SqlClient.SqlException)
            {
                this.lbl_mensaje.Text = "Error: en la lectura de la BD.";
            }
        }
        finally
        {
            this.G_ConectaBD.Close();
        }
    }

    protected void A0_IngresaInformacion()
    {
        // Most blocks below follow one rule: an empty setting changes nothing, and a non-empty one
        // is written to a style, attribute or control.
        if (this.L_CAPA.Length == 0)
        {
            this.L_CAPA = this.L_CAPA ?? "";
        }
        else
        {
            // The caption text comes from L_CAPT, but it is set only when the alignment value
            // L_CAPA is non-empty.
            this.t_tab_0.Caption = this.L_CAPT;
            this.t_tab_0.CaptionAlign = this.F_CaptionAlign.TableCaptionAlign(this.L_CAPA);
        }

        if (this.L_BAKI.Length == 0)
        {
            this.L_BAKI = this.L_BAKI ?? "";
        }
        else
        {
            // The value is wrapped in single quotes before it is added as the background-image
            // style.
            this.T_String = "'" + this.L_BAKI + "'";
            this.t_tab_0.Style.Add("background-image", this.T_String);
        }

        if (this.L_BAKC.Length == 0)
        {
            this.L_BAKC = this.L_BAKC ?? "";
        }
        else
        {
            this.T_String = this.L_BAKC;
            this.t_tab_0.Style.Add("background-color", this.T_String);
        }

        if (this.L_BORS.Length == 0)
        {
            this.L_BORS = this.L_BORS ?? "";
        }
        else
        {
            // Builds the border shorthand in the order L_BORZ, L_BORS, L_BORC, for example 1px
            // solid black. Only L_BORS decides whether it is applied.
            this.T_String = this.L_BORZ + " " + this.L_BORS + " " + this.L_BORC;
            this.t_tab_0.Style.Add("border", this.T_String);
        }

        if (this.L_LETT.Length == 0)
        {
            this.L_LETT = this.L_LETT ?? "";
        }
        else
        {
            // When L_LETT is non-empty, all four font styles are added together, even if L_LETZ,
            // L_LETC or L_LETB are empty.
            this.T_String = this.L_LETT;
            this.t_tab_0.Style.Add("font-family", this.T_String);
            this.T_String = this.L_LETZ;
            this.t_tab_0.Style.Add("font-size", this.T_String);
            this.T_String = this.L_LETC;
            this.t_tab_0.Style.Add("color", this.T_String);
            this.T_String = this.L_LETB;
            this.t_tab_0.Style.Add("font-weight", this.T_String);
        }

        if (this.L_IMAG.Length == 0)
        {
            this.L_IMAG = this.L_IMAG ?? "";
            // With no image set, the image control is hidden rather than left empty.
            this.img_login.Visible = false;
        }
        else
        {
            this.img_login.ImageUrl = this.L_IMAG;
            this.t_tab_0_r1_C11.Attributes.Add("align", this.L_AIMA);
        }

        if (this.L_TXTE.Length == 0)
        {
            this.L_TXTE = this.L_TXTE ?? "";
        }
        else
        {
            this.lbl_titu.Text = this.L_TXTE;
            this.t_tab_0_r2_C21.Attributes.Add("align", this.L_AENT);
        }

        if (this.L_TXTC.Length == 0)
        {
            this.L_TXTC = this.L_TXTC ?? "";
        }
        else
        {
            this.lbl_leyenda.Text = this.L_TXTC;
            this.t_tab_0_r3_C31.Attributes.Add("align", this.L_ACUE);
        }

        if (this.L_TXTP.Length == 0)
        {
            this.L_TXTP = this.L_TXTP ?? "";
        }
        else
        {
            this.lbl_pie.Text = this.L_TXTP;
            this.t_tab_0_r6_C61.Attributes.Add("align", this.L_APIE);
        }

        // Each literal emits a line break when visible. The mode check below hides all three when
        // L_MODE is empty or 0.
        this.lit_mod1.Text = "<br />";
        this.lit_mod2.Text = "<br />";
        this.lit_mod3.Text = "<br />";
        if (this.L_MODE.Length == 0)
        {
            this.L_MODE = "0";
        }

        if (this.L_MODE.Equals("0"))
        {
            this.lit_mod1.Visible = false;
            this.lit_mod2.Visible = false;
            this.lit_mod3.Visible = false;
        }

        // An empty L_MODA falls back to center for both button and input rows.
        if (this.L_MODA.Length == 0)
        {
            this.L_MODA = "center";
            this.t_tab_0_r4_C41.Attributes.Add("align", this.L_MODA);
            this.t_tab_0_r5_C51.Attributes.Add("align", this.L_MODA);
        }
        else
        {
            this.t_tab_0_r4_C41.Attributes.Add("align", this.L_MODA);
            this.t_tab_0_r5_C51.Attributes.Add("align", this.L_MODA);
        }

        if (this.L_HEIG.Length == 0)
        {
            this.L_HEIG = this.L_HEIG ?? "";
        }
        else
        {
            // A plain number is taken as pixels, for example 300 becomes 300px.
            this.T_String = this.L_HEIG + "px";
            this.t_tab_0.Style.Add("height", this.T_String);
        }

        if (this.L_WIDT.Length == 0)
        {
            this.L_WIDT = this.L_WIDT ?? "";
        }
        else
        {
            this.T_String = this.L_WIDT + "px";
            this.t_tab_0.Style.Add("width", this.T_String);
        }

        // An empty L_XPOS counts as 0, which means the table is aligned through L_TPOS instead of
        // being positioned.
        if (this.L_XPOS.Length == 0)
        {
            this.L_XPOS = "0";
        }

        if (this.L_XPOS.Equals("0"))
        {
            this.L_XPOS = "0";
            this.t_tab_0.HorizontalAlign = this.F_HorizontalAlign.HorizontalAlign(this.L_TPOS);
        }
        else
        {
            // Example: absolute, 10, 0, 0, 20 give "absolute; top: 10px; right: 0px; bottom: 0px;
            // left: 20px". This whole text becomes the position value, so the rendered style also
            // carries the four offsets.
            this.T_String = this.L_POSI + "; top: " + this.L_PTOP + "px; right: " + this.L_PRIG + "px; bottom: " + this.L_PBOT + "px; left: " + this.L_PLEF + "px";
            this.t_tab_0.Style.Add("position", this.T_String);
        }

        // Empty label texts fall back to Usuario: here and Password: for the second box.
        if (this.L_MSSU.Length == 0)
        {
            this.L_MSSU = "Usuario:";
            this.lbl_user.Text = this.L_MSSU;
        }
        else
        {
            this.lbl_user.Text = this.L_MSSU;
        }

        // The user box defaults to 100px width, a 12-character maxlength, a White background and
        // Black text when its settings are empty.
        if (this.L_ULNG.Length == 0)
        {
            this.txtUser.Style.Add("width", "100px");
        }
        else
        {
            this.T_String = this.L_ULNG + "px";
            this.txtUser.Style.Add("width", this.T_String);
        }

        if (this.L_UMAX.Length == 0)
        {
            this.txtUser.Attributes.Add("maxlength", "12");
        }
        else
        {
            this.txtUser.Attributes.Add("maxlength", this.L_UMAX);
        }

        if (this.L_UCLR.Length == 0)
        {
            this.txtUser.Style.Add("background-color", "White");
        }
        else
        {
            this.txtUser.Style.Add("background-color", this.L_UCLR);
        }

        if (this.L_ULEC.Length == 0)
        {
            this.txtUser.Style.Add("color", "Black");
        }
        else
        {
            this.txtUser.Style.Add("color", this.L_ULEC);
        }

        if (this.L_UBRS.Length == 0)
        {
            this.L_UBRS = this.L_UBRS ?? "";
        }
        else
        {
            // Same border shorthand rule as the table: width, style, colour, applied only when
            // L_UBRS is non-empty.
            this.T_String = this.L_UBRZ + " " + this.L_UBRS + " " + this.L_UBRC;
            this.txtUser.Style.Add("border", this.T_String);
        }

        if (this.L_MSSP.Length == 0)
        {
            this.L_MSSP = "Password:";
            this.lbl_pass.Text = this.L_MSSP;
        }
        else
        {
            this.lbl_pass.Text = this.L_MSSP;
        }

        // The password box mirrors the user box rules, with the same 100px, 12, White and Black
        // defaults.
        if (this.L_PLNG.Length == 0)
        {
            this.txtPass.Style.Add("width", "100px");
        }
        else
        {
            this.T_String = this.L_PLNG + "px";
            this.txtPass.Style.Add("width", this.T_String);
        }

        if (this.L_PMAX.Length == 0)
        {
            this.txtPass.Attributes.Add("maxlength", "12");
        }
        else
        {
            this.txtPass.Attributes.Add("maxlength", this.L_PMAX);
        }

        if (this.L_PCLR.Length == 0)
        {
            this.txtPass.Style.Add("background-color", "White");
        }
        else
        {
            this.txtPass.Style.Add("background-color", this.L_PCLR);
        }

        if (this.L_PLEC.Length == 0)
        {
            this.txtPass.Style.Add("color", "Black");
        }
        else
        {
            this.txtPass.Style.Add("color", this.L_PLEC);
        }

        if (this.L_PBRS.Length == 0)
        {
            this.L_PBRS = this.L_PBRS ?? "";
        }
        else
        {
            this.T_String = this.L_PBRZ + " " + this.L_PBRS + " " + this.L_PBRC;
            this.txtPass.Style.Add("border", this.T_String);
        }
    }

    protected void Page_Load(object sender, System.EventArgs e)
    {
        // The link text is raw image markup with mouse-over swaps, so each button renders as an
        // image.
        this.lnk_aceptar.Text =
            "<img src='$di/$def/$bot/Boton-Aceptar.png'  border='0' onmouseover=\" src='$di/$def/$bot/Boton-Aceptar-over.png' \" onmouseout= \" src='$di/$def/$bot/Boton-Aceptar.png' \" />";
        this.lnk_ayuda.Text =
            "<img src='$di/$def/$bot/Boton-Ayuda.png'  border='0' onmouseover=\" src='$di/$def/$bot/Boton-Ayuda-over.png' \" onmouseout= \" src='$di/$def/$bot/Boton-Ayuda.png' \" />";
        this.lnk_salida.Text =
            "<img src='$di/$def/$bot/Boton-Salida.png'  border='0' onmouseover=\" src='$di/$def/$bot/Boton-Salida-over.png' \" onmouseout= \" src='$di/$def/$bot/Boton-Salida.png' \" />";
        // Cleared on every request so an old read-error message does not persist; X1_log may set
        // it again.
        this.lbl_mensaje.Text = "";
        // Runs on every request, postbacks included, and must come before A0_IngresaInformacion,
        // which reads the fields it fills.
        this.X1_log("quarimex$2013..dt_a$$_$zlogprop " + this.G_Clave);
        this.A0_IngresaInformacion();
        // Leaves G_String holding this call's result. That value is what LX_body gets, and also
        // what the accept handler sees if its own query returns no row.
        this.X0_exec("quarimex$2013..dt_a$_a$e$scr002 'FIN'," + this.G_Clave);
        this.LX_body = this.G_String;
        // Runs after LX_body is assigned, so data-binding expressions on the page see the new
        // value.
        this.DataBind();
    }
}
