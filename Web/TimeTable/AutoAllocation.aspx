<%@ Page Language="C#" AutoEventWireup="true" Inherits="TimeTable_AutoAllocation" MasterPageFile="~/TimeTable.master" Title="Auto Allocation" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Auto Allocation</h3>
    <asp:Label ID="lblMatch" runat="server"></asp:Label>
    <div>
        <asp:Label ID="lblDist" runat="server"></asp:Label><br />
        <asp:Label ID="lblTotalWM" runat="server"></asp:Label><br />
        <asp:Label ID="lblTotalCS" runat="server"></asp:Label><br />
        <asp:Label ID="lblTotalW" runat="server"></asp:Label><br />
        <asp:Label ID="lblTotalAllocated" runat="server"></asp:Label><br />
        <asp:Label ID="lblRemaining" runat="server"></asp:Label>
    </div>
    <div>
        <asp:Button ID="ButtonClassTeacherAs1stPeriod" runat="server" Text="Class Teacher as 1st Period" OnClick="ButtonClassTeacherAs1stPeriod_Click" />
        <asp:Button ID="BtnAutoGenerate" runat="server" Text="Auto Generate" OnClick="BtnAutoGenerate_Click" OnClientClick="return confirm('Generate the time table again?');" />
    </div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="true" OnSorting="GridView1_Sorting" EmptyDataText="No distributions"></asp:GridView>
</asp:Content>
