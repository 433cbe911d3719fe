<%@ Page Language="C#" AutoEventWireup="true" Inherits="Result" Title="Online test result" %>
<%@ Import Namespace="System.Data" %>
<%-- A student's online test answers (Result.aspx?AdmissionID=n), read by the code into its data set ds. --%>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Online test result</title>
    <style type="text/css">
        body { font-family: sans-serif; margin: 20px; }
        table.result { border-collapse: collapse; }
        table.result td, table.result th { border: 1px solid #999; padding: 3px 6px; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <h2>Online test result</h2>
        <% if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0) { %>
        <table class="result" id="tblResult">
            <tr><th>Test</th><th>Question</th><th>Answer</th><th>Correct answer</th><th>Marks</th><th>Out of</th></tr>
            <% foreach (DataRow r in ds.Tables[0].Rows) { %>
            <tr><td><%: r["TitleName"] %></td><td><%: r["QuestionDesc"] %></td><td><%: r["Answer"] %></td>
                <td><%: r["CorrectAns"] %></td><td><%: r["Marks"] %></td><td><%: r["MaxMarks"] %></td></tr>
            <% } %>
        </table>
        <% } else { %>
        <p>No answers found.</p>
        <% } %>
        <asp:Button ID="btnCancel" runat="server" Text="Close" OnClick="btnCancel_Click" />
    </form>
</body>
</html>
