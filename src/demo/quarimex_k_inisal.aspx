<%@ Page Language="C#" AutoEventWireup="true" Inherits="quarimex_k_inisal" %>
<!DOCTYPE html>
<html>
<head><title>Quarimex - Salida</title></head>
<body>
<form id="form1" runat="server">
<p>Ha salido del sistema Quarimex.</p>
</form>
</body>
</html>
