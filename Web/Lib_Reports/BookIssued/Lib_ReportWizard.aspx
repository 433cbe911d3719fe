<%@ Page Language="C#" AutoEventWireup="true" Inherits="Lib_Reports_BookIssued_Lib_ReportWizard" MasterPageFile="~/LibraryHome.master" Title="Library Reports" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Library Reports</h3>
        <div>
            <asp:RadioButton ID="RbBookIssuedStud" runat="server" GroupName="Report" Text="Books Issued (Students)" Checked="true" AutoPostBack="true" OnCheckedChanged="RbBookIssuedStud_CheckedChanged" />
            <asp:RadioButton ID="RbBookIssuedEmp" runat="server" GroupName="Report" Text="Books Issued (Staff)" AutoPostBack="true" OnCheckedChanged="RbBookIssuedEmp_CheckedChanged" />
            <asp:RadioButton ID="RbBookReturned" runat="server" GroupName="Report" Text="Books Returned (Students)" AutoPostBack="true" OnCheckedChanged="RbBookReturned_CheckedChanged" />
            <asp:RadioButton ID="RbEmpBookReturned" runat="server" GroupName="Report" Text="Books Returned (Staff)" AutoPostBack="true" OnCheckedChanged="RbEmpBookReturned_CheckedChanged" />
            <asp:RadioButton ID="RbItemList" runat="server" GroupName="Report" Text="Book List" AutoPostBack="true" OnCheckedChanged="RbItemList_CheckedChanged" />
            <asp:RadioButton ID="RbDueAdvance" runat="server" GroupName="Report" Text="Fine Due / Advance" AutoPostBack="true" OnCheckedChanged="RbDueAdvance_CheckedChanged" />
        </div>
        <table>
            <tr>
                <td>Branch</td>
                <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblFromDate" runat="server" Text="From Date (dd/MM/yyyy)"></asp:Label></td>
                <td><asp:TextBox ID="txtFromDate" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblToDate" runat="server" Text="To Date (dd/MM/yyyy)"></asp:Label></td>
                <td><asp:TextBox ID="txtToDate" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblType" runat="server" Text="Type" Visible="false"></asp:Label></td>
                <td><asp:DropDownList ID="ddlType" runat="server" Visible="false"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblSubject" runat="server" Text="Subject" Visible="false"></asp:Label></td>
                <td><asp:DropDownList ID="ddlSubject" runat="server" Visible="false"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblStatus" runat="server" Text="Status" Visible="false"></asp:Label></td>
                <td>
                    <asp:DropDownList ID="ddlStatus" runat="server" Visible="false">
                        <asp:ListItem Value="All">All</asp:ListItem>
                        <asp:ListItem Value="Available">Available</asp:ListItem>
                        <asp:ListItem Value="Issued">Issued</asp:ListItem>
                        <asp:ListItem Value="Lost">Lost</asp:ListItem>
                        <asp:ListItem Value="Scrap">Scrap</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
        </table>
        <table>
            <tr>
                <td style="vertical-align: top">
                    <asp:GridView ID="grdClass" runat="server" AutoGenerateColumns="false" DataKeyNames="ID">
                        <Columns>
                            <asp:TemplateField HeaderText="Select">
                                <ItemTemplate><asp:CheckBox ID="chkChild" runat="server" /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="Class" HeaderText="Class" />
                        </Columns>
                    </asp:GridView>
                </td>
                <td style="vertical-align: top">
                    <asp:GridView ID="grdSection" runat="server" AutoGenerateColumns="false" DataKeyNames="ID">
                        <Columns>
                            <asp:TemplateField HeaderText="Select">
                                <ItemTemplate><asp:CheckBox ID="chkSectionChild" runat="server" /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="Section" HeaderText="Section" />
                        </Columns>
                    </asp:GridView>
                </td>
            </tr>
        </table>
        <asp:Button ID="btnView" runat="server" Text="View" OnClick="btnView_Click" />
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
    </div>
</asp:Content>
