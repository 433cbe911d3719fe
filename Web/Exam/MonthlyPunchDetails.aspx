<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_MonthlyPunchDetails" MasterPageFile="~/AttendanceHome.master" Title="Monthly Punch Details" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Monthly Punch Details</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList>
            Month: <asp:DropDownList ID="ddlMonth" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlMonth_SelectedIndexChanged"></asp:DropDownList>
            Working days: <asp:Label ID="lblWorkingDays" runat="server"></asp:Label>
            <asp:Button ID="btnGenerate" runat="server" Text="Generate" OnClick="btnGenerate_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
        <asp:GridView ID="grdShowPunchAttendance" runat="server" AutoGenerateColumns="true" DataKeyNames="EmpID" EmptyDataText="No records">
        </asp:GridView>
    </div>
</asp:Content>
