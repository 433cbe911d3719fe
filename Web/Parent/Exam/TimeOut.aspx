<%@ Page Language="C#" AutoEventWireup="true" Inherits="GARLALIN.Parent.Exam.TimeOut" Title="Online test" %>
<%-- The online test's time-out page (parent portal): the test's name (?TitleID=) and the time left of the session,
     whose length the page sets to the test's time limit. --%>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Online test</title>
    <style type="text/css">body { font-family: sans-serif; margin: 20px; }</style>
    <script type="text/javascript">
        function DisplaySessionTimeout() {
            var left = <%= Session.Timeout %> * 60, lbl = document.getElementById('lblSessionTime');
            (function tick() {
                lbl.innerHTML = left > 0 ? Math.floor(left / 60) + ':' + ('0' + left % 60).slice(-2) : 'Time over';
                if (left-- > 0) setTimeout(tick, 1000);
            })();
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>Test: <asp:Label ID="lblTestName" runat="server"></asp:Label></h2>
        <p>Time left: <asp:Label ID="lblSessionTime" runat="server"></asp:Label></p>
        <p><a runat="server" href="~/Parent/Student.aspx">Back to the portal</a></p>
    </form>
</body>
</html>
