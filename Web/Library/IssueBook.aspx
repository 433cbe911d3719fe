<%@ Page Language="C#" AutoEventWireup="true" Inherits="Library_IssueBook" MasterPageFile="~/LibraryHome.master" Title="Issue Book" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 10%; width: 80%; max-height: 90%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
        .search_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; max-height: 80%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 12; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Issue Book</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlBranchId" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranchId_SelectedIndexChanged"></asp:DropDownList>
            Class: <asp:DropDownList ID="ddlClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass_SelectedIndexChanged"></asp:DropDownList>
            Section: <asp:DropDownList ID="ddlSection" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSection_SelectedIndexChanged"></asp:DropDownList>
        </div>
        <div>
            Search: <asp:TextBox ID="txtSearch" runat="server" AutoPostBack="true" OnTextChanged="txtSearch_TextChanged"></asp:TextBox>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" CausesValidation="false" />
            <asp:RadioButton ID="RbStudentgrd" runat="server" GroupName="IssuedTo" Text="Students" Checked="true" AutoPostBack="true" OnCheckedChanged="RbStudentgrd_CheckedChanged" />
            <asp:RadioButton ID="RbEmployeegrd" runat="server" GroupName="IssuedTo" Text="Staff" AutoPostBack="true" OnCheckedChanged="RbEmployeegrd_CheckedChanged" />
            <asp:Button ID="btnAddNew" runat="server" Text="Issue Book" OnClick="btnAddNew_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdBookIsssued" runat="server" AutoGenerateColumns="false" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="AdmissionNo" HeaderText="Admission No." />
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
                <asp:BoundField DataField="BookName" HeaderText="Book" />
                <asp:BoundField DataField="AccessNO" HeaderText="Access No." />
                <asp:BoundField DataField="IssueDate" HeaderText="Issue Date" />
                <asp:BoundField DataField="ReturnDate" HeaderText="Return Date" />
            </Columns>
        </asp:GridView>
        <asp:GridView ID="grdBIEmployee" runat="server" AutoGenerateColumns="false" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="EmpCode" HeaderText="Code" />
                <asp:BoundField DataField="EmpFullName" HeaderText="Staff" />
                <asp:BoundField DataField="BookName" HeaderText="Book" />
                <asp:BoundField DataField="AccessNO" HeaderText="Access No." />
                <asp:BoundField DataField="IssueDate" HeaderText="Issue Date" />
                <asp:BoundField DataField="ReturnDate" HeaderText="Return Date" />
            </Columns>
        </asp:GridView>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="btnPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="btnPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="btnNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="btnNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPagenoGo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click1" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <div>
            Issue to:
            <asp:RadioButton ID="RbStudent" runat="server" GroupName="IssueTo" Text="Student" Checked="true" AutoPostBack="true" OnCheckedChanged="RbStudent_CheckedChanged" />
            <asp:RadioButton ID="RbEmployee" runat="server" GroupName="IssueTo" Text="Staff" AutoPostBack="true" OnCheckedChanged="RbEmployee_CheckedChanged" />
        </div>
        <div id="dvAdmiSearch" runat="server">
            <asp:Label ID="lblAdmissionIDEmpID" runat="server" Text="Admission No."></asp:Label>
            <asp:TextBox ID="txtAdmissionIDEmpID" runat="server"></asp:TextBox>
            <asp:ImageButton ID="imgbtnSearchS" runat="server" ImageUrl="~/images/search.svg" AlternateText="Find Student" OnClick="imgbtnSearchS_Click" CausesValidation="false" />
            <asp:Button ID="btnSearch" runat="server" Text="Search Student" OnClick="btnSearch_Click" CausesValidation="false" />
            <table>
                <tr>
                    <td rowspan="4"><asp:Image ID="imgStudent" runat="server" AlternateText="" Width="80px" /></td>
                    <td>Admission No.</td><td><asp:Label ID="lblAdmno" runat="server" Text="-"></asp:Label></td>
                    <td>Name</td><td><asp:Label ID="lblStudentName" runat="server" Text="-"></asp:Label></td>
                </tr>
                <tr>
                    <td><asp:Label ID="Label2" runat="server" Text="Class"></asp:Label></td><td><asp:Label ID="lblClass" runat="server" Text="-"></asp:Label></td>
                    <td><asp:Label ID="Label3" runat="server" Text="Section"></asp:Label></td><td><asp:Label ID="lblSection" runat="server" Text="-"></asp:Label></td>
                </tr>
                <tr>
                    <td><asp:Label ID="Label4" runat="server" Text="Gender"></asp:Label></td><td><asp:Label ID="lblGender" runat="server" Text="-"></asp:Label></td>
                    <td><asp:Label ID="Label5" runat="server" Text="Mobile"></asp:Label></td><td><asp:Label ID="lblMobile" runat="server" Text="-"></asp:Label></td>
                </tr>
                <tr>
                    <td><asp:Label ID="Label6" runat="server" Text="E-mail"></asp:Label></td><td><asp:Label ID="lblEmail" runat="server" Text="-"></asp:Label></td>
                    <td>Course</td><td><asp:Label ID="lblGroup" runat="server" Text="-"></asp:Label> <asp:Label ID="lblAdmID" runat="server" Style="display:none"></asp:Label></td>
                </tr>
            </table>
        </div>
        <div id="divEmpSearch" runat="server" visible="false">
            Staff: <asp:DropDownList ID="DDLEmployees" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DDLEmployees_SelectedIndexChanged"></asp:DropDownList>
        </div>
        <table>
            <tr>
                <td>Access No.</td>
                <td>
                    <asp:TextBox ID="txtAccesnNo" runat="server"></asp:TextBox>
                    <asp:ImageButton ID="ImgbtnSearchBook" runat="server" ImageUrl="~/images/search.svg" AlternateText="Find Book" OnClick="ImgbtnSearchBook_Click" CausesValidation="false" />
                </td>
                <td>Bar Code</td>
                <td><asp:TextBox ID="txtbarcode" runat="server" AutoPostBack="true" OnTextChanged="txtbarcode_TextChanged"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblBookNames" runat="server" Text="Book" Visible="false"></asp:Label></td>
                <td><asp:Label ID="lblBookName" runat="server"></asp:Label></td>
                <td><asp:Label ID="lblStatuss" runat="server" Text="Status" Visible="false"></asp:Label></td>
                <td><asp:Label ID="lblStatus" runat="server"></asp:Label></td>
            </tr>
            <tr>
                <td>Access No.</td><td><asp:Label ID="lblAccessNo" runat="server"></asp:Label></td>
                <td>Issuable</td><td><asp:Label ID="lblIssuable" runat="server"></asp:Label></td>
            </tr>
            <tr>
                <td>Category</td><td><asp:Label ID="lblcategory" runat="server"></asp:Label></td>
                <td>Subject</td><td><asp:Label ID="lblSubject" runat="server"></asp:Label></td>
            </tr>
            <tr>
                <td>Rack</td><td><asp:Label ID="lblRackNo" runat="server"></asp:Label></td>
                <td>Author</td><td><asp:Label ID="lblAuthorName" runat="server"></asp:Label></td>
            </tr>
            <tr>
                <td>Price</td><td><asp:Label ID="lblPrice" runat="server"></asp:Label> <asp:Label ID="lblBookID" runat="server" Style="display:none"></asp:Label></td>
                <td></td><td></td>
            </tr>
            <tr>
                <td>Issue Date</td>
                <td><asp:TextBox ID="txtIssueDate" runat="server" AutoPostBack="true" OnTextChanged="txtIssueDate_TextChanged"></asp:TextBox></td>
                <td>Return Date</td>
                <td><asp:TextBox ID="txtReturnDate" runat="server"></asp:TextBox></td>
            </tr>
        </table>
        <asp:Button ID="btnSaverecord" runat="server" Text="Save" OnClick="btnSaverecord_Click" CausesValidation="false" />
        <asp:GridView ID="grdWorkExpe" runat="server" AutoGenerateColumns="false" OnRowCommand="grdSaverecord_RowCommand" EmptyDataText="No books picked">
            <Columns>
                <asp:TemplateField HeaderText="Book">
                    <ItemTemplate>
                        <asp:HiddenField ID="HiddenField1" runat="server" Value='<%# Eval("BookID") %>' />
                        <%# Eval("BookName") %>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="AccessNO" HeaderText="Access No." />
                <asp:BoundField DataField="IssueDate" HeaderText="Issue Date" />
                <asp:BoundField DataField="ReturnDate" HeaderText="Return Date" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkDeleteW" runat="server" CommandName="DeleteW" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Remove</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:HiddenField ID="hiddenTableData" runat="server" />
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
        <asp:ImageButton ID="imgCloseS" runat="server" ImageUrl="~/images/close.svg" AlternateText="Clear message" OnClick="imgCloseS_Click" CausesValidation="false" />
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
            <asp:Button ID="btnReset1" runat="server" Text="Clear List" OnClick="btnReset1_Click" CausesValidation="false" />
        </div>
        <h4>Books out with this reader</h4>
        <asp:GridView ID="Gridstudentissue" runat="server" AutoGenerateColumns="false" EmptyDataText="None">
            <Columns>
                <asp:BoundField DataField="BookName" HeaderText="Book" />
                <asp:BoundField DataField="AccessNO" HeaderText="Access No." />
                <asp:BoundField DataField="IssueDate" HeaderText="Issue Date" />
                <asp:BoundField DataField="ReturnDate" HeaderText="Return Date" />
            </Columns>
        </asp:GridView>
    </div>

    <div id="Div1" runat="server" class="search_content">
        <asp:ImageButton ID="ImgCloseDiv" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="ImgCloseDiv_Click" CausesValidation="false" />
        Admission No. / Name: <asp:TextBox ID="txtSearchAdmnNo" runat="server"></asp:TextBox>
        Mobile / Father: <asp:TextBox ID="txtSarchFatherName" runat="server"></asp:TextBox>
        <asp:ImageButton ID="imgbtnSearchAdmnoNo" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="imgbtnSearchAdmnoNo_Click" CausesValidation="false" />
        <asp:GridView ID="grdShowAllStudent" runat="server" AutoGenerateColumns="false" EmptyDataText="No students">
            <Columns>
                <asp:TemplateField HeaderText="Pick">
                    <ItemTemplate>
                        <asp:CheckBox ID="chk" runat="server" AutoPostBack="true" OnCheckedChanged="chk_CheckedChanged" />
                        <asp:Label ID="lblAdmissionNo" runat="server" Text='<%# Eval("AdmissionNo") %>'></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="FatherName" HeaderText="Father" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
