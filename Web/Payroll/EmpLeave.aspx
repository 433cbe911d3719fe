<%@ Page Language="C#" AutoEventWireup="true" Inherits="Payroll_EmpLeave" MasterPageFile="~/PayrollHome.master" Title="Leave" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; overflow: auto; max-height: 90%; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Leave</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlSerachBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSerachBranch_SelectedIndexChanged"></asp:DropDownList>
            Search: <asp:TextBox ID="TxtSearch" runat="server"></asp:TextBox>
            <asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImageButton1_Click" CausesValidation="false" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblErrormsg" runat="server"></asp:Label>
        <asp:GridView ID="grdshowEmpLeave" runat="server" AutoGenerateColumns="false" OnRowCommand="grdshowEmpLeave_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lnkCode" runat="server" OnClick="Code_Click" CausesValidation="false">Code</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("EmpCode") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lnkName" runat="server" OnClick="Name_Click" CausesValidation="false">Name</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("EmpFullName") %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="LeaveType" HeaderText="Leave" />
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lnkFrom" runat="server" OnClick="From_Click" CausesValidation="false">From</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("FromDate") %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="ToDate" HeaderText="To" />
                <asp:BoundField DataField="LeaveDays" HeaderText="Days" />
                <asp:BoundField DataField="HalfDay" HeaderText="Half day" />
                <asp:BoundField DataField="LeaveReason" HeaderText="Reason" />
                <asp:BoundField DataField="Status" HeaderText="Status" />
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
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Leave Request</h4>
        <table>
            <tr><td>Employee</td><td><asp:DropDownList ID="ddlEmpID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlEmpID_SelectedIndexChanged"></asp:DropDownList></td></tr>
            <tr><td>Leave</td><td><asp:DropDownList ID="ddlLeaveID" runat="server"></asp:DropDownList></td></tr>
            <tr><td>From date</td><td><asp:TextBox ID="txtFromDate" runat="server"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="txtFromDate_CalendarExtender" runat="server" TargetControlID="txtFromDate" Format="dd/MM/yyyy" /> (dd/MM/yyyy)</td></tr>
            <tr><td>To date</td><td><asp:TextBox ID="txtToDate" runat="server" AutoPostBack="true" OnTextChanged="txtToDate_TextChanged"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtToDate" Format="dd/MM/yyyy" /></td></tr>
            <tr><td></td><td>
                <asp:RadioButton ID="rbFull" runat="server" GroupName="LeaveDay" Text="Full day" AutoPostBack="true" OnCheckedChanged="rbFull_CheckedChanged" />
                <asp:RadioButton ID="rbfHalf" runat="server" GroupName="LeaveDay" Text="First half" AutoPostBack="true" OnCheckedChanged="rbfHalf_CheckedChanged" />
                <asp:RadioButton ID="rbHalf" runat="server" GroupName="LeaveDay" Text="Second half" AutoPostBack="true" OnCheckedChanged="rbHalf_CheckedChanged" />
            </td></tr>
            <tr><td>Days</td><td><asp:TextBox ID="txtLeaveDays" runat="server"></asp:TextBox></td></tr>
            <tr><td>Reason</td><td><asp:TextBox ID="txtLeaveReason" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblStatus" runat="server" Text="Response"></asp:Label></td>
                <td><asp:DropDownList ID="ddlStatus" runat="server">
                        <asp:ListItem Value="0">-Select-</asp:ListItem>
                        <asp:ListItem Value="Approved">Approved</asp:ListItem>
                        <asp:ListItem Value="Rejected">Rejected</asp:ListItem>
                    </asp:DropDownList></td></tr>
            <tr><td><asp:Label ID="lblResponseRemark" runat="server" Text="Remarks"></asp:Label></td>
                <td><asp:TextBox ID="txtResponseRemarks" runat="server"></asp:TextBox>
                    <asp:Button ID="btnStatus" runat="server" Text="Update Status" OnClick="btnStatus_Click" Visible="false" CausesValidation="false" /></td></tr>
        </table>
        <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
