<%@ Page Language="C#" AutoEventWireup="true" Inherits="Fees_FeeLateChargeMonth" MasterPageFile="~/All.master" Title="Late Fee Charge Month" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Late Fee Charge Month</h3>
        <table>
            <tr>
                <td>Branch</td>
                <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Late fee in same month</td>
                <td><asp:TextBox ID="txtLateFeeinSameMonths" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Late fee in after months</td>
                <td><asp:TextBox ID="txtLateFeeinAfterMonths" runat="server"></asp:TextBox></td>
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
        <asp:GridView ID="grdLateFesMonth" runat="server" AutoGenerateColumns="false" OnRowCommand="grdLateFesMonth_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="Branch" HeaderText="Branch" />
                <asp:BoundField DataField="LateFeeinSameMonth" HeaderText="Late Fee in Same Month" />
                <asp:BoundField DataField="LateFeeinAfterMonths" HeaderText="Late Fee in After Months" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edites" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this record?');">Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
