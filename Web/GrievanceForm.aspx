<%@ Page Language="C#" AutoEventWireup="true" Inherits="GrievanceForm" Title="Grievance form" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>Grievance form</title>
    <style type="text/css">
        body { font-family: sans-serif; margin: 20px; }
        .box { max-width: 520px; }
        .box div { margin: 4px 0; }
        .box label, .box span.cap { display: inline-block; width: 170px; }
    </style>
</head>
<body>
    <form id="f1" runat="server">
        <asp:ScriptManager ID="ScriptManager" runat="server">
        </asp:ScriptManager>
        <div class="box">
            <h2>Grievance / request form</h2>
            <h3><asp:Label ID="lblBranchName" runat="server"></asp:Label></h3>
            <asp:HiddenField ID="hdnAdmissionID" runat="server" />
            <div id="divRolln" runat="server">
                <asp:Label ID="Label1" runat="server" CssClass="cap" Text="Admission No."></asp:Label>
                <asp:TextBox ID="txtUNameEmail" runat="server"></asp:TextBox>
            </div>
            <div id="divMobileno" runat="server">
                <asp:Label ID="Label2" runat="server" CssClass="cap" Text="Registered mobile No."></asp:Label>
                <asp:TextBox ID="txtmob" runat="server" MaxLength="10"></asp:TextBox>
            </div>
            <div id="divOtp" runat="server" visible="false">
                <asp:Label ID="Label3" runat="server" CssClass="cap" Text="OTP" EnableViewState="false"></asp:Label>
                <asp:TextBox ID="txtotp" runat="server" MaxLength="4" EnableViewState="false"></asp:TextBox>
            </div>
            <div id="divbtnSend" runat="server">
                <asp:Button ID="btnSendOtp" runat="server" Text="Send OTP" OnClick="btnSendOtp_Click" />
                <asp:Button ID="btnVerify" runat="server" Text="Verify" OnClick="Verify_Click" Visible="false" />
            </div>
            <div id="divStuDetail" runat="server" visible="false">
                <div><asp:Label ID="lblName" runat="server" CssClass="cap" Text="Student name" EnableViewState="false"></asp:Label>
                    <asp:TextBox ID="lblnamevalue" runat="server" ReadOnly="true"></asp:TextBox></div>
                <div><asp:Label ID="lblRollno" runat="server" CssClass="cap" Text="Roll No."></asp:Label>
                    <asp:TextBox ID="lblRollnoValue" runat="server" ReadOnly="true"></asp:TextBox></div>
                <div><asp:Label ID="lblDepartment" runat="server" CssClass="cap" Text="Mother's name"></asp:Label>
                    <asp:TextBox ID="lblDepartmentValue" runat="server" ReadOnly="true"></asp:TextBox></div>
                <div><asp:Label ID="lblClass" runat="server" CssClass="cap" Text="Class"></asp:Label>
                    <asp:TextBox ID="LblClassValue" runat="server" ReadOnly="true"></asp:TextBox></div>
                <div><asp:Label ID="lbltitle" runat="server" CssClass="cap" Text="Subject"></asp:Label>
                    <asp:TextBox ID="txttitle" runat="server" MaxLength="200"></asp:TextBox></div>
                <div><asp:Label ID="lblmsg" runat="server" CssClass="cap" Text="Grievance / request"></asp:Label>
                    <asp:TextBox ID="txtmsg" runat="server" TextMode="MultiLine" Rows="5" Columns="40"></asp:TextBox></div>
                <asp:Button ID="ButtonSave" runat="server" Text="Submit" OnClick="ButtonSave_Click" />
                <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
            </div>
            <p><a runat="server" href="~/Parent/Login.aspx">Parent sign in</a></p>
        </div>
    </form>
</body>
</html>
