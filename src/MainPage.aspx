<%@ Page Language="C#" %>
<%-- Stand-in for the larger program's sign-in and menu: signs in a user of SYS_user by id and links to the page. --%>
<%
object name = dblib.db.Execute("select USER_NAME from SYS_user where USER_ID = @p0", Request["user"] ?? "");
if (name != null)
{
    Session["LoginUserId"] = Request["user"];
    Session["LoginUserName"] = name;
}
%>
<html><body><form>使用者 <input name="user" /> <button>登入</button> <%= Session["LoginUserName"] %>
<a href="ecr_posnosetup.aspx?Sel=ECR_PosNoSetup">收銀機設定</a></form></body></html>
