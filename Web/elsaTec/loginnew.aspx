<%@ Page Language="C#" AutoEventWireup="true" Inherits="elsaTec_loginnew" Title="Sign in" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Sign in</title>
    <style type="text/css">
        body { font-family: sans-serif; margin: 20px; }
        .box { max-width: 460px; }
        .box td { padding: 3px; }
        .notice { margin-top: 12px; padding: 6px; border: 1px solid #ccc; max-width: 460px; }
    </style>
</head>
<body>
    <form id="f1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server">
        </asp:ScriptManager>
        <div class="box">
            <asp:Image ID="Schlogo" runat="server" AlternateText="" />
            <h2><asp:Label ID="lblBranchName" runat="server" Text="School Management"></asp:Label></h2>
            <div>
                Licenced to: <asp:Label ID="lblLicenceTo" runat="server"></asp:Label><br />
                <asp:Label ID="lblAddress" runat="server"></asp:Label><br />
                <asp:Label ID="lblAddress2" runat="server"></asp:Label>
            </div>
            <p>
                <asp:RadioButton ID="RbSchool" runat="server" GroupName="Module" Text="Front Desk" Checked="true" />
                <asp:RadioButton ID="RbResult" runat="server" GroupName="Module" Text="Result" />
                <asp:RadioButton ID="RbInventory" runat="server" GroupName="Module" Text="Inventory" />
                <asp:RadioButton ID="RbLibrary" runat="server" GroupName="Module" Text="Library" />
                <asp:RadioButton ID="RbAttendance" runat="server" GroupName="Module" Text="Attendance" />
                <asp:RadioButton ID="RbPayroll" runat="server" GroupName="Module" Text="Payroll" />
                <asp:RadioButton ID="RbTimeTable" runat="server" GroupName="Module" Text="Time Table" />
            </p>
            <table>
                <tr>
                    <td>Financial Year</td>
                    <td><asp:DropDownList ID="ddlFY" runat="server"></asp:DropDownList></td>
                </tr>
                <tr>
                    <td>User Name</td>
                    <td><asp:TextBox ID="txtUName" runat="server"></asp:TextBox></td>
                </tr>
                <tr>
                    <td>Password</td>
                    <td><asp:TextBox ID="txtpwd" runat="server" TextMode="Password"></asp:TextBox></td>
                </tr>
                <tr>
                    <td></td>
                    <td>
                        <asp:Button ID="btnLogin" runat="server" Text="Sign in" OnClick="btnLogin_Click" />
                        <asp:LinkButton ID="hlnkForgotPassword" runat="server" Text="Forgot password?" OnClick="hlnkForgotPassword_Click" CausesValidation="false" />
                    </td>
                </tr>
            </table>
            <div>
                <asp:Label ID="lblschool" runat="server"></asp:Label>
                <asp:Label ID="lbldated" runat="server"></asp:Label>
                <asp:Label ID="lblstatus" runat="server" Visible="false"></asp:Label>
            </div>
        </div>
        <div class="notice">
            <b><asp:Label ID="Label5" runat="server"></asp:Label></b>
            <asp:Label ID="Label9" runat="server"></asp:Label><br />
            <asp:Label ID="Label3" runat="server"></asp:Label>
        </div>
    </form>
</body>
</html>
