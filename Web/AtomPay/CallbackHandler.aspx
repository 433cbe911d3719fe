<%@ Page Language="C#" AutoEventWireup="true" Inherits="AtomPay_CallbackHandler" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Payment Gateway Callback</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><a runat="server" href="~/FeesDashboard.aspx">Fees</a></p>
        <h2>Payment Gateway Callback</h2>
        <p>The payment gateway reports a transaction's result to this address (MerchantTxnID, AtomTxnId, VERIFIED ...).</p>
    </form>
</body>
</html>
