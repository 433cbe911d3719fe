<%@ Page Language="C#" AutoEventWireup="true" Inherits="Login" Title="Online services" %>
<%-- The Login class: the school's online services page (the parent master's repeat sends signed-out parents to
     ../OnlineAppUrl/Login.aspx); the staff sign-in is ~/Login.aspx (class login). --%>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Online services</title>
    <style type="text/css">body { font-family: sans-serif; margin: 20px; }</style>
</head>
<body>
    <form id="form1" runat="server">
        <p><asp:Image ID="Image1" runat="server" AlternateText="School logo" /></p>
        <h2>Online services</h2>
        <ul>
            <li><a runat="server" href="~/Parent/Login.aspx">Parent sign in</a></li>
            <li><a runat="server" href="~/Student/OnlineAdm.aspx">Online admission</a></li>
            <li><a runat="server" href="~/Student/AdmissionEnq.aspx">Admission enquiry</a></li>
            <li><a runat="server" href="~/GrievanceForm.aspx">Grievance form</a></li>
        </ul>
    </form>
</body>
</html>
