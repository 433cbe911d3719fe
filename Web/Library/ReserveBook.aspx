<%@ Page Language="C#" AutoEventWireup="true" Inherits="Library_ReserveBook" MasterPageFile="~/LibraryHome.master" Title="Reserve Book" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Reserve Book"></asp:Label></h3>
        <div>
            Book / Access No.: <asp:TextBox ID="txtSearch" runat="server" AutoPostBack="true" OnTextChanged="txtSearch_TextChanged"></asp:TextBox>
            Author: <asp:TextBox ID="txtSearchAuth" runat="server"></asp:TextBox>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblGridMsg" runat="server"></asp:Label>
        <asp:GridView ID="GridViewBookReserve" runat="server" AutoGenerateColumns="false" EmptyDataText="No records" OnRowCommand="grdAddBook_RowCommand">
            <Columns>
                <asp:BoundField DataField="BookTitle" HeaderText="Book" />
                <asp:BoundField DataField="AccessNO" HeaderText="Access No." />
                <asp:BoundField DataField="AuthorName" HeaderText="Author" />
                <asp:BoundField DataField="PublisherName" HeaderText="Publisher" />
                <asp:BoundField DataField="Status" HeaderText="Status" />
                <asp:BoundField DataField="Reserved" HeaderText="Reserved" />
                <asp:BoundField DataField="AvailableDate" HeaderText="Available On" />
                <asp:BoundField DataField="ReserveRemarks" HeaderText="Remarks" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkReserve" runat="server" CommandName="Edites" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Reserve</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this book?');">Delete</asp:LinkButton>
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
        <table>
            <tr>
                <td><asp:Label ID="Label1" runat="server" Text="Book:"></asp:Label></td>
                <td><asp:TextBox ID="txtBookname" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="Label36" runat="server" Text="Author:"></asp:Label></td>
                <td><asp:TextBox ID="txtAuthor" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="Label3" runat="server" Text="Book ID:"></asp:Label></td>
                <td><asp:TextBox ID="txtID" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="Label37" runat="server" Text="Publisher:"></asp:Label></td>
                <td><asp:TextBox ID="txtPublisher" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="Available" runat="server" Text="Reservation:"></asp:Label></td>
                <td><asp:DropDownList ID="ddlAvailable" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlAvailable_SelectedIndexChanged">
                        <asp:ListItem Text="Reserve" Value="0"></asp:ListItem>
                        <asp:ListItem Text="Cancel Reservation" Value="1"></asp:ListItem>
                    </asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblAvailableDate" runat="server" Text="Reserved till (dd/MM/yyyy):"></asp:Label></td>
                <td><asp:TextBox ID="txtAvailableDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtAvailableDate" Format="dd/MM/yyyy" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="Label2" runat="server" Text="Remarks:"></asp:Label></td>
                <td><asp:TextBox ID="txtRemarks1" runat="server" TextMode="MultiLine"></asp:TextBox></td>
            </tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
    </div>
</asp:Content>
