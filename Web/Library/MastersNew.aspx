<%@ Page Language="C#" AutoEventWireup="true" Inherits="Library_MastersNew" MasterPageFile="~/LibraryHome.master" Title="Library Masters" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div>
        <a runat="server" href="~/Library/MastersNew.aspx?value=Title">Title</a> |
        <a runat="server" href="~/Library/MastersNew.aspx?value=Author">Author</a> |
        <a runat="server" href="~/Library/MastersNew.aspx?value=Publisher">Publisher</a> |
        <a runat="server" href="~/Library/MastersNew.aspx?value=Category">Category</a> |
        <a runat="server" href="~/Library/MastersNew.aspx?value=Language">Language</a> |
        <a runat="server" href="~/Library/MastersNew.aspx?value=Subject">Subject</a> |
        <a runat="server" href="~/Library/MastersNew.aspx?value=Edition">Edition</a> |
        <a runat="server" href="~/Library/MastersNew.aspx?value=Rack">Rack</a> |
        <a runat="server" href="~/Library/MastersNew.aspx?value=Type">Type</a> |
        <a runat="server" href="~/Library/MastersNew.aspx?value=Source">Source</a> |
        <a runat="server" href="~/Library/MastersNew.aspx?value=Volume">Volume</a>
    </div>
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server"></asp:Label></h3>
        <div>
            Name: <asp:TextBox ID="txtFullName" runat="server"></asp:TextBox>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
        <div>
            Search: <asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdMaster" runat="server" AutoGenerateColumns="false" EmptyDataText="No records" OnRowCommand="grdMaster_RowCommand">
            <Columns>
                <asp:BoundField DataField="FullName" HeaderText="Name" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edite" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this record?');">Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:Button ID="btnPrev" runat="server" Text="&lt;" OnClick="btnPrev_Click" CausesValidation="false" />
            <asp:Button ID="btnNext" runat="server" Text="&gt;" OnClick="btnNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
