<%@ Page Language="C#" AutoEventWireup="true" Inherits="Fees_AssignClassTeacher" MasterPageFile="~/All.master" Title="Assign Class Teacher" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Assign Class Teacher</h3>
        <table>
            <tr>
                <td><asp:Label ID="lblBranch" runat="server" Text="Branch" Visible="false"></asp:Label></td>
                <td><asp:DropDownList ID="ddlbranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlbranch_SelectedIndexChanged"></asp:DropDownList></td>
                <td>Teacher</td>
                <td><asp:DropDownList ID="ddlTeacherid" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTeacherid_SelectedIndexChanged"></asp:DropDownList></td>
                <td>Class</td>
                <td><asp:DropDownList ID="ddlclassid" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlclassid_SelectedIndexChanged"></asp:DropDownList></td>
                <td>Incharge</td>
                <td>
                    <asp:DropDownList ID="ddInchargeID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddInchargeID_SelectedIndexChanged">
                        <asp:ListItem Value="0">All</asp:ListItem>
                        <asp:ListItem Value="Yes">Yes</asp:ListItem>
                        <asp:ListItem Value="No">No</asp:ListItem>
                    </asp:DropDownList>
                </td>
                <td><asp:Button ID="btnADD" runat="server" Text="Add New" OnClick="btnADD_Click" CausesValidation="false" /></td>
            </tr>
        </table>
        <asp:GridView ID="grdLateFesMonth" runat="server" AutoGenerateColumns="false" OnRowCommand="grdLateFesMonth_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="EmpFullName" HeaderText="Teacher" />
                <asp:BoundField DataField="Branch" HeaderText="Branch" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
                <asp:BoundField DataField="IsCT" HeaderText="Class Teacher" />
                <asp:BoundField DataField="IsIncharge" HeaderText="Incharge" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edites" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDeleteIncharge" runat="server" CommandName="DeletesIncharge" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Remove incharge?');">Remove Incharge</asp:LinkButton>
                        <asp:LinkButton ID="lnkDeleteClassSec" runat="server" CommandName="DeletesclassSec" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Remove class teacher?');">Remove Class</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" CausesValidation="false" />
            <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
            <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" CausesValidation="false" />
        </div>
        <div id="fade" runat="server" style="display: none"></div>
        <div id="light" runat="server">
            <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
            <asp:Label ID="lblMessage" runat="server"></asp:Label>
            <table>
                <tr>
                    <td>Branch</td>
                    <td><asp:DropDownList ID="ddlBranchID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranchID_SelectedIndexChanged"></asp:DropDownList></td>
                </tr>
                <tr>
                    <td>Teacher</td>
                    <td><asp:DropDownList ID="ddlTeacher" runat="server"></asp:DropDownList></td>
                </tr>
                <tr>
                    <td>Class Teacher</td>
                    <td>
                        <asp:DropDownList ID="ddlclassTeacher" runat="server">
                            <asp:ListItem Value="Yes">Yes</asp:ListItem>
                            <asp:ListItem Value="No">No</asp:ListItem>
                        </asp:DropDownList>
                    </td>
                </tr>
                <tr>
                    <td>Class</td>
                    <td><asp:DropDownList ID="ddlClass" runat="server"></asp:DropDownList></td>
                </tr>
                <tr>
                    <td>Section</td>
                    <td><asp:DropDownList ID="ddlSection" runat="server"></asp:DropDownList></td>
                </tr>
                <tr>
                    <td>Incharge</td>
                    <td>
                        <asp:DropDownList ID="ddlIncharge" runat="server">
                            <asp:ListItem Value="No">No</asp:ListItem>
                            <asp:ListItem Value="Yes">Yes</asp:ListItem>
                        </asp:DropDownList>
                    </td>
                </tr>
                <tr>
                    <td></td>
                    <td>
                        <asp:Button ID="btnSave" runat="server" Text="Assign" OnClick="btnSave_Click" />
                        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click1" CausesValidation="false" />
                    </td>
                </tr>
            </table>
        </div>
    </div>
</asp:Content>
