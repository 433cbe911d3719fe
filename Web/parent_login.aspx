<%@ Page Language="C#" AutoEventWireup="true" Inherits="parent_login" Title="Student identity card" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Student identity card</title>
    <style type="text/css">body { font-family: sans-serif; margin: 20px; }</style>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server">
        </asp:ScriptManager>
        <h2>Student identity card</h2>
        <h3><asp:Label ID="lblBranchName" runat="server"></asp:Label></h3>
        <table>
            <tr><td>Session</td><td><asp:DropDownList ID="ddlFY" runat="server"></asp:DropDownList></td></tr>
            <tr><td>Admission No.</td><td><asp:TextBox ID="txtAdmissionno" runat="server"></asp:TextBox></td></tr>
        </table>
        <asp:Button ID="btnLogin" runat="server" Text="Show card" OnClick="btnLogin_Click" />
        <p><asp:Label ID="lblMsg" runat="server" ForeColor="Red"></asp:Label></p>
        <p><a runat="server" href="~/Parent/Login.aspx">Parent sign in</a></p>
    </form>
</body>
</html>
