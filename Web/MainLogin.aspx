<%@ Page Language="C#" AutoEventWireup="true" Inherits="MainLogin" Title="School Management" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>School Management</title>
    <style type="text/css">
        body { font-family: sans-serif; margin: 20px; }
    </style>
</head>
<body>
    <form id="f1" runat="server">
        <h2><asp:Label ID="lblBranchName" runat="server" Text="School Management"></asp:Label></h2>
        <div>
            Licenced to: <asp:Label ID="lblLicenceTo" runat="server"></asp:Label><br />
            <asp:Label ID="lblAddress" runat="server"></asp:Label><br />
            <asp:Label ID="lblAddress2" runat="server"></asp:Label>
        </div>
        <div>
            <asp:Label ID="lblschool" runat="server"></asp:Label>
            <asp:Label ID="lbldated" runat="server"></asp:Label>
            <asp:Label ID="lblstatus" runat="server" Visible="false"></asp:Label>
        </div>
        <p><a href="Login.aspx">Sign in</a></p>
    </form>
</body>
</html>
