<%@ Page Language="C#" AutoEventWireup="true" Inherits="Parent_StudentInfo" MasterPageFile="~/Parent/parent.master" Title="Student Info" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Student Info</h2>
    <h3><asp:Label ID="lblSchoolName" runat="server"></asp:Label></h3>
    <table>
        <tr><td>Date</td><td><asp:Label ID="lblDate" runat="server"></asp:Label></td></tr>
        <tr><td>Student</td><td><asp:Label ID="lblStudentName" runat="server"></asp:Label> (<asp:Label ID="lblSname" runat="server"></asp:Label>)</td></tr>
        <tr><td>Admission No.</td><td><asp:Label ID="lblAdmNo" runat="server"></asp:Label></td></tr>
        <tr><td>Class / Section</td><td><asp:Label ID="lblClass" runat="server"></asp:Label> / <asp:Label ID="lblsec" runat="server"></asp:Label>
            <asp:Label ID="lblclassid" runat="server" Style="display: none;"></asp:Label><asp:Label ID="lblsectionid" runat="server" Style="display: none;"></asp:Label></td></tr>
        <tr><td>Session</td><td><asp:Label ID="lblFY" runat="server"></asp:Label></td></tr>
        <tr><td>Date of birth</td><td><asp:Label ID="lblDOB" runat="server"></asp:Label></td></tr>
        <tr><td>Parents</td><td><asp:Label ID="lblParents" runat="server"></asp:Label></td></tr>
        <tr><td>Mobile</td><td><asp:Label ID="lblMobile" runat="server"></asp:Label></td></tr>
    </table>
    <p>
        <asp:LinkButton ID="lnkbtnPayFee" runat="server" OnClick="lnkbtnPayFee_Click">Pay Fee</asp:LinkButton> |
        <asp:LinkButton ID="lnkbtnPaidFees" runat="server" OnClick="lnkbtnPaidFees_Click">Paid Fees</asp:LinkButton> |
        <asp:LinkButton ID="lnkbtnReportCard" runat="server" OnClick="lnkbtnReportCard_Click">Report Card</asp:LinkButton> |
        <asp:LinkButton ID="lblChangePwd" runat="server" OnClick="lblChangePwd_Click">Change Password</asp:LinkButton>
    </p>
    <asp:GridView ID="grdShowLastFeeDetail" runat="server" AutoGenerateColumns="false" OnRowCommand="grdShowLastFeeDetail_RowCommand" EmptyDataText="No receipt found.">
        <Columns>
            <asp:BoundField DataField="ReceiptNo" HeaderText="Receipt No." />
            <asp:BoundField DataField="ReceiptDate" HeaderText="Date" />
            <asp:BoundField DataField="FeeType" HeaderText="Fee Type" />
            <asp:BoundField DataField="Months" HeaderText="Months" />
            <asp:BoundField DataField="PaidAmount" HeaderText="Amount" />
            <asp:BoundField DataField="PayMode" HeaderText="Mode" />
            <asp:TemplateField HeaderText="Receipt">
                <ItemTemplate>
                    <asp:LinkButton ID="lnkPrint" runat="server" CommandName="Print" CommandArgument='<%# Eval("ID") %>'>Print</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <div id="shortcutedit" runat="server" style="display: none; border: 1px solid #888; padding: 8px; margin-top: 8px;">
        <h3>Change Password</h3>
        <table>
            <tr><td>Old password</td><td><asp:TextBox ID="oldpswrd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
            <tr><td>New password</td><td><asp:TextBox ID="newpswrd" runat="server" TextMode="Password"></asp:TextBox></td></tr>
            <tr><td>Re-enter new password</td><td><asp:TextBox ID="newpswrd1" runat="server" TextMode="Password"></asp:TextBox></td></tr>
        </table>
        <asp:Button ID="btnpswrdsave" runat="server" Text="Save" OnClick="btnpswrdsave_Click" />
    </div>
    <asp:Label ID="Lblpswrd" runat="server" ForeColor="Red"></asp:Label>
</asp:Content>
