<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_Template" MasterPageFile="~/All.master" Title="Message Templates" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 15%; width: 70%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
    <script type="text/javascript">
        function insertField() {
            document.getElementById('ListBox1Hidden').value = 'doubleclicked';
            document.forms[0].submit();
        }
        function countCharacters(box) {
            var n = box.value.length;
            document.getElementById('<%= txtCountCharacter.ClientID %>').value = n;
            document.getElementById('<%= txtshowMessage.ClientID %>').value = Math.ceil(n / 160);
        }
    </script>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Message Templates"></asp:Label></h3>
        <div id="alertDiv" runat="server"><asp:Label ID="lblPopup" runat="server"></asp:Label></div>
        <asp:Panel ID="Panel1" runat="server" DefaultButton="ImgSearch">
            Search: <asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" CausesValidation="false" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
        </asp:Panel>
        <asp:Label ID="lblMsgSearch" runat="server"></asp:Label>
        <asp:GridView ID="grdshowTemplate" runat="server" AutoGenerateColumns="false" OnRowCommand="grdshowTemplate_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="ShortCode" HeaderText="Code" />
                <asp:BoundField DataField="MessageName" HeaderText="Template" />
                <asp:BoundField DataField="MessageMatter" HeaderText="Message" />
                <asp:BoundField DataField="PID" HeaderText="PID" />
                <asp:BoundField DataField="TID" HeaderText="TID" />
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
            <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <input type="hidden" id="ListBox1Hidden" name="ListBox1Hidden" value="" />
        <table>
            <tr>
                <td><asp:Label ID="lblCode" runat="server" Text="Code"></asp:Label></td>
                <td><asp:TextBox ID="txtCode" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblTemplate" runat="server" Text="Template name"></asp:Label></td>
                <td><asp:TextBox ID="txtTemplate" runat="server" Width="300px"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblPID" runat="server" Text="PID"></asp:Label></td>
                <td><asp:TextBox ID="txtPID" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblTID" runat="server" Text="TID"></asp:Label></td>
                <td><asp:TextBox ID="txtTID" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblMessage" runat="server" Text="Message"></asp:Label></td>
                <td>
                    <asp:TextBox ID="txtMessage" runat="server" TextMode="MultiLine" Rows="5" Width="360px" onkeyup="countCharacters(this);"></asp:TextBox>
                    <asp:ListBox ID="lstBox" runat="server" Rows="6" ondblclick="insertField();" ToolTip="Double-click a field to put it in the message">
                        <asp:ListItem>StudentName</asp:ListItem>
                        <asp:ListItem>AdmissionNo</asp:ListItem>
                        <asp:ListItem>FatherName</asp:ListItem>
                        <asp:ListItem>Class</asp:ListItem>
                        <asp:ListItem>Section</asp:ListItem>
                        <asp:ListItem>Date</asp:ListItem>
                        <asp:ListItem>Amount</asp:ListItem>
                        <asp:ListItem>SchoolName</asp:ListItem>
                    </asp:ListBox>
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblCharacter" runat="server" Text="Characters"></asp:Label></td>
                <td>
                    <asp:TextBox ID="txtCountCharacter" runat="server" Width="60px" Text="0"></asp:TextBox>
                    <asp:Label ID="lblshowMessage" runat="server" Text="Messages"></asp:Label>
                    <asp:TextBox ID="txtshowMessage" runat="server" Width="60px" Text="0"></asp:TextBox>
                </td>
            </tr>
            <tr>
                <td></td>
                <td>
                    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                    <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
                </td>
            </tr>
        </table>
        <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
    </div>
</asp:Content>
