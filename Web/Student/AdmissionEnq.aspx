<%@ Page Language="C#" AutoEventWireup="true" Inherits="Student_AdmissionEnq" Title="Admission enquiry" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Admission enquiry</title>
    <style type="text/css">
        body { font-family: sans-serif; margin: 20px; }
        table.form td { padding: 3px 6px; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server">
        </asp:ScriptManager>
        <div>
            <h2><asp:Label ID="lblLicenceTo" runat="server"></asp:Label></h2>
            <p><asp:Label ID="lblAddress" runat="server"></asp:Label><br />
                <asp:Label ID="lblAddress2" runat="server"></asp:Label></p>
            <h3>Admission enquiry <asp:Label ID="lblBranchName" runat="server"></asp:Label></h3>
            <table class="form">
                <tr><td>Session</td><td><asp:DropDownList ID="ddlFY" runat="server"></asp:DropDownList></td></tr>
                <tr><td>Branch</td><td><asp:DropDownList ID="ddlBranchID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranchID_SelectedIndexChanged"></asp:DropDownList></td></tr>
                <tr><td>Student name</td><td><asp:TextBox ID="txtStuName" runat="server" MaxLength="200"></asp:TextBox></td></tr>
                <tr><td>Class</td><td><asp:DropDownList ID="ddlClasss" runat="server"></asp:DropDownList></td></tr>
                <tr><td>Date of birth</td><td><asp:TextBox ID="txtDateOfBirth" runat="server" placeholder="dd/MM/yyyy" MaxLength="10"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtDateOfBirth" Format="dd/MM/yyyy" /></td></tr>
                <tr><td>Present school</td><td><asp:TextBox ID="txtCurSchool" runat="server" MaxLength="300"></asp:TextBox></td></tr>
                <tr><td>Father's name</td><td><asp:TextBox ID="txtFatherName" runat="server" MaxLength="200"></asp:TextBox></td></tr>
                <tr><td>Address</td><td><asp:TextBox ID="txtEaddress" runat="server" TextMode="MultiLine" Rows="2" Columns="30"></asp:TextBox></td></tr>
                <tr><td>Mobile No.</td><td><asp:TextBox ID="txtSMSALERT" runat="server" MaxLength="10"></asp:TextBox></td></tr>
                <tr><td>Referred by</td><td><asp:TextBox ID="txtRefBy" runat="server" MaxLength="200"></asp:TextBox></td></tr>
            </table>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
            <p><a runat="server" href="~/Student/OnlineAdm.aspx">Online admission</a></p>
        </div>
    </form>
</body>
</html>
