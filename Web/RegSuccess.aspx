<%@ Page Language="C#" AutoEventWireup="true" Inherits="RegSuccess" Title="Registration" %>
<%-- The page the online registration (OnlineReg.aspx) ends on: the registration number, its fee receipt and the way
     on to the payment gateway. --%>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Registration</title>
    <style type="text/css">body { font-family: sans-serif; margin: 20px; }</style>
</head>
<body>
    <form id="form1" runat="server">
        <h2>Registration</h2>
        <p><asp:Image ID="imgSuccess" runat="server" AlternateText="" /></p>
        <h3><asp:Label ID="hf" runat="server"></asp:Label></h3>
        <asp:Button ID="btnPrint" runat="server" Text="Print receipt" OnClick="btnPrint_Click" />
        <asp:Button ID="btnProcedPay" runat="server" Text="Proceed to pay" OnClick="btnProcedPay_Click" />
        <p><a runat="server" href="~/Student/OnlineAdm.aspx">Online admission</a></p>
    </form>
</body>
</html>
