<%@ Page Language="C#" AutoEventWireup="true" Inherits="Student_CopyDefaulterAmount" MasterPageFile="~/All.master" Title="Copy Defaulter Amount (Promotion)" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Copy Defaulter Amount (Promotion)</h3>
        <table>
            <tr><th></th><th>From</th><th>To</th></tr>
            <tr><td>Session</td>
                <td><asp:DropDownList ID="ddlFromSession" runat="server"></asp:DropDownList></td>
                <td><asp:DropDownList ID="ddlToSession" runat="server"></asp:DropDownList></td></tr>
            <tr><td>Branch</td>
                <td><asp:DropDownList ID="ddlFromBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlFromBranch_SelectedIndexChanged"></asp:DropDownList></td>
                <td><asp:DropDownList ID="ddlToBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlToBranch_SelectedIndexChanged"></asp:DropDownList></td></tr>
            <tr><td>Class</td>
                <td><asp:DropDownList ID="ddlFromClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlFromClass_SelectedIndexChanged"></asp:DropDownList></td>
                <td><asp:DropDownList ID="ddlToClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlToClass_SelectedIndexChanged"></asp:DropDownList></td></tr>
            <tr><td>Section</td>
                <td><asp:DropDownList ID="ddlFromSec" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlFromSec_SelectedIndexChanged"></asp:DropDownList></td>
                <td><asp:DropDownList ID="ddlToSec" runat="server"></asp:DropDownList></td></tr>
            <tr><td>Fee group</td><td></td>
                <td><asp:DropDownList ID="ddlToFee" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlToFee_SelectedIndexChanged"></asp:DropDownList></td></tr>
        </table>
        <div>
        </div>
        <div>
            <asp:Button ID="btnMove" runat="server" Text="Move" OnClick="btnMove_Click" />
            <asp:Button ID="btnPromote" runat="server" Text="Promote" OnClick="btnPromote_Click" />
            <asp:Button ID="btnSubmit" runat="server" Text="Show Promoted" OnClick="btnSubmit_Click" />
            <asp:Button ID="btnRevert" runat="server" Text="Revert" OnClick="btnRevert_Click" OnClientClick="return confirm('Revert the ticked students?');" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
        </div>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <div>Students: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label></div>
        <asp:GridView ID="grdPrmoteFrom" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdPrmoteFrom_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lblAdmNoFrom" runat="server" OnClick="lblAdmNoFrom_Click">Admission No.</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("AdmissionNo") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lblStdNameFrom" runat="server" OnClick="lblStdNameFrom_Click">Student</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("StudentName") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lblRollNoFrom" runat="server" OnClick="lblRollNoFrom_Click">Roll No.</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("RollNo") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lblAdmCatFrom" runat="server" OnClick="lblAdmCatFrom_Click">Category</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("AdmissionCategory") %> <asp:DropDownList ID="ddltoNewFeeGroup" runat="server"></asp:DropDownList></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:GridView ID="grdPrmoteTo" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdPrmoteTo_RowDataBound" EmptyDataText="No students">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate><asp:CheckBox ID="chkChildTo" runat="server" />
                        <asp:Label ID="lblIDTo" runat="server" Text='<%# Eval("ID") %>' Style="display:none"></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lblAdmNoTo" runat="server" OnClick="lblAdmNoTo_Click">Admission No.</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><asp:Label ID="lblAdmNoTo" runat="server" Text='<%# Eval("AdmissionNo") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lblStdNameTO" runat="server" OnClick="lblStdNameTO_Click">Student</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("StudentName") %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="RollNo" HeaderText="Roll No." />
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lblAdmCatTo" runat="server" OnClick="lblAdmCatTo_Click">Category</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("AdmissionCategory") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="New Admission No.">
                    <ItemTemplate><asp:TextBox ID="lblNewAdmNoTo" runat="server" Enabled="false"></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Fee Group">
                    <ItemTemplate><asp:DropDownList ID="ddlFeeGroupTo" runat="server"></asp:DropDownList></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
