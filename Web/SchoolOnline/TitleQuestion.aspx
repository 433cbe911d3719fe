<%@ Page Language="C#" AutoEventWireup="true" Inherits="SchoolOnline_TitleQuestion" MasterPageFile="~/All.master" Title="Test Questions" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 15%; width: 70%; max-height: 85%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblSearchMeassage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Online Test Questions</h3>
        <div>
            Subject <asp:DropDownList ID="ddlSubjectsearch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubjectsearch_SelectedIndexChanged"></asp:DropDownList>
            Type
            <asp:DropDownList ID="ddlTypeSearch" runat="server">
                <asp:ListItem Value="Select">Select</asp:ListItem>
                <asp:ListItem Value="Objective">Objective</asp:ListItem>
                <asp:ListItem Value="Subjective">Subjective</asp:ListItem>
            </asp:DropDownList>
            Test <asp:TextBox ID="txtTitle" runat="server"></asp:TextBox>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" />
        </div>
        <asp:GridView ID="grdCreateQuestion" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" OnRowCommand="grdCreateQuestion_RowCommand" EmptyDataText="No questions">
            <Columns>
                <asp:BoundField DataField="ExamTitle" HeaderText="Test" />
                <asp:BoundField DataField="SubjectName" HeaderText="Subject" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
                <asp:BoundField DataField="QuestionDesc" HeaderText="Question" />
                <asp:BoundField DataField="QuesType" HeaderText="Type" />
                <asp:BoundField DataField="Marks" HeaderText="Marks" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edites" CommandArgument='<%# Eval("ID") %>'>Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>'>Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        Records: <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
        <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" />
        <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" />
        Page <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
        <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" />
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" />
        <h4>Question</h4>
        <table>
            <tr><td>Subject</td><td><asp:DropDownList ID="ddlSubject" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubject_SelectedIndexChanged"></asp:DropDownList></td></tr>
            <tr><td>Test</td><td><asp:DropDownList ID="ddlExamTitle" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlExamTitle_SelectedIndexChanged"></asp:DropDownList></td></tr>
            <tr><td>Question</td><td><asp:TextBox ID="txtQuestionDesc" runat="server" TextMode="MultiLine" Rows="3" Columns="60"></asp:TextBox></td></tr>
            <tr><td>Type</td><td>
                <asp:DropDownList ID="ddlQuesType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlQuesType_SelectedIndexChanged">
                    <asp:ListItem Value="Select">Select</asp:ListItem>
                    <asp:ListItem Value="Objective">Objective</asp:ListItem>
                    <asp:ListItem Value="Subjective">Subjective</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="lblOption" runat="server" Text="Options"></asp:Label>
                <asp:DropDownList ID="ddlOptions" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlOptions_SelectedIndexChanged">
                    <asp:ListItem Value="0">Select</asp:ListItem>
                    <asp:ListItem Value="2">2</asp:ListItem>
                    <asp:ListItem Value="3">3</asp:ListItem>
                    <asp:ListItem Value="4">4</asp:ListItem>
                </asp:DropDownList>
            </td></tr>
            <tr><td></td><td>
                <asp:GridView ID="GrdOptions" runat="server" AutoGenerateColumns="false">
                    <Columns>
                        <asp:BoundField DataField="HeaderTt" HeaderText="Option" />
                        <asp:TemplateField HeaderText="Text">
                            <ItemTemplate><asp:TextBox ID="txtText" runat="server" Width="300px"></asp:TextBox></ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
            </td></tr>
            <tr id="trOptAns" runat="server" visible="false"><td><asp:Label ID="lblCorrectAns" runat="server" Text="Right answer"></asp:Label></td><td>
                <asp:RadioButton ID="rbtnOpt1" runat="server" GroupName="Answer" Text="1" />
                <asp:RadioButton ID="rbtnOpt2" runat="server" GroupName="Answer" Text="2" />
                <asp:RadioButton ID="rbtnOpt3" runat="server" GroupName="Answer" Text="3" />
                <asp:RadioButton ID="rbtnOpt4" runat="server" GroupName="Answer" Text="4" />
            </td></tr>
            <tr><td>Marks</td><td><asp:TextBox ID="txtMarks" runat="server" Width="60px"></asp:TextBox></td></tr>
        </table>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
    </div>
</asp:Content>
