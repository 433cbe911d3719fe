<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_AttGrading" MasterPageFile="~/ResultHome.master" Title="Attendance Grading" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:UpdatePanel ID="UpdatePanel" runat="server" UpdateMode="Always">
        <ContentTemplate>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Attendance Grading"></asp:Label></h3>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <div>
            <asp:Button ID="btnADD" runat="server" Text="Add New" OnClick="btnADD_Click" CausesValidation="false" />
            <asp:Button ID="btnCOPY2" runat="server" Text="Copy" OnClick="btnCOPY2_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="GradingGrid" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" OnRowCommand="GradingGrid_RowCommand" EmptyDataText="No grades">
            <Columns>
                <asp:BoundField DataField="Grade" HeaderText="Grade" />
                <asp:BoundField DataField="FromPer" HeaderText="From %" />
                <asp:BoundField DataField="ToPer" HeaderText="To %" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this grade?');">Delete</asp:LinkButton>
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
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Attendance grade</h4>
        <asp:HiddenField ID="HDID" runat="server" />
        <table>
            <tr>
                <td><asp:Label ID="lblFrom" runat="server" Text="From %"></asp:Label></td>
                <td><asp:TextBox ID="txtFrom" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblTo" runat="server" Text="To %"></asp:Label></td>
                <td><asp:TextBox ID="txtTo" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblGrade" runat="server" Text="Grade"></asp:Label></td>
                <td><asp:TextBox ID="txtGrade" runat="server"></asp:TextBox></td>
            </tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnRest" runat="server" Text="Reset" OnClick="btnRest_Click" CausesValidation="false" />
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
    </div>

    <div id="light1" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose1" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click1" CausesValidation="false" />
        <h4>Copy attendance grades</h4>
        <asp:HiddenField ID="HiddenField1" runat="server" />
        <asp:Label ID="Label3" runat="server" Text="From year:"></asp:Label> <asp:Label ID="lblfy" runat="server"></asp:Label><br />
        <asp:Label ID="Label4" runat="server" Text="To year:"></asp:Label> <asp:Label ID="lblfy1" runat="server"></asp:Label><br />
        <asp:Label ID="Label5" runat="server" Text="Copies last year's grades into this year."></asp:Label>
        <asp:Label ID="Label6" runat="server"></asp:Label><br />
        <asp:Button ID="btnCOPY1" runat="server" Text="Copy" OnClick="btnCOPY1_Click" />
    </div>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdateProgress ID="UpdateProgress2" runat="server" AssociatedUpdatePanelID="UpdatePanel">
        <ProgressTemplate>Please wait...</ProgressTemplate>
    </asp:UpdateProgress>
</asp:Content>
