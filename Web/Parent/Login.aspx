<%@ Page Language="C#" AutoEventWireup="true" Inherits="Parent_Login" Title="Parent sign in" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Parent sign in</title>
    <style type="text/css">
        body { font-family: sans-serif; margin: 20px; }
        .box { max-width: 460px; }
        .box td { padding: 3px; }
    </style>
    <script type="text/javascript">
        function ShowPopup(title, message) { var p = document.getElementById('greeting'); if (p) { p.innerHTML = title + ': ' + message; } }
        function startTimer(seconds) {
            var t = document.getElementById('timer'), left = seconds;
            var h = setInterval(function () { left--; if (t) { t.innerHTML = left > 0 ? 'OTP valid for ' + left + ' s' : 'OTP expired'; } if (left <= 0) clearInterval(h); }, 1000);
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true">
        </asp:ScriptManager>
        <div class="box">
            <h2>Parent Portal</h2>
            <h3><asp:Label ID="lblBranchName" runat="server"></asp:Label></h3>
            <div id="greeting"></div>
            <table>
                <tr><td>Session</td><td><asp:DropDownList ID="ddlFY" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlFY_SelectedIndexChanged"></asp:DropDownList></td></tr>
                <tr><td>Admission No.</td><td><asp:TextBox ID="txtUName" runat="server" placeholder="Admission No."></asp:TextBox></td></tr>
                <tr><td><asp:Label ID="lblmobile" runat="server" Text="Mobile No."></asp:Label></td><td><asp:TextBox ID="txtMobile" runat="server" MaxLength="10"></asp:TextBox></td></tr>
                <tr><td><asp:Label ID="lblPassword" runat="server" Text="Password"></asp:Label></td><td><asp:TextBox ID="txtpwd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
            </table>
            <asp:Button ID="btnLogin" runat="server" Text="Submit" OnClick="btnLogin_Click" />
            <span id="timer"></span>
            <h4>Forgot password?</h4>
            <p>Registered mobile No.: <asp:TextBox ID="txtmob" runat="server" MaxLength="10"></asp:TextBox>
                <asp:Button ID="forgetbtn" runat="server" Text="Get OTP" OnClick="forgetbtn_Click" /></p>
            <p>
                <a runat="server" href="~/Parent/forgetpassword.aspx">Send my password by SMS</a> |
                <a runat="server" href="~/parent_login.aspx">Student identity card</a>
            </p>
        </div>
    </form>
</body>
</html>
