<%@ Page Language="C#" AutoEventWireup="true" Inherits="TimeTable_Vacate" MasterPageFile="~/TimeTable.master" Title="Vacate Time Table" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Vacate Time Table</h3>
    <asp:Label ID="lbmsg" runat="server"></asp:Label>
    <table>
        <tr><td colspan="2"><asp:RadioButton ID="RbtnDistribution" runat="server" GroupName="Vacate" Text="Distribution, teacher and class time table" /></td></tr>
        <tr><td colspan="2"><asp:RadioButton ID="RbtnTimeTable" runat="server" GroupName="Vacate" Text="Teacher and class time table" /></td></tr>
        <tr>
            <td><asp:RadioButton ID="RbtnTeacherTimeTable" runat="server" GroupName="Vacate" Text="Teacher's time table" Checked="true" /></td>
            <td>Teacher <asp:DropDownList ID="DwnTeacher" runat="server"></asp:DropDownList></td>
        </tr>
        <tr>
            <td><asp:RadioButton ID="RbtnClassTimeTable" runat="server" GroupName="Vacate" Text="Class time table" /></td>
            <td>Class <asp:DropDownList ID="DwnClass" runat="server"></asp:DropDownList>
                Section <asp:DropDownList ID="DwnSection" runat="server"></asp:DropDownList></td>
        </tr>
        <tr><td></td><td><asp:Button ID="BtnDelete" runat="server" Text="Delete" OnClick="BtnDelete_Click" OnClientClick="return confirm('Delete this time table?');" /></td></tr>
    </table>
</asp:Content>
