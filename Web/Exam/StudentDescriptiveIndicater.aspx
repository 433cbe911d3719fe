<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_StudentDescriptiveIndicater" MasterPageFile="~/ResultHome.master" Title="Descriptive Indicator" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblPermission" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Student Descriptive Indicator</h3>
        <table>
            <tr>
                <td>Branch</td>
                <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList></td>
                <td>Teacher</td>
                <td><asp:DropDownList ID="ddlTeacher" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTeacher_SelectedIndexChanged"></asp:DropDownList></td>
                <td>Class</td>
                <td><asp:DropDownList ID="ddlClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass_SelectedIndexChanged"></asp:DropDownList></td>
                <td>Term</td>
                <td><asp:DropDownList ID="ddlTerm" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Indicator group</td>
                <td><asp:DropDownList ID="ddlGroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlGroup_SelectedIndexChanged"></asp:DropDownList></td>
                <td>Indicator</td>
                <td><asp:DropDownList ID="ddlSubject" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubject_SelectedIndexChanged"></asp:DropDownList></td>
                <td>Roll no.</td>
                <td><asp:DropDownList ID="ddlRollNo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRollNo_SelectedIndexChanged"></asp:DropDownList></td>
                <td>Grade</td>
                <td><asp:DropDownList ID="ddlGrade" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlGrade_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
        </table>
        <div>
            Student: <asp:Label ID="lblName" runat="server"></asp:Label>
            Admission no.: <asp:Label ID="lblAdmissionNo" runat="server"></asp:Label>
            <asp:Label ID="lblAdmissionID" runat="server" style="display:none"></asp:Label>
        </div>
        <asp:GridView ID="GridIndicatorEntry" runat="server" AutoGenerateColumns="false" EmptyDataText="No indicators">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chkIndicator" runat="server" AutoPostBack="true" OnCheckedChanged="chkIndicator_CheckedChanged" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Code" HeaderText="Code" />
                <asp:TemplateField HeaderText="Indicator">
                    <ItemTemplate><asp:Label ID="lblIndicatorDesc" runat="server" Text='<%# Eval("IndicatorDescription") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Count: <asp:TextBox ID="txtCount" runat="server" Width="40px" Text="0"></asp:TextBox><br />
            Description: <asp:TextBox ID="txtIndicatorDesc" runat="server" TextMode="MultiLine" Rows="4" Width="500px"></asp:TextBox>
        </div>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" OnClientClick="return confirm('Delete the entry?');" />
        </div>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
    </div>
</asp:Content>
