<%@ Page Language="C#" AutoEventWireup="true" Inherits="Student_OnlineReg2" Title="Online registration" %>
<%-- The public online registration with photos and documents (uploaded to the school's FTP server): saves the
     registration once the declaration is ticked, then prints its receipt, or sends the applicant to the payment
     gateway when the branch charges a registration fee. --%>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Online registration</title>
    <style type="text/css">
        body { font-family: sans-serif; margin: 20px; }
        table.form td { padding: 3px 6px; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server">
        </asp:ScriptManager>
        <h2>Online registration</h2>
        <table class="form">
                <tr><td>Session</td><td><asp:DropDownList ID="ddlFY" runat="server"></asp:DropDownList></td></tr>
                <tr><td>Branch</td><td><asp:DropDownList ID="ddlBranchID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranchID_SelectedIndexChanged"></asp:DropDownList></td></tr>
                <tr><td>Class</td><td><asp:DropDownList ID="ddlClass" runat="server"></asp:DropDownList></td></tr>
                <tr><td>First name</td><td><asp:TextBox ID="txtFirstName" runat="server" MaxLength="100"></asp:TextBox></td></tr>
                <tr><td>Last name</td><td><asp:TextBox ID="txtLastName" runat="server" MaxLength="100"></asp:TextBox></td></tr>
                <tr><td>Gender</td><td><asp:RadioButton ID="rbMale" runat="server" GroupName="Gender" Text="Male" Checked="true" /> <asp:RadioButton ID="rbFemale" runat="server" GroupName="Gender" Text="Female" /></td></tr>
                <tr><td>Date of birth</td><td><asp:TextBox ID="txtDateOfBirth" runat="server" placeholder="dd/mm/yyyy" MaxLength="10" AutoPostBack="true" OnTextChanged="txtDateOfBirth_TextChanged"></asp:TextBox> <asp:HiddenField ID="hfDOBInWords" runat="server" /></td></tr>
                <tr><td>Category</td><td><asp:DropDownList ID="ddlCategory" runat="server"></asp:DropDownList></td></tr>
                <tr><td>Religion</td><td><asp:DropDownList ID="ddlReligionID" runat="server"></asp:DropDownList></td></tr>
                <tr><td>Blood group</td><td><asp:DropDownList ID="ddlBloodGroupID" runat="server"></asp:DropDownList></td></tr>
                <tr><td>Admission category</td><td><asp:DropDownList ID="ddlAdmissionCategory" runat="server"></asp:DropDownList></td></tr>
                <tr><td>Contact No.</td><td><asp:TextBox ID="txtContactNo" runat="server" MaxLength="10"></asp:TextBox></td></tr>
                <tr><td>E-mail</td><td><asp:TextBox ID="txtEmail" runat="server" MaxLength="200"></asp:TextBox></td></tr>
                <tr><td>SMS alert No.</td><td><asp:TextBox ID="txtSMSALERT" runat="server" MaxLength="10"></asp:TextBox></td></tr>
                <tr><td>Aadhaar No.</td><td><asp:TextBox ID="txtAdhaStNo" runat="server" MaxLength="12"></asp:TextBox></td></tr>
                <tr><td>Distance from school (km)</td><td><asp:TextBox ID="txtdistanctinkm" runat="server"></asp:TextBox></td></tr>
                <tr><td>Present address</td><td><asp:TextBox ID="txtPresentaddress" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
                <tr><td>State</td><td><asp:DropDownList ID="ddlState" runat="server"></asp:DropDownList></td></tr>
                <tr><td>City</td><td><asp:DropDownList ID="ddlCity" runat="server"></asp:DropDownList></td></tr>
                <tr><td>PIN code</td><td><asp:TextBox ID="txtPincode" runat="server" MaxLength="6"></asp:TextBox></td></tr>
                <tr><td>Permanent address</td><td><asp:TextBox ID="txtpaddress" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
                <tr><td>State</td><td><asp:DropDownList ID="ddlpState" runat="server"></asp:DropDownList></td></tr>
                <tr><td>City</td><td><asp:DropDownList ID="ddlpCity" runat="server"></asp:DropDownList></td></tr>
                <tr><td>PIN code</td><td><asp:TextBox ID="txtPpincode" runat="server" MaxLength="6"></asp:TextBox></td></tr>
                <tr><td>Father's name</td><td><asp:DropDownList ID="ddlFather" runat="server"></asp:DropDownList> <asp:TextBox ID="txtFatherName" runat="server" MaxLength="100"></asp:TextBox></td></tr>
                <tr><td>Father's mobile No.</td><td><asp:TextBox ID="txtFatherMobNo" runat="server" MaxLength="10" AutoPostBack="true" OnTextChanged="txtFatherMobNo_TextChanged"></asp:TextBox></td></tr>
                <tr><td>Father's e-mail</td><td><asp:TextBox ID="txtFEmail" runat="server" MaxLength="200"></asp:TextBox></td></tr>
                <tr><td>Father's Aadhaar No.</td><td><asp:TextBox ID="txtAdharFathNo" runat="server" MaxLength="12"></asp:TextBox></td></tr>
                <tr><td>Father's occupation</td><td><asp:DropDownList ID="ddlOccupation" runat="server"></asp:DropDownList></td></tr>
                <tr><td>Mother's name</td><td><asp:DropDownList ID="ddlMother" runat="server"></asp:DropDownList> <asp:TextBox ID="txtMotherName" runat="server" MaxLength="100"></asp:TextBox></td></tr>
                <tr><td>Mother's mobile No.</td><td><asp:TextBox ID="txtMobileNo" runat="server" MaxLength="10"></asp:TextBox></td></tr>
                <tr><td>Mother's e-mail</td><td><asp:TextBox ID="txtMEmail" runat="server" MaxLength="200"></asp:TextBox></td></tr>
                <tr><td>Mother's Aadhaar No.</td><td><asp:TextBox ID="txtAdharMothNo" runat="server" MaxLength="12"></asp:TextBox></td></tr>
                <tr><td>Mother's occupation</td><td><asp:DropDownList ID="ddl1Occupation" runat="server"></asp:DropDownList></td></tr>
                <tr><td>Student's photo</td><td><asp:FileUpload ID="file_upload" runat="server" /></td></tr>
                <tr><td>Father's photo</td><td><asp:FileUpload ID="file_father" runat="server" /></td></tr>
                <tr><td>Mother's photo</td><td><asp:FileUpload ID="file_mother" runat="server" /></td></tr>
                <tr><td>Guardian's photo</td><td><asp:FileUpload ID="file_Gaurdiaan" runat="server" /></td></tr>
                <tr><td>Document 7</td><td><asp:FileUpload ID="file_Doc7" runat="server" /></td></tr>
                <tr><td>Document 8</td><td><asp:FileUpload ID="file_Doc8" runat="server" /></td></tr>
                <tr><td>Document 9</td><td><asp:FileUpload ID="file_Doc9" runat="server" /></td></tr>
                <tr><td>Document 10</td><td><asp:FileUpload ID="file_Doc10" runat="server" /></td></tr>
                <tr><td>Document 11</td><td><asp:FileUpload ID="file_Doc11" runat="server" /></td></tr>
                <tr><td>Document 12</td><td><asp:FileUpload ID="file_Doc12" runat="server" /></td></tr>
                <tr><td>Document 13</td><td><asp:FileUpload ID="file_Doc13" runat="server" /></td></tr>
        </table>
        <p><asp:CheckBox ID="chkDeclearation" runat="server" Text="I declare that the details given above are true." /></p>
        <asp:Button ID="btnpayFee" runat="server" Text="Register" OnClick="btnpayFee_Click" />
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        <asp:Button ID="btnPrintInfo" runat="server" Text="Print receipt" OnClick="btnPrintInfo_Click" CausesValidation="false" />
    </form>
</body>
</html>
