<%@ Page Language="C#" AutoEventWireup="true" Inherits="GetApiData" MasterPageFile="~/All.master" Title="Online Payment Status" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Online Payment Status</h3>
    <table>
        <tr><td>Merchant ID</td><td><asp:TextBox ID="mercid" runat="server"></asp:TextBox></td></tr>
        <tr><td>Merchant Transaction ID</td><td><asp:TextBox ID="merchant_txnId" runat="server"></asp:TextBox></td></tr>
        <tr><td>Private Key</td><td><asp:TextBox ID="privatekey" runat="server"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="btnsubmit" runat="server" Text="Submit" OnClick="btnsubmit_Click" /></td></tr>
    </table>
    <table>
        <tr><td>Transaction Status</td><td><asp:Label ID="TRANSACTIONSTATUS1" runat="server"></asp:Label></td></tr>
        <tr><td>Transaction ID</td><td><asp:Label ID="TRANSACTIONID2" runat="server"></asp:Label></td></tr>
        <tr><td>Custom Var</td><td><asp:Label ID="CUSTOMVAR2" runat="server"></asp:Label></td></tr>
        <tr><td>Bank Name</td><td><asp:Label ID="BANKNAME2" runat="server"></asp:Label></td></tr>
        <tr><td>Card Type</td><td><asp:Label ID="CARDTYPE2" runat="server"></asp:Label></td></tr>
        <tr><td>Transaction Time</td><td><asp:Label ID="TRANSACTIONTIME2" runat="server"></asp:Label></td></tr>
        <tr><td>Payment Status</td><td><asp:Label ID="TRANSACTIONPAYMENTSTATUS2" runat="server"></asp:Label></td></tr>
        <tr><td>Billed Amount</td><td><asp:Label ID="BILLEDAMOUNT2" runat="server"></asp:Label></td></tr>
    </table>
</asp:Content>
