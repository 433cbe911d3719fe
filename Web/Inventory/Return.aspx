<%@ Page Language="C#" AutoEventWireup="true" Inherits="Inventory_Return" MasterPageFile="~/InventoryHome.master" Title="Return" %>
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
        <h3>Return</h3>
        <div>
            Search: <asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" CausesValidation="false" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdReturnMain" runat="server" AutoGenerateColumns="false" OnRowCommand="grdReturnMain_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="ReturnDate" HeaderText="Return Date" />
                <asp:BoundField DataField="BillNo" HeaderText="Bill No." />
                <asp:BoundField DataField="BillDate" HeaderText="Bill Date" />
                <asp:BoundField DataField="CustName" HeaderText="Name" />
                <asp:BoundField DataField="ReturnQty" HeaderText="Qty" />
                <asp:BoundField DataField="TotalAmount" HeaderText="Amount" />
                <asp:BoundField DataField="AuthorisedBY" HeaderText="Authorised By" />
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
            <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="btnPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="btnNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGrdGO_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Return</h4>
        Return No.: <asp:Label ID="lblReturnID" runat="server"></asp:Label>
        <table>
            <tr>
                <td>Return Date</td>
                <td><asp:TextBox ID="txtReturnDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="txtReturnDate_CalendarExtender" runat="server" TargetControlID="txtReturnDate" Format="dd/MM/yyyy" /></td>
                <td>Bill No.</td>
                <td><asp:TextBox ID="txtBillNo" runat="server"></asp:TextBox></td>
                <td>Bill Date</td>
                <td><asp:TextBox ID="txtBillDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="txtBillDate_CalendarExtender" runat="server" TargetControlID="txtBillDate" Format="dd/MM/yyyy" /></td>
            </tr>
            <tr>
                <td>Name</td>
                <td><asp:TextBox ID="txtName" runat="server"></asp:TextBox></td>
                <td>Authorised By</td>
                <td><asp:TextBox ID="txtAuthorisedBY" runat="server"></asp:TextBox></td>
                <td>Remarks</td>
                <td><asp:TextBox ID="txtRemarks" runat="server"></asp:TextBox></td>
            </tr>
        </table>
        <div>
            Item: <asp:DropDownList ID="ddlItemG" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlItemG_SelectedIndexChanged"></asp:DropDownList>
            Qty: <asp:TextBox ID="TxtQtyG" runat="server" Width="50px" AutoPostBack="true" OnTextChanged="TxtQtyG_TextChanged"></asp:TextBox>
            Rate: <asp:TextBox ID="txtRateG" runat="server" Width="60px"></asp:TextBox>
            Amount: <asp:TextBox ID="txtAmountG" runat="server" Width="70px"></asp:TextBox>
            <asp:Button ID="btnAdd" runat="server" Text="Add" OnClick="btnAdd_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdReturnDetails" runat="server" AutoGenerateColumns="false" DataKeyNames="ID,ItemName,ReturnRate" EmptyDataText="No items">
            <Columns>
                <asp:BoundField DataField="ItemName" HeaderText="Item" />
                <asp:TemplateField HeaderText="Qty">
                    <ItemTemplate><asp:Label ID="lblQty" runat="server" Text='<%# Eval("ReturnQty") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Return Qty">
                    <ItemTemplate><asp:TextBox ID="txtSetQty" runat="server" Width="50px" Text='<%# Eval("ReturnQty") %>' AutoPostBack="true" OnTextChanged="txtSetQty_TextChanged"></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Rate">
                    <ItemTemplate><asp:Label ID="lblRate" runat="server" Text='<%# Eval("ReturnRate") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Amount">
                    <ItemTemplate><asp:Label ID="lblAmount" runat="server" Text='<%# Eval("ReturnAmount") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <table>
            <tr>
                <td>Total Qty</td><td><asp:TextBox ID="txtReturnQty" runat="server"></asp:TextBox></td>
                <td>Total Amount</td><td><asp:TextBox ID="txtReturnAmount" runat="server"></asp:TextBox></td>
            </tr>
        </table>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
            <asp:Button ID="btnPrint" runat="server" Text="Print" OnClick="btnPrint_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
    </div>
</asp:Content>
