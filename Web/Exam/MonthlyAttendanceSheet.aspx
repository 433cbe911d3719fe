<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_MonthlyAttendanceSheet" MasterPageFile="~/AttendanceHome.master" Title="Monthly Attendance Sheet" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Monthly Attendance Sheet</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList>
            Month: <asp:DropDownList ID="ddlMonth" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlMonth_SelectedIndexChanged"></asp:DropDownList>
            Working days: <asp:Label ID="lblWorkingDays" runat="server"></asp:Label>
        </div>
        <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
        <asp:GridView ID="grdShowAttendance" runat="server" AutoGenerateColumns="true" EmptyDataText="No records">
        </asp:GridView>
    </div>
</asp:Content>
