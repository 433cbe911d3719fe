<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_Employee_EmployeeReports" MasterPageFile="~/All.master" Title="Employee Reports" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Employee Reports</h3>
    <asp:RadioButton ID="RadioButton1" runat="server" GroupName="Report" Checked="true" /><asp:Label ID="Label1" runat="server" Text="Employee List"></asp:Label>
    <asp:Panel ID="Panel1" runat="server">
        <table>
            <tr>
                <td><asp:Label ID="lblBranch" runat="server" Text="Branch"></asp:Label></td>
                <td>
                    <asp:DropDownList ID="ddlBranch" runat="server">
                        <asp:ListItem Value="0">All</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblServiceCategory" runat="server" Text="Service Category"></asp:Label></td>
                <td>
                    <asp:DropDownList ID="ddlServiceCategory" runat="server">
                        <asp:ListItem Value="All">All</asp:ListItem>
                        <asp:ListItem Value="Teaching">Teaching</asp:ListItem>
                        <asp:ListItem Value="Non Teaching">Non Teaching</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
        </table>
    </asp:Panel>
    <asp:Button ID="btnPreview" runat="server" Text="Preview" />
    <asp:Button ID="btnClose" runat="server" Text="Close" PostBackUrl="~/Dashboard.aspx" />
</asp:Content>
