<%@ Page Language="C#" AutoEventWireup="true" Inherits="Library_ReturnBook" MasterPageFile="~/LibraryHome.master" Title="Return Book" %>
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
        <h3>Return Book</h3>
        <div>
            <asp:RadioButton ID="RbStudent" runat="server" GroupName="ReturnFrom" Text="Students" Checked="true" AutoPostBack="true" OnCheckedChanged="RbStudent_CheckedChanged" />
            <asp:RadioButton ID="RbEmployee" runat="server" GroupName="ReturnFrom" Text="Staff" AutoPostBack="true" OnCheckedChanged="RbEmployee_CheckedChanged" />
        </div>
        <div>
            Branch: <asp:DropDownList ID="ddlBranchId" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranchId_SelectedIndexChanged"></asp:DropDownList>
            Class: <asp:DropDownList ID="ddlClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass_SelectedIndexChanged"></asp:DropDownList>
            Section: <asp:DropDownList ID="ddlSection" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSection_SelectedIndexChanged"></asp:DropDownList>
        </div>
        <div>
            Search: <asp:TextBox ID="txtSearch" runat="server" AutoPostBack="true" OnTextChanged="txtSearch_TextChanged"></asp:TextBox>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdRetrunBookStudent" runat="server" AutoGenerateColumns="false" EmptyDataText="No records" OnRowCommand="grdRetrunBookIsssued_RowCommand">
            <Columns>
                <asp:BoundField DataField="AdmissionNo" HeaderText="Admission No." />
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
                <asp:BoundField DataField="BookName" HeaderText="Book" />
                <asp:BoundField DataField="AccessNO" HeaderText="Access No." />
                <asp:BoundField DataField="IssueDate" HeaderText="Issue Date" />
                <asp:BoundField DataField="ReturnDate" HeaderText="Return Date" />
                <asp:TemplateField HeaderText="Return">
                    <ItemTemplate>
                        <asp:ImageButton ID="imgReturnStudent" runat="server" ImageUrl="~/images/next.svg" AlternateText="Return" CommandName="BookReturn" CommandArgument='<%# Eval("ID") %>' OnClick="Imgbtn_Click" CausesValidation="false" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:GridView ID="grdReturnBookEmp" runat="server" AutoGenerateColumns="false" EmptyDataText="No records" Visible="false" OnRowCommand="grdRetrunBookIsssued_RowCommand">
            <Columns>
                <asp:BoundField DataField="EmpFullName" HeaderText="Staff" />
                <asp:BoundField DataField="BookName" HeaderText="Book" />
                <asp:BoundField DataField="AccessNO" HeaderText="Access No." />
                <asp:BoundField DataField="IssueDate" HeaderText="Issue Date" />
                <asp:BoundField DataField="ReturnDate" HeaderText="Return Date" />
                <asp:TemplateField HeaderText="Return">
                    <ItemTemplate>
                        <asp:ImageButton ID="imgReturnEmp" runat="server" ImageUrl="~/images/next.svg" AlternateText="Return" CommandName="BookReturn" CommandArgument='<%# Eval("ID") %>' OnClick="Imgbtn_Click1" CausesValidation="false" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="btnPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="btnPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="btnNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="btnNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPagenoGo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <table>
            <tr>
                <td><asp:Label ID="lblEmployeeName" runat="server" Text="Staff:" Visible="false"></asp:Label></td>
                <td><asp:DropDownList ID="ddlEmployee" runat="server" Visible="false"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="Label2" runat="server" Text="Admission No.:"></asp:Label></td>
                <td><asp:Label ID="lblAdmissionid" runat="server"></asp:Label> <asp:Label ID="lblAdmID" runat="server"></asp:Label></td>
            </tr>
            <tr>
                <td><asp:Label ID="Label3" runat="server" Text="Student:"></asp:Label></td>
                <td><asp:Label ID="lblStudentName" runat="server"></asp:Label></td>
            </tr>
            <tr>
                <td><asp:Label ID="Label4" runat="server" Text="Class:"></asp:Label></td>
                <td><asp:Label ID="lblClass" runat="server"></asp:Label></td>
            </tr>
            <tr>
                <td><asp:Label ID="Label5" runat="server" Text="Section:"></asp:Label></td>
                <td><asp:Label ID="lblSection" runat="server"></asp:Label></td>
            </tr>
            <tr>
                <td><asp:Label ID="Label6" runat="server" Text="Gender:"></asp:Label></td>
                <td><asp:Label ID="lblGender" runat="server"></asp:Label></td>
            </tr>
            <tr>
                <td>Book:</td>
                <td><asp:Label ID="lblBookName" runat="server"></asp:Label></td>
            </tr>
            <tr>
                <td>Issue Date:</td>
                <td><asp:TextBox ID="txtIssueDate" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Return Date:</td>
                <td><asp:TextBox ID="txtReturnDate" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Access No.:</td>
                <td><asp:TextBox ID="txtAccesnNo" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Bar Code:</td>
                <td><asp:TextBox ID="txtbarcode" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblFine" runat="server" Text="Fine:"></asp:Label></td>
                <td><asp:TextBox ID="txtFine" runat="server" Text="0"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblDiscount" runat="server" Text="Discount:"></asp:Label></td>
                <td><asp:TextBox ID="txtDiscount" runat="server" Text="0" AutoPostBack="true" OnTextChanged="txtDiscount_TextChanged"></asp:TextBox>
                    Reason: <asp:TextBox ID="txtDiscountReason" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblPaidFine" runat="server" Text="Paid Fine:"></asp:Label></td>
                <td><asp:TextBox ID="txtPaidFine" runat="server" Text="0" AutoPostBack="true" OnTextChanged="txtPaidFine_TextChanged"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblDueFine" runat="server" Text="Due Fine:"></asp:Label></td>
                <td><asp:TextBox ID="txtDueFine" runat="server" Text="0"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblAdvanceFine" runat="server" Text="Advance Fine:"></asp:Label></td>
                <td><asp:TextBox ID="txtAdvanceFine" runat="server" Text="0"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Book Status:</td>
                <td><asp:DropDownList ID="ddlBookStatus" runat="server">
                        <asp:ListItem Text="Available" Value="Available"></asp:ListItem>
                        <asp:ListItem Text="Lost" Value="Lost"></asp:ListItem>
                        <asp:ListItem Text="Scrap" Value="Scrap"></asp:ListItem>
                    </asp:DropDownList></td>
            </tr>
            <tr>
                <td>Returned On (dd/MM/yyyy):</td>
                <td><asp:TextBox ID="txtBookReturnDate" runat="server"></asp:TextBox></td>
            </tr>
        </table>
        <asp:HiddenField ID="hdnAmountAfterDiscount" runat="server" Value="0" />
        <asp:Button ID="btnSubmit" runat="server" Text="Return" OnClick="btnSubmit_Click" />
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
    </div>
</asp:Content>
