<%@ Page Language="C#" AutoEventWireup="true" Inherits="Control_BackUp" MasterPageFile="~/All.master" Title="Backup" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Database Backup</h3>
    <table>
        <tr>
            <td>Backup folder (on the database server)</td>
            <td><asp:TextBox ID="txtLocation" runat="server" Width="300px"></asp:TextBox></td>
        </tr>
        <tr>
            <td></td>
            <td><asp:Button ID="btnBackUp" runat="server" Text="Take Backup" OnClick="btnBackUp_Click" /></td>
        </tr>
    </table>
</asp:Content>
