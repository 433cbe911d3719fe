<%@ Page Language="C#" AutoEventWireup="true" Inherits="_Symbol" MasterPageFile="~/All.master" Title="Attendance Symbols" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Attendance Symbols"></asp:Label></h3>
        <div>
            Branch: <asp:DropDownList ID="ddlSerachBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSerachBranch_SelectedIndexChanged"></asp:DropDownList>
            Working day:
            <asp:DropDownList ID="ddlIsWorkingSearch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClassGroupSearch_SelectedIndexChanged">
                <asp:ListItem Value="" Text="Select"></asp:ListItem>
                <asp:ListItem Value="Yes" Text="Yes"></asp:ListItem>
                <asp:ListItem Value="No" Text="No"></asp:ListItem>
            </asp:DropDownList>
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblErrorMsg" runat="server"></asp:Label>
        <asp:GridView ID="grdClassShow" runat="server" AutoGenerateColumns="false" OnRowCommand="grdClassShow_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="Code" HeaderText="Symbol" />
                <asp:BoundField DataField="Description" HeaderText="Description" />
                <asp:BoundField DataField="IsWorking" HeaderText="Working" />
                <asp:BoundField DataField="DayType" HeaderText="Day type" />
                <asp:BoundField DataField="OrderID" HeaderText="Order" />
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

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <table>
            <tr>
                <td><asp:Label ID="lblBranch" runat="server" Text="Branch"></asp:Label></td>
                <td><asp:DropDownList ID="ddlBranch" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblCode" runat="server" Text="Symbol"></asp:Label></td>
                <td><asp:TextBox ID="txtCode" runat="server" MaxLength="20"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblDesc" runat="server" Text="Description"></asp:Label></td>
                <td><asp:TextBox ID="txtDesc" runat="server" Width="300px"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblWorking" runat="server" Text="Working day"></asp:Label></td>
                <td>
                    <asp:DropDownList ID="ddlWorking" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlWorking_SelectedIndexChanged">
                        <asp:ListItem Value="Yes" Text="Yes"></asp:ListItem>
                        <asp:ListItem Value="No" Text="No"></asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblType" runat="server" Text="Day type"></asp:Label></td>
                <td>
                    <asp:DropDownList ID="ddlDayType" runat="server">
                        <asp:ListItem Value="" Text="Select"></asp:ListItem>
                        <asp:ListItem Value="Full Day" Text="Full Day"></asp:ListItem>
                        <asp:ListItem Value="Half Day" Text="Half Day"></asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblOrderID" runat="server" Text="Order"></asp:Label></td>
                <td><asp:TextBox ID="txtOrderID" runat="server" Width="60px"></asp:TextBox></td>
            </tr>
            <tr>
                <td></td>
                <td>
                    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                    <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
                </td>
            </tr>
        </table>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
    </div>
</asp:Content>
