<%@ Page Language="C#" AutoEventWireup="true" Inherits="Inventory_PurchasePayment" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>Purchase Payment</title>
    <style type="text/css">
        body { font-family: sans-serif; }
        table.report { border-collapse: collapse; }
        table.report td, table.report th { border: 1px solid #888; padding: 3px 6px; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <p><a runat="server" href="~/InventoryDashboard.aspx">Inventory</a> | <a runat="server" href="~/Inventory/Purchase.aspx">Purchase</a></p>
        <h2>Purchase Payment</h2>
<% if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0) {
       System.Data.DataRow p = ds.Tables[0].Rows[0]; %>
        <table class="report">
            <tr><th>Bill No.</th><td><%= HttpUtility.HtmlEncode(Convert.ToString(p["BillNo"])) %></td>
                <th>Bill Date</th><td><%= HttpUtility.HtmlEncode(Convert.ToString(p["BillDate"])) %></td></tr>
            <tr><th>Vendor</th><td colspan="3"><%= HttpUtility.HtmlEncode(Convert.ToString(p["VendorName"])) %></td></tr>
            <tr><th>Total</th><td><%= HttpUtility.HtmlEncode(Convert.ToString(p["TotalAmount"])) %></td>
                <th>Paid</th><td><%= HttpUtility.HtmlEncode(Convert.ToString(p["paidAmount"])) %></td></tr>
            <tr><th>Balance</th><td colspan="3"><%= HttpUtility.HtmlEncode(Convert.ToString(p["Balance"])) %></td></tr>
        </table>
        <h3>Payments</h3>
        <table class="report">
            <tr><th>Date</th><th>Amount</th><th>Mode</th><th>Bank</th><th>Cheque Date</th><th>Inst. No.</th><th>Remarks</th><th></th></tr>
<%     if (ds.Tables.Count > 1) foreach (System.Data.DataRow y in ds.Tables[1].Rows) { %>
            <tr>
                <td><%= HttpUtility.HtmlEncode(Convert.ToString(y["PaymentDate"])) %></td>
                <td><%= HttpUtility.HtmlEncode(Convert.ToString(y["PaymentAmount"])) %></td>
                <td><%= HttpUtility.HtmlEncode(Convert.ToString(y["PaymentMode"])) %></td>
                <td><%= HttpUtility.HtmlEncode(Convert.ToString(y["Bank"])) %></td>
                <td><%= HttpUtility.HtmlEncode(Convert.ToString(y["ChequeDate"])) %></td>
                <td><%= HttpUtility.HtmlEncode(Convert.ToString(y["InstNo"])) %></td>
                <td><%= HttpUtility.HtmlEncode(Convert.ToString(y["Remarks"])) %></td>
                <td><a href="ReportTest.aspx?Id=<%= HttpUtility.UrlEncode(Convert.ToString(y["PaymentID"])) %>">Receipt</a></td>
            </tr>
<%     } %>
        </table>
<% } else { %>
        <p class="empty">No purchase found.</p>
<% } %>
    </form>
</body>
</html>
