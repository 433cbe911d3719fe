<%@ Page Language="C#" AutoEventWireup="true" Inherits="Staff_StaffGatePass" MasterPageFile="~/All.master" Title="Staff Gate Pass" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblErrormsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Staff Gate Pass</h3>
        <div>
            Employee: <asp:TextBox ID="txtSearchStudentName" runat="server"></asp:TextBox>
            <asp:ImageButton ID="imgbtnSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="imgbtnSearch_Click" />
            <asp:Button ID="btnAddnew" runat="server" Text="Add New" OnClick="btnAddnew_Click" />
        </div>
        <asp:GridView ID="grdShowAllGatePassEmp" runat="server" AutoGenerateColumns="false" OnRowCommand="grdShowAllGatePassEmp_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="Employee" HeaderText="Employee" />
                <asp:BoundField DataField="GatePassDate" HeaderText="Date" />
                <asp:BoundField DataField="Outtime" HeaderText="Out Time" />
                <asp:BoundField DataField="Description" HeaderText="Reason" />
                <asp:BoundField DataField="AuthorizedPersonNActionTaken" HeaderText="Authorized Person / Action Taken" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>'>Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' OnClientClick="return confirm('Delete this record?');">Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="imgPreviuos" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPreviuos_Click" />
            <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" />
        <h4>Gate Pass <asp:Label ID="lblAdmissionID" runat="server" Visible="false"></asp:Label></h4>
        <table>
            <tr><td>Employee</td><td><asp:DropDownList ID="ddlEmployeeName" runat="server"></asp:DropDownList></td></tr>
            <tr><td>Date</td><td><asp:TextBox ID="txtDate" runat="server" placeholder="dd/MM/yyyy"></asp:TextBox>
                <ajaxToolkit:CalendarExtender ID="txtDate_CalendarExtender" runat="server" TargetControlID="txtDate" Format="dd/MM/yyyy" /></td></tr>
            <tr><td>Out Time</td><td><asp:TextBox ID="txtOutTime" runat="server" placeholder="HH:mm"></asp:TextBox></td></tr>
            <tr><td>Reason</td><td><asp:TextBox ID="txtReason" runat="server" TextMode="MultiLine" Rows="2"></asp:TextBox></td></tr>
            <tr><td>Authorized Person / Action Taken</td><td><asp:TextBox ID="txtAuthPerson" runat="server"></asp:TextBox></td></tr>
            <tr>
                <td></td>
                <td>
                    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                    <asp:Button ID="btnPrint" runat="server" Text="Print" OnClick="btnPrint_Click" />
                    <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
                </td>
            </tr>
        </table>
        <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
    </div>
</asp:Content>
