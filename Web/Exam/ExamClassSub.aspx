<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_ExamClassSub" MasterPageFile="~/ResultHome.master" Title="Assign Class Subject" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Assign Class Subject"></asp:Label></h3>
        <table>
            <tr>
                <td><asp:Label ID="lblBranch" runat="server" Text="Branch"></asp:Label></td>
                <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlbranch_SelectedIndexChanged"></asp:DropDownList></td>
                <td><asp:Label ID="lblGroup" runat="server" Text="Exam Group"></asp:Label></td>
                <td><asp:DropDownList ID="ddlGroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlGroup_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
        </table>
        <table>
            <tr>
                <td style="vertical-align: top">
                    <h4>Subjects</h4>
                    <asp:GridView ID="GridSubject" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" EmptyDataText="No subjects">
                        <Columns>
                            <asp:TemplateField>
                                <HeaderTemplate><asp:CheckBox ID="chkAll" runat="server" /></HeaderTemplate>
                                <ItemTemplate><asp:CheckBox ID="chk" runat="server" /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="SubjectName" HeaderText="Subject" />
                        </Columns>
                    </asp:GridView>
                    <asp:Button ID="btnAdd" runat="server" Text="Add" OnClick="btnAdd_Click" />
                    <asp:Button ID="btnCOPY" runat="server" Text="Copy from last year" OnClick="btnCopy_Click" CausesValidation="false" />
                </td>
                <td style="vertical-align: top">
                    <h4>Subjects of the group</h4>
                    <asp:GridView ID="GridMovedSubject" runat="server" AutoGenerateColumns="false" DataKeyNames="ID,SubjectID" OnRowDataBound="GridMovedSubject_RowDataBound" EmptyDataText="No subjects in the group">
                        <Columns>
                            <asp:TemplateField>
                                <ItemTemplate><asp:CheckBox ID="chkMovedSubC" runat="server" /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="SubjectName" HeaderText="Subject" />
                            <asp:TemplateField HeaderText="Optional (Y/N)">
                                <ItemTemplate><asp:TextBox ID="txtOptional" runat="server" Width="30px" Text='<%# Eval("Optional") %>'></asp:TextBox></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Language (Y/N)">
                                <ItemTemplate><asp:TextBox ID="txtLangSub" runat="server" Width="30px" Text='<%# Eval("LangSub") %>'></asp:TextBox></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Report card order">
                                <ItemTemplate><asp:TextBox ID="txtOrderID" runat="server" Width="40px" Text='<%# Eval("ReportCardOrderID") %>'></asp:TextBox></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Grading scale">
                                <ItemTemplate>
                                    <asp:DropDownList ID="ddlGradeScale" runat="server"></asp:DropDownList>
                                    <asp:Label ID="lblGradeScale" runat="server" Text='<%# Eval("GradeScaleID") %>' style="display:none"></asp:Label>
                                </ItemTemplate>
                            </asp:TemplateField>
                        </Columns>
                    </asp:GridView>
                    Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
                    <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
                    <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" OnClientClick="return confirm('Delete the ticked subjects?');" />
                </td>
            </tr>
        </table>
        <asp:Label ID="lblmsg" runat="server"></asp:Label>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light1" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose1" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click1" CausesValidation="false" />
        <h4>Copy subjects</h4>
        <asp:HiddenField ID="HiddenField1" runat="server" />
        <asp:Label ID="Label2" runat="server" Text="From year:"></asp:Label> <asp:Label ID="lblfy" runat="server"></asp:Label><br />
        <asp:Label ID="Label3" runat="server" Text="To year:"></asp:Label> <asp:Label ID="lblfy1" runat="server"></asp:Label><br />
        <asp:Label ID="Label4" runat="server" Text="Copies the subjects of every exam group of the last year into the groups of the same name this year."></asp:Label>
        <asp:Label ID="Label5" runat="server"></asp:Label><br />
        <asp:Button ID="btnCOPY1" runat="server" Text="Copy" OnClick="btnCOPY1_Click" />
    </div>
</asp:Content>
