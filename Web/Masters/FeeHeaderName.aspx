<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_FeeHeaderName" MasterPageFile="~/All.master" Title="Fee Head" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblErrormsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Fee Head</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlSerachBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSerachBranch_SelectedIndexChanged"></asp:DropDownList>
            Search: <asp:TextBox ID="txtSearchHeaderName" runat="server"></asp:TextBox>
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" CausesValidation="false" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdshowHeaderFee" runat="server" AutoGenerateColumns="false" OnRowCommand="grdshowHeaderFee_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="FeeHeaderName" HeaderText="Fee Head" />
                <asp:BoundField DataField="FeeHeaderCode" HeaderText="Short Code" />
                <asp:BoundField DataField="FeeTakenFrom" HeaderText="Fee Taken From" />
                <asp:BoundField DataField="IsOptional" HeaderText="Optional" />
                <asp:BoundField DataField="OrderID" HeaderText="Order" />
                <asp:BoundField DataField="ShowInReceipt" HeaderText="Show In Receipt" />
                <asp:BoundField DataField="EditConcession" HeaderText="Edit Concession" />
                <asp:BoundField DataField="EditFee" HeaderText="Edit Fee" />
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
            <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Fee Head</h4>
        <table>
            <tr>
                <td>Branch</td>
                <td><asp:DropDownList ID="ddlBranch" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Fee Head Name</td>
                <td><asp:TextBox ID="txtName" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Short Code</td>
                <td><asp:TextBox ID="txtShortCode" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Fee Taken From</td>
                <td><asp:DropDownList ID="ddlAdmCharge" runat="server">
                        <asp:ListItem Text="All Students" Value="All Students"></asp:ListItem>
                        <asp:ListItem Text="New Admission" Value="New Admission"></asp:ListItem>
                        <asp:ListItem Text="Old Students" Value="Old Students"></asp:ListItem>
                    </asp:DropDownList></td>
            </tr>
            <tr>
                <td>Optional</td>
                <td><asp:DropDownList ID="ddlOptional" runat="server">
                        <asp:ListItem Text="No" Value="No"></asp:ListItem>
                        <asp:ListItem Text="Yes" Value="Yes"></asp:ListItem>
                    </asp:DropDownList></td>
            </tr>
            <tr>
                <td>Order</td>
                <td><asp:TextBox ID="txtOrder" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Show In Receipt</td>
                <td><asp:DropDownList ID="ddlShowInReceipt" runat="server">
                        <asp:ListItem Text="No" Value="No"></asp:ListItem>
                        <asp:ListItem Text="Yes" Value="Yes"></asp:ListItem>
                    </asp:DropDownList></td>
            </tr>
            <tr>
                <td>Edit Concession</td>
                <td><asp:DropDownList ID="ddlEditConcession" runat="server">
                        <asp:ListItem Text="No" Value="No"></asp:ListItem>
                        <asp:ListItem Text="Yes" Value="Yes"></asp:ListItem>
                    </asp:DropDownList></td>
            </tr>
            <tr>
                <td>Edit Fee</td>
                <td><asp:DropDownList ID="ddlEditFee" runat="server">
                        <asp:ListItem Text="No" Value="No"></asp:ListItem>
                        <asp:ListItem Text="Yes" Value="Yes"></asp:ListItem>
                    </asp:DropDownList></td>
            </tr>
            <tr>
                <td></td>
                <td>
                    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                    <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
                </td>
            </tr>
        </table>
        <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
    </div>
</asp:Content>
