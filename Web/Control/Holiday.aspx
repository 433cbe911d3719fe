<%@ Page Language="C#" AutoEventWireup="true" Inherits="Control_Holiday" MasterPageFile="~/All.master" Title="Holiday" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Holiday</h3>
    <table>
        <tr>
            <td>Holiday Name</td>
            <td><asp:TextBox ID="txtHolidayName" runat="server" Width="250px"></asp:TextBox></td>
        </tr>
        <tr>
            <td>From Date</td>
            <td><asp:TextBox ID="txtFromDate" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td>To Date</td>
            <td><asp:TextBox ID="txtToDate" runat="server"></asp:TextBox></td>
        </tr>
        <tr>
            <td></td>
            <td>
                <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
            </td>
        </tr>
    </table>
    <asp:Label ID="lblMessage" runat="server"></asp:Label>
    <asp:GridView ID="grdHoliDay" runat="server" AutoGenerateColumns="false" OnRowCommand="grdHoliDay_RowCommand" EmptyDataText="No records">
        <Columns>
            <asp:BoundField DataField="HolidayName" HeaderText="Holiday" />
            <asp:BoundField DataField="FromDate" HeaderText="From" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="ToDate" HeaderText="To" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:TemplateField HeaderText="Action">
                <ItemTemplate>
                    <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edites" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                    <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this record?');">Delete</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
