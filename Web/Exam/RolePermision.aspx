<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_RolePermision" MasterPageFile="~/All.master" Title="Role Permission" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Role Permission</h3>
        <div>
            Role: <asp:DropDownList ID="ddlRole" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRole_SelectedIndexChanged"></asp:DropDownList>
            Module: <asp:DropDownList ID="ddlModule" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlModule_SelectedIndexChanged"></asp:DropDownList>
        </div>
        <asp:GridView ID="GridRolePermission" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" EmptyDataText="No menu entries">
            <Columns>
                <asp:BoundField DataField="MenuName" HeaderText="Menu" />
                <asp:TemplateField HeaderText="View">
                    <ItemTemplate><asp:CheckBox ID="chkViewC" runat="server" Checked='<%# Convert.ToBoolean(Eval("UVIEW")) %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Add">
                    <ItemTemplate><asp:CheckBox ID="chkAddC" runat="server" Checked='<%# Convert.ToBoolean(Eval("UADD")) %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Edit">
                    <ItemTemplate><asp:CheckBox ID="chkEditC" runat="server" Checked='<%# Convert.ToBoolean(Eval("UEDIT")) %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Delete">
                    <ItemTemplate><asp:CheckBox ID="chkDeleteC" runat="server" Checked='<%# Convert.ToBoolean(Eval("UDELETE")) %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Print">
                    <ItemTemplate><asp:CheckBox ID="chkPrintC" runat="server" Checked='<%# Convert.ToBoolean(Eval("UPRINT")) %>' /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
    </div>
</asp:Content>
