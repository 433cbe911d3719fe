<%@ Page Language="C#" AutoEventWireup="true" Inherits="TimeTable_TimeTable" MasterPageFile="~/TimeTable.master" Title="Time Table" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Time Table</h3>
    <asp:Label ID="lblmsg" runat="server"></asp:Label>
    <table>
        <tr>
            <td>Time Table</td>
            <td><asp:TextBox ID="txtTimeTable" runat="server" MaxLength="200"></asp:TextBox>
                <asp:Label ID="lblID" runat="server" Style="display: none"></asp:Label></td>
        </tr>
        <tr>
            <td></td>
            <td>
                <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
            </td>
        </tr>
    </table>
    <div>
        Search: <asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
        <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
    </div>
    <asp:GridView ID="grdTimeTable" runat="server" AutoGenerateColumns="false" OnRowCommand="grdTimeTable_RowCommand" EmptyDataText="No records">
        <Columns>
            <asp:BoundField DataField="TimeTable" HeaderText="Time Table" />
            <asp:TemplateField HeaderText="Default">
                <ItemTemplate>
                    <asp:Label ID="DefaultTT" runat="server" Text='<%# Eval("DefaultTT") %>' Style="display: none"></asp:Label>
                    <asp:Button ID="ImgbtnDefault" runat="server" Text="Default" CommandName="Defaults" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Action">
                <ItemTemplate>
                    <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <div>
        Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
        <asp:ImageButton ID="btnPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="btnPrev_Click" CausesValidation="false" />
        <asp:ImageButton ID="btnNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="btnNext_Click" CausesValidation="false" />
        Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
    </div>
</asp:Content>
