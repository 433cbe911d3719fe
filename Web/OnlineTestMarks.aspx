<%@ Page Language="C#" AutoEventWireup="true" Inherits="OnlineTestMarks" MasterPageFile="~/ResultHome.master" Title="Online Test Marks" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; }
        .white_content { display: none; margin: 10px 0; padding: 8px; border: 1px solid #888; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblmsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Online Test Marks</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList>
            Teacher: <asp:DropDownList ID="ddlTeacher" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTeacher_SelectedIndexChanged"></asp:DropDownList>
            Class: <asp:DropDownList ID="ddlClass" runat="server"></asp:DropDownList>
            Section: <asp:DropDownList ID="ddlsection" runat="server"></asp:DropDownList>
        </div>
        <div>
            Exam Group: <asp:DropDownList ID="ddlClassGroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClassGroup_SelectedIndexChanged"></asp:DropDownList>
            Unit: <asp:DropDownList ID="ddlUnit" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUnit_SelectedIndexChanged"></asp:DropDownList>
            Subject: <asp:DropDownList ID="ddlSubject" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubject_SelectedIndexChanged"></asp:DropDownList>
            Test: <asp:DropDownList ID="ddlExamTitle" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlExamTitle_SelectedIndexChanged"></asp:DropDownList>
            <asp:Button ID="btnview" runat="server" Text="View" OnClick="btnview_Click" CausesValidation="false" />
        </div>
        <div>
            <asp:Label ID="lblEnterMode" runat="server"></asp:Label> <asp:Label ID="lblEnterModeType" runat="server"></asp:Label>
            <asp:Label ID="lblcThMaxMark" runat="server"></asp:Label> <asp:Label ID="lblcCThMaxMark" runat="server"></asp:Label>
            <asp:Label ID="lblPThMaxMark" runat="server"></asp:Label> <asp:Label ID="lblPcThMaxMark" runat="server"></asp:Label>
            <asp:Label ID="lblThWeightage" runat="server"></asp:Label> <asp:Label ID="lblTheWeightage" runat="server"></asp:Label>
            <asp:Label ID="lblPrWeightage" runat="server"></asp:Label> <asp:Label ID="lblPraWeightage" runat="server"></asp:Label>
            Test marks: <asp:Label ID="lblexammarksmarks" runat="server"></asp:Label>
        </div>
        <asp:GridView ID="GridMarksEnrty" runat="server" AutoGenerateColumns="false" DataKeyNames="AdmissionID" OnRowCommand="GridMarksEnrty_RowCommand" ShowHeaderWhenEmpty="true" EmptyDataText="No students">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate><asp:CheckBox ID="chkChild" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="AdmissionNo" HeaderText="Admission No" />
                <asp:BoundField DataField="StudentName" HeaderText="Student Name" />
                <asp:TemplateField HeaderText="Theory Marks">
                    <ItemTemplate><asp:TextBox ID="lblThMarks" runat="server" Width="60px" Text='<%# Eval("TMarks") %>'></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Practical Marks">
                    <ItemTemplate><asp:TextBox ID="lblPrMarks" runat="server" Width="60px" Text='<%# Eval("PMarks") %>'></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Answers">
                    <ItemTemplate><asp:LinkButton ID="lnkAnswers" runat="server" CommandName="Edites" CommandArgument='<%# Eval("AdmissionID") %>' CausesValidation="false">Check</asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>Total Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label></div>
        <div id="fade" runat="server" class="black_overlay"></div>
        <div id="light" runat="server" class="white_content">
            <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
            <h4>Answers</h4>
            <asp:GridView ID="grdCreateQuestion" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" ShowHeaderWhenEmpty="true" EmptyDataText="No answers">
                <Columns>
                    <asp:BoundField DataField="QuestionDesc" HeaderText="Question" />
                    <asp:BoundField DataField="CorrectAns" HeaderText="Correct Answer" />
                    <asp:BoundField DataField="Answer" HeaderText="Answer" />
                    <asp:TemplateField HeaderText="Max Marks">
                        <ItemTemplate><asp:Label ID="lblmaxMarks" runat="server" Text='<%# Eval("maxMarks") %>'></asp:Label></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Marks">
                        <ItemTemplate><asp:TextBox ID="lblThMarks" runat="server" Width="60px" Text='<%# Eval("Marks") %>' OnTextChanged="txtThMarks_TextChanged"></asp:TextBox></ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" OnClientClick="return confirm('Delete the ticked students\' marks?');" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
