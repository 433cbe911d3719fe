<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_Branch" MasterPageFile="~/All.master" Title="Branch" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: absolute; top: 5%; left: 10%; width: 80%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3><asp:Label ID="lblPageName" runat="server" Text="Branch"></asp:Label></h3>
    <div>
        <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
        <asp:Label ID="lblMsgSearch" runat="server"></asp:Label>
    </div>
    <asp:GridView ID="grdShowBranch" runat="server" AutoGenerateColumns="false" OnRowCommand="grdShowBranch_RowCommand" EmptyDataText="No records">
        <Columns>
            <asp:BoundField DataField="ShortCode" HeaderText="Short Code" />
            <asp:BoundField DataField="FullName" HeaderText="Branch" />
            <asp:BoundField DataField="BranchType" HeaderText="Type" />
            <asp:BoundField DataField="Email" HeaderText="Email" />
            <asp:BoundField DataField="ContactNos" HeaderText="Contact" />
            <asp:BoundField DataField="FyStartDate" HeaderText="FY Start" />
            <asp:BoundField DataField="FyEndDate" HeaderText="FY End" />
            <asp:TemplateField HeaderText="Action">
                <ItemTemplate>
                    <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edites" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Branch details</h4>
        <table>
            <tr>
                <td><asp:Label ID="lblShortCode" runat="server" Text="Short Code"></asp:Label></td>
                <td><asp:TextBox ID="txtShortCode" runat="server"></asp:TextBox></td>
                <td><asp:Label ID="lblFullName" runat="server" Text="Full Name"></asp:Label></td>
                <td><asp:TextBox ID="txtFullName" runat="server" Width="250px"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblBranchType" runat="server" Text="Branch Type"></asp:Label></td>
                <td>
                    <asp:DropDownList ID="ddlBranchType" runat="server">
                        <asp:ListItem>School</asp:ListItem>
                        <asp:ListItem>College</asp:ListItem>
                    </asp:DropDownList>
                </td>
                <td><asp:Label ID="lblEmail" runat="server" Text="Email"></asp:Label></td>
                <td>
                    <asp:TextBox ID="txtEmail" runat="server"></asp:TextBox>
                    <asp:RegularExpressionValidator ID="regEmail" runat="server" ControlToValidate="txtEmail" ValidationGroup="Branch" Display="Dynamic"
                        ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Enter a valid e-mail"></asp:RegularExpressionValidator>
                    <ajaxToolkit:ValidatorCalloutExtender ID="ValidatorCalloutExtender1" runat="server" TargetControlID="regEmail" />
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblContact" runat="server" Text="Contact Nos"></asp:Label></td>
                <td><asp:TextBox ID="txtContact" runat="server"></asp:TextBox></td>
                <td><asp:Label ID="lblWebsite" runat="server" Text="Website"></asp:Label></td>
                <td>
                    <asp:TextBox ID="txtWebsite" runat="server"></asp:TextBox>
                    <asp:RegularExpressionValidator ID="regWebsite" runat="server" ControlToValidate="txtWebsite" ValidationGroup="Branch" Display="Dynamic"
                        ValidationExpression="(https?://)?([\w-]+\.)+[\w-]+(/[\w- ./?%&amp;=]*)?" ErrorMessage="Enter a valid website"></asp:RegularExpressionValidator>
                    <ajaxToolkit:ValidatorCalloutExtender ID="ValidatorCalloutExtender2" runat="server" TargetControlID="regWebsite" />
                </td>
            </tr>
            <tr>
                <td>Logo</td>
                <td colspan="3">
                    <asp:Image ID="imgBranchLogo" runat="server" ImageUrl="~/img/upload-image.jpg" Height="60px" AlternateText="Logo" />
                    <asp:FileUpload ID="FileUpload1" runat="server" />
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblFinancialStart" runat="server" Text="FY Start (dd/MM/yyyy)"></asp:Label></td>
                <td>
                    <asp:TextBox ID="txtFinancialStart" runat="server"></asp:TextBox>
                    <asp:RegularExpressionValidator ID="regFinancialStart" runat="server" ControlToValidate="txtFinancialStart" ValidationGroup="Branch" Display="Dynamic"
                        ValidationExpression="\d{2}/\d{2}/\d{4}" ErrorMessage="Date as dd/MM/yyyy"></asp:RegularExpressionValidator>
                    <ajaxToolkit:CalendarExtender ID="txtFinancialStart_CalendarExtender" runat="server" TargetControlID="txtFinancialStart" Format="dd/MM/yyyy" />
                    <ajaxToolkit:ValidatorCalloutExtender ID="vceFinancialStart" runat="server" TargetControlID="regFinancialStart" />
                </td>
                <td><asp:Label ID="lblFinancialEnd" runat="server" Text="FY End (dd/MM/yyyy)"></asp:Label></td>
                <td>
                    <asp:TextBox ID="txtFinancialEnd" runat="server"></asp:TextBox>
                    <asp:RegularExpressionValidator ID="regFinancialEnd" runat="server" ControlToValidate="txtFinancialEnd" ValidationGroup="Branch" Display="Dynamic"
                        ValidationExpression="\d{2}/\d{2}/\d{4}" ErrorMessage="Date as dd/MM/yyyy"></asp:RegularExpressionValidator>
                    <ajaxToolkit:CalendarExtender ID="txtFinancialEnd_CalendarExtender" runat="server" TargetControlID="txtFinancialEnd" Format="dd/MM/yyyy" />
                    <ajaxToolkit:ValidatorCalloutExtender ID="vceFinancialEnd" runat="server" TargetControlID="regFinancialEnd" />
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblLateChargeType" runat="server" Text="Late Charge Type"></asp:Label></td>
                <td>
                    <asp:DropDownList ID="ddlLateChargeType" runat="server">
                        <asp:ListItem>Per Day</asp:ListItem>
                        <asp:ListItem>Per Month</asp:ListItem>
                        <asp:ListItem>Fixed</asp:ListItem>
                    </asp:DropDownList>
                </td>
                <td><asp:Label ID="lblLateChargeStart" runat="server" Text="Late Charge Start From"></asp:Label></td>
                <td>
                    <asp:DropDownList ID="ddlLateChargeStart" runat="server">
                        <asp:ListItem>0</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblLateChargePerday" runat="server" Text="Late Charge Per Day"></asp:Label></td>
                <td><asp:TextBox ID="txtLateChargePerday" runat="server"></asp:TextBox></td>
                <td><asp:Label ID="lblAttendencePerday" runat="server" Text="Attendance Per Day"></asp:Label></td>
                <td>
                    <asp:DropDownList ID="ddlAttendencePerday" runat="server">
                        <asp:ListItem>1</asp:ListItem>
                        <asp:ListItem>2</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblAddmissionStart" runat="server" Text="Admission Start No"></asp:Label></td>
                <td><asp:TextBox ID="txtAddmissionStart" runat="server"></asp:TextBox></td>
                <td><asp:Label ID="lblFeeReceiptStart" runat="server" Text="Fee Receipt Start No"></asp:Label></td>
                <td><asp:TextBox ID="txtFeeReceiptStart" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblAgeOnDate" runat="server" Text="Age On Date (dd/MM/yyyy)"></asp:Label></td>
                <td>
                    <asp:TextBox ID="txtAgeOnDate" runat="server"></asp:TextBox>
                    <asp:RegularExpressionValidator ID="regAgeOnDate" runat="server" ControlToValidate="txtAgeOnDate" ValidationGroup="Branch" Display="Dynamic"
                        ValidationExpression="\d{2}/\d{2}/\d{4}" ErrorMessage="Date as dd/MM/yyyy"></asp:RegularExpressionValidator>
                    <ajaxToolkit:CalendarExtender ID="txtAgeOnDate_CalendarExtender1" runat="server" TargetControlID="txtAgeOnDate" Format="dd/MM/yyyy" />
                    <ajaxToolkit:ValidatorCalloutExtender ID="vceAgeOnDate" runat="server" TargetControlID="regAgeOnDate" />
                </td>
                <td><asp:Label ID="lblReadmitCharge" runat="server" Text="Readmit Charge"></asp:Label></td>
                <td><asp:TextBox ID="txtReadmitCharge" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblChequeBounceCharge" runat="server" Text="Cheque Bounce Charge"></asp:Label></td>
                <td><asp:TextBox ID="txtChequeBounceCharge" runat="server"></asp:TextBox></td>
                <td><asp:Label ID="lblTransportType" runat="server" Text="Transport Type"></asp:Label></td>
                <td>
                    <asp:DropDownList ID="ddlTransportType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTransportType_SelectedIndexChanged">
                        <asp:ListItem>Area Wise</asp:ListItem>
                        <asp:ListItem>RS</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblTransportFixedBothPrice" runat="server" Text="Fixed Price (Both)"></asp:Label></td>
                <td><asp:TextBox ID="txtTransportFixedBothPrice" runat="server"></asp:TextBox></td>
                <td><asp:Label ID="lblTransportFixedPickPrice" runat="server" Text="Fixed Price (Pick)"></asp:Label></td>
                <td><asp:TextBox ID="txtTransportFixedPickPrice" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblTransportFixedDropPrice" runat="server" Text="Fixed Price (Drop)"></asp:Label></td>
                <td><asp:TextBox ID="txtTransportFixedDropPrice" runat="server"></asp:TextBox></td>
                <td></td>
                <td></td>
            </tr>
        </table>
        <asp:Label ID="lblmsg" runat="server"></asp:Label>
        <div>
            <asp:Button ID="btnSaveBranch" runat="server" Text="Save" OnClick="btnSaveBranch_Click" ValidationGroup="Branch" />
            <asp:Button ID="btnAddNewFY" runat="server" Text="Add New FY" OnClick="btnAddNewFY_Click" ValidationGroup="Branch" />
            <asp:Button ID="btnResetBranch" runat="server" Text="Reset" OnClick="btnResetBranch_Click" CausesValidation="false" />
            <asp:Button ID="btnBackBranch" runat="server" Text="Back" OnClick="btnBackBranch_Click" CausesValidation="false" />
        </div>

        <h4>Print details <asp:Label ID="lblshowBranchName" runat="server"></asp:Label></h4>
        <table>
            <tr>
                <td><asp:Label ID="lblType" runat="server" Text="Type"></asp:Label></td>
                <td>
                    <asp:DropDownList ID="ddlType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlType_SelectedIndexChanged">
                        <asp:ListItem>Fee Receipt</asp:ListItem>
                        <asp:ListItem>Transfer Certificate</asp:ListItem>
                        <asp:ListItem>Report Card</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblAddress1" runat="server" Text="Address 1"></asp:Label></td>
                <td><asp:TextBox ID="txtAddress1" runat="server" Width="350px"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblAddress2" runat="server" Text="Address 2"></asp:Label></td>
                <td><asp:TextBox ID="txtAddress2" runat="server" Width="350px"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblAddress3" runat="server" Text="Address 3"></asp:Label></td>
                <td><asp:TextBox ID="txtAddress3" runat="server" Width="350px"></asp:TextBox></td>
            </tr>
        </table>
        <asp:Label ID="lblBranchPrintMsg" runat="server"></asp:Label>
        <div>
            <asp:Button ID="btnBranchPrintSave" runat="server" Text="Save" OnClick="btnBranchPrintSave_Click" CausesValidation="false" />
            <asp:Button ID="btnBranchPrintReset" runat="server" Text="Reset" OnClick="btnBranchPrintReset_Click" CausesValidation="false" />
            <asp:Button ID="btnBranchPrintClose" runat="server" Text="Close" OnClick="btnBranchPrintClose_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
