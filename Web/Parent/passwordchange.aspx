<%@ Page Language="C#" AutoEventWireup="true" Inherits="Parent_passwordchange" MasterPageFile="~/Parent/MasterPage.master" Title="Change Password" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div style="text-align: right;">
        <asp:ImageButton ID="btnLogOut" runat="server" ImageUrl="~/images/signout.svg" AlternateText="Sign out" ToolTip="Sign out" OnClick="btnLogOut_Click" CausesValidation="false" />
    </div>
    <h2>Set a new password</h2>
    <table>
        <tr><td>New password</td><td><asp:TextBox ID="txtnewpass" runat="server" TextMode="Password"></asp:TextBox></td></tr>
        <tr><td>Confirm new password</td><td><asp:TextBox ID="txtnewconfirmpass" runat="server" TextMode="Password"></asp:TextBox></td></tr>
    </table>
    <asp:Button ID="btnenter" runat="server" Text="Save" OnClick="btnenter_Click" />
    <asp:Label ID="Label1" runat="server" ForeColor="Red"></asp:Label>
</asp:Content>
