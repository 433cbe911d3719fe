<%@ Page Language="C#" AutoEventWireup="true" Inherits="Fees_OnlineFees" MasterPageFile="~/All.master" Title="Online Fees" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Online Fees: import the transaction log</h3>
    <asp:FileUpload ID="FileUpload1" runat="server" />
    <asp:Button ID="Button1" runat="server" Text="Upload" OnClick="Button1_Click" />
</asp:Content>
