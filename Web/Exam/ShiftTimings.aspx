<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_ShiftTimings" MasterPageFile="~/AttendanceHome.master" Title="Shift Timing" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; overflow: auto; max-height: 90%; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblpermission" runat="server"></asp:Label>
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Shift Timing</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlSerachBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSerachBranch_SelectedIndexChanged"></asp:DropDownList>
            Shift: <asp:DropDownList ID="ddlSerchshift" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSerchshift_SelectedIndexChanged"></asp:DropDownList>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" CausesValidation="false" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
        <asp:GridView ID="grdShiftTiming" runat="server" AutoGenerateColumns="false" OnRowCommand="grdShiftTiming_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="Branch" HeaderText="Branch" />
                <asp:BoundField DataField="Shift" HeaderText="Shift" />
                <asp:BoundField DataField="DateFrom" HeaderText="W.e.f." />
                <asp:BoundField DataField="InTime" HeaderText="In time" />
                <asp:BoundField DataField="OutTime" HeaderText="Out time" />
                <asp:BoundField DataField="GraceTime" HeaderText="Grace (min)" />
                <asp:BoundField DataField="WorkingDuration" HeaderText="Working hours" />
                <asp:BoundField DataField="FDelseHDduration" HeaderText="Half day below (hours)" />
                <asp:BoundField DataField="LateCountAbsent1" HeaderText="Late days 1" />
                <asp:BoundField DataField="LateCutSalary1" HeaderText="Days cut 1" />
                <asp:BoundField DataField="LateCountAbsent2" HeaderText="Late days 2" />
                <asp:BoundField DataField="LateCutSalary2" HeaderText="Days cut 2" />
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
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Shift Timing</h4>
        <asp:Label ID="lblId" runat="server" Style="display: none"></asp:Label>
        <table>
            <tr><td>Branch</td><td><asp:DropDownList ID="ddlBranch" runat="server"></asp:DropDownList></td></tr>
            <tr><td>Shift</td><td><asp:DropDownList ID="ddlShift" runat="server"></asp:DropDownList></td></tr>
            <tr><td>W.e.f. (dd/MM/yyyy)</td><td><asp:TextBox ID="txtWEF" runat="server"></asp:TextBox></td></tr>
            <tr><td>In time (HH:mm)</td><td><asp:TextBox ID="txtInTime" runat="server"></asp:TextBox></td></tr>
            <tr><td>Out time (HH:mm)</td><td><asp:TextBox ID="txtOutTime" runat="server"></asp:TextBox></td></tr>
            <tr><td>Grace time (minutes)</td><td><asp:TextBox ID="txtGraceTime" runat="server"></asp:TextBox></td></tr>
            <tr><td>Working duration (hours)</td><td><asp:TextBox ID="txtWorkingDuration" runat="server"></asp:TextBox></td></tr>
            <tr><td>Treat as half day below (hours)</td><td><asp:TextBox ID="txtTreatThen" runat="server"></asp:TextBox></td></tr>
            <tr><td>Late count</td><td><asp:TextBox ID="txtLateCount1" runat="server"></asp:TextBox> cut salary (days) <asp:TextBox ID="txtCutSalary1" runat="server"></asp:TextBox></td></tr>
            <tr><td>Late count</td><td><asp:TextBox ID="txtLateCount2" runat="server"></asp:TextBox> cut salary (days) <asp:TextBox ID="txtCutSalary2" runat="server"></asp:TextBox></td></tr>
        </table>
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
