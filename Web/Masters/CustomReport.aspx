<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_CustomReport" MasterPageFile="~/All.master" Title="Custom Reports" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblSearchMeassage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Custom Reports</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlSerachBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSerachBranch_SelectedIndexChanged"></asp:DropDownList>
            Code / Name: <asp:TextBox ID="SerachtxtRcptChqNo" runat="server"></asp:TextBox>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" />
        </div>
        <asp:GridView ID="grdMain" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" EmptyDataText="No reports" OnRowCommand="grdMain_RowCommand">
            <Columns>
                <asp:BoundField DataField="Branch" HeaderText="Branch" />
                <asp:BoundField DataField="ShortName" HeaderText="Code" />
                <asp:BoundField DataField="ReportName" HeaderText="Report" />
                <asp:BoundField DataField="CRPName" HeaderText="Report File" />
                <asp:TemplateField HeaderText="Edit">
                    <ItemTemplate><asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>'>Edit</asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Delete">
                    <ItemTemplate><asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' OnClientClick="return confirm('Delete this report?');">Delete</asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" />
            <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" />
        </div>
    </div>
    <div id="light" runat="server" style="display: none; border: 1px solid #999; padding: 10px; background: #fff;">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" />
        <div>
            Branch: <asp:DropDownList ID="ddlBranch" runat="server"></asp:DropDownList>
            Code: <asp:TextBox ID="txtCode" runat="server" Width="60px"></asp:TextBox>
            Report: <asp:TextBox ID="txtName" runat="server"></asp:TextBox>
        </div>
        <div>
            Report File: <asp:TextBox ID="txtRptName" runat="server"></asp:TextBox>
            <asp:CheckBox ID="Format1" runat="server" Text="Single" Visible="false" AutoPostBack="true" OnCheckedChanged="Format1_CheckedChanged" />
            <asp:CheckBox ID="Format2" runat="server" Text="Double" Visible="false" AutoPostBack="true" OnCheckedChanged="Format2_CheckedChanged" />
            <asp:CheckBox ID="Format3" runat="server" Text="Double (2 lines)" Visible="false" AutoPostBack="true" OnCheckedChanged="Format3_CheckedChanged" />
        </div>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
        </div>
        <asp:Label ID="lblShowMessage" runat="server"></asp:Label>
    </div>
    <div id="fade" runat="server" style="display: none;"></div>
</asp:Content>
