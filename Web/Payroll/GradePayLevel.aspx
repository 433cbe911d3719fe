<%@ Page Language="C#" AutoEventWireup="true" Inherits="Payroll_GradePayLevel" MasterPageFile="~/PayrollHome.master" Title="Grade Pay Level" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Grade Pay Level</h3>
        <div>
            <asp:Button ID="btnAddnew" runat="server" Text="Add New" OnClick="btnAddnew_Click" CausesValidation="false" />
            Search: <asp:TextBox ID="TxtSearch" runat="server"></asp:TextBox>
            <asp:ImageButton ID="BtnGO" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="BtnGO_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblErrormsg" runat="server"></asp:Label>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowCommand="GridView1_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="ShortName" HeaderText="Code" />
                <asp:BoundField DataField="FullName" HeaderText="Description" />
                <asp:BoundField DataField="BasicSalary" HeaderText="Basic salary steps" />
                <asp:BoundField DataField="IncrementPer" HeaderText="Increment %" />
                <asp:BoundField DataField="IncrementRound" HeaderText="Round to" />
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
            <asp:Button ID="btnPrev" runat="server" Text="&lt;" OnClick="btnPrev_Click" CausesValidation="false" />
            <asp:Button ID="btnNext" runat="server" Text="&gt;" OnClick="btnNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnSearchGo" runat="server" Text="Go" OnClick="btnSearchGo_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Grade Pay Level</h4>
        <asp:HiddenField ID="hdGradeId" runat="server" />
        <table>
            <tr><td>Code</td><td><asp:TextBox ID="TxtCode" runat="server" MaxLength="50"></asp:TextBox></td></tr>
            <tr><td>Description</td><td><asp:TextBox ID="Txtdescription" runat="server" MaxLength="200"></asp:TextBox></td></tr>
            <tr><td>Basic salary</td><td><asp:TextBox ID="txtBasicSalary" runat="server"></asp:TextBox></td></tr>
            <tr><td>Next increment %</td><td><asp:TextBox ID="txtNextIncrement" runat="server"></asp:TextBox></td></tr>
            <tr>
                <td>Round increment to</td>
                <td>
                    <asp:DropDownList ID="ddlIncrementRound" runat="server">
                        <asp:ListItem Value="1">1</asp:ListItem>
                        <asp:ListItem Value="5">5</asp:ListItem>
                        <asp:ListItem Value="10">10</asp:ListItem>
                        <asp:ListItem Value="50">50</asp:ListItem>
                        <asp:ListItem Value="100">100</asp:ListItem>
                    </asp:DropDownList>
                    <asp:Button ID="Btncalci" runat="server" Text="Calculate" OnClick="Btncalci_Click" CausesValidation="false" />
                </td>
            </tr>
        </table>
        <asp:Label ID="Lblmessage" runat="server"></asp:Label>
        <div>
            <asp:Button ID="Btnsave" runat="server" Text="Save" OnClick="Btnsave_Click" />
            <asp:Button ID="Btnreset" runat="server" Text="Reset" OnClick="Btnreset_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
