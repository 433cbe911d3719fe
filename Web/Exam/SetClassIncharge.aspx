<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_SetClassIncharge" MasterPageFile="~/ResultHome.master" Title="Set Class Incharge" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Set Class Incharge</h3>
        <table>
            <tr>
                <td>Branch</td>
                <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlbranch_SelectedIndexChanged"></asp:DropDownList></td>
                <td>Staff</td>
                <td><asp:DropDownList ID="ddlExamClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlExamClass_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Label ID="lblmsg" runat="server"></asp:Label>
        <asp:GridView ID="GridExamGroupClass" runat="server" AutoGenerateColumns="false" DataKeyNames="ID,ClassID,SectionID" EmptyDataText="No classes">
            <Columns>
                <asp:TemplateField HeaderText="Incharge">
                    <ItemTemplate>
                        <asp:CheckBox ID="ChkChild" runat="server" Checked='<%# Convert.ToBoolean(Eval("Checked")) %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
                <asp:BoundField DataField="Incharge" HeaderText="Incharge this year" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
