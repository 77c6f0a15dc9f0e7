/// <summary>
/// Renders an entry screen on every load. Database-supplied HTML fragments go into a placeholder,
/// and the labels show the session user and a system title. A path prefix and suffix are looked up
/// by the session's record number, and the target URL is built into litruta. A closing fragment is
/// read into LX_body for data binding. The accept button redirects to litruta.Text, which Page_Load
/// rebuilt on that same request before the click event runs.
/// </summary>
public class quarimex_inient : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    protected System.Web.UI.WebControls.Label lblSistem;
    protected System.Web.UI.WebControls.Label lblNomb;
    protected System.Web.UI.WebControls.LinkButton lnkaceptar;
    protected System.Web.UI.WebControls.Table tabent_B;
    protected System.Web.UI.WebControls.PlaceHolder phoeventos;
    protected System.Web.UI.WebControls.TableCell TableCell1;
    protected System.Web.UI.WebControls.TableRow TableRow1;
    protected System.Web.UI.WebControls.Table tabent_A;
    protected System.Web.UI.WebControls.Table tab_ent;
    protected System.Web.UI.WebControls.Literal litruta;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    private System.Data.SqlClient.SqlConnection G_ConectaBD = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.AppSettings["G_DatosBD"]);
    private string G_Clave = "'CLAVE_PLACEHOLDER'";
    private string G_Titulo;

    private int SG_nrec;
    private string TEM_nrec;

    private string L_prefijo;
    private string L_subfijo;

    private string G_Columnas;
    private string[] G_Col;
    public string LX_body = "";
    


    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }
    
    protected System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
    
    protected void Page_Load(object sender, System.EventArgs e) {
        // The button text is raw image HTML that swaps its source on hover; it is reassigned on
        // every load.
        this.lnkaceptar.Text = "<img src=\"$di/$def/$bot/Boton-Aceptar.png\"  border=\"0\" onmouseover='src=\"$di/$def/$bot/Boton-Aceptar-over.png\"' onmouseout='src=\"$di/$def/$bot/Boton-Aceptar.png\"'/>";
        // Each returned row adds one Literal to phoeventos, so fragments render in the order the
        // procedure returns them.
        this.W1_LeeMens("quarimex$2013..dt_a$_a$f$scr004 " + G_Clave);
        // Formatting a missing session value yields "", which becomes "0" so that Convert.ToInt32
        // gets a number; non-numeric text would throw FormatException.
        this.TEM_nrec = string.Format("{0}", this.Session["SG_nrec"]);

        if (this.TEM_nrec.Length == 0) {
            this.TEM_nrec = "0";
        }

        this.lblNomb.Text = string.Format("{0}", this.Session["SG_user"]);
        this.SG_nrec = System.Convert.ToInt32(this.TEM_nrec);
        this.A_AsignaTitulo("quarimex$2013..dt_a$$_$sis ");
        this.lblSistem.Text = this.G_Titulo;
        this.A2_AsignaRecon("quarimex$2013..dt_a$$_$selrec " + this.SG_nrec);

        // Example: prefix "ab" and suffix "xy" give "ab/quarimex_xy_k_inisel.aspx"; with no row
        // both stay null and concatenate as empty, giving "/quarimex__k_inisel.aspx".
        this.litruta.Text = this.L_prefijo + "/quarimex_" + this.L_subfijo + "_k_inisel.aspx";
        this.K0_body("quarimex$2013..dt_a$_a$e$scr002 'FIN'," + G_Clave);
        this.DataBind();
    }

    /// <summary>
    /// The last row's first column wins; with no row G_Titulo stays null and the label shows empty.
    /// </summary>
    protected void A_AsignaTitulo(string instruccionSQL) {
        System.Data.SqlClient.SqlCommand LM_instruccion = new System.Data.SqlClient.SqlCommand(instruccionSQL, this.G_ConectaBD);
        this.G_ConectaBD.Open();

        try {
            System.Data.SqlClient.SqlDataReader reader = LM_instruccion.ExecuteReader();
            while (reader.Read()) {
                this.G_Titulo = string.Format("{0}", reader[0]);
            }
        }
        finally {
            this.G_ConectaBD.Close();
        }
    }

    /// <summary>
    /// Both columns are joined with 'ç' and split again, so a 'ç' inside the first column shifts
    /// part of it into L_subfijo.
    /// </summary>
    protected void A2_AsignaRecon(string instruccionSQL) {
        System.Data.SqlClient.SqlCommand LM_instruccion = new System.Data.SqlClient.SqlCommand(instruccionSQL, this.G_ConectaBD);
        this.G_ConectaBD.Open();

        try {
            System.Data.SqlClient.SqlDataReader reader = LM_instruccion.ExecuteReader();
            while (reader.Read()) {
                this.G_Columnas = string.Format("{0}ç{1}", reader[0], reader[1]);
                this.G_Col = this.G_Columnas.Split('ç');

                this.L_prefijo = this.G_Col[0];
                this.L_subfijo = this.G_Col[1];
            }
        }
        finally {
            this.G_ConectaBD.Close();
        }
    }

    /// <summary>
    /// A SqlException is shown in lblSistem, replacing the title set earlier in Page_Load.
    /// </summary>
    protected void K0_body(string instruccionSQL) {
        System.Data.SqlClient.SqlCommand LM_instruccion = new System.Data.SqlClient.SqlCommand(instruccionSQL, this.G_ConectaBD);
        this.G_ConectaBD.Open();

        try {
            System.Data.SqlClient.SqlDataReader reader = LM_instruccion.ExecuteReader();
            while (reader.Read()) {
                this.G_Columnas = string.Format("{0}", reader[0]);
                this.G_Col = this.G_Columnas.Split('ç');

                this.LX_body = this.G_Col[0];
            }
        }
        catch (System.Data.SqlClient.SqlException) {
            this.lblSistem.Text = "Error: en la lectura";
        }
        finally {
            this.G_ConectaBD.Close();
        }
    }

    /// <summary>
    /// Only the text before the first 'ç' in each row is passed on.
    /// </summary>
    protected void W1_LeeMens(string instruccionSQL) {
        System.Data.SqlClient.SqlCommand LM_instruccion = new System.Data.SqlClient.SqlCommand(instruccionSQL, this.G_ConectaBD);
        this.G_ConectaBD.Open();

        try {
            System.Data.SqlClient.SqlDataReader reader = LM_instruccion.ExecuteReader();
            while (reader.Read()) {
                this.G_Columnas = string.Format("{0}", reader[0]);
                this.G_Col = this.G_Columnas.Split('ç');

                this.W2_EscHtml(this.G_Col[0]);
            }
        }
        finally {
            this.G_ConectaBD.Close();
        }
    }

    /// <summary>
    /// Literal emits its Text without encoding, so each row's HTML renders as markup.
    /// </summary>
    protected void W2_EscHtml(string Linea) {
        System.Web.UI.WebControls.Literal literal = new System.Web.UI.WebControls.Literal();
        literal.Text = Linea;
        this.phoeventos.Controls.Add(literal);
    }

    protected void lnkaceptar_Click(object sender, System.EventArgs e) {
        this.Response.Redirect(this.litruta.Text);
    }
}
