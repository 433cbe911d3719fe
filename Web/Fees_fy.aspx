<%@ Page Language="C#" AutoEventWireup="true" Inherits="Fees_fy" MasterPageFile="~/All.master" Title="Late Fee Month" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Late Fee Month"></asp:Label></h3>
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
        <asp:Panel ID="panelShowFee" runat="server">
            <table>
                <tr>
                    <td><asp:Label ID="lblBranchID" runat="server" Text="Branch"></asp:Label></td>
                    <td><asp:DropDownList ID="ddlBranchID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranchID_SelectedIndexChanged"></asp:DropDownList></td>
                </tr>
                <tr>
                    <td><asp:Label ID="Label1" runat="server" Text="Month"></asp:Label></td>
                    <td><asp:DropDownList ID="DropDownList1" runat="server"></asp:DropDownList></td>
                </tr>
                <tr>
                    <td><asp:Label ID="Label2" runat="server" Text="Late fee"></asp:Label></td>
                    <td><asp:TextBox ID="TextBox1" runat="server"></asp:TextBox></td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblEventTitle" runat="server" Text="Title"></asp:Label></td>
                    <td><asp:TextBox ID="txtEventTitle" runat="server"></asp:TextBox></td>
                </tr>
                <tr>
                    <td></td>
                    <td>
                        <asp:Button ID="btnSave" runat="server" Text="Assign" OnClick="btnSave_Click" />
                        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
                    </td>
                </tr>
            </table>
        </asp:Panel>
        <asp:GridView ID="grdLateFesMonth" runat="server" AutoGenerateColumns="true" OnRowCommand="grdLateFesMonth_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edites" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this record?');">Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
