<%@ Page Language="C#" AutoEventWireup="true" Inherits="Library_DueAdvanceFine" MasterPageFile="~/LibraryHome.master" Title="Due / Advance Fine" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: fixed; top: 5%; left: 15%; width: 70%; max-height: 90%; overflow: auto; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3><asp:Label ID="lblPageName" runat="server" Text="Due / Advance Fine"></asp:Label></h3>
        <div>
            <asp:RadioButton ID="rbDueFine" runat="server" GroupName="FineKind" Checked="true" AutoPostBack="true" OnCheckedChanged="rbDueFine_CheckedChanged" />
            <asp:Label ID="lblDueFine" runat="server" Text="Due Fine"></asp:Label>
            <asp:RadioButton ID="rbAdvanceFine" runat="server" GroupName="FineKind" AutoPostBack="true" OnCheckedChanged="rbAdvanceFine_CheckedChanged" />
            <asp:Label ID="lbAdvanceFine" runat="server" Text="Advance Fine"></asp:Label>
            Search: <asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" CausesValidation="false" />
        </div>
        <asp:GridView ID="grdLibDueFine" runat="server" AutoGenerateColumns="false" EmptyDataText="No records" OnRowCommand="grdLibDueFine_RowCommand">
            <Columns>
                <asp:BoundField DataField="AdmissionNo" HeaderText="Admission No." />
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
                <asp:BoundField DataField="BookName" HeaderText="Book" />
                <asp:BoundField DataField="AccessNo" HeaderText="Access No." />
                <asp:BoundField DataField="BookReturnDate" HeaderText="Returned On" />
                <asp:BoundField DataField="DueFine" HeaderText="Due Fine" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:ImageButton ID="imgEditDue" runat="server" ImageUrl="~/images/next.svg" AlternateText="Receive" CommandName="Edites" CommandArgument='<%# Eval("ID") %>' OnClick="Imgbtn_Click" CausesValidation="false" />
                        <asp:LinkButton ID="lnkDeleteDue" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this due fine?');">Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:GridView ID="grdLibAdvanceFine" runat="server" AutoGenerateColumns="false" EmptyDataText="No records" Visible="false" OnRowCommand="grdLibAdvanceFine_RowCommand">
            <Columns>
                <asp:BoundField DataField="AdmissionNo" HeaderText="Admission No." />
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
                <asp:BoundField DataField="BookName" HeaderText="Book" />
                <asp:BoundField DataField="AccessNo" HeaderText="Access No." />
                <asp:BoundField DataField="BookReturnDate" HeaderText="Returned On" />
                <asp:BoundField DataField="AdvanceFine" HeaderText="Advance Fine" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:ImageButton ID="imgEditAdv" runat="server" ImageUrl="~/images/next.svg" AlternateText="Pay" CommandName="Edites" CommandArgument='<%# Eval("ID") %>' OnClick="Imgbtn_Click1" CausesValidation="false" />
                        <asp:LinkButton ID="lnkDeleteAdv" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this advance fine?');">Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="btnPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="btnPrev_Click" CausesValidation="false" />
            <asp:ImageButton ID="btnNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="btnNext_Click" CausesValidation="false" />
            Page: <asp:TextBox ID="txtPageNoGo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" CausesValidation="false" />
        </div>
    </div>

    <div id="fade" runat="server" class="black_overlay"></div>
    <div id="light" runat="server" class="white_content">
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" CausesValidation="false" />
        <div id="dvAdmiSearch" runat="server">
            <asp:Label ID="Label2" runat="server" Text="Admission No.:"></asp:Label> <asp:Label ID="lblAdmno" runat="server"></asp:Label>
            <asp:Label ID="Label3" runat="server" Text="Student:"></asp:Label> <asp:Label ID="lblStudentName" runat="server"></asp:Label>
            <asp:Label ID="Label4" runat="server" Text="Class:"></asp:Label> <asp:Label ID="lblClass" runat="server"></asp:Label>
            <asp:Label ID="Label5" runat="server" Text="Section:"></asp:Label> <asp:Label ID="lblSection" runat="server"></asp:Label>
        </div>
        <table>
            <tr>
                <td><asp:Label ID="lblBookNames" runat="server" Text="Book:"></asp:Label></td>
                <td><asp:Label ID="lblBookName" runat="server"></asp:Label>
                    <asp:Label ID="lblAccessNo" runat="server"></asp:Label> <asp:Label ID="lblStatus" runat="server"></asp:Label>
                    <asp:Label ID="lblIssueStatus" runat="server"></asp:Label> <asp:Label ID="lblIssuable" runat="server"></asp:Label></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblIssueDate" runat="server" Text="Issue Date:"></asp:Label></td>
                <td><asp:TextBox ID="txtIssueDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="CalIssueDatess" runat="server" TargetControlID="txtIssueDate" Format="dd/MM/yyyy" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblReturnDate" runat="server" Text="Return Date:"></asp:Label></td>
                <td><asp:TextBox ID="txtReturnDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="CalendarReturnDate" runat="server" TargetControlID="txtReturnDate" Format="dd/MM/yyyy" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblDate" runat="server" Text="Returned On:"></asp:Label></td>
                <td><asp:TextBox ID="txtDate" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="Label1" runat="server" Text="Access No.:"></asp:Label></td>
                <td><asp:TextBox ID="txtAccesnNo" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblbar" runat="server" Text="Bar Code:"></asp:Label></td>
                <td><asp:TextBox ID="txtbarcode" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblLibDueFine" runat="server" Text="Due Fine:"></asp:Label>
                    <asp:Label ID="lblLibAdvFine" runat="server" Text="Advance Fine:"></asp:Label></td>
                <td><asp:TextBox ID="txtLibDueFine" runat="server" Text="0"></asp:TextBox>
                    <asp:TextBox ID="txtLibAdvFine" runat="server" Text="0"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblLibPaidFine" runat="server" Text="Paid Now:"></asp:Label>
                    <asp:Label ID="lblLibAdvpaidFine" runat="server" Text="Paid Back / Adjusted:"></asp:Label></td>
                <td><asp:TextBox ID="txtPaidFine" runat="server" Text="0" onkeyup="libFinalFine(this, 'due');"></asp:TextBox>
                    <asp:TextBox ID="txtLibAdvPaidFine" runat="server" Text="0" onkeyup="libFinalFine(this, 'adv');"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblLibFinalFine" runat="server" Text="Left:"></asp:Label></td>
                <td><asp:TextBox ID="txtFinallibFine" runat="server" Text="0"></asp:TextBox></td>
            </tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClientClick="this.form.reset(); return false;" CausesValidation="false" />
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
    </div>
    <script type="text/javascript">
        // What is left: the due (or advance) fine less what is paid now.
        function libFinalFine(box, kind) {
            var total = document.getElementById(kind === 'due' ? '<%= txtLibDueFine.ClientID %>' : '<%= txtLibAdvFine.ClientID %>');
            var left = (parseInt(total ? total.value : '0', 10) || 0) - (parseInt(box.value, 10) || 0);
            document.getElementById('<%= txtFinallibFine.ClientID %>').value = left;
        }
    </script>
</asp:Content>
