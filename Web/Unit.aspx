<%@ Page Language="C#" AutoEventWireup="true" Inherits="Unit" MasterPageFile="~/ResultHome.master" Title="Unit" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Unit</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlBran" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBran_SelectedIndexChanged"></asp:DropDownList>
            Exam group: <asp:DropDownList ID="ddlexamgroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlexamgroup_SelectedIndexChanged"></asp:DropDownList>
            Term: <asp:DropDownList ID="ddlTermG" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTermG_SelectedIndexChanged"></asp:DropDownList>
            Unit: <asp:TextBox ID="txtSearchUnitName" runat="server"></asp:TextBox>
            <asp:ImageButton ID="btnSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="btnSearch_Click" CausesValidation="false" />
        </div>
        <div>
            Copy the group's units to: <asp:DropDownList ID="ddlexamgroupCopy" runat="server"></asp:DropDownList>
            <asp:Button ID="btnExamGroupCopy" runat="server" Text="Copy" OnClick="ExamGroupCopy_Click" CausesValidation="false" />
            <asp:Button ID="btnADD" runat="server" Text="Add New" OnClick="btnADD_Click" CausesValidation="false" />
            <asp:Button ID="btnCOPY" runat="server" Text="Copy" OnClick="btnCOPY_Click" CausesValidation="false" ToolTip="Copy from last year" />
        </div>
        <asp:GridView ID="GridViewUnit" runat="server" AutoGenerateColumns="false" OnRowCommand="GridViewUnit_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="ExamGroup" HeaderText="Exam group" />
                <asp:BoundField DataField="TermName" HeaderText="Term" />
                <asp:BoundField DataField="AssesmentName" HeaderText="Assessment" />
                <asp:BoundField DataField="UnitName" HeaderText="Unit" />
                <asp:BoundField DataField="AddInTotal" HeaderText="Add in total" />
                <asp:BoundField DataField="Round" HeaderText="Round" />
                <asp:BoundField DataField="RoundPlace" HeaderText="Round place" />
                <asp:BoundField DataField="Orderid" HeaderText="Order" />
                <asp:BoundField DataField="PublishDate" HeaderText="Publish date" />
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
        <h4>Unit</h4>
        <asp:Label ID="lblID" runat="server" style="display:none"></asp:Label>
        <table>
            <tr>
                <td>Branch</td>
                <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlbranch_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Exam group</td>
                <td><asp:DropDownList ID="ddlExamClassGroupID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlExamClassGroupID_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Term</td>
                <td><asp:DropDownList ID="ddlTerm" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTerm_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Assessment</td>
                <td><asp:DropDownList ID="ddlAssesment" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlAssesment_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Unit name</td>
                <td><asp:TextBox ID="txtUnit" runat="server" MaxLength="200"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Add in total</td>
                <td>
                    <asp:DropDownList ID="ddlAddTotal" runat="server">
                        <asp:ListItem Value="Y">Y</asp:ListItem>
                        <asp:ListItem Value="N">N</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td>Round marks</td>
                <td>
                    <asp:DropDownList ID="ddlRoundMark" runat="server">
                        <asp:ListItem Value="Yes">Yes</asp:ListItem>
                        <asp:ListItem Value="No">No</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td>Round place</td>
                <td>
                    <asp:DropDownList ID="ddlRoundPlace" runat="server">
                        <asp:ListItem Value="0">0</asp:ListItem>
                        <asp:ListItem Value="1">1</asp:ListItem>
                        <asp:ListItem Value="2">2</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td>Order</td>
                <td><asp:TextBox ID="txtOrder" runat="server" Width="60px" Text="1"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Fee paid up to month</td>
                <td><asp:DropDownList ID="ddlfeepaiduptomonth" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Publish date</td>
                <td>
                    <asp:TextBox ID="txtpubDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="txtpubDate_CalendarExtender" runat="server" TargetControlID="txtpubDate" Format="dd/MM/yyyy" />
                </td>
            </tr>
        </table>
        <asp:Button ID="btnSaveUnit" runat="server" Text="Save" OnClick="btnSaveUnit_Click" />
        <asp:Button ID="btnResetUnit" runat="server" Text="Reset" OnClick="btnResetUnit_Click" CausesValidation="false" />
        <asp:Label ID="lblUnitMassage" runat="server"></asp:Label>
    </div>

    <div id="light1" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose1" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click1" CausesValidation="false" />
        <h4>Copy units from last year</h4>
        From <asp:Label ID="lblfy" runat="server"></asp:Label> to <asp:Label ID="lblfy1" runat="server"></asp:Label>
        <asp:Button ID="btnCOPY1" runat="server" Text="Copy" OnClick="btnCOPY1_Click" CausesValidation="false" />
    </div>
</asp:Content>
