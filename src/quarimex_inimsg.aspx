<%@ Page Language="C#" AutoEventWireup="true" CodeFile="quarimex_inimsg.aspx.cs" Inherits="quarimex_inimsg" %>
<!DOCTYPE html>
<html>
<head><title>Quarimex - Mensaje</title></head>
<body <%# LX_body %>>
<form id="form1" runat="server">
<asp:Label ID="lblMensaje" runat="server" /><br />
<asp:ImageButton ID="imbmesaje" runat="server" ImageUrl="$di/$def/$bot/Boton-Aceptar.png" OnClick="imbmesaje_Click" />
</form>
</body>
</html>
