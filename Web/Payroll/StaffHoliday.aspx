<%@ Page Language="C#" AutoEventWireup="true" Inherits="Payroll_StaffHoliday" MasterPageFile="~/PayrollHome.master" Title="Holiday" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; overflow: auto; max-height: 90%; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblpermission" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Holiday"></asp:Label></h3>
        <div>
            Branch: <asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList>
            Search: <asp:TextBox ID="TxtSearch" runat="server"></asp:TextBox>
            <asp:ImageButton ID="BtnGO" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="BtnGO_Click" CausesValidation="false" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
            <asp:Button ID="btnSearch" runat="server" Text="Year's Total" OnClick="btnSearch_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblErrormsg" runat="server"></asp:Label>
        <asp:Panel ID="panelShowTransportFee" runat="server">
            <div id="Div1" runat="server">
                <asp:Label ID="Label1" runat="server" Text="Holidays"></asp:Label>
                <asp:Label ID="lblMsgSearch" runat="server"></asp:Label>
                <asp:Label ID="lblShoMsg" runat="server"></asp:Label>
            </div>
            <asp:GridView ID="grdholiday" runat="server" AutoGenerateColumns="false" OnRowCommand="grdholiday_RowCommand" EmptyDataText="No records">
                <Columns>
                    <asp:BoundField DataField="HolidayName" HeaderText="Holiday" />
                    <asp:BoundField DataField="FromDate" HeaderText="From" DataFormatString="{0:dd/MM/yyyy}" />
                    <asp:BoundField DataField="ToDate" HeaderText="To" DataFormatString="{0:dd/MM/yyyy}" />
                    <asp:TemplateField HeaderText="Action">
                        <ItemTemplate>
                            <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                            <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this record?');">Delete</asp:LinkButton>
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <div>
                <asp:Label ID="lblTotal" runat="server" Text="Total days:"></asp:Label>
                <asp:Label ID="lbltotalgrdPiad" runat="server"></asp:Label>
            </div>
        </asp:Panel>
        <div>
            Records: <asp:Label ID="LblRecord" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="btnPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="btnPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="btnNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="btnNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGrdGO" runat="server" Text="Go" OnClick="btnGrdGO_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Holiday</h4>
        <table>
            <tr><td><asp:Label ID="lblBranchID" runat="server" Text="Branch"></asp:Label></td><td><asp:DropDownList ID="ddlBranchID" runat="server"></asp:DropDownList></td></tr>
            <tr><td><asp:Label ID="lblHolidaysName" runat="server" Text="Holiday name"></asp:Label></td><td><asp:TextBox ID="TxtHolidayName" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblFromDate" runat="server" Text="From date"></asp:Label></td>
                <td><asp:TextBox ID="TxtCalendarFromDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="TxtCalendarFromDate_CalendarExtender" runat="server" TargetControlID="TxtCalendarFromDate" Format="dd/MM/yyyy" /> (dd/MM/yyyy)</td></tr>
            <tr><td><asp:Label ID="lblToDate" runat="server" Text="To date"></asp:Label></td>
                <td><asp:TextBox ID="TxtCalendarToDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="TxtCalendarToDate_CalendarExtender" runat="server" TargetControlID="TxtCalendarToDate" Format="dd/MM/yyyy" /></td></tr>
        </table>
        <asp:Label ID="lblmsg" runat="server"></asp:Label>
        <asp:Label ID="LblMessage" runat="server"></asp:Label>
        <div>
            <asp:Button ID="BtnSave" runat="server" Text="Save" OnClick="BtnSave_Click" />
            <asp:Button ID="BtnReset" runat="server" Text="Reset" OnClick="BtnReset_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
