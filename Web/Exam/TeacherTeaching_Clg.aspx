<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_TeacherTeaching_Clg" MasterPageFile="~/ResultHome.master" Title="Assign Teacher Subject" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Assign Teacher Subject</h3>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <table>
            <tr>
                <td>Branch</td>
                <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList></td>
                <td>Teacher</td>
                <td><asp:DropDownList ID="ddlTeacher" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTeacher_SelectedIndexChanged"></asp:DropDownList></td>
                <td>Semester</td>
                <td><asp:DropDownList ID="ddlSemester" runat="server" OnSelectedIndexChanged="ddlSemester_SelectedIndexChanged"></asp:DropDownList></td>
                <td><asp:Button ID="btnCopy" runat="server" Text="Copy" OnClick="btnCopy_Click" CausesValidation="false" /></td>
            </tr>
        </table>
        <table>
            <tr>
                <td style="vertical-align: top">
                    <asp:GridView ID="GridClass" runat="server" AutoGenerateColumns="false" DataKeyNames="ClassID,SectionID" EmptyDataText="No classes in exam groups">
                        <Columns>
                            <asp:TemplateField>
                                <HeaderTemplate><asp:CheckBox ID="chkParentClass" runat="server" onclick="checkAll(this, 'chkChildClass');" /></HeaderTemplate>
                                <ItemTemplate><asp:CheckBox ID="chkChildClass" runat="server" /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="Class" HeaderText="Class" />
                            <asp:BoundField DataField="Section" HeaderText="Section" />
                        </Columns>
                    </asp:GridView>
                    <asp:Button ID="btnGO" runat="server" Text="Go" OnClick="btnGO_Click" CausesValidation="false" />
                </td>
                <td style="vertical-align: top">
                    <asp:GridView ID="GridSubject" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" EmptyDataText="Tick classes and press Go">
                        <Columns>
                            <asp:TemplateField>
                                <HeaderTemplate><asp:CheckBox ID="chkParentSub" runat="server" onclick="checkAll(this, 'chkChildSubject');" /></HeaderTemplate>
                                <ItemTemplate><asp:CheckBox ID="chkChildSubject" runat="server" /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="SubjectName" HeaderText="Subject" />
                        </Columns>
                    </asp:GridView>
                </td>
            </tr>
        </table>
        <div>
            <asp:Button ID="btnAdd" runat="server" Text="Add" OnClick="btnAdd_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        </div>
        <h4>Subjects of the teacher</h4>
        <div>
            Class <asp:DropDownList ID="ddlClassSearch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClassSearch_SelectedIndexChanged"></asp:DropDownList>
            Section <asp:DropDownList ID="ddlSectionSearch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSectionSearch_SelectedIndexChanged"></asp:DropDownList>
            <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" OnClientClick="return confirm('Delete the ticked subjects?');" />
        </div>
        <asp:GridView ID="GridSubjectTeacher" runat="server" AutoGenerateColumns="false" DataKeyNames="ID,SubjectID" EmptyDataText="No subjects assigned">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chkChildT" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
                <asp:BoundField DataField="SubjectName" HeaderText="Subject" />
                <asp:BoundField DataField="Semester" HeaderText="Semester" />
            </Columns>
        </asp:GridView>
        <div>
            <asp:Label ID="lblRecordCount" runat="server" Text="Records:0"></asp:Label>
            <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnPageGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light1" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose1" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click1" CausesValidation="false" />
        <h4>Copy teacher subjects</h4>
        From year: <asp:Label ID="lblfy" runat="server"></asp:Label><br />
        To year: <asp:Label ID="lblfy1" runat="server"></asp:Label><br />
        Copies last year's teacher subjects into this year.<br />
        <asp:Button ID="btnCOPY1" runat="server" Text="Copy" OnClick="btnCOPY1_Click" />
    </div>
    <script type="text/javascript">
        function checkAll(box, id) {
            var inputs = document.getElementsByTagName('input');
            for (var i = 0; i < inputs.length; i++) {
                if (inputs[i].type == 'checkbox' && inputs[i].id.indexOf(id) >= 0) inputs[i].checked = box.checked;
            }
        }
    </script>
</asp:Content>
