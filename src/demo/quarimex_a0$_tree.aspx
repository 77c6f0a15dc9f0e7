<%@ Page Language="C#" AutoEventWireup="true" Src="quarimex_a0$_tree.aspx.cs" Inherits="quarimex_menutree" %>
<!DOCTYPE html>
<html>
<head><title>Quarimex - Menu</title></head>
<body <%# LX_body %>>
<form id="form1" runat="server">
<asp:Table ID="tabide" runat="server">
  <asp:TableRow ID="tabideRow0" runat="server">
    <asp:TableCell ID="tabideCell01" runat="server"><asp:Image ID="imglogo" runat="server" AlternateText="Quarimex" /></asp:TableCell>
    <asp:TableCell ID="tabideCell02" runat="server"><asp:Label ID="lbluser" runat="server" />
      <asp:LinkButton ID="lnk_salida" runat="server" OnClick="lnk_salida_Click"><img src="../$di/$def/$bot/Boton-Salida.png" border="0" /></asp:LinkButton></asp:TableCell>
  </asp:TableRow>
</asp:Table>
<asp:Table ID="tabcaj" runat="server">
  <asp:TableRow ID="TableRow1" runat="server">
    <asp:TableCell ID="TableCell1" runat="server" VerticalAlign="Top"><asp:TreeView ID="tre_menu" runat="server" OnSelectedNodeChanged="tre_menu_SelectedNodeChanged" /></asp:TableCell>
    <asp:TableCell ID="TableCell2" runat="server"><asp:Label ID="Label1" runat="server" /><br />
      <iframe id="frame" name="frame" width="600" height="400" src='<%# LX_frame %>'></iframe></asp:TableCell>
  </asp:TableRow>
</asp:Table>
</form>
</body>
</html>
