<%@ Page Language="C#" AutoEventWireup="true" Inherits="CreateFinancialYear" MasterPageFile="~/All.master" Title="Create Financial Year" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Create Financial Year"></asp:Label></h3>
        <asp:Panel ID="panelShowFee" runat="server">
            <asp:Label ID="Label1" runat="server" Text="New session:"></asp:Label>
            <asp:Label ID="Label2" runat="server"></asp:Label>
            <p><asp:Label ID="lblBranchID" runat="server" Text="Branches to open the new session for:"></asp:Label></p>
            <asp:GridView ID="grdDocumentList" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" OnRowCommand="grdLateFesMonth_RowCommand" EmptyDataText="No branches">
                <Columns>
                    <asp:TemplateField HeaderText="Select">
                        <ItemTemplate>
                            <asp:CheckBox ID="chkDocumentChild" runat="server" />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="ShortCode" HeaderText="Code" />
                    <asp:BoundField DataField="FullName" HeaderText="Branch" />
                </Columns>
            </asp:GridView>
            <asp:Label ID="lblNewCount" runat="server"></asp:Label>
            <div>
                <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
            </div>
        </asp:Panel>
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
    </div>
</asp:Content>
