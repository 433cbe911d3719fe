<%@ Page Language="C#" AutoEventWireup="true" Inherits="Inventory_Purchase" MasterPageFile="~/InventoryHome.master" Title="Purchase" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 10%; width: 80%; max-height: 90%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
    <script type="text/javascript">
        function printPay() {
            var id = document.querySelector('input[id$="hddID"]').value;
            window.open('PurchasePayment.aspx?Id=' + encodeURIComponent(id));
            return false;
        }
    </script>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblErrorMsg" runat="server"></asp:Label>
    <asp:Label ID="lblBillSearch" runat="server"></asp:Label>
    <asp:HiddenField ID="hiddendelete" runat="server" />
    <asp:TextBox ID="txtTabHidden" runat="server" style="display:none"></asp:TextBox>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Purchase"></asp:Label></h3>
        <div>
            Search: <asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
            Bill Date: <asp:TextBox ID="txtSearchDate" runat="server"></asp:TextBox>
            <ajaxToolkit:CalendarExtender ID="txtSearchDate_CalendarExtender" runat="server" TargetControlID="txtSearchDate" Format="dd/MM/yyyy" />
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" CausesValidation="false" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdPurchaseMain" runat="server" AutoGenerateColumns="false" OnRowCommand="grdPurchaseMain_RowCommand" OnRowDataBound="grdPurchaseMain_RowDataBound" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="BillNo" HeaderText="Bill No." />
                <asp:BoundField DataField="BillDate" HeaderText="Bill Date" />
                <asp:BoundField DataField="RecdDate" HeaderText="Received" />
                <asp:BoundField DataField="VendorName" HeaderText="Vendor" />
                <asp:BoundField DataField="PurchaseQty" HeaderText="Qty" />
                <asp:TemplateField HeaderText="Amount">
                    <ItemTemplate><asp:Label ID="lbltotalamount" runat="server" Text='<%# Eval("TotalAmount") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Paid">
                    <ItemTemplate><asp:Label ID="lblpaidamount" runat="server" Text='<%# Eval("paidAmount") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Balance" HeaderText="Balance" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this record?');">Delete</asp:LinkButton>
                        <asp:LinkButton ID="lnkPay" runat="server" CommandName="purcpay" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Pay</asp:LinkButton>
                        <asp:HyperLink ID="lnkPayments" runat="server" NavigateUrl='<%# "~/Inventory/PurchasePayment.aspx?Id=" + Eval("ID") %>' Target="_blank">Payments</asp:HyperLink>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            <asp:Label ID="lblRecTatal" runat="server" Text="Total:"></asp:Label>
            Amount <asp:Label ID="lbltotalpurchAmt" runat="server" Text="0"></asp:Label>
            Paid <asp:Label ID="lbltoalPaid" runat="server" Text="0"></asp:Label>
        </div>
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
        <h4>Purchase</h4>
        Purchase No.: <asp:Label ID="lblPurchaseID" runat="server"></asp:Label>
        <table>
            <tr>
                <td><asp:Label ID="lblReceiveDate" runat="server" Text="Receive Date"></asp:Label></td>
                <td><asp:TextBox ID="txtReceiveDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="txtReceiveDate_CalendarExtender" runat="server" TargetControlID="txtReceiveDate" Format="dd/MM/yyyy" /></td>
                <td><asp:Label ID="lblBillDate" runat="server" Text="Bill Date"></asp:Label></td>
                <td><asp:TextBox ID="txtBillDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="txtBillDate_CalendarExtender" runat="server" TargetControlID="txtBillDate" Format="dd/MM/yyyy" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblBillNo" runat="server" Text="Bill No."></asp:Label></td>
                <td><asp:TextBox ID="txtBillNo" runat="server"></asp:TextBox></td>
                <td><asp:Label ID="lblVendor" runat="server" Text="Vendor"></asp:Label></td>
                <td><asp:DropDownList ID="ddlVendor" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblRemarks" runat="server" Text="Remarks"></asp:Label></td>
                <td colspan="3"><asp:TextBox ID="txtRemarks" runat="server"></asp:TextBox></td>
            </tr>
        </table>
        <div>
            Item: <asp:DropDownList ID="ddlItemG" runat="server"></asp:DropDownList>
            Qty: <asp:TextBox ID="TxtQtyG" runat="server" Width="50px"></asp:TextBox>
            Rate: <asp:TextBox ID="txtRateG" runat="server" Width="60px"></asp:TextBox>
            <asp:Button ID="btnAdd" runat="server" Text="Add" OnClick="btnAdd_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdPurchaseDetails" runat="server" AutoGenerateColumns="false" DataKeyNames="ItemID" OnRowCommand="grdPurchaseDetails_RowCommand" OnRowDeleting="grdPurchaseDetails_RowDeleting" OnRowDataBound="grdPurchaseDetails_RowDataBound" EmptyDataText="No items">
            <Columns>
                <asp:BoundField DataField="ItemName" HeaderText="Item" />
                <asp:TemplateField HeaderText="Qty">
                    <ItemTemplate><asp:Label ID="lblQty" runat="server" Text='<%# Eval("PurchaseQty") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Rate">
                    <ItemTemplate><asp:Label ID="lblRate" runat="server" Text='<%# Eval("PurchaseRate") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Amount">
                    <ItemTemplate><asp:Label ID="lblAmount" runat="server" Text='<%# Eval("PurchaseAmount") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="">
                    <ItemTemplate><asp:ImageButton ID="ImgbtnDelete" runat="server" ImageUrl="~/images/close.svg" AlternateText="Remove" CommandName="DeleteRow" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <table>
            <tr>
                <td><asp:Label ID="lblPurchaseQty" runat="server" Text="Total Qty"></asp:Label></td>
                <td><asp:TextBox ID="txtPurchaseQty" runat="server"></asp:TextBox></td>
                <td><asp:Label ID="lblPurchaseAmount" runat="server" Text="Total Amount"></asp:Label></td>
                <td><asp:TextBox ID="txtPurchaseAmount" runat="server"></asp:TextBox></td>
                <td>Rates: <asp:Label ID="lblPurchaseRate" runat="server"></asp:Label></td>
            </tr>
        </table>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
            <asp:Button ID="btnPrint" runat="server" Text="Print" OnClick="btnPrint_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
    </div>

    <div id="fade2" runat="server" class="black_overlay"></div>
    <div id="div2" runat="server" class="white_content">
        <asp:ImageButton ID="ImgbtnClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="ImgbtnClose_Click" CausesValidation="false" />
        <h4><asp:Label ID="Label3" runat="server" Text="Payment"></asp:Label></h4>
        <asp:HiddenField ID="hddID" runat="server" />
        <table>
            <tr>
                <td><asp:Label ID="lblpaymentdate" runat="server" Text="Payment Date"></asp:Label></td>
                <td><asp:TextBox ID="txtpaymentdate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtpaymentdate" Format="dd/MM/yyyy" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lablAmount" runat="server" Text="Amount"></asp:Label></td>
                <td><asp:TextBox ID="textamount" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lablmode" runat="server" Text="Mode"></asp:Label></td>
                <td>
                    <asp:RadioButton ID="radiocash" runat="server" GroupName="PayMode" Text="Cash" AutoPostBack="true" OnCheckedChanged="radiocash_CheckedChanged" />
                    <asp:RadioButton ID="radioBank" runat="server" GroupName="PayMode" Text="Bank" AutoPostBack="true" OnCheckedChanged="radioBank_CheckedChanged" />
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lablbank" runat="server" Text="Bank"></asp:Label></td>
                <td><asp:DropDownList ID="ddlbankList" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="labldate" runat="server" Text="Cheque Date"></asp:Label></td>
                <td><asp:TextBox ID="textDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="textDate" Format="dd/MM/yyyy" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblinstNo" runat="server" Text="Instrument No."></asp:Label></td>
                <td><asp:TextBox ID="instNo" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lablRemark" runat="server" Text="Remarks"></asp:Label></td>
                <td><asp:TextBox ID="textRemark" runat="server"></asp:TextBox></td>
            </tr>
        </table>
        <div>
            <asp:Button ID="btnpayment" runat="server" Text="Pay" OnClick="btnpayment_Click" />
            <asp:Button ID="btnPrintPay" runat="server" Text="Print Payments" OnClientClick="return printPay();" CausesValidation="false" />
            <asp:Button ID="btncancel" runat="server" Text="Cancel" OnClick="btncancel_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblMsg1" runat="server"></asp:Label>
    </div>
</asp:Content>
