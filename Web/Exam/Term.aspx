<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_Term" MasterPageFile="~/ResultHome.master" Title="Exam Term" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Exam Term</h3>
        <asp:Button ID="btnADD" runat="server" Text="Add New" OnClick="btnADD_Click" CausesValidation="false" />
        <asp:GridView ID="GridVeiwTerm" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" OnRowCommand="GridVeiwTerm_RowCommand" EmptyDataText="No terms">
            <Columns>
                <asp:BoundField DataField="TermName" HeaderText="Term" />
                <asp:BoundField DataField="Round" HeaderText="Round marks" />
                <asp:BoundField DataField="DecimalPoint" HeaderText="Decimal point" />
                <asp:BoundField DataField="PercentageRound" HeaderText="Percentage decimals" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Exam Term</h4>
        <asp:Label ID="lblID" runat="server" Style="display: none"></asp:Label>
        <table>
            <tr>
                <td>Term name</td>
                <td><asp:TextBox ID="txtName" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Round marks</td>
                <td>
                    <asp:DropDownList ID="ddlRoundMark" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRoundMark_SelectedIndexChanged">
                        <asp:ListItem Value="YES">YES</asp:ListItem>
                        <asp:ListItem Value="NO">NO</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td>Decimal point</td>
                <td>
                    <asp:DropDownList ID="ddlDecimalPoint" runat="server">
                        <asp:ListItem Value="0">0</asp:ListItem>
                        <asp:ListItem Value="1">1</asp:ListItem>
                        <asp:ListItem Value="2">2</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td>Percentage decimals</td>
                <td>
                    <asp:DropDownList ID="ddlPerDecimal" runat="server">
                        <asp:ListItem Value="0">0</asp:ListItem>
                        <asp:ListItem Value="1">1</asp:ListItem>
                        <asp:ListItem Value="2">2</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td>Fees paid up to month</td>
                <td><asp:DropDownList ID="ddlpaiduptomonth" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Alert message</td>
                <td><asp:TextBox ID="txtAlert" runat="server" TextMode="MultiLine"></asp:TextBox></td>
            </tr>
        </table>
        <asp:Button ID="btnSaveTerm" runat="server" Text="Save" OnClick="btnSaveTerm_Click" />
        <asp:Button ID="btnResetTerm" runat="server" Text="Reset" OnClick="btnResetTerm_Click" CausesValidation="false" />
        <asp:Label ID="lblTermmsg" runat="server"></asp:Label>
    </div>
</asp:Content>
