/// <summary>
/// Builds a navigation tree from database rows that depend on the session, and turns a selected
/// node into a target page name that the markup reads through LX_frame. At Init it runs a command
/// and keeps the last value returned in LX_body, then data-binds. On the first, non-postback load
/// it fills the "TabMNU" table and walks its rows in order, nesting nodes by a level column.
/// Selecting a node splits the node's pipe-joined value back into parts, writes session values for
/// non-zero kinds, and rebinds. The two exit handlers each run a command with a session value as
/// parameter, then redirect.
/// </summary>
public class quarimex_menutree : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    protected System.Web.UI.WebControls.Image imglogo;
    protected System.Web.UI.WebControls.LinkButton lnk_salida;
    protected System.Web.UI.WebControls.TableCell tabideCell01;
    protected System.Web.UI.WebControls.Label lbluser;
    protected System.Web.UI.WebControls.TableCell tabideCell02;
    protected System.Web.UI.WebControls.TableRow tabideRow0;
    protected System.Web.UI.WebControls.TreeView tre_menu;
    protected System.Web.UI.WebControls.Table tabcaj;
    protected System.Web.UI.WebControls.TableCell TableCell1;
    protected System.Web.UI.WebControls.TableCell TableCell2;
    protected System.Web.UI.WebControls.TableRow TableRow1;
    protected System.Web.UI.WebControls.Table tabide;
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    /// <summary>
    /// Appended verbatim as the last SQL argument, so the value carries its own single quotes.
    /// </summary>
    private string G_Clave = "'CLAVE_PLACEHOLDER'";
    /// <summary>
    /// One connection is shared by every query method; each opens it and closes it around its own
    /// command, so the calls must run one after another and never nest.
    /// </summary>
    private System.Data.SqlClient.SqlConnection G_ConectaBD = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.AppSettings["G_DatosBD"]);
    private System.Data.DataSet L_dataset = new System.Data.DataSet();
    private string G_String;
    private string G_Columnas;
    private string G_Renglones;
    private int G_ind;
    private int G_ind2;
    private string[] G_Col = new string[20];
    private string[] G_Ren = new string[20];
    private string G_Cadena;
    /// <summary>
    /// Counters are incremented before use, so slot 0 of both node arrays stays null; 49 roots and
    /// 199 second-level nodes fit.
    /// </summary>
    private System.Web.UI.WebControls.TreeNode[] L_nodoraiz = new System.Web.UI.WebControls.TreeNode[50];
    private System.Web.UI.WebControls.TreeNode[] L_nodoniv2 = new System.Web.UI.WebControls.TreeNode[200];
    private string G_Redirect = "";
    private string LA_frame = "";
    public string LX_frame = "";
    public string LX_body = "";
    private string LX_cusr = "";
    private string LX_cses = "";
    private string L_nusr = "";
    private string L_cusr = "";
    private string L_cses = "";
    private string[] G_Parte = new string[10];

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

    protected void Page_Init(object sender, System.EventArgs e) {
        // Runs at Init, before Load, so LX_body is set when DataBind below evaluates the markup;
        // if no row comes back, G_String keeps its earlier value, null on a fresh page.
        this.X0_exec("quarimex$2013..dt_i$_i$zbody 'quarimex_a0$_tree'," + G_Clave);
        this.LX_body = this.G_String;

        this.DataBind();
    }

    protected void Page_Load(object sender, System.EventArgs e) {
        // The tree is built only on the first request and is not rebuilt on postback.
        if (!this.IsPostBack) {
            this.W1_CreaTablas("TabMNU", "quarimex$2013..dt_a$_z$zzmenu " + this.Session["SG_nmod"]);
            this.W2_LeeMenu();
        }
    }

    protected void W1_CreaTablas(string e_nomtab, string instruccionSQL) {
        // Fill adds the query rows to the named table in L_dataset; the finally closes the
        // connection even when Fill throws, and a second Close on a closed connection does
        // nothing.
        System.Data.SqlClient.SqlCommand LM_instruccion = new System.Data.SqlClient.SqlCommand(instruccionSQL, this.G_ConectaBD);
        System.Data.SqlClient.SqlDataAdapter L_adaptador = new System.Data.SqlClient.SqlDataAdapter(LM_instruccion);
        try {
            this.G_ConectaBD.Open();
            L_adaptador.Fill(this.L_dataset, e_nomtab);
            this.G_ConectaBD.Close();
        }
        finally {
            this.G_ConectaBD.Close();
        }
    }

    protected void W2_LeeMenu() {
        string LM_nodo = "";
        this.G_ind = 0;
        this.G_ind2 = 0;

        // Rows must arrive in tree order, because each level-2 row attaches to the latest level-1
        // node and each level-3 row to the latest level-2 node; a level-2 row before any level-1
        // row would hit the null slot 0.
        foreach (System.Data.DataRow drow in this.L_dataset.Tables["TabMNU"].Rows) {
            // Nine columns are joined with 'ç' and split again to give indexes 0 to 8; a column
            // whose text contains 'ç' shifts every later index.
            this.G_Renglones = string.Format("{0}ç{1}ç{2}ç{3}ç{4}ç{5}ç{6}ç{7}ç{8}", drow[0], drow[1], drow[2], drow[3], drow[4], drow[5], drow[6], drow[7], drow[8]);
            this.G_Ren = this.G_Renglones.Split('ç');

            // An empty column 8 becomes "Dat8", so the third part of the node value is never
            // empty.
            if (this.G_Ren[8].Length == 0) {
                this.G_Ren[8] = "Dat8";
            }
            // Node value is kind|page|col8|text. Example: col7 "0", col4 "ab", col3 "xy", col8 "",
            // col2 "Menu" gives "0|ab/quarimex_ab_xy|Dat8|Menu"; with col7 "1" the page part
            // becomes "ab/quarimex_ab_wmope".
            if (this.G_Ren[7].Equals("0")) {
                LM_nodo = this.G_Ren[7] + "|"
                            + this.G_Ren[4] + "/quarimex_"
                            + this.G_Ren[4] + "_"
                            + this.G_Ren[3] + "|"
                            + this.G_Ren[8] + "|" + this.G_Ren[2];
            }
            else {
                LM_nodo = this.G_Ren[7] + "|"
                            + this.G_Ren[4] + "/quarimex_"
                            + this.G_Ren[4] + "_wmope|"
                            + this.G_Ren[8] + "|" + this.G_Ren[2];
            }

            // Column 1 is the level. Any value other than "1", "2" or "3" writes "Error" to
            // lbluser and adds no node for that row.
            switch (this.G_Ren[1]) {
                case "1":
                    this.G_ind = this.G_ind + 1;
                    this.L_nodoraiz[this.G_ind] = new System.Web.UI.WebControls.TreeNode(this.G_Ren[2], LM_nodo, "");
                    this.tre_menu.Nodes.Add(this.L_nodoraiz[this.G_ind]);
                    break;
                case "2":
                    this.G_ind2 = this.G_ind2 + 1;
                    this.L_nodoniv2[this.G_ind2] = new System.Web.UI.WebControls.TreeNode(this.G_Ren[2], LM_nodo, "");
                    this.L_nodoraiz[this.G_ind].ChildNodes.Add(this.L_nodoniv2[this.G_ind2]);
                    break;
                case "3":
                    this.W3_ArbolNodoHijo(this.L_nodoniv2[this.G_ind2], this.G_Ren[2], LM_nodo);
                    break;
                default:
                    this.lbluser.Text = "Error";
                    break;
            }
        }
    }

    /// <summary>
    /// The new node goes into no array, so no row can attach beneath a level-3 node.
    /// </summary>
    protected void W3_ArbolNodoHijo(System.Web.UI.WebControls.TreeNode e_nodo, string e_nomb, string e_val) {
        System.Web.UI.WebControls.TreeNode LM_nodo = new System.Web.UI.WebControls.TreeNode();
        LM_nodo.Text = e_nomb;
        LM_nodo.Value = e_val;
        e_nodo.ChildNodes.Add(LM_nodo);
    }

    protected void tre_menu_SelectedNodeChanged(object sender, System.EventArgs e) {
        this.G_Cadena = this.tre_menu.SelectedValue;
        // Parts follow the format built in W2_LeeMenu: [0] kind, [1] page path without extension,
        // [2] column 8, [3] node text.
        this.G_Parte = this.G_Cadena.Split('|');

        // Kind "0" only sets the target and shows it in Label1; other kinds also store "1" and
        // "10" in SG_pag and SG_rxp, plus the object and title parts, before setting the target.
        if (this.G_Parte[0].Equals("0")) {
            this.G_Redirect = this.G_Parte[1] + ".aspx";
            this.Label1.Text = "Frame:" + this.G_Redirect;
        }
        else {
            this.Session["SG_pag"] = "1";
            this.Session["SG_rxp"] = "10";
            this.Session["SG_objeto"] = this.G_Parte[2];
            this.Session["SG_titulo"] = "PARAMETROS: " + this.G_Parte[3];
            this.G_Redirect = this.G_Parte[1] + ".aspx";
        }

        // Skips the rebind when the target equals LA_frame.
        if (this.LA_frame.Equals(this.G_Redirect)) {
            return;
        }

        // LX_frame is public so that binding expressions in the markup can read it; the DataBind
        // below refreshes them.
        this.LX_frame = this.G_Redirect;

        this.DataBind();
    }

    protected void Imbsalida_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
        // The session value goes in as the @valor parameter and is not spliced into the SQL text;
        // Response.Redirect then ends the response.
        this.X0_exec("quarimex$2013..dt_i$$_$dses @valor", string.Format("{0}", this.Session["SG_cses"]));
        this.Response.Redirect("quarimex_a0$_k_inisal.htm");
    }

    /// <summary>
    /// Open sits outside the try, so a failed open leaves nothing to close. Every row is read and
    /// G_String keeps the first column of the last row, cut at the first 'ç': "abçcd" becomes "ab".
    /// </summary>
    protected void X0_exec(string instruccionSQL) {
        System.Data.SqlClient.SqlCommand LM_instruccion = new System.Data.SqlClient.SqlCommand(instruccionSQL, this.G_ConectaBD);

        this.G_ConectaBD.Open();

        try {
            System.Data.SqlClient.SqlDataReader reader = LM_instruccion.ExecuteReader();
            while (reader.Read()) {
                this.G_Columnas = string.Format("{0}ç", reader[0]);
                this.G_Col = this.G_Columnas.Split('ç');

                this.G_String = this.G_Col[0];
            }
        }
        finally {
            this.G_ConectaBD.Close();
        }
    }

    protected void X0_exec(string instruccionSQL, string e_valor) {
        System.Data.SqlClient.SqlCommand LM_instruccion = new System.Data.SqlClient.SqlCommand(instruccionSQL, this.G_ConectaBD);
        LM_instruccion.Parameters.AddWithValue("@valor", e_valor);

        this.G_ConectaBD.Open();

        try {
            System.Data.SqlClient.SqlDataReader reader = LM_instruccion.ExecuteReader();
            while (reader.Read()) {
                this.G_Columnas = string.Format("{0}ç", reader[0]);
                this.G_Col = this.G_Columnas.Split('ç');

                this.G_String = this.G_Col[0];
            }
        }
        finally {
            this.G_ConectaBD.Close();
        }
    }

    /// <summary>
    /// Keeps both columns of the last row. A SqlException thrown while executing or reading is
    /// caught and shown in lbluser; one thrown by Open propagates.
    /// </summary>
    protected void Y0_Seg(string instruccionSQL) {
        System.Data.SqlClient.SqlCommand LM_instruccion = new System.Data.SqlClient.SqlCommand(instruccionSQL, this.G_ConectaBD);

        this.G_ConectaBD.Open();

        try {
            System.Data.SqlClient.SqlDataReader reader = LM_instruccion.ExecuteReader();
            while (reader.Read()) {
                this.G_Columnas = string.Format("{0}ç{1}", reader[0], reader[1]);
                this.G_Col = this.G_Columnas.Split('ç');

                this.LX_cusr = this.G_Col[0];
                this.LX_cses = this.G_Col[1];
            }
        }
        catch (System.Data.SqlClient.SqlException) {
            this.lbluser.Text = "Error: en la lectura";
        }
        finally {
            this.G_ConectaBD.Close();
        }
    }

    /// <summary>
    /// Passes SG_nusr rather than SG_cses, and clears the session before redirecting, so the next
    /// page finds no session values.
    /// </summary>
    protected void lnk_salida_Click(object sender, System.EventArgs e) {
        this.X0_exec("quarimex$2013..dt_a$$_$dses @valor", string.Format("{0}", this.Session["SG_nusr"]));
        this.Session.Clear();
        this.Response.Redirect("quarimex_k_inisal.aspx");
    }
}
