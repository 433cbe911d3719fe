<%@ Page Language="C#" AutoEventWireup="true" Inherits="TimeTable_ClassDistribution" MasterPageFile="~/TimeTable.master" Title="Class Wise Distribution" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Class Wise Distribution</h3>
    <asp:GridView ID="grdClassDist" runat="server" AutoGenerateColumns="true" OnRowDataBound="grdClassDist_RowDataBound" EmptyDataText="No distributions"></asp:GridView>
</asp:Content>
