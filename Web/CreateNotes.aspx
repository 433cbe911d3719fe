<%@ Page Language="C#" AutoEventWireup="true" Inherits="CreateNotes" MasterPageFile="~/All.master" Title="Create Notes" %>
<%@ Register TagPrefix="sms" Namespace="WebFormsStandIn" Assembly="SchoolManagement" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 15%; width: 70%; max-height: 85%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblErrorMsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Notes</h3>
        <asp:Button ID="btnSearch" runat="server" Text="Refresh" OnClick="btnSearch_Click" />
        <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" />
        <asp:GridView ID="grdEventShow" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" OnRowCommand="grdEventShow_RowCommand" EmptyDataText="No notes">
            <Columns>
                <asp:BoundField DataField="EntryDate" HeaderText="Date" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
                <asp:BoundField DataField="SubjectName" HeaderText="Subject" />
                <asp:BoundField DataField="Title" HeaderText="Title" />
                <asp:BoundField DataField="FileUrl" HeaderText="Link" />
                <asp:BoundField DataField="Files" HeaderText="Files" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edites" CommandArgument='<%# Eval("ID") %>'>View</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' OnClientClick="return confirm('Delete these notes?');">Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        Records: <asp:Label ID="lblRecordCount" runat="server"></asp:Label>
        <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" />
        <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" />
        Page <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
        <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" />
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" />
        <h4>Notes</h4>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <table>
            <tr><td>Branch</td><td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList></td></tr>
            <tr><td>Class</td><td><asp:DropDownList ID="ddlClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass_SelectedIndexChanged"></asp:DropDownList></td></tr>
            <tr><td>Section</td><td><asp:DropDownList ID="ddlSection" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSection_SelectedIndexChanged"></asp:DropDownList></td></tr>
            <tr><td>Subject</td><td><asp:DropDownList ID="ddlSubject" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubject_SelectedIndexChanged"></asp:DropDownList></td></tr>
            <tr><td>Title</td><td><asp:TextBox ID="txtTitle" runat="server" Width="300px"></asp:TextBox></td></tr>
            <tr><td>Link</td><td><asp:TextBox ID="txtUrl" runat="server" Width="300px"></asp:TextBox></td></tr>
            <tr><td>Files</td><td><sms:FileUpload ID="FileUpload5" runat="server" AllowMultiple="true" /></td></tr>
        </table>
        <asp:GridView ID="GridViewFiles" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridViewFiles_RowDataBound" EmptyDataText="">
            <Columns>
                <asp:BoundField DataField="FileName" HeaderText="File" />
                <asp:TemplateField HeaderText="">
                    <ItemTemplate><asp:Button ID="btnOpen" runat="server" Text="Open" OnClick="btnOpen_Click" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnUploadDocuments" runat="server" Text="Save" OnClick="btnUploadDocuments_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
    </div>
</asp:Content>
