<%@ Page Language="C#" AutoEventWireup="true" Inherits="PayrollDashboard" MasterPageFile="~/PayrollHome.master" Title="Payroll Dashboard" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Payroll Dashboard</h3>
</asp:Content>
