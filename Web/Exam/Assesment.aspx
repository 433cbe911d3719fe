<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exam_Assesment" MasterPageFile="~/ResultHome.master" Title="Assesment" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Assesment</h3>
        <asp:Label ID="MsgAssesment" runat="server"></asp:Label>
        <div>
            Branch <asp:DropDownList ID="ddlBran" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBran_SelectedIndexChanged"></asp:DropDownList>
            Exam group <asp:DropDownList ID="ddlTermGroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTermGroup_SelectedIndexChanged"></asp:DropDownList>
            Term <asp:DropDownList ID="ddlTermG" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTermG_SelectedIndexChanged"></asp:DropDownList>
            <asp:Button ID="btnADD" runat="server" Text="Add New" OnClick="btnADD_Click" CausesValidation="false" />
            <asp:Button ID="btnCOPY" runat="server" Text="Copy" OnClick="btnCOPY_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="GridViewAssisment" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" OnRowCommand="GridViewAssisment_RowCommand" EmptyDataText="No assesments">
            <Columns>
                <asp:BoundField DataField="FullName" HeaderText="Exam group" />
                <asp:BoundField DataField="TermName" HeaderText="Term" />
                <asp:BoundField DataField="AssesmentName" HeaderText="Assesment" />
                <asp:BoundField DataField="ReportName" HeaderText="Report name" />
                <asp:BoundField DataField="OrderID" HeaderText="Order" />
                <asp:BoundField DataField="SubjectPassingPercent" HeaderText="Pass %" />
                <asp:BoundField DataField="Round" HeaderText="Round" />
                <asp:BoundField DataField="AnnualWtg" HeaderText="Annual weightage" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this assesment?');">Delete</asp:LinkButton>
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
        <h4>Assesment</h4>
        <asp:Label ID="lblid" runat="server" Style="display: none"></asp:Label>
        <table>
            <tr>
                <td>Branch</td>
                <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList></td>
                <td>Exam group</td>
                <td><asp:DropDownList ID="ddlCla" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Term</td>
                <td><asp:DropDownList ID="ddlTerm" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTerm_SelectedIndexChanged"></asp:DropDownList></td>
                <td>Assesment</td>
                <td><asp:DropDownList ID="ddlassesment" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Name</td>
                <td><asp:TextBox ID="txtName" runat="server"></asp:TextBox></td>
                <td>Report name</td>
                <td><asp:TextBox ID="txtReportName" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Round marks</td>
                <td>
                    <asp:DropDownList ID="ddlRoundMark" runat="server">
                        <asp:ListItem Value="YES">YES</asp:ListItem>
                        <asp:ListItem Value="NO">NO</asp:ListItem>
                    </asp:DropDownList>
                </td>
                <td>Round places</td>
                <td>
                    <asp:DropDownList ID="ddlRoundPlace" runat="server">
                        <asp:ListItem Value="0">0</asp:ListItem>
                        <asp:ListItem Value="1">1</asp:ListItem>
                        <asp:ListItem Value="2">2</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td>Subject passing %</td>
                <td><asp:TextBox ID="txtPassPercent" runat="server"></asp:TextBox></td>
                <td>Order</td>
                <td><asp:TextBox ID="txtOrder" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Best / average / sum</td>
                <td>
                    <asp:DropDownList ID="ddlBestAvgSum" runat="server">
                        <asp:ListItem Value="Sum">Sum</asp:ListItem>
                        <asp:ListItem Value="Best">Best</asp:ListItem>
                        <asp:ListItem Value="Avg">Avg</asp:ListItem>
                    </asp:DropDownList>
                </td>
                <td>Annual weightage</td>
                <td><asp:TextBox ID="txtAnnualWtg" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Add in term 2</td>
                <td>
                    <asp:DropDownList ID="ddlAddInTerm2" runat="server">
                        <asp:ListItem Value="NO">NO</asp:ListItem>
                        <asp:ListItem Value="YES">YES</asp:ListItem>
                    </asp:DropDownList>
                </td>
                <td>Add in term 3</td>
                <td>
                    <asp:DropDownList ID="ddlAddInTerm3" runat="server">
                        <asp:ListItem Value="NO">NO</asp:ListItem>
                        <asp:ListItem Value="YES">YES</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
        </table>
        <asp:Button ID="BtnAddAssesment" runat="server" Text="Save" OnClick="BtnAddAssesment_Click" />
        <asp:Button ID="BtnResetAssesment" runat="server" Text="Reset" OnClick="BtnResetAssesment_Click" CausesValidation="false" />
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
    </div>

    <div id="light1" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose1" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click1" CausesValidation="false" />
        <h4>Copy assesments</h4>
        From year: <asp:Label ID="lblfy" runat="server"></asp:Label><br />
        To year: <asp:Label ID="lblfy1" runat="server"></asp:Label><br />
        Copies last year's assesments into this year's exam groups of the same names.<br />
        <asp:Button ID="btnCOPY1" runat="server" Text="Copy" OnClick="btnCOPY1_Click" />
    </div>
</asp:Content>
