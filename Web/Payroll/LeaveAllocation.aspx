<%@ Page Language="C#" AutoEventWireup="true" Inherits="Payroll_LeaveAllocation" MasterPageFile="~/PayrollHome.master" Title="Leave Allocation" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; overflow: auto; max-height: 90%; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Leave Allocation"></asp:Label></h3>
        <div>
            <asp:RadioButton ID="rbDeptss" runat="server" GroupName="ListBy" Checked="true" AutoPostBack="true" OnCheckedChanged="rbDeptss_CheckedChanged" />
            <asp:Label ID="lblFDepartment" runat="server" Text="Department"></asp:Label>
            <asp:DropDownList ID="ddlDepts" runat="server"></asp:DropDownList>
            <asp:RadioButton ID="rbFEmployee" runat="server" GroupName="ListBy" AutoPostBack="true" OnCheckedChanged="rbFEmployee_CheckedChanged" />
            <asp:Label ID="lblem" runat="server" Text="Employee"></asp:Label>
            <asp:DropDownList ID="ddlEmployee" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlEmployee_SelectedIndexChanged"></asp:DropDownList>
            <asp:Button ID="btnADD" runat="server" Text="Add New" OnClick="btnADD_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <asp:GridView ID="PayHeadSlabGrid" runat="server" AutoGenerateColumns="false" OnRowCommand="PayHeadSlabGrid_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="Department" HeaderText="Department" />
                <asp:BoundField DataField="LeaveType" HeaderText="Leave" />
                <asp:BoundField DataField="FromDate" HeaderText="From" />
                <asp:BoundField DataField="ToDate" HeaderText="To" />
                <asp:BoundField DataField="Days" HeaderText="Days" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this record?');">Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:GridView ID="GrdLeaveEmployee" runat="server" AutoGenerateColumns="false" OnRowCommand="GrdLeaveEmployee_RowCommand" EmptyDataText="No records" Visible="false">
            <Columns>
                <asp:BoundField DataField="EmpCode" HeaderText="Code" />
                <asp:BoundField DataField="EmpFullName" HeaderText="Employee" />
                <asp:BoundField DataField="LeaveType" HeaderText="Leave" />
                <asp:BoundField DataField="FromDate" HeaderText="From" />
                <asp:BoundField DataField="ToDate" HeaderText="To" />
                <asp:BoundField DataField="Days" HeaderText="Days" />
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
            <asp:ImageButton ID="btnPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="btnPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="btnNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="btnNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGrdGO" runat="server" Text="Go" OnClick="btnGrdGO_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Leave Allocation</h4>
        <asp:Label ID="lblId" runat="server" Style="display: none"></asp:Label>
        <table>
            <tr><td colspan="2">
                <asp:RadioButton ID="rbDept" runat="server" GroupName="AllocateTo" Checked="true" AutoPostBack="true" OnCheckedChanged="rbDept_CheckedChanged" />
                <asp:Label ID="lblSub" runat="server" Text="Department"></asp:Label>
                <asp:RadioButton ID="rbEmp" runat="server" GroupName="AllocateTo" AutoPostBack="true" OnCheckedChanged="rbEmp_CheckedChanged" />
                <asp:Label ID="lblInd" runat="server" Text="Employee"></asp:Label>
            </td></tr>
            <tr><td><asp:Label ID="lblEmp" runat="server" Text="Employee"></asp:Label></td><td><asp:DropDownList ID="ddlEmp" runat="server"></asp:DropDownList></td></tr>
            <tr><td><asp:Label ID="lblDepp" runat="server" Text="Department"></asp:Label></td><td><asp:DropDownList ID="ddlDept" runat="server"></asp:DropDownList></td></tr>
            <tr><td><asp:Label ID="lblPayHead" runat="server" Text="Leave"></asp:Label></td>
                <td><asp:DropDownList ID="ddlLeaveType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlLeaveType_SelectedIndexChanged"></asp:DropDownList></td></tr>
            <tr><td><asp:Label ID="Label2" runat="server" Text="From date"></asp:Label></td>
                <td><asp:TextBox ID="txtFromDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtFromDate" Format="dd/MM/yyyy" /> (dd/MM/yyyy)</td></tr>
            <tr><td><asp:Label ID="Label3" runat="server" Text="To date"></asp:Label></td>
                <td><asp:TextBox ID="txtToDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtToDate" Format="dd/MM/yyyy" /></td></tr>
            <tr><td><asp:Label ID="lblDate" runat="server" Text="Days"></asp:Label></td><td><asp:TextBox ID="txtDays" runat="server" Text="0"></asp:TextBox></td></tr>
        </table>
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnRest" runat="server" Text="Reset" OnClick="btnRest_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
