<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_IndicatorEntry" MasterPageFile="~/ResultHome.master" Title="Enter Indicator Grade" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Enter Indicator Grade"></asp:Label></h3>
        <table>
            <tr>
                <td><asp:Label ID="lblBranch" runat="server" Text="Branch"></asp:Label></td>
                <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList></td>
                <td><asp:Label ID="lblTeacher" runat="server" Text="Teacher"></asp:Label></td>
                <td><asp:DropDownList ID="ddlTeacher" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTeacher_SelectedIndexChanged"></asp:DropDownList></td>
                <td><asp:Label ID="lblClass" runat="server" Text="Class"></asp:Label></td>
                <td><asp:DropDownList ID="ddlClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass_SelectedIndexChanged"></asp:DropDownList></td>
                <td><asp:Label ID="lblSection" runat="server" Text="Section"></asp:Label></td>
                <td><asp:DropDownList ID="ddlSection" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSection_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblTerm" runat="server" Text="Term"></asp:Label></td>
                <td><asp:DropDownList ID="ddlTerm" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTerm_SelectedIndexChanged"></asp:DropDownList></td>
                <td><asp:Label ID="lblGroup" runat="server" Text="Indicator group"></asp:Label></td>
                <td><asp:DropDownList ID="ddlGroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlGroup_SelectedIndexChanged"></asp:DropDownList></td>
                <td><asp:Label ID="lblSubject" runat="server" Text="Indicator"></asp:Label></td>
                <td><asp:DropDownList ID="ddlSubject" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubject_SelectedIndexChanged"></asp:DropDownList></td>
                <td colspan="2"><asp:CheckBox ID="chkleaving" runat="server" Text="With left students" AutoPostBack="true" OnCheckedChanged="chkleaving_CheckedChanged" /></td>
            </tr>
        </table>
        <asp:GridView ID="GridIndicatorEntry" runat="server" AutoGenerateColumns="false" DataKeyNames="AdmissionID" EmptyDataText="No students">
            <Columns>
                <asp:BoundField DataField="RollNo" HeaderText="Roll no." />
                <asp:BoundField DataField="AdmissionNo" HeaderText="Admission no." />
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:TemplateField HeaderText="Grade">
                    <ItemTemplate><asp:TextBox ID="txtGrade" runat="server" Width="40px" Text='<%# Eval("Grade") %>' AutoPostBack="true" OnTextChanged="txtGrade_TextChanged"></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Description">
                    <ItemTemplate><asp:TextBox ID="txtDescp" runat="server" Width="400px" Text='<%# Eval("IndicatorDesc") %>'></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
    </div>
</asp:Content>
