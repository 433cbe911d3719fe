<%@ Page Language="C#" AutoEventWireup="true" Inherits="Student_ClientInfo" MasterPageFile="~/All.master" Title="Client Info" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 3%; left: 10%; width: 80%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; overflow: auto; max-height: 90%; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Client Info</h3>
        <div>
            <asp:RadioButton ID="rbPaid" runat="server" GroupName="PaidStatus" Text="Paid" Checked="true" AutoPostBack="true" OnCheckedChanged="rbPaid_CheckedChanged" />
            <asp:RadioButton ID="rbUnpaid" runat="server" GroupName="PaidStatus" Text="Unpaid" AutoPostBack="true" OnCheckedChanged="rbUnpaid_CheckedChanged" />
            Search: <asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" CausesValidation="false" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
        </div>
        <div>
            Follow-up list for month: <asp:DropDownList ID="ddlMonthYear" runat="server"></asp:DropDownList>
            <asp:Button ID="btnView" runat="server" Text="View" OnClick="btnView_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdMaster" runat="server" AutoGenerateColumns="false" OnRowCommand="grdMaster_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="SchoolCode" HeaderText="Code" />
                <asp:BoundField DataField="SchoolName" HeaderText="School" />
                <asp:BoundField DataField="DBName" HeaderText="Database" />
                <asp:BoundField DataField="ContactNo" HeaderText="Contact" />
                <asp:BoundField DataField="ExpiredOn" HeaderText="Expires on" />
                <asp:BoundField DataField="LastFollowUp" HeaderText="Last follow-up" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edite" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkFollow" runat="server" CommandName="Follow" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Follow up</asp:LinkButton>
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
        <asp:Label ID="lbID" runat="server" Visible="false"></asp:Label>
        <table>
            <tr><td>Client code</td><td><asp:TextBox ID="txtClientCode" runat="server"></asp:TextBox></td>
                <td>Database name</td><td><asp:TextBox ID="txtDBName" runat="server"></asp:TextBox></td></tr>
            <tr><td>Client name</td><td><asp:TextBox ID="txtClientName" runat="server"></asp:TextBox></td>
                <td>Logo</td><td><asp:TextBox ID="txtlogo" runat="server"></asp:TextBox></td></tr>
            <tr><td>Branch</td><td><asp:DropDownList ID="ddlBranch" runat="server"></asp:DropDownList></td>
                <td>Payment</td>
                <td>
                    <asp:DropDownList ID="ddlPaymentType" runat="server" OnSelectedIndexChanged="ddlPaymentType_SelectedIndexChanged">
                        <asp:ListItem Value="0" Text="Paid"></asp:ListItem>
                        <asp:ListItem Value="1" Text="Unpaid"></asp:ListItem>
                    </asp:DropDownList>
                </td></tr>
            <tr><td>Alert message</td><td><asp:TextBox ID="txtMsg" runat="server"></asp:TextBox></td>
                <td>Expires on</td><td><asp:TextBox ID="txtExpiredDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="txtExpiredDate_CalendarExtender" runat="server" TargetControlID="txtExpiredDate" Format="dd/MM/yyyy" /></td></tr>
            <tr><td>Merchant ID</td><td><asp:TextBox ID="txtMerchantId" runat="server"></asp:TextBox></td>
                <td>User name</td><td><asp:TextBox ID="txtUsername" runat="server"></asp:TextBox></td></tr>
            <tr><td>Password</td><td><asp:TextBox ID="txtPassword" runat="server"></asp:TextBox></td>
                <td>API key</td><td><asp:TextBox ID="txtAPIkey" runat="server"></asp:TextBox></td></tr>
            <tr><td>Private key</td><td><asp:TextBox ID="txtPrivate_Key" runat="server"></asp:TextBox></td>
                <td>Success URL</td><td><asp:TextBox ID="txtSUCCESS_URL" runat="server"></asp:TextBox></td></tr>
            <tr><td>Contact no.</td><td><asp:TextBox ID="txtContactNo" runat="server"></asp:TextBox></td>
                <td>E-mail</td><td><asp:TextBox ID="txtEmail" runat="server"></asp:TextBox></td></tr>
            <tr><td>Owner</td><td><asp:TextBox ID="txtOwnerName" runat="server"></asp:TextBox></td>
                <td>Owner contact</td><td><asp:TextBox ID="txtOwnerContact" runat="server"></asp:TextBox></td></tr>
            <tr><td>Principal</td><td><asp:TextBox ID="txtPrincipalName" runat="server"></asp:TextBox></td>
                <td>Principal contact</td><td><asp:TextBox ID="txtPrincipalContact" runat="server"></asp:TextBox></td></tr>
            <tr><td>Accountant</td><td><asp:TextBox ID="txtAccountUser" runat="server"></asp:TextBox></td>
                <td>Accountant contact</td><td><asp:TextBox ID="txtAccountContact" runat="server"></asp:TextBox></td></tr>
            <tr><td>User 1</td><td><asp:TextBox ID="txtUser1" runat="server"></asp:TextBox></td>
                <td>User 1 contact</td><td><asp:TextBox ID="txtUser1contact" runat="server"></asp:TextBox></td></tr>
            <tr><td>User 2</td><td><asp:TextBox ID="txtUser2" runat="server"></asp:TextBox></td>
                <td>User 2 contact</td><td><asp:TextBox ID="txtUser2contact" runat="server"></asp:TextBox></td></tr>
            <tr>
                <td></td>
                <td colspan="3">
                    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                    <asp:Button ID="btnEndableEdit" runat="server" Text="Edit" OnClick="btnEndableEdit_Click" CausesValidation="false" />
                    <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
                </td>
            </tr>
        </table>
    </div>

    <div id="light2" runat="server" class="white_content">
        <asp:ImageButton ID="Imagebtnclose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Follow-up</h4>
        <table>
            <tr><td>Client</td><td><asp:TextBox ID="txtFClient" runat="server"></asp:TextBox></td></tr>
            <tr><td>Date</td><td><asp:TextBox ID="txtFDated" runat="server"></asp:TextBox></td></tr>
            <tr><td>Module</td>
                <td>
                    <asp:DropDownList ID="ddlModul" runat="server">
                        <asp:ListItem>Front Desk</asp:ListItem>
                        <asp:ListItem>Fees</asp:ListItem>
                        <asp:ListItem>Result</asp:ListItem>
                        <asp:ListItem>Library</asp:ListItem>
                        <asp:ListItem>Payroll</asp:ListItem>
                        <asp:ListItem>Attendance</asp:ListItem>
                        <asp:ListItem>Inventory</asp:ListItem>
                        <asp:ListItem>Time Table</asp:ListItem>
                        <asp:ListItem>Mobile App</asp:ListItem>
                    </asp:DropDownList>
                </td></tr>
            <tr><td>Person</td><td><asp:TextBox ID="txtFUser" runat="server"></asp:TextBox></td></tr>
            <tr><td>Contact no.</td><td><asp:TextBox ID="txtFContectNo" runat="server"></asp:TextBox></td></tr>
            <tr><td>Feedback</td><td><asp:TextBox ID="txtFFeedback" runat="server" TextMode="MultiLine" Rows="4" Width="360px"></asp:TextBox></td></tr>
            <tr>
                <td></td>
                <td>
                    <asp:Button ID="btnFSave" runat="server" Text="Save" OnClick="btnFSave_Click" />
                    <asp:Button ID="btnFReset" runat="server" Text="Reset" OnClick="btnFReset_Click" CausesValidation="false" />
                </td>
            </tr>
        </table>
    </div>
</asp:Content>
