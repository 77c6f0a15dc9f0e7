/*
 * Drives the older login form and the pages it leads to, with one Navegador and so one session per
 * test. Unlike Default.aspx, this form answers a rejected or special login with a redirect to a
 * quarimex_inimsg page, which Navegador follows. Its buttons are ImageButtons, so Imagen posts the
 * click coordinates instead of an event target. The tests change the stored state of their users,
 * so the steps inside each test depend on their order.
 */
using System.Text.RegularExpressions;
using static Quarimex.Tests.Navegador;

namespace Quarimex.Tests;

// The older login form (quarimex_inifrm.aspx) and its pages.
public class InifrmTests
{
    /// <summary>
    /// Each row is a user and password the form refuses. The message label's text, stripped of
    /// tags, must begin with the expected words, including the two spaces around the name.
    /// </summary>
    [Theory]
    [InlineData("operador", "mal", "El 'PASSWORD' es incorrecto")]
    [InlineData("nadie", "x", "El nombre de USUARIO:  nadie  no existe")]
    [InlineData("ocupado", "ocupado1", "El USUARIO:  ocupado está ocupado?")]
    public async Task UnaEntradaRechazadaLlevaAlMensaje(string usuario, string password, string mensaje)
    {
        var b = new Navegador();
        var html = await b.Entrar("quarimex_inifrm.aspx", usuario, password);
        Assert.Equal("quarimex_inimsg.aspx", b.Redireccion);
        Assert.Contains("<body bgcolor=\"#F0F0E0\">", html);
        Assert.StartsWith(mensaje, Regex.Replace(Texto(html, "lblMensaje"), "<[^>]+>", ""));
        // The message page's image button sends the browser back to the form.
        await b.Imagen("imbmesaje");
        Assert.Equal("quarimex_inifrm.aspx", b.Redireccion);
    }

    [Fact]
    public async Task AyudaYSalida()
    {
        var b = new Navegador();
        var html = await b.Abrir("quarimex_inifrm.aspx");
        Assert.Matches("<a id=\"Hypsalida\" href=\"quarimex_inisal.aspx\">", html);
        await b.Enviar("lnkayuda");
        // The redirect to the help page is followed, so b.Html now holds that page.
        Assert.Equal("h$$/quarimex_hlp_intro.aspx", b.Redireccion);
        Assert.Contains("Ayuda para entrar al sistema", b.Html);
    }

    [Fact]
    public async Task LaEntradaMuestraAvisosUsuarioSistemaYRuta()
    {
        var b = new Navegador();
        var html = await b.Entrar("quarimex_inifrm.aspx", "operador", "operador1");
        Assert.Equal("quarimex_inient.aspx", b.Redireccion);
        Assert.Contains("<p>Aviso: mantenimiento el sabado.</p><p>Aviso: nuevo modulo de reportes.</p>", html);
        Assert.Equal("operador", Texto(html, "lblNomb"));
        Assert.Equal("Sistema Quarimex 2013", Texto(html, "lblSistem"));
        // The route shown on the entry page is the same one that lnkaceptar then redirects to.
        Assert.Contains("Ruta: demo/quarimex_a0$_k_inisel.aspx", html);
        await b.Enviar("lnkaceptar");
        Assert.Equal("demo/quarimex_a0$_k_inisel.aspx", b.Redireccion);
    }

    [Fact]
    public async Task ElBloqueadoSeDesbloquea()
    {
        var b = new Navegador();
        await b.Entrar("quarimex_inifrm.aspx", "bloqueo2", "bloqueo2");
        Assert.Equal("quarimex_inimsg2.aspx", b.Redireccion);
        // A wrong unlock key keeps the page open and shows its message, and imbatras then leaves
        // for Default.aspx without unlocking.
        Assert.Equal("( Clave de desbloqueo incorrecta)", Texto(await b.Imagen("imbaceptar", ("txtpas2", "otra")), "lblmensaje"));
        await b.Imagen("imbatras");
        Assert.Equal("Default.aspx", b.Redireccion);

        // The right key, llave2, unlocks the user, and the third login reaching the entry page
        // shows that the unlock was stored.
        await b.Entrar("quarimex_inifrm.aspx", "bloqueo2", "bloqueo2");
        await b.Imagen("imbaceptar", ("txtpas2", "llave2"));
        Assert.Equal("Default.aspx", b.Redireccion);
        await b.Entrar("quarimex_inifrm.aspx", "bloqueo2", "bloqueo2");
        Assert.Equal("quarimex_inient.aspx", b.Redireccion);
    }

    [Fact]
    public async Task ElQueDebeCambiarSuPasswordLoCambia()
    {
        var b = new Navegador();
        await b.Entrar("quarimex_inifrm.aspx", "cambio2", "cambio2");
        Assert.Equal("quarimex_inimsg3.aspx", b.Redireccion);
        // The fields are the old password, the new one and its confirmation. A confirmation that
        // differs keeps the page open with its message.
        var html = await b.Imagen("imbaceptar", ("txtpasant", "cambio2"), ("txtpasnvo", "otro1"), ("txtpasconf", "otro2"));
        Assert.Equal("( La confirmacion no coincide con el nuevo password)", Texto(html, "lblmensaje"));
        await b.Imagen("imbmesaje");
        Assert.Equal("Default.aspx", b.Redireccion);

        // A matching pair stores otro1 as the new password, which the next login then uses.
        await b.Entrar("quarimex_inifrm.aspx", "cambio2", "cambio2");
        await b.Imagen("imbaceptar", ("txtpasant", "cambio2"), ("txtpasnvo", "otro1"), ("txtpasconf", "otro1"));
        Assert.Equal("Default.aspx", b.Redireccion);
        await b.Entrar("quarimex_inifrm.aspx", "cambio2", "otro1");
        Assert.Equal("quarimex_inient.aspx", b.Redireccion);
    }

    [Fact]
    public async Task ElEncabezadoMuestraOrganizacionSistemaYFecha()
    {
        var html = await new Navegador().Abrir("quarimex_inienc.aspx");
        Assert.Contains("<body bgcolor=\"#E0E8F0\">", html);
        Assert.Equal("Quarimex S.A. de C.V.", Texto(html, "lblInfo"));
        Assert.Equal("Sistema Quarimex 2013", Texto(html, "lblSistem"));
        // The date is compared with the test machine's current day in dd/MM/yyyy, so the check
        // holds only while the server shows the same day.
        Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy"), Texto(html, "lblFech"));
    }

    [Fact]
    public async Task LaSalidaCierraLaVentana()
    {
        var b = new Navegador();
        var html = await b.Abrir("quarimex_inisal.aspx");
        Assert.Contains("<body bgcolor=\"#E0E8F0\">", html);
        // The parentheses and dollar signs are escaped because Matches reads its pattern as a
        // regex.
        Assert.Matches("<a id=\"lnkcerrar\" onclick=\"window.close\\(\\);\" href=\"#\"><img src=\"\\$di/\\$def/\\$bot/Boton-Cerrar.png\"", html);
        Assert.Contains("Seguridad del sistema Quarimex", await b.Abrir("quarimex_segsis.aspx"));
    }
}
