<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_Payroll_EmployeeWizard" MasterPageFile="~/PayrollHome.master" Title="Employee Report Wizard" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
            <div id="AllContent" runat="server" visible="false">
                <h3><asp:Label ID="lblPageName" runat="server" Text="Employee Report Wizard"></asp:Label></h3>
                <div>
                    <asp:Label ID="Label4" runat="server" Text="Employee list"></asp:Label>
                    <asp:RadioButton ID="rbEmployeeList" runat="server" GroupName="Report" Checked="true" AutoPostBack="true" OnCheckedChanged="rbEmployeeList_CheckedChanged" />
                    <asp:Label ID="Label1" runat="server" Text="Punch details"></asp:Label>
                    <asp:RadioButton ID="rbAttendance" runat="server" GroupName="Report" AutoPostBack="true" OnCheckedChanged="rbAttendance_CheckedChanged" />
                    <asp:Label ID="Label3" runat="server" Text="Attendance summary"></asp:Label>
                    <asp:RadioButton ID="rbAttSummary" runat="server" GroupName="Report" AutoPostBack="true" OnCheckedChanged="rbAttSummary_CheckedChanged" />
                    <asp:Label ID="Label5" runat="server" Text="Attendance details"></asp:Label>
                    <asp:RadioButton ID="rbAttDetails" runat="server" GroupName="Report" AutoPostBack="true" OnCheckedChanged="rbAttDetails_CheckedChanged" />
                    <asp:Label ID="Label7" runat="server" Text="Attendance register"></asp:Label>
                    <asp:RadioButton ID="rbtattreport" runat="server" GroupName="Report" AutoPostBack="true" OnCheckedChanged="rbtattreport_CheckedChanged" />
                    <asp:Label ID="lblStaffGatePass" runat="server" Text="Staff gate passes"></asp:Label>
                    <asp:RadioButton ID="rbStaffGatePass" runat="server" GroupName="Report" />
                    <asp:Label ID="Label8" runat="server" Text="Class allocation"></asp:Label>
                    <asp:RadioButton ID="rbclassSec" runat="server" GroupName="Report" />
                </div>
                <table>
                    <tr>
                        <td><asp:Label ID="Label2" runat="server" Text="Branch"></asp:Label></td>
                        <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList></td>
                        <td><asp:Label ID="lblEmployee" runat="server" Text="Employee"></asp:Label></td>
                        <td><asp:DropDownList ID="ddlEmployee" runat="server"></asp:DropDownList></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblFromDate" runat="server" Text="From (dd/MM/yyyy)"></asp:Label></td>
                        <td><asp:TextBox ID="txtFromDate" runat="server"></asp:TextBox>
                            <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtFromDate" Format="dd/MM/yyyy" /></td>
                        <td><asp:Label ID="lblToDate" runat="server" Text="To (dd/MM/yyyy)"></asp:Label></td>
                        <td><asp:TextBox ID="txtToDate" runat="server"></asp:TextBox>
                            <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtToDate" Format="dd/MM/yyyy" /></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblCriteria" runat="server" Text="Criteria"></asp:Label></td>
                        <td><asp:DropDownList ID="ddlCriteria" runat="server"><asp:ListItem>All</asp:ListItem><asp:ListItem>Present</asp:ListItem><asp:ListItem>Absent</asp:ListItem></asp:DropDownList></td>
                        <td><asp:Label ID="lblMonth" runat="server" Text="Month"></asp:Label></td>
                        <td><asp:DropDownList ID="ddlMonth" runat="server"></asp:DropDownList></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblDepartment" runat="server" Text="Department"></asp:Label></td>
                        <td><asp:DropDownList ID="ddlDepartment" runat="server"></asp:DropDownList></td>
                        <td><asp:Label ID="lblServiceType" runat="server" Text="Service type"></asp:Label></td>
                        <td><asp:DropDownList ID="ddlServiceType" runat="server"></asp:DropDownList></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblDesignation" runat="server" Text="Designation"></asp:Label></td>
                        <td><asp:DropDownList ID="ddlDesignation" runat="server"></asp:DropDownList></td>
                        <td><asp:Label ID="Label9" runat="server" Text="Order by"></asp:Label></td>
                        <td><asp:DropDownList ID="ddlOrderby" runat="server"><asp:ListItem Value="EmpName">Name</asp:ListItem><asp:ListItem Value="EmpCode">Code</asp:ListItem></asp:DropDownList></td>
                    </tr>
                </table>
                <asp:Button ID="btnPreview" runat="server" Text="Preview" OnClick="btnPreview_Click" />
                <asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" />
                <asp:Label ID="Label6" runat="server"></asp:Label>
                <asp:Label ID="lblMsg" runat="server"></asp:Label>
            </div>
</asp:Content>
