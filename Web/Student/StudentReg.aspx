<%@ Page Language="C#" AutoEventWireup="true" Inherits="Student_StudentReg" MasterPageFile="~/All.master" Title="Student Registration" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 10%; width: 80%; max-height: 90%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Student Registration</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlSerachBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSerachBranch_SelectedIndexChanged"></asp:DropDownList>
            Search: <asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" CausesValidation="false" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdStudentReg" runat="server" AutoGenerateColumns="false" OnRowCommand="grdStudentReg_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="RegnNo" HeaderText="Regn No" />
                <asp:BoundField DataField="RegDate" HeaderText="Date" />
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="FatherName" HeaderText="Father" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="ContactNo" HeaderText="Contact No" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edites" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this registration?');">Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Registration</h4>
        <asp:HiddenField ID="HiddenID" runat="server" />
        <asp:HiddenField ID="hfDOBInWords" runat="server" />
        <div id="light1" runat="server">
        <table>
            <tr>
                <td>Branch</td>
                <td><asp:DropDownList ID="ddlBranchID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranchID_SelectedIndexChanged"></asp:DropDownList></td>
                <td>Class</td>
                <td><asp:DropDownList ID="ddlClass" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>First name</td>
                <td><asp:TextBox ID="txtFirstName" runat="server"></asp:TextBox></td>
                <td>Last name</td>
                <td><asp:TextBox ID="txtLastName" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Gender</td>
                <td>
                    <asp:RadioButton ID="rbMale" runat="server" GroupName="Gender" Text="Male" Checked="true" />
                    <asp:RadioButton ID="rbFemale" runat="server" GroupName="Gender" Text="Female" />
                </td>
                <td>Date of birth (dd/MM/yyyy)</td>
                <td>
                    <asp:TextBox ID="txtDateOfBirth" runat="server" AutoPostBack="true" OnTextChanged="txtDateOfBirth_TextChanged"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtDateOfBirth" Format="dd/MM/yyyy" />
                </td>
            </tr>
            <tr>
                <td>Category</td>
                <td><asp:DropDownList ID="ddlCategory" runat="server"></asp:DropDownList></td>
                <td>Religion</td>
                <td><asp:DropDownList ID="ddlReligionID" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Admission category</td>
                <td><asp:DropDownList ID="ddlAdmissionCategory" runat="server"></asp:DropDownList></td>
                <td>Blood group</td>
                <td><asp:DropDownList ID="ddlBloodGroupID" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Single parent</td>
                <td>
                    <asp:DropDownList ID="ddlSingleParent" runat="server">
                        <asp:ListItem Text="No" Value="No"></asp:ListItem>
                        <asp:ListItem Text="Yes" Value="Yes"></asp:ListItem>
                    </asp:DropDownList>
                </td>
                <td>Contact no.</td>
                <td><asp:TextBox ID="txtContactNo" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>E-mail</td>
                <td><asp:TextBox ID="txtEmail" runat="server"></asp:TextBox></td>
                <td>Aadhaar no.</td>
                <td><asp:TextBox ID="txtAdhaStNo" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Present address</td>
                <td><asp:TextBox ID="txtPresentaddress" runat="server"></asp:TextBox></td>
                <td>Pin code</td>
                <td><asp:TextBox ID="txtPincode" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>City</td>
                <td><asp:DropDownList ID="ddlCity" runat="server"></asp:DropDownList></td>
                <td>State</td>
                <td><asp:DropDownList ID="ddlState" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Father</td>
                <td>
                    <asp:DropDownList ID="ddlFather" runat="server"></asp:DropDownList>
                    <asp:TextBox ID="txtFatherName" runat="server"></asp:TextBox>
                </td>
                <td>Father's mobile</td>
                <td><asp:TextBox ID="txtFatherMobNo" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Father's e-mail</td>
                <td><asp:TextBox ID="txtFEmail" runat="server"></asp:TextBox></td>
                <td>Father's Aadhaar no.</td>
                <td>
                    <asp:TextBox ID="txtAdharFathNo" runat="server"></asp:TextBox>
                    <asp:CheckBox ID="chkIsFSE" runat="server" Text="School employee" />
                </td>
            </tr>
            <tr>
                <td>Mother</td>
                <td>
                    <asp:DropDownList ID="ddlMother" runat="server"></asp:DropDownList>
                    <asp:TextBox ID="txtMotherName" runat="server"></asp:TextBox>
                </td>
                <td>Mother's mobile</td>
                <td><asp:TextBox ID="txtMobileNo" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Mother's e-mail</td>
                <td><asp:TextBox ID="txtMEmail" runat="server"></asp:TextBox></td>
                <td>Mother's Aadhaar no.</td>
                <td>
                    <asp:TextBox ID="txtAdharMothNo" runat="server"></asp:TextBox>
                    <asp:CheckBox ID="chkIsMSE" runat="server" Text="School employee" />
                </td>
            </tr>
            <tr>
                <td>Registration charge</td>
                <td><asp:TextBox ID="txtRegCharge" runat="server"></asp:TextBox></td>
                <td></td>
                <td></td>
            </tr>
        </table>
        </div>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
            <asp:Button ID="btnPrintInfo" runat="server" Text="Print" OnClick="btnPrintInfo_Click" CausesValidation="false" Visible="false" />
        </div>
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
    </div>
</asp:Content>
