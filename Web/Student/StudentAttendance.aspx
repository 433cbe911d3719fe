<%@ Page Language="C#" AutoEventWireup="true" Inherits="Student_StudentAttendance" MasterPageFile="~/AttendanceHome.master" Title="Student Attendance" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Student Attendance</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList>
            Class: <asp:DropDownList ID="ddlClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass_SelectedIndexChanged"></asp:DropDownList>
            Section: <asp:DropDownList ID="ddlSection" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSection_SelectedIndexChanged"></asp:DropDownList>
            <asp:DropDownList ID="ddlSubject" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubject_SelectedIndexChanged"></asp:DropDownList>
            <asp:DropDownList ID="ddlLecture" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlLecture_SelectedIndexChanged"></asp:DropDownList>
            <asp:DropDownList ID="ddlGroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlGroup_SelectedIndexChanged"></asp:DropDownList>
        </div>
        <div>
            Date: <asp:TextBox ID="txtDate" runat="server" AutoPostBack="true" OnTextChanged="txtDate_TextChanged" placeholder="dd/MM/yyyy"></asp:TextBox>
            Month: <asp:DropDownList ID="ddlMonth" runat="server"></asp:DropDownList>
            <asp:Label ID="lblMonthID" runat="server" Text="Working Day"></asp:Label>
            <asp:TextBox ID="txtAttendance" runat="server" Width="40px"></asp:TextBox>
            <asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Show" OnClick="ImgSearch_Click" />
        </div>
        <div>
            Absent admission nos. (comma separated): <asp:TextBox ID="txtAdmissionNo" runat="server"></asp:TextBox>
            <asp:Button ID="btnAB" runat="server" Text="Mark Absent" OnClick="btnAB_Click" />
            <asp:Label ID="lblmsg" runat="server"></asp:Label>
        </div>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btndelete" runat="server" Text="Delete Day" OnClick="btndelete_Click" OnClientClick="return confirm('Clear this day?');" />
            <asp:Button ID="btnGrnerate" runat="server" Text="Generate" OnClick="btnGrnerate_Click" />
            <asp:Button ID="btnFullAttendance" runat="server" Text="Class Month" OnClick="btnFullAttendance_Click" />
            <asp:Button ID="btnTotalAttendance" runat="server" Text="Branch Month" OnClick="btnTotalAttendance_Click" />
            <asp:Button ID="btnPrint" runat="server" Text="Print" OnClick="btnPrint_Click" />
            <asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" />
            <asp:Button ID="btnAbsent" runat="server" Text="Absent List" OnClick="btnAbsent_Click" />
            <asp:Button ID="btPrint" runat="server" Text="Full Attendance" OnClick="btPrint_Click" />
            <asp:Button ID="btnSummary" runat="server" Text="Summary" OnClick="btnSummary_Click" />
            <asp:Button ID="btnsubjectAtt" runat="server" Text="Subject Attendance" OnClick="btnsubjectAtt_Click" />
            <asp:Button ID="btnExport1" runat="server" Text="Export Subject" OnClick="btnExport1_Click" />
            Working days: <asp:TextBox ID="txtWorkingDays" runat="server" Width="40px"></asp:TextBox>
        </div>
        <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
        <div>
            Total: <asp:Label ID="lblTAttendance" runat="server"></asp:Label>
            Present: <asp:Label ID="lblPAttendance" runat="server"></asp:Label>
            Absent: <asp:Label ID="lblAbAttendance" runat="server"></asp:Label>
            Leave: <asp:Label ID="lblLvAttendance" runat="server"></asp:Label>
            <asp:Label ID="lblmsgall" runat="server"></asp:Label>
        </div>
        <asp:GridView ID="grdShowHalf" runat="server" AutoGenerateColumns="false" EmptyDataText="No students">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lbRollNoH" runat="server" OnClick="lbRollNoH_Click">Roll No.</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("RollNo") %><asp:Label ID="lblAdmissionID" runat="server" Text='<%# Eval("AdmissionID") %>' Visible="false"></asp:Label>
                        <asp:Label ID="lblTokenID" runat="server" Text='<%# Eval("TokenID") %>' Visible="false"></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lbAdmNoH" runat="server" OnClick="lbAdmNoH_Click">Admission No.</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><asp:Label ID="lblAdmNo" runat="server" Text='<%# Eval("AdmissionNo") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lbNameH" runat="server" OnClick="lbNameH_Click">Student</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><asp:Label ID="lblStudentName" runat="server" Text='<%# Eval("StudentName") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Mobile">
                    <ItemTemplate><asp:Label ID="lblSMSAlert" runat="server" Text='<%# Eval("SMSALERT") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="P / A / L">
                    <ItemTemplate><asp:TextBox ID="txt1" runat="server" Width="30px" Text='<%# Eval("Att") %>'></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:GridView ID="grdShowAttendance" runat="server" AutoGenerateColumns="false" OnRowCommand="grdShowAttendance_RowCommand" Visible="false" EmptyDataText="No students">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lbRollNo" runat="server" OnClick="lbRollNo_Click">Roll No.</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("RollNo") %><asp:Label ID="lblAdmissionID" runat="server" Text='<%# Eval("AdmissionID") %>' Visible="false"></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lbAdmNo" runat="server" OnClick="lbAdmNo_Click">Admission No.</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("AdmissionNo") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lbName" runat="server" OnClick="lbName_Click">Student</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("StudentName") %></ItemTemplate>
                </asp:TemplateField>
                    <asp:TemplateField HeaderText="1"><ItemTemplate><asp:TextBox ID="txt1" runat="server" Width="22px" Text='<%# Eval("1") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="2"><ItemTemplate><asp:TextBox ID="txt2" runat="server" Width="22px" Text='<%# Eval("2") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="3"><ItemTemplate><asp:TextBox ID="txt3" runat="server" Width="22px" Text='<%# Eval("3") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="4"><ItemTemplate><asp:TextBox ID="txt4" runat="server" Width="22px" Text='<%# Eval("4") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="5"><ItemTemplate><asp:TextBox ID="txt5" runat="server" Width="22px" Text='<%# Eval("5") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="6"><ItemTemplate><asp:TextBox ID="txt6" runat="server" Width="22px" Text='<%# Eval("6") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="7"><ItemTemplate><asp:TextBox ID="txt7" runat="server" Width="22px" Text='<%# Eval("7") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="8"><ItemTemplate><asp:TextBox ID="txt8" runat="server" Width="22px" Text='<%# Eval("8") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="9"><ItemTemplate><asp:TextBox ID="txt9" runat="server" Width="22px" Text='<%# Eval("9") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="10"><ItemTemplate><asp:TextBox ID="txt10" runat="server" Width="22px" Text='<%# Eval("10") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="11"><ItemTemplate><asp:TextBox ID="txt11" runat="server" Width="22px" Text='<%# Eval("11") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="12"><ItemTemplate><asp:TextBox ID="txt12" runat="server" Width="22px" Text='<%# Eval("12") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="13"><ItemTemplate><asp:TextBox ID="txt13" runat="server" Width="22px" Text='<%# Eval("13") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="14"><ItemTemplate><asp:TextBox ID="txt14" runat="server" Width="22px" Text='<%# Eval("14") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="15"><ItemTemplate><asp:TextBox ID="txt15" runat="server" Width="22px" Text='<%# Eval("15") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="16"><ItemTemplate><asp:TextBox ID="txt16" runat="server" Width="22px" Text='<%# Eval("16") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="17"><ItemTemplate><asp:TextBox ID="txt17" runat="server" Width="22px" Text='<%# Eval("17") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="18"><ItemTemplate><asp:TextBox ID="txt18" runat="server" Width="22px" Text='<%# Eval("18") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="19"><ItemTemplate><asp:TextBox ID="txt19" runat="server" Width="22px" Text='<%# Eval("19") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="20"><ItemTemplate><asp:TextBox ID="txt20" runat="server" Width="22px" Text='<%# Eval("20") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="21"><ItemTemplate><asp:TextBox ID="txt21" runat="server" Width="22px" Text='<%# Eval("21") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="22"><ItemTemplate><asp:TextBox ID="txt22" runat="server" Width="22px" Text='<%# Eval("22") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="23"><ItemTemplate><asp:TextBox ID="txt23" runat="server" Width="22px" Text='<%# Eval("23") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="24"><ItemTemplate><asp:TextBox ID="txt24" runat="server" Width="22px" Text='<%# Eval("24") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="25"><ItemTemplate><asp:TextBox ID="txt25" runat="server" Width="22px" Text='<%# Eval("25") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="26"><ItemTemplate><asp:TextBox ID="txt26" runat="server" Width="22px" Text='<%# Eval("26") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="27"><ItemTemplate><asp:TextBox ID="txt27" runat="server" Width="22px" Text='<%# Eval("27") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="28"><ItemTemplate><asp:TextBox ID="txt28" runat="server" Width="22px" Text='<%# Eval("28") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="29"><ItemTemplate><asp:TextBox ID="txt29" runat="server" Width="22px" Text='<%# Eval("29") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="30"><ItemTemplate><asp:TextBox ID="txt30" runat="server" Width="22px" Text='<%# Eval("30") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="31"><ItemTemplate><asp:TextBox ID="txt31" runat="server" Width="22px" Text='<%# Eval("31") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Total"><ItemTemplate><asp:Label ID="lblTotal" runat="server" Text='<%# Eval("Total") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="P"><ItemTemplate><asp:Label ID="lblPresent" runat="server" Text='<%# Eval("Present") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="A"><ItemTemplate><asp:Label ID="lblAbsent" runat="server" Text='<%# Eval("Absent") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="L"><ItemTemplate><asp:Label ID="lblLeave" runat="server" Text='<%# Eval("Leave") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="%"><ItemTemplate><asp:Label ID="lblPercentage" runat="server" Text='<%# Eval("Percentage") %>'></asp:Label></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
