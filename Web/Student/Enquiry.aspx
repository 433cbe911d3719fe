<%@ Page Language="C#" AutoEventWireup="true" Inherits="Student_Enquiry" MasterPageFile="~/All.master" Title="Enquiry" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; max-height: 80%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblErrormsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Enquiry"></asp:Label></h3>
        <div>
            Search: <asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
            Date (dd/MM/yyyy): <asp:TextBox ID="txtSerachDate" runat="server" AutoPostBack="true" OnTextChanged="txtSerachDate_TextChanged"></asp:TextBox>
            <ajaxToolkit:CalendarExtender ID="txtSerachDate_CalendarExtender" runat="server" TargetControlID="txtSerachDate" Format="dd/MM/yyyy" />
            <asp:ImageButton ID="imgbtnSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="imgbtnSearch_Click" CausesValidation="false" />
            <asp:Button ID="btnAddnew" runat="server" Text="Add New" OnClick="btnAddnew_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdShowAll" runat="server" AutoGenerateColumns="false" OnRowCommand="grdShowAllGatePassStudent_RowCommand" EmptyDataText="No enquiries">
            <Columns>
                <asp:BoundField DataField="Date" HeaderText="Date" />
                <asp:BoundField DataField="EnquiryBy" HeaderText="Enquiry By" />
                <asp:BoundField DataField="MobileNo" HeaderText="Mobile No" />
                <asp:BoundField DataField="Subject" HeaderText="Subject" />
                <asp:BoundField DataField="Description" HeaderText="Description" />
                <asp:BoundField DataField="Address" HeaderText="Address" />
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
        <h4><asp:Label ID="lblShowPageName" runat="server" Text="Enquiry"></asp:Label></h4>
        <asp:Label ID="lblID" runat="server" Visible="false"></asp:Label>
        <table>
            <tr>
                <td><asp:Label ID="lblDate" runat="server" Text="Date (dd/MM/yyyy)"></asp:Label></td>
                <td>
                    <asp:TextBox ID="txtDate" runat="server"></asp:TextBox>
                    <asp:RegularExpressionValidator ID="regDate" runat="server" ControlToValidate="txtDate" Display="Dynamic" ErrorMessage="Enter the date as dd/MM/yyyy"
                        ValidationExpression="^(0?[1-9]|[12][0-9]|3[01])/(0?[1-9]|1[0-2])/\d{4}$"></asp:RegularExpressionValidator>
                    <ajaxToolkit:ValidatorCalloutExtender ID="vceDate" runat="server" TargetControlID="regDate" />
                    <ajaxToolkit:CalendarExtender ID="txtDate_CalendarExtender" runat="server" TargetControlID="txtDate" Format="dd/MM/yyyy" />
                </td>
            </tr>
            <tr><td><asp:Label ID="lblEnquiryBy" runat="server" Text="Enquiry By"></asp:Label></td><td><asp:TextBox ID="txtEnquiryBy" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblMobileNo" runat="server" Text="Mobile No"></asp:Label></td><td><asp:TextBox ID="txtMobileNo" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblSubject" runat="server" Text="Subject"></asp:Label></td><td><asp:TextBox ID="txtSubject" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblDescription" runat="server" Text="Description"></asp:Label></td><td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblAddress" runat="server" Text="Address"></asp:Label></td><td><asp:TextBox ID="txtAddress" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
        </table>
        <div id="Image_Upload" runat="server">
            <asp:Image ID="imgStudent" runat="server" Width="80px" AlternateText="Photo" />
            <asp:Label ID="lblInTime" runat="server"></asp:Label>
            <asp:Label ID="lblOutTime" runat="server"></asp:Label>
        </div>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnPrint" runat="server" Text="Print" OnClick="btnPrint_Click" CausesValidation="false" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
        </div>
        <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
    </div>
</asp:Content>
