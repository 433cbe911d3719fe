<%@ Page Language="C#" AutoEventWireup="true" Inherits="Payroll_SetAllowance" MasterPageFile="~/PayrollHome.master" Title="Set Allowance" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Set Allowance"></asp:Label></h3>
        <div>
            Effective date: <asp:TextBox ID="TxtCalendar" runat="server" AutoPostBack="true" OnTextChanged="TxtCalendar_TextChanged"></asp:TextBox>
            <asp:ImageButton ID="ImgBtncalender" runat="server" ImageUrl="~/images/search.svg" AlternateText="Calendar" OnClick="ImgBtncalender_Click" CausesValidation="false" />
            Branch: <asp:DropDownList ID="ddlBranchId" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranchId_SelectedIndexChanged"></asp:DropDownList>
            Department: <asp:DropDownList ID="ddlDept" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDept_SelectedIndexChanged"></asp:DropDownList>
            Pay head: <asp:DropDownList ID="DDLPayheadId" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DDLPayheadId_SelectedIndexChanged"></asp:DropDownList>
        </div>
        <div>
            Equation: <asp:TextBox ID="txtPayEquation" runat="server" OnTextChanged="txtPayEquation_TextChanged"></asp:TextBox>
            <asp:Button ID="btnApplyAll" runat="server" Text="Apply to all" OnClick="btnApplyAll_Click" CausesValidation="false" />
        </div>
        <div>
            <asp:Button ID="BtnGenerate" runat="server" Text="Generate" OnClick="BtnGenerate_Click" CausesValidation="false" />
            <asp:Button ID="BtnView" runat="server" Text="View" OnClick="BtnView_Click" CausesValidation="false" />
            <asp:Button ID="BtnDelete" runat="server" Text="Delete" OnClick="BtnDelete_Click" CausesValidation="false" OnClientClick="return confirm('Delete the ticked rows?');" />
            <asp:Button ID="BtnReset" runat="server" Text="Reset" OnClick="BtnReset_Click" CausesValidation="false" />
            <asp:Button ID="btnViewAllowance" runat="server" Text="View Allowances" OnClick="btnView_Click" CausesValidation="false" />
            <asp:Button ID="btnPrint" runat="server" Text="Print" OnClick="btnPrint_Click" CausesValidation="false" Visible="false" />
        </div>
        <asp:Label ID="Lblmarkmessage" runat="server"></asp:Label>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound" EmptyDataText="No records">
            <Columns>
                <asp:TemplateField HeaderText="Set">
                    <ItemTemplate>
                        <asp:CheckBox ID="chk" runat="server" />
                        <asp:Label ID="isChecked" runat="server" Visible="false" Text='<%# ((System.Data.DataRowView)Container.DataItem).Row.Table.Columns.Contains("isChecked") ? Eval("isChecked") : "1" %>'></asp:Label>
                        <asp:Label ID="ID" runat="server" Visible="false" Text='<%# Eval("ID") %>'></asp:Label>
                        <asp:Label ID="LblEmpID" runat="server" Visible="false" Text='<%# Eval("EmpID") %>'></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="EmpCode" HeaderText="Code" />
                <asp:BoundField DataField="EmpFullName" HeaderText="Name" />
                <asp:TemplateField HeaderText="Amount / equation">
                    <ItemTemplate>
                        <asp:TextBox ID="txtamount" runat="server" Text='<%# Eval("Amount") %>'></asp:TextBox>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:GridView ID="GridSetAllowance" runat="server" AutoGenerateColumns="true" OnRowDataBound="GridSetAllowance_RowDataBound" EmptyDataText="No records"></asp:GridView>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="btnPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="btnPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="btnNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="btnNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGrdGO" runat="server" Text="Go" OnClick="btnGrdGO_Click" CausesValidation="false" />
        </div>
        <asp:Button ID="Btnmarkattendance" runat="server" Text="Save" OnClick="Btnmarkattendance_Click" CausesValidation="false" />
    </div>
</asp:Content>
