<%@ Page Language="C#" AutoEventWireup="true" Inherits="Control_bbc" MasterPageFile="~/All.master" Title="bbc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
</asp:Content>
