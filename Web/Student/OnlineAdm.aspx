<%@ Page Language="C#" AutoEventWireup="true" Inherits="Student_OnlineAdm" Title="Online admission" %>
<%-- The public online admission (registration) form: saves the registration and sends the applicant to the payment
     gateway for the registration fee. The code binds no list to the blood group and category lists, so they offer
     only "Select" (0). --%>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>Online admission</title>
    <style type="text/css">
        body { font-family: sans-serif; margin: 20px; }
        table.form td { padding: 3px 6px; }
    </style>
</head>
<body>
    <form id="msform" runat="server">
        <asp:ScriptManager ID="ScriptManager" runat="server">
        </asp:ScriptManager>
        <h2>Online admission</h2>
        <asp:UpdatePanel ID="UpdatePanel" runat="server">
            <ContentTemplate>
                <table class="form">
                    <tr><td>Session</td><td><asp:DropDownList ID="ddlFY" runat="server"></asp:DropDownList></td></tr>
                    <tr><td><asp:Label ID="lblBranchID" runat="server" Text="Branch"></asp:Label></td>
                        <td><asp:DropDownList ID="ddlBranchID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranchID_SelectedIndexChanged"></asp:DropDownList>
                            <asp:DropDownList ID="ddlbranchnew" runat="server" Visible="false"></asp:DropDownList>
                            <asp:Label ID="lblhidden" runat="server" Visible="false"></asp:Label></td></tr>
                    <tr><td><asp:Label ID="lblName" runat="server" Text="First name"></asp:Label></td>
                        <td><asp:TextBox ID="txtFirstName" runat="server" MaxLength="100"></asp:TextBox></td></tr>
                    <tr><td><asp:Label ID="Label29" runat="server" Text="Last name"></asp:Label></td>
                        <td><asp:TextBox ID="txtLastName" runat="server" MaxLength="100"></asp:TextBox></td></tr>
                    <tr><td><asp:Label ID="Label30" runat="server" Text="Gender"></asp:Label></td>
                        <td><asp:RadioButton ID="rbMale" runat="server" GroupName="Gender" Checked="true" />
                            <asp:Label ID="Label1" runat="server" Text="Male" AssociatedControlID="rbMale"></asp:Label>
                            <asp:RadioButton ID="rbFemale" runat="server" GroupName="Gender" />
                            <asp:Label ID="Label2" runat="server" Text="Female" AssociatedControlID="rbFemale"></asp:Label></td></tr>
                    <tr><td><asp:Label ID="lblDateOfBirth" runat="server" Text="Date of birth"></asp:Label></td>
                        <td><asp:TextBox ID="txtDateOfBirth" runat="server" placeholder="yyyy-mm-dd" MaxLength="10" AutoPostBack="true" OnTextChanged="txtDateOfBirth_TextChanged"></asp:TextBox>
                            <asp:HiddenField ID="hfDOBInWords" runat="server" /></td></tr>
                    <tr><td><asp:Label ID="lblClass" runat="server" Text="Class"></asp:Label></td>
                        <td><asp:DropDownList ID="ddlClass" runat="server"></asp:DropDownList></td></tr>
                    <tr><td><asp:Label ID="lblContactNo" runat="server" Text="Contact No."></asp:Label></td>
                        <td><asp:TextBox ID="txtContactNo" runat="server" MaxLength="10"></asp:TextBox></td></tr>
                    <tr><td><asp:Label ID="Label4" runat="server" Text="E-mail"></asp:Label></td>
                        <td><asp:TextBox ID="txtEmail" runat="server" MaxLength="200"></asp:TextBox>
                            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtEmail"
                                ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Invalid e-mail" ForeColor="Red" Display="Dynamic"></asp:RegularExpressionValidator></td></tr>
                    <tr><td><asp:Label ID="lblSMSALERT" runat="server" Text="SMS alert No."></asp:Label></td>
                        <td><asp:TextBox ID="txtSMSALERT" runat="server" MaxLength="10"></asp:TextBox></td></tr>
                    <tr><td><asp:Label ID="lblBloodGroupID" runat="server" Text="Blood group"></asp:Label></td>
                        <td><asp:DropDownList ID="ddlBloodGroupID" runat="server"><asp:ListItem Value="0">Select</asp:ListItem></asp:DropDownList></td></tr>
                    <tr><td><asp:Label ID="lblCategory" runat="server" Text="Category"></asp:Label></td>
                        <td><asp:DropDownList ID="ddlCategory" runat="server"><asp:ListItem Value="0">Select</asp:ListItem></asp:DropDownList></td></tr>
                    <tr><td><asp:Label ID="lblAdhaStNo" runat="server" Text="Aadhaar No."></asp:Label></td>
                        <td><asp:TextBox ID="txtAdhaStNo" runat="server" MaxLength="12"></asp:TextBox></td></tr>
                    <tr><td><asp:Label ID="lblCaste" runat="server" Text="Admission category"></asp:Label></td>
                        <td><asp:DropDownList ID="ddlAdmissionCategory" runat="server"><asp:ListItem Value="0">Select</asp:ListItem></asp:DropDownList></td></tr>
                </table>
                <asp:Button ID="btnpayFee" runat="server" Text="Register and pay fee" OnClick="btnpayFee_Click" />
            </ContentTemplate>
            <Triggers>
                <asp:PostBackTrigger ControlID="btnpayFee" />
            </Triggers>
        </asp:UpdatePanel>
        <p><a runat="server" href="~/Student/AdmissionEnq.aspx">Admission enquiry</a> |
            <a runat="server" href="~/Parent/Login.aspx">Parent sign in</a></p>
    </form>
</body>
</html>
