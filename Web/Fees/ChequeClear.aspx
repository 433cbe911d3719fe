<%@ Page Language="C#" AutoEventWireup="true" Inherits="Fees_ChequeClear" MasterPageFile="~/All.master" Title="Cheque Clearing" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblErrormsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Cheque Clearing</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlSerachBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSerachBranch_SelectedIndexChanged"></asp:DropDownList>
            Name / Cheque No. / Admission No.: <asp:TextBox ID="txtSearchStudentName" runat="server"></asp:TextBox>
            <asp:ImageButton ID="imgbtnSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="imgbtnSearch_Click" CausesValidation="false" />
            <asp:RadioButton ID="rbPending" runat="server" GroupName="ChequeStatus" Text="Pending" Checked="true" AutoPostBack="true" OnCheckedChanged="rbPending_CheckedChanged" />
            <asp:RadioButton ID="rbClear" runat="server" GroupName="ChequeStatus" Text="Cleared" AutoPostBack="true" OnCheckedChanged="rbClear_CheckedChanged" />
        </div>
        <asp:GridView ID="grdShowChequeBounceDetail" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" EmptyDataText="No cheques">
            <Columns>
                <asp:TemplateField HeaderText="Clear">
                    <ItemTemplate><asp:CheckBox ID="chk" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="ReceiptNo" HeaderText="Receipt No." />
                <asp:BoundField DataField="ReceiptDate" HeaderText="Receipt Date" />
                <asp:BoundField DataField="AdmissionNo" HeaderText="Admission No." />
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="PaymentMode" HeaderText="Mode" />
                <asp:BoundField DataField="ChequeNo" HeaderText="Cheque No." />
                <asp:BoundField DataField="CheqDate" HeaderText="Cheque Date" />
                <asp:BoundField DataField="Bank" HeaderText="Bank" />
                <asp:TemplateField HeaderText="Amount">
                    <ItemTemplate><asp:Label ID="lblamount" runat="server" Text='<%# Eval("Amount") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Amount Cleared">
                    <ItemTemplate><asp:TextBox ID="TxtClearAmount" runat="server" Width="80px" Text='<%# Eval("ChequeClearAmount") %>'></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="ChequeClearDate" HeaderText="Cleared On" />
            </Columns>
        </asp:GridView>
        <div>
            Clearing date: <asp:TextBox ID="txtDate" runat="server" Width="90px"></asp:TextBox>
            <asp:Button ID="btnAddNew" runat="server" Text="Clear Selected" OnClick="btnAddNew_Click" CausesValidation="false" />
        </div>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
