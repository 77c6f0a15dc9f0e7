<%@ Page Language="C#" AutoEventWireup="true" CodeFile="quarimex_segsis.aspx.cs" Inherits="quarimex_segsis" %>
<!DOCTYPE html>
<html>
<head><title>Quarimex - Seguridad del sistema</title></head>
<body>
<form id="form1" runat="server">
<p>Seguridad del sistema Quarimex.</p>
</form>
</body>
</html>
