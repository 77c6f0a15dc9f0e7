<%@ Page Language="C#" AutoEventWireup="true" Inherits="Entrada" %>
<!DOCTYPE html>
<html>
<head><title>Quarimex - Entrada</title></head>
<body>
<form id="form1" runat="server">
<p>Entrada al sistema Quarimex.</p>
<p><a href="Default.aspx">Volver a la pantalla de acceso</a></p>
</form>
</body>
</html>
