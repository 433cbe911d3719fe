<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_Student_StudentReportWizard" MasterPageFile="~/All.master" Title="Student Reports" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Student Reports</h3>
        <table>
                    <tr>
                        <td><asp:RadioButton ID="rbStudentList" runat="server" GroupName="Report" Text="Student List" Checked="true" /></td>
                        <td><asp:RadioButton ID="rbClassSecList" runat="server" GroupName="Report" Text="Class-Section List" /></td>
                        <td><asp:RadioButton ID="rbHouseWise" runat="server" GroupName="Report" Text="House Wise List" /></td>
                        <td><asp:RadioButton ID="rbMonthAtt" runat="server" GroupName="Report" Text="Attendance Summary" /></td>
                        <td><asp:RadioButton ID="rbReg" runat="server" GroupName="Report" Text="Registration List" /></td>
                    </tr>
                    <tr>
                        <td><asp:RadioButton ID="rbRegSummary" runat="server" GroupName="Report" Text="Registration Summary" /></td>
                        <td><asp:RadioButton ID="rbRegPoints" runat="server" GroupName="Report" Text="Registration Points" /></td>
                        <td><asp:RadioButton ID="rbAdmEnquiry" runat="server" GroupName="Report" Text="Admission Enquiry" /></td>
                        <td><asp:RadioButton ID="rbAdmnRegister1" runat="server" GroupName="Report" Text="Admission Register 1" /></td>
                        <td><asp:RadioButton ID="rbAdmnRegister2" runat="server" GroupName="Report" Text="Admission Register 2" /></td>
                    </tr>
                    <tr>
                        <td><asp:RadioButton ID="rbAdmnSummary" runat="server" GroupName="Report" Text="Admission Summary" /></td>
                        <td><asp:RadioButton ID="rbDocNotSubmitted" runat="server" GroupName="Report" Text="Documents Not Submitted" /></td>
                        <td><asp:RadioButton ID="rbDocumentNotSubmit" runat="server" GroupName="Report" Text="Documents Not Submitted (Current)" /></td>
                        <td><asp:RadioButton ID="rbCatCert" runat="server" GroupName="Report" Text="Admission Certificates (Excel)" /></td>
                        <td><asp:RadioButton ID="rbExpiredCertificate" runat="server" GroupName="Report" Text="Expired Certificates" AutoPostBack="true" OnCheckedChanged="rbExpiredCertificate_CheckedChanged" /></td>
                    </tr>
                    <tr>
                        <td><asp:RadioButton ID="rbStdHistory" runat="server" GroupName="Report" Text="Student History" AutoPostBack="true" OnCheckedChanged="rbStdHistory_CheckedChanged" /></td>
                        <td><asp:RadioButton ID="rbsmshistory" runat="server" GroupName="Report" Text="SMS History" /></td>
                        <td><asp:RadioButton ID="rbsmshistorySummary" runat="server" GroupName="Report" Text="SMS History Summary" /></td>
                        <td><asp:RadioButton ID="rbCancelList" runat="server" GroupName="Report" Text="Cancelled List" /></td>
                        <td><asp:RadioButton ID="rbDropoutList" runat="server" GroupName="Report" Text="Dropout List" /></td>
                    </tr>
                    <tr>
                        <td><asp:RadioButton ID="rbLeavingList" runat="server" GroupName="Report" Text="Leaving List" /></td>
                        <td><asp:RadioButton ID="rbRepeaterList" runat="server" GroupName="Report" Text="Repeater List" /></td>
                        <td><asp:RadioButton ID="rbSibling" runat="server" GroupName="Report" Text="Sibling List" /></td>
                        <td><asp:RadioButton ID="rbStudentSummary" runat="server" GroupName="Report" Text="Student Summary" /></td>
                        <td><asp:RadioButton ID="rbDisablity" runat="server" GroupName="Report" Text="Disability List" /></td>
                    </tr>
                    <tr>
                        <td><asp:RadioButton ID="rbDisablitytype" runat="server" GroupName="Report" Text="Disability Type" /></td>
                        <td><asp:RadioButton ID="rbBirthDayList" runat="server" GroupName="Report" Text="Birthday List" /></td>
                        <td><asp:RadioButton ID="rbListForRemark" runat="server" GroupName="Report" Text="List For Remark" /></td>
                        <td><asp:RadioButton ID="rbStdNotPro" runat="server" GroupName="Report" Text="Students Not Promoted" /></td>
                        <td><asp:RadioButton ID="rbSICard" runat="server" GroupName="Report" Text="Student I-Card" /></td>
                    </tr>
                    <tr>
                        <td><asp:RadioButton ID="rbSICardQR" runat="server" GroupName="Report" Text="Student I-Card (QR)" /></td>
                        <td><asp:RadioButton ID="rbSGatePass" runat="server" GroupName="Report" Text="Gate Pass List" /></td>
                        <td><asp:RadioButton ID="rbParentRequest" runat="server" GroupName="Report" Text="Parent Requests" /></td>
                        <td><asp:RadioButton ID="rbParentComplaint" runat="server" GroupName="Report" Text="Parent Complaints" /></td>
                        <td><asp:RadioButton ID="rbCSD" runat="server" GroupName="Report" Text="Class Strength Detail" /></td>
                    </tr>
                    <tr>
                        <td><asp:RadioButton ID="rbCharacterCertificate" runat="server" GroupName="Report" Text="Character Certificate" /></td>
                        <td><asp:RadioButton ID="rbBonafideCertificate" runat="server" GroupName="Report" Text="Bonafide Certificate" /></td>
                        <td><asp:RadioButton ID="rbProvisionalCertificate" runat="server" GroupName="Report" Text="Provisional Certificate" /></td>
                        <td><asp:RadioButton ID="rbAgeClassWise" runat="server" GroupName="Report" Text="Age Class Wise" /></td>
                        <td><asp:RadioButton ID="rbEnquiry" runat="server" GroupName="Report" Text="Enquiry List" /></td>
                    </tr>
                    <tr>
                        <td><asp:RadioButton ID="rbPtmSummary" runat="server" GroupName="Report" Text="PTM Attendance Summary" /></td>
                        <td><asp:RadioButton ID="rbMailLabel" runat="server" GroupName="Report" Text="Mail Labels" /></td>
                        <td><asp:RadioButton ID="rbclassSec" runat="server" GroupName="Report" Text="Class-Section Strength" AutoPostBack="true" OnCheckedChanged="rbclassSec_CheckedChanged" /></td>
                        <td><asp:RadioButton ID="rbSubjectWiseAtt" runat="server" GroupName="Report" Text="Subject Wise Attendance" AutoPostBack="true" OnCheckedChanged="rbSubjectWiseAtt_CheckedChanged" /></td>
                    </tr>
        </table>
        <table>
            <tr>
                <td><asp:Label ID="lblBranch" runat="server" Text="Branch"></asp:Label></td>
                <td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList></td>
                <td>Class Group</td>
                <td><asp:DropDownList ID="ddlClassGroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClassGroup_SelectedIndexChanged"></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblFromDate" runat="server" Text="From Date"></asp:Label></td>
                <td>
                    <asp:TextBox ID="txtFromDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtFromDate" Format="dd/MM/yyyy" />
                </td>
                <td><asp:Label ID="lblToDate" runat="server" Text="To Date"></asp:Label></td>
                <td>
                    <asp:TextBox ID="txtToDate" runat="server"></asp:TextBox>
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtToDate" Format="dd/MM/yyyy" />
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="lblAdmissionNo" runat="server" Text="Admission No."></asp:Label></td>
                <td><asp:TextBox ID="txtAdmissionNo" runat="server"></asp:TextBox></td>
                <td><asp:Label ID="lblToAdmissionNo" runat="server" Text="To Admission No."></asp:Label></td>
                <td><asp:TextBox ID="txtToAdmissionNo" runat="server"></asp:TextBox></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblCriteria1" runat="server" Text="Criteria"></asp:Label></td>
                <td>
                    <asp:DropDownList ID="ddlCriteria1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCriteria1_SelectedIndexChanged">
                        <asp:ListItem Value="0">Select</asp:ListItem>
                        <asp:ListItem Value="House">House</asp:ListItem>
                        <asp:ListItem Value="Club">Club</asp:ListItem>
                        <asp:ListItem Value="Caste">Caste</asp:ListItem>
                        <asp:ListItem Value="Stream">Stream</asp:ListItem>
                        <asp:ListItem Value="AdmissionCategory">AdmissionCategory</asp:ListItem>
                        <asp:ListItem Value="BloodGroup">BloodGroup</asp:ListItem>
                        <asp:ListItem Value="Route">Route</asp:ListItem>
                    </asp:DropDownList>
                </td>
                <td><asp:Label ID="lblFilter1" runat="server" Text="Filter"></asp:Label></td>
                <td><asp:DropDownList ID="ddlFilter1" runat="server"><asp:ListItem Value="0">Select</asp:ListItem></asp:DropDownList></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblEmp" runat="server" Text="Employee"></asp:Label></td>
                <td><asp:DropDownList ID="ddlEmployee" runat="server"></asp:DropDownList></td>
                <td><asp:Label ID="lblSubject" runat="server" Text="Subject" Visible="false"></asp:Label></td>
                <td><asp:DropDownList ID="ddlSubjects" runat="server" Visible="false"></asp:DropDownList></td>
            </tr>
            <tr>
                <td colspan="4">
                    <asp:CheckBox ID="chkNormal" runat="server" Text="Studying" Checked="true" />
                    <asp:CheckBox ID="chkCancel" runat="server" Text="Cancelled" />
                    <asp:CheckBox ID="chkDropout" runat="server" Text="Dropout" />
                    <asp:CheckBox ID="chkLeaving" runat="server" Text="Leaving" />
                    <asp:Label ID="lblchkFromdate" runat="server" Text="From Date Wise"></asp:Label><asp:CheckBox ID="chkFromdate" runat="server" />
                    <asp:CheckBox ID="chkissueDatewise" runat="server" Text="Issue Date Wise" />
                    <asp:CheckBox ID="chkLeavingDatewise" runat="server" Text="Leaving Date Wise" />
                </td>
            </tr>
            <tr>
                <td colspan="4">
                    <asp:RadioButton ID="rbListOne" runat="server" GroupName="ListType" Text="List One" Checked="true" />
                    <asp:RadioButton ID="rbListTwo" runat="server" GroupName="ListType" Text="List Two" />
                    | <asp:RadioButton ID="rbFront" runat="server" GroupName="Side" Text="Front" Checked="true" />
                    <asp:RadioButton ID="rbBack" runat="server" GroupName="Side" Text="Back" />
                    | <asp:RadioButton ID="rbDropout" runat="server" GroupName="DLC" Text="Dropout" />
                    <asp:RadioButton ID="rbLeaving" runat="server" GroupName="DLC" Text="Leaving" />
                    <asp:RadioButton ID="rbCancel" runat="server" GroupName="DLC" Text="Cancel" />
                    | <asp:RadioButton ID="rbWOFY" runat="server" GroupName="FYOption" Checked="true" /><asp:Label ID="lblWOFY" runat="server" Text="All Years"></asp:Label>
                    <asp:RadioButton ID="rbOFY" runat="server" GroupName="FYOption" /><asp:Label ID="lblOFY" runat="server" Text="This Year Only"></asp:Label>
                </td>
            </tr>
        </table>
        <table>
            <tr>
                <td style="vertical-align: top">
                    <asp:GridView ID="grdClass" runat="server" AutoGenerateColumns="false" DataKeyNames="ID">
                        <Columns>
                            <asp:TemplateField HeaderText="Select">
                                <ItemTemplate><asp:CheckBox ID="chkChild" runat="server" /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="Class" HeaderText="Class" />
                        </Columns>
                    </asp:GridView>
                </td>
                <td style="vertical-align: top">
                    <asp:GridView ID="grdSection" runat="server" AutoGenerateColumns="false" DataKeyNames="ID">
                        <Columns>
                            <asp:TemplateField HeaderText="Select">
                                <ItemTemplate><asp:CheckBox ID="chkChild" runat="server" /></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="FullName" HeaderText="Section" />
                        </Columns>
                    </asp:GridView>
                </td>
            </tr>
        </table>
        <asp:Button ID="btnPreview" runat="server" Text="Preview" OnClick="btnPreview_Click" />
        <asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" />
        <asp:Label ID="lblMsg" runat="server"></asp:Label>
        <h4>Excel Export</h4>
        <asp:DropDownList ID="ddlSelectFields" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSelectFields_SelectedIndexChanged">
            <asp:ListItem Value="StudentList">StudentList</asp:ListItem>
            <asp:ListItem Value="Admission">Admission</asp:ListItem>
            <asp:ListItem Value="Registration">Registration</asp:ListItem>
            <asp:ListItem Value="EmployeeList">EmployeeList</asp:ListItem>
        </asp:DropDownList>
        <asp:GridView ID="grdFields" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate><asp:CheckBox ID="chkFieldsChild" runat="server" Checked="true" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Field">
                    <ItemTemplate>
                        <asp:Label ID="lblFieldName_InGrid" runat="server" Text='<%# Eval("FieldName") %>'></asp:Label>
                        <asp:Label ID="lblAliasName_InGrid" runat="server" Text='<%# Eval("AliasName") %>' Visible="false"></asp:Label>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnExcelExport" runat="server" Text="Export To Excel" OnClick="btnExcelExport_Click" />
    </div>
</asp:Content>
