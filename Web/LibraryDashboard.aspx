<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/LibraryHome.master" Title="Library Dashboard" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Library Dashboard</h3>
</asp:Content>
