<%@ Page Language="C#" AutoEventWireup="true" Inherits="TimeTable_Parameter" MasterPageFile="~/TimeTable.master" Title="Time Table Parameters" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Time Table Parameters</h3>
    <asp:Label ID="LblMessage" runat="server"></asp:Label>
    <table>
        <tr><td>Class group allocation</td><td><asp:CheckBox ID="ChKCGA" runat="server" /></td></tr>
        <tr><td>Same subject more than once a day</td><td><asp:CheckBox ID="ChkSameSubject" runat="server" /></td></tr>
        <tr><td>Teacher's periods a day (limit)</td><td><asp:TextBox ID="TxtPeriodLimit" runat="server" Width="60px"></asp:TextBox></td></tr>
        <tr><td>Class teacher in the first period</td><td><asp:CheckBox ID="ChkCT" runat="server" /></td></tr>
        <tr><td>Continuous periods</td><td><asp:TextBox ID="TxtContinuousPeriod" runat="server" Width="60px"></asp:TextBox></td></tr>
        <tr><td>Keep custom allocation</td><td><asp:CheckBox ID="ChkCustomAllocation" runat="server" /></td></tr>
        <tr><td></td><td><asp:Button ID="BtnSave" runat="server" Text="Save" OnClick="BtnSave_Click" /></td></tr>
    </table>
</asp:Content>
