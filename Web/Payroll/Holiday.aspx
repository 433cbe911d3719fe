<%@ Page Language="C#" AutoEventWireup="true" Inherits="Payroll_Holiday" MasterPageFile="~/PayrollHome.master" Title="Student Calendar" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 3%; left: 15%; width: 70%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; overflow: auto; max-height: 90%; }
    </style>
    <script type="text/javascript">
        function checkAll(box) {
            var inputs = document.getElementById('<%= GridClass.ClientID %>').getElementsByTagName('input');
            for (var i = 0; i < inputs.length; i++) {
                if (inputs[i].type == 'checkbox') inputs[i].checked = box.checked;
            }
        }
    </script>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblpermission" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Student Calendar"></asp:Label></h3>
        <div>
            Branch: <asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList>
            Symbol: <asp:DropDownList ID="ddlSymbolType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSymbolType_SelectedIndexChanged"></asp:DropDownList>
            Search: <asp:TextBox ID="TxtSearch" runat="server"></asp:TextBox>
            <asp:ImageButton ID="BtnGO" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="BtnGO_Click" CausesValidation="false" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblErrormsg" runat="server"></asp:Label>
        <asp:Panel ID="panelShowTransportFee" runat="server">
            <asp:GridView ID="grdholiday" runat="server" AutoGenerateColumns="false" OnRowCommand="grdholiday_RowCommand" EmptyDataText="No records">
                <Columns>
                    <asp:BoundField DataField="HolidayName" HeaderText="Name" />
                    <asp:BoundField DataField="FromDate" HeaderText="From" />
                    <asp:BoundField DataField="ToDate" HeaderText="To" />
                    <asp:BoundField DataField="Days" HeaderText="Days" />
                    <asp:BoundField DataField="Symbol" HeaderText="Symbol" />
                    <asp:BoundField DataField="Classes" HeaderText="Class-sections" />
                    <asp:TemplateField HeaderText="Action">
                        <ItemTemplate>
                            <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                            <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this record?');">Delete</asp:LinkButton>
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </asp:Panel>
        <div>
            Records: <asp:Label ID="LblRecord" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="btnPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="btnPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="btnNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="btnNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGrdGO" runat="server" Text="Go" OnClick="btnGrdGO_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="Div1" runat="server" class="white_content">
        <asp:Label ID="Label1" runat="server" Text="Search the calendar"></asp:Label>
        <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" CausesValidation="false" />
        <asp:Label ID="lblMsgSearch" runat="server"></asp:Label>
        <asp:Label ID="lblShoMsg" runat="server"></asp:Label>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <table>
            <tr>
                <td><asp:Label ID="lblBranchID" runat="server" Text="Branch"></asp:Label></td>
                <td><asp:DropDownList ID="ddlBranchID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranchID_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblHolidaysName" runat="server" Text="Name"></asp:Label></td>
                <td><asp:TextBox ID="TxtHolidayName" runat="server" Width="300px"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblFromDate" runat="server" Text="From (dd/MM/yyyy)"></asp:Label></td>
                <td>
                    <asp:TextBox ID="TxtCalendarFromDate" runat="server" AutoPostBack="true" OnTextChanged="TxtCalendarFromDate_TextChanged"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="TxtCalendarFromDate_CalendarExtender" runat="server" TargetControlID="TxtCalendarFromDate" Format="dd/MM/yyyy" />
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblToDate" runat="server" Text="To (dd/MM/yyyy)"></asp:Label></td>
                <td>
                    <asp:TextBox ID="TxtCalendarToDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="TxtCalendarToDate_CalendarExtender" runat="server" TargetControlID="TxtCalendarToDate" Format="dd/MM/yyyy" />
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="Label2" runat="server" Text="Symbol"></asp:Label></td>
                <td><asp:DropDownList ID="ddlSymbol" runat="server"></asp:DropDownList></td>
            </tr>
        </table>
        <asp:GridView ID="GridClass" runat="server" AutoGenerateColumns="false" DataKeyNames="ClassID,SectionID" OnRowDataBound="GridClass_RowDataBound" EmptyDataText="No classes">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate>
                        <asp:CheckBox ID="chkParent" runat="server" onclick="checkAll(this);" />
                    </HeaderTemplate>
                    <ItemTemplate>
                        <asp:CheckBox ID="ChkChild" runat="server" Checked='<%# Convert.ToBoolean(Eval("IsChecked")) %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
            </Columns>
        </asp:GridView>
        <div>
            <asp:Button ID="BtnSave" runat="server" Text="Save" OnClick="BtnSave_Click" />
            <asp:Button ID="BtnReset" runat="server" Text="Reset" OnClick="BtnReset_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblmsg" runat="server"></asp:Label>
        <asp:Label ID="LblMessage" runat="server"></asp:Label>
    </div>
</asp:Content>
