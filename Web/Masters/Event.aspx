<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_Event" MasterPageFile="~/All.master" Title="Feedback Questions" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
    <script type="text/javascript">
        // Scripts the page registers: the tab to show again after a save, and the report viewer for a question's print.
        function OnClickLbrad(tab) { }
        function Redirecttoviewer(url) { window.open(url, '_blank'); }
    </script>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblErrorMsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Feedback Questions</h3>
        <div>
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
            Class <asp:DropDownList ID="ddlClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass_SelectedIndexChanged"></asp:DropDownList>
            Section <asp:DropDownList ID="ddlSection" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSection_SelectedIndexChanged"></asp:DropDownList>
            <asp:Label ID="lblBranchID" runat="server" Style="display: none"></asp:Label>
        </div>
        <asp:GridView ID="grdEventShow" runat="server" AutoGenerateColumns="false" OnRowCommand="grdEventShow_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="GroupName" HeaderText="Group" />
                <asp:BoundField DataField="QuesOrder" HeaderText="Order" />
                <asp:BoundField DataField="FeedbackQuestion" HeaderText="Question" />
                <asp:BoundField DataField="QuestionType" HeaderText="Type" />
                <asp:BoundField DataField="Responses" HeaderText="Answers" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edites" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this record?');">Delete</asp:LinkButton>
                        <asp:Button ID="btnPrint" runat="server" Text="Print" CommandName="Printes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Feedback Question</h4>
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <asp:TextBox ID="txtTabHidden" runat="server" Style="display: none"></asp:TextBox>
        <table>
            <tr>
                <td>Group</td>
                <td><asp:DropDownList ID="ddlGroup" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Type</td>
                <td><asp:RadioButton ID="rbRate" runat="server" GroupName="QuestionType" Text="Rating" Checked="true" />
                    <asp:RadioButton ID="rbDesc" runat="server" GroupName="QuestionType" Text="Descriptive" />
                    <asp:RadioButton ID="rbYesNo" runat="server" GroupName="QuestionType" Text="Yes / No" /></td>
            </tr>
            <tr>
                <td>Question</td>
                <td><asp:TextBox ID="txtQuestion" runat="server" TextMode="MultiLine" Rows="2" Columns="50"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblOpt1" runat="server" Text="Option 1"></asp:Label></td>
                <td><asp:TextBox ID="txtOpt1" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblOpt2" runat="server" Text="Option 2"></asp:Label></td>
                <td><asp:TextBox ID="txtOpt2" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblOpt3" runat="server" Text="Option 3"></asp:Label></td>
                <td><asp:TextBox ID="txtOpt3" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblOpt4" runat="server" Text="Option 4"></asp:Label></td>
                <td><asp:TextBox ID="txtOpt4" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblOpt5" runat="server" Text="Option 5"></asp:Label></td>
                <td><asp:TextBox ID="txtOpt5" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Order</td>
                <td><asp:TextBox ID="txtOrder" runat="server" Width="60px"></asp:TextBox></td>
            </tr>
            <tr>
                <td></td>
                <td>
                    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                    <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
                </td>
            </tr>
        </table>
    </div>
</asp:Content>
