<%@ Page Language="C#" AutoEventWireup="true" Inherits="Fees_CheqBounceDetail" MasterPageFile="~/All.master" Title="Cheque Bounce" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblErrormsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Cheque Bounce"></asp:Label></h3>
        <div>
            Name / Cheque No. / Admission No.: <asp:TextBox ID="txtSearchStudentName" runat="server"></asp:TextBox>
            <asp:ImageButton ID="imgbtnSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="imgbtnSearch_Click" CausesValidation="false" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdShowChequeBounceDetail" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" EmptyDataText="No bounced cheques" OnRowCommand="grdShowChequeBounceDetail_RowCommand">
            <Columns>
                <asp:BoundField DataField="ReceiptNo" HeaderText="Receipt No." />
                <asp:BoundField DataField="ReceiptDate" HeaderText="Receipt Date" />
                <asp:BoundField DataField="AdmissionNo" HeaderText="Admission No." />
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="ChequeNo" HeaderText="Cheque No." />
                <asp:BoundField DataField="BankName" HeaderText="Bank" />
                <asp:BoundField DataField="PaidAmount" HeaderText="Amount" />
                <asp:BoundField DataField="ChequeBounceDate" HeaderText="Bounced On" />
                <asp:BoundField DataField="Reason" HeaderText="Reason" />
                <asp:TemplateField HeaderText="Delete">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this cheque bounce?');">Delete</asp:LinkButton>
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
    <div id="light" runat="server" style="display: none; border: 1px solid #999; padding: 10px; background: #fff;">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <div>
            <asp:Label ID="lblBranch" runat="server" Text="Branch"></asp:Label>
            <asp:DropDownList ID="ddlBranch" runat="server"></asp:DropDownList>
        </div>
        <div>
            <asp:Label ID="lblBank" runat="server" Text="Bank"></asp:Label>
            <asp:DropDownList ID="ddlBank" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBank_SelectedIndexChanged"></asp:DropDownList>
            <asp:Label ID="lblChequeNo" runat="server" Text="Cheque No."></asp:Label>
            <asp:TextBox ID="txtChequeNo" runat="server" AutoPostBack="true" OnTextChanged="txtChequeNo_TextChanged"></asp:TextBox>
        </div>
        <asp:GridView ID="grdCheqGridBind" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" EmptyDataText="No receipt paid by this cheque">
            <Columns>
                <asp:TemplateField HeaderText="Bounce">
                    <ItemTemplate><asp:CheckBox ID="chk" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Receipt No.">
                    <ItemTemplate><asp:Label ID="lblRptNo" runat="server" Text='<%# Eval("ReceiptNo") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="ReceiptDate" HeaderText="Receipt Date" />
                <asp:BoundField DataField="AdmissionNo" HeaderText="Admission No." />
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:TemplateField HeaderText="Cheque No.">
                    <ItemTemplate><asp:Label ID="lblChkNo" runat="server" Text='<%# Eval("ChequeNo") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CheqDate" HeaderText="Cheque Date" />
                <asp:BoundField DataField="BankName" HeaderText="Bank" />
                <asp:BoundField DataField="PaidAmount" HeaderText="Amount" />
                <asp:BoundField DataField="FeeMonths" HeaderText="Months" />
            </Columns>
        </asp:GridView>
        <div>
            <asp:Label ID="lblChequeBounceDate" runat="server" Text="Bounce Date"></asp:Label>
            <asp:TextBox ID="txtChequeBounceDate" runat="server" Width="90px"></asp:TextBox>
            <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtChequeBounceDate" Format="dd/MM/yyyy" />
            <asp:RegularExpressionValidator ID="regChequeBounceDate" runat="server" ControlToValidate="txtChequeBounceDate" Display="Dynamic" ErrorMessage="Date as dd/MM/yyyy" ValidationExpression="^\d{2}/\d{2}/\d{4}$" EnableClientScript="false"></asp:RegularExpressionValidator>
            <ajaxToolkit:ValidatorCalloutExtender ID="vceChequeBounceDate" runat="server" TargetControlID="regChequeBounceDate" />
            <asp:Label ID="lblChequeBounceReasonID" runat="server" Text="Reason"></asp:Label>
            <asp:DropDownList ID="ddlChequeBounceReasonID" runat="server"></asp:DropDownList>
        </div>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
        <div style="display: none;">
            <asp:Label ID="lblsmsName" runat="server"></asp:Label>
            <asp:Label ID="lblsmsMobile" runat="server"></asp:Label>
            <asp:Label ID="lblSmsAdmissionID" runat="server"></asp:Label>
            <asp:Label ID="lblsmsTFEE" runat="server"></asp:Label>
            <asp:Label ID="lblsmsFmonth" runat="server"></asp:Label>
            <asp:Label ID="lblBaankName" runat="server"></asp:Label>
        </div>
    </div>
    <div id="fade" runat="server" style="display: none;"></div>
</asp:Content>
