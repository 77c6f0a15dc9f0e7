/*
 * Drives Default.aspx through Navegador: its look read from the database, successful and rejected
 * logins, blocked users, forced password changes, help and exit, and the message pages when a
 * database read fails. A rejected login causes no redirect; instead, the post-back answers with a
 * script that opens quarimex_msg.aspx in a modal dialog, which the test then opens itself in the
 * same session. A logged-in user stays busy for other sessions until lnk_salida, so each test that
 * logs in also leaves, and the tests run one at a time because they share users and the database.
 */
using static Quarimex.Tests.Navegador;

namespace Quarimex.Tests;

// The login page (Default.aspx) and the pages it leads to.
public class LoginTests
{
    [Fact]
    public async Task LaPaginaMuestraElAspectoDeLaBaseDeDatos()
    {
        var html = await new Navegador().Abrir("Default.aspx");
        Assert.Contains("<body bgcolor=\"#F0F0E0\">", html);
        // The caption alignment is a name from the database; Sys_CaptionAlign parses it ignoring
        // case and gives NotSet for an unknown name.
        Assert.Matches("<caption align=\"Top\">\\s*Bienvenido a Quarimex\\s*</caption>", html);
        Assert.Contains("<table id=\"t_tab_0\" align=\"center\" style=\"background-color:#FFFFEE;border:2px solid Navy;font-family:Arial;font-size:12px;color:Navy;font-weight:bold;width:320px;\">", html);
        Assert.Equal("Entrada al Sistema", Texto(html, "lbl_titu"));
        Assert.Equal("Clave de usuario:", Texto(html, "lbl_user"));
        Assert.Equal("Password:", Texto(html, "lbl_pass"));
        Assert.Contains("id=\"txtUser\" maxlength=\"10\" style=\"width:140px;background-color:#EEFFEE;color:Black;\"", html);
        Assert.Contains("id=\"txtPass\" maxlength=\"12\" style=\"width:100px;background-color:White;color:Black;\"", html);
        Assert.DoesNotContain("img_login", html);
    }

    [Fact]
    public async Task ElUsuarioCorrectoLlegaAsuMenuYSaleLiberandoLaSesion()
    {
        var a = new Navegador();
        var html = await a.Entrar("Default.aspx", "admin", "admin1");
        // The menu page is where the redirect ends, so html holds the menu with all six nodes as
        // links.
        Assert.Equal("demo/quarimex_a0$_tree.aspx", a.Redireccion);
        Assert.Contains("<body bgcolor=\"#E8F0E8\">", html);
        foreach (var texto in new[] { "Catalogos", "Clientes", "Alta de clientes", "Reporte de clientes", "Procesos", "Cierre" })
            Assert.Contains(">" + texto + "</a>", html);

        // Nodo finds a node's post-back argument, and posting that argument with tre_menu as the
        // target selects the node; the page then shows the node's page in Label1 and in the
        // frame's src.
        html = await a.Enviar("tre_menu", Nodo(html, "Alta de clientes"));
        Assert.Equal("Frame:a0$/quarimex_a0$_clialt.aspx", Texto(html, "Label1"));
        Assert.Contains("src='a0$/quarimex_a0$_clialt.aspx'", html);
        html = await a.Enviar("tre_menu", Nodo(html, "Cierre"));
        Assert.Contains("src='a0$/quarimex_a0$_wmope.aspx'", html);

        // A second browser has its own session, so while a is logged in, admin counts as busy and
        // b gets only the dialog script.
        var b = new Navegador();
        Assert.Contains("quarimex_msg.aspx", await b.Entrar("Default.aspx", "admin", "admin1"));
        Assert.Contains("está ocupado", Texto(await b.Abrir("quarimex_msg.aspx"), "lblMensaje"));

        // After a leaves through lnk_salida, the same login from b reaches the menu, which shows
        // that leaving frees the user; b then leaves too, for the later tests.
        await a.Enviar("lnk_salida");
        Assert.Equal("demo/quarimex_k_inisal.aspx", a.Redireccion);
        await b.Entrar("Default.aspx", "admin", "admin1");
        Assert.Equal("demo/quarimex_a0$_tree.aspx", b.Redireccion);
        await b.Enviar("lnk_salida");
    }

