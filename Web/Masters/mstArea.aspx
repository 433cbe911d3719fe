<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_mstArea" MasterPageFile="~/All.master" Title="Areas" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 15%; width: 70%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; overflow: auto; max-height: 85%; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblnotify" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Areas"></asp:Label></h3>
        <div>
            Search: <asp:TextBox ID="txtSearchAreaName" runat="server"></asp:TextBox>
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" CausesValidation="false" />
            <asp:LinkButton ID="hlinkAddNew" runat="server" OnClick="hlinkAddNew_Click" CausesValidation="false">Add New</asp:LinkButton>
            <asp:Button ID="btnRemoveTransport" runat="server" Text="Remove Transport" OnClick="btnRemoveTransport_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblMsgSearch" runat="server"></asp:Label>
        <asp:GridView ID="showGrd" runat="server" AutoGenerateColumns="false" OnRowCommand="showGrd_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="AreaName" HeaderText="Area" />
                <asp:BoundField DataField="Distance" HeaderText="Distance" />
                <asp:BoundField DataField="PickDropAmount" HeaderText="Pick &amp; drop" />
                <asp:BoundField DataField="PickAmount" HeaderText="Pick" />
                <asp:BoundField DataField="DropAmount" HeaderText="Drop" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="showEdits" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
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
        <table>
            <tr>
                <td><asp:Label ID="lblAreaname" runat="server" Text="Area"></asp:Label></td>
                <td><asp:TextBox ID="txtname" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblDistance" runat="server" Text="Distance"></asp:Label></td>
                <td><asp:TextBox ID="txtdistance" runat="server" Width="60px"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblBothAmount" runat="server" Text="Pick &amp; drop amount"></asp:Label></td>
                <td><asp:TextBox ID="TextBoth" runat="server" Width="80px"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblPickAmount" runat="server" Text="Pick amount"></asp:Label></td>
                <td><asp:TextBox ID="TextPick" runat="server" Width="80px"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblDropAmount" runat="server" Text="Drop amount"></asp:Label></td>
                <td><asp:TextBox ID="TextDrop" runat="server" Width="80px"></asp:TextBox></td>
            </tr>
        </table>
        <asp:GridView ID="grdMonthWiseAmount" runat="server" AutoGenerateColumns="false" DataKeyNames="MonthID" OnRowCommand="grdMonthWiseAmount_RowCommand">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate>
                        <asp:CheckBox ID="ChkMonthName" runat="server" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="MonthName" HeaderText="Month" />
                <asp:BoundField DataField="PickDropAmount" HeaderText="Pick &amp; drop" />
                <asp:BoundField DataField="PickAmount" HeaderText="Pick" />
                <asp:BoundField DataField="DropAmount" HeaderText="Drop" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkMonthEdit" runat="server" CommandName="Edites" CommandArgument='<%# Eval("AreaID") %>' CausesValidation="false">Edit amounts</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
    </div>

    <div id="Div1" runat="server" class="white_content">
        <asp:ImageButton ID="Imgbtnclose1" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="Imgbtnclose1_Click" CausesValidation="false" />
        <h4>Remove transport for the months</h4>
        <asp:GridView ID="Gridviewmonth" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate>
                        <asp:CheckBox ID="ChkMonthName" runat="server" />
                        <asp:Label ID="lblmonthid" runat="server" Text='<%# Eval("MonthID") %>' Visible="false"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="MonthName" HeaderText="Month" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnRemoveTransid" runat="server" Text="Remove" OnClick="btnRemoveTransid_Click" CausesValidation="false" />
    </div>
</asp:Content>
