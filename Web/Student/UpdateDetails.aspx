<%@ Page Language="C#" AutoEventWireup="true" Inherits="Student_UpdateDetails" MasterPageFile="~/All.master" Title="Update Student Details" %>
<%-- Student_UpdateDetails (its code began as a copy of Fees_FeeCollection): one detail of a class-section's students
     updated at once, chosen from a list (check the students) or typed per student. --%>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblSearchMeassage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Update Student Details"></asp:Label></h3>
        <table>
            <tr>
                <td><asp:Label ID="lblBranch" runat="server" Text="Branch"></asp:Label></td>
                <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList></td>
                <td><asp:Label ID="lblClass" runat="server" Text="Class"></asp:Label></td>
                <td><asp:DropDownList ID="ddlClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass_SelectedIndexChanged"></asp:DropDownList></td>
                <td><asp:Label ID="lblSection" runat="server" Text="Section"></asp:Label></td>
                <td><asp:DropDownList ID="ddlSection" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSection_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblSelect" runat="server" Text="Update"></asp:Label></td>
                <td>
                    <asp:DropDownList ID="ddlUpdateItem" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUpdateItem_SelectedIndexChanged">
                        <asp:ListItem Value="0">Select</asp:ListItem>
                        <asp:ListItem>ROLLNO</asp:ListItem>
                        <asp:ListItem>STUDENT NAME</asp:ListItem>
                        <asp:ListItem>FATHER NAME</asp:ListItem>
                        <asp:ListItem>MOTHER NAME</asp:ListItem>
                        <asp:ListItem>FATHER MOBILE</asp:ListItem>
                        <asp:ListItem>MOTHER MOBILE</asp:ListItem>
                        <asp:ListItem>DOB</asp:ListItem>
                        <asp:ListItem>SRNO</asp:ListItem>
                        <asp:ListItem>EMAIL</asp:ListItem>
                        <asp:ListItem>AADHAR NO</asp:ListItem>
                        <asp:ListItem>FAnnual Income</asp:ListItem>
                        <asp:ListItem>MAnnual Income</asp:ListItem>
                        <asp:ListItem>STREAM</asp:ListItem>
                        <asp:ListItem>SECTION</asp:ListItem>
                        <asp:ListItem>GROUP</asp:ListItem>
                        <asp:ListItem>BLOOD GROUP</asp:ListItem>
                        <asp:ListItem>HOUSE</asp:ListItem>
                        <asp:ListItem>CLUB</asp:ListItem>
                        <asp:ListItem>RELIGION</asp:ListItem>
                        <asp:ListItem>CONCESSION</asp:ListItem>
                        <asp:ListItem>MOTHER TOUNGE</asp:ListItem>
                        <asp:ListItem>FEE GROUP</asp:ListItem>
                        <asp:ListItem>CATEGORY</asp:ListItem>
                        <asp:ListItem>BANK NAME</asp:ListItem>
                        <asp:ListItem>SEMESTER</asp:ListItem>
                        <asp:ListItem>ADMN CATEGORY</asp:ListItem>
                        <asp:ListItem>GENDER</asp:ListItem>
                        <asp:ListItem>PICK ROUTE</asp:ListItem>
                        <asp:ListItem>DROP ROUTE</asp:ListItem>
                        <asp:ListItem>MINORITY</asp:ListItem>
                        <asp:ListItem>MOBILE APP</asp:ListItem>
                    </asp:DropDownList>
                </td>
                <td><asp:Label ID="lblCriteria" runat="server" Text="Value"></asp:Label></td>
                <td><asp:DropDownList ID="ddlCriteria" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCriteria_SelectedIndexChanged"></asp:DropDownList></td>
                <td colspan="2">
                    <asp:CheckBox ID="chkApplyAll" runat="server" Text="Apply to all" AutoPostBack="true" OnCheckedChanged="chkApplyAll_CheckedChanged" />
                    <asp:CheckBox ID="chkResetRollNo" runat="server" Text="Renumber roll nos" AutoPostBack="true" OnCheckedChanged="chkResetRollNo_CheckedChanged" Enabled="false" />
                </td>
            </tr>
        </table>
        <div>
            <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
            Students: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
        </div>
        <asp:GridView ID="grdMain" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" EmptyDataText="No students">
            <Columns>
                <asp:TemplateField HeaderText="Select / New value">
                    <ItemTemplate>
                        <asp:CheckBox ID="chkChild" runat="server" Checked='<%# Convert.ToString(Eval("Chk")) == "1" %>' />
                        <asp:TextBox ID="txtAction" runat="server" Text='<%# Eval("Value") %>'></asp:TextBox>
                        <asp:Label ID="lblAdmissionID" runat="server" Text='<%# Eval("ID") %>' Visible="false"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lbRollNo" runat="server" OnClick="lbRollNo_Click" CausesValidation="false">Roll No</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("RollNo") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lbAdmissionNo" runat="server" OnClick="lbAdmissionNo_Click" CausesValidation="false">Admission No</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("AdmissionNo") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lbStudent" runat="server" OnClick="lbStudent_Click" CausesValidation="false">Student</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("StudentName") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lbCat" runat="server" OnClick="lbCat_Click" CausesValidation="false">Category</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("Category") %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="CurrentValue" HeaderText="Now" />
            </Columns>
        </asp:GridView>
    </div>
    <div id="fade" runat="server"></div>
</asp:Content>
