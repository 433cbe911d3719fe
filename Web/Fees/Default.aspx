<%@ Page Language="C#" AutoEventWireup="true" Inherits="Fees_Default" MasterPageFile="~/All.master" Title="Fees" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Fees</h3>
</asp:Content>
