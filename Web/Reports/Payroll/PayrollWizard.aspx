<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_Payroll_PayrollWizard" MasterPageFile="~/PayrollHome.master" Title="Payroll Reports" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">
        // The client-side month picker (shown for salary slips and Format2 details): fills the hidden
        // fields ddlmon (month number) and ddlmonName (month name) the buttons read.
        var payrollMonths = ["January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December"];
        function setDefaultSelectedValues() {
            var sel = document.getElementById("selClientMonth");
            if (!sel) return;
            var mon = document.getElementById("<%= ddlmon.ClientID %>");
            if (mon && mon.value === "") {
                var d = new Date(); d.setMonth(d.getMonth() - 1);
                mon.value = String(d.getMonth() + 1);
            }
        }
        function calldropdow() {
            var sel = document.getElementById("selClientMonth");
            if (!sel) return;
            var mon = document.getElementById("<%= ddlmon.ClientID %>");
            var name = document.getElementById("<%= ddlmonName.ClientID %>");
            sel.options.length = 0;
            for (var i = 0; i < 12; i++) {
                var m = (i + 3) % 12;
                var o = new Option(payrollMonths[m], String(m + 1));
                if (mon.value === String(m + 1)) o.selected = true;
                sel.options.add(o);
            }
            sel.onchange = function () { mon.value = sel.value; name.value = sel.options[sel.selectedIndex].text; };
            sel.onchange();
        }
    </script>
    <asp:UpdateProgress ID="UpdateProgress2" runat="server" AssociatedUpdatePanelID="UpdatePanel1">
        <ProgressTemplate>Please wait...</ProgressTemplate>
    </asp:UpdateProgress>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <Triggers>
            <asp:PostBackTrigger ControlID="btnPreview" />
            <asp:PostBackTrigger ControlID="btnExport" />
        </Triggers>
        <ContentTemplate>
            <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
            <div id="AllContent" runat="server" visible="false">
                <h3><asp:Label ID="lblPageName" runat="server" Text="Payroll Reports"></asp:Label></h3>
                <table>
                    <tr>
                        <td><asp:RadioButton ID="rbEmployeeList" runat="server" GroupName="Report" Text="Employee List" Checked="true" AutoPostBack="true" OnCheckedChanged="rbEmployeeList_CheckedChanged" /></td>
                        <td><asp:RadioButton ID="rbtIcard" runat="server" GroupName="Report" Text="Employee I-Card" AutoPostBack="true" OnCheckedChanged="rbtIcard_CheckedChanged" /></td>
                        <td><asp:RadioButton ID="PayStructure" runat="server" GroupName="Report" Text="Pay Structure" AutoPostBack="true" OnCheckedChanged="PayStructure_CheckedChanged" /></td>
                        <td><asp:RadioButton ID="rbSalaryRegister" runat="server" GroupName="Report" Text="Salary Register" AutoPostBack="true" OnCheckedChanged="rbSalaryRegister_CheckedChanged" /></td>
                        <td><asp:RadioButton ID="rbSalarySummary" runat="server" GroupName="Report" Text="Salary Summary" AutoPostBack="true" OnCheckedChanged="rbSalaryRegister_CheckedChanged" /></td>
                    </tr>
                    <tr>
                        <td><asp:RadioButton ID="rbSalaryDetail" runat="server" GroupName="Report" Text="Salary Detail" AutoPostBack="true" OnCheckedChanged="rbSalaryDetail_CheckedChanged" /></td>
                        <td><asp:RadioButton ID="rbGrandSummary" runat="server" GroupName="Report" Text="Grand Summary" AutoPostBack="true" OnCheckedChanged="rbGrandSummary_CheckedChanged" /></td>
                        <td><asp:RadioButton ID="rbSalarySlip" runat="server" GroupName="Report" Text="Salary Slip" AutoPostBack="true" OnCheckedChanged="rbSalarySlip_CheckedChanged" /></td>
                        <td><asp:RadioButton ID="rbSalaryBank" runat="server" GroupName="Report" Text="Salary For Bank" AutoPostBack="true" OnCheckedChanged="rbSalaryRegister_CheckedChanged" /></td>
                        <td><asp:RadioButton ID="rbPayGrandSummary" runat="server" GroupName="Report" Text="Pay Register Grand Summary" AutoPostBack="true" OnCheckedChanged="rbGrandSummary_CheckedChanged" /></td>
                    </tr>
                </table>
                <table>
                    <tr>
                        <td><asp:Label ID="Label2" runat="server" Text="Branch"></asp:Label></td>
                        <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList></td>
                        <td><asp:Label ID="lblMonth" runat="server" Text="Month"></asp:Label></td>
                        <td>
                            <asp:DropDownList ID="ddlMonth" runat="server"></asp:DropDownList>
                            <div id="divdllMonth" runat="server"><select id="selClientMonth"></select></div>
                        </td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblCriteria" runat="server" Text="Criteria"></asp:Label></td>
                        <td><asp:DropDownList ID="ddlCriteria" runat="server"><asp:ListItem Value="0">Select</asp:ListItem></asp:DropDownList></td>
                        <td><asp:Label ID="lblFilter" runat="server" Text="Filter"></asp:Label></td>
                        <td><asp:DropDownList ID="ddlFilter" runat="server"><asp:ListItem Value="0">Select</asp:ListItem></asp:DropDownList></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblDepartment" runat="server" Text="Department"></asp:Label></td>
                        <td><asp:DropDownList ID="ddlDepartment" runat="server"></asp:DropDownList></td>
                        <td><asp:Label ID="lblEmployee" runat="server" Text="Employee"></asp:Label></td>
                        <td><asp:DropDownList ID="ddlEmployee" runat="server"></asp:DropDownList></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="Label1" runat="server" Text="Order By"></asp:Label></td>
                        <td>
                            <asp:DropDownList ID="ddlOrderby" runat="server">
                                <asp:ListItem Value="EmpCode">Employee Code</asp:ListItem>
                                <asp:ListItem Value="EmpName">Employee Name</asp:ListItem>
                            </asp:DropDownList>
                        </td>
                        <td colspan="2">
                            <asp:RadioButton ID="rbWithDed" runat="server" GroupName="Ded" Text="With Deduction" Checked="true" Visible="false" />
                            <asp:RadioButton ID="rbWithoutDed" runat="server" GroupName="Ded" Text="Without Deduction" Visible="false" />
                        </td>
                    </tr>
                    <tr>
                        <td colspan="2">
                            <asp:RadioButton ID="rbFront" runat="server" GroupName="Side" Checked="true" /><asp:Label ID="lblFront" runat="server" Text="Front"></asp:Label>
                            <asp:RadioButton ID="rbBack" runat="server" GroupName="Side" /><asp:Label ID="lblBack" runat="server" Text="Back"></asp:Label>
                        </td>
                        <td colspan="2">
                            <asp:RadioButton ID="rbFormat1" runat="server" GroupName="Format" Checked="true" AutoPostBack="true" OnCheckedChanged="rbFormat1_CheckedChanged" /><asp:Label ID="lblFormat1" runat="server" Text="Format 1"></asp:Label>
                            <asp:RadioButton ID="rbformat2" runat="server" GroupName="Format" AutoPostBack="true" OnCheckedChanged="rbformat2_CheckedChanged" /><asp:Label ID="lblformat2" runat="server" Text="Format 2"></asp:Label>
                        </td>
                    </tr>
                </table>
                <asp:Button ID="btnPreview" runat="server" Text="Preview" OnClick="btnPreview_Click" />
                <asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" />
                <asp:Label ID="lblMsg" runat="server"></asp:Label>
                <asp:HiddenField ID="ddlmon" runat="server" />
                <asp:HiddenField ID="ddlmonName" runat="server" />
            </div>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
