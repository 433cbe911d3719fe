<%@ Page Language="C#" AutoEventWireup="true" Inherits="ResultDashboard" MasterPageFile="~/ResultHome.master" Title="Result Dashboard" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Result Dashboard</h3>
</asp:Content>
