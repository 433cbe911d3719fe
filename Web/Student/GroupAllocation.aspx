<%@ Page Language="C#" AutoEventWireup="true" Inherits="Student_GroupAllocation" MasterPageFile="~/All.master" Title="Group Allocation" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Group Allocation"></asp:Label></h3>
        <div id="alertDiv" runat="server"><asp:Label ID="lblPopup" runat="server"></asp:Label></div>
        <asp:Panel ID="Panel1" runat="server">
            <asp:Label ID="lblBranch" runat="server" Text="Branch"></asp:Label>
            <asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList>
            <asp:Label ID="Lblclass" runat="server" Text="Class / Section"></asp:Label>
            <asp:DropDownList ID="ddlClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass_SelectedIndexChanged"></asp:DropDownList>
            <asp:DropDownList ID="ddlSection" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSection_SelectedIndexChanged"></asp:DropDownList>
            <asp:Label ID="lblFeeHeader" runat="server" Text="Group"></asp:Label>
            <asp:DropDownList ID="ddlGroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlGroup_SelectedIndexChanged"></asp:DropDownList>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
        </asp:Panel>
        <asp:Panel ID="panelAddFeeOptional" runat="server">
            <asp:Label ID="lblMessage" runat="server"></asp:Label>
        </asp:Panel>
        <asp:Panel ID="panelShowTransportFee" runat="server">
            Students: <asp:Label ID="lblRecordCount" runat="server" Text="#"></asp:Label>
            <asp:GridView ID="GrdFeeOptional" runat="server" AutoGenerateColumns="false" EmptyDataText="No students">
                <Columns>
                    <asp:TemplateField>
                        <HeaderTemplate>
                            <asp:CheckBox ID="CheckBoxHeader" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBoxHeader_CheckedChanged" />
                        </HeaderTemplate>
                        <ItemTemplate>
                            <asp:CheckBox ID="chkIsOptional" runat="server" Checked='<%# Convert.ToBoolean(Eval("IsOptional")) %>' />
                            <asp:Label ID="lblAdminID" runat="server" Text='<%# Eval("AdmissionID") %>' Visible="false"></asp:Label>
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Admission No.">
                        <ItemTemplate>
                            <asp:Label ID="lblAdmissionNo" runat="server" Text='<%# Eval("AdmissionNo") %>'></asp:Label>
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="StudentName" HeaderText="Student" />
                    <asp:BoundField DataField="FatherName" HeaderText="Father" />
                    <asp:BoundField DataField="RollNo" HeaderText="Roll No." />
                </Columns>
            </asp:GridView>
        </asp:Panel>
    </div>
</asp:Content>
