<%@ Page Language="C#" AutoEventWireup="true" Inherits="Lib_Reports_Lib_ReportViewer" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Library Report</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
