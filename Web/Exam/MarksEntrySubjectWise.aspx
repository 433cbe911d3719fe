<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_MarksEntrySubjectWise" MasterPageFile="~/ResultHome.master" Title="Enter Marks (Subject)" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblmsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Enter Marks (Subject)</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList>
            Teacher: <asp:DropDownList ID="ddlTeacher" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTeacher_SelectedIndexChanged"></asp:DropDownList>
            Class: <asp:DropDownList ID="ddlClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass_SelectedIndexChanged"></asp:DropDownList>
            Exam Group: <asp:DropDownList ID="ddlClassGroup" runat="server"></asp:DropDownList>
            Unit: <asp:DropDownList ID="ddlUnit" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUnit_SelectedIndexChanged"></asp:DropDownList>
        </div>
        <div>
            Student: <asp:DropDownList ID="ddlRollNo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRollNo_SelectedIndexChanged"></asp:DropDownList>
            <asp:CheckBox ID="chkleaving" runat="server" Text="With leaving students" AutoPostBack="true" OnCheckedChanged="chkleaving_CheckedChanged" />
            <asp:Label ID="lblName" runat="server" Text="Name:"></asp:Label> <asp:Label ID="lblStdName" runat="server"></asp:Label>
            <asp:Label ID="lblAdmissionNo" runat="server" Text="Admission No:"></asp:Label> <asp:Label ID="lblAdmNo" runat="server"></asp:Label>
            <asp:Label ID="lblAdmissionID" runat="server" Visible="false"></asp:Label>
            <asp:Button ID="btnView" runat="server" Text="View" OnClick="btnView_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="GridMarksEnrty" runat="server" AutoGenerateColumns="false" DataKeyNames="SubjectID" ShowHeaderWhenEmpty="true" EmptyDataText="No subjects">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate><asp:CheckBox ID="chkMarksEntrySub" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SubjectName" HeaderText="Subject" />
                <asp:TemplateField HeaderText="Mode">
                    <ItemTemplate><asp:Label ID="lblEnterMode" runat="server" Text='<%# Eval("EnterMode") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Theory Max">
                    <ItemTemplate><asp:Label ID="lblTHCMM" runat="server" Text='<%# Eval("CTheoryMaxMarks") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Theory Obtained">
                    <ItemTemplate><asp:TextBox ID="txtTHObtMarks" runat="server" Width="60px" Text='<%# Eval("TMarks") %>' AutoPostBack="true" OnTextChanged="txtTHObtMarks_TextChanged"></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Practical Max">
                    <ItemTemplate><asp:Label ID="lblPRCMM" runat="server" Text='<%# Eval("CPracticalMaxMarks") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Practical Obtained">
                    <ItemTemplate><asp:TextBox ID="txtPRObtMarks" runat="server" Width="60px" Text='<%# Eval("PMarks") %>' AutoPostBack="true" OnTextChanged="txtPRObtMarks_TextChanged"></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>Total Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label></div>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" OnClientClick="return confirm('Delete the ticked subjects\' marks?');" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
