<%@ Page Language="C#" AutoEventWireup="true" Inherits="TimeTableDashboard" MasterPageFile="~/TimeTable.master" Title="Time Table Dashboard" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Time Table Dashboard</h3>
</asp:Content>
