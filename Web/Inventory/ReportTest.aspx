<%@ Page Language="C#" AutoEventWireup="true" Inherits="Inventory_ReportTest" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Payment Receipt</title>
    <style type="text/css">
        body { font-family: sans-serif; }
        table.report { border-collapse: collapse; }
        table.report td, table.report th { border: 1px solid #888; padding: 3px 6px; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <p><a runat="server" href="~/InventoryDashboard.aspx">Inventory</a> | <a runat="server" href="~/Inventory/Purchase.aspx">Purchase</a></p>
        <h2>Payment Receipt</h2>
<% if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0) {
       System.Data.DataRow r = ds.Tables[0].Rows[0]; %>
        <table class="report">
            <tr><th>Receipt No.</th><td><%= HttpUtility.HtmlEncode(Convert.ToString(r["PaymentID"])) %></td>
                <th>Date</th><td><%= HttpUtility.HtmlEncode(Convert.ToString(r["PaymentDate"])) %></td></tr>
            <tr><th>Vendor</th><td><%= HttpUtility.HtmlEncode(Convert.ToString(r["VendorName"])) %></td>
                <th>Bill No.</th><td><%= HttpUtility.HtmlEncode(Convert.ToString(r["BillNo"])) %> (<%= HttpUtility.HtmlEncode(Convert.ToString(r["BillDate"])) %>)</td></tr>
            <tr><th>Amount Paid</th><td><%= HttpUtility.HtmlEncode(Convert.ToString(r["PaymentAmount"])) %></td>
                <th>Mode</th><td><%= HttpUtility.HtmlEncode(Convert.ToString(r["PaymentMode"])) %> <%= HttpUtility.HtmlEncode(Convert.ToString(r["Bank"])) %> <%= HttpUtility.HtmlEncode(Convert.ToString(r["InstNo"])) %> <%= HttpUtility.HtmlEncode(Convert.ToString(r["ChequeDate"])) %></td></tr>
            <tr><th>Bill Total</th><td><%= HttpUtility.HtmlEncode(Convert.ToString(r["TotalAmount"])) %></td>
                <th>Paid So Far</th><td><%= HttpUtility.HtmlEncode(Convert.ToString(r["paidAmount"])) %></td></tr>
            <tr><th>Balance</th><td><%= HttpUtility.HtmlEncode(Convert.ToString(r["Balance"])) %></td>
                <th>Remarks</th><td><%= HttpUtility.HtmlEncode(Convert.ToString(r["Remarks"])) %></td></tr>
        </table>
<% } else { %>
        <p class="empty">No payment found.</p>
<% } %>
    </form>
</body>
</html>
