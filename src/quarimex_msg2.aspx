<%@ Page Language="C#" AutoEventWireup="true" Inherits="quarimex_msg2" %>
<!DOCTYPE html>
<html>
<head><title>Quarimex - Usuario bloqueado</title></head>
<body <%# LX_body %>>
<form id="Form1" runat="server">
<asp:Table ID="tab_a" runat="server"><asp:TableRow ID="TableRow1" runat="server"><asp:TableCell ID="TableCell1" runat="server">
  El usuario está bloqueado.<br />
  <asp:Label ID="txtdusr" runat="server" Text="Clave de desbloqueo:" />
  <asp:TextBox ID="txtpas2" runat="server" TextMode="Password" MaxLength="12" /><br />
  <asp:LinkButton ID="lnk_aceptar" runat="server" OnClick="lnk_aceptar_Click" />
  <asp:LinkButton ID="lnk_atras" runat="server" OnClick="lnk_atras_Click" />
</asp:TableCell></asp:TableRow></asp:Table>
<asp:Label ID="lblmensaje" runat="server" />
</form>
</body>
</html>
