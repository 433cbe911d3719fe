<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_ExamClassGroup" MasterPageFile="~/ResultHome.master" Title="Exam Group Class" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblmsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Exam Group Class</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList>
            Exam Group: <asp:DropDownList ID="ddlExamClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlExamClass_SelectedIndexChanged"></asp:DropDownList>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnCOPY" runat="server" Text="Copy" OnClick="btnCOPY_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="GridExamGroupClass" runat="server" AutoGenerateColumns="false" DataKeyNames="ID,ClassID,SectionID" ShowHeaderWhenEmpty="true" EmptyDataText="No classes">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate><asp:CheckBox ID="ChkChild" runat="server" Checked='<%# Convert.ToInt32(Eval("Checked")) == 1 %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
                <asp:BoundField DataField="ExamGroup" HeaderText="Exam Group" />
            </Columns>
        </asp:GridView>
        <div>Total Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label></div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light1" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click1" CausesValidation="false" />
        <h4>Copy Exam Group Classes</h4>
        From <asp:Label ID="lblfy" runat="server"></asp:Label> to <asp:Label ID="lblfy1" runat="server"></asp:Label>
        <asp:Button ID="btnCOPY1" runat="server" Text="Copy" OnClick="btnCOPY1_Click" CausesValidation="false" />
    </div>
</asp:Content>
