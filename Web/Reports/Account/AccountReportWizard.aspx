<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_Account_AccountReportWizard" MasterPageFile="~/All.master" Title="Account Reports" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Account Reports</h3>
        <div>
            <asp:RadioButton ID="rbPayment" runat="server" GroupName="Report" Text="Payment List" Checked="true" AutoPostBack="true" OnCheckedChanged="rbPayment_CheckedChanged" />
            <asp:RadioButton ID="rbReceipt" runat="server" GroupName="Report" Text="Receipt List" AutoPostBack="true" OnCheckedChanged="rbReceipt_CheckedChanged" />
        </div>
        <table>
            <tr>
                <td>From Date</td>
                <td>
                    <asp:TextBox ID="txtFromDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtFromDate" Format="dd/MM/yyyy" />
                </td>
                <td>To Date</td>
                <td>
                    <asp:TextBox ID="txtToDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtToDate" Format="dd/MM/yyyy" />
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblMode" runat="server" Text="Mode"></asp:Label></td>
                <td>
                    <asp:DropDownList ID="ddlMode" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlMode_Changed">
                        <asp:ListItem Value="All">All</asp:ListItem>
                        <asp:ListItem Value="Cash">Cash</asp:ListItem>
                        <asp:ListItem Value="Cheque">Cheque</asp:ListItem>
                    </asp:DropDownList>
                </td>
                <td><asp:Label ID="lblLedger" runat="server" Text="Ledger"></asp:Label></td>
                <td><asp:DropDownList ID="ddlLedger" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlLedger_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
        </table>
        <asp:Button ID="btnPreview" runat="server" Text="Preview" OnClick="btnPreview_Click" />
        <asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" />
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
    </div>
</asp:Content>
