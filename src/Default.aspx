<%@ Page Language="C#" AutoEventWireup="true" Src="Default.aspx.cs" Inherits="_Default" %>
<!DOCTYPE html>
<html>
<head><title>Quarimex</title></head>
<body <%# LX_body %>>
<form id="form1" runat="server">
<asp:Table ID="t_tab_0" runat="server">
  <asp:TableRow ID="t_tab_0_r1" runat="server"><asp:TableCell ID="t_tab_0_r1_C11" runat="server"><asp:Image ID="img_login" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow ID="t_tab_0_r2" runat="server"><asp:TableCell ID="t_tab_0_r2_C21" runat="server"><asp:Label ID="lbl_titu" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow ID="t_tab_0_r3" runat="server"><asp:TableCell ID="t_tab_0_r3_C31" runat="server"><asp:Label ID="lbl_leyenda" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow ID="t_tab_0_r4" runat="server"><asp:TableCell ID="t_tab_0_r4_C41" runat="server">
    <asp:Label ID="lbl_user" runat="server" /><asp:Literal ID="lit_mod1" runat="server" />
    <asp:TextBox ID="txtUser" runat="server" /><asp:Literal ID="lit_mod2" runat="server" />
    <asp:Label ID="lbl_pass" runat="server" /><asp:Literal ID="lit_mod3" runat="server" />
    <asp:TextBox ID="txtPass" runat="server" TextMode="Password" />
  </asp:TableCell></asp:TableRow>
  <asp:TableRow ID="t_tab_0_r5" runat="server"><asp:TableCell ID="t_tab_0_r5_C51" runat="server">
    <asp:LinkButton ID="lnk_aceptar" runat="server" OnClick="lnk_aceptar_Click" />
    <asp:LinkButton ID="lnk_ayuda" runat="server" OnClick="lnk_ayuda_Click" />
    <asp:LinkButton ID="lnk_salida" runat="server" OnClick="lnk_salida_Click" />
  </asp:TableCell></asp:TableRow>
  <asp:TableRow ID="t_tab_0_r6" runat="server"><asp:TableCell ID="t_tab_0_r6_C61" runat="server"><asp:Label ID="lbl_pie" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
<asp:Label ID="lbl_mensaje" runat="server" />
</form>
</body>
</html>
