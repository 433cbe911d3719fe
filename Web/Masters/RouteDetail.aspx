<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_RouteDetail" MasterPageFile="~/All.master" Title="Route Details" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 15%; width: 70%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Route Details</h3>
        <div>
            Route: <asp:DropDownList ID="ddlSearchRoute" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSearchRoute_SelectedIndexChanged"></asp:DropDownList>
            Search: <asp:TextBox ID="txtSearchRouteName" runat="server"></asp:TextBox>
            <asp:ImageButton ID="btnSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="btnSearch_Click" CausesValidation="false" />
            <asp:LinkButton ID="hlinkbtnAddnew" runat="server" OnClick="hlinkbtnAddnew_Click" CausesValidation="false">Add New</asp:LinkButton>
        </div>
        <asp:Label ID="lblMsgSearch" runat="server"></asp:Label>
        <asp:GridView ID="grdShowRouteDetail" runat="server" AutoGenerateColumns="false" OnRowCommand="grdShowRouteDetail_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="Route" HeaderText="Route" />
                <asp:BoundField DataField="Stop" HeaderText="Stop" />
                <asp:BoundField DataField="ArrivalTime" HeaderText="Arrival time" />
                <asp:BoundField DataField="Stoppage" HeaderText="Stoppage" />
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
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <table>
            <tr>
                <td>Route</td>
                <td><asp:DropDownList ID="ddlRoute" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblStop" runat="server" Text="Stop"></asp:Label></td>
                <td><asp:DropDownList ID="ddlStop" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblArivalTime" runat="server" Text="Arrival time"></asp:Label></td>
                <td><asp:TextBox ID="txtArivalTime" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblStoppage" runat="server" Text="Stoppage"></asp:Label></td>
                <td><asp:TextBox ID="txtStoppage" runat="server"></asp:TextBox></td>
            </tr>
        </table>
        <asp:GridView ID="grdBulkstop" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:TemplateField HeaderText="Stop">
                    <ItemTemplate>
                        <asp:Label ID="LblID" runat="server" Text='<%# Eval("ID") %>' Visible="false"></asp:Label>
                        <asp:Label ID="lblStopName" runat="server" Text='<%# Eval("Stop") %>'></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Arrival time">
                    <ItemTemplate>
                        <asp:TextBox ID="txtArivalTime2" runat="server" Text='<%# Eval("ArrivalTime") %>'></asp:TextBox>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Stoppage">
                    <ItemTemplate>
                        <asp:TextBox ID="txtStoppage2" runat="server" Text='<%# Eval("Stoppage") %>'></asp:TextBox>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
    </div>
</asp:Content>
