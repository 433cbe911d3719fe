<%@ Page Language="C#" AutoEventWireup="true" Inherits="User" MasterPageFile="~/All.master" Title="Create ERP User" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
    <asp:Label ID="lblErrorSearch" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Create ERP User"></asp:Label></h3>
        <div>
            User type: <asp:DropDownList ID="ddlUserTyp" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUserTyp_SelectedIndexChanged">
                <asp:ListItem Text="All" Value="0"></asp:ListItem>
                <asp:ListItem Text="Admin" Value="Admin"></asp:ListItem>
                <asp:ListItem Text="User" Value="User"></asp:ListItem>
            </asp:DropDownList>
            Role: <asp:DropDownList ID="ddlRoleType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRoleType_SelectedIndexChanged"></asp:DropDownList>
            User name: <asp:TextBox ID="TxtSearch" runat="server"></asp:TextBox>
            <asp:ImageButton ID="btnSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="btnSearch_Click" CausesValidation="false" />
            <asp:RadioButton ID="rbActive" runat="server" GroupName="ActiveUsers" Checked="true" AutoPostBack="true" OnCheckedChanged="rbActive_CheckedChanged" />
            <asp:Label ID="llNormal" runat="server" Text="Active"></asp:Label>
            <asp:RadioButton ID="rbDeactive" runat="server" GroupName="ActiveUsers" AutoPostBack="true" OnCheckedChanged="rbDeactive_CheckedChanged" />
            <asp:Label ID="lblCancel" runat="server" Text="Deactive"></asp:Label>
            <asp:Button ID="hlnkAddNew" runat="server" Text="Add New" OnClick="hlnkAddNew_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdUser" runat="server" AutoGenerateColumns="false" OnRowCommand="grdUser_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="UserName" HeaderText="User Name" />
                <asp:BoundField DataField="EmpFullName" HeaderText="Employee" />
                <asp:BoundField DataField="UserType" HeaderText="Type" />
                <asp:BoundField DataField="Role" HeaderText="Role" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("EmpID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("EmpID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this user?');">Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="btnPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="btnPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="btnNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="btnNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <table>
            <tr>
                <td><asp:Label ID="lblEmployee" runat="server" Text="Employee"></asp:Label></td>
                <td><asp:DropDownList ID="ddlEmployee" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblType" runat="server" Text="User type"></asp:Label></td>
                <td>
                    <asp:DropDownList ID="ddlUserType" runat="server">
                        <asp:ListItem Text="User" Value="User"></asp:ListItem>
                        <asp:ListItem Text="Admin" Value="Admin"></asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblRole" runat="server" Text="Role"></asp:Label></td>
                <td><asp:DropDownList ID="ddlRole" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblName" runat="server" Text="User name"></asp:Label></td>
                <td><asp:TextBox ID="txtUsername" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblPassword" runat="server" Text="Password"></asp:Label></td>
                <td><asp:TextBox ID="txtPassword" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="Label3" runat="server" Text="Status"></asp:Label></td>
                <td>
                    <asp:RadioButton ID="rbUserActive" runat="server" GroupName="UserStatus" Checked="true" />
                    <asp:Label ID="Label1" runat="server" Text="Active"></asp:Label>
                    <asp:RadioButton ID="rbUserDeActive" runat="server" GroupName="UserStatus" />
                    <asp:Label ID="Label2" runat="server" Text="Deactive"></asp:Label>
                </td>
            </tr>
            <tr>
                <td>Modules</td>
                <td>
                    <asp:CheckBox ID="chkFrontDesk" runat="server" Text="Front Desk" />
                    <asp:CheckBox ID="chkLibrary" runat="server" Text="Library" />
                    <asp:CheckBox ID="chkPayroll" runat="server" Text="Payroll" />
                    <asp:CheckBox ID="chkInventory" runat="server" Text="Inventory" />
                    <asp:CheckBox ID="chkResult" runat="server" Text="Result" />
                    <asp:CheckBox ID="chkAttendance" runat="server" Text="Attendance" />
                    <asp:CheckBox ID="chkTimeTable" runat="server" Text="Time Table" />
                </td>
            </tr>
            <tr>
                <td>Branches</td>
                <td>
                    <asp:GridView ID="gridBranch" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" ShowHeader="false">
                        <Columns>
                            <asp:TemplateField>
                                <ItemTemplate><asp:CheckBox ID="chkChild" runat="server" Checked='<%# Convert.ToBoolean(Eval("IsChecked")) %>' /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="FullName" />
                        </Columns>
                    </asp:GridView>
                </td>
            </tr>
            <tr>
                <td></td>
                <td>
                    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                    <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
                </td>
            </tr>
        </table>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
    </div>
</asp:Content>
