<%@ Page Language="C#" AutoEventWireup="true" CodeFile="quarimex_inimsg2.aspx.cs" Inherits="quarimex_inimsg2" %>
<!DOCTYPE html>
<html>
<head><title>Quarimex - Usuario bloqueado</title></head>
<body <%# LX_body %>>
<form id="form1" runat="server">
El usuario está bloqueado. Clave de desbloqueo: <asp:TextBox ID="txtpas2" runat="server" TextMode="Password" MaxLength="12" /><br />
<asp:ImageButton ID="imbaceptar" runat="server" ImageUrl="$di/$def/$bot/Boton-Aceptar.png" OnClick="imbaceptar_Click" />
<asp:ImageButton ID="imbatras" runat="server" ImageUrl="$di/$def/$bot/Boton-Atras.png" OnClick="ImageButton_Click" /><br />
<asp:Label ID="lblmensaje" runat="server" />
</form>
</body>
</html>
