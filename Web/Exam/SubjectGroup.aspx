<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_SubjectGroup" MasterPageFile="~/ResultHome.master" Title="Subject/Indicator Group" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Subject/Indicator Group</h3>
        <div>
            Type:
            <asp:DropDownList ID="ddlSubIndicator" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubIndicator_SelectedIndexChanged">
                <asp:ListItem Value="1">SUBJECT</asp:ListItem>
                <asp:ListItem Value="2">INDICATOR</asp:ListItem>
            </asp:DropDownList>
            Group name: <asp:TextBox ID="txtSearchSubGroupName" runat="server"></asp:TextBox>
            <asp:ImageButton ID="btnSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="btnSearch_Click" CausesValidation="false" />
            <asp:Button ID="btnADD" runat="server" Text="Add New" OnClick="btnADD_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdSubject" runat="server" AutoGenerateColumns="false" OnRowCommand="grdSubject_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="Name" HeaderText="Group" />
                <asp:BoundField DataField="GroupOrder" HeaderText="Order" />
                <asp:BoundField DataField="SubjectOrIndicator" HeaderText="Subject / Indicator" />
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
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Group</h4>
        <asp:Label ID="lblID" runat="server" style="display:none"></asp:Label>
        <table>
            <tr>
                <td>Group name</td>
                <td><asp:TextBox ID="txtGroups" runat="server" MaxLength="200"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Order</td>
                <td><asp:TextBox ID="txtOrders" runat="server" Width="60px"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Type</td>
                <td>
                    <asp:DropDownList ID="ddlType" runat="server">
                        <asp:ListItem Value="Subject">Subject</asp:ListItem>
                        <asp:ListItem Value="Indicator">Indicator</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
        </table>
        <asp:Button ID="btnSaveGroup" runat="server" Text="Save" OnClick="btnSaveGroup_Click" />
        <asp:Button ID="btnResetGroup" runat="server" Text="Reset" OnClick="btnResetGroup_Click" CausesValidation="false" />
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
    </div>
</asp:Content>
