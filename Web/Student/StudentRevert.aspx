<%@ Page Language="C#" AutoEventWireup="true" Inherits="Student_StudentRevert" MasterPageFile="~/All.master" Title="Student Revert" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblMsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Student Revert</h3>
        <table>
            <tr>
                <th></th><th>From</th><th>To</th>
            </tr>
            <tr>
                <td>Session</td>
                <td><asp:DropDownList ID="ddlFromSession" runat="server" Enabled="false"></asp:DropDownList></td>
                <td><asp:DropDownList ID="ddlToSession" runat="server" Enabled="false"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Branch</td>
                <td><asp:DropDownList ID="ddlFromBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlFromBranch_SelectedIndexChanged"></asp:DropDownList></td>
                <td><asp:DropDownList ID="ddlToBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlToBranch_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Class</td>
                <td><asp:DropDownList ID="ddlFromClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlFromClass_SelectedIndexChanged"></asp:DropDownList></td>
                <td><asp:DropDownList ID="ddlToClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlToClass_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Section</td>
                <td><asp:DropDownList ID="ddlFromSec" runat="server" Enabled="false"></asp:DropDownList></td>
                <td><asp:DropDownList ID="ddlToSec" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlToSec_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Fee Group</td>
                <td></td>
                <td><asp:DropDownList ID="ddlToFee" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlToFee_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
        </table>
        <div>
            <asp:Button ID="btnSubmit" runat="server" Text="Show Students" OnClick="btnSubmit_Click" CausesValidation="false" />
            <asp:Button ID="btnMove" runat="server" Text="Move" OnClick="btnMove_Click" CausesValidation="false" />
            <asp:Button ID="btnRevert" runat="server" Text="Revert" OnClick="btnRevert_Click" CausesValidation="false" OnClientClick="return confirm('Revert the selected students?');" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
            Students: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
        </div>
        <asp:GridView ID="grdPrmoteFrom" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdPrmoteFrom_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkChildFrom" runat="server" />
                        <asp:Label ID="lblIDFrom" runat="server" Text='<%# Eval("AdmissionID") %>' Visible="false"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lblRollNoFrom" runat="server" OnClick="lblRollNoFrom_Click" CausesValidation="false">Roll No</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("RollNo") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lblAdmNoFrom" runat="server" OnClick="lblAdmNoFrom_Click" CausesValidation="false">Admission No</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><asp:Label ID="lblAdmNoFrom" runat="server" Text='<%# Eval("AdmissionNo") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lblStdNameFrom" runat="server" OnClick="lblStdNameFrom_Click" CausesValidation="false">Student</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><asp:Label ID="lblStdNameFrom" runat="server" Text='<%# Eval("StudentName") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lblAdmCatFrom" runat="server" OnClick="lblAdmCatFrom_Click" CausesValidation="false">Category</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><asp:Label ID="lblAdmCatFrom" runat="server" Text='<%# Eval("Category") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="New Fee Group">
                    <ItemTemplate><asp:DropDownList ID="ddltoNewFeeGroup" runat="server"></asp:DropDownList></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:GridView ID="grdPrmoteTo" runat="server" AutoGenerateColumns="false" OnRowDataBound="grdPrmoteTo_RowDataBound" EmptyDataText="No students">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="chkChildTo" runat="server" />
                        <asp:Label ID="lblIDTo" runat="server" Text='<%# Eval("AdmissionID") %>' Visible="false"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="LinkAdmNoTo" runat="server" OnClick="LinkAdmNoTo_Click" CausesValidation="false">Admission No</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><asp:Label ID="lblAdmNoTo" runat="server" Text='<%# Eval("AdmissionNo") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="LinkStdNameTO" runat="server" OnClick="LinkStdNameTO_Click" CausesValidation="false">Student</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><asp:Label ID="lblStdNameTo" runat="server" Text='<%# Eval("StudentName") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lblAdmCatTo" runat="server" OnClick="lblAdmCatTo_Click" CausesValidation="false">Category</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><asp:Label ID="lblCategoryTo" runat="server" Text='<%# Eval("Category") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="New Admission No">
                    <ItemTemplate><asp:TextBox ID="lblNewAdmNoTo" runat="server" Text='<%# Eval("AdmissionNo") %>'></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Fee Group">
                    <ItemTemplate><asp:DropDownList ID="ddlFeeGroupTo" runat="server"></asp:DropDownList></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
