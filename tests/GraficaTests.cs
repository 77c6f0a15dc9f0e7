/*
 * Checks that Grafica.aspx renders its country chart as a green div holding a heading and a
 * four-row table of names and values.
 */
namespace Quarimex.Tests;

public class GraficaTests
{
    [Fact]
    public async Task LaGraficaMuestraLosPaicesEnVerde()
    {
        var html = await new Navegador().Abrir("Grafica.aspx");
        // All whitespace is removed first, so the country Estados Unidos is matched as
        // EstadosUnidos.
        var grafica = System.Text.RegularExpressions.Regex.Replace(html, "\\s+", "");
        Assert.Contains("<divid=\"Chart1\"style=\"color:green;\"><h3>Graficadelospaices</h3><table>" +
            "<tr><td>Mexico</td><td>1</td></tr><tr><td>Venezuela</td><td>2</td></tr>" +
            "<tr><td>Brazil</td><td>3</td></tr><tr><td>EstadosUnidos</td><td>4</td></tr></table></div>", grafica);
    }
}