    /// <summary>
    /// Takes the argument of the tre_menu __doPostBack call in the link whose text is exactly
    /// texto, with its quotes HTML-encoded as &amp;#39;. Because texto goes into the pattern
    /// unescaped, a regex character in texto changes the match, and a link that isn't found gives
    /// an empty string.
    /// </summary>
    static string Nodo(string html, string texto) =>
        System.Text.RegularExpressions.Regex.Match(html, "__doPostBack\\(&#39;tre_menu&#39;,&#39;([^&]*)&#39;\\)\"[^>]*>" + texto + "</a>").Groups[1].Value;

    [Fact]
    public async Task ElUsuarioDeCarpetaDeSalidaVaAlaPaginaDeSalida()
    {
        var b = new Navegador();
        await b.Entrar("Default.aspx", "salida", "salida1");
        Assert.Equal("quarimex_k_inisal.aspx", b.Redireccion);
    }

    /// <summary>
    /// The name with an apostrophe must come back whole inside the message.
    /// </summary>
    [Theory]
    [InlineData("admin", "mal", "El 'PASSWORD' es incorrecto")]
    [InlineData("o'nadie", "x", "El nombre de USUARIO:  o'nadie  no existe")]
    [InlineData("ocupado", "ocupado1", "El USUARIO:  ocupado está ocupado?")]
    public async Task UnaEntradaRechazadaAbreElMensaje(string usuario, string password, string mensaje)
    {
        var b = new Navegador();
        Assert.Contains("window.showModalDialog('quarimex_msg.aspx'", await b.Entrar("Default.aspx", usuario, password));
        Assert.Null(b.Redireccion);
        var html = await b.Abrir("quarimex_msg.aspx");
        Assert.Contains("<body bgcolor=\"#FFF0F0\">", html);
        Assert.StartsWith(mensaje, System.Text.RegularExpressions.Regex.Replace(Texto(html, "lblMensaje"), "<[^>]+>", ""));
        await b.Imagen("imbmesaje");
        // The message page's button goes to Entrada.aspx, not back to Default.aspx.
        Assert.Equal("Entrada.aspx", b.Redireccion);
    }

    [Fact]
    public async Task ElUsuarioBloqueadoSeDesbloqueaConSuClave()
    {
        var b = new Navegador();
        await b.Entrar("Default.aspx", "bloqueo", "bloqueo1");
        Assert.Equal("quarimex_msg2.aspx", b.Redireccion);
        await b.Enviar("lnk_atras");
        Assert.Equal("Default.aspx", b.Redireccion);

        await b.Entrar("Default.aspx", "bloqueo", "bloqueo1");
        // These pages use link post-backs, so Enviar names lnk_aceptar as the event target, with
        // an empty argument and the key in txtpas2.
        var html = await b.Enviar("lnk_aceptar", "", ("txtpas2", "otra"));
        Assert.Equal("( Clave de desbloqueo incorrecta)", Texto(html, "lblmensaje"));
        await b.Enviar("lnk_aceptar", "", ("txtpas2", "llave"));
        Assert.Equal("Default.aspx", b.Redireccion);

        await b.Entrar("Default.aspx", "bloqueo", "bloqueo1");
        Assert.Equal("demo/quarimex_a0$_tree.aspx", b.Redireccion);
        await b.Enviar("lnk_salida");
    }

    [Fact]
    public async Task ElUsuarioQueDebeCambiarSuPasswordLoCambia()
    {
        var b = new Navegador();
        await b.Entrar("Default.aspx", "cambio", "cambio1");
        Assert.Equal("quarimex_msg3.aspx", b.Redireccion);
        // Four tries in one session: a wrong old password, a confirmation that differs, a
        // 14-character new password (two more than txtPass's maxlength of 12) that comes back as
        // the database error, and last a valid change.
        var html = await b.Enviar("lnk_aceptar", "", ("txtpasant", "mal"), ("txtpasnvo", "nuevo1"), ("txtpasconf", "nuevo1"));
        Assert.Equal("( Password anterior incorrecto)", Texto(html, "lblmensaje"));
        html = await b.Enviar("lnk_aceptar", "", ("txtpasant", "cambio1"), ("txtpasnvo", "nuevo1"), ("txtpasconf", "nuevo2"));
        Assert.Equal("( La confirmacion no coincide con el nuevo password)", Texto(html, "lblmensaje"));
        html = await b.Enviar("lnk_aceptar", "", ("txtpasant", "cambio1"), ("txtpasnvo", "muy-largo-1234"), ("txtpasconf", "muy-largo-1234"));
        Assert.Equal("Error al Accesar la Base de Datos?", Texto(html, "lblmensaje"));
        await b.Enviar("lnk_aceptar", "", ("txtpasant", "cambio1"), ("txtpasnvo", "nuevo1"), ("txtpasconf", "nuevo1"));
        Assert.Equal("Default.aspx", b.Redireccion);

        // The old password is now refused with the dialog script, and the new one reaches the
        // menu.
        Assert.Contains("quarimex_msg.aspx", await b.Entrar("Default.aspx", "cambio", "cambio1"));
        await b.Entrar("Default.aspx", "cambio", "nuevo1");
        Assert.Equal("demo/quarimex_a0$_tree.aspx", b.Redireccion);
        await b.Enviar("lnk_salida");
    }

