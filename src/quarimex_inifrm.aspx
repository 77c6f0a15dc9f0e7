<%@ Page Language="C#" AutoEventWireup="true" CodeFile="quarimex_inifrm.aspx.cs" Inherits="quarimex_inifrm" %>
<!DOCTYPE html>
<html>
<head><title>Quarimex - Entrada</title></head>
<body <%# LX_body %>>
<form id="form1" runat="server">
<asp:Label ID="lblInfo" runat="server" /><br />
Usuario: <asp:TextBox ID="txtUser" runat="server" MaxLength="12" /><br />
Password: <asp:TextBox ID="txtPass" runat="server" TextMode="Password" MaxLength="12" /><br />
<asp:LinkButton ID="lnkaceptar" runat="server" OnClick="lnkaceptar_Click" />
<asp:LinkButton ID="lnkayuda" runat="server" OnClick="lnkayuda_Click" />
<asp:HyperLink ID="Hypsalida" runat="server" NavigateUrl="quarimex_inisal.aspx" />
</form>
</body>
</html>
