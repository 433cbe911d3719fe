<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admission" Title="Alumni registration" %>
<%-- The public alumni registration form (the Admission class, a copy of Student_Admission under its own name): a former student
     finds the admission by its number and saves what they do now. --%>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>Alumni registration</title>
    <style type="text/css">
        body { font-family: sans-serif; margin: 20px; }
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 15%; width: 70%; max-height: 88%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
        .search_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; max-height: 80%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 12; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server">
        </asp:ScriptManager>
        <h2>Alumni registration</h2>
        <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
        <asp:Label ID="lblMsgSearch" runat="server"></asp:Label>
        <table>
            <tr>
                <td>Admission No</td>
                <td>
                    <asp:TextBox ID="txtAdmissionNo" runat="server"></asp:TextBox>
                    <asp:ImageButton ID="btnAddmissionSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Find" OnClick="btnAddmissionSearch_Click" CausesValidation="false" />
                    <asp:Button ID="btnSearchAllStudent" runat="server" Text="Search Student" OnClick="btnSearchAllStudent_Click" CausesValidation="false" />
                    <asp:Label ID="Addmissiondet" runat="server" Style="display: none;"></asp:Label>
                    <asp:HiddenField ID="HiddenID" runat="server" />
                </td>
            </tr>
            <tr><td>First Name</td><td><asp:TextBox ID="txtFirstName" runat="server"></asp:TextBox></td></tr>
            <tr><td>Last Name</td><td><asp:TextBox ID="txtLastName" runat="server"></asp:TextBox></td></tr>
            <tr><td>Father's Name</td><td><asp:TextBox ID="txtFatherName" runat="server"></asp:TextBox></td></tr>
            <tr><td>Date of Birth</td><td><asp:TextBox ID="txtDateOfBirth" runat="server" AutoPostBack="true" OnTextChanged="txtDateOfBirth_TextChanged"></asp:TextBox></td></tr>
            <tr><td>Contact No</td><td><asp:TextBox ID="txtContactNo" runat="server"></asp:TextBox></td></tr>
            <tr><td>Mobile No</td><td><asp:TextBox ID="txtMob" runat="server"></asp:TextBox></td></tr>
            <tr><td>E-mail</td><td><asp:TextBox ID="txtEmail" runat="server"></asp:TextBox></td></tr>
            <tr><td>Present Address</td><td><asp:TextBox ID="txtPresentaddress" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
            <tr><td>City</td><td><asp:DropDownList ID="ddlCity" runat="server"></asp:DropDownList></td></tr>
            <tr><td>State</td><td><asp:DropDownList ID="ddlState" runat="server"></asp:DropDownList></td></tr>
            <tr><td>Pin Code</td><td><asp:TextBox ID="txtPincode" runat="server"></asp:TextBox></td></tr>
            <tr><td>Qualification</td><td><asp:TextBox ID="txtQualification" runat="server"></asp:TextBox></td></tr>
            <tr><td>Institution</td><td><asp:TextBox ID="txtInstitutionName" runat="server"></asp:TextBox></td></tr>
            <tr><td>Institution's Country</td><td><asp:TextBox ID="txtInstitutionCountry" runat="server"></asp:TextBox></td></tr>
            <tr><td>Company</td><td><asp:TextBox ID="txtCompanyName" runat="server"></asp:TextBox></td></tr>
            <tr><td>Designation</td><td><asp:TextBox ID="txtDesignation" runat="server"></asp:TextBox></td></tr>
            <tr><td>Specialization</td><td><asp:TextBox ID="txtSpecialization" runat="server"></asp:TextBox></td></tr>
            <tr><td>Any Other Information</td><td><asp:TextBox ID="txtAnyOtherInformation" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
            <tr><td>Contribution You Can Give</td><td><asp:TextBox ID="txContributionCanGive" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
            <tr><td>Photo</td><td><asp:FileUpload ID="file_upload" runat="server" /></td></tr>
        </table>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblMessage" runat="server"></asp:Label>

        <div id="fade" runat="server" class="black_overlay"></div>
        <div id="Div1" runat="server" class="search_content">
            <asp:ImageButton ID="ImgCloseDiv" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="ImgCloseDiv_Click" CausesValidation="false" />
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" CausesValidation="false" />
        </div>
    <div id="Div2" runat="server" class="search_content">
        <asp:ImageButton ID="Imagebtnclose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="Imagebtnclose_Click" CausesValidation="false" />
        <h4>Search Student</h4>
        Admission no / name: <asp:TextBox ID="txtAdmno" runat="server"></asp:TextBox>
        Mobile / father's name: <asp:TextBox ID="txtMF" runat="server"></asp:TextBox>
        <asp:ImageButton ID="ImagebtnSearchAlladmissionNo" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImagebtnSearchAlladmissionNo_Click" CausesValidation="false" />
        <asp:GridView ID="grdShowAllStudent" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="chk" runat="server" AutoPostBack="true" OnCheckedChanged="chk_CheckedChanged" />
                        <asp:Label ID="lblAdmissionID" runat="server" Text='<%# Eval("AdmissionID") %>' Visible="false"></asp:Label>
                        <asp:Label ID="lblCity" runat="server" Text='<%# Eval("CityID") %>' Visible="false"></asp:Label>
                        <asp:Label ID="lblState" runat="server" Text='<%# Eval("StateID") %>' Visible="false"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Admission No"><ItemTemplate><asp:Label ID="lblAdmissionNo" runat="server" Text='<%# Eval("AdmissionNo") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="First Name"><ItemTemplate><asp:Label ID="lblFirsttName" runat="server" Text='<%# Eval("SFirstName") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Last Name"><ItemTemplate><asp:Label ID="lblLastName" runat="server" Text='<%# Eval("SLastName") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Father"><ItemTemplate><asp:Label ID="lblFatherName" runat="server" Text='<%# Eval("FatherName") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Date of Birth"><ItemTemplate><asp:Label ID="lblDateOfBirth" runat="server" Text='<%# Eval("DOB") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Address"><ItemTemplate><asp:Label ID="lblPresentaddress" runat="server" Text='<%# Eval("Address") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Pin Code"><ItemTemplate><asp:Label ID="lblPinCode" runat="server" Text='<%# Eval("PinCode") %>'></asp:Label></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div>
    </form>
</body>
</html>
