<%@ Page Language="C#" AutoEventWireup="true" Inherits="login" Title="Sign in" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Sign in</title>
    <style type="text/css">
        body { font-family: sans-serif; margin: 20px; }
        .box { max-width: 460px; }
        .box td { padding: 3px; }
        .popup { display: none; position: fixed; top: 8%; left: 15%; width: 70%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
    <script type="text/javascript">
        function showDiv(id) { document.getElementById(id).style.display = 'block'; }
        function hideDiv(id) { document.getElementById(id).style.display = 'none'; }
        function ShowPopupform() { showDiv('popupform'); }
        function ShowPopup() { showDiv('popupnotice'); }
        function UpdatedModal() { showDiv('updatedmodal'); }
    </script>
</head>
<body>
    <form id="f1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server">
        </asp:ScriptManager>
        <div class="box">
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
                    <td><asp:Label ID="Label7" runat="server" Text="Financial Year" AssociatedControlID="ddlFY"></asp:Label></td>
                    <td><asp:DropDownList ID="ddlFY" runat="server"></asp:DropDownList></td>
                </tr>
                <tr>
                    <td><asp:Label ID="Label2" runat="server" Text="User Name" AssociatedControlID="txtUName"></asp:Label></td>
                    <td><asp:TextBox ID="txtUName" runat="server"></asp:TextBox></td>
                </tr>
                <tr>
                    <td><asp:Label ID="Label8" runat="server" Text="Password" AssociatedControlID="txtpwd"></asp:Label></td>
                    <td><asp:TextBox ID="txtpwd" runat="server" TextMode="Password"></asp:TextBox></td>
                </tr>
                <tr>
                    <td></td>
                    <td><asp:Button ID="btnLogin" runat="server" Text="Sign in" OnClick="BtnLogin_Click" /></td>
                </tr>
            </table>
            <div>
                <asp:Label ID="lblschool" runat="server"></asp:Label>
                <asp:Label ID="lbldated" runat="server"></asp:Label>
                <asp:Label ID="lblstatus" runat="server" Visible="false"></asp:Label>
                <asp:Label ID="lblmmsg" runat="server"></asp:Label>
                <asp:Label ID="lblEmail" runat="server"></asp:Label>
                <asp:Label ID="lblRMobile" runat="server"></asp:Label>
            </div>
        </div>

        <div id="popupform" class="popup">
            <h3>School contact details</h3>
            <table>
                <tr><td>School e-mail</td><td><asp:TextBox ID="txtschoolemail" runat="server"></asp:TextBox></td></tr>
                <tr><td>School contact no.</td><td><asp:TextBox ID="txtschoolcontact" runat="server"></asp:TextBox></td></tr>
                <tr><td>Chairman</td><td><asp:TextBox ID="txtchairman" runat="server"></asp:TextBox></td></tr>
                <tr><td>Chairman contact</td><td><asp:TextBox ID="txtchairmanContact" runat="server"></asp:TextBox></td></tr>
                <tr><td>Principal</td><td><asp:TextBox ID="txtprincipal" runat="server"></asp:TextBox></td></tr>
                <tr><td>Principal contact</td><td><asp:TextBox ID="txtprincipalcontact" runat="server"></asp:TextBox></td></tr>
                <tr><td>Accountant</td><td><asp:TextBox ID="txtaccount" runat="server"></asp:TextBox></td></tr>
                <tr><td>Accountant contact</td><td><asp:TextBox ID="txtaccountcontact" runat="server"></asp:TextBox></td></tr>
                <tr><td>User 1</td><td><asp:TextBox ID="txtuser1" runat="server"></asp:TextBox></td></tr>
                <tr><td>User 1 contact</td><td><asp:TextBox ID="txtuser1contact" runat="server"></asp:TextBox></td></tr>
                <tr><td>User 2</td><td><asp:TextBox ID="txtuser2" runat="server"></asp:TextBox></td></tr>
                <tr><td>User 2 contact</td><td><asp:TextBox ID="txtuser2contact" runat="server"></asp:TextBox></td></tr>
                <tr><td>Result user</td><td><asp:TextBox ID="txtResult" runat="server"></asp:TextBox></td></tr>
                <tr><td>Result user contact</td><td><asp:TextBox ID="txtResultcontact" runat="server"></asp:TextBox></td></tr>
            </table>
            Last updated: <asp:Label ID="lblmodifieddate" runat="server"></asp:Label><br />
            <asp:Button ID="btnsaveform" runat="server" Text="Save" OnClick="btnsaveform_Click" />
            <input type="button" value="Close" onclick="hideDiv('popupform');" />
        </div>

        <div id="popupnotice" class="popup">
            <h3>Notice</h3>
            <p>There are new notices on the notice board.</p>
            <input type="button" value="Close" onclick="hideDiv('popupnotice');" />
        </div>

        <div id="updatedmodal" class="popup">
            <p>Details updated.</p>
            <input type="button" value="Close" onclick="hideDiv('updatedmodal');" />
        </div>
    </form>
</body>
</html>
