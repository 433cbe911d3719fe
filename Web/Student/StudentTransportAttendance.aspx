<%@ Page Language="C#" AutoEventWireup="true" Inherits="Student_StudentTransportAttendance" MasterPageFile="~/Transport.master" Title="Transport Attendance" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <asp:Label ID="lblShowMsg" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Transport Attendance</h3>
        <div>
            Branch: <asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList>
            Month: <asp:DropDownList ID="ddlMonth" runat="server"></asp:DropDownList>
            Date (dd/MM/yyyy): <asp:TextBox ID="txtDate" runat="server" AutoPostBack="true" OnTextChanged="txtDate_TextChanged"></asp:TextBox>
        </div>
        <div>
            Mode: <asp:DropDownList ID="ddldroppick" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddldroppick_SelectedIndexChanged">
                <asp:ListItem Value="PICK">PICK</asp:ListItem>
                <asp:ListItem Value="DROP">DROP</asp:ListItem>
            </asp:DropDownList>
            Route: <asp:DropDownList ID="ddlPickRoute" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPickRoute_SelectedIndexChanged"></asp:DropDownList>
            Drop route: <asp:DropDownList ID="ddlDropRoute" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDropRoute_SelectedIndexChanged"></asp:DropDownList>
            Pick time: <asp:TextBox ID="txtPickTime" runat="server" Width="60px"></asp:TextBox>
            Drop time: <asp:TextBox ID="txtDropTime" runat="server" Width="60px"></asp:TextBox>
        </div>
        <div>
            Working days: <asp:TextBox ID="txtWorkingDays" runat="server" Width="40px"></asp:TextBox>
            Attendance per day: <asp:TextBox ID="txtAttendance" runat="server" Width="40px"></asp:TextBox>
        </div>
        <div>
            Absent admission nos (comma separated): <asp:TextBox ID="txtAdmissionNo" runat="server"></asp:TextBox>
            <asp:Button ID="btnAB" runat="server" Text="Mark Absent" OnClick="btnAB_Click" CausesValidation="false" />
            <asp:Label ID="lblmsg" runat="server"></asp:Label>
        </div>
        <div>
            Total: <asp:Label ID="lblTAttendance" runat="server" Text="0"></asp:Label>
            Present: <asp:Label ID="lblPAttendance" runat="server" Text="0"></asp:Label>
            Absent: <asp:Label ID="lblAbAttendance" runat="server" Text="0"></asp:Label>
        </div>
        <asp:GridView ID="grdShowHalf" runat="server" AutoGenerateColumns="false" EmptyDataText="No students">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lbRollNoH" runat="server" OnClick="lbRollNoH_Click" CausesValidation="false">Roll No</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate>
                        <%# Eval("RollNo") %>
                        <asp:Label ID="lblAdmissionID" runat="server" Text='<%# Eval("AdmissionID") %>' Visible="false"></asp:Label>
                        <asp:Label ID="lblSMSAlert" runat="server" Text='<%# Eval("SMSAlert") %>' Visible="false"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lbAdmNoH" runat="server" OnClick="lbAdmNoH_Click" CausesValidation="false">Admission No</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><asp:Label ID="lblAdmNo" runat="server" Text='<%# Eval("AdmissionNo") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lbNameH" runat="server" OnClick="lbNameH_Click" CausesValidation="false">Student</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><asp:Label ID="lblStudentName" runat="server" Text='<%# Eval("StudentName") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Class">
                    <ItemTemplate><asp:Label ID="lblClass" runat="server" Text='<%# Eval("Class") %>'></asp:Label>-<asp:Label ID="lblSec" runat="server" Text='<%# Eval("Section") %>'></asp:Label></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Attendance">
                    <ItemTemplate><asp:TextBox ID="txt1" runat="server" Width="30px" Text='<%# Eval("Attendance") %>'></asp:TextBox></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:GridView ID="grdShowAttendance" runat="server" AutoGenerateColumns="false" OnRowCommand="grdShowAttendance_RowCommand" Visible="false" EmptyDataText="No attendance">
            <Columns>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lbRollNo" runat="server" OnClick="lbRollNo_Click" CausesValidation="false">Roll No</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate>
                        <%# Eval("RollNo") %>
                        <asp:Label ID="lblAdmissionID" runat="server" Text='<%# Eval("AdmissionID") %>' Visible="false"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lbAdmNo" runat="server" OnClick="lbAdmNo_Click" CausesValidation="false">Admission No</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("AdmissionNo") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="lbName" runat="server" OnClick="lbName_Click" CausesValidation="false">Student</asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("StudentName") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="1"><ItemTemplate><asp:TextBox ID="txt1" runat="server" Width="22px" Text='<%# Eval("D1") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="2"><ItemTemplate><asp:TextBox ID="txt2" runat="server" Width="22px" Text='<%# Eval("D2") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="3"><ItemTemplate><asp:TextBox ID="txt3" runat="server" Width="22px" Text='<%# Eval("D3") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="4"><ItemTemplate><asp:TextBox ID="txt4" runat="server" Width="22px" Text='<%# Eval("D4") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="5"><ItemTemplate><asp:TextBox ID="txt5" runat="server" Width="22px" Text='<%# Eval("D5") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="6"><ItemTemplate><asp:TextBox ID="txt6" runat="server" Width="22px" Text='<%# Eval("D6") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="7"><ItemTemplate><asp:TextBox ID="txt7" runat="server" Width="22px" Text='<%# Eval("D7") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="8"><ItemTemplate><asp:TextBox ID="txt8" runat="server" Width="22px" Text='<%# Eval("D8") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="9"><ItemTemplate><asp:TextBox ID="txt9" runat="server" Width="22px" Text='<%# Eval("D9") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="10"><ItemTemplate><asp:TextBox ID="txt10" runat="server" Width="22px" Text='<%# Eval("D10") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="11"><ItemTemplate><asp:TextBox ID="txt11" runat="server" Width="22px" Text='<%# Eval("D11") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="12"><ItemTemplate><asp:TextBox ID="txt12" runat="server" Width="22px" Text='<%# Eval("D12") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="13"><ItemTemplate><asp:TextBox ID="txt13" runat="server" Width="22px" Text='<%# Eval("D13") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="14"><ItemTemplate><asp:TextBox ID="txt14" runat="server" Width="22px" Text='<%# Eval("D14") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="15"><ItemTemplate><asp:TextBox ID="txt15" runat="server" Width="22px" Text='<%# Eval("D15") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="16"><ItemTemplate><asp:TextBox ID="txt16" runat="server" Width="22px" Text='<%# Eval("D16") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="17"><ItemTemplate><asp:TextBox ID="txt17" runat="server" Width="22px" Text='<%# Eval("D17") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="18"><ItemTemplate><asp:TextBox ID="txt18" runat="server" Width="22px" Text='<%# Eval("D18") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="19"><ItemTemplate><asp:TextBox ID="txt19" runat="server" Width="22px" Text='<%# Eval("D19") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="20"><ItemTemplate><asp:TextBox ID="txt20" runat="server" Width="22px" Text='<%# Eval("D20") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="21"><ItemTemplate><asp:TextBox ID="txt21" runat="server" Width="22px" Text='<%# Eval("D21") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="22"><ItemTemplate><asp:TextBox ID="txt22" runat="server" Width="22px" Text='<%# Eval("D22") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="23"><ItemTemplate><asp:TextBox ID="txt23" runat="server" Width="22px" Text='<%# Eval("D23") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="24"><ItemTemplate><asp:TextBox ID="txt24" runat="server" Width="22px" Text='<%# Eval("D24") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="25"><ItemTemplate><asp:TextBox ID="txt25" runat="server" Width="22px" Text='<%# Eval("D25") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="26"><ItemTemplate><asp:TextBox ID="txt26" runat="server" Width="22px" Text='<%# Eval("D26") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="27"><ItemTemplate><asp:TextBox ID="txt27" runat="server" Width="22px" Text='<%# Eval("D27") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="28"><ItemTemplate><asp:TextBox ID="txt28" runat="server" Width="22px" Text='<%# Eval("D28") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="29"><ItemTemplate><asp:TextBox ID="txt29" runat="server" Width="22px" Text='<%# Eval("D29") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="30"><ItemTemplate><asp:TextBox ID="txt30" runat="server" Width="22px" Text='<%# Eval("D30") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="31"><ItemTemplate><asp:TextBox ID="txt31" runat="server" Width="22px" Text='<%# Eval("D31") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="P"><ItemTemplate><asp:Label ID="lblPresent" runat="server" Text='<%# Eval("Present") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="A"><ItemTemplate><asp:Label ID="lblAbsent" runat="server" Text='<%# Eval("Absent") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="%"><ItemTemplate><asp:Label ID="lblPercentage" runat="server" Text='<%# Eval("Percentage") %>'></asp:Label></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <div>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnFullAttendance" runat="server" Text="Month's Attendance" OnClick="btnFullAttendance_Click" CausesValidation="false" />
            <asp:Button ID="btnGrnerate" runat="server" Text="Generate Attendance" OnClick="btnGrnerate_Click" CausesValidation="false" />
            <asp:Button ID="btnPrint" runat="server" Text="Print" OnClick="btnPrint_Click" CausesValidation="false" />
            <asp:Button ID="btnroutewiseattendance" runat="server" Text="Route-wise Attendance" OnClick="btnroutewiseattendance_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
