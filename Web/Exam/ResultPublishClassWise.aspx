<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_ResultPublishClassWise" MasterPageFile="~/ResultHome.master" Title="Result Publish Class Wise" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Result Publish Class Wise"></asp:Label></h3>
        <table>
            <tr>
                <td><asp:Label ID="lblBranch" runat="server" Text="Branch"></asp:Label></td>
                <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList></td>
                <td><asp:Label ID="lblterm" runat="server" Text="Term"></asp:Label></td>
                <td><asp:DropDownList ID="ddlterm" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlterm_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblpdate" runat="server" Text="Publish date"></asp:Label></td>
                <td>
                    <asp:TextBox ID="txtpubdate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtpubdate" Format="dd/MM/yyyy" />
                </td>
                <td><asp:Label ID="Label1" runat="server" Text="Result end date"></asp:Label></td>
                <td>
                    <asp:TextBox ID="txtresultendDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtresultendDate" Format="dd/MM/yyyy" />
                </td>
            </tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Label ID="lblmsg" runat="server"></asp:Label>
        <asp:GridView ID="GridExamGroupClass" runat="server" AutoGenerateColumns="false" DataKeyNames="ID,ClassID,SectionID" EmptyDataText="No classes">
            <Columns>
                <asp:TemplateField HeaderText="Publish">
                    <ItemTemplate>
                        <asp:CheckBox ID="ChkChild" runat="server" Checked='<%# Convert.ToBoolean(Eval("Checked")) %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
