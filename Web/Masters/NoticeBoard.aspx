<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_NoticeBoard" MasterPageFile="~/All.master" Title="Notice Board" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblErrormsg" runat="server"></asp:Label>
    <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Notice Board"></asp:Label></h3>
        <div>
            <asp:Button ID="btnAddnew" runat="server" Text="Add New" OnClick="btnAddnew_Click" CausesValidation="false" />
            Search: <asp:TextBox ID="txtSearchDate" runat="server"></asp:TextBox>
            <asp:ImageButton ID="imgbtnSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="imgbtnSearch_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdShowNotice" runat="server" AutoGenerateColumns="false" OnRowCommand="grdShowAllGatePassStudent_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="NoticeDate" HeaderText="Date" />
                <asp:BoundField DataField="Subject" HeaderText="Subject" />
                <asp:BoundField DataField="Description" HeaderText="Description" />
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
            <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4><asp:Label ID="lblShowPageName" runat="server" Text="Notice"></asp:Label></h4>
        <asp:HiddenField ID="HiddenID" runat="server" />
        <table>
            <tr>
                <td>Date</td>
                <td><asp:TextBox ID="txtDate" runat="server"></asp:TextBox> (dd/MM/yyyy)</td>
            </tr>
            <tr>
                <td>Subject</td>
                <td><asp:TextBox ID="txtSubject" runat="server" Width="300px"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Description</td>
                <td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="5" Width="300px"></asp:TextBox></td>
            </tr>
            <tr>
                <td></td>
                <td>
                    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                    <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
                    <asp:Button ID="btnPrint" runat="server" Text="Print" Visible="false" OnClientClick="window.print(); return false;" />
                    <asp:Button ID="btnSearch" runat="server" Text="Search Student" OnClick="btnSearch_Click" CausesValidation="false" />
                </td>
            </tr>
        </table>
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
    </div>

    <div id="Div1" runat="server" class="white_content">
        <asp:ImageButton ID="ImgCloseDiv" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="ImgCloseDiv_Click" CausesValidation="false" />
        <h4>Search student</h4>
        Mobile / father's name: <asp:TextBox ID="txtSarchFatherName" runat="server"></asp:TextBox>
        <asp:ImageButton ID="imgbtnSearchAdmnoNo" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="imgbtnSearchAdmnoNo_Click" CausesValidation="false" />
        <asp:GridView ID="grdShowAllStudent" runat="server" AutoGenerateColumns="true"></asp:GridView>
    </div>
</asp:Content>
