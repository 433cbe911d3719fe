<%@ Page Language="C#" AutoEventWireup="true" Inherits="Student_StudentGatePass" MasterPageFile="~/All.master" Title="Student Gate Pass" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 15%; width: 70%; max-height: 88%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
        .search_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; max-height: 80%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 12; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblErrormsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server"></asp:Label></h3>
        <div>
            Search: <asp:TextBox ID="txtSearchStudentName" runat="server"></asp:TextBox>
            <asp:ImageButton ID="imgbtnSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="imgbtnSearch_Click" CausesValidation="false" />
            <asp:Button ID="btnAddnew" runat="server" Text="Add New" OnClick="btnAddnew_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdShowAllGatePassStudent" runat="server" AutoGenerateColumns="false" OnRowCommand="grdShowAllGatePassStudent_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="GatePassDate" HeaderText="Date" />
                <asp:BoundField DataField="AdmissionNo" HeaderText="Admission No" />
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
                <asp:BoundField DataField="Outtime" HeaderText="Out Time" />
                <asp:BoundField DataField="PersonName" HeaderText="Person" />
                <asp:BoundField DataField="MobileNo" HeaderText="Mobile No" />
                <asp:BoundField DataField="Subject" HeaderText="Subject" />
                <asp:BoundField DataField="Description" HeaderText="Reason / Description" />
                <asp:BoundField DataField="RCStatus" HeaderText="Status" />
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
        <h4><asp:Label ID="lblShowPageName" runat="server"></asp:Label></h4>
        <table>
            <tr>
                <td>Admission No</td>
                <td>
                    <asp:TextBox ID="txtSearchAdmission" runat="server"></asp:TextBox>
                    <asp:ImageButton ID="ImgbtnSearchAdmission" runat="server" ImageUrl="~/images/search.svg" AlternateText="Find" OnClick="ImgbtnSearchAdmission_Click" CausesValidation="false" />
                    <asp:Button ID="btnSearch" runat="server" Text="Search Student" OnClick="btnSearch_Click" CausesValidation="false" />
                </td>
            </tr>
            <tr>
                <td>Student</td>
                <td>
                    <asp:Label ID="lblStuName" runat="server"></asp:Label>
                    | <asp:Label ID="lblStuClass" runat="server"></asp:Label>
                    - <asp:Label ID="lblStuSection" runat="server"></asp:Label>
                    | <asp:Label ID="lblStuStream" runat="server"></asp:Label>
                    | <asp:Label ID="lblMobileNo" runat="server"></asp:Label>
                    <asp:Label ID="lblAdmissionID" runat="server" Visible="false"></asp:Label>
                    <asp:HiddenField ID="lblTokenID" runat="server" />
                </td>
            </tr>
            <tr><td>Date (dd/MM/yyyy)</td><td><asp:TextBox ID="txtDate" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblOutTime" runat="server" Text="Out Time"></asp:Label></td><td><asp:TextBox ID="txtOutTime" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblreceiverPerson" runat="server" Text="Receiver"></asp:Label></td><td><asp:TextBox ID="txtreceiverPerson" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblReceiverMobileNo" runat="server" Text="Receiver's Mobile No"></asp:Label></td><td><asp:TextBox ID="txtReceiverMobileNo" runat="server"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblSubject" runat="server" Text="Subject"></asp:Label></td><td><asp:TextBox ID="txtSubject" runat="server"></asp:TextBox></td></tr>
            <tr><td>Reason / Description</td><td><asp:TextBox ID="txtReason" runat="server" TextMode="MultiLine"></asp:TextBox></td></tr>
            <tr><td><asp:Label ID="lblAuthPerson" runat="server" Text="Authorized Person"></asp:Label></td><td><asp:TextBox ID="txtAuthPerson" runat="server"></asp:TextBox></td></tr>
            <tr>
                <td><asp:Label ID="lblStatus" runat="server" Text="Status"></asp:Label></td>
                <td>
                    <asp:DropDownList ID="ddlStatus" runat="server">
                        <asp:ListItem Value="Open">Open</asp:ListItem>
                        <asp:ListItem Value="In Process">In Process</asp:ListItem>
                        <asp:ListItem Value="Closed">Closed</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
        </table>
        <div id="Image_Upload" runat="server" style="display: none;">
            Photo of the receiver: <asp:Image ID="imgStudent" runat="server" Width="80px" AlternateText="Photo" />
            <asp:FileUpload ID="StudentPic" runat="server" />
        </div>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
            <asp:Button ID="btnPrint" runat="server" Text="Print" OnClick="btnPrint_Click" CausesValidation="false" Visible="false" />
        </div>
        <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
    </div>

    <div id="Div1" runat="server" class="search_content">
        <asp:ImageButton ID="ImgCloseDiv" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="ImgCloseDiv_Click" CausesValidation="false" />
        <h4>Search Student</h4>
        Admission no / name: <asp:TextBox ID="txtSearchAdmnNo" runat="server"></asp:TextBox>
        Mobile / father's name: <asp:TextBox ID="txtSarchFatherName" runat="server"></asp:TextBox>
        <asp:ImageButton ID="imgbtnSearchAdmnoNo" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="imgbtnSearchAdmnoNo_Click" CausesValidation="false" />
        <asp:GridView ID="grdShowAllStudent" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chk" runat="server" AutoPostBack="true" OnCheckedChanged="chk_CheckedChanged" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Admission No">
                    <ItemTemplate><asp:Label ID="lblAdmissionNo" runat="server" Text='<%# Eval("AdmissionNo") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="FatherName" HeaderText="Father" />
                <asp:BoundField DataField="FMobileNo" HeaderText="Mobile No" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
