<%@ Page Language="C#" AutoEventWireup="true" Inherits="Library_FineCharge" MasterPageFile="~/LibraryHome.master" Title="Fine Charge" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 25%; width: 50%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
    <asp:Label ID="lblGridMsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Fine Charge"></asp:Label></h3>
        <div>
            For:
            <asp:DropDownList ID="ddlForwhom" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlEntity_SelectedIndexChanged">
                <asp:ListItem Value="Student">Student</asp:ListItem>
                <asp:ListItem Value="Employee">Employee</asp:ListItem>
            </asp:DropDownList>
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdAddFineCharg" runat="server" AutoGenerateColumns="false" OnRowCommand="grdAddFineCharg_RowCommand" DataKeyNames="ID" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="ForWhom" HeaderText="For" />
                <asp:BoundField DataField="Days" HeaderText="Days" />
                <asp:BoundField DataField="LateFinePerDay" HeaderText="Late Fine / Day" />
                <asp:BoundField DataField="FY" HeaderText="Session" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edites" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this record?');">Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text=""></asp:Label>
            <asp:ImageButton ID="btnPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" CausesValidation="false" />
            <asp:ImageButton ID="btnNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNoGo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <asp:Panel ID="Panel1" runat="server" DefaultButton="btnSave">
            <table>
                <tr>
                    <td>For</td>
                    <td>
                        <asp:RadioButton ID="RbStudent" runat="server" GroupName="ForWhom" Text="Student" Checked="true" />
                        <asp:RadioButton ID="RbEmployee" runat="server" GroupName="ForWhom" Text="Employee" />
                    </td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblDays" runat="server" Text="Days"></asp:Label></td>
                    <td><asp:TextBox ID="txtDays" runat="server"></asp:TextBox></td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblLateFinePerDay" runat="server" Text="Late Fine Per Day"></asp:Label></td>
                    <td><asp:TextBox ID="txtLateFinePerDay" runat="server"></asp:TextBox></td>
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
