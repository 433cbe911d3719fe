<%@ Page Language="C#" AutoEventWireup="true" Inherits="UpdateUser" MasterPageFile="~/All.master" Title="Update User" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Update User</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList>
            Department: <asp:DropDownList ID="DDLdepartment" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DDLdepartment_SelectedIndexChanged"></asp:DropDownList>
            Designation: <asp:DropDownList ID="DDldesig" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DDldesig_SelectedIndexChanged"></asp:DropDownList>
        </div>
        <div>
            Update item: <asp:DropDownList ID="ddlUpdateItem" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUpdateItem_SelectedIndexChanged">
                <asp:ListItem Text="Select" Value="0"></asp:ListItem>
                <asp:ListItem Text="User Active" Value="UserActive"></asp:ListItem>
            </asp:DropDownList>
            Criteria: <asp:DropDownList ID="ddlCriteria" runat="server" Enabled="false" AutoPostBack="true" OnSelectedIndexChanged="ddlCriteria_SelectedIndexChanged1"></asp:DropDownList>
            <asp:CheckBox ID="chkApplyAll" runat="server" Text="Apply to all" AutoPostBack="true" OnCheckedChanged="chkApplyAll_CheckedChanged" />
            <asp:CheckBox ID="chkResetRollNo" runat="server" Text="Number in order" Enabled="false" AutoPostBack="true" OnCheckedChanged="chkResetRollNo_CheckedChanged" />
        </div>
        <asp:GridView ID="grdMain" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" EmptyDataText="No records">
            <Columns>
                <asp:TemplateField HeaderText="Value">
                    <ItemTemplate>
                        <asp:Label ID="lblAdmissionID" runat="server" Text='<%# Eval("AdmissionID") %>' Visible="false"></asp:Label>
                        <asp:CheckBox ID="chkChild" runat="server" Checked='<%# Convert.ToBoolean(Eval("IsChecked")) %>' Visible="false" />
                        <asp:TextBox ID="txtAction" runat="server" Text='<%# Eval("UpdateItem") %>'></asp:TextBox>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="EmpCode" HeaderText="Emp Code" />
                <asp:BoundField DataField="EmpFullName" HeaderText="Employee" />
                <asp:BoundField DataField="Department" HeaderText="Department" />
                <asp:BoundField DataField="Designation" HeaderText="Designation" />
                <asp:BoundField DataField="UserName" HeaderText="User Name" />
                <asp:BoundField DataField="Role" HeaderText="Role" />
            </Columns>
        </asp:GridView>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
        </div>
        <div>
            <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblSearchMeassage" runat="server"></asp:Label>
    </div>
</asp:Content>
