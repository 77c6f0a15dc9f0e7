using System.Net;
using System.Text.RegularExpressions;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Quarimex.Tests;

// One browser user of the site on 127.0.0.1:8080: its own cookie jar (and so its own ASP.NET session),
// redirects followed by hand so that each one can be checked, post-backs as a browser sends them.
public class Navegador
{
    /// <summary>
    /// A QUARIMEX_URL without a trailing '/' would make relative pages replace its last segment.
    /// </summary>
    public static readonly Uri Sitio = new(Environment.GetEnvironmentVariable("QUARIMEX_URL") ?? "http://127.0.0.1:8080/");
    /// <summary>
    /// Redirects are not followed automatically, so Pedir sees each 3xx.
    /// </summary>
    readonly HttpClient cliente = new(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false }) { BaseAddress = Sitio };

    public Uri Direccion { get; private set; }
    public string Html { get; private set; }
    // where the last request was sent on to, relative to the site, or null
    public string Redireccion { get; private set; }

    public async Task<string> Abrir(string pagina)
    {
        await Pedir(new HttpRequestMessage(HttpMethod.Get, new Uri(Sitio, pagina)));
        return Html;
    }

    // A post-back of the page now open: its hidden fields, the event's target and argument, and the fields given.
    public async Task<string> Enviar(string objetivo, string argumento = "", params (string, string)[] campos)
    {
        var datos = new Dictionary<string, string>();
        // Relies on ASP.NET writing type, name, id and value in that order. Values are decoded as
        // a browser would send them.
        foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            datos[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        datos["__EVENTTARGET"] = objetivo;
        datos["__EVENTARGUMENT"] = argumento;
        // Given fields override hidden ones of the same name.
        foreach (var (nombre, valor) in campos) datos[nombre] = valor;
        // Posts to the address the last response came from, after any redirects.
        await Pedir(new HttpRequestMessage(HttpMethod.Post, Direccion) { Content = new FormUrlEncodedContent(datos) });
        return Html;
    }

    // A click on an ImageButton: no event target, the button's x and y.
    public Task<string> Imagen(string boton, params (string, string)[] campos) =>
        Enviar("", "", campos.Append((boton + ".x", "5")).Append((boton + ".y", "5")).ToArray());

    async Task Pedir(HttpRequestMessage pedido)
    {
        // A request without a redirect leaves this null.
        Redireccion = null;
        while (true)
        {
            var respuesta = await cliente.SendAsync(pedido);
            Direccion = pedido.RequestUri;
            Html = await respuesta.Content.ReadAsStringAsync();
            // Only 301, 302 and 303 are followed; any other status must be a success.
            if (respuesta.StatusCode is not (HttpStatusCode.Found or HttpStatusCode.Moved or HttpStatusCode.SeeOther))
            {
                Assert.True(respuesta.IsSuccessStatusCode, $"{Direccion}: {(int)respuesta.StatusCode}\n{Html}");
                return;
            }
            // Location may be relative and is resolved against the current address.
            var destino = new Uri(Direccion, respuesta.Headers.Location);
            // Unescaped so '$' reads as written, e.g. "demo/quarimex_a0$_tree.aspx".
            Redireccion = Uri.UnescapeDataString(Sitio.MakeRelativeUri(destino).ToString());
            // A target with no file under src is not requested. Redireccion is still set, and Html
            // keeps the redirect's body.
            if (!File.Exists(Path.Combine(Raiz, "src", destino.AbsolutePath.TrimStart('/')))) return;
            // Followed with GET, as browsers do after a POST.
            pedido = new HttpRequestMessage(HttpMethod.Get, destino);
        }
    }

    // Logs in on a login page (Default.aspx or quarimex_inifrm.aspx) through its Aceptar link.
    public async Task<string> Entrar(string pagina, string usuario, string password)
    {
        await Abrir(pagina);
        // Both forms post the fields txtUser and txtPass.
        return await Enviar(pagina == "Default.aspx" ? "lnk_aceptar" : "lnkaceptar", "", ("txtUser", usuario), ("txtPass", password));
    }

    public static readonly string Raiz = BuscarRaiz();

    static string BuscarRaiz()
    {
        var d = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(d, "quarimex.slnx"))) d = Path.GetDirectoryName(d);
        return d;
    }

    /// <summary>
    /// Reads only span elements; a missing id gives "".
    /// </summary>
    public static string Texto(string html, string id) =>
        WebUtility.HtmlDecode(Regex.Match(html, $"id=\"{id}\"[^>]*>(.*?)</span>", RegexOptions.Singleline).Groups[1].Value);
}
