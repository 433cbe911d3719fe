<%@ Page Language="C#" AutoEventWireup="true" Inherits="Payroll_Sealing" MasterPageFile="~/PayrollHome.master" Title="Sealing" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; overflow: auto; max-height: 90%; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Sealing</h3>
        <div>
            <asp:Button ID="btnADD" runat="server" Text="Add New" OnClick="btnADD_Click" CausesValidation="false" />
            Pay head: <asp:DropDownList ID="ddlPayHeads" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPayHeads_SelectedIndexChanged"></asp:DropDownList>
        </div>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <asp:GridView ID="PayHeadSlabGrid" runat="server" AutoGenerateColumns="false" OnRowCommand="PayHeadSlabGrid_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="PayDesc" HeaderText="Pay head" />
                <asp:BoundField DataField="MaxAmount" HeaderText="Max amount" />
                <asp:BoundField DataField="PayEquation" HeaderText="Equation" />
                <asp:BoundField DataField="Wef" HeaderText="W.e.f." />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this record?');">Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="btnPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="btnPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="btnNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="btnNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGrdGO" runat="server" Text="Go" OnClick="btnGrdGO_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Sealing</h4>
        <asp:Label ID="lblId" runat="server" Style="display: none"></asp:Label>
        <table>
            <tr><td>Pay head</td><td><asp:DropDownList ID="ddlPayHead" runat="server"></asp:DropDownList></td></tr>
            <tr><td>Max amount</td><td><asp:TextBox ID="txtFrom" runat="server"></asp:TextBox></td></tr>
            <tr><td>Equation above it</td><td><asp:TextBox ID="TxtPayEquation" runat="server"></asp:TextBox></td></tr>
            <tr><td>W.e.f. (dd/MM/yyyy)</td><td><asp:TextBox ID="Txtcalender" runat="server"></asp:TextBox></td></tr>
        </table>
        <asp:GridView ID="Gview" runat="server" AutoGenerateColumns="false" EmptyDataText="No pay heads">
            <Columns>
                <asp:BoundField DataField="ID" HeaderText="ID" />
                <asp:BoundField DataField="PayCode" HeaderText="Code" />
                <asp:BoundField DataField="PayDesc" HeaderText="Pay head" />
            </Columns>
        </asp:GridView>
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnRest" runat="server" Text="Reset" OnClick="btnRest_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
