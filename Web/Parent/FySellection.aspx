<%@ Page Language="C#" AutoEventWireup="true" Inherits="Parent_FySellection" MasterPageFile="~/Parent/MasterPage.master" Title="Financial year" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Choose the financial year</h2>
    <p>Session <asp:DropDownList ID="ddlFY" runat="server"></asp:DropDownList>
        <asp:Button ID="btnGo" runat="server" Text="Open" OnClick="btnGo_Click" /></p>
</asp:Content>
