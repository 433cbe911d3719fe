<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/InventoryHome.master" Title="Inventory Dashboard" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Inventory Dashboard</h3>
</asp:Content>
