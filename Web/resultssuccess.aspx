<%@ Page Language="C#" AutoEventWireup="true" Inherits="resultssuccess" Title="Payment result" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Payment result</title>
    <style type="text/css">body { font-family: sans-serif; margin: 20px; }</style>
</head>
<body>
    <form id="form1" runat="server">
        <h2>Thank you</h2>
        <p><asp:Image ID="imgSuccess" runat="server" AlternateText="Success" /></p>
        <p><asp:Label ID="lblTransactionNo" runat="server"></asp:Label></p>
        <asp:Button ID="btnClose" runat="server" Text="Close" OnClick="btnClose_Click" />
    </form>
</body>
</html>
