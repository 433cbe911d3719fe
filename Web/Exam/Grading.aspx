<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_Grading" MasterPageFile="~/ResultHome.master" Title="Grading System" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Grading System</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlBran" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBran_SelectedIndexChanged"></asp:DropDownList>
            Group: <asp:DropDownList ID="ddlClassGroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClassGroup_SelectedIndexChanged"></asp:DropDownList>
            Copy to: <asp:DropDownList ID="ddlCopyExamClass" runat="server"></asp:DropDownList>
            <asp:Button ID="btnCopy" runat="server" Text="Copy" OnClick="btnCopy_Click" CausesValidation="false" />
            <asp:Button ID="btnADD" runat="server" Text="Add New" OnClick="btnADD_Click" CausesValidation="false" />
            <asp:Button ID="btnCOPY2" runat="server" Text="Copy from last year" OnClick="btnCOPY2_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="GradingGrid" runat="server" AutoGenerateColumns="false" OnRowCommand="GradingGrid_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="GroupName" HeaderText="Group" />
                <asp:BoundField DataField="Grade" HeaderText="Grade" />
                <asp:BoundField DataField="FromPer" HeaderText="From %" />
                <asp:BoundField DataField="ToPer" HeaderText="To %" />
                <asp:BoundField DataField="GradePoints" HeaderText="Grade points" />
                <asp:BoundField DataField="Performance" HeaderText="Performance" />
                <asp:BoundField DataField="PassFail" HeaderText="Status" />
                <asp:BoundField DataField="ExamFinalRemarks" HeaderText="Remarks" />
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
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Grade</h4>
        <asp:Label ID="lblId" runat="server" style="display:none"></asp:Label>
        <table>
            <tr>
                <td>Branch</td>
                <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblCla" runat="server" Text="Class Group"></asp:Label></td>
                <td><asp:DropDownList ID="ddlCla" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Grade</td>
                <td><asp:TextBox ID="txtGrade" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Grade points</td>
                <td><asp:TextBox ID="txtGradePoint" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>From %</td>
                <td><asp:TextBox ID="txtFrom" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>To %</td>
                <td><asp:TextBox ID="txtTo" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Performance</td>
                <td><asp:DropDownList ID="ddlPerformance" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Status</td>
                <td>
                    <asp:DropDownList ID="ddlstatus" runat="server">
                        <asp:ListItem Value="0" Text="Select"></asp:ListItem>
                        <asp:ListItem Value="PASS" Text="PASS"></asp:ListItem>
                        <asp:ListItem Value="FAIL" Text="FAIL"></asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td>Final remarks</td>
                <td><asp:TextBox ID="txtExamfinalRemarks" runat="server" Width="300px"></asp:TextBox></td>
            </tr>
            <tr>
                <td></td>
                <td>
                    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                    <asp:Button ID="btnRest" runat="server" Text="Reset" OnClick="btnRest_Click" CausesValidation="false" />
                </td>
            </tr>
        </table>
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
    </div>

    <div id="light1" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose1" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click1" CausesValidation="false" />
        <h4>Copy grades</h4>
        From year: <asp:Label ID="lblfy" runat="server"></asp:Label><br />
        To year: <asp:Label ID="lblfy1" runat="server"></asp:Label><br />
        <asp:Button ID="btnCOPY1" runat="server" Text="Copy" OnClick="btnCOPY1_Click" />
    </div>
</asp:Content>
