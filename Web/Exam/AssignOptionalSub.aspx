<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_AssignOptionalSub" MasterPageFile="~/ResultHome.master" Title="Assign Optional Subject" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblMsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Assign Optional Subject</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList>
            Class: <asp:DropDownList ID="ddlClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass_SelectedIndexChanged"></asp:DropDownList>
            Subject: <asp:DropDownList ID="ddlSubject" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubject_SelectedIndexChanged"></asp:DropDownList>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" OnClientClick="return confirm('Remove the subject from the ticked students?');" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="GridOptionalSubject" runat="server" AutoGenerateColumns="false" DataKeyNames="AdmissionID,ID" ShowHeaderWhenEmpty="true" EmptyDataText="No students">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate><asp:CheckBox ID="chkChild" runat="server" Checked='<%# Convert.ToInt32(Eval("Assigned")) == 1 %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="AdmissionNo" HeaderText="Admission No" />
                <asp:BoundField DataField="StudentName" HeaderText="Student Name" />
            </Columns>
        </asp:GridView>
        <div>
            Total Students: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            Assigned: <asp:Label ID="lblAssingStudent" runat="server" Text="0"></asp:Label>
        </div>
    </div>
</asp:Content>
