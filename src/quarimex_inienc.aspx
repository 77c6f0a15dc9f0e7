<%@ Page Language="C#" AutoEventWireup="true" CodeFile="quarimex_inienc.aspx.cs" Inherits="quarimex_inienc" %>
<!DOCTYPE html>
<html>
<head><title>Quarimex - Encabezado</title></head>
<body <%# LX_body %>>
<form id="form1" runat="server">
<asp:Label ID="lblInfo" runat="server" /><br />
<asp:Label ID="lblSistem" runat="server" /><br />
<asp:Label ID="lblFech" runat="server" />
</form>
</body>
</html>
