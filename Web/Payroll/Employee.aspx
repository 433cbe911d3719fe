<%@ Page Language="C#" AutoEventWireup="true" Inherits="Payroll_Employee" MasterPageFile="~/PayrollHome.master" Title="Employee" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">
        function OnClickLbrad(tab) { }
    </script>
    <asp:Label ID="lblContentMessage" runat="server"></asp:Label>
    <div id="AllContent" runat="server" visible="false">
        <h3>Employee</h3>
        <asp:Label ID="lblErrormsg" runat="server"></asp:Label>
        <div>
            Branch: <asp:DropDownList ID="ddlSerachBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSerachBranch_SelectedIndexChanged"></asp:DropDownList>
            <asp:DropDownList ID="DDldepart" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DDldepart_SelectedIndexChanged"></asp:DropDownList>
            <asp:DropDownList ID="DDldesig" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DDldesig_SelectedIndexChanged"></asp:DropDownList>
            <asp:RadioButton ID="rbNormal" runat="server" GroupName="Leaving" Text="Working" Checked="true" AutoPostBack="true" OnCheckedChanged="rbNormal_CheckedChanged" />
            <asp:RadioButton ID="rbLeave" runat="server" GroupName="Leaving" Text="Left" AutoPostBack="true" OnCheckedChanged="rbLeave_CheckedChanged" />
            Search: <asp:TextBox ID="TxtSearch" runat="server"></asp:TextBox>
            <asp:Button ID="BtnGO" runat="server" Text="Go" OnClick="BtnGO_Click" />
            <asp:Button ID="btnADD" runat="server" Text="Add New" OnClick="btnADD_Click" />
        </div>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" EmptyDataText="No records"
            OnRowCommand="GridView1_RowCommand" OnPageIndexChanging="GridView1_PageIndexChanging">
            <Columns>
                <asp:TemplateField HeaderText="Edit">
                    <ItemTemplate><asp:LinkButton ID="ImgbtnEdit" runat="server" Text="Edit" CommandName="Edits" CommandArgument='<%# Eval("ID") %>' OnClick="ImgbtnEdit_Click"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Delete">
                    <ItemTemplate><asp:LinkButton ID="ImgbtnDelete" runat="server" Text="Delete" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' OnClientClick="return confirm('Delete this employee?');"></asp:LinkButton></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="Code" runat="server" Text="Code" OnClick="Code_Click"></asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("EmpCode") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <HeaderTemplate><asp:LinkButton ID="Name" runat="server" Text="Name" OnClick="Name_Click"></asp:LinkButton></HeaderTemplate>
                    <ItemTemplate><%# Eval("EmpFullName") %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Department" HeaderText="Department" />
                <asp:BoundField DataField="Designation" HeaderText="Designation" />
                <asp:BoundField DataField="EmpMobileNo1" HeaderText="Mobile" />
                <asp:BoundField DataField="DateJoining" HeaderText="Joined" />
                <asp:BoundField DataField="BMMachineCode" HeaderText="Machine code" />
            </Columns>
        </asp:GridView>
        <div>
            Records: <asp:Label ID="lblRecordCount" runat="server"></asp:Label>
            <asp:Button ID="btnPrev" runat="server" Text="Prev" OnClick="btnPrev_Click" />
            Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40"></asp:TextBox>
            <asp:Button ID="btnGrdGO" runat="server" Text="Go" OnClick="btnGrdGO_Click" />
            <asp:Button ID="btnNext" runat="server" Text="Next" OnClick="btnNext_Click" />
        </div>

        <div id="fade" runat="server" style="display: none"></div>
        <div id="light" runat="server" style="display: none; border: 1px solid #999; padding: 8px;">
            <asp:ImageButton ID="imgClose" runat="server" AlternateText="Close" ToolTip="Close" ImageUrl="~/images/signout.svg" OnClick="imgClose_Click" CausesValidation="false" />
            <div>
                <asp:Button ID="Tab1" runat="server" Text="Employee Details" OnClick="Tab1_Click" CssClass="Initial" />
                <asp:Button ID="Tab2" runat="server" Text="Pay Structure" OnClick="Tab2_Click" CssClass="Initial" />
                <asp:Button ID="Tab3" runat="server" Text="Qualification / Experience" OnClick="Tab3_Click" CssClass="Initial" />
            </div>
            <asp:Label ID="Lblmessage" runat="server"></asp:Label>
            <asp:HiddenField ID="hdID" runat="server" />
            <asp:MultiView ID="MainView" runat="server" ActiveViewIndex="0">
                <asp:View ID="View1" runat="server">
                    <asp:LinkButton ID="lnkEditView1" runat="server" Text="Show form" OnClick="lnkEditView1_Click"></asp:LinkButton>
                    <asp:TextBox ID="Txtstatus" runat="server" Style="display: none"></asp:TextBox>
                    <asp:Panel ID="Panel1" runat="server">
                        <asp:ImageButton ID="imgbtnclose" runat="server" AlternateText="Hide form" ToolTip="Hide form" ImageUrl="~/images/signout.svg" OnClick="imgbtnclose_Click" CausesValidation="false" />
                        <asp:Label ID="Labelpayhead" runat="server"></asp:Label>
                        <table>
                            <tr>
                                <td>Branch</td><td><asp:DropDownList ID="ddlBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranch_SelectedIndexChanged"></asp:DropDownList></td>
                                <td>Code *</td><td><asp:TextBox ID="TxtCode" runat="server"></asp:TextBox></td>
                                <td>Old code</td><td><asp:TextBox ID="txtOldEmpCode" runat="server"></asp:TextBox></td>
                            </tr>
                            <tr>
                                <td>Machine code</td><td><asp:TextBox ID="txtMachine" runat="server"></asp:TextBox></td>
                                <td>Name *</td><td><asp:TextBox ID="Txtfname" runat="server"></asp:TextBox></td>
                                <td>Father's name</td><td><asp:TextBox ID="Txtlname" runat="server"></asp:TextBox></td>
                            </tr>
                            <tr>
                                <td>Mother's name</td><td><asp:TextBox ID="Txtmname" runat="server"></asp:TextBox></td>
                                <td>Gender *</td><td><asp:DropDownList ID="DDLGender" runat="server"><asp:ListItem>Select</asp:ListItem><asp:ListItem>Male</asp:ListItem><asp:ListItem>Female</asp:ListItem></asp:DropDownList></td>
                                <td>Marital status</td><td><asp:DropDownList ID="DDLstatus" runat="server"><asp:ListItem>Select</asp:ListItem><asp:ListItem>Married</asp:ListItem><asp:ListItem>Unmarried</asp:ListItem></asp:DropDownList></td>
                            </tr>
                            <tr>
                                <td>Spouse's name</td><td><asp:TextBox ID="txtSpouse" runat="server"></asp:TextBox></td>
                                <td>Spouse's mobile</td><td><asp:TextBox ID="txtPMobileNumber" runat="server"></asp:TextBox></td>
                                <td>Spouse's profession</td><td><asp:DropDownList ID="ddlPOS" runat="server"></asp:DropDownList></td>
                            </tr>
                            <tr>
                                <td>Emergency contact</td><td><asp:TextBox ID="txtEmContactPerson" runat="server"></asp:TextBox></td>
                                <td>Emergency number</td><td><asp:TextBox ID="txtEmContectNumber" runat="server"></asp:TextBox></td>
                                <td>Relation</td><td><asp:DropDownList ID="ddlRelation" runat="server"></asp:DropDownList></td>
                            </tr>
                            <tr>
                                <td>E-mail</td><td><asp:TextBox ID="Txtemail" runat="server"></asp:TextBox></td>
                                <td>Mobile *</td><td><asp:TextBox ID="TxtMobile" runat="server"></asp:TextBox></td>
                                <td>Disease</td><td><asp:TextBox ID="txtDisease" runat="server"></asp:TextBox></td>
                            </tr>
                            <tr>
                                <td>Department *</td><td><asp:DropDownList ID="DDLdepartment" runat="server"></asp:DropDownList></td>
                                <td>Designation *</td><td><asp:DropDownList ID="DDLdesignation" runat="server"></asp:DropDownList></td>
                                <td>Qualification *</td><td><asp:TextBox ID="txtQualification" runat="server"></asp:TextBox></td>
                            </tr>
                            <tr>
                                <td>Grade</td><td><asp:DropDownList ID="DDLgrade" runat="server"></asp:DropDownList></td>
                                <td>Shift</td><td><asp:DropDownList ID="DDLshift" runat="server"></asp:DropDownList></td>
                                <td>Service type</td><td><asp:DropDownList ID="DDLservicetype" runat="server"></asp:DropDownList></td>
                            </tr>
                            <tr>
                                <td>Birth date * (dd/MM/yyyy)</td><td><asp:TextBox ID="Txtdob" runat="server"></asp:TextBox></td>
                                <td>Marriage date</td><td><asp:TextBox ID="Txtmarriage" runat="server"></asp:TextBox></td>
                                <td>Joining date *</td><td><asp:TextBox ID="Txtdoj" runat="server"></asp:TextBox></td>
                            </tr>
                            <tr>
                                <td>Leaving date</td><td><asp:TextBox ID="Txtleaving" runat="server"></asp:TextBox>
                                    <asp:Calendar ID="CalendarAddition" runat="server" Visible="false" OnSelectionChanged="CalendarAddition_SelectionChanged"></asp:Calendar></td>
                                <td>Religion</td><td><asp:DropDownList ID="DDLreligion" runat="server"></asp:DropDownList></td>
                                <td>Community</td><td><asp:DropDownList ID="DDLcommunity" runat="server"></asp:DropDownList></td>
                            </tr>
                            <tr>
                                <td>Blood group</td><td><asp:DropDownList ID="DDLbloodgroup" runat="server"></asp:DropDownList></td>
                                <td>Physically handicapped</td><td><asp:DropDownList ID="DDLPH" runat="server"><asp:ListItem>Select</asp:ListItem><asp:ListItem>Yes</asp:ListItem><asp:ListItem>No</asp:ListItem></asp:DropDownList></td>
                                <td>Research work</td><td><asp:TextBox ID="txtResearch" runat="server"></asp:TextBox></td>
                            </tr>
                            <tr>
                                <td>Current address *</td><td><asp:TextBox ID="Txtaddress" runat="server"></asp:TextBox></td>
                                <td>State *</td><td><asp:DropDownList ID="DDLcstate" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DDLcstate_SelectedIndexChanged"></asp:DropDownList></td>
                                <td><asp:Label ID="lblCity" runat="server" Text="City"></asp:Label> *</td><td><asp:DropDownList ID="DDLccity" runat="server"></asp:DropDownList></td>
                            </tr>
                            <tr>
                                <td>Country</td><td><asp:DropDownList ID="DDLccountry" runat="server"></asp:DropDownList></td>
                                <td>Pin code</td><td><asp:TextBox ID="Txtpincode" runat="server"></asp:TextBox></td>
                                <td colspan="2"><asp:Button ID="btnCopyaddress" runat="server" Text="Same as current" OnClick="btnCopyaddress_Click" /></td>
                            </tr>
                            <tr>
                                <td>Permanent address *</td><td><asp:TextBox ID="Txtpaddress" runat="server"></asp:TextBox></td>
                                <td>State *</td><td><asp:DropDownList ID="DDLstate" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DDLstate_SelectedIndexChanged"></asp:DropDownList></td>
                                <td><asp:Label ID="lblPCity" runat="server" Text="City"></asp:Label> *</td><td><asp:DropDownList ID="ddlCity" runat="server"></asp:DropDownList></td>
                            </tr>
                            <tr>
                                <td>Country</td><td><asp:DropDownList ID="DDLcountry" runat="server"></asp:DropDownList></td>
                                <td>Pin code</td><td><asp:TextBox ID="TxtpPincode" runat="server"></asp:TextBox></td>
                                <td>Aadhar no.</td><td><asp:TextBox ID="txtAadharNo" runat="server"></asp:TextBox></td>
                            </tr>
                            <tr>
                                <td>PF no.</td><td><asp:TextBox ID="Txtpfnumber" runat="server"></asp:TextBox></td>
                                <td>PAN no.</td><td><asp:TextBox ID="Txtpannumber" runat="server"></asp:TextBox></td>
                                <td>ESI no.</td><td><asp:TextBox ID="Txtesinumber" runat="server"></asp:TextBox></td>
                            </tr>
                            <tr>
                                <td>UAN</td><td><asp:TextBox ID="txtUAN" runat="server"></asp:TextBox></td>
                                <td>Under FPS</td><td><asp:DropDownList ID="ddlFps" runat="server"><asp:ListItem>No</asp:ListItem><asp:ListItem>Yes</asp:ListItem></asp:DropDownList></td>
                                <td>Salary pay mode</td><td><asp:DropDownList ID="DDLsalorypaymode" runat="server" OnSelectedIndexChanged="DDLsalorypaymode_SelectedIndexChanged"></asp:DropDownList></td>
                            </tr>
                            <tr>
                                <td>Bank</td><td><asp:DropDownList ID="DDLbank" runat="server"></asp:DropDownList></td>
                                <td>Account no.</td><td><asp:TextBox ID="Txtbankaccountnumber" runat="server"></asp:TextBox></td>
                                <td>User type</td><td><asp:DropDownList ID="ddlUserType" runat="server">
                                    <asp:ListItem>User</asp:ListItem><asp:ListItem>Admin</asp:ListItem><asp:ListItem>Principal</asp:ListItem>
                                    <asp:ListItem>Chairman</asp:ListItem><asp:ListItem>Teacher</asp:ListItem><asp:ListItem>Management</asp:ListItem>
                                    <asp:ListItem Value="Account">Accounts</asp:ListItem><asp:ListItem>Other</asp:ListItem></asp:DropDownList></td>
                            </tr>
                            <tr>
                                <td>Class teacher</td><td><asp:DropDownList ID="ddlIsClassTeacher" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlIsClassTeacher_SelectedIndexChanged"><asp:ListItem>No</asp:ListItem><asp:ListItem>Yes</asp:ListItem></asp:DropDownList></td>
                                <td>Class</td><td><asp:DropDownList ID="ddlClass" runat="server"></asp:DropDownList></td>
                                <td>Section</td><td><asp:DropDownList ID="ddlSection" runat="server"></asp:DropDownList></td>
                            </tr>
                            <tr>
                                <td>Substitute</td><td><asp:DropDownList ID="ddlIsSubsitude" runat="server"><asp:ListItem>No</asp:ListItem><asp:ListItem>Yes</asp:ListItem></asp:DropDownList></td>
                                <td>Incharge</td><td><asp:DropDownList ID="ddlincharge" runat="server"><asp:ListItem>No</asp:ListItem><asp:ListItem>Yes</asp:ListItem></asp:DropDownList></td>
                                <td>Location verification</td><td><asp:DropDownList ID="ddlLocationVerification" runat="server"><asp:ListItem>No</asp:ListItem><asp:ListItem>Yes</asp:ListItem></asp:DropDownList></td>
                            </tr>
                            <tr>
                                <td>Photo</td><td><asp:FileUpload ID="EFile" runat="server" /></td>
                                <td colspan="4"><asp:Image ID="imgEMP" runat="server" Width="80" AlternateText="Photo" /></td>
                            </tr>
                        </table>
                        <asp:Button ID="Btnsave" runat="server" Text="Save" OnClick="Btnsave_Click" />
                        <asp:Button ID="Btnreset" runat="server" Text="Reset" OnClick="Btnreset_Click" CausesValidation="false" />
                        <asp:Button ID="btnPrintInfo" runat="server" Text="Print" OnClick="btnPrintInfo_Click" />
                    </asp:Panel>
                </asp:View>
                <asp:View ID="View2" runat="server">
                    <asp:LinkButton ID="lnkEditView2" runat="server" Text="Show form" OnClick="lnkEditView2_Click"></asp:LinkButton>
                    <div>
                        Pay group: <asp:TextBox ID="txtPayGroupsPS" runat="server" ReadOnly="true"></asp:TextBox>
                        <asp:RadioButton ID="rbCommon" runat="server" GroupName="PSType" Text="Common" Checked="true" AutoPostBack="true" OnCheckedChanged="rbCommon_CheckedChanged" />
                        <asp:RadioButton ID="rbInd" runat="server" GroupName="PSType" Text="Individual" AutoPostBack="true" OnCheckedChanged="rbInd_CheckedChanged" />
                        <asp:Label ID="lblEmpNamePS" runat="server" Text="Employee" Visible="false"></asp:Label>
                        <asp:DropDownList ID="ddlEmployeePS" runat="server" Visible="false"></asp:DropDownList>
                    </div>
                    <div>
                        Effective date: <asp:TextBox ID="TxtcalenderPS" runat="server"></asp:TextBox>
                        Pay head: <asp:DropDownList ID="DDLPayCodePS" runat="server"></asp:DropDownList>
                        Equation: <asp:TextBox ID="TxtPayEquationPS" runat="server"></asp:TextBox>
                        <asp:TextBox ID="txtforequationPS" runat="server" Style="display: none"></asp:TextBox>
                        <asp:CheckBox ID="ChkActivePS" runat="server" Text="Active" Checked="true" />
                        <asp:Label ID="lblIDPS" runat="server" Style="display: none"></asp:Label>
                        <asp:Button ID="btnSavePS" runat="server" Text="Save" OnClick="btnSavePS_Click" />
                        <asp:Button ID="btnResetPS" runat="server" Text="Reset" OnClick="btnResetPS_Click" />
                    </div>
                    <asp:Label ID="lblmsg" runat="server"></asp:Label>
                    <asp:Label ID="lblmessagePS" runat="server"></asp:Label>
                    <asp:GridView ID="GridViewPS1" runat="server" AutoGenerateColumns="false" EmptyDataText="No records" OnRowCommand="GridViewPS1_RowCommand1">
                        <Columns>
                            <asp:TemplateField HeaderText="Edit">
                                <ItemTemplate><asp:LinkButton ID="lnkEditPS" runat="server" Text="Edit" CommandName="Edits" CommandArgument='<%# Eval("ID") %>'></asp:LinkButton></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Delete">
                                <ItemTemplate><asp:LinkButton ID="lnkDeletePS" runat="server" Text="Delete" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>'></asp:LinkButton></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="EmpFullName" HeaderText="Employee" />
                            <asp:BoundField DataField="PayCode" HeaderText="Code" />
                            <asp:BoundField DataField="PayDesc" HeaderText="Pay head" />
                            <asp:BoundField DataField="EffectiveDate" HeaderText="Effective" />
                            <asp:BoundField DataField="PayEquation" HeaderText="Equation" />
                            <asp:BoundField DataField="Active" HeaderText="Active" />
                        </Columns>
                    </asp:GridView>
                    <div>
                        Codes: <asp:TextBox ID="TxtServerFormula" runat="server" ReadOnly="true"></asp:TextBox>
                        <asp:GridView ID="Gview" runat="server" AutoGenerateColumns="false">
                            <Columns>
                                <asp:BoundField DataField="ID" HeaderText="ID" />
                                <asp:BoundField DataField="PayCode" HeaderText="Code" />
                                <asp:BoundField DataField="PayDesc" HeaderText="Pay head" />
                            </Columns>
                        </asp:GridView>
                    </div>
                </asp:View>
                <asp:View ID="View3" runat="server">
                    <asp:LinkButton ID="lnkEditView3" runat="server" Text="Show form" OnClick="lnkEditView3_Click"></asp:LinkButton>
                    <asp:TextBox ID="txtTabHidden" runat="server" Style="display: none"></asp:TextBox>
                    <asp:HiddenField ID="hdQualId" runat="server" />
                    <h4>Qualification</h4>
                    <div>
                        <asp:DropDownList ID="ddlQualification" runat="server"></asp:DropDownList>
                        Board / university: <asp:TextBox ID="txtboard" runat="server"></asp:TextBox>
                        Year: <asp:TextBox ID="txtYearofpass" runat="server"></asp:TextBox>
                        Subjects: <asp:TextBox ID="txtSubjects" runat="server"></asp:TextBox>
                        Marks: <asp:TextBox ID="txtMarks" runat="server"></asp:TextBox>
                        <asp:Button ID="btnAddQual" runat="server" Text="Save" OnClick="btnAddQual_Click" />
                    </div>
                    <asp:GridView ID="grdEmpQualification" runat="server" AutoGenerateColumns="false" EmptyDataText="No qualifications" OnRowCommand="grdEmpQualification_RowCommand">
                        <Columns>
                            <asp:TemplateField HeaderText="Edit">
                                <ItemTemplate><asp:LinkButton ID="lnkEditQ" runat="server" Text="Edit" CommandName="Editq" CommandArgument='<%# Eval("ID") %>'></asp:LinkButton></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Delete">
                                <ItemTemplate><asp:LinkButton ID="lnkDeleteQ" runat="server" Text="Delete" CommandName="Deleteq" CommandArgument='<%# Eval("ID") %>'></asp:LinkButton></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="Qualification" HeaderText="Qualification" />
                            <asp:BoundField DataField="QualYear" HeaderText="Year" />
                            <asp:BoundField DataField="QualFrom" HeaderText="Board / university" />
                            <asp:BoundField DataField="Subject" HeaderText="Subjects" />
                            <asp:BoundField DataField="Percentage" HeaderText="Marks" />
                        </Columns>
                    </asp:GridView>
                    <h4>Work experience</h4>
                    <div>
                        Organisation: <asp:TextBox ID="txtOrganization" runat="server"></asp:TextBox>
                        Designation: <asp:DropDownList ID="txtDesignation" runat="server"></asp:DropDownList>
                        From: <asp:TextBox ID="txtFrom" runat="server"></asp:TextBox>
                        To: <asp:TextBox ID="txtTo" runat="server"></asp:TextBox>
                        Start salary: <asp:TextBox ID="txtStartSalary" runat="server"></asp:TextBox>
                        Last salary: <asp:TextBox ID="txtLastSalary" runat="server"></asp:TextBox>
                        Reason for leaving: <asp:TextBox ID="txtReason" runat="server"></asp:TextBox>
                        <asp:Button ID="btnSaveWorkE" runat="server" Text="Save" OnClick="btnSaveWorkE_Click" />
                    </div>
                    <asp:GridView ID="grdWorkExpe" runat="server" AutoGenerateColumns="false" EmptyDataText="No earlier jobs" OnRowCommand="grdWorkExpe_RowCommand">
                        <Columns>
                            <asp:TemplateField HeaderText="Edit">
                                <ItemTemplate><asp:LinkButton ID="lnkEditW" runat="server" Text="Edit" CommandName="EditW" CommandArgument='<%# Eval("ID") %>'></asp:LinkButton></ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Delete">
                                <ItemTemplate><asp:LinkButton ID="lnkDeleteW" runat="server" Text="Delete" CommandName="DeleteW" CommandArgument='<%# Eval("ID") %>'></asp:LinkButton></ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="Employer" HeaderText="Organisation" />
                            <asp:BoundField DataField="JobDesc" HeaderText="Designation" />
                            <asp:BoundField DataField="FromDate" HeaderText="From" />
                            <asp:BoundField DataField="ToDate" HeaderText="To" />
                            <asp:BoundField DataField="StartSalary" HeaderText="Start salary" />
                            <asp:BoundField DataField="LastSalary" HeaderText="Last salary" />
                            <asp:BoundField DataField="ReasonForLeaving" HeaderText="Reason" />
                        </Columns>
                    </asp:GridView>
                </asp:View>
            </asp:MultiView>
        </div>
    </div>
</asp:Content>
