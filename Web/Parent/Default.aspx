<%@ Page Language="C#" AutoEventWireup="true" Inherits="Parent_Default" MasterPageFile="~/Parent/parent.master" Title="Feedback" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Feedback</h2>
    <p><asp:Label ID="lblSchoolName" runat="server"></asp:Label> &mdash; <asp:Label ID="lblStudentName" runat="server"></asp:Label></p>
    <asp:HiddenField ID="hdnBranchType" runat="server" />
    <p>Feedback type:
        <asp:DropDownList ID="ddlFeedGroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlFeedGroup_SelectedIndexChanged"></asp:DropDownList>
    </p>
    <div id="divSubjectTeahcer" runat="server">
        Subject: <asp:DropDownList ID="ddlSubject" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubject_SelectedIndexChanged"></asp:DropDownList>
        Teacher: <asp:DropDownList ID="ddlTeacher" runat="server"></asp:DropDownList>
    </div>
    <asp:GridView ID="grdEventShow" runat="server" AutoGenerateColumns="false" ShowHeader="false">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:HiddenField ID="QesId" runat="server" Value='<%# Eval("ID") %>' />
                    <div><%# Eval("FeedbackQuestion") %></div>
                    <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="3" Columns="60"></asp:TextBox>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:GridView ID="grdEventShow1" runat="server" AutoGenerateColumns="false" ShowHeader="false">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:HiddenField ID="QuesRadiobutton" runat="server" Value='<%# Eval("ID") %>' />
                    <div><%# Eval("FeedbackQuestion") %></div>
                    <asp:RadioButton ID="Radiobutton1" runat="server" GroupName="Rating" Text='<%# Eval("Option1") %>' />
                    <asp:RadioButton ID="Radiobutton2" runat="server" GroupName="Rating" Text='<%# Eval("Option2") %>' />
                    <asp:RadioButton ID="Radiobutton3" runat="server" GroupName="Rating" Text='<%# Eval("Option3") %>' />
                    <asp:RadioButton ID="Radiobutton4" runat="server" GroupName="Rating" Text='<%# Eval("Option4") %>' />
                    <asp:RadioButton ID="Radiobutton5" runat="server" GroupName="Rating" Text='<%# Eval("Option5") %>' />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:GridView ID="grdEventShow2" runat="server" AutoGenerateColumns="false" ShowHeader="false">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:HiddenField ID="QuesYesNo" runat="server" Value='<%# Eval("ID") %>' />
                    <div><%# Eval("FeedbackQuestion") %></div>
                    <asp:RadioButton ID="rdEventShowrdyes" runat="server" GroupName="YesNo" Text="Yes" />
                    <asp:RadioButton ID="rdEventShowrdno" runat="server" GroupName="YesNo" Text="No" />
                    <asp:TextBox ID="txtDes" runat="server" placeholder="Remarks"></asp:TextBox>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <p><asp:Button ID="btnsubmit" runat="server" Text="Save" OnClick="SubmitButton_Click" /></p>
    <asp:Label ID="lblMsg" runat="server" ForeColor="Red"></asp:Label>
</asp:Content>
