<%@ Page Language="C#" AutoEventWireup="true" Inherits="Student_PTMAttendance" MasterPageFile="~/All.master" Title="PTM Attendance" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>PTM Attendance</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList>
            Class: <asp:DropDownList ID="ddlClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass_SelectedIndexChanged"></asp:DropDownList>
            Section: <asp:DropDownList ID="ddlSection" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSection_SelectedIndexChanged"></asp:DropDownList>
            PTM Date (dd/MM/yyyy): <asp:TextBox ID="txtDate" runat="server" AutoPostBack="true" OnTextChanged="txtDate_TextChanged"></asp:TextBox>
        </div>
        <div>
            Absent admission nos (comma separated): <asp:TextBox ID="txtAdmissionNo" runat="server"></asp:TextBox>
            <asp:Button ID="btnAB" runat="server" Text="Mark Absent" OnClick="btnAB_Click" CausesValidation="false" />
            <asp:Label ID="lblmsg" runat="server"></asp:Label>
        </div>
        <div>
            Total: <asp:Label ID="lblTAttendance" runat="server" Text="0"></asp:Label>
            Present: <asp:Label ID="lblPAttendance" runat="server" Text="0"></asp:Label>
            Absent: <asp:Label ID="lblAbAttendance" runat="server" Text="0"></asp:Label>
        </div>
        <asp:GridView ID="grdShowHalf" runat="server" AutoGenerateColumns="false" EmptyDataText="No students">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lbRollNoH" runat="server" OnClick="lbRollNoH_Click" CausesValidation="false">Roll No</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate>
                        <asp:Label ID="lblRollNo" runat="server" Text='<%# Eval("RollNo") %>'></asp:Label>
                        <asp:Label ID="lblAdmissionID" runat="server" Text='<%# Eval("AdmissionID") %>' Visible="false"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lbAdmNoH" runat="server" OnClick="lbAdmNoH_Click" CausesValidation="false">Admission No</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><asp:Label ID="lblAdmNo" runat="server" Text='<%# Eval("AdmissionNo") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lbNameH" runat="server" OnClick="lbNameH_Click" CausesValidation="false">Student</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><asp:Label ID="lblStudentName" runat="server" Text='<%# Eval("StudentName") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Attendance">
                    <ItemTemplate><asp:TextBox ID="txt1" runat="server" Width="30px" Text='<%# Eval("Attendance") %>'></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Teacher's Remarks">
                    <ItemTemplate><asp:TextBox ID="TRemarks" runat="server" Text='<%# Eval("TeacherRemarks") %>'></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Parent's Remarks">
                    <ItemTemplate><asp:TextBox ID="PRemarks" runat="server" Text='<%# Eval("ParentRemarks") %>'></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnPrint" runat="server" Text="Print" OnClick="btnPrint_Click" CausesValidation="false" />
            <asp:Button ID="btnExport" runat="server" Text="Export to Excel" OnClick="btnExport_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
