<%@ Page Language="C#" AutoEventWireup="true" CodeFile="quarimex_inisal.aspx.cs" Inherits="quarimex_inisal" %>
<!DOCTYPE html>
<html>
<head><title>Quarimex - Salida</title></head>
<body <%# LX_body %>>
<form id="form1" runat="server">
<p>Gracias por usar el sistema Quarimex.</p>
<asp:HyperLink ID="lnkcerrar" runat="server" NavigateUrl="#" /><br />
<asp:Label ID="lblmsg" runat="server" />
</form>
</body>
</html>
