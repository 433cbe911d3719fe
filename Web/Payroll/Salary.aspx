<%@ Page Language="C#" AutoEventWireup="true" Inherits="Payroll_Salary" MasterPageFile="~/PayrollHome.master" Title="Generate Salary" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Generate Salary</h3>
        <div>
            Month: <asp:TextBox ID="TxtCalendar" runat="server" AutoPostBack="true" OnTextChanged="TxtCalendar_TextChanged"></asp:TextBox> (e.g. November 2026)
            Branch: <asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList>
        </div>
        <div>
            <asp:Button ID="BtnGenerate" runat="server" Text="Generate" OnClick="BtnGenerate_Click" CausesValidation="false" />
            <asp:Button ID="BtnView" runat="server" Text="View" OnClick="BtnView_Click" CausesValidation="false" />
            <asp:Button ID="btnSalaryDetails" runat="server" Text="Salary Details" OnClick="btnSalaryDetails_Click" CausesValidation="false" />
            <asp:Button ID="Btnmarkattendance" runat="server" Text="Delete" OnClick="Btnmarkattendance_Click" CausesValidation="false" OnClientClick="return confirm('Delete the month\'s salaries?');" />
            <asp:Button ID="btnLock" runat="server" Text="Lock" OnClick="btnLock_Click" CausesValidation="false" OnClientClick="return confirm('Lock the month\'s salaries?');" />
        </div>
        <asp:Label ID="Lblmarkmessage" runat="server"></asp:Label>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" EmptyDataText="No records">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lnkCode" runat="server" OnClick="Code_Click" CausesValidation="false">Code</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("EmpCode") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lnkName" runat="server" OnClick="Name_Click" CausesValidation="false">Name</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("EmpFullName") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Days"><ItemTemplate><asp:Label ID="LblDays" runat="server" Text='<%# Eval("MonthDays") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Working days"><ItemTemplate><asp:Label ID="LblWD" runat="server" Text='<%# Eval("WorkingDays") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Absent"><ItemTemplate><asp:TextBox ID="Txtabsent" runat="server" Text='<%# Eval("Absent") %>' Width="50px" AutoPostBack="true" OnTextChanged="Txtabsent_TextChanged"></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Paid holidays"><ItemTemplate><asp:TextBox ID="TxtPaidHolidays" runat="server" Text='<%# Eval("PaidHoliday") %>' Width="50px" AutoPostBack="true" OnTextChanged="TxtPaidHolidays_TextChanged"></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Present"><ItemTemplate><asp:Label ID="LblPresent" runat="server" Text='<%# Eval("Present") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Paid days"><ItemTemplate><asp:Label ID="LblPaidDays" runat="server" Text='<%# Eval("PaidDays") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="Earnings" HeaderText="Earnings" />
                <asp:BoundField DataField="Deductions" HeaderText="Deductions" />
                <asp:BoundField DataField="NetPay" HeaderText="Net pay" />
            </Columns>
        </asp:GridView>
        <asp:GridView ID="GridSalaryDetails" runat="server" AutoGenerateColumns="true" EmptyDataText="No records"></asp:GridView>
        <div>Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label></div>
    </div>
</asp:Content>
