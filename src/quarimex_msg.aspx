<%@ Page Language="C#" AutoEventWireup="true" Inherits="quarimex_msg" %>
<!DOCTYPE html>
<html>
<head><title>Quarimex - Mensaje</title></head>
<body <%# LX_body %>>
<form id="form1" runat="server">
<asp:Table ID="Table1" runat="server"><asp:TableRow><asp:TableCell><asp:Label ID="lblMensaje" runat="server" /></asp:TableCell></asp:TableRow></asp:Table>
<asp:Table ID="Table2" runat="server"><asp:TableRow><asp:TableCell>
  <asp:ImageButton ID="imbmesaje" runat="server" ImageUrl="$di/$def/$bot/Boton-Aceptar.png" OnClick="imbmesaje_Click" />
  <asp:LinkButton ID="lnk_cerrar" runat="server" OnClick="lnk_cerrar_Click" OnClientClick="window.close();"><img src="$di/$def/$bot/Boton-Cerrar.png" border="0" /></asp:LinkButton>
</asp:TableCell></asp:TableRow></asp:Table>
</form>
</body>
</html>
