<%@ Page Language="C#" AutoEventWireup="true" CodeFile="quarimex_inimsg3.aspx.cs" Inherits="quarimex_inimsg3" %>
<!DOCTYPE html>
<html>
<head><title>Quarimex - Cambio de password</title></head>
<body <%# LX_body %>>
<form id="form1" runat="server">
Password anterior: <asp:TextBox ID="txtpasant" runat="server" TextMode="Password" MaxLength="12" /><br />
Password nuevo: <asp:TextBox ID="txtpasnvo" runat="server" TextMode="Password" /><br />
Confirmación: <asp:TextBox ID="txtpasconf" runat="server" TextMode="Password" /><br />
<asp:ImageButton ID="imbaceptar" runat="server" ImageUrl="$di/$def/$bot/Boton-Aceptar.png" OnClick="imbaceptar_Click" />
<asp:ImageButton ID="imbmesaje" runat="server" ImageUrl="$di/$def/$bot/Boton-Atras.png" OnClick="imbmesaje_Click" /><br />
<asp:Label ID="lblmensaje" runat="server" />
</form>
</body>
</html>
