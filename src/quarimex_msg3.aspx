<%@ Page Language="C#" AutoEventWireup="true" Inherits="quarimex_msg3" %>
<!DOCTYPE html>
<html>
<head><title>Quarimex - Cambio de password</title></head>
<body <%# LX_body %>>
<form id="Form1" runat="server">
<asp:Table ID="tab_b" runat="server"><asp:TableRow ID="TableRow2" runat="server"><asp:TableCell ID="TableCell2" runat="server">
  <asp:Label ID="txtdusr" runat="server" Text="Debe cambiar su password." /><br />
  Password anterior: <asp:TextBox ID="txtpasant" runat="server" TextMode="Password" MaxLength="12" /><br />
  Password nuevo: <asp:TextBox ID="txtpasnvo" runat="server" TextMode="Password" /><br />
  Confirmación: <asp:TextBox ID="txtpasconf" runat="server" TextMode="Password" /><br />
  <asp:LinkButton ID="lnk_aceptar" runat="server" OnClick="lnk_aceptar_Click" />
  <asp:LinkButton ID="lnk_atras" runat="server" OnClick="lnk_atras_Click" />
</asp:TableCell></asp:TableRow></asp:Table>
<asp:Label ID="lblmensaje" runat="server" />
</form>
</body>
</html>
