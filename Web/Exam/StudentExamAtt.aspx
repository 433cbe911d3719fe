<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_StudentExamAtt" MasterPageFile="~/ResultHome.master" Title="Exam Attendance" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblMsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Exam Attendance</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList>
            Teacher: <asp:DropDownList ID="ddlTeacher" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTeacher_SelectedIndexChanged"></asp:DropDownList>
            Class: <asp:DropDownList ID="ddlClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass_SelectedIndexChanged"></asp:DropDownList>
            Detail: <asp:DropDownList ID="ddlSelect" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSelect_SelectedIndexChanged">
                <asp:ListItem Value="0">Select</asp:ListItem>
                <asp:ListItem Value="Term1ObtAttendance">Term I Attendance</asp:ListItem>
                <asp:ListItem Value="Term2ObtAttendance">Term II Attendance</asp:ListItem>
                <asp:ListItem Value="Term3ObtAttendance">Term III Attendance</asp:ListItem>
                <asp:ListItem Value="PTMObtAtt">PTM Attendance</asp:ListItem>
            </asp:DropDownList>
            <asp:CheckBox ID="chkleaving" runat="server" Text="With leaving students" AutoPostBack="true" OnCheckedChanged="chkleaving_CheckedChanged" />
        </div>
        <div>
            <asp:Label ID="lblTotalAtt" runat="server" Text="Total Attendance:" Visible="false"></asp:Label>
            <asp:TextBox ID="txtTotalAtt" runat="server" Width="50px" Visible="false"></asp:TextBox>
            <asp:CheckBox ID="chkResetAtt" runat="server" Text="Same total for every student (the first row's)" AutoPostBack="true" Visible="false" OnCheckedChanged="chkResetAtt_CheckedChanged" />
        </div>
        <asp:GridView ID="GridStudentOtherDetails" runat="server" AutoGenerateColumns="false" DataKeyNames="AdmissionID" ShowHeaderWhenEmpty="true" EmptyDataText="No students">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate><asp:CheckBox ID="chkChild" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="AdmissionNo" HeaderText="Admission No" />
                <asp:BoundField DataField="StudentName" HeaderText="Student Name" />
                <asp:TemplateField HeaderText="Obtained">
                    <ItemTemplate><asp:TextBox ID="txtAction" runat="server" Width="60px" Text='<%# Eval("Obtained") %>'></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Out of">
                    <ItemTemplate><asp:TextBox ID="txtAction2" runat="server" Width="60px" Text='<%# Eval("Total") %>'></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>Total Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label></div>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" OnClientClick="return confirm('Clear the ticked students\' detail?');" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
