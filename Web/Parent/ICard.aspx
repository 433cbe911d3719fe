<%@ Page Language="C#" AutoEventWireup="true" Inherits="Parent_ICard" Title="Identity card" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Identity card</title>
    <style type="text/css">
        body { font-family: sans-serif; margin: 20px; }
        .card { width: 360px; border: 1px solid #444; padding: 10px; }
        .card img { max-width: 80px; max-height: 90px; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <div class="card">
            <div><asp:Image ID="imgBranchLogo" runat="server" AlternateText="" />
                <b><asp:Label ID="lblSchoolName" runat="server"></asp:Label></b><br />
                <asp:Label ID="lblSchoolAdd" runat="server"></asp:Label></div>
            <hr />
            <asp:Image ID="studnetimg" runat="server" AlternateText="" />
            <table>
                <tr><td>Name</td><td><asp:Label ID="lblStudentName" runat="server"></asp:Label></td></tr>
                <tr><td>Admission No.</td><td><asp:Label ID="lblAdmNo" runat="server"></asp:Label></td></tr>
                <tr><td>Class</td><td><asp:Label ID="lblClass" runat="server"></asp:Label> - <asp:Label ID="lblsec" runat="server"></asp:Label></td></tr>
                <tr><td>Session</td><td><asp:Label ID="lblFY" runat="server"></asp:Label></td></tr>
                <tr><td>Date of birth</td><td><asp:Label ID="lblDOB" runat="server"></asp:Label></td></tr>
                <tr><td>Father</td><td><asp:Label ID="lblFatherName" runat="server"></asp:Label> <asp:Image ID="imgFather" runat="server" AlternateText="" /></td></tr>
                <tr><td>Mother</td><td><asp:Label ID="lblMotherName" runat="server"></asp:Label> <asp:Image ID="imgMother" runat="server" AlternateText="" /></td></tr>
                <tr><td>Mobile</td><td><asp:Label ID="lblMobile" runat="server"></asp:Label></td></tr>
                <tr><td>Address</td><td><asp:Label ID="lblAddress" runat="server"></asp:Label></td></tr>
                <tr><td>Transport</td><td><asp:Label ID="lblTransport" runat="server"></asp:Label></td></tr>
            </table>
        </div>
    </form>
</body>
</html>
