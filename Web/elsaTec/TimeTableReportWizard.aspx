<%@ Page Language="C#" AutoEventWireup="true" Inherits="elsaTec_TimeTableReportWizard" MasterPageFile="~/TimeTable.master" Title="Time Table Reports" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Time Table Reports</h3>
        <div>
            <asp:RadioButton ID="rbTeacherList" runat="server" GroupName="Report" Text="Teacher List" Checked="true" />
            <asp:RadioButton ID="rbSubjectList" runat="server" GroupName="Report" Text="Subject List" />
            <asp:RadioButton ID="rbClassTimeTable" runat="server" GroupName="Report" Text="Class Time Table" />
            <asp:RadioButton ID="rbTeacherTimeTable" runat="server" GroupName="Report" Text="Teacher Time Table" />
            <asp:RadioButton ID="rbFreePeriodSummary" runat="server" GroupName="Report" Text="Free Period Summary" />
        </div>
        <table>
            <tr>
                <td>Class</td>
                <td><asp:DropDownList ID="ddlClass" runat="server"></asp:DropDownList></td>
                <td>Section</td>
                <td><asp:DropDownList ID="ddlSection" runat="server"></asp:DropDownList></td>
                <td>Teacher</td>
                <td><asp:DropDownList ID="ddlTeacher" runat="server"></asp:DropDownList></td>
            </tr>
        </table>
        <asp:Button ID="btnView" runat="server" Text="View" OnClick="btnView_Click" />
        <asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" />
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
    </div>
</asp:Content>
