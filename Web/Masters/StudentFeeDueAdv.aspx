<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_StudentFeeDueAdv" MasterPageFile="~/All.master" Title="Fee Due / Advance" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 10%; width: 80%; max-height: 85%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblMsgSearch" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Fee Due / Advance"></asp:Label></h3>
        <div>
            Branch: <asp:DropDownList ID="ddlSerachBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSerachBranch_SelectedIndexChanged"></asp:DropDownList>
            Admission No. / Name: <asp:TextBox ID="txtSearchStuName" runat="server"></asp:TextBox>
            <asp:ImageButton ID="btnSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="btnSearch_Click" CausesValidation="false" />
            <asp:RadioButton ID="rbDueAdvance" runat="server" GroupName="DueAdvStatus" Checked="true" AutoPostBack="true" OnCheckedChanged="rbDueAdvance_CheckedChanged" />
            <asp:Label ID="lblDueAdvance" runat="server" Text="Due / Advance"></asp:Label>
            <asp:RadioButton ID="rbReceived" runat="server" GroupName="DueAdvStatus" AutoPostBack="true" OnCheckedChanged="rbReceived_CheckedChanged" />
            <asp:Label ID="lblReceived" runat="server" Text="Received"></asp:Label>
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdshowConcessionFee" runat="server" AutoGenerateColumns="false" OnRowCommand="grdshowConcessionFee_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="AdmissionNo" HeaderText="Admission No." />
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
                <asp:BoundField DataField="FeeHeaderName" HeaderText="Fee Head" />
                <asp:BoundField DataField="DueAmount" HeaderText="Due" />
                <asp:BoundField DataField="AdvAmount" HeaderText="Advance" />
                <asp:BoundField DataField="FeeMonths" HeaderText="Months" />
                <asp:TemplateField HeaderText="Delete">
                    <ItemTemplate><asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this record?');">Delete</asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" CausesValidation="false" />
            <asp:Label ID="lblTotal" runat="server" Text="Total due:"></asp:Label> <asp:Label ID="lbltotalgrdDue" runat="server" Text="0"></asp:Label>
            advance: <asp:Label ID="lbltotalgrdAdv" runat="server" Text="0"></asp:Label>
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <h4>Fee Due / Advance</h4>
        <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
        <table>
            <tr>
                <td><asp:Label ID="lblAdmissionNo" runat="server" Text="Admission No."></asp:Label></td>
                <td>
                    <asp:TextBox ID="txtAdmissionNo" runat="server"></asp:TextBox>
                    <asp:ImageButton ID="btnAddmissionSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Find" OnClick="btnAddmissionSearch_Click" CausesValidation="false" />
                    <asp:Button ID="Button1" runat="server" Text="Search Student" OnClick="Button1_Click1" CausesValidation="false" />
                </td>
            </tr>
            <tr>
                <td>Student</td>
                <td>
                    <asp:Label ID="lblName" runat="server"></asp:Label>
                    <asp:Label ID="lblClass" runat="server"></asp:Label>
                    <asp:Label ID="lblSection" runat="server"></asp:Label>
                    <asp:Label ID="lblStream" runat="server"></asp:Label>
                    <asp:Label ID="lblAdmissionID" runat="server" style="display:none"></asp:Label>
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblFeeDescription" runat="server" Text="Fee head"></asp:Label></td>
                <td><asp:DropDownList ID="ddlFeeDescription" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblDue" runat="server" Text="Due"></asp:Label></td>
                <td><asp:TextBox ID="txtDue" runat="server" Text="0"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblAdv" runat="server" Text="Advance"></asp:Label></td>
                <td><asp:TextBox ID="txtAdv" runat="server" Text="0"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblFromMonth" runat="server" Text="From month"></asp:Label></td>
                <td><asp:DropDownList ID="ddlFromMonth" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblToMonth" runat="server" Text="To month"></asp:Label></td>
                <td><asp:DropDownList ID="ddlToMonth" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td></td>
                <td>
                    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                    <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
                </td>
            </tr>
        </table>
    </div>
    <div id="Div1" runat="server" class="white_content">
        <asp:ImageButton ID="ImgCloseDiv" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="ImgCloseDiv_Click" CausesValidation="false" />
        <h4>Search Student</h4>
        Admission No. / Name: <asp:TextBox ID="txtSearchAdmnNo" runat="server"></asp:TextBox>
        Mobile / Father: <asp:TextBox ID="txtSarchFatherName" runat="server"></asp:TextBox>
        <asp:ImageButton ID="imgbtnSearchAdmnoNo" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="imgbtnSearchAdmnoNo_Click" CausesValidation="false" />
        <asp:GridView ID="grdShowAllStudent" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="chk" runat="server" AutoPostBack="true" OnCheckedChanged="chk_CheckedChanged" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Admission No.">
                    <ItemTemplate><asp:Label ID="lblAdmissionNo" runat="server" Text='<%# Eval("AdmissionNo") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="FatherName" HeaderText="Father" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
