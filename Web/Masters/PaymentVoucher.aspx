<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_PaymentVoucher" MasterPageFile="~/All.master" Title="Payment Voucher" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 8%; left: 15%; width: 70%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
        .hidden { display: none; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblMsgSearch" runat="server"></asp:Label>
    <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Payment Voucher</h3>
        <div>
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
            Search: <asp:TextBox ID="txtSearchStuName" runat="server"></asp:TextBox>
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdshowAccount" runat="server" AutoGenerateColumns="false" OnRowCommand="grdshowAccount_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:TemplateField HeaderText="Voucher No.">
                    <ItemTemplate>
                        <asp:LinkButton ID="lblVoucherno" runat="server" Text='<%# Eval("VoucherNo") %>' OnClick="lblVoucherno_Click" CausesValidation="false"></asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Voucherdate" HeaderText="Date" />
                                <asp:BoundField DataField="Amountgivento" HeaderText="Paid To" />
                <asp:BoundField DataField="Ledger" HeaderText="Account" />
                <asp:BoundField DataField="Amount" HeaderText="Amount" />
                <asp:BoundField DataField="Paymentmode" HeaderText="Mode" />
                <asp:BoundField DataField="Bank" HeaderText="Bank" />
                <asp:BoundField DataField="Chequeno" HeaderText="Cheque No." />
                <asp:BoundField DataField="Description" HeaderText="Description" />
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
            | Total: <asp:Label ID="lbltotalgrdPiad" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Payment</h4>
        <asp:Label ID="lblShoMsg" runat="server"></asp:Label>
        <table>
            <tr>
                <td>Date</td>
                <td>
                    <asp:TextBox ID="txtFromDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="txtFromDate_CalendarExtender" runat="server" TargetControlID="txtFromDate" Format="dd/MM/yyyy" />
                </td>
                <td>Paid To</td>
                <td>
                    <asp:RadioButton ID="rbEmp" runat="server" GroupName="PaidTo" Text="Employee" Checked="true" AutoPostBack="true" OnCheckedChanged="rbEmp_CheckedChanged" />
                    <asp:RadioButton ID="rbother" runat="server" GroupName="PaidTo" Text="Other" AutoPostBack="true" OnCheckedChanged="rbother_CheckedChanged" />
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblEmp" runat="server" Text="Employee"></asp:Label><asp:Label ID="lblpersonname" runat="server" Text="Person Name" Visible="false"></asp:Label></td>
                <td>
                    <asp:DropDownList ID="ddlEmp" runat="server"></asp:DropDownList>
                    <asp:TextBox ID="txtpersname" runat="server" Visible="false"></asp:TextBox>
                </td>
                <td><asp:Label ID="lblddlaccount" runat="server" Text="Account"></asp:Label></td>
                <td><asp:DropDownList ID="DDLAccount" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlAccount_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Amount</td>
                <td><asp:TextBox ID="txtamount" runat="server"></asp:TextBox></td>
                <td>Payment Mode</td>
                <td>
                    <asp:RadioButton ID="RBcash" runat="server" GroupName="PayMode" Text="Cash" Checked="true" AutoPostBack="true" OnCheckedChanged="RBcash_CheckedChanged" />
                    <asp:RadioButton ID="RBcheque" runat="server" GroupName="PayMode" Text="Cheque" AutoPostBack="true" OnCheckedChanged="RBcheque_CheckedChanged" />
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="LBlBnk" runat="server" Text="Bank"></asp:Label></td>
                <td><asp:DropDownList ID="ddlBank" runat="server" Enabled="false"></asp:DropDownList></td>
                <td>Cheque No.</td>
                <td><asp:TextBox ID="txtchequeno" runat="server" Enabled="false"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Cheque Date</td>
                <td>
                    <asp:TextBox ID="txtChequeDate" runat="server" Enabled="false"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="txtChequeDate_CalendarExtender" runat="server" TargetControlID="txtChequeDate" Format="dd/MM/yyyy" />
                </td>
                <td>Description</td>
                <td><asp:TextBox ID="txtdesc" runat="server" TextMode="MultiLine"></asp:TextBox></td>
            </tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        <asp:Button ID="btnPrint" runat="server" Text="Print" OnClick="btnPrint_Click" CausesValidation="false" />
    </div>

    <div id="Div1" runat="server" class="white_content">
        <asp:ImageButton ID="ImgCloseDiv" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="ImgCloseDiv_Click" CausesValidation="false" />
    </div>

</asp:Content>
