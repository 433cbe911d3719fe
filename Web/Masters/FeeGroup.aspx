<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_FeeGroup" MasterPageFile="~/All.master" Title="Fee Group" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Fee Group"></asp:Label></h3>
        <div>
            Branch: <asp:DropDownList ID="ddlBran" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBran_SelectedIndexChanged"></asp:DropDownList>
            Search: <asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" CausesValidation="false" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
            <asp:Button ID="btnADD" runat="server" Text="Add New" OnClick="btnADD_Click" CausesValidation="false" />
            <asp:Button ID="btnGCopy" runat="server" Text="Copy Last Year's Groups" OnClick="btnGCopy_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdMaster" runat="server" AutoGenerateColumns="false" OnRowCommand="grdMaster_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="Branch" HeaderText="Branch" />
                <asp:BoundField DataField="ShortName" HeaderText="Short Name" />
                <asp:BoundField DataField="FullName" HeaderText="Full Name" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edite" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this record?');">Delete</asp:LinkButton>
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
        <h4>Fee Group</h4>
        <asp:HiddenField ID="hddID" runat="server" />
        <table>
            <tr>
                <td>Branch</td>
                <td><asp:DropDownList ID="ddlBranch" runat="server" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Short Name</td>
                <td><asp:TextBox ID="txtshortName" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Full Name</td>
                <td><asp:TextBox ID="txtfullname" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td></td>
                <td>
                    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                    <asp:Button ID="btnReset1" runat="server" Text="Reset" OnClick="btnReset_Click1" CausesValidation="false" />
                </td>
            </tr>
        </table>
    </div>
    <div id="light1" runat="server" class="white_content">
        <asp:ImageButton ID="imgCopy" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgCopy_Click1" CausesValidation="false" />
        <h4>Copy Fee Groups</h4>
        <table>
            <tr>
                <td>From Year</td>
                <td><asp:Label ID="lblfy" runat="server"></asp:Label></td>
            </tr>
            <tr>
                <td>To Year</td>
                <td><asp:Label ID="lblCfy" runat="server"></asp:Label></td>
            </tr>
            <tr>
                <td></td>
                <td><asp:Button ID="btnCOPY1" runat="server" Text="COPY" OnClick="btnCOPY1_Click" /></td>
            </tr>
        </table>
    </div>
</asp:Content>
