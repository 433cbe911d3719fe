<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_UserCredentials" MasterPageFile="~/All.master" Title="User Credentials" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 3%; left: 15%; width: 70%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; overflow: auto; max-height: 90%; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblErrormsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="User Credentials"></asp:Label></h3>
        <div>
            <asp:Button ID="btnAddnew" runat="server" Text="Add New" OnClick="btnAddnew_Click" CausesValidation="false" />
            Search: <asp:TextBox ID="txtSearchDate" runat="server"></asp:TextBox>
            <asp:ImageButton ID="imgbtnSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="imgbtnSearch_Click1" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdShowNotice" runat="server" AutoGenerateColumns="false" OnRowCommand="grdShowAllGatePassStudent_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="schoolid" HeaderText="School ID" />
                <asp:BoundField DataField="Schoolcode" HeaderText="Code" />
                <asp:BoundField DataField="SchoolName" HeaderText="School" />
                <asp:BoundField DataField="DBname" HeaderText="Database" />
                <asp:BoundField DataField="Status" HeaderText="Status" />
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
        <h4><asp:Label ID="lblShowPageName" runat="server" Text="School credentials"></asp:Label></h4>
        <table>
            <tr><td>School ID</td><td><asp:TextBox ID="txtschoolid" runat="server"></asp:TextBox></td>
                <td>Database name</td><td><asp:TextBox ID="txtdbname" runat="server"></asp:TextBox></td></tr>
            <tr><td>School code</td><td><asp:TextBox ID="txtschoolcode" runat="server"></asp:TextBox></td>
                <td>School logo</td><td><asp:TextBox ID="txtschoollogo" runat="server"></asp:TextBox></td></tr>
            <tr><td>School name</td><td><asp:TextBox ID="txtschoolname" runat="server"></asp:TextBox></td>
                <td>Status</td><td><asp:TextBox ID="txtstatus" runat="server"></asp:TextBox></td></tr>
            <tr><td>Date</td><td><asp:TextBox ID="txttdate" runat="server"></asp:TextBox></td>
                <td>Merchant ID</td><td><asp:TextBox ID="txtmerchantid" runat="server"></asp:TextBox></td></tr>
            <tr><td>User name</td><td><asp:TextBox ID="txtusername" runat="server"></asp:TextBox></td>
                <td>Password</td><td><asp:TextBox ID="txtpassword" runat="server"></asp:TextBox></td></tr>
            <tr><td>API key</td><td><asp:TextBox ID="txtapikey" runat="server"></asp:TextBox></td>
                <td>Private key</td><td><asp:TextBox ID="txtprivatekey" runat="server"></asp:TextBox></td></tr>
            <tr><td>Success URL</td><td><asp:TextBox ID="txtsuccessurl" runat="server"></asp:TextBox></td>
                <td>Wi-Fi IP</td><td><asp:TextBox ID="txtWifiIp" runat="server"></asp:TextBox></td></tr>
            <tr><td>Online payment active</td><td><asp:TextBox ID="txtOnlinePayActive" runat="server"></asp:TextBox></td>
                <td>Payment type</td><td><asp:TextBox ID="txtpaymenttype" runat="server"></asp:TextBox></td></tr>
            <tr><td>Payment gateway</td><td><asp:TextBox ID="txtPaymentGateWay" runat="server"></asp:TextBox></td>
                <td>App active</td><td><asp:TextBox ID="txtIsAppActive" runat="server"></asp:TextBox></td></tr>
            <tr><td>Online app URL</td><td colspan="3"><asp:TextBox ID="txtOnlineAppUrl" runat="server" Width="400px"></asp:TextBox></td></tr>
            <tr>
                <td></td>
                <td colspan="3">
                    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                    <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
                    <asp:Button ID="btnPrint" runat="server" Text="Print" Visible="false" OnClientClick="window.print(); return false;" />
                    <asp:Button ID="btnSearch" runat="server" Text="Search Student" OnClick="btnSearch_Click" CausesValidation="false" />
                </td>
            </tr>
        </table>
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
        <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
    </div>

    <div id="Div1" runat="server" class="white_content">
        <asp:ImageButton ID="ImgCloseDiv" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="ImgCloseDiv_Click" CausesValidation="false" />
        <h4>Search student</h4>
        Mobile / father's name: <asp:TextBox ID="txtSarchFatherName" runat="server"></asp:TextBox>
        <asp:ImageButton ID="imgbtnSearchAdmnoNo" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="imgbtnSearchAdmnoNo_Click" CausesValidation="false" />
        <asp:GridView ID="grdShowAllStudent" runat="server" AutoGenerateColumns="true"></asp:GridView>
    </div>
</asp:Content>
