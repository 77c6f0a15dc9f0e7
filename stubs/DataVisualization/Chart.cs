// Stand-in for System.Web.DataVisualization (not Microsoft's chart control): only the members that the page
// Grafica and its markup use. It draws no picture: it renders the titles and the bound points
// (x label and y value) as plain HTML inside the control's tag, with the control's style.
using System.Collections;
using System.Collections.ObjectModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace System.Web.UI.DataVisualization.Charting
{
    public class Chart : WebControl
    {
        private readonly Collection<string> titulos = new Collection<string>();
        private readonly SeriesCollection series = new SeriesCollection();

        public Chart() : base(HtmlTextWriterTag.Div) { }

        /// <summary>
        /// Titles holds plain strings here, while in the real library it is a TitleCollection of
        /// Title objects.
        /// </summary>
        public Collection<string> Titles { get { return titulos; } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public SeriesCollection Series { get { return series; } }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (string titulo in titulos)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.H3);
                writer.WriteEncodedText(titulo);
                writer.RenderEndTag();
            }
            foreach (Series serie in series)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Table);
                foreach (string[] punto in serie.Points)
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                    foreach (string valor in punto)
                    {
                        writer.RenderBeginTag(HtmlTextWriterTag.Td);
                        writer.WriteEncodedText(valor);
                        writer.RenderEndTag();
                    }
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }
        }
    }

    public class SeriesCollection : Collection<Series> { }

    public class Series
    {
        private readonly DataPointCollection puntos = new DataPointCollection();

        public string Name { get; set; }

        public DataPointCollection Points { get { return puntos; } }
    }

    /// <summary>
    /// Each point is a string array of the x text followed by the y texts, while the real
    /// DataPointCollection holds DataPoint objects with numeric y values.
    /// </summary>
    public class DataPointCollection : Collection<string[]>
    {
        public void DataBindXY(IEnumerable xValue, params IEnumerable[] yValues)
        {
            var ys = new IEnumerator[yValues.Length];
            for (int i = 0; i < ys.Length; i++) ys[i] = yValues[i].GetEnumerator();
            foreach (object x in xValue)
            {
                var punto = new string[ys.Length + 1];
                punto[0] = Convert.ToString(x);
                for (int i = 0; i < ys.Length; i++)
                    punto[i + 1] = ys[i].MoveNext() ? Convert.ToString(ys[i].Current) : "";
                Add(punto);
            }
        }
    }
}
