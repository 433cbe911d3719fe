<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_AdmissionCategory" MasterPageFile="~/All.master" Title="Admission Category" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblErrormsg" runat="server"></asp:Label>
    <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Admission Category"></asp:Label></h3>
        <div>
            <asp:Button ID="btnAddnew" runat="server" Text="Add New" OnClick="btnAddnew_Click" CausesValidation="false" />
            Search: <asp:TextBox ID="txtSearchDate" runat="server"></asp:TextBox>
            <asp:ImageButton ID="imgbtnSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="imgbtnSearch_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdShowAdmCat" runat="server" AutoGenerateColumns="false" OnRowCommand="grdShowAllGatePassStudent_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="ShortName" HeaderText="Short Name" />
                <asp:BoundField DataField="FullName" HeaderText="Full Name" />
                <asp:BoundField DataField="IsCreativeNeed" HeaderText="Certificate Needed" />
                <asp:BoundField DataField="ValidityFor" HeaderText="Validity (months)" />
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
            <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4><asp:Label ID="lblShowPageName" runat="server" Text="Admission Category"></asp:Label></h4>
        <asp:HiddenField ID="HiddenID" runat="server" />
        <table>
            <tr>
                <td>Short Name</td>
                <td><asp:TextBox ID="txtShortName" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Full Name</td>
                <td><asp:TextBox ID="txtFullName" runat="server" Width="300px"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Certificate Needed</td>
                <td>
                    <asp:DropDownList ID="ddlFY" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlFY_SelectedIndexChanged">
                        <asp:ListItem Value="0">No</asp:ListItem>
                        <asp:ListItem Value="1">Yes</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
        </table>
        <div id="divValidityFor" runat="server" visible="false">
            Validity For
            <asp:DropDownList ID="ddlFYID" runat="server">
                <asp:ListItem Value="0">--Select--</asp:ListItem>
                <asp:ListItem Value="6">6 Months</asp:ListItem>
                <asp:ListItem Value="12">1 Year</asp:ListItem>
                <asp:ListItem Value="24">2 Years</asp:ListItem>
                <asp:ListItem Value="36">3 Years</asp:ListItem>
            </asp:DropDownList>
        </div>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
            <asp:Button ID="btnPrint" runat="server" Text="Print" Visible="false" OnClientClick="window.print(); return false;" />
            <asp:Button ID="btnSearch" runat="server" Text="Search Student" OnClick="btnSearch_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
    </div>

    <div id="Div1" runat="server" class="white_content">
        <asp:ImageButton ID="ImgCloseDiv" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="ImgCloseDiv_Click" CausesValidation="false" />
        <h4>Search student</h4>
        Mobile / father's name: <asp:TextBox ID="txtSarchFatherName" runat="server"></asp:TextBox>
        <asp:ImageButton ID="imgbtnSearchAdmnoNo" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="imgbtnSearchAdmnoNo_Click" CausesValidation="false" />
        <asp:GridView ID="grdShowAllStudent" runat="server" AutoGenerateColumns="true"></asp:GridView>
    </div>
</asp:Content>
