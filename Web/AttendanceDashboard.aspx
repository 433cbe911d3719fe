<%@ Page Language="C#" AutoEventWireup="true" Inherits="AttendanceDashboard" MasterPageFile="~/AttendanceHome.master" Title="Attendance Dashboard" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Attendance Dashboard</h3>
</asp:Content>
