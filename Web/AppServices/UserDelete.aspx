<%@ Page Language="C#" AutoEventWireup="true" Inherits="AppServices_UserDelete" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>Delete User</title>
</head>
<body>
    <form id="f1" runat="server">
        <%-- Mono's ScriptManager.RegisterStartupScript writes the page's alert only through a ScriptManager on the page. --%>
        <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
        <div>
            <asp:Label ID="lblBranchName" runat="server" Text="Delete User"></asp:Label>
        </div>
        <div>
            <asp:Label ID="lblSchoolCode" runat="server" Text="School Code"></asp:Label>
            <asp:TextBox ID="txtSchoolCode" runat="server"></asp:TextBox>
        </div>
        <div>
            <asp:Label ID="lblUserName" runat="server" Text="User Name"></asp:Label>
            <asp:TextBox ID="txtUserName" runat="server"></asp:TextBox>
        </div>
        <div>
            <asp:Label ID="lblPin" runat="server" Text="Pin"></asp:Label>
            <asp:TextBox ID="txtPin" runat="server" TextMode="Password"></asp:TextBox>
        </div>
        <div>
            <asp:Button ID="btndlt" runat="server" Text="Delete" OnClick="btndlt_Click" />
        </div>
    </form>
</body>
</html>
