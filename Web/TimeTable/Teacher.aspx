<%@ Page Language="C#" AutoEventWireup="true" Inherits="TimeTable_Teacher" MasterPageFile="~/TimeTable.master" Title="Teacher" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Teacher</h3>
    <asp:Label ID="lblmsg" runat="server"></asp:Label>
    <div>
        <asp:Button ID="btnAddnew" runat="server" Text="Add New" OnClick="btnAddnew_Click" CausesValidation="false" />
        Search: <asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
        <asp:ImageButton ID="imgbtnSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="imgbtnSearch_Click" CausesValidation="false" />
    </div>
    <asp:GridView ID="grdMainTeacher" runat="server" AutoGenerateColumns="false" OnRowCommand="grdMainTeacher_RowCommand" EmptyDataText="No records">
        <Columns>
            <asp:BoundField DataField="TeacherCode" HeaderText="Code" />
            <asp:BoundField DataField="TeacherName" HeaderText="Teacher" />
            <asp:BoundField DataField="ClassSection" HeaderText="Class Teacher Of" />
            <asp:BoundField DataField="SubjectName" HeaderText="Subject" />
            <asp:BoundField DataField="IsSubstitution" HeaderText="Substitute" />
            <asp:BoundField DataField="LimitSubstitution" HeaderText="Limit" />
            <asp:TemplateField HeaderText="Action">
                <ItemTemplate>
                    <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                    <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this record?');">Delete</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <div>
        Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
        <asp:ImageButton ID="btnPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="btnPrev_Click" CausesValidation="false" />
        <asp:ImageButton ID="btnNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="btnNext_Click" CausesValidation="false" />
        Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
        <asp:Button ID="btnGrdGO" runat="server" Text="Go" OnClick="btnGrdGO_Click" CausesValidation="false" />
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Teacher</h4>
        <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
        <table>
            <tr>
                <td>Class Group</td>
                <td><asp:DropDownList ID="ddlClassGroup" runat="server" OnSelectedIndexChanged="ddlClassGroup_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Teacher Code</td>
                <td><asp:TextBox ID="txtCode" runat="server" MaxLength="50"></asp:TextBox>
                    <asp:Label ID="lblID" runat="server" Style="display: none"></asp:Label></td>
            </tr>
            <tr>
                <td>Teacher Name</td>
                <td><asp:TextBox ID="txtName" runat="server" MaxLength="200"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Class Teacher</td>
                <td><asp:CheckBox ID="chkClassTeacher" runat="server" />
                    Class <asp:DropDownList ID="ddlClass" runat="server"></asp:DropDownList>
                    Section <asp:DropDownList ID="ddlSection" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Subject</td>
                <td><asp:DropDownList ID="ddlSubject" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Takes Substitutions</td>
                <td><asp:CheckBox ID="chkIsSubstitute" runat="server" />
                    Limit <asp:TextBox ID="txtSubstituteLimit" runat="server" Width="60px"></asp:TextBox></td>
            </tr>
            <tr>
                <td></td>
                <td>
                    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                    <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
                    <asp:ImageButton ID="imgClose1" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click1" CausesValidation="false" />
                </td>
            </tr>
        </table>
    </div>
</asp:Content>
