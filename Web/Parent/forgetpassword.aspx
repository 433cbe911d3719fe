<%@ Page Language="C#" AutoEventWireup="true" Inherits="Parent_forgetpassword" Title="Forgot password" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Forgot password</title>
    <style type="text/css">body { font-family: sans-serif; margin: 20px; }</style>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server">
        </asp:ScriptManager>
        <h2>Forgot password</h2>
        <p>Admission No.: <asp:TextBox ID="TextBox1" runat="server"></asp:TextBox>
            <asp:Button ID="Button1" runat="server" Text="Send password" OnClick="Button1_Click" /></p>
        <asp:Label ID="Label1" runat="server"></asp:Label>
        <p><a runat="server" href="~/Parent/Login.aspx">Back to sign in</a></p>
    </form>
</body>
</html>
