<%@ Page Language="C#" AutoEventWireup="true" Inherits="Payroll_MarkAttendance" MasterPageFile="~/AttendanceHome.master" Title="Generate Attendance" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Generate Attendance</h3>
        <div>
            Month: <asp:TextBox ID="TxtCalendar" runat="server" AutoPostBack="true" OnTextChanged="TxtCalendar_TextChanged"></asp:TextBox> (MM-yyyy)
            Branch: <asp:DropDownList ID="ddlBranch" runat="server"></asp:DropDownList>
        </div>
        <div>
            <asp:Button ID="BtnGenerate" runat="server" Text="Generate" OnClick="BtnGenerate_Click" CausesValidation="false" />
            <asp:Button ID="BtnView" runat="server" Text="View" OnClick="BtnView_Click" CausesValidation="false" />
            <asp:Button ID="BtnDelete" runat="server" Text="Delete" OnClick="BtnDelete_Click" CausesValidation="false" OnClientClick="return confirm('Delete the month\'s attendance?');" />
            <asp:Button ID="BtnReset" runat="server" Text="Reset" OnClick="BtnReset_Click" CausesValidation="false" />
            <asp:Button ID="btnLock" runat="server" Text="Lock" OnClick="btnLock_Click" CausesValidation="false" OnClientClick="return confirm('Lock the month\'s attendance?');" />
        </div>
        <asp:Label ID="Lblmarkmessage" runat="server"></asp:Label>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound" EmptyDataText="No records">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lnkCode" runat="server" OnClick="Code_Click" CausesValidation="false">Code</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate>
                        <asp:Label ID="LblID" runat="server" Text='<%# Eval("ID") %>' Visible="false"></asp:Label>
                        <asp:Label ID="LblEmpID" runat="server" Text='<%# Eval("EmpID") %>' Visible="false"></asp:Label>
                        <asp:Label ID="LblEmpCode" runat="server" Text='<%# Eval("EmpCode") %>'></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lnkName" runat="server" OnClick="Name_Click" CausesValidation="false">Name</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><asp:Label ID="LblName" runat="server" Text='<%# Eval("EmpFullName") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Days"><ItemTemplate><asp:Label ID="LblDays" runat="server" Text='<%# Eval("MonthDays") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Sundays"><ItemTemplate><asp:Label ID="LblSunday" runat="server" Text='<%# Eval("Sunday") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Week off"><ItemTemplate><asp:Label ID="LblWeekOff" runat="server" Text='<%# Eval("WeekOff") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Holidays"><ItemTemplate><asp:Label ID="LblHoliDay" runat="server" Text='<%# Eval("HoliDay") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Working days"><ItemTemplate><asp:Label ID="LblWD" runat="server" Text='<%# Eval("WorkingDays") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Late"><ItemTemplate><asp:Label ID="lblLateCount" runat="server" Text='<%# Eval("LateCount") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Late cut"><ItemTemplate><asp:Label ID="lblLateAb" runat="server" Text='<%# Eval("LateAb") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Absent w/o leave"><ItemTemplate><asp:Label ID="lblAbsentAL" runat="server" Text='<%# Eval("AbsentAL") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Leaves"><ItemTemplate><asp:Label ID="LblLeaves" runat="server" Text='<%# Eval("Leaves") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Half days"><ItemTemplate><asp:Label ID="lblHalfDay" runat="server" Text='<%# Eval("HalfDay") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Came on week off"><ItemTemplate><asp:Label ID="txtWeekOffCome" runat="server" Text='<%# Eval("WeekOffCome") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Absent"><ItemTemplate><asp:TextBox ID="Txtabsent" runat="server" Text='<%# Eval("Absent") %>' Width="50px" AutoPostBack="true" OnTextChanged="Txtabsent_TextChanged"></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Paid holidays"><ItemTemplate><asp:TextBox ID="TxtPaidHolidays" runat="server" Text='<%# Eval("PaidHoliday") %>' Width="50px" AutoPostBack="true" OnTextChanged="TxtPaidHolidays_TextChanged"></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Present"><ItemTemplate><asp:Label ID="LblPresent" runat="server" Text='<%# Eval("Present") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Paid days"><ItemTemplate><asp:Label ID="LblPaidDays" runat="server" Text='<%# Eval("PaidDays") %>'></asp:Label></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label></div>
        <asp:Button ID="Btnmarkattendance" runat="server" Text="Save" OnClick="Btnmarkattendance_Click" CausesValidation="false" />
    </div>
</asp:Content>