    [Fact]
    public async Task AyudaAbreLaAyudaYSalidaLaPaginaDeSalida()
    {
        var b = new Navegador();
        await b.Abrir("Default.aspx");
        Assert.Contains("window.showModalDialog('h$$/quarimex_hlp_intro.aspx'", await b.Enviar("lnk_ayuda"));
        Assert.Contains("Ayuda para entrar al sistema", await b.Abrir("h$$/quarimex_hlp_intro.aspx"));
        // Enviar posts to the page now open and reads that page's hidden fields, so Default.aspx
        // must be opened again after the help page.
        await b.Abrir("Default.aspx");
        await b.Enviar("lnk_salida");
        Assert.Equal("quarimex_k_inisal.aspx", b.Redireccion);
    }

    // While the body of the message pages can't be read, they say so, and each hands its connection back to the pool.
    [Fact]
    public async Task SiElCuerpoNoSeLeeLosMensajesLoDicenYDevuelvenLaConexion()
    {
        var b = new Navegador();
        using var cliente = new HttpClient();
        // Opening msg2 before counting puts the connections that a first visit opens into the
        // baseline.
        await b.Abrir("quarimex_msg2.aspx");
        var conexiones = Conexiones();
        // Renaming the two functions makes the pages' database reads fail. Both renames go in one
        // -c string, which psql runs as one transaction.
        Psql("ALTER FUNCTION \"quarimex$2013\".\"dt_a$_a$e$scr002\"(text,text) RENAME TO x_scr002;" +
             "ALTER FUNCTION \"quarimex$2013\".\"dt_i$_i$zbody\"(text,text) RENAME TO x_zbody");
        // The finally block puts the names back even when an assertion fails, so later tests still
        // find the functions.
        try
        {
            // The pages are visited in three rounds, so any connection a page kept open would push
            // the count above the baseline.
            for (var i = 0; i < 3; i++)
            {
                // quarimex_msg.aspx is loaded through a client outside b's session, and its answer
                // is ignored.
                await cliente.GetAsync(new Uri(Sitio, "quarimex_msg.aspx"));
                Assert.Equal("Error: en la lectura", Texto(await b.Abrir("quarimex_msg2.aspx"), "lblmensaje"));
                Assert.Equal("Error: en la lectura", Texto(await b.Abrir("quarimex_msg3.aspx"), "lblmensaje"));
            }
            Assert.True(Conexiones() <= conexiones, "the pages keep connections open");
        }
        finally
        {
            Psql("ALTER FUNCTION \"quarimex$2013\".x_scr002(text,text) RENAME TO \"dt_a$_a$e$scr002\";" +
                 "ALTER FUNCTION \"quarimex$2013\".x_zbody(text,text) RENAME TO \"dt_i$_i$zbody\"");
        }
    }

    // Open connections from the site to the SQL Server stand-in on 127.0.0.1:1433.
    static int Conexiones() =>
        File.ReadLines("/proc/net/tcp").Count(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries) is var c && c[2] == "0100007F:0599" && c[3] == "01");

    static void Psql(string sql)
    {
        // ArgumentList hands each item to psql as it is, so the SQL's quotes and dollar signs need
        // no shell quoting; ON_ERROR_STOP=1 makes a failing statement end psql with a non-zero
        // code.
        using var psql = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("psql")
            { ArgumentList = { "-h", "127.0.0.1", "-U", "postgres", "-d", "quarimex", "-v", "ON_ERROR_STOP=1", "-qc", sql } });
        psql.WaitForExit();
        Assert.Equal(0, psql.ExitCode);
    }
}
