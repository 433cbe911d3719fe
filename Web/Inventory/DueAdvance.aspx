<%@ Page Language="C#" AutoEventWireup="true" Inherits="Inventory_DueAdvance" MasterPageFile="~/InventoryHome.master" Title="Due / Advance" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 10%; width: 80%; max-height: 90%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblErrorMsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Due / Advance"></asp:Label></h3>
        <asp:Label ID="lblID" runat="server" style="display:none"></asp:Label>
        <div>
            <asp:RadioButton ID="rbDueAmount" runat="server" GroupName="DueAdv" Text="Due Amount" Checked="true" AutoPostBack="true" OnCheckedChanged="rbDueAmount_CheckedChanged" />
            <asp:RadioButton ID="rbAdvAmount" runat="server" GroupName="DueAdv" Text="Advance Amount" AutoPostBack="true" OnCheckedChanged="rbAdvAmount_CheckedChanged" />
            Search: <asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdDueAmount" runat="server" AutoGenerateColumns="false" OnRowCommand="grdDueAmount_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="SaleBillNo" HeaderText="Bill No." />
                <asp:BoundField DataField="SaleDate" HeaderText="Date" />
                <asp:BoundField DataField="PersonName" HeaderText="Name" />
                <asp:BoundField DataField="SaleAmount" HeaderText="Sale Amount" />
                <asp:BoundField DataField="DueAmount" HeaderText="Due" />
                <asp:BoundField DataField="PaidAmount" HeaderText="Received" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Receive</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this record?');">Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:GridView ID="grdAdvAmount" runat="server" AutoGenerateColumns="false" OnRowCommand="grdAdvAmount_RowCommand" Visible="false" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="SaleBillNo" HeaderText="Bill No." />
                <asp:BoundField DataField="SaleDate" HeaderText="Date" />
                <asp:BoundField DataField="PersonName" HeaderText="Name" />
                <asp:BoundField DataField="SaleAmount" HeaderText="Sale Amount" />
                <asp:BoundField DataField="AdvAmount" HeaderText="Advance" />
                <asp:BoundField DataField="AdvPaidAmount" HeaderText="Paid Back" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Pay</asp:LinkButton>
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
        <h4>Due / Advance</h4>
        <table>
            <tr><td><asp:Label ID="lblName" runat="server" Text="Name"></asp:Label></td><td><asp:TextBox ID="txtName" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblBillNo" runat="server" Text="Bill No."></asp:Label></td><td><asp:TextBox ID="txtBillNo" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblSaleDate" runat="server" Text="Sale Date"></asp:Label></td><td><asp:TextBox ID="txtSaleDate" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblSaleAmount" runat="server" Text="Sale Amount"></asp:Label></td><td><asp:TextBox ID="txtSaleAmount" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblDueAmount" runat="server" Text="Due Amount"></asp:Label></td><td><asp:TextBox ID="txtDueAmount" runat="server" Text="0"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblPaidAmount" runat="server" Text="Paid Amount"></asp:Label></td><td><asp:TextBox ID="txtPaidAmount" runat="server" Text="0"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblAdvAmount" runat="server" Text="Advance Amount" Visible="false"></asp:Label></td><td><asp:TextBox ID="txtAdvAmount" runat="server" Text="0" Visible="false"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblAdvPaidAmount" runat="server" Text="Advance Paid" Visible="false"></asp:Label></td><td><asp:TextBox ID="txtAdvPaidAmount" runat="server" Text="0" Visible="false"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblAmount" runat="server" Text="Amount"></asp:Label></td><td><asp:TextBox ID="txtAmount" runat="server" Text="0"></asp:TextBox></td></tr>
            <tr>
                <td></td>
                <td>
                    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                    <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" />
                </td>
            </tr>
        </table>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
    </div>
</asp:Content>
