<%@ Page Language="C#" AutoEventWireup="true" Inherits="Fees_OnlineFeeLog" MasterPageFile="~/All.master" Title="Online Fee Log" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 10%; width: 80%; max-height: 85%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblErrormsg" runat="server"></asp:Label>
    <asp:Label ID="lblMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Online Fee Log</h3>
        <div>
            Admission No. / Name / Txn ID: <asp:TextBox ID="txtSearchStudentName" runat="server"></asp:TextBox>
            Date: <asp:TextBox ID="txtSerachDate" runat="server" Width="90px"></asp:TextBox>
            Month: <asp:DropDownList ID="ddlMonthSearch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlMonthSearch_SelectedIndexChanged"></asp:DropDownList>
            <asp:ImageButton ID="imgbtnSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="imgbtnSearch_Click" CausesValidation="false" />
            <asp:RadioButton ID="rbPending" runat="server" GroupName="LogStatus" Text="Pending" AutoPostBack="true" OnCheckedChanged="rbPending_CheckedChanged" />
            <asp:RadioButton ID="rbsuccess" runat="server" GroupName="LogStatus" Text="Success" AutoPostBack="true" OnCheckedChanged="rbsuccess_CheckedChanged" />
            <asp:Button ID="btnStatus" runat="server" Text="Update Status" OnClick="btnStatus_Click" CausesValidation="false" />
            <asp:Button ID="btnAllImport" runat="server" Text="Import All" OnClick="btnAllImport_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdShowChequeBounceDetail" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" OnRowCommand="grdShowChequeBounceDetail_RowCommand" OnRowDataBound="grdShowChequeBounceDetail_RowDataBound" EmptyDataText="No online payments">
            <Columns>
                <asp:BoundField DataField="AdmissionNo" HeaderText="Admission No." />
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="ReceiptDate" HeaderText="Date" />
                <asp:BoundField DataField="Months" HeaderText="Months" />
                <asp:BoundField DataField="Amount" HeaderText="Amount" />
                <asp:BoundField DataField="txnid" HeaderText="Txn ID" />
                <asp:BoundField DataField="mihpayid" HeaderText="Merchant Txn" />
                <asp:BoundField DataField="status" HeaderText="Status" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edites" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkImport" runat="server" CommandName="Import" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Post this payment as a fee receipt?');">Import</asp:LinkButton>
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
        <h4>Gateway Answer</h4>
        <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
        <table>
            <tr><td>Status</td><td><asp:Label ID="TRANSACTIONSTATUS" runat="server"></asp:Label></td></tr>
            <tr><td>Payment status</td><td><asp:Label ID="TRANSACTIONPAYMENTSTATUS" runat="server"></asp:Label></td></tr>
            <tr><td>Gateway txn</td><td><asp:Label ID="ApTxtid" runat="server"></asp:Label></td></tr>
            <tr><td>Bank</td><td><asp:Label ID="Bankname" runat="server"></asp:Label></td></tr>
            <tr><td>Card</td><td><asp:Label ID="CARDTYPE" runat="server"></asp:Label></td></tr>
            <tr><td>Time</td><td><asp:Label ID="TRANSACTIONTIME" runat="server"></asp:Label></td></tr>
            <tr><td>Amount</td><td><asp:Label ID="BILLEDAMOUNT" runat="server"></asp:Label></td></tr>
            <tr><td>Custom</td><td><asp:Label ID="CUSTOMVAR" runat="server"></asp:Label></td></tr>
        </table>
    </div>
    <div id="Div1" runat="server" class="white_content">
        <asp:Button ID="btnReset" runat="server" Text="Close" OnClick="btnReset_Click" CausesValidation="false" />
        <h4>Online Payment</h4>
        <table>
            <tr><td>Txn ID</td><td><asp:Label ID="lbltxnid" runat="server"></asp:Label></td></tr>
            <tr><td>Merchant</td><td><asp:Label ID="lblmercid" runat="server"></asp:Label></td></tr>
            <tr><td>Merchant txn</td><td><asp:Label ID="lblmerchant_txnId" runat="server"></asp:Label></td></tr>
            <tr><td>Key</td><td><asp:Label ID="privatekey" runat="server"></asp:Label></td></tr>
            <tr><td>Months</td><td><asp:TextBox ID="txtmnth" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
            <tr><td>Amount</td><td><asp:TextBox ID="txtamount" runat="server" ReadOnly="true"></asp:TextBox></td></tr>
            <tr><td>Months left</td><td><asp:DropDownList ID="ddlSelMonth" runat="server"></asp:DropDownList></td></tr>
        </table>
        <asp:GridView ID="Gridviewmonth" runat="server" AutoGenerateColumns="false" DataKeyNames="MonthID" OnRowCommand="Gridviewmonth_RowCommand1">
            <Columns>
                <asp:TemplateField HeaderText="Pay for">
                    <ItemTemplate><asp:CheckBox ID="ChkMonthName" runat="server" Checked='<%# Convert.ToBoolean(Eval("IsChecked")) %>' Text='<%# Eval("MonthName") %>' /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnSave" runat="server" Text="Update Months" OnClick="btnSave_Click" CausesValidation="false" />
        <asp:Button ID="btnImport" runat="server" Text="Import" OnClick="btnImport_Click" CausesValidation="false" />
    </div>
</asp:Content>
