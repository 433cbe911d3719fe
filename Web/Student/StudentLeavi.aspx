<%@ Page Language="C#" AutoEventWireup="true" Inherits="Student_StudentLeavi" MasterPageFile="~/All.master" Title="Student Leaving" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: absolute; top: 5%; left: 10%; width: 80%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
        .popup { display: none; position: fixed; top: 15%; left: 25%; width: 50%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 12; }
        table.form td { padding: 2px 6px; vertical-align: top; }
    </style>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Student Leaving (Transfer Certificate)</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlSerachBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSerachBranch_SelectedIndexChanged"></asp:DropDownList>
            Admission No. / TC No. / Name: <asp:TextBox ID="txtSearch" runat="server"></asp:TextBox>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="ImgSearch_Click" />
            <asp:CheckBox ID="ChkTCCancleRecord" runat="server" Text="Cancelled certificates" AutoPostBack="true" OnCheckedChanged="ChkTCCancleRecord_CheckedChanged" />
            <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClick="btnAddNew_Click" />
        </div>
        <asp:GridView ID="grdLeavingStudent" runat="server" AutoGenerateColumns="false" OnRowCommand="grdLeavingStudent_RowCommand" EmptyDataText="No records">
            <Columns>
                <asp:BoundField DataField="TCno" HeaderText="TC No." />
                <asp:BoundField DataField="AdmissionNo" HeaderText="Admission No." />
                <asp:BoundField DataField="StudentName" HeaderText="Student" />
                <asp:BoundField DataField="Class" HeaderText="Class" />
                <asp:BoundField DataField="Section" HeaderText="Section" />
                <asp:BoundField DataField="IssueDate" HeaderText="Issue Date" />
                <asp:BoundField DataField="LeavingDate" HeaderText="Leaving Date" />
                <asp:TemplateField HeaderText="Action">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edites" CommandArgument='<%# Eval("AdmissionID") %>'>Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("AdmissionID") %>' OnClientClick="return confirm('Delete this certificate?');">Delete</asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
            <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" />
            <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px"></asp:TextBox>
            <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" />
        </div>

        <div id="fade" runat="server" class="black_overlay"></div>
        <div id="light" runat="server" class="white_content">
            <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" />
            <h4>Leaving Certificate <asp:Label ID="lblAdmissionID" runat="server" Style="display:none"></asp:Label></h4>
            <table class="form">
                <tr><td>Admission No.</td><td><asp:TextBox ID="txtAdmissionNo" runat="server"></asp:TextBox>
                    <asp:Button ID="btnSearchStudent" runat="server" Text="Get Student" OnClick="btnSearchStudent_Click" />
                    <asp:Button ID="btnSearch" runat="server" Text="Find" OnClick="btnSearch_Click" /></td>
                    <td><asp:Label ID="lblName" runat="server" Text="Name"></asp:Label> <asp:Label ID="lblClass" runat="server" Text="Class"></asp:Label>
                    <asp:Label ID="lblSec" runat="server" Text="Section"></asp:Label> <asp:Label ID="lblRollNo" runat="server" Text="Roll No"></asp:Label></td></tr>
                <tr><td>TC No.</td><td><asp:TextBox ID="txtTCno" runat="server"></asp:TextBox></td>
                    <td>Admitted in class <asp:DropDownList ID="ddladmitclass" runat="server"></asp:DropDownList></td></tr>
                <tr><td>Applied on</td><td><asp:TextBox ID="txttcappliedDate" runat="server" placeholder="dd/MM/yyyy"></asp:TextBox></td>
                    <td>Issued on <asp:TextBox ID="txtIssueDate" runat="server" placeholder="dd/MM/yyyy"></asp:TextBox></td></tr>
                <tr><td>Leaving date</td><td><asp:TextBox ID="txtLeavingDate" runat="server" placeholder="dd/MM/yyyy"></asp:TextBox></td>
                    <td>Fees paid up to <asp:TextBox ID="txtFeePaid" runat="server"></asp:TextBox></td></tr>
                <tr><td>TC charge</td><td><asp:TextBox ID="txtTCCharge" runat="server" Text="0"></asp:TextBox></td>
                    <td>Reason <asp:DropDownList ID="ddlReason" runat="server"></asp:DropDownList></td></tr>
                <tr><td>Qualified for promotion</td><td><asp:DropDownList ID="ddlQualified" runat="server"><asp:ListItem Value="Yes">Yes</asp:ListItem><asp:ListItem Value="No">No</asp:ListItem></asp:DropDownList></td>
                    <td>Exam <asp:DropDownList ID="ddlExamIn" runat="server"><asp:ListItem Value="Annual">Annual</asp:ListItem><asp:ListItem Value="Half Yearly">Half Yearly</asp:ListItem><asp:ListItem Value="Supplementary">Supplementary</asp:ListItem></asp:DropDownList></td></tr>
                <tr><td>Class studying</td><td><asp:TextBox ID="txtStudyingClass" runat="server"></asp:TextBox></td>
                    <td>Promoted to <asp:TextBox ID="txtToClass" runat="server"></asp:TextBox> in words <asp:TextBox ID="txtClassInWords" runat="server"></asp:TextBox></td></tr>
                <tr><td>Attendance</td><td><asp:TextBox ID="txtObtAttend" runat="server" Width="60px"></asp:TextBox> of <asp:TextBox ID="txtMaxAttend" runat="server" Width="60px"></asp:TextBox></td>
                    <td>Conduct <asp:TextBox ID="txtConduct" runat="server"></asp:TextBox></td></tr>
                <tr><td>Failed</td><td><asp:DropDownList ID="ddlWhetherfailed" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlWhetherfailed_SelectedIndexChanged"><asp:ListItem Value="No">No</asp:ListItem><asp:ListItem Value="Yes">Yes</asp:ListItem></asp:DropDownList>
                    <asp:DropDownList ID="ddlCount" runat="server" Visible="false"><asp:ListItem Value="Once">Once</asp:ListItem><asp:ListItem Value="Twice">Twice</asp:ListItem></asp:DropDownList></td>
                    <td>Remarks <asp:TextBox ID="txtRemark" runat="server"></asp:TextBox></td></tr>
                <tr><td>Subjects studied</td><td colspan="2"><asp:TextBox ID="txtSubjectStu" runat="server" TextMode="MultiLine" Rows="2" Columns="60"></asp:TextBox>
                    <asp:Button ID="btnAddSub" runat="server" Text="Take ticked subjects" OnClick="btnAddSub_Click" />
                    <asp:GridView ID="grdSubject" runat="server" AutoGenerateColumns="false" ShowHeader="false">
                        <Columns><asp:TemplateField><ItemTemplate>
                            <asp:CheckBox ID="chkChildSubject" runat="server" AutoPostBack="true" OnCheckedChanged="chkChildSubject_CheckedChanged" />
                            <asp:Label ID="lblSubjectInGrid" runat="server" Text='<%# Eval("SubjectName") %>'></asp:Label>
                        </ItemTemplate></asp:TemplateField></Columns>
                    </asp:GridView></td></tr>
                <tr><td>Games played</td><td colspan="2"><asp:TextBox ID="txtGames" runat="server" Columns="60"></asp:TextBox>
                    <asp:GridView ID="grdGames" runat="server" AutoGenerateColumns="false" ShowHeader="false">
                        <Columns><asp:TemplateField><ItemTemplate>
                            <asp:CheckBox ID="chkChildGames" runat="server" AutoPostBack="true" OnCheckedChanged="chkChildGames_CheckedChanged" />
                            <asp:Label ID="lblGamesInGrid" runat="server" Text='<%# Eval("FullName") %>'></asp:Label>
                        </ItemTemplate></asp:TemplateField></Columns>
                    </asp:GridView></td></tr>
                <tr><td>Extra-curricular activities</td><td colspan="2"><asp:TextBox ID="txtExtraAct" runat="server" Columns="60"></asp:TextBox>
                    <asp:GridView ID="grdActivity" runat="server" AutoGenerateColumns="false" ShowHeader="false">
                        <Columns><asp:TemplateField><ItemTemplate>
                            <asp:CheckBox ID="chkChildActivity" runat="server" AutoPostBack="true" OnCheckedChanged="chkChildActivity_CheckedChanged" />
                            <asp:Label ID="lblActivityInGrid" runat="server" Text='<%# Eval("FullName") %>'></asp:Label>
                        </ItemTemplate></asp:TemplateField></Columns>
                    </asp:GridView></td></tr>
            </table>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnPrint" runat="server" Text="Print" OnClick="btnPrint_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
            <asp:Button ID="btnReadmit" runat="server" Text="Readmit" OnClick="btnReadmit_Click" Visible="false" />
            <asp:Label ID="lblShowMessage" runat="server"></asp:Label>
        </div>

        <div id="Div1" runat="server" class="popup">
            <asp:ImageButton ID="ImgCloseDiv" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="ImgCloseDiv_Click" />
            Admission No. / Name: <asp:TextBox ID="txtSearchAdmnNo" runat="server"></asp:TextBox>
            Mobile / Father: <asp:TextBox ID="txtSarchFatherName" runat="server"></asp:TextBox>
            <asp:ImageButton ID="imgbtnSearchAdmnoNo" runat="server" ImageUrl="~/images/search.svg" AlternateText="Search" OnClick="imgbtnSearchAdmnoNo_Click" />
            <asp:GridView ID="grdShowAllStudent" runat="server" AutoGenerateColumns="false">
                <Columns>
                    <asp:TemplateField><ItemTemplate>
                        <asp:CheckBox ID="chk" runat="server" AutoPostBack="true" OnCheckedChanged="chk_CheckedChanged" />
                        <asp:Label ID="lblAdmissionNo" runat="server" Text='<%# Eval("AdmissionNo") %>'></asp:Label>
                    </ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="StudentName" HeaderText="Student" />
                    <asp:BoundField DataField="FatherName" HeaderText="Father" />
                    <asp:BoundField DataField="Class" HeaderText="Class" />
                    <asp:BoundField DataField="Section" HeaderText="Section" />
                </Columns>
            </asp:GridView>
        </div>

        <div id="POPReadmitForm" runat="server" class="popup">
            <asp:ImageButton ID="ImgClosePortlet" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="ImgClosePortlet_Click" />
            Readmit date: <asp:TextBox ID="txtReadmitDate" runat="server" placeholder="dd/MM/yyyy"></asp:TextBox>
            Remarks: <asp:TextBox ID="txtCancelRemarks" runat="server"></asp:TextBox>
            <asp:Button ID="btnReadmitStudent" runat="server" Text="Readmit" OnClick="btnReadmitStudent_Click" />
            <asp:Label ID="lblShowReadmitMsg" runat="server"></asp:Label>
        </div>
    </div>
</asp:Content>
