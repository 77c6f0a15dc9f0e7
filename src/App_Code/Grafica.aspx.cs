/*
 * Fills the page's chart on each load with the first four country names from a fixed list as X
 * values and the numbers 1 to 4 as Y values.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.UI.DataVisualization.Charting;

public partial class Grafica : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        int[] paises = new int[10] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
        string[] valores = new string[10] { "Mexico", "Venezuela", "Brazil", "Estados Unidos", "Canada", "Peru", "Bolibia", "Colonmbia", "Paraguay", "Argentina" };
        // n sets how many leading entries get charted, and it must stay at or below 10, the length
        // of both source arrays, or the copy loop throws.
        int n = 4;
        int[] pais = new int[n];
        string[] nombre = new string[n];

        for (int i = 0; i < pais.Length; i++)
        {
            pais[i] = paises[i];
            nombre[i] = valores[i];
        }

        this.Chart1.Titles.Add("Grafica de los paices");
        this.Chart1.Style.Add("color", "green");
        // DataBindXY pairs nombre[i] with pais[i], so the first point is "Mexico" at 1 and the
        // last is "Estados Unidos" at 4.
        this.Chart1.Series[0].Points.DataBindXY(nombre, pais);
    }
}
