<%@ Page Language="C#" AutoEventWireup="true" Inherits="Fees_StudentLateFeeDate" MasterPageFile="~/All.master" Title="Student Late Fee Date" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 10%; left: 20%; width: 60%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Student Late Fee Date</h3>
        <table>
            <tr>
                <td>Admission No.</td>
                <td>
                    <asp:TextBox ID="txtAdmissionNo" runat="server"></asp:TextBox>
                    <asp:ImageButton ID="btnAddmissionSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Find" OnClick="btnAddmissionSearch_Click" CausesValidation="false" />
                    <asp:Button ID="btnSearch" runat="server" Text="Search student" OnClick="btnSearch_Click" CausesValidation="false" />
                    <asp:Label ID="lblAdmissionID" runat="server" style="display:none"></asp:Label>
                </td>
            </tr>
            <tr>
                <td>Student</td>
                <td>
                    <asp:Label ID="lblName" runat="server" Text="Name"></asp:Label> |
                    <asp:Label ID="lblClass" runat="server" Text="Class"></asp:Label> |
                    <asp:Label ID="lblSection" runat="server" Text="Sec"></asp:Label> |
                    <asp:Label ID="lblStream" runat="server" Text="Stream"></asp:Label>
                </td>
            </tr>
            <tr>
                <td>Late fee start date</td>
                <td><asp:DropDownList ID="ddlDate" runat="server"><asp:ListItem Value="0">Select</asp:ListItem></asp:DropDownList></td>
            </tr>
            <tr>
                <td></td>
                <td>
                    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                    <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" CausesValidation="false" />
                </td>
            </tr>
        </table>
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
        <div>
            Search: <asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdStudentLateFes" runat="server" AutoGenerateColumns="false" OnRowCommand="grdStudentLateFes_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="AdmissionNo" HeaderText="Admn No." />
                <asp:BoundField DataField="StudentName" HeaderText="Name" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Sec" />
                <asp:BoundField DataField="LateFeeStartDate" HeaderText="Late Fee Start Date" />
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
            <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
        </div>
    </div>
    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="Div1" runat="server" class="white_content">
        <asp:ImageButton ID="ImgCloseDiv" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="ImgCloseDiv_Click" CausesValidation="false" />
        <p>Type the admission no. above and press Find.</p>
    </div>
</asp:Content>
