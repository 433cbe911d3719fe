<%@ Page Language="C#" AutoEventWireup="true" Inherits="OnlineReports_PayrollWizard" MasterPageFile="~/All.master" Title="Feedback Reports" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblPageName" runat="server" Text="Feedback Reports"></asp:Label>
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <table>
            <tr><td><asp:Label ID="Label4" runat="server" Text="Report"></asp:Label></td>
                <td><asp:RadioButton ID="rbFeedBackSummary" runat="server" GroupName="Report" Text="Feedback Summary" AutoPostBack="true" OnCheckedChanged="rbFeedBackSummary_CheckedChanged" /></td></tr>
            <tr><td><asp:Label ID="Label1" runat="server" Text="Branch"></asp:Label></td>
                <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList></td></tr>
            <tr><td><asp:Label ID="lblFromDate" runat="server" Text="From"></asp:Label></td>
                <td><asp:TextBox ID="txtFromDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtFromDate" Format="dd/MM/yyyy" />
                    <asp:Label ID="lblToDate" runat="server" Text="To"></asp:Label>
                    <asp:TextBox ID="txtToDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtToDate" Format="dd/MM/yyyy" /></td></tr>
            <tr><td><asp:Label ID="lblClass" runat="server" Text="Class"></asp:Label></td>
                <td><asp:DropDownList ID="ddlClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass_SelectedIndexChanged"></asp:DropDownList></td></tr>
            <tr><td><asp:Label ID="lblSection" runat="server" Text="Section"></asp:Label></td>
                <td><asp:DropDownList ID="ddlSection" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSection_SelectedIndexChanged"></asp:DropDownList></td></tr>
            <tr><td><asp:Label ID="lblSubject" runat="server" Text="Subject"></asp:Label></td>
                <td><asp:DropDownList ID="ddlSubject" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubject_SelectedIndexChanged"></asp:DropDownList></td></tr>
            <tr><td><asp:Label ID="lblEmployee" runat="server" Text="Teacher"></asp:Label></td>
                <td><asp:DropDownList ID="ddlEmployee" runat="server"></asp:DropDownList></td></tr>
        </table>
        <asp:Label ID="Label2" runat="server" Text=""></asp:Label>
        <asp:Button ID="btnPreview" runat="server" Text="Preview" OnClick="btnPreview_Click" />
        <asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" />
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
    </div>
</asp:Content>
