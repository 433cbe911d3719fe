<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_FeeStructure" MasterPageFile="~/All.master" Title="Fee Structure" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 10%; width: 80%; max-height: 85%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblErrormsg" runat="server"></asp:Label>
    <asp:Label ID="lblMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Fee Structure</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlSerachBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSerachBranch_SelectedIndexChanged"></asp:DropDownList>
            Fee group: <asp:DropDownList ID="ddlClassSearch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClassSearch_SelectedIndexChanged"></asp:DropDownList>
            <asp:TextBox ID="txtSearchAdmissionNo" runat="server" placeholder="Admission No."></asp:TextBox>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" CausesValidation="false" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" CausesValidation="false" />
            <asp:Button ID="btnAddNew1" runat="server" Text="Help" OnClick="btnAddNew1_Click" CausesValidation="false" />
            <asp:Button ID="btnSCopy" runat="server" Text="Copy Last Year's Structure" OnClick="btnSCopy_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdFeeStructure" runat="server" AutoGenerateColumns="false" OnRowCommand="grdFeeStructure_RowCommand" OnRowDataBound="grdFeeStructure_RowDataBound" EmptyDataText="No fee structure">
            <Columns>
                <asp:TemplateField HeaderText="Edit">
                    <ItemTemplate><asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("FeeGroupID") + "-" + Eval("FeeHeaderID") %>' CausesValidation="false">Edit</asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Delete">
                    <ItemTemplate><asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("FeeGroupID") + "-" + Eval("FeeHeaderID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this fee?');">Delete</asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="FeeGroup" HeaderText="Fee Group" />
                <asp:BoundField DataField="GroupCode" HeaderText="Code" />
                <asp:BoundField DataField="Students" HeaderText="Students" />
                <asp:BoundField DataField="Branch" HeaderText="Branch" />
                <asp:BoundField DataField="FeeHeaderName" HeaderText="Fee Head" />
                <asp:BoundField DataField="FeeHeaderCode" HeaderText="Head Code" />
                <asp:BoundField DataField="FeeTakenFrom" HeaderText="Taken" />
                <asp:BoundField DataField="Months" HeaderText="Months" />
                <asp:BoundField DataField="FirstHalf" HeaderText="Apr-Sep" />
                <asp:BoundField DataField="SecondHalf" HeaderText="Oct-Mar" />
                <asp:BoundField DataField="TotalAmount" HeaderText="Total" />
                <asp:BoundField DataField="FY" HeaderText="Year" />
                <asp:BoundField DataField="AdmissionNo" HeaderText="Admission No." />
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="StudentGroup" HeaderText="Student's Group" />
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
        <h4>Fee Structure</h4>
        <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
        <table>
            <tr>
                <td>Branch</td>
                <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="Label2" runat="server" Text="Admission No."></asp:Label></td>
                <td>
                    <asp:TextBox ID="txtAdmissionNo" runat="server"></asp:TextBox>
                    <asp:ImageButton ID="imgbtnSearchOneAdmission" runat="server" ImageUrl="~/images/search.svg" AlternateText="Find the student's group" OnClick="imgbtnSearchOneAdmission_Click" CausesValidation="false" />
                </td>
            </tr>
            <tr>
                <td>Fee group</td>
                <td><asp:DropDownList ID="ddlFeeGroupID" runat="server"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Fee head</td>
                <td><asp:DropDownList ID="ddlFeeHeader" runat="server"></asp:DropDownList></td>
            </tr>
        </table>
        <asp:GridView ID="grdMonth" runat="server" AutoGenerateColumns="false" DataKeyNames="MonthID,ID">
            <Columns>
                <asp:BoundField DataField="MonthName" HeaderText="Month" />
                <asp:TemplateField HeaderText="Amount">
                    <ItemTemplate><asp:TextBox ID="txtAmount" runat="server" Width="80px" Text='<%# Eval("FeeAmount") %>'></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
    </div>
    <div id="lightNew" runat="server" class="white_content">
        <asp:ImageButton ID="imgCloseNew" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgCloseNew_Click" CausesValidation="false" />
        <h4>Fee Structure</h4>
        <p>A fee group's fee is entered for each fee head month by month; schools list it by fee group, colleges by a student's admission no.</p>
        <asp:ImageButton ID="ImgSearch1" runat="server" ImageUrl="~/images/search.svg" AlternateText="Branch type" OnClick="ImgSearch_Click1" CausesValidation="false" />
    </div>
    <div id="light1" runat="server" class="white_content">
        <asp:ImageButton ID="imgCloseCopy" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgCloseCopy_Click" CausesValidation="false" />
        <h4>Copy Fee Structure</h4>
        <table>
            <tr><td>From Year</td><td><asp:Label ID="lblfy" runat="server"></asp:Label></td></tr>
            <tr><td>To Year</td><td><asp:Label ID="lblCfy" runat="server"></asp:Label></td></tr>
            <tr><td></td><td><asp:Button ID="btnCOPY1" runat="server" Text="COPY" OnClick="btnCOPY1_Click" /></td></tr>
        </table>
    </div>
</asp:Content>
