<%@ Page Language="C#" AutoEventWireup="true" Inherits="Student_OptionalFees" MasterPageFile="~/All.master" Title="Optional Fees" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Optional Fees</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList>
            <asp:DropDownList ID="ddlClass" runat="server"></asp:DropDownList>
            <asp:DropDownList ID="ddlSection" runat="server"></asp:DropDownList>
            Fee head: <asp:DropDownList ID="ddlFeeHeader" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlFeeHeader_SelectedIndexChanged"></asp:DropDownList>
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        </div>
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
                            <asp:Label ID="lblAdminID" runat="server" Text='<%# Eval("ID") %>' Visible="false"></asp:Label>
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Admission No.">
                        <ItemTemplate><asp:Label ID="lblAdmissionNo" runat="server" Text='<%# Eval("AdmissionNo") %>'></asp:Label></ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="StudentName" HeaderText="Student" />
                    <asp:BoundField DataField="FatherName" HeaderText="Father" />
                </Columns>
            </asp:GridView>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        </asp:Panel>
    </div>
</asp:Content>
