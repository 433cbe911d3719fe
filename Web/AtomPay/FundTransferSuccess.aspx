<%@ Page Language="C#" AutoEventWireup="true" Inherits="AtomPay_FundTransferSuccess" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Online Fee Payment</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><a runat="server" href="~/FeesDashboard.aspx">Fees</a></p>
        <h2><asp:Label ID="lblPayment" runat="server" Text="Online Fee Payment"></asp:Label></h2>
        <asp:Image ID="imgSuccess" runat="server" AlternateText="Payment status" />
        <div id="hs" runat="server" visible="false">
            <h3>Payment successful</h3>
        </div>
        <div id="hf" runat="server" visible="false">
            <h3>Payment failed</h3>
            <p>Your payment was not completed. No fee has been received.</p>
        </div>
        <p><asp:Label ID="lblTransactionNo" runat="server"></asp:Label></p>
        <asp:Button ID="btnPrint" runat="server" Text="Print Receipt" Visible="false" OnClick="btnPrint_Click" />
        <asp:Button ID="btnClose" runat="server" Text="Close" OnClick="btnClose_Click" />
    </form>
</body>
</html>
