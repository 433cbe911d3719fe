<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_Support" MasterPageFile="~/All.master" Title="Support" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; overflow: auto; max-height: 85%; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblErrormsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Support"></asp:Label></h3>
        <div>
            <asp:Button ID="btnAddnew" runat="server" Text="Add New" OnClick="btnAddnew_Click" CausesValidation="false" />
            Search: <asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
            <asp:ImageButton ID="imgbtnSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="imgbtnSearch_Click" CausesValidation="false" />
            <asp:Label ID="lblResponsePerson" runat="server" Text="Response person"></asp:Label>
            <asp:DropDownList ID="ddlResponsePerson" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPerson_SelectedIndexChanged">
                <asp:ListItem Value="0">Select</asp:ListItem>
            </asp:DropDownList>
            <asp:ImageButton ID="imgmodSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Refresh" OnClick="imgmodSearch_Click" CausesValidation="false" />
        </div>
        <div>
            <asp:RadioButton ID="rbOpen" runat="server" GroupName="ComplaintStatus" AutoPostBack="true" OnCheckedChanged="rbOpen_CheckedChanged" />
            <asp:Label ID="lblOpen" runat="server" Text="OPEN"></asp:Label>
            <asp:RadioButton ID="rbInprocess" runat="server" GroupName="ComplaintStatus" AutoPostBack="true" OnCheckedChanged="rbInprocess_CheckedChanged" />
            <asp:Label ID="lblInprocess" runat="server" Text="INPROCESS"></asp:Label>
            <asp:RadioButton ID="rbClose" runat="server" GroupName="ComplaintStatus" AutoPostBack="true" OnCheckedChanged="rbClose_CheckedChanged" />
            <asp:Label ID="lblClose" runat="server" Text="CLOSE"></asp:Label>
            <asp:RadioButton ID="rbReOpen" runat="server" GroupName="ComplaintStatus" AutoPostBack="true" OnCheckedChanged="rbReOpen_CheckedChanged" />
            <asp:Label ID="lblrbReOpen" runat="server" Text="RE-OPEN"></asp:Label>
        </div>
        <asp:GridView ID="grdShowAll" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" EmptyDataText="No records"
            OnRowCommand="grdShowAllGatePassStudent_RowCommand" OnRowDataBound="grdShowAll_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkView" runat="server" CommandName="VIEW1" CommandArgument='<%# Eval("ID") %>' CausesValidation="false">Images</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="ID" HeaderText="Ticket" />
                <asp:BoundField DataField="Date" HeaderText="Date" />
                <asp:BoundField DataField="Module" HeaderText="Module" />
                <asp:BoundField DataField="ComplaintGivenBy" HeaderText="Given by" />
                <asp:BoundField DataField="ComplaintContactNo" HeaderText="Contact" />
                <asp:BoundField DataField="ComplaintDesc" HeaderText="Complaint" />
                <asp:BoundField DataField="PelderixResponsePerson" HeaderText="Response person" />
                <asp:BoundField DataField="PelderixResponse" HeaderText="Response" />
                <asp:BoundField DataField="ComplaintStatus" HeaderText="Status" />
                <asp:TemplateField HeaderText="Attachments">
                    <ItemTemplate>
                        <a id="lnkDownload1" runat="server" href='<%# Eval("img1") %>' target="_blank">File 1</a>
                        <a id="lnkDownload2" runat="server" href='<%# Eval("img2") %>' target="_blank">File 2</a>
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
        <h4><asp:Label ID="lblShowPageName" runat="server" Text="Complaint"></asp:Label></h4>
        <table>
            <tr>
                <td><asp:Label ID="lblDate" runat="server" Text="Date"></asp:Label></td>
                <td>
                    <asp:TextBox ID="txtDate" runat="server"></asp:TextBox>
                    <asp:RegularExpressionValidator ID="regDate" runat="server" ControlToValidate="txtDate" Display="Dynamic"
                        ValidationExpression="^\d{2}/\d{2}/\d{4}( \d{2}:\d{2}(:\d{2})?)?$" ErrorMessage="Date as dd/MM/yyyy HH:mm"></asp:RegularExpressionValidator>
                    <ajaxToolkit:ValidatorCalloutExtender ID="vceDate" runat="server" TargetControlID="regDate" />
                    <ajaxToolkit:CalendarExtender ID="txtDate_CalendarExtender" runat="server" TargetControlID="txtDate" Format="dd/MM/yyyy HH:mm" />
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblName" runat="server" Text="Client"></asp:Label></td>
                <td><asp:TextBox ID="txtcustomerName" runat="server" ReadOnly="true"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblModule" runat="server" Text="Module"></asp:Label></td>
                <td><asp:TextBox ID="txtModule" runat="server" ReadOnly="true"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblComplaintGivenBy" runat="server" Text="Complaint given by"></asp:Label></td>
                <td><asp:TextBox ID="txtComplaintGivenBy" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblMobileNo" runat="server" Text="Mobile no."></asp:Label></td>
                <td><asp:TextBox ID="txtComplaintContactNo" runat="server" MaxLength="10"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblComplaintDesc" runat="server" Text="Complaint"></asp:Label></td>
                <td><asp:TextBox ID="txtComplaintDesc" runat="server" TextMode="MultiLine" Rows="5" Width="350px"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblPelderixResponsePerson" runat="server" Text="Response person"></asp:Label></td>
                <td>
                    <asp:DropDownList ID="ddlPelderixResponsePerson" runat="server">
                        <asp:ListItem Value="0">Select</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblPelderixResponse" runat="server" Text="Response"></asp:Label></td>
                <td><asp:TextBox ID="txtPelderixResponse" runat="server" TextMode="MultiLine" Rows="4" Width="350px"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblResponseDate" runat="server" Text="Response date"></asp:Label></td>
                <td>
                    <asp:TextBox ID="txtResponseDate" runat="server"></asp:TextBox>
                    <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtResponseDate" Display="Dynamic"
                        ValidationExpression="^\d{2}/\d{2}/\d{4}( \d{2}:\d{2}(:\d{2})?)?$" ErrorMessage="Date as dd/MM/yyyy HH:mm"></asp:RegularExpressionValidator>
                    <ajaxToolkit:ValidatorCalloutExtender ID="ValidatorCalloutExtender1" runat="server" TargetControlID="RegularExpressionValidator1" />
                    <ajaxToolkit:CalendarExtender ID="txtResponseDate_CalendarExtender" runat="server" TargetControlID="txtResponseDate" Format="dd/MM/yyyy HH:mm" />
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblComplaintStatus" runat="server" Text="Status"></asp:Label></td>
                <td><asp:DropDownList ID="ddlComplaintStatus" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlComplaintStatus_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblReopendesc" runat="server" Text="Re-open reason" Visible="false"></asp:Label></td>
                <td><asp:TextBox ID="txtReopenDesc" runat="server" TextMode="MultiLine" Rows="3" Width="350px" Visible="false"></asp:TextBox></td>
            </tr>
        </table>
        <div id="div1" runat="server">
            Attachment 1: <asp:FileUpload ID="FileUpload1" runat="server" />
            Attachment 2: <asp:FileUpload ID="FileUpload2" runat="server" />
        </div>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnReOpen" runat="server" Text="Re-Open" OnClick="btnReOpen_click" CausesValidation="false" Visible="false" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
    </div>

    <asp:Panel ID="pnlImage" runat="server" CssClass="white_content">
        <asp:ImageButton ID="imgClose1" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose1_Click" CausesValidation="false" />
        <h4>Attachments</h4>
        <asp:Image ID="Img1" runat="server" AlternateText="Attachment 1" />
        <asp:Image ID="Img2" runat="server" AlternateText="Attachment 2" />
    </asp:Panel>
</asp:Content>
