using System;

// Maps the alignment name that the database holds (Left, Center, Right, Justify) to HorizontalAlign.
public class Sys_HorizontalAlign
{
    public System.Web.UI.WebControls.HorizontalAlign HorizontalAlign(string e_alineacion)
    {
        System.Web.UI.WebControls.HorizontalAlign L_alineacion;
        if (Enum.TryParse(e_alineacion, true, out L_alineacion))
            return L_alineacion;
        return System.Web.UI.WebControls.HorizontalAlign.NotSet;
    }
}
