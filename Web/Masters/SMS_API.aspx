<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_SMS_API" MasterPageFile="~/All.master" Title="SMS API" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 15%; width: 70%; max-height: 90%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblErrormsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>SMS API</h3>
        <div>
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdShowSMS" runat="server" AutoGenerateColumns="false" OnRowCommand="grdShowSMS_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="USERNAME" HeaderText="User ID" />
                <asp:BoundField DataField="SENDERID" HeaderText="Sender ID" />
                <asp:BoundField DataField="MobCount" HeaderText="Numbers per Request" />
                <asp:BoundField DataField="URL" HeaderText="SMS API" />
                <asp:BoundField DataField="Emailid" HeaderText="E-mail" />
                <asp:BoundField DataField="Active" HeaderText="Active" />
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
            <asp:Button ID="btnPrev" runat="server" Text="Prev" OnClick="btnPrev_Click" CausesValidation="false" />
            <asp:Button ID="btnNext" runat="server" Text="Next" OnClick="btnNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>SMS API</h4>
        <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
        <table>
            <tr>
                <td>User ID</td>
                <td><asp:TextBox ID="txtUserID" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Password</td>
                <td><asp:TextBox ID="txtPassword" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Sender ID</td>
                <td><asp:TextBox ID="txtSenderID" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Numbers per Request</td>
                <td><asp:TextBox ID="txtCount" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>SMS API ([mob], [msg])</td>
                <td><asp:TextBox ID="txtAPI" runat="server" TextMode="MultiLine" Rows="3" Columns="60"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Balance / WhatsApp API</td>
                <td><asp:TextBox ID="txtBalanceApi" runat="server" TextMode="MultiLine" Rows="3" Columns="60"></asp:TextBox></td>
            </tr>
            <tr>
                <td>E-mail ID</td>
                <td><asp:TextBox ID="txtEmailid" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>E-mail Password</td>
                <td><asp:TextBox ID="txtEmailpassword" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td>WhatsApp Type</td>
                <td>
                    <asp:DropDownList ID="ddlWhatsappType" runat="server">
                        <asp:ListItem Value="">--</asp:ListItem>
                        <asp:ListItem Value="N">N</asp:ListItem>
                        <asp:ListItem Value="O">O</asp:ListItem>
                        <asp:ListItem Value="T">T</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td>SMS: New Admission</td>
                <td><asp:DropDownList ID="ddlAdmission" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>SMS: Registration</td>
                <td><asp:DropDownList ID="ddlRegistration" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>SMS: Fee Receipt</td>
                <td><asp:DropDownList ID="ddlFeeReciept" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>SMS: Cheque Bounced</td>
                <td><asp:DropDownList ID="ddlCequeBounced" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>SMS: Enquiry</td>
                <td><asp:DropDownList ID="dllEnquiry" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>SMS: Memo</td>
                <td><asp:DropDownList ID="ddlMemo" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>E-mail: New Admission</td>
                <td><asp:DropDownList ID="ddlEAdmission" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>E-mail: Registration</td>
                <td><asp:DropDownList ID="ddlERegistration" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>E-mail: Fee Receipt</td>
                <td><asp:DropDownList ID="ddlEFeeReceipt" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>E-mail: Cheque Bounced</td>
                <td><asp:DropDownList ID="ddlEChequeBounce" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>E-mail: Enquiry</td>
                <td><asp:DropDownList ID="ddlEEnquiry" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>E-mail: Gate Pass</td>
                <td><asp:DropDownList ID="ddlEGatepass" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Auto: Student Birthday</td>
                <td><asp:DropDownList ID="ddlASBirthday" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Auto: Employee Birthday</td>
                <td><asp:DropDownList ID="ddlAEBirthday" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Auto: Employee Anniversary</td>
                <td><asp:DropDownList ID="ddlAEAnniversary" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Auto: Fee Defaulter</td>
                <td><asp:DropDownList ID="ddlAFeeDefaulter" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Send E-mail</td>
                <td><asp:DropDownList ID="ddlSendEmail" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Active</td>
                <td><asp:DropDownList ID="ddlActive" runat="server"></asp:DropDownList></td>
            </tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
    </div>
</asp:Content>
