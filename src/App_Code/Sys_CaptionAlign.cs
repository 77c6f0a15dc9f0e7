using System;

// Maps the caption alignment name that the database holds (Top, Bottom, Left, Right) to TableCaptionAlign.
public class Sys_CaptionAlign
{
    public System.Web.UI.WebControls.TableCaptionAlign TableCaptionAlign(string e_alineacion)
    {
        System.Web.UI.WebControls.TableCaptionAlign L_alineacion;
        if (Enum.TryParse(e_alineacion, true, out L_alineacion))
            return L_alineacion;
        return System.Web.UI.WebControls.TableCaptionAlign.NotSet;
    }
}
