<%@ Page Language="C#" AutoEventWireup="true" Inherits="FeesDashboard" MasterPageFile="~/All.master" Title="Fees Dashboard" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Fees Dashboard</h3>
</asp:Content>
