<%@ Page Language="C#" AutoEventWireup="true" Inherits="Student_AssignRoute" MasterPageFile="~/Transport.master" Title="Route Staff" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblMsg" runat="server"></asp:Label>
    <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Route Staff</h3>
        <div>
            Route: <asp:DropDownList ID="ddlRouteMain" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRouteMain_SelectedIndexChanged"></asp:DropDownList>
            Mode: <asp:DropDownList ID="ddldroplist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddldroplist_SelectedIndexChanged">
                <asp:ListItem Value="PICK">PICK</asp:ListItem>
                <asp:ListItem Value="DROP">DROP</asp:ListItem>
            </asp:DropDownList>
            Route of the mode: <asp:DropDownList ID="ddlPickRoute" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPickRoute_SelectedIndexChanged"></asp:DropDownList>
            Drop route: <asp:DropDownList ID="ddlDropRoute" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDropRoute_SelectedIndexChanged"></asp:DropDownList>
        </div>
        <div>
            Search: <asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" CausesValidation="false" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdRouteStaff" runat="server" AutoGenerateColumns="false" OnRowCommand="grdRouteStaff_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="RouteName" HeaderText="Route" />
                <asp:BoundField DataField="RouteType" HeaderText="Mode" />
                <asp:BoundField DataField="Driver" HeaderText="Driver" />
                <asp:BoundField DataField="Conductor" HeaderText="Conductor" />
                <asp:BoundField DataField="TransportIncharge" HeaderText="Transport Incharge" />
                <asp:BoundField DataField="RouteStaff" HeaderText="Route Staff" />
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
        <h4>Route Staff</h4>
        <table>
            <tr><td>Route Name</td><td><asp:TextBox ID="routeid" runat="server"></asp:TextBox></td></tr>
            <tr>
                <td>Mode</td>
                <td>
                    <asp:DropDownList ID="ddldroppick" runat="server">
                        <asp:ListItem Value="PICK">PICK</asp:ListItem>
                        <asp:ListItem Value="DROP">DROP</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr><td>Driver</td><td><asp:DropDownList ID="ddlDriver" runat="server" OnSelectedIndexChanged="ddlDriver_SelectedIndexChanged"></asp:DropDownList></td></tr>
            <tr><td>Conductor</td><td><asp:DropDownList ID="ddlCon" runat="server" OnSelectedIndexChanged="ddlCon_SelectedIndexChanged"></asp:DropDownList></td></tr>
            <tr><td>Transport Incharge</td><td><asp:DropDownList ID="ddlTI" runat="server" OnSelectedIndexChanged="ddlTI_SelectedIndexChanged"></asp:DropDownList></td></tr>
            <tr><td>Route Staff</td><td><asp:TextBox ID="txtDriverCond" runat="server"></asp:TextBox></td></tr>
            <tr>
                <td></td>
                <td>
                    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                    <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
                </td>
            </tr>
        </table>
        <asp:Label ID="lblRouteMsg" runat="server"></asp:Label>
    </div>
</asp:Content>
