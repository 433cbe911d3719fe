<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_SchoolEvent" MasterPageFile="~/All.master" Title="Events" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
    <script type="text/javascript">
        function OnClickLbrad(tab) { }
    </script>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblPageName" runat="server" Text="Events"></asp:Label>
    <asp:Label ID="lblErrorMsg" runat="server"></asp:Label>
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Events</h3>
        <asp:Label ID="lblSearch" runat="server" Text="Title"></asp:Label>
        <asp:TextBox ID="txtTitle" runat="server"></asp:TextBox>
        <asp:Label ID="Label1" runat="server" Text="Date"></asp:Label>
        <asp:TextBox ID="txtDateSelect" runat="server" placeholder="dd/MM/yyyy"></asp:TextBox>
        <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtDateSelect" Format="dd/MM/yyyy" />
        <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click1" />
        <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" />
        <asp:GridView ID="grdEventShow" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" OnRowCommand="grdEventShow_RowCommand" EmptyDataText="No events">
            <Columns>
                <asp:BoundField DataField="EventDate" HeaderText="Date" />
                <asp:BoundField DataField="EventTime" HeaderText="Time" />
                <asp:BoundField DataField="EventTitle" HeaderText="Title" />
                <asp:BoundField DataField="EventVenue" HeaderText="Venue" />
                <asp:BoundField DataField="EventDesc" HeaderText="Description" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edites" CommandArgument='<%# Eval("ID") %>'>Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' OnClientClick="return confirm('Delete this event?');">Delete</asp:LinkButton>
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
        <h4>Event</h4>
        <table>
            <tr>
                <td><asp:Label ID="lblEventDate" runat="server" Text="Date (dd/MM/yyyy)"></asp:Label></td>
                <td><asp:TextBox ID="txtDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="txtDate_CalendarExtender" runat="server" TargetControlID="txtDate" Format="dd/MM/yyyy" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblEventTitle" runat="server" Text="Title"></asp:Label></td>
                <td><asp:TextBox ID="txtEventTitle" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblEventTime" runat="server" Text="Time"></asp:Label></td>
                <td><asp:TextBox ID="txtEventTime" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblEventVenue" runat="server" Text="Venue"></asp:Label></td>
                <td><asp:TextBox ID="txtEventVenue" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblEventDesc" runat="server" Text="Description"></asp:Label></td>
                <td><asp:TextBox ID="txtEventDesc" runat="server" TextMode="MultiLine"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblAT1Url" runat="server" Text="Attachment 1 URL"></asp:Label></td>
                <td><asp:TextBox ID="txtAT1Url" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblAT2Url" runat="server" Text="Attachment 2 URL"></asp:Label></td>
                <td><asp:TextBox ID="txtAT2Url" runat="server"></asp:TextBox></td>
            </tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <asp:TextBox ID="txtTabHidden" runat="server" Style="display: none"></asp:TextBox>
    </div>
</asp:Content>
