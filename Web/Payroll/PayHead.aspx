<%@ Page Language="C#" AutoEventWireup="true" Inherits="Payroll_PayHead" MasterPageFile="~/PayrollHome.master" Title="Pay Structure" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 15%; width: 70%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; overflow: auto; max-height: 85%; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Pay Structure</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlBranchID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranchID_SelectedIndexChanged"></asp:DropDownList>
            <asp:RadioButton ID="rbCommon" runat="server" GroupName="StructureFor" Text="Common" Checked="true" AutoPostBack="true" OnCheckedChanged="rbCommon_CheckedChanged" />
            <asp:RadioButton ID="rbInd" runat="server" GroupName="StructureFor" Text="Individual" AutoPostBack="true" OnCheckedChanged="rbInd_CheckedChanged" />
            Employee: <asp:DropDownList ID="ddlPayGroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPayGroup_SelectedIndexChanged"></asp:DropDownList>
            Search: <asp:TextBox ID="TxtSearch" runat="server"></asp:TextBox>
            <asp:ImageButton ID="BtnSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="BtnSearch_Click" CausesValidation="false" />
            <asp:Button ID="btnADD" runat="server" Text="Add New" OnClick="btnADD_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblmessage" runat="server"></asp:Label>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowCommand="GridView1_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="EmpFullName" HeaderText="Employee" />
                <asp:BoundField DataField="PayDesc" HeaderText="Pay head" />
                <asp:BoundField DataField="EffectiveDate" HeaderText="Effective from" />
                <asp:BoundField DataField="PayEquation" HeaderText="Equation" />
                <asp:BoundField DataField="Amount" HeaderText="Amount" />
                <asp:CheckBoxField DataField="Active" HeaderText="Included" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this record?');">Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" OnRowCommand="GridView2_RowCommand" Visible="false" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="EmpFullName" HeaderText="Employee" />
                <asp:BoundField DataField="PayDesc" HeaderText="Pay head" />
                <asp:BoundField DataField="EffectiveDate" HeaderText="Effective from" />
                <asp:BoundField DataField="PayEquation" HeaderText="Equation" />
                <asp:BoundField DataField="Amount" HeaderText="Amount" />
                <asp:CheckBoxField DataField="Active" HeaderText="Included" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this record?');">Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Total salary: <asp:Label ID="lblTotalSalary" runat="server" Text="0"></asp:Label>
        </div>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="btnPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="btnPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="btnNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="btnNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGrdGO" runat="server" Text="Go" OnClick="btnGrdGO_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Pay Structure</h4>
        <asp:Label ID="lblID" runat="server" Style="display: none"></asp:Label>
        <table>
            <tr>
                <td><asp:Label ID="lblEmpName" runat="server" Text="Employee"></asp:Label></td>
                <td><asp:DropDownList ID="ddlEmployee" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlEmployee_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Pay group</td>
                <td><asp:DropDownList ID="ddlPayGroups" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Effective from</td>
                <td><asp:TextBox ID="Txtcalender" runat="server"></asp:TextBox> (dd/MM/yyyy)</td>
            </tr>
            <tr>
                <td>Pay head</td>
                <td><asp:DropDownList ID="DDLPayCode" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DDLPayCode_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Equation</td>
                <td>
                    <asp:TextBox ID="TxtPayEquation" runat="server"></asp:TextBox>
                    <asp:TextBox ID="txtforequation" runat="server" Style="display: none"></asp:TextBox>
                    <asp:TextBox ID="TxtServerFormula" runat="server" ReadOnly="true" ToolTip="Pay code"></asp:TextBox>
                    <asp:Button ID="btnEquation" runat="server" Text="Equation" Enabled="false" OnClientClick="return useEquation();" CausesValidation="false" />
                </td>
            </tr>
            <tr>
                <td>Include</td>
                <td>
                    <asp:DropDownList ID="ddlInclude" runat="server">
                        <asp:ListItem Value="True">Yes</asp:ListItem>
                        <asp:ListItem Value="False">No</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
        </table>
        <asp:Label ID="lblmsg" runat="server"></asp:Label>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        </div>
        <h5>Pay heads an equation can use</h5>
        <asp:GridView ID="Gview" runat="server" AutoGenerateColumns="false" EmptyDataText="No pay heads">
            <Columns>
                <asp:BoundField DataField="ID" HeaderText="ID" />
                <asp:BoundField DataField="PayCode" HeaderText="Code" />
                <asp:BoundField DataField="PayDesc" HeaderText="Description" />
            </Columns>
        </asp:GridView>
    </div>
    <script type="text/javascript">
        // A variable head's equation is typed from the codes listed below: the button opens the box for it.
        function useEquation() {
            var box = document.querySelector('input[id$="TxtPayEquation"]');
            box.disabled = false; box.focus();
            return false;
        }
    </script>
</asp:Content>
