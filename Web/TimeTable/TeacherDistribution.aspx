<%@ Page Language="C#" AutoEventWireup="true" Inherits="TimeTable_TeacherDistribution" MasterPageFile="~/TimeTable.master" Title="Teacher Distribution" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="fade" runat="server"></div>
    <div id="AllContent" runat="server">
        <h3><asp:Label ID="lblTeacherDistribution" runat="server" Text="Teacher Distribution"></asp:Label></h3>
        <div>
            <asp:Button ID="btnAddNew" runat="server" Text="New" OnClick="btnAddNew_Click" CausesValidation="false" />
            <asp:Button ID="btnExisting" runat="server" Text="Existing" OnClick="btnExisting_Click" CausesValidation="false" />
            <asp:Label ID="lbStatusofneworExisiting" runat="server" Text="New"></asp:Label>
            | Types: <asp:Label ID="lbStatusValue" runat="server"></asp:Label>
            | <asp:Label ID="lblTotalPeroids" runat="server"></asp:Label>
        </div>
        <table>
            <tr>
                <td><asp:Label ID="LbTeacher" runat="server" Text="Teacher"></asp:Label></td>
                <td><asp:DropDownList ID="DwnTeacher" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DwnTeacher_SelectedIndexChanged"></asp:DropDownList>
                    <asp:RadioButton ID="RbIndependent" runat="server" GroupName="DistType" Text="Independent" Checked="true" AutoPostBack="true" OnCheckedChanged="RbIndepParallel_CheckedChanged" />
                    <asp:RadioButton ID="RbCombined" runat="server" GroupName="DistType" Text="Combined" AutoPostBack="true" OnCheckedChanged="RbCombined_CheckedChanged" />
                    <asp:CheckBox ID="CheckBox1" runat="server" Text="Another distribution in the same class" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="LbParallelTeacher" runat="server" Text="Parallel Teacher"></asp:Label></td>
                <td><asp:DropDownList ID="InsertDwnParallelTeacher" runat="server" AutoPostBack="true" OnSelectedIndexChanged="InsertDwnParallelTeacher_SelectedIndexChanged"></asp:DropDownList>
                    <asp:TextBox ID="TxtParallelTeacher" runat="server" ReadOnly="true"></asp:TextBox>
                    <asp:TextBox ID="TxtParallelTeacherIDS" runat="server" Style="display: none"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Class</td>
                <td><asp:DropDownList ID="InsertDwnClass" runat="server"></asp:DropDownList>
                    <asp:RequiredFieldValidator ID="RFVIClass" runat="server" ControlToValidate="InsertDwnClass" InitialValue="0" ErrorMessage="*" ValidationGroup="Insert"></asp:RequiredFieldValidator>
                    Section <asp:DropDownList ID="InsertDwnSection" runat="server"></asp:DropDownList>
                    <asp:RequiredFieldValidator ID="RFVISection" runat="server" ControlToValidate="InsertDwnSection" InitialValue="0" ErrorMessage="*" ValidationGroup="Insert"></asp:RequiredFieldValidator></td>
            </tr>
            <tr>
                <td>Subject</td>
                <td><asp:DropDownList ID="InsertDwnSubject" runat="server"></asp:DropDownList>
                    <asp:RequiredFieldValidator ID="RFVISubject" runat="server" ControlToValidate="InsertDwnSubject" InitialValue="0" ErrorMessage="*" ValidationGroup="Insert"></asp:RequiredFieldValidator>
                    Periods <asp:TextBox ID="InsertPeriod" runat="server" Width="50px"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RFVIPeriod" runat="server" ControlToValidate="InsertPeriod" ErrorMessage="*" ValidationGroup="Insert"></asp:RequiredFieldValidator>
                    Lab <asp:DropDownList ID="InsertDwnLab" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td></td>
                <td>
                    <asp:Button ID="LbInsert" runat="server" Text="Insert" OnClick="LbInsert_Click" ValidationGroup="Insert" />
                    <asp:Button ID="btnclear" runat="server" Text="Clear" OnClick="btnclear_Click" CausesValidation="false" />
                    <asp:Button ID="btnDelete" runat="server" Text="Delete Unallotted" OnClick="btnDelete_Click" CausesValidation="false" OnClientClick="return confirm('Delete the teacher\'s distributions that have no periods allotted?');" />
                    <asp:Button ID="btnDeleteALL" runat="server" Text="Delete All" OnClick="btnDeleteALL_Click" CausesValidation="false" OnClientClick="return confirm('Delete all the teacher\'s distributions and their periods?');" />
                </td>
            </tr>
        </table>
        <asp:GridView ID="grdTeacherDistribution" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
            DataKeyNames="ID,ClassID,SectionID,SubjectID,LabID,GroupID,DistributionType,TeacherID,OldGroupID"
            OnRowDataBound="grdTeacherDistribution_RowDataBound" OnRowCommand="grdTeacherDistribution_RowCommand"
            OnRowEditing="grdTeacherDistribution_RowEditing" OnRowUpdating="grdTeacherDistribution_RowUpdating"
            OnRowCancelingEdit="grdTeacherDistribution_RowCancelingEdit" OnRowDeleting="grdTeacherDistribution_RowDeleting"
            OnRowCreated="grdTeacherDistribution_RowCreated" OnPageIndexChanging="grdTeacherDistribution_PageIndexChanging" EmptyDataText="No distributions">
            <Columns>
                <asp:BoundField DataField="ClassCode" HeaderText="Class" ReadOnly="true" />
                <asp:BoundField DataField="Section" HeaderText="Section" ReadOnly="true" />
                <asp:TemplateField HeaderText="Subject">
                    <ItemTemplate><asp:Label ID="lblSubject" runat="server" Text='<%# Eval("SubjectCode") %>'></asp:Label></ItemTemplate>
                    <EditItemTemplate>
                        <asp:DropDownList ID="DwnSubject" runat="server"></asp:DropDownList>
                        <asp:RequiredFieldValidator ID="RFVSubject" runat="server" ControlToValidate="DwnSubject" InitialValue="0" ErrorMessage="*" ValidationGroup="Edit"></asp:RequiredFieldValidator>
                    </EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Periods">
                    <ItemTemplate><asp:Label ID="lblPeriod" runat="server" Text='<%# Eval("Period") %>'></asp:Label></ItemTemplate>
                    <EditItemTemplate><asp:TextBox ID="Period" runat="server" Text='<%# Eval("Period") %>' Width="50px"></asp:TextBox></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Lab">
                    <ItemTemplate><asp:Label ID="lblLab" runat="server" Text='<%# Eval("Labname") %>'></asp:Label></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="DwnLab" runat="server"></asp:DropDownList></EditItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="DistributionType" HeaderText="Type" ReadOnly="true" />
                <asp:BoundField DataField="PTeachers" HeaderText="Parallel Teachers" ReadOnly="true" />
                <asp:CommandField ShowEditButton="true" ShowDeleteButton="true" ValidationGroup="Edit" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
