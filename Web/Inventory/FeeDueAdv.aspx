<%@ Page Language="C#" AutoEventWireup="true" Inherits="Inventory_FeeDueAdv" MasterPageFile="~/InventoryHome.master" Title="Student Due / Advance" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .entry_content { padding: 8px; margin: 8px 0; border: 1px solid #888; }
        .search_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; max-height: 80%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 12; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblMsgSearch" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Student Due / Advance</h3>
        <div id="light" runat="server" class="entry_content">
            <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
            <asp:Button ID="btnAddNew" runat="server" Text="New Entry" OnClick="btnAddNew_Click" CausesValidation="false" />
            <table>
                <tr>
                    <td>Admission No.</td>
                    <td>
                        <asp:TextBox ID="txtAdmissionNo" runat="server"></asp:TextBox>
                        <asp:Button ID="btnAddmissionSearch" runat="server" Text="Find" OnClick="btnAddmissionSearch_Click" CausesValidation="false" />
                        <asp:Button ID="Button1" runat="server" Text="Search Student" OnClick="Button1_Click1" CausesValidation="false" />
                    </td>
                </tr>
                <tr>
                    <td>Student</td>
                    <td>
                        <asp:Label ID="lblName" runat="server"></asp:Label>
                        <asp:Label ID="lblAdmissionID" runat="server" style="display:none"></asp:Label>
                        <asp:Label ID="lblClass" runat="server"></asp:Label>
                        <asp:Label ID="lblSection" runat="server"></asp:Label>
                        <asp:Label ID="lblStream" runat="server"></asp:Label>
                    </td>
                </tr>
                <tr><td>Date</td><td><asp:TextBox ID="txtDateSelect" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="txtDateSelect_CalendarExtender" runat="server" TargetControlID="txtDateSelect" Format="dd/MM/yyyy" /></td></tr>
                <tr><td>Bill No.</td><td><asp:TextBox ID="txtBillNo" runat="server"></asp:TextBox></td></tr>
                <tr><td>Due Amount</td><td><asp:TextBox ID="txtDue" runat="server" Text="0"></asp:TextBox></td></tr>
                <tr><td>Advance Amount</td><td><asp:TextBox ID="txtAdv" runat="server" Text="0"></asp:TextBox></td></tr>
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
        <div>
            Branch: <asp:DropDownList ID="ddlSerachBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSerachBranch_SelectedIndexChanged"></asp:DropDownList>
            Student: <asp:TextBox ID="txtSearchStuName" runat="server"></asp:TextBox>
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdshowConcessionFee" runat="server" AutoGenerateColumns="false" OnRowCommand="grdshowConcessionFee_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="AdmissionNo" HeaderText="Admission No." />
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
                <asp:BoundField DataField="SaleNo" HeaderText="Bill No." />
                <asp:BoundField DataField="SaleDate" HeaderText="Date" />
                <asp:BoundField DataField="DueAmount" HeaderText="Due" />
                <asp:BoundField DataField="AdvAmount" HeaderText="Advance" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this record?');">Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Total Due: <asp:Label ID="lbltotalgrdDue" runat="server" Text="0"></asp:Label>
            Total Advance: <asp:Label ID="lbltotalgrdAdv" runat="server" Text="0"></asp:Label>
        </div>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="Div1" runat="server" class="search_content">
        <asp:ImageButton ID="ImgCloseDiv" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="ImgCloseDiv_Click" CausesValidation="false" />
        <h4>Search Student</h4>
        Admission No. / Name: <asp:TextBox ID="txtSearchAdmnNo" runat="server"></asp:TextBox>
        Mobile / Father: <asp:TextBox ID="txtSarchFatherName" runat="server"></asp:TextBox>
        <asp:ImageButton ID="imgbtnSearchAdmnoNo" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="imgbtnSearchAdmnoNo_Click" CausesValidation="false" />
        <asp:GridView ID="grdShowAllStudent" runat="server" AutoGenerateColumns="false" EmptyDataText="No students">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chk" runat="server" AutoPostBack="true" OnCheckedChanged="chk_CheckedChanged" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Admission No.">
                    <ItemTemplate><asp:Label ID="lblAdmissionNo" runat="server" Text='<%# Eval("AdmissionNo") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="FatherName" HeaderText="Father" />
                <asp:BoundField DataField="FMobileNo" HeaderText="Mobile" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
