<%@ Page Language="C#" AutoEventWireup="true" Src="quarimex_inient.aspx.cs" Inherits="quarimex_inient" %>
<!DOCTYPE html>
<html>
<head><title>Quarimex - Entrada</title></head>
<body <%# LX_body %>>
<form id="form1" runat="server">
<asp:Table ID="tab_ent" runat="server"><asp:TableRow ID="TableRow1" runat="server"><asp:TableCell ID="TableCell1" runat="server">
  <asp:Table ID="tabent_A" runat="server"><asp:TableRow><asp:TableCell>
    <asp:Label ID="lblSistem" runat="server" /><br />Usuario: <asp:Label ID="lblNomb" runat="server" /><br />
    Ruta: <asp:Literal ID="litruta" runat="server" />
  </asp:TableCell></asp:TableRow></asp:Table>
  <asp:PlaceHolder ID="phoeventos" runat="server" />
  <asp:Table ID="tabent_B" runat="server"><asp:TableRow><asp:TableCell>
    <asp:LinkButton ID="lnkaceptar" runat="server" OnClick="lnkaceptar_Click" />
  </asp:TableCell></asp:TableRow></asp:Table>
</asp:TableCell></asp:TableRow></asp:Table>
</form>
</body>
</html>
