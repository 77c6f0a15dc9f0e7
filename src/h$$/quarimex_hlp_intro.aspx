<%@ Page Language="C#" AutoEventWireup="true" CodeFile="~/quarimex_iniayu.aspx.cs" Inherits="quarimex_iniayu" %>
<!DOCTYPE html>
<html>
<head><title>Quarimex - Ayuda</title></head>
<body>
<form id="form1" runat="server">
<h3>Ayuda para entrar al sistema</h3>
<p>Escriba su nombre de usuario y su password, y oprima Aceptar.</p>
<p>Si su usuario está bloqueado, se le pedirá su clave de desbloqueo; si su password debe cambiarse,
se le pedirá el anterior, el nuevo y su confirmación.</p>
<p>Con Salida deja la pantalla de acceso.</p>
</form>
</body>
</html>
