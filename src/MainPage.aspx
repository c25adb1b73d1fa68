<%@ Page Language="C#" %>
<%-- Stand-in for the larger program's sign-in and menu: signs in a user of SYS_user by id and links to the page. --%>
<script runat="server">
void SignIn(object sender, EventArgs e)
{
    object name = dblib.db.Scalar("select USER_NAME from SYS_user where USER_ID = @p0", txtUser.Text);
    if (name == null) return;
    Session["LoginUserId"] = txtUser.Text;
    Session["LoginUserName"] = name;
}
</script>
<html><body><form runat="server">
使用者 <asp:TextBox ID="txtUser" runat="server" /> <asp:Button ID="btnSignIn" runat="server" Text="登入" OnClick="SignIn" />
<%= Session["LoginUserName"] %> <a href="ecr_posnosetup.aspx?Sel=ECR_PosNoSetup">收銀機設定</a>
</form></body></html>
