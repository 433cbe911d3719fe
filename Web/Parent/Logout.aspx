<%@ Page Language="C#" AutoEventWireup="true" Inherits="Parent_Logout" MasterPageFile="~/Parent/MasterPage.master" Title="Sign out" %>
<%-- The parent portal's sign-out (Parent_Logout): clears the parent's session and goes back to the parent sign-in. --%>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Button ID="btnLogin" runat="server" Text="Sign in again" OnClick="btnLogin_Click" />
</asp:Content>
