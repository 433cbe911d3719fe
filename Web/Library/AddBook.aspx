<%@ Page Language="C#" AutoEventWireup="true" Inherits="Library_AddBook" MasterPageFile="~/LibraryHome.master" Title="Add Books" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 10%; width: 80%; max-height: 90%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
    <asp:Label ID="lblGridMsg" runat="server"></asp:Label>
    <asp:HiddenField ID="lblInstututeType" runat="server" />
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Add Books"></asp:Label></h3>
        <div>
            <asp:Label ID="Label1" runat="server" Text="Type"></asp:Label>
            <asp:DropDownList ID="ddltypesearch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddltypesearch_SelectedIndexChanged"></asp:DropDownList>
            Title / Access No.: <asp:TextBox ID="txtSearch" runat="server" AutoPostBack="true" OnTextChanged="txtSearch_TextChanged"></asp:TextBox>
            Author: <asp:TextBox ID="txtSearchAuth" runat="server"></asp:TextBox>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" CausesValidation="false" />
        </div>
        <div>
            <asp:RadioButton ID="rbAll" runat="server" GroupName="BookStatus" Checked="true" AutoPostBack="true" OnCheckedChanged="rbAll_CheckedChanged" /><asp:Label ID="lblAll" runat="server" Text="All"></asp:Label>
            <asp:RadioButton ID="rbAvail" runat="server" GroupName="BookStatus" AutoPostBack="true" OnCheckedChanged="rbAvail_CheckedChanged" /><asp:Label ID="lblAvail" runat="server" Text="Available"></asp:Label>
            <asp:RadioButton ID="rbIssue" runat="server" GroupName="BookStatus" AutoPostBack="true" OnCheckedChanged="rbIssue_CheckedChanged" /><asp:Label ID="lblIssue" runat="server" Text="Issued"></asp:Label>
            <asp:RadioButton ID="rbScrap" runat="server" GroupName="BookStatus" AutoPostBack="true" OnCheckedChanged="rbScrap_CheckedChanged" /><asp:Label ID="lblScrap" runat="server" Text="Scrap"></asp:Label>
            <asp:RadioButton ID="rbLost" runat="server" GroupName="BookStatus" AutoPostBack="true" OnCheckedChanged="rbLost_CheckedChanged" /><asp:Label ID="lbLost" runat="server" Text="Lost"></asp:Label>
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdAddBook" runat="server" AutoGenerateColumns="false" OnRowCommand="grdAddBook_RowCommand" DataKeyNames="ID" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="AccessNO" HeaderText="Access No." />
                <asp:BoundField DataField="BookCode" HeaderText="Book Code" />
                <asp:BoundField DataField="BookTitle" HeaderText="Title" />
                <asp:BoundField DataField="AuthorName" HeaderText="Author" />
                <asp:BoundField DataField="TypeName" HeaderText="Type" />
                <asp:BoundField DataField="PublisherName" HeaderText="Publisher" />
                <asp:BoundField DataField="RackName" HeaderText="Rack" />
                <asp:BoundField DataField="Status" HeaderText="Status" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edites" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this record?');">Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="btnPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="btnPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="btnNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="btnNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNoGo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <asp:Label ID="lblgetName" runat="server" Text="Book"></asp:Label>
        <asp:Panel ID="Panel1" runat="server" DefaultButton="btnSave">
            <table>
                <tr>
                    <td><asp:Label ID="Label2" runat="server" Text="Course"></asp:Label></td>
                    <td><asp:DropDownList ID="ddlcourse" runat="server"></asp:DropDownList></td>
                    <td><asp:Label ID="Label3" runat="server" Text="Stream"></asp:Label></td>
                    <td><asp:DropDownList ID="ddlStream" runat="server"></asp:DropDownList></td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblBookCode" runat="server" Text="Book Code"></asp:Label></td>
                    <td><asp:TextBox ID="txtBookCode" runat="server"></asp:TextBox></td>
                    <td><asp:Label ID="lblAccessNo" runat="server" Text="Access No."></asp:Label></td>
                    <td><asp:TextBox ID="txtAccessNo" runat="server"></asp:TextBox></td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblNo" runat="server" Text="No. of Copies"></asp:Label></td>
                    <td><asp:TextBox ID="txtno" runat="server" Text="1"></asp:TextBox></td>
                    <td><asp:Label ID="lblBarCode" runat="server" Text="Bar Code"></asp:Label></td>
                    <td><asp:TextBox ID="txtBarCode" runat="server"></asp:TextBox></td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblTitle" runat="server" Text="Title"></asp:Label></td>
                    <td><asp:DropDownList ID="DDLTitle" runat="server"></asp:DropDownList></td>
                    <td><asp:Label ID="lblAuthor" runat="server" Text="Author"></asp:Label></td>
                    <td><asp:DropDownList ID="DDLAuthor" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DDLAuthor_SelectedIndexChanged"></asp:DropDownList></td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblCoAuthors" runat="server" Text="Co-Authors"></asp:Label></td>
                    <td><asp:TextBox ID="txtCoAuthors" runat="server"></asp:TextBox></td>
                    <td><asp:Label ID="lblType" runat="server" Text="Type"></asp:Label></td>
                    <td><asp:DropDownList ID="DDLType" runat="server"></asp:DropDownList></td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblEdition" runat="server" Text="Edition"></asp:Label></td>
                    <td><asp:DropDownList ID="DDLEdition" runat="server"></asp:DropDownList></td>
                    <td><asp:Label ID="lblVolume" runat="server" Text="Volume"></asp:Label></td>
                    <td><asp:DropDownList ID="DDLVolume" runat="server"></asp:DropDownList></td>
                </tr>
                <tr>
                    <td><asp:Label ID="LblSource" runat="server" Text="Source"></asp:Label></td>
                    <td><asp:DropDownList ID="DDLSource" runat="server"></asp:DropDownList></td>
                    <td><asp:Label ID="lblPublisher" runat="server" Text="Publisher"></asp:Label></td>
                    <td><asp:DropDownList ID="DDLPublisher" runat="server"></asp:DropDownList></td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblPublished" runat="server" Text="Publish Year"></asp:Label></td>
                    <td><asp:TextBox ID="txtpublished" runat="server"></asp:TextBox></td>
                    <td><asp:Label ID="lblPageno" runat="server" Text="No. of Pages"></asp:Label></td>
                    <td><asp:TextBox ID="txtPageno" runat="server"></asp:TextBox></td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblBookYear" runat="server" Text="Book Year"></asp:Label></td>
                    <td><asp:TextBox ID="txtBookYear" runat="server"></asp:TextBox></td>
                    <td><asp:Label ID="lblClassNo" runat="server" Text="Class No."></asp:Label></td>
                    <td><asp:TextBox ID="txtClassNo" runat="server"></asp:TextBox></td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblBillNo" runat="server" Text="Bill No."></asp:Label></td>
                    <td><asp:TextBox ID="txtBillNo" runat="server"></asp:TextBox></td>
                    <td><asp:Label ID="lblRefernce" runat="server" Text="Reference"></asp:Label></td>
                    <td>
                        <asp:DropDownList ID="DDLReference" runat="server">
                            <asp:ListItem Value="No">No</asp:ListItem>
                            <asp:ListItem Value="Yes">Yes</asp:ListItem>
                        </asp:DropDownList>
                    </td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblRack" runat="server" Text="Rack"></asp:Label></td>
                    <td><asp:DropDownList ID="DDLRack" runat="server"></asp:DropDownList></td>
                    <td><asp:Label ID="lblCategory" runat="server" Text="Category"></asp:Label></td>
                    <td><asp:DropDownList ID="DDLCategory" runat="server"></asp:DropDownList></td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblLanguage" runat="server" Text="Language"></asp:Label></td>
                    <td><asp:DropDownList ID="DDLLanguage" runat="server"></asp:DropDownList></td>
                    <td><asp:Label ID="lblSubject" runat="server" Text="Subject"></asp:Label></td>
                    <td><asp:DropDownList ID="DDLSubject" runat="server"></asp:DropDownList></td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblISBNNo" runat="server" Text="ISBN"></asp:Label></td>
                    <td><asp:TextBox ID="txtISBNNo" runat="server"></asp:TextBox></td>
                    <td><asp:Label ID="lblIssuable" runat="server" Text="Issuable"></asp:Label></td>
                    <td>
                        <asp:DropDownList ID="DDLIssuable" runat="server">
                            <asp:ListItem Value="Yes">Yes</asp:ListItem>
                            <asp:ListItem Value="No">No</asp:ListItem>
                        </asp:DropDownList>
                    </td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblWithCd" runat="server" Text="CD with Book"></asp:Label></td>
                    <td>
                        <asp:DropDownList ID="DDLWithCd" runat="server">
                            <asp:ListItem Value="No">No</asp:ListItem>
                            <asp:ListItem Value="Yes">Yes</asp:ListItem>
                        </asp:DropDownList>
                    </td>
                    <td><asp:Label ID="lblPurchaseRate" runat="server" Text="Purchase Rate"></asp:Label></td>
                    <td><asp:TextBox ID="txtPurchaseRate" runat="server"></asp:TextBox></td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblPurchaseDate" runat="server" Text="Purchase Date"></asp:Label></td>
                    <td>
                        <asp:TextBox ID="txtPurchaseDate" runat="server"></asp:TextBox>
                        <ajaxToolkit:CalendarExtender ID="CalIssueDate" runat="server" TargetControlID="txtPurchaseDate" Format="dd/MM/yyyy" />
                    </td>
                    <td><asp:Label ID="lblStatus" runat="server" Text="Status" Visible="false"></asp:Label></td>
                    <td>
                        <asp:DropDownList ID="DDLStatus" runat="server" Visible="false">
                            <asp:ListItem Value="Available">Available</asp:ListItem>
                            <asp:ListItem Value="Issued">Issued</asp:ListItem>
                            <asp:ListItem Value="Lost">Lost</asp:ListItem>
                            <asp:ListItem Value="Scrap">Scrap</asp:ListItem>
                        </asp:DropDownList>
                    </td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblScrapdate" runat="server" Text="Scrap Date" Visible="false"></asp:Label></td>
                    <td>
                        <asp:TextBox ID="txtScrapDate" runat="server" Visible="false"></asp:TextBox>
                        <ajaxToolkit:CalendarExtender ID="CalendarScrap" runat="server" TargetControlID="txtScrapDate" Format="dd/MM/yyyy" />
                    </td>
                    <td><asp:Label ID="lblLost" runat="server" Text="Lost By" Visible="false"></asp:Label></td>
                    <td><asp:TextBox ID="txtLost" runat="server" Visible="false"></asp:TextBox></td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblRemarks" runat="server" Text="Remarks" Visible="false"></asp:Label></td>
                    <td colspan="3"><asp:TextBox ID="txtRemarks" runat="server" Visible="false"></asp:TextBox></td>
                </tr>
            </table>
            <asp:Label ID="lblMessage" runat="server"></asp:Label>
            <div>
                <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
            </div>
        </asp:Panel>
    </div>
</asp:Content>
