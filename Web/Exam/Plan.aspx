<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_Plan" MasterPageFile="~/ResultHome.master" Title="Set Exam Plan" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Set Exam Plan"></asp:Label></h3>
        <table>
            <tr>
                <td><asp:Label ID="Label1" runat="server" Text="Branch"></asp:Label></td>
                <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlbranch_SelectedIndexChanged"></asp:DropDownList></td>
                <td><asp:Label ID="lblClassGroup" runat="server" Text="Exam group"></asp:Label></td>
                <td><asp:DropDownList ID="ddlClassGroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClassGroup_SelectedIndexChanged"></asp:DropDownList></td>
                <td><asp:Label ID="lblUnit" runat="server" Text="Unit"></asp:Label></td>
                <td><asp:DropDownList ID="ddlUnit" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUnit_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
        </table>
        <div>
            <asp:Button ID="AddSubject" runat="server" Text="Add Subjects" OnClick="AddSubject_Click" />
            <asp:Button ID="btnCOPY" runat="server" Text="Copy from last year" OnClick="btnCOPY_Click" CausesValidation="false" />
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" OnClientClick="return confirm('Delete the ticked subjects?');" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        </div>
        <div>
            <asp:Label ID="lblCopyExamPlan" runat="server" Text="Copy plan of unit"></asp:Label>
            <asp:DropDownList ID="ddlCopyExamPlan" runat="server"></asp:DropDownList>
            <asp:Button ID="btnCopyExamPlan" runat="server" Text="Copy to this unit" OnClick="btnCopyExamPlan_Click" />
        </div>
        <asp:GridView ID="GridExamPlan" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" EmptyDataText="No subjects planned">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chkChild" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="SubjectName" HeaderText="Subject" />
                <asp:TemplateField HeaderText="Enter mode (M/G)">
                    <ItemTemplate><asp:TextBox ID="txtEnterMode" runat="server" Width="30px" Text='<%# Eval("EnterMode") %>'></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Add in total (Y/N)">
                    <ItemTemplate><asp:TextBox ID="txtAddInTotal" runat="server" Width="30px" Text='<%# Eval("AddInTotal") %>'></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Theory max marks">
                    <ItemTemplate><asp:TextBox ID="txtConductedTheory" runat="server" Width="50px" Text='<%# Eval("CTheoryMaxMarks") %>'></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Theory weightage %">
                    <ItemTemplate><asp:TextBox ID="txtTheoryWeightage" runat="server" Width="50px" Text='<%# Eval("WTheoryPercent") %>'></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Practical max marks">
                    <ItemTemplate><asp:TextBox ID="txtPracticalConducted" runat="server" Width="50px" Text='<%# Eval("CPracticalMaxMarks") %>'></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Practical weightage %">
                    <ItemTemplate><asp:TextBox ID="txtPracticalWeightage" runat="server" Width="50px" Text='<%# Eval("WPracticalPercent") %>'></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Theory final weightage">
                    <ItemTemplate><asp:TextBox ID="txtTFinalWeightage" runat="server" Width="50px" Text='<%# Eval("TFinalWeightage") %>'></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Practical final weightage">
                    <ItemTemplate><asp:TextBox ID="txtPFinalWeightage" runat="server" Width="50px" Text='<%# Eval("PFinalWeightage") %>'></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light1" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose1" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click1" CausesValidation="false" />
        <h4>Copy exam plan</h4>
        <asp:HiddenField ID="HiddenField1" runat="server" />
        <asp:Label ID="Label2" runat="server" Text="From year:"></asp:Label> <asp:Label ID="lblfy" runat="server"></asp:Label><br />
        <asp:Label ID="Label3" runat="server" Text="To year:"></asp:Label> <asp:Label ID="lblfy1" runat="server"></asp:Label><br />
        <asp:Label ID="Label4" runat="server" Text="Copies last year's plans into the exam groups and units of the same names this year."></asp:Label>
        <asp:Label ID="Label5" runat="server"></asp:Label><br />
        <asp:Button ID="btnCOPY1" runat="server" Text="Copy" OnClick="btnCOPY1_Click" />
    </div>
</asp:Content>
