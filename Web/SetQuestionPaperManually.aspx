<%@ Page Language="C#" AutoEventWireup="true" Inherits="SetQuestionPaperManually" MasterPageFile="~/ResultHome.master" Title="Set Question Paper" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="AllContent" runat="server" visible="false">
        <h3>Set Question Paper</h3>
        <div>
            Branch: <asp:DropDownList ID="DdlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlBranch_SelectedIndexChanged"></asp:DropDownList>
            Class: <asp:DropDownList ID="DdlClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlClass_SelectedIndexChanged"></asp:DropDownList>
            Subject: <asp:DropDownList ID="DdlSubject" runat="server"></asp:DropDownList>
            Type: <asp:DropDownList ID="DdlType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlType_SelectedIndexChanged">
                <asp:ListItem Value="0">Select</asp:ListItem>
                <asp:ListItem Value="Chapter">Chapter wise</asp:ListItem>
            </asp:DropDownList>
        </div>
        <h4>Chapters</h4>
        <asp:GridView ID="GridChapter" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" ShowHeaderWhenEmpty="true" EmptyDataText="No chapters">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate><asp:CheckBox ID="chkChild" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="TitleName" HeaderText="Chapter" />
                <asp:BoundField DataField="Questions" HeaderText="Questions" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnViewQues" runat="server" Text="View Questions" OnClick="btnViewQues_Click" />
        <h4>Questions</h4>
        <asp:GridView ID="GridQuestions" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" EmptyDataText="No questions">
            <Columns>
                <asp:BoundField DataField="TitleName" HeaderText="Chapter" />
                <asp:BoundField DataField="QuesType" HeaderText="Type" />
                <asp:BoundField DataField="Question" HeaderText="Question" />
                <asp:BoundField DataField="Marks" HeaderText="Marks" />
            </Columns>
        </asp:GridView>
        <h4>Question Paper</h4>
        <asp:GridView ID="GridQuestionNew" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate>
                        <asp:CheckBox ID="chkCQues" runat="server" />
                        <asp:Label ID="lblGridIDs" runat="server" Text='<%# Eval("ID") %>'></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="TitleName" HeaderText="Question" />
                <asp:BoundField DataField="Marks" HeaderText="Marks" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
    </div>
</asp:Content>
