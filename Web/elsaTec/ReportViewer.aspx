<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_ReportViewer" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Report</title>
</head>
<body>
    <form id="form2" runat="server">
        <div>
            <CR:CrystalReportViewer ID="CrystalReportViewer1" runat="server" />
        </div>
    </form>
</body>
</html>
