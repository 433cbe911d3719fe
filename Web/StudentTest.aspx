<%@ Page Language="C#" AutoEventWireup="true" Inherits="StudentTest" Title="Online test" %>
<%-- The online test a student answers (StudentTest), opened from the parent portal's online tests
     (?ExamId= or ?TitleId=): one item per question, an objective one's options or a text answer. --%>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Online test</title>
    <style type="text/css">
        body { font-family: sans-serif; margin: 20px; }
        .question { margin-bottom: 12px; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <h2><asp:Label ID="lblTestName" runat="server"></asp:Label></h2>
        <p><asp:Label ID="lblStudentName" runat="server"></asp:Label></p>
        <asp:Repeater ID="rptQuestions" runat="server" OnItemDataBound="rptQuestions_ItemDataBound">
            <ItemTemplate>
                <div class="question">
                    <asp:HiddenField ID="hfQuestionID" runat="server" Value='<%# Eval("ID") %>' />
                    <p><%# Container.ItemIndex + 1 %>. <%# HttpUtility.HtmlEncode(Convert.ToString(Eval("QuestionDesc"))) %> (<%# Eval("Marks") %> marks)</p>
                    <asp:RadioButtonList ID="rblOptions" runat="server"></asp:RadioButtonList>
                    <asp:TextBox ID="txtAnswer" runat="server" TextMode="MultiLine" Rows="3" Columns="60"></asp:TextBox>
                </div>
            </ItemTemplate>
        </asp:Repeater>
        <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
    </form>
</body>
</html>
