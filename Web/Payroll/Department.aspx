<%@ Page Language="C#" AutoEventWireup="true" Inherits="Payroll_Department" MasterPageFile="~/PayrollHome.master" Title="Department" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Department</h3>
        <table>
            <tr><td>Code</td><td><asp:TextBox ID="TxtShortCode" runat="server"></asp:TextBox></td></tr>
            <tr><td>Department</td><td><asp:TextBox ID="TxtDepartmentName" runat="server"></asp:TextBox></td></tr>
        </table>
        <p><asp:Label ID="LblWeek" runat="server" Text="Working days (all weeks / each week of the month)" OnLoad="LblWeek_Load"></asp:Label></p>
        <table>
            <tr>
                <th></th>
                <th>Sun<br /><asp:CheckBox ID="Chksun" runat="server" AutoPostBack="true" OnCheckedChanged="Chksun_CheckedChanged" /></th>
                <th>Mon<br /><asp:CheckBox ID="Chkmon" runat="server" AutoPostBack="true" OnCheckedChanged="Chkmon_CheckedChanged" /></th>
                <th>Tue<br /><asp:CheckBox ID="Chktue" runat="server" AutoPostBack="true" OnCheckedChanged="Chktue_CheckedChanged" /></th>
                <th>Wed<br /><asp:CheckBox ID="Chkwed" runat="server" AutoPostBack="true" OnCheckedChanged="Chkwed_CheckedChanged" /></th>
                <th>Thu<br /><asp:CheckBox ID="Chkthur" runat="server" AutoPostBack="true" OnCheckedChanged="Chkthur_CheckedChanged" /></th>
                <th>Fri<br /><asp:CheckBox ID="Chkfri" runat="server" AutoPostBack="true" OnCheckedChanged="Chkfri_CheckedChanged" /></th>
                <th>Sat<br /><asp:CheckBox ID="Chksat" runat="server" AutoPostBack="true" OnCheckedChanged="Chksat_CheckedChanged" /></th>
            </tr>
            <tr>
                <td>Week <asp:Label ID="Lbl1" runat="server" Text="1"></asp:Label></td>
                <td><asp:CheckBox ID="Chksun1" runat="server" AutoPostBack="true" OnCheckedChanged="Chksun1_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chkmon1" runat="server" AutoPostBack="true" OnCheckedChanged="Chkmon1_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chktue1" runat="server" AutoPostBack="true" OnCheckedChanged="Chktue1_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chkwed1" runat="server" AutoPostBack="true" OnCheckedChanged="Chkwed1_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chkthur1" runat="server" AutoPostBack="true" OnCheckedChanged="Chkthur1_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chkfri1" runat="server" AutoPostBack="true" OnCheckedChanged="Chkfri1_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chksat1" runat="server" AutoPostBack="true" OnCheckedChanged="Chksat1_CheckedChanged" /></td>
            </tr>
            <tr>
                <td>Week <asp:Label ID="Lbl2" runat="server" Text="2"></asp:Label></td>
                <td><asp:CheckBox ID="Chksun2" runat="server" AutoPostBack="true" OnCheckedChanged="Chksun2_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chkmon2" runat="server" AutoPostBack="true" OnCheckedChanged="Chkmon2_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chktue2" runat="server" AutoPostBack="true" OnCheckedChanged="Chktue2_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chkwed2" runat="server" AutoPostBack="true" OnCheckedChanged="Chkwed2_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chkthur2" runat="server" AutoPostBack="true" OnCheckedChanged="Chkthur2_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chkfri2" runat="server" AutoPostBack="true" OnCheckedChanged="Chkfri2_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chksat2" runat="server" AutoPostBack="true" OnCheckedChanged="Chksat2_CheckedChanged" /></td>
            </tr>
            <tr>
                <td>Week <asp:Label ID="Lbl3" runat="server" Text="3"></asp:Label></td>
                <td><asp:CheckBox ID="Chksun3" runat="server" AutoPostBack="true" OnCheckedChanged="Chksun3_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chkmon3" runat="server" AutoPostBack="true" OnCheckedChanged="Chkmon3_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chktue3" runat="server" AutoPostBack="true" OnCheckedChanged="Chktue3_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chkwed3" runat="server" AutoPostBack="true" OnCheckedChanged="Chkwed3_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chkthur3" runat="server" AutoPostBack="true" OnCheckedChanged="Chkthur3_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chkfri3" runat="server" AutoPostBack="true" OnCheckedChanged="Chkfri3_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chksat3" runat="server" AutoPostBack="true" OnCheckedChanged="Chksat3_CheckedChanged" /></td>
            </tr>
            <tr>
                <td>Week <asp:Label ID="Lbl4" runat="server" Text="4"></asp:Label></td>
                <td><asp:CheckBox ID="Chksun4" runat="server" AutoPostBack="true" OnCheckedChanged="Chksun4_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chkmon4" runat="server" AutoPostBack="true" OnCheckedChanged="Chkmon4_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chktue4" runat="server" AutoPostBack="true" OnCheckedChanged="Chktue4_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chkwed4" runat="server" AutoPostBack="true" OnCheckedChanged="Chkwed4_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chkthur4" runat="server" AutoPostBack="true" OnCheckedChanged="Chkthur4_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chkfri4" runat="server" AutoPostBack="true" OnCheckedChanged="Chkfri4_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chksat4" runat="server" AutoPostBack="true" OnCheckedChanged="Chksat4_CheckedChanged" /></td>
            </tr>
            <tr>
                <td>Week <asp:Label ID="Lbl5" runat="server" Text="5"></asp:Label></td>
                <td><asp:CheckBox ID="Chksun5" runat="server" AutoPostBack="true" OnCheckedChanged="Chksun5_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chkmon5" runat="server" AutoPostBack="true" OnCheckedChanged="Chkmon5_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chktue5" runat="server" AutoPostBack="true" OnCheckedChanged="Chktue5_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chkwed5" runat="server" AutoPostBack="true" OnCheckedChanged="Chkwed5_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chkthur5" runat="server" AutoPostBack="true" OnCheckedChanged="Chkthur5_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chkfri5" runat="server" AutoPostBack="true" OnCheckedChanged="Chkfri5_CheckedChanged" /></td>
                <td><asp:CheckBox ID="Chksat5" runat="server" AutoPostBack="true" OnCheckedChanged="Chksat5_CheckedChanged" /></td>
            </tr>
        </table>
        <div>
            <asp:Button ID="BtnSave" runat="server" Text="Save" OnClick="BtnSave_Click" />
            <asp:Button ID="BtnReset" runat="server" Text="Reset" OnClick="BtnReset_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="LblMessage" runat="server"></asp:Label>
        <div>
            Search: <asp:TextBox ID="TxtSearch" runat="server"></asp:TextBox>
            <asp:ImageButton ID="BtnSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="BtnSearch_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowCommand="GridView1_RowCommand" EmptyDataText="No departments">
            <Columns>
                <asp:BoundField DataField="ShortName" HeaderText="Code" />
                <asp:BoundField DataField="FullName" HeaderText="Department" />
                <asp:BoundField DataField="WorkingDays" HeaderText="Working days a month" />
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
</asp:Content>
