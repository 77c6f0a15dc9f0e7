<%@ Page Language="C#" AutoEventWireup="true" Inherits="Grafica" %>
<%@ Register Assembly="System.Web.DataVisualization" Namespace="System.Web.UI.DataVisualization.Charting" TagPrefix="asp" %>
<!DOCTYPE html>
<html>
<head><title>Quarimex - Grafica</title></head>
<body>
<form id="form1" runat="server">
<asp:Chart ID="Chart1" runat="server">
  <Series><asp:Series Name="Series1" /></Series>
</asp:Chart>
<asp:PlaceHolder ID="PlaceHolder1" runat="server" />
</form>
</body>
</html>
