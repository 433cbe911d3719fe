<%@ Page Language="C#" AutoEventWireup="true" Inherits="TimeTable_ClassGroup" MasterPageFile="~/TimeTable.master" Title="Class Group" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="fade" runat="server"></div>
    <div id="AllContent" runat="server">
        <h3><asp:Label ID="lblClassGroup" runat="server" Text="Class Group"></asp:Label></h3>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <table>
            <tr>
                <td><asp:Label ID="lblGroup" runat="server" Text="Group"></asp:Label></td>
                <td><asp:TextBox ID="txtGroup" runat="server" MaxLength="200"></asp:TextBox>
                    <asp:Label ID="lblID" runat="server" Style="display: none"></asp:Label></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblOrder" runat="server" Text="Order"></asp:Label></td>
                <td><asp:TextBox ID="txtOrder" runat="server" Width="60px"></asp:TextBox></td>
            </tr>
            <tr>
                <td></td>
                <td>
                    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                    <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
                </td>
            </tr>
        </table>
        <asp:GridView ID="grdMainQuick" runat="server" AutoGenerateColumns="false" OnRowCommand="grdMainQuick_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="ClassGroupName" HeaderText="Group" />
                <asp:BoundField DataField="OrderID" HeaderText="Order" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edites" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this record?');">Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label></div>
    </div>
</asp:Content>
