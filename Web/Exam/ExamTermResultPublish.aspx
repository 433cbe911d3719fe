<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_ExamTermResultPublish" MasterPageFile="~/ResultHome.master" Title="Result Publish Date" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Term Result Publish Date</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlbranchid" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlbranchid_SelectedIndexChanged"></asp:DropDownList>
            Class: <asp:DropDownList ID="ddlclassid" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlclassid_SelectedIndexChanged"></asp:DropDownList>
            <asp:Button ID="btnADD" runat="server" Text="Add New" OnClick="btnADD_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="GridExamPublishDate" runat="server" AutoGenerateColumns="false" OnRowCommand="GridExamPublishDate_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="Branch" HeaderText="Branch" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="TermName" HeaderText="Term" />
                <asp:BoundField DataField="ResultPublishDate" HeaderText="Result publish date" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this record?');">Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="btnPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="btnPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="btnNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="btnNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGrdGO" runat="server" Text="Go" OnClick="btnGrdGO_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Result publish date</h4>
        <asp:Label ID="lblID" runat="server" style="display:none"></asp:Label>
        <table>
            <tr>
                <td>Branch</td>
                <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Class</td>
                <td><asp:DropDownList ID="ddlClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Term</td>
                <td><asp:DropDownList ID="ddlTermname" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddltermname_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Result publish date</td>
                <td>
                    <asp:TextBox ID="txtResultpubDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="txtResultpubDate_CalendarExtender" runat="server" TargetControlID="txtResultpubDate" Format="dd/MM/yyyy" />
                </td>
            </tr>
            <tr>
                <td></td>
                <td>
                    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                    <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
                </td>
            </tr>
        </table>
        <asp:Label ID="lblTermmsg" runat="server"></asp:Label>
    </div>
</asp:Content>
