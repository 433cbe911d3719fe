<%@ Page Language="C#" AutoEventWireup="true" Inherits="Payroll_Increment" MasterPageFile="~/PayrollHome.master" Title="Increment" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Increment"></asp:Label></h3>
        <div>
            Month: <asp:TextBox ID="TxtCalendar" runat="server" AutoPostBack="true" OnTextChanged="TxtCalendar_TextChanged"></asp:TextBox>
            <asp:ImageButton ID="ImgBtncalender" runat="server" ImageUrl="~/images/search.svg" AlternateText="Calendar" OnClick="ImgBtncalender_Click" CausesValidation="false" />
            (e.g. November 2026)
            Branch: <asp:DropDownList ID="ddlBranchId" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranchId_SelectedIndexChanged"></asp:DropDownList>
            Pay head: <asp:DropDownList ID="DDLPayheadId" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DDLPayheadId_SelectedIndexChanged"></asp:DropDownList>
        </div>
        <div>
            <asp:Button ID="BtnGenerate" runat="server" Text="Generate" OnClick="BtnGenerate_Click" CausesValidation="false" />
            <asp:Button ID="BtnView" runat="server" Text="View" OnClick="BtnView_Click" CausesValidation="false" />
            <asp:Button ID="BtnDelete" runat="server" Text="Delete" OnClick="BtnDelete_Click" CausesValidation="false" OnClientClick="return confirm('Delete the month\'s amounts of this pay head?');" />
            <asp:Button ID="BtnReset" runat="server" Text="Reset" OnClick="BtnReset_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="Lblmarkmessage" runat="server"></asp:Label>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" EmptyDataText="No records">
            <Columns>
                <asp:TemplateField HeaderText="Code">
                    <ItemTemplate>
                        <asp:Label ID="LblEmpID" runat="server" Text='<%# Eval("EmpID") %>' Visible="false"></asp:Label>
                        <asp:Label ID="ID" runat="server" Text='<%# Eval("ID") %>' Visible="false"></asp:Label>
                        <asp:Label ID="LblEmpCode" runat="server" Text='<%# Eval("EmpCode") %>'></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="EmpFullName" HeaderText="Name" />
                <asp:TemplateField HeaderText="Amount">
                    <ItemTemplate>
                        <asp:TextBox ID="txtamount" runat="server" Text='<%# Eval("Amount", "{0:0.##}") %>' Width="90px"></asp:TextBox>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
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
