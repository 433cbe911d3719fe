<%@ Page Language="C#" AutoEventWireup="true" Inherits="MetronicDashboard" MasterPageFile="~/All.master" Title="Dashboard" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Dashboard</h3>
    <table>
        <tr>
            <td>Admissions:</td>
            <td><asp:Label ID="lblAdmissionCount" runat="server" Text="0"></asp:Label></td>
        </tr>
        <tr>
            <td>Current students:</td>
            <td><asp:Label ID="lblCStuCount" runat="server" Text="0"></asp:Label></td>
        </tr>
    </table>
    <h4>Class-wise strength</h4>
    <asp:GridView ID="grdShowclasscount" runat="server" AutoGenerateColumns="true" EmptyDataText="No records"></asp:GridView>
    <h4>Current count</h4>
    <asp:GridView ID="grdShowcurrentcount" runat="server" AutoGenerateColumns="true" EmptyDataText="No records"></asp:GridView>
    <div id="divAtt" runat="server">
        <h4>Today's attendance</h4>
        <asp:GridView ID="grdShowcurrentAtt" runat="server" AutoGenerateColumns="true" EmptyDataText="No records"></asp:GridView>
        <asp:LinkButton ID="linkAtt" runat="server" OnClick="linkAtt_Click" CausesValidation="false">Attendance summary report</asp:LinkButton>
    </div>
</asp:Content>
