<%@ Page Language="C#" AutoEventWireup="true" Inherits="Communication_test_sms" MasterPageFile="~/All.master" Title="Test SMS" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Send SMS</h3>
        <table>
            <tr>
                <td>Branch</td>
                <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList></td>
                <td>Send to</td>
                <td>
                    <asp:RadioButton ID="rbStudent" runat="server" GroupName="SendTo" Text="Student" AutoPostBack="true" OnCheckedChanged="rbStudent_CheckedChanged" />
                    <asp:RadioButton ID="rbStaff" runat="server" GroupName="SendTo" Text="Staff" AutoPostBack="true" OnCheckedChanged="rbStaff_CheckedChanged" />
                </td>
            </tr>
            <tr>
                <td>Filter</td>
                <td>
                    <asp:DropDownList ID="ddlSelect" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSelect_SelectedIndexChanged">
                        <asp:ListItem Value="0">All</asp:ListItem>
                        <asp:ListItem>Homework</asp:ListItem>
                        <asp:ListItem>PTM</asp:ListItem>
                        <asp:ListItem>Holiday</asp:ListItem>
                        <asp:ListItem>Absent Student</asp:ListItem>
                        <asp:ListItem>Late Student</asp:ListItem>
                        <asp:ListItem>Present Student</asp:ListItem>
                        <asp:ListItem>Admission Category</asp:ListItem>
                        <asp:ListItem>Birthday</asp:ListItem>
                        <asp:ListItem>Defaulter</asp:ListItem>
                        <asp:ListItem>Transport Students</asp:ListItem>
                        <asp:ListItem>Transport Defaulter</asp:ListItem>
                        <asp:ListItem>Club</asp:ListItem>
                        <asp:ListItem>House</asp:ListItem>
                        <asp:ListItem>Area</asp:ListItem>
                    </asp:DropDownList>
                    <asp:DropDownList ID="ddlRoute" runat="server" AutoPostBack="true" Enabled="false" OnSelectedIndexChanged="ddlRoute_SelectedIndexChanged"></asp:DropDownList>
                    <asp:DropDownList ID="ddlAdmissionCategory" runat="server" AutoPostBack="true" Enabled="false" OnSelectedIndexChanged="ddlAdmissionCategory_SelectedIndexChanged"></asp:DropDownList>
                </td>
                <td>Staff</td>
                <td>
                    <asp:DropDownList ID="ddlStaff" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlStaff_SelectedIndexChanged">
                        <asp:ListItem>All</asp:ListItem>
                        <asp:ListItem>Teaching</asp:ListItem>
                        <asp:ListItem>Non Teaching</asp:ListItem>
                        <asp:ListItem>Birthday</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td>Date (dd/MM/yyyy)</td>
                <td>
                    <asp:TextBox ID="txtFromDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtFromDate" Format="dd/MM/yyyy" />
                </td>
                <td colspan="2"><asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" /></td>
            </tr>
        </table>
        <table>
            <tr>
                <td style="vertical-align: top">
                    <asp:GridView ID="grdClass" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" EmptyDataText="No classes">
                        <Columns>
                            <asp:TemplateField>
                                <ItemTemplate><asp:CheckBox ID="chkChild" runat="server" /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="Class" HeaderText="Class" />
                        </Columns>
                    </asp:GridView>
                </td>
                <td style="vertical-align: top">
                    <asp:GridView ID="grdSection" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" EmptyDataText="No sections">
                        <Columns>
                            <asp:TemplateField>
                                <ItemTemplate><asp:CheckBox ID="chkSectionChild" runat="server" /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="FullName" HeaderText="Section" />
                        </Columns>
                    </asp:GridView>
                </td>
                <td style="vertical-align: top">
                    Records: <asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label>
                    <asp:GridView ID="grdData" runat="server" AutoGenerateColumns="false" DataKeyNames="FMobileNo,MMobileNo,StudentName,AdmissionNo,ID,Class,Section" EmptyDataText="No students">
                        <Columns>
                            <asp:TemplateField>
                                <ItemTemplate><asp:CheckBox ID="chkGrdDataChild" runat="server" /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="AdmissionNo" HeaderText="Adm. No." />
                            <asp:BoundField DataField="StudentName" HeaderText="Student" />
                            <asp:BoundField DataField="Class" HeaderText="Class" />
                            <asp:BoundField DataField="Section" HeaderText="Section" />
                            <asp:BoundField DataField="FMobileNo" HeaderText="Mobile" />
                            <asp:BoundField DataField="MMobileNo" HeaderText="Mobile 2" />
                        </Columns>
                    </asp:GridView>
                    <asp:GridView ID="grdDataDefaulter" runat="server" AutoGenerateColumns="false" Visible="false" DataKeyNames="FMobileNo,MMobileNo,StudentName,AdmissionNo,ID,Class,Section,TFEE,FMONTH" EmptyDataText="No defaulters">
                        <Columns>
                            <asp:TemplateField>
                                <ItemTemplate><asp:CheckBox ID="chkGrdDataDefaulterChild" runat="server" /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="AdmissionNo" HeaderText="Adm. No." />
                            <asp:BoundField DataField="StudentName" HeaderText="Student" />
                            <asp:BoundField DataField="Class" HeaderText="Class" />
                            <asp:BoundField DataField="Section" HeaderText="Section" />
                            <asp:BoundField DataField="FMobileNo" HeaderText="Mobile" />
                            <asp:BoundField DataField="TFEE" HeaderText="Due" />
                            <asp:BoundField DataField="FMONTH" HeaderText="Month" />
                        </Columns>
                    </asp:GridView>
                    <asp:GridView ID="grdEmployee" runat="server" AutoGenerateColumns="false" Visible="false" DataKeyNames="EmpCode,EmpFullName,EmpMobileNo1" EmptyDataText="No staff">
                        <Columns>
                            <asp:TemplateField>
                                <ItemTemplate><asp:CheckBox ID="chkGrdEmpChild" runat="server" /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="EmpCode" HeaderText="Code" />
                            <asp:BoundField DataField="EmpFullName" HeaderText="Name" />
                            <asp:BoundField DataField="EmpMobileNo1" HeaderText="Mobile" />
                        </Columns>
                    </asp:GridView>
                </td>
            </tr>
        </table>
        <table>
            <tr>
                <td>Template</td>
                <td><asp:DropDownList ID="ddlTemplate" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTemplate_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td>Message</td>
                <td><asp:TextBox ID="txtMessageBody" runat="server" TextMode="MultiLine" Rows="4" Columns="60"></asp:TextBox></td>
            </tr>
            <tr>
                <td>Other numbers</td>
                <td><asp:TextBox ID="txtMobile" runat="server" Columns="60"></asp:TextBox> (comma separated)</td>
            </tr>
            <tr>
                <td>Send by</td>
                <td>
                    <asp:RadioButton ID="rbSms" runat="server" GroupName="Channel" Text="SMS" Checked="true" />
                    <asp:RadioButton ID="rbApp" runat="server" GroupName="Channel" Text="App" />
                    <asp:RadioButton ID="rbBoth" runat="server" GroupName="Channel" Text="Both" />
                    <asp:CheckBox ID="chkMTM" runat="server" Text="Both mobile numbers" />
                </td>
            </tr>
            <tr>
                <td></td>
                <td><asp:Button ID="btnSend" runat="server" Text="Send" OnClick="btnSend_Click" /></td>
            </tr>
            <tr>
                <td>Response</td>
                <td><asp:TextBox ID="txtResponse" runat="server" TextMode="MultiLine" Rows="3" Columns="60"></asp:TextBox></td>
            </tr>
        </table>
    </div>
</asp:Content>
