<%@ Page Language="C#" AutoEventWireup="true" Inherits="Fees_OnlineFExcelExport" MasterPageFile="~/All.master" Title="Online Fee Excel Import" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Online Fee Transaction Log (Excel)</h3>
    <div>
        <asp:FileUpload ID="FileUpload1" runat="server" />
        <asp:Button ID="btnUpload" runat="server" Text="Upload" OnClick="btnUpload_Click" />
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
    </div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="true" EmptyDataText="No records">
    </asp:GridView>
</asp:Content>
