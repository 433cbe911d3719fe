<%@ Page Language="C#" AutoEventWireup="true" Inherits="Inventory_BookSetDetails" MasterPageFile="~/InventoryHome.master" Title="Book Set Details" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblMsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Book Set Details</h3>
        <div>
            Book Set: <asp:DropDownList ID="ddlBookSet" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBookSet_SelectedIndexChanged"></asp:DropDownList>
        </div>
        <table>
            <tr>
                <td style="vertical-align: top">
                    <asp:GridView ID="grdItemCategory" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" ShowHeaderWhenEmpty="true" EmptyDataText="No categories">
                        <Columns>
                            <asp:TemplateField>
                                <HeaderTemplate><asp:CheckBox ID="chkParentItem" runat="server" /></HeaderTemplate>
                                <ItemTemplate><asp:CheckBox ID="chkChildItem" runat="server" /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="ItemCategory" HeaderText="Item Category" />
                        </Columns>
                    </asp:GridView>
                    <asp:Button ID="btnMove" runat="server" Text="Show Items &gt;&gt;" OnClick="btnMove_Click" CausesValidation="false" />
                </td>
                <td style="vertical-align: top">
                    <asp:GridView ID="grdBookSetItem" runat="server" AutoGenerateColumns="false" DataKeyNames="ItemID" EmptyDataText="No items">
                        <Columns>
                            <asp:TemplateField>
                                <ItemTemplate><asp:CheckBox ID="chkChildTo" runat="server" /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="ItemName" HeaderText="Item" />
                            <asp:TemplateField HeaderText="Qty">
                                <ItemTemplate><asp:TextBox ID="txtSetQty" runat="server" Width="50px" Text='<%# Eval("SaleQty") %>' AutoPostBack="true" OnTextChanged="txtSetQty_TextChanged"></asp:TextBox></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Rate">
                                <ItemTemplate><asp:Label ID="lblRate" runat="server" Text='<%# Eval("SaleRate") %>'></asp:Label></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Amount">
                                <ItemTemplate><asp:Label ID="lblAmount" runat="server" Text='<%# Eval("Amount") %>'></asp:Label></ItemTemplate>
                            </asp:TemplateField>
                        </Columns>
                    </asp:GridView>
                    <div>
                        <asp:Label ID="lblNo" runat="server" Text="Item"></asp:Label>: <asp:Label ID="lblItemSum" runat="server" Text="0"></asp:Label>
                        Qty: <asp:Label ID="lblSetQtySum" runat="server" Text="0"></asp:Label>
                        <asp:Label ID="lblTotal" runat="server" Text="Total"></asp:Label>: <asp:Label ID="lblAmountTotal" runat="server" Text="0"></asp:Label>
                    </div>
                </td>
            </tr>
        </table>
        <div>
            <asp:Button ID="btnSubmit" runat="server" Text="Save" OnClick="btnSubmit_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="Remove Selected" OnClick="btnDelete_Click" CausesValidation="false" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
            <asp:Button ID="btnPrint" runat="server" Text="Print" OnClick="btnPrint_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
