<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_MarksEntry" MasterPageFile="~/ResultHome.master" Title="Enter Marks/Grade" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Enter Marks/Grade</h3>
        <table>
            <tr>
                <td>Branch</td>
                <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList></td>
                <td>Teacher</td>
                <td><asp:DropDownList ID="ddlTeacher" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTeacher_SelectedIndexChanged"></asp:DropDownList></td>
                <td>Class</td>
                <td><asp:DropDownList ID="ddlClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Exam group</td>
                <td><asp:DropDownList ID="ddlClassGroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClassGroup_SelectedIndexChanged"></asp:DropDownList></td>
                <td>Unit</td>
                <td><asp:DropDownList ID="ddlUnit" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUnit_SelectedIndexChanged"></asp:DropDownList></td>
                <td>Subject</td>
                <td><asp:DropDownList ID="ddlSubject" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubject_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
        </table>
        <div>
            <asp:CheckBox ID="chkleaving" runat="server" Text="With students who left" AutoPostBack="true" OnCheckedChanged="chkleaving_CheckedChanged" />
            <asp:Button ID="btnview" runat="server" Text="View" OnClick="btnview_Click" CausesValidation="false" />
        </div>
        <div>
            <asp:Label ID="lblEnterMode" runat="server"></asp:Label> <asp:Label ID="lblEnterModeType" runat="server"></asp:Label>
            <asp:Label ID="lblcThMaxMark" runat="server"></asp:Label> <asp:Label ID="lblcCThMaxMark" runat="server"></asp:Label>
            <asp:Label ID="lblPThMaxMark" runat="server"></asp:Label> <asp:Label ID="lblPcThMaxMark" runat="server"></asp:Label>
            <asp:Label ID="lblThWeightage" runat="server"></asp:Label> <asp:Label ID="lblTheWeightage" runat="server"></asp:Label>
            <asp:Label ID="lblPrWeightage" runat="server"></asp:Label> <asp:Label ID="lblPraWeightage" runat="server"></asp:Label>
        </div>
        <div>Students: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label></div>
        <asp:GridView ID="GridMarksEnrty" runat="server" AutoGenerateColumns="false" DataKeyNames="AdmissionID" EmptyDataText="No students">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate>
                        <asp:CheckBox ID="chkChild" runat="server" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="AdmissionNo" HeaderText="Adm. No" />
                <asp:BoundField DataField="RollNo" HeaderText="Roll No" />
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:TemplateField HeaderText="Theory">
                    <ItemTemplate>
                        <asp:TextBox ID="lblThMarks" runat="server" Width="60px" Text='<%# Eval("TMarks") %>'></asp:TextBox>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Practical">
                    <ItemTemplate>
                        <asp:TextBox ID="lblPrMarks" runat="server" Width="60px" Text='<%# Eval("PMarks") %>' AutoPostBack="true" OnTextChanged="lblPrMarks_TextChanged"></asp:TextBox>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="Delete selected" OnClick="btnDelete_Click" CausesValidation="false" OnClientClick="return confirm('Delete the marks of the selected students?');" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblmsg" runat="server"></asp:Label>
    </div>
</asp:Content>
