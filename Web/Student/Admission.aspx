<%@ Page Language="C#" AutoEventWireup="true" Inherits="Student_Admission" MasterPageFile="~/All.master" Title="Admission" %>
<asp:Content ID="Content2" ContentPlaceHolderID="head" runat="server">
    <style type="text/css">
        .black_overlay { display: none; position: fixed; top: 0; left: 0; width: 100%; height: 100%; background: rgba(0,0,0,.5); z-index: 10; }
        .white_content { display: none; position: absolute; top: 5%; left: 5%; width: 88%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 11; }
        .popup { display: none; position: fixed; top: 20%; left: 30%; width: 40%; padding: 12px; background: #fff; border: 1px solid #888; z-index: 12; }
        .row { margin: 3px 0; }
        fieldset { margin: 6px 0; }
    </style>
    <script type="text/javascript">
        function OnClickLbrad(tab) { var t = document.getElementById('<%= txtTabHidden.ClientID %>'); if (t) { t.value = tab; } }
        function checkAllMonths(box) {
            var grid = document.getElementById('<%= grdMonthName.ClientID %>'); if (!grid) { return; }
            var boxes = grid.getElementsByTagName('input');
            for (var i = 0; i < boxes.length; i++) { if (boxes[i].type == 'checkbox') { boxes[i].checked = box.checked; } }
        }
        function showForm(display) {
            document.getElementById('<%= light.ClientID %>').style.display = display; document.getElementById('<%= fade.ClientID %>').style.display = display; return false;
        }
        function copyAddress() {
            document.getElementById('<%= txtPermanentaddress.ClientID %>').value = document.getElementById('<%= txtPresentaddress.ClientID %>').value; return false;
        }
    </script>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="lblContentMessage" runat="server" Text=""></asp:Label>
    <div id="AllContent" runat="server" visible="false">
            <div class="row"><asp:Label ID="lblPageName" runat="server" Text="Admission"></asp:Label> <asp:DropDownList ID="ddlSerachBranch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlSerachBranch_SelectedIndexChanged"></asp:DropDownList></div>
            <div class="row"><asp:TextBox ID="txtSearchAdmissionNo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtSearchFatherName" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtSearchMobileNo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:DropDownList ID="ddlClassSearch" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:DropDownList ID="ddlSectionSearch" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:ImageButton ID="ImgSearch" runat="server" ImageUrl="~/images/search.svg" AlternateText="Img Search" OnClick="BtnSearch_Click" /></div>
            <div class="row"><asp:RadioButton ID="rbNormal" runat="server" GroupName="status" Text="Normal" Checked="true" AutoPostBack="true" OnCheckedChanged="RbNormal_CheckedChanged" /></div>
            <div class="row"><asp:Label ID="llNormal" runat="server" Text=""></asp:Label> <asp:RadioButton ID="rbCancel" runat="server" GroupName="status" Text="Cancelled" AutoPostBack="true" OnCheckedChanged="RbCancel_CheckedChanged" /></div>
            <div class="row"><asp:Label ID="lblCancel" runat="server" Text="Cancel"></asp:Label> <asp:RadioButton ID="rbDropout" runat="server" GroupName="status" Text="Drop-out" AutoPostBack="true" OnCheckedChanged="RbDropout_CheckedChanged" /></div>
            <div class="row"><asp:Label ID="lblDropout" runat="server" Text="Dropout"></asp:Label> <asp:RadioButton ID="rbLeaving" runat="server" GroupName="status" Text="Leaving" AutoPostBack="true" OnCheckedChanged="RbLeaving_CheckedChanged" /></div>
            <div class="row"><asp:Label ID="lblLeaving" runat="server" Text="Leaving"></asp:Label> <asp:RadioButton ID="rbAll" runat="server" GroupName="status" Text="All years" AutoPostBack="true" OnCheckedChanged="RbAll_CheckedChanged" /></div>
            <div class="row"><asp:Label ID="lblAll" runat="server" Text="All"></asp:Label> <asp:Button ID="btnAddNew" runat="server" Text="Add New" OnClientClick="return showForm('block');" /></div>
            <div class="row"><asp:Label ID="lblSearchMeassage" runat="server" Text=""></asp:Label> <asp:GridView ID="grdMainQuick" runat="server" AutoGenerateColumns="false" OnRowCommand="GrdMainQuick_RowCommand" EmptyDataText="No records">
                <Columns>
                    <asp:TemplateField HeaderText="Edit"><ItemTemplate><asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>'>Edit</asp:LinkButton></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="AdmissionNo" HeaderText="Admission No." />
                    <asp:BoundField DataField="StudentName" HeaderText="Student" />
                    <asp:BoundField DataField="FatherName" HeaderText="Father" />
                    <asp:BoundField DataField="MotherName" HeaderText="Mother" />
                    <asp:BoundField DataField="Class" HeaderText="Class" />
                    <asp:BoundField DataField="Section" HeaderText="Section" />
                    <asp:BoundField DataField="RollNo" HeaderText="Roll No." />
                    <asp:BoundField DataField="FMobileNo" HeaderText="FMobileNo" />
                    <asp:BoundField DataField="AdmissionDate" HeaderText="Admission Date" />
                    <asp:BoundField DataField="FY" HeaderText="Session" />
                    <asp:TemplateField HeaderText="MMobileNo"><ItemTemplate><%# Eval("BranchType").ToString() == "school" ? Eval("MMobileNo") : Eval("RollNo") %></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Delete"><ItemTemplate><asp:LinkButton ID="lnkDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>' OnClientClick="return confirm('Delete this admission?');">Delete</asp:LinkButton></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView></div>
            <div class="row"><asp:Label ID="lblRecordCount" runat="server" Text="0"></asp:Label> <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Prev" OnClick="ImgPrev_Click" /></div>
            <div class="row"><asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="ImgNext_Click" /></div>
            <div class="row"><asp:TextBox ID="txtPageNo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Button ID="btnGo" runat="server" Text="Go" OnClick="BtnGo_Click" /></div>
        <div id="fade" runat="server" class="black_overlay"></div>
        <div id="light" runat="server" class="white_content">
            <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClientClick="return showForm('none');" />
            <div class="row"><asp:Label ID="lblStudentStatus" runat="server" Text=""></asp:Label> <asp:Label ID="lblBranchID" runat="server" Text="Branch ID"></asp:Label> <asp:DropDownList ID="ddlBranchID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlBranchID_SelectedIndexChanged"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblAdmissionID" runat="server" Text="Admission ID"></asp:Label> <asp:Label ID="lblAdmissionNo" runat="server" Text="Admission No"></asp:Label> <asp:TextBox ID="txtAdmissionNo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblName" runat="server" Text="Name"></asp:Label> <asp:TextBox ID="txtFirstName" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblLName" runat="server" Text="LName"></asp:Label> <asp:TextBox ID="txtLastName" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblAdmissionDate" runat="server" Text="Admission Date"></asp:Label> <asp:TextBox ID="txtDate" runat="server" placeholder="dd/MM/yyyy"></asp:TextBox></div>
            <div class="row"><ajaxToolkit:CalendarExtender ID="txtDate_CalendarExtender" runat="server" TargetControlID="txtDate" Format="dd/MM/yyyy" /></div>
            <div class="row"><asp:Label ID="lblDOJ" runat="server" Text="DOJ"></asp:Label> <asp:TextBox ID="txtDOJ" runat="server" placeholder="dd/MM/yyyy"></asp:TextBox></div>
            <div class="row"><ajaxToolkit:CalendarExtender ID="txtDOJ_CalendarExtender" runat="server" TargetControlID="txtDOJ" Format="dd/MM/yyyy" /></div>
            <div class="row"><asp:Label ID="lblSRNo" runat="server" Text="SRNo"></asp:Label> <asp:TextBox ID="txtSRNo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblSex" runat="server" Text="Sex"></asp:Label> <asp:RadioButton ID="rbMale" runat="server" GroupName="gender" Text="Male" Checked="true" /></div>
            <div class="row"><asp:Label ID="Label1" runat="server" Text="1"></asp:Label> <asp:RadioButton ID="rbFemale" runat="server" GroupName="gender" Text="Female" /></div>
            <div class="row"><asp:Label ID="Label2" runat="server" Text="2"></asp:Label> <asp:RadioButton ID="rbothr" runat="server" GroupName="gender" Text="Other" /></div>
            <div class="row"><asp:Label ID="Label3" runat="server" Text="3"></asp:Label> <asp:Label ID="lblDateOfBirth" runat="server" Text="Date Of Birth"></asp:Label> <asp:TextBox ID="txtDateOfBirth" runat="server" placeholder="dd/MM/yyyy"></asp:TextBox></div>
            <div class="row"><ajaxToolkit:CalendarExtender ID="txtDateOfBirth_CalendarExtender" runat="server" TargetControlID="txtDateOfBirth" Format="dd/MM/yyyy" /></div>
            <div class="row"><asp:HiddenField ID="hfDOBInWords" runat="server" /> <asp:TextBox ID="txtAge" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblReligionID" runat="server" Text="Religion ID"></asp:Label> <asp:DropDownList ID="ddlReligionID" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblFatherName" runat="server" Text="Father Name"></asp:Label> <asp:DropDownList ID="ddlFather" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:TextBox ID="txtFatherName" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblMotherName" runat="server" Text="Mother Name"></asp:Label> <asp:DropDownList ID="ddlMother" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:TextBox ID="txtMotherName" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblFatherMobNo" runat="server" Text="Father Mob No"></asp:Label> <asp:TextBox ID="txtFatherMobNo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblMobileNo" runat="server" Text="Mobile No"></asp:Label> <asp:TextBox ID="txtMobileNo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblContactNo" runat="server" Text="Contact No"></asp:Label> <asp:TextBox ID="txtStudentMobNo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblSMSALERT" runat="server" Text="SMSALERT"></asp:Label> <asp:TextBox ID="txtSMSALERT" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblAdmissionCategory" runat="server" Text="Admission Category"></asp:Label> <asp:DropDownList ID="ddlAdmissionCategory" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlAdmissionCategory_SelectedIndexChanged"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblBloodGroupID" runat="server" Text="Blood Group ID"></asp:Label> <asp:DropDownList ID="ddlBloodGroupID" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblCategory" runat="server" Text="Category"></asp:Label> <asp:DropDownList ID="ddlCategory" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblCaste" runat="server" Text="Caste"></asp:Label> <asp:DropDownList ID="ddlCaste" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblPresentaddress" runat="server" Text="Presentaddress"></asp:Label> <asp:TextBox ID="txtPresentaddress" runat="server" TextMode="MultiLine" Rows="2"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblState" runat="server" Text="State"></asp:Label> <asp:DropDownList ID="ddlState" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlState_SelectedIndexChanged"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblCity" runat="server" Text="City"></asp:Label> <asp:DropDownList ID="ddlCity" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblPincode" runat="server" Text="Pincode"></asp:Label> <asp:TextBox ID="txtPincode" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Button ID="btnCopyaddress" runat="server" Text="Same as present" OnClientClick="return copyAddress();" /></div>
            <div class="row"><asp:Label ID="lblPermanentaddress" runat="server" Text="Permanentaddress"></asp:Label> <asp:TextBox ID="txtPermanentaddress" runat="server" TextMode="MultiLine" Rows="2"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblPermanentArea" runat="server" Text="Permanent Area"></asp:Label> <asp:DropDownList ID="ddlPermanentArea" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblPState" runat="server" Text="PState"></asp:Label> <asp:DropDownList ID="ddlPState" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPState_SelectedIndexChanged"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblPCity" runat="server" Text="PCity"></asp:Label> <asp:DropDownList ID="ddlPCity" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblPPincode" runat="server" Text="PPincode"></asp:Label> <asp:TextBox ID="txtPPincode" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblAdmitSession" runat="server" Text=""></asp:Label> <asp:Label ID="lblCurSession" runat="server" Text=""></asp:Label> <asp:Label ID="lblProgram" runat="server" Text="Program"></asp:Label> <asp:DropDownList ID="ddlProgram" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlProgram_SelectedIndexChanged"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblStrim" runat="server" Text="Strim"></asp:Label> <asp:DropDownList ID="ddlStream" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblClass" runat="server" Text="Class"></asp:Label> <asp:DropDownList ID="ddlClass" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblSection" runat="server" Text="Section"></asp:Label> <asp:DropDownList ID="ddlSection" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlSection_SelectedIndexChanged"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblRollNo" runat="server" Text="Roll No"></asp:Label> <asp:TextBox ID="txtRollNo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="Label12" runat="server" Text="12"></asp:Label> <asp:DropDownList ID="ddlSmester" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:TextBox ID="txtFeeNo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblConcession" runat="server" Text="Concession"></asp:Label> <asp:DropDownList ID="ddlConcession" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblFeeGroup" runat="server" Text="Fee Group"></asp:Label> <asp:DropDownList ID="ddlFeeGroup" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblClubID" runat="server" Text="Club ID"></asp:Label> <asp:DropDownList ID="ddlClubID" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblHouseID" runat="server" Text="House ID"></asp:Label> <asp:DropDownList ID="ddlHouseID" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:DropDownList ID="ddlCurProgram" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCurProgram_SelectedIndexChanged"></asp:DropDownList></div>
            <div class="row"><asp:DropDownList ID="ddlCurStream" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:DropDownList ID="ddlCurClass" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:DropDownList ID="ddlCurSec" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:TextBox ID="txtCurRollNo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:DropDownList ID="ddlCurSemester" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:TextBox ID="txtCurFeeNo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:DropDownList ID="ddlCurConcession" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:DropDownList ID="ddlCurFeeGroup" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:DropDownList ID="ddlCurClubID" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:DropDownList ID="ddlCurHouseID" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:GridView ID="grdDocumentList" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" EmptyDataText="No documents">
                <Columns>
                    <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkDocumentChild" runat="server" Checked='<%# ((System.Data.DataRowView)Container.DataItem).Row.Table.Columns.Contains("IsChecked") && Convert.ToBoolean(Eval("IsChecked")) %>' /></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="FullName" HeaderText="Document" />
                </Columns>
            </asp:GridView></div>
            <div class="row"><asp:Label ID="lblFQualification" runat="server" Text="FQualification"></asp:Label> <asp:DropDownList ID="ddlFQualification" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblFOccupation" runat="server" Text="FOccupation"></asp:Label> <asp:DropDownList ID="ddlFOccupation" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblFDesignation" runat="server" Text="FDesignation"></asp:Label> <asp:DropDownList ID="ddlFDesignation" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblFEmail" runat="server" Text="FEmail"></asp:Label> <asp:TextBox ID="txtFEmail" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblFOfficalAddress" runat="server" Text="FOffical Address"></asp:Label> <asp:TextBox ID="txtFOfficalAddress" runat="server" TextMode="MultiLine" Rows="2"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblFIncome" runat="server" Text="FIncome"></asp:Label> <asp:TextBox ID="txtFIncome" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblAdharFathNo" runat="server" Text="Adhar Fath No"></asp:Label> <asp:TextBox ID="txtAdharFathNo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:CheckBox ID="chkIsFSE" runat="server" Text="Father is staff" /></div>
            <div class="row"><asp:Label ID="lblMQualifaction" runat="server" Text="MQualifaction"></asp:Label> <asp:DropDownList ID="ddlMQualification" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblMOccupation" runat="server" Text="MOccupation"></asp:Label> <asp:DropDownList ID="ddlMOccupation" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblMDesignation" runat="server" Text="MDesignation"></asp:Label> <asp:DropDownList ID="ddlMDesignation" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblMEmail" runat="server" Text="MEmail"></asp:Label> <asp:TextBox ID="txtMEmail" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblMOfficalAddress" runat="server" Text="MOffical Address"></asp:Label> <asp:TextBox ID="txtMOfficalAddress" runat="server" TextMode="MultiLine" Rows="2"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblMIncome" runat="server" Text="MIncome"></asp:Label> <asp:TextBox ID="txtMIncome" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblAdharMothNo" runat="server" Text="Adhar Moth No"></asp:Label> <asp:TextBox ID="txtAdharMothNo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:CheckBox ID="chkIsMSE" runat="server" Text="Mother is staff" /></div>
            <div class="row"><asp:Image ID="imgStudent" runat="server" ImageUrl="~/images/search.svg" Width="80px" AlternateText="Student" /></div>
            <div class="row"><asp:FileUpload ID="file_upload" runat="server" /></div>
            <div class="row"><asp:Image ID="imgFather" runat="server" ImageUrl="~/images/search.svg" Width="80px" AlternateText="Father" /></div>
            <div class="row"><asp:FileUpload ID="FFile" runat="server" /></div>
            <div class="row"><asp:Image ID="imgMother" runat="server" ImageUrl="~/images/search.svg" Width="80px" AlternateText="Mother" /></div>
            <div class="row"><asp:FileUpload ID="MFile" runat="server" /></div>
            <div class="row"><asp:Image ID="imgGaurdian" runat="server" ImageUrl="~/images/search.svg" Width="80px" AlternateText="Gaurdian" /></div>
            <div class="row"><asp:FileUpload ID="GFile" runat="server" /></div>
            <div class="row"><asp:Label ID="lblName1" runat="server" Text="Name1"></asp:Label> <asp:TextBox ID="txtG1Name" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblName2" runat="server" Text="Name2"></asp:Label> <asp:TextBox ID="txtG2Name" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblG1Address" runat="server" Text="G1 Address"></asp:Label> <asp:TextBox ID="txtG1Address" runat="server" TextMode="MultiLine" Rows="2"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblG1MobNo" runat="server" Text="G1 Mob No"></asp:Label> <asp:TextBox ID="txtG1MobNo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblG2MobNo" runat="server" Text="G2 Mob No"></asp:Label> <asp:TextBox ID="txtG2MobNo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblG2Address" runat="server" Text="G2 Address"></asp:Label> <asp:TextBox ID="txtG2Address" runat="server" TextMode="MultiLine" Rows="2"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtOtherDetails" runat="server" TextMode="MultiLine" Rows="2"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblTransportMode" runat="server" Text="Transport Mode"></asp:Label> <asp:DropDownList ID="ddlTransportMode" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlTransportMode_SelectedIndexChanged"><asp:ListItem Value="Own">Own</asp:ListItem><asp:ListItem Value="School">School</asp:ListItem><asp:ListItem Value="Private">Private</asp:ListItem></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblPresentarea" runat="server" Text="Presentarea"></asp:Label> <asp:DropDownList ID="ddlPresentarea" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblPickDrop" runat="server" Text="Pick Drop"></asp:Label> <asp:DropDownList ID="ddlPickDrop" runat="server"><asp:ListItem Value="Both">Both</asp:ListItem><asp:ListItem Value="Pick">Pick</asp:ListItem><asp:ListItem Value="Drop">Drop</asp:ListItem></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblPickStand" runat="server" Text="Pick Stand"></asp:Label> <asp:DropDownList ID="ddlPickStand" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlPickStand_SelectedIndexChanged"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblPickRoute" runat="server" Text="Pick Route"></asp:Label> <asp:DropDownList ID="ddlPickRoute" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPickRoute_SelectedIndexChanged"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="Label19" runat="server" Text="19"></asp:Label> <asp:Label ID="lblPickDriver" runat="server" Text=""></asp:Label> <asp:Label ID="lblPickTime" runat="server" Text="Pick Time"></asp:Label> <asp:Label ID="txtPickTime" runat="server" Text=""></asp:Label></div>
            <div class="row"><asp:Label ID="lblDropArea" runat="server" Text="Drop Area"></asp:Label> <asp:DropDownList ID="ddlDropArea" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblDropStand" runat="server" Text="Drop Stand"></asp:Label> <asp:DropDownList ID="ddlDropStand" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlDropStand_SelectedIndexChanged"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblDropRoute" runat="server" Text="Drop Route"></asp:Label> <asp:DropDownList ID="ddlDropRoute" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDropRoute_SelectedIndexChanged"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblDriverType" runat="server" Text="Driver Type"></asp:Label> <asp:Label ID="lblDropDriver" runat="server" Text=""></asp:Label> <asp:DropDownList ID="ddlPvtdriver" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblDropTime" runat="server" Text="Drop Time"></asp:Label> <asp:Label ID="txtDropTime" runat="server" Text=""></asp:Label></div>
            <div class="row"><asp:GridView ID="grdMonthName" runat="server" AutoGenerateColumns="false" DataKeyNames="ID">
                <Columns>
                    <asp:TemplateField>
                        <HeaderTemplate><asp:CheckBox ID="chkMonthParent" runat="server" onclick="checkAllMonths(this);" /></HeaderTemplate>
                        <ItemTemplate><asp:CheckBox ID="chkMonthChild" runat="server" Checked='<%# ((System.Data.DataRowView)Container.DataItem).Row.Table.Columns.Contains("IsChecked") && Convert.ToBoolean(Eval("IsChecked")) %>' /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="MonthName" HeaderText="Month" />
                </Columns>
            </asp:GridView></div>
            <div class="row"><asp:DropDownList ID="ddlStudentHistorySearch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlStudentHistorySearch_SelectedIndexChanged"><asp:ListItem Value="STUDENT HISTORY">STUDENT HISTORY</asp:ListItem><asp:ListItem Value="RESULT SUMMARY">RESULT SUMMARY</asp:ListItem><asp:ListItem Value="RESULT SUBJECT">RESULT SUBJECT</asp:ListItem><asp:ListItem Value="PAID FEES">PAID FEES</asp:ListItem><asp:ListItem Value="ATTENDANCE">ATTENDANCE</asp:ListItem><asp:ListItem Value="SIBLING">SIBLING</asp:ListItem></asp:DropDownList></div>
            <div class="row"><asp:RadioButton ID="rbMarks" runat="server" GroupName="result" Text="Marks" Checked="true" AutoPostBack="true" OnCheckedChanged="RbMarks_CheckedChanged" /></div>
            <div class="row"><asp:Label ID="lblMarks" runat="server" Text="Marks"></asp:Label> <asp:RadioButton ID="rbGrade" runat="server" GroupName="result" Text="Grade" AutoPostBack="true" OnCheckedChanged="RbGrade_CheckedChanged" /></div>
            <div class="row"><asp:Label ID="lblGrade" runat="server" Text="Grade"></asp:Label> <asp:GridView ID="grdStudentHistory" runat="server" AutoGenerateColumns="true" EmptyDataText="No records"></asp:GridView></div>
            <div class="row"><asp:GridView ID="GrdResultHistory" runat="server" AutoGenerateColumns="true" EmptyDataText="No records"></asp:GridView></div>
            <div class="row"><asp:GridView ID="grdFessHistory" runat="server" AutoGenerateColumns="true" EmptyDataText="No records"></asp:GridView></div>
            <div class="row"><asp:GridView ID="GridSibling" runat="server" AutoGenerateColumns="true" EmptyDataText="No records"></asp:GridView></div>
            <div class="row"><asp:GridView ID="grdAttendanceHistory" runat="server" AutoGenerateColumns="true" EmptyDataText="No records"></asp:GridView></div>
            <div id="abc" runat="server" visible="false">
            <div class="row"><asp:Label ID="Label4" runat="server" Text="4"></asp:Label> <asp:Label ID="Label8" runat="server" Text="8"></asp:Label> <asp:Label ID="Label9" runat="server" Text="9"></asp:Label> <asp:Label ID="Label10" runat="server" Text="10"></asp:Label></div>
            </div>
            <div class="row"><asp:Label ID="lblAdhaStNo" runat="server" Text="Adha St No"></asp:Label> <asp:TextBox ID="txtAdhaStNo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblBelong" runat="server" Text="Belong"></asp:Label> <asp:DropDownList ID="ddlBelong" runat="server"><asp:ListItem Value="">Select</asp:ListItem><asp:ListItem Value="Yes">Yes</asp:ListItem><asp:ListItem Value="No">No</asp:ListItem></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblDAG" runat="server" Text="DAG"></asp:Label> <asp:DropDownList ID="ddlDAG" runat="server"><asp:ListItem Value="">Select</asp:ListItem><asp:ListItem Value="Yes">Yes</asp:ListItem><asp:ListItem Value="No">No</asp:ListItem></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblMinorityID" runat="server" Text="Minority ID"></asp:Label> <asp:DropDownList ID="ddlMinorityID" runat="server"><asp:ListItem Value="">Select</asp:ListItem><asp:ListItem Value="Yes">Yes</asp:ListItem><asp:ListItem Value="No">No</asp:ListItem></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblDisability" runat="server" Text="Disability"></asp:Label> <asp:TextBox ID="txtDisability" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblCommunityID" runat="server" Text="Community ID"></asp:Label> <asp:DropDownList ID="ddlCommunityID" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblBankAcc" runat="server" Text="Bank Acc"></asp:Label> <asp:TextBox ID="txtBankAcc" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblBank" runat="server" Text="Bank"></asp:Label> <asp:DropDownList ID="ddlBank" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblIFSCCode" runat="server" Text="IFSCCode"></asp:Label> <asp:TextBox ID="txtIFSCCode" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblMediumInstruction" runat="server" Text="Medium Instruction"></asp:Label> <asp:TextBox ID="txtMediumInstruction" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblResultID" runat="server" Text="Result ID"></asp:Label> <asp:DropDownList ID="ddlResultID" runat="server"><asp:ListItem Value="">Select</asp:ListItem><asp:ListItem Value="Pass">Pass</asp:ListItem><asp:ListItem Value="Fail">Fail</asp:ListItem></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblSEmailAddress" runat="server" Text="SEmail Address"></asp:Label> <asp:TextBox ID="txtSEmailAddress" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblStudentMobNo" runat="server" Text="Student Mob No"></asp:Label> <asp:TextBox ID="txtContactNo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblHeight" runat="server" Text="Height"></asp:Label> <asp:TextBox ID="txtHeight" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblWeight" runat="server" Text="Weight"></asp:Label> <asp:TextBox ID="txtWeight" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblActive" runat="server" Text="Active"></asp:Label> <asp:CheckBox ID="chkActive" runat="server" Text="App active" /></div>
            <div class="row"><asp:Label ID="lblSingleParent" runat="server" Text="Single Parent"></asp:Label> <asp:DropDownList ID="ddlSingleParent" runat="server"><asp:ListItem Value="No">No</asp:ListItem><asp:ListItem Value="Yes">Yes</asp:ListItem></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblOnlyChild" runat="server" Text="Only Child"></asp:Label> <asp:DropDownList ID="ddlOnlyChild" runat="server"><asp:ListItem Value="">Select</asp:ListItem><asp:ListItem Value="Yes">Yes</asp:ListItem><asp:ListItem Value="No">No</asp:ListItem></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblOnlyGirlChild" runat="server" Text="Only Girl Child"></asp:Label> <asp:DropDownList ID="ddlOnlyGirlChild" runat="server"><asp:ListItem Value="">Select</asp:ListItem><asp:ListItem Value="Yes">Yes</asp:ListItem><asp:ListItem Value="No">No</asp:ListItem></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblAdoptedChild" runat="server" Text="Adopted Child"></asp:Label> <asp:DropDownList ID="ddlAdoptedChild" runat="server"><asp:ListItem Value="">Select</asp:ListItem><asp:ListItem Value="Yes">Yes</asp:ListItem><asp:ListItem Value="No">No</asp:ListItem></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblSibling" runat="server" Text="Sibling"></asp:Label> <asp:TextBox ID="txtSibling" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblTransferCase" runat="server" Text="Transfer Case"></asp:Label> <asp:DropDownList ID="ddlTransferCase" runat="server"><asp:ListItem Value="False">False</asp:ListItem><asp:ListItem Value="True">True</asp:ListItem></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblLivingWith" runat="server" Text="Living With"></asp:Label> <asp:DropDownList ID="ddlLivingWith" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblLanguageID" runat="server" Text="Language ID"></asp:Label> <asp:DropDownList ID="ddlLanguageID" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblNationalityID" runat="server" Text="Nationality ID"></asp:Label> <asp:DropDownList ID="ddlNationalityID" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblAdmission" runat="server" Text="Admission"></asp:Label> <asp:DropDownList ID="ddlAdmissionType" runat="server"><asp:ListItem Value="New">New</asp:ListItem><asp:ListItem Value="Old">Old</asp:ListItem></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblUDISE" runat="server" Text="UDISE"></asp:Label> <asp:TextBox ID="txtUDISE" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblApaarID" runat="server" Text="Apaar ID"></asp:Label> <asp:TextBox ID="txtApaarID" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblSubjectStudies" runat="server" Text="Subject Studies"></asp:Label> <asp:TextBox ID="txtSubjectStudies" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblStudPreSchoolName" runat="server" Text="Stud Pre School Name"></asp:Label> <asp:TextBox ID="txtStudPreSchoolName" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblStudPreSchoolAddress" runat="server" Text="Stud Pre School Address"></asp:Label> <asp:TextBox ID="txtStudPreSchoolAddress" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblStudPreSchoolTCdate" runat="server" Text="Stud Pre School TCdate"></asp:Label> <asp:TextBox ID="txtStudPreSchoolTCdate" runat="server" placeholder="dd/MM/yyyy"></asp:TextBox></div>
            <div class="row"><ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtStudPreSchoolTCdate" Format="dd/MM/yyyy" /> <asp:Label ID="lblStudPreSchoolClass" runat="server" Text="Stud Pre School Class"></asp:Label> <asp:TextBox ID="txtStudPreSchoolClass" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblStudPreSchoolPercent" runat="server" Text="Stud Pre School Percent"></asp:Label> <asp:TextBox ID="txtStudPreSchoolPercent" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblAttendence" runat="server" Text="Attendence"></asp:Label> <asp:TextBox ID="txtAttendance" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblExtraActivity" runat="server" Text="Extra Activity"></asp:Label> <asp:TextBox ID="txtExtraActivity" runat="server" TextMode="MultiLine" Rows="2"></asp:TextBox></div>
            <div class="row"><asp:GridView ID="GrdViewDisablity" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" EmptyDataText="No disabilities">
                <Columns>
                    <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkDocumentChild" runat="server" Checked='<%# ((System.Data.DataRowView)Container.DataItem).Row.Table.Columns.Contains("IsChecked") && Convert.ToBoolean(Eval("IsChecked")) %>' /></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="FullName" HeaderText="Disability" />
                </Columns>
            </asp:GridView></div>
            <div id="divAcademic" runat="server"><fieldset><legend>Earlier education</legend>
            <div class="row"><asp:Label ID="Label28" runat="server" Text="28"></asp:Label> <asp:DropDownList ID="ddlAfter10th" runat="server"><asp:ListItem Value="">Select</asp:ListItem><asp:ListItem Value="12th">12th</asp:ListItem><asp:ListItem Value="Diploma">Diploma</asp:ListItem></asp:DropDownList></div>
            <div class="row"><asp:Label ID="Label27" runat="server" Text="27"></asp:Label> <asp:DropDownList ID="ddlResultStatus" runat="server"><asp:ListItem Value="">Select</asp:ListItem><asp:ListItem Value="Passed">Passed</asp:ListItem><asp:ListItem Value="Appearing">Appearing</asp:ListItem></asp:DropDownList></div>
            <div class="row"><asp:Label ID="label18" runat="server" Text="18"></asp:Label> <asp:TextBox ID="txt10thSchool" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txt10address" runat="server" TextMode="MultiLine" Rows="2"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txt10thBoard" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txt10thRollNo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txt10thDegree" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txt10thYearOfPass" runat="server"></asp:TextBox></div>
            <div class="row"><asp:DropDownList ID="ddl10thMarkingScheme" runat="server"><asp:ListItem Value="">Select</asp:ListItem><asp:ListItem Value="Percentage">Percentage</asp:ListItem><asp:ListItem Value="CGPA">CGPA</asp:ListItem><asp:ListItem Value="Grade">Grade</asp:ListItem></asp:DropDownList></div>
            <div class="row"><asp:TextBox ID="txt10thTotalMarks" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txt10thMarksObtained" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txt10thPercentageCGPA" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="label5" runat="server" Text="5"></asp:Label> <asp:TextBox ID="txt12thSchool" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txt12address" runat="server" TextMode="MultiLine" Rows="2"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txt12thBoard" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txt12thRollNo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txt12thDegree" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txt12thYearOfP" runat="server"></asp:TextBox></div>
            <div class="row"><asp:DropDownList ID="ddl12thMarkingScheme" runat="server"><asp:ListItem Value="">Select</asp:ListItem><asp:ListItem Value="Percentage">Percentage</asp:ListItem><asp:ListItem Value="CGPA">CGPA</asp:ListItem><asp:ListItem Value="Grade">Grade</asp:ListItem></asp:DropDownList></div>
            <div class="row"><asp:TextBox ID="txt12thTotalMarks" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txt12thMarksObtain" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txt12thCGPA" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="label13" runat="server" Text="13"></asp:Label> <asp:TextBox ID="txtOTSchool" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtotaddress" runat="server" TextMode="MultiLine" Rows="2"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtOTBoard" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtOTRollN" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtOTDegree" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtOTYearOP" runat="server"></asp:TextBox></div>
            <div class="row"><asp:DropDownList ID="ddlOTMarkingScheme" runat="server"><asp:ListItem Value="">Select</asp:ListItem><asp:ListItem Value="Percentage">Percentage</asp:ListItem><asp:ListItem Value="CGPA">CGPA</asp:ListItem><asp:ListItem Value="Grade">Grade</asp:ListItem></asp:DropDownList></div>
            <div class="row"><asp:TextBox ID="txtOTTotalMarks" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtOTMarksObt" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtOTCGPA" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="label6" runat="server" Text="6"></asp:Label> <asp:TextBox ID="txtDiploma" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtdaddress" runat="server" TextMode="MultiLine" Rows="2"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtDplboard" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtDplRollN" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtDplDegree" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtDplYop" runat="server"></asp:TextBox></div>
            <div class="row"><asp:DropDownList ID="ddlDplMarkingScheme" runat="server"><asp:ListItem Value="">Select</asp:ListItem><asp:ListItem Value="Percentage">Percentage</asp:ListItem><asp:ListItem Value="CGPA">CGPA</asp:ListItem><asp:ListItem Value="Grade">Grade</asp:ListItem></asp:DropDownList></div>
            <div class="row"><asp:TextBox ID="txtDplTotalM" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtDplMarksOb" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtDplCgpa" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="label11" runat="server" Text="11"></asp:Label> <asp:TextBox ID="txtGRCollege" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtgaddress" runat="server" TextMode="MultiLine" Rows="2"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtGrBoard" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtGRRollN" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtGRDegree" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtGRYearop" runat="server"></asp:TextBox></div>
            <div class="row"><asp:DropDownList ID="ddlGrMarkingScheme" runat="server"><asp:ListItem Value="">Select</asp:ListItem><asp:ListItem Value="Percentage">Percentage</asp:ListItem><asp:ListItem Value="CGPA">CGPA</asp:ListItem><asp:ListItem Value="Grade">Grade</asp:ListItem></asp:DropDownList></div>
            <div class="row"><asp:TextBox ID="txtGRTotalM" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtGRMarksObt" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtGrCGPA" runat="server"></asp:TextBox></div>
            </fieldset></div>
            <div class="row"><asp:Label ID="Label7" runat="server" Text="7"></asp:Label> <asp:FileUpload ID="file_Doc1" runat="server" /></div>
            <div class="row"><asp:HyperLink ID="viewSign" runat="server" Target="_blank" Text="View" Visible="false"></asp:HyperLink></div>
            <div class="row"><asp:Button ID="editSign" runat="server" Text="Change" OnClick="editSign_Click" Visible="false" /></div>
            <div class="row"><asp:Label ID="Label14" runat="server" Text="14"></asp:Label> <asp:FileUpload ID="file_Doc2" runat="server" /></div>
            <div class="row"><asp:HyperLink ID="viewTenMark" runat="server" Target="_blank" Text="View" Visible="false"></asp:HyperLink></div>
            <div class="row"><asp:Button ID="editTenMark" runat="server" Text="Change" OnClick="editTenMark_Click" Visible="false" /></div>
            <div class="row"><asp:Label ID="Label15" runat="server" Text="15"></asp:Label> <asp:FileUpload ID="file_Doc3" runat="server" /></div>
            <div class="row"><asp:HyperLink ID="viewTwel" runat="server" Target="_blank" Text="View" Visible="false"></asp:HyperLink></div>
            <div class="row"><asp:Button ID="editTwel" runat="server" Text="Change" OnClick="editTwel_Click" Visible="false" /></div>
            <div class="row"><asp:Label ID="Label16" runat="server" Text="16"></asp:Label> <asp:FileUpload ID="file_Doc4" runat="server" /></div>
            <div class="row"><asp:HyperLink ID="viewDiploma" runat="server" Target="_blank" Text="View" Visible="false"></asp:HyperLink></div>
            <div class="row"><asp:Button ID="editDiploma" runat="server" Text="Change" OnClick="editDiploma_Click" Visible="false" /></div>
            <div class="row"><asp:Label ID="Label17" runat="server" Text="17"></asp:Label> <asp:FileUpload ID="file_Doc5" runat="server" /></div>
            <div class="row"><asp:HyperLink ID="viewGrad" runat="server" Target="_blank" Text="View" Visible="false"></asp:HyperLink></div>
            <div class="row"><asp:Button ID="editGrad" runat="server" Text="Change" OnClick="editGrad_Click" Visible="false" /></div>
            <div class="row"><asp:Label ID="Label24" runat="server" Text="24"></asp:Label> <asp:FileUpload ID="file_Doc6" runat="server" /></div>
            <div class="row"><asp:HyperLink ID="viewMC" runat="server" Target="_blank" Text="View" Visible="false"></asp:HyperLink></div>
            <div class="row"><asp:Button ID="editMC" runat="server" Text="Change" OnClick="editMC_Click" Visible="false" /></div>
            <div class="row"><asp:Label ID="Label25" runat="server" Text="25"></asp:Label> <asp:FileUpload ID="file_Doc7" runat="server" /></div>
            <div class="row"><asp:HyperLink ID="viewCC" runat="server" Target="_blank" Text="View" Visible="false"></asp:HyperLink></div>
            <div class="row"><asp:Button ID="editCC" runat="server" Text="Change" OnClick="editCC_Click" Visible="false" /></div>
            <div class="row"><asp:Label ID="Label26" runat="server" Text="26"></asp:Label> <asp:FileUpload ID="file_Doc8" runat="server" /></div>
            <div class="row"><asp:HyperLink ID="viewAadhaar" runat="server" Target="_blank" Text="View" Visible="false"></asp:HyperLink></div>
            <div class="row"><asp:Button ID="editAadhaar" runat="server" Text="Change" OnClick="editAadhaar_Click" Visible="false" /></div>
            <div class="row"><asp:Label ID="Label20" runat="server" Text="20"></asp:Label> <asp:FileUpload ID="file_Doc9" runat="server" /></div>
            <div class="row"><asp:HyperLink ID="viewaddressproof1" runat="server" Target="_blank" Text="View" Visible="false"></asp:HyperLink></div>
            <div class="row"><asp:Button ID="editaddressproof1" runat="server" Text="Change" OnClick="editaddressproof1_Click" Visible="false" /></div>
            <div class="row"><asp:Label ID="Label21" runat="server" Text="21"></asp:Label> <asp:FileUpload ID="file_Doc10" runat="server" /></div>
            <div class="row"><asp:HyperLink ID="viewaddressproof2" runat="server" Target="_blank" Text="View" Visible="false"></asp:HyperLink></div>
            <div class="row"><asp:Button ID="editaddressproof2" runat="server" Text="Change" OnClick="editaddressproof2_Click" Visible="false" /></div>
            <div class="row"><asp:HiddenField ID="lblCertificateID" runat="server" /> <asp:Label ID="Label22" runat="server" Text="22"></asp:Label> <asp:TextBox ID="TxtCertificate" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="Label241" runat="server" Text="241"></asp:Label> <asp:TextBox ID="txtValidTill" runat="server" placeholder="dd/MM/yyyy"></asp:TextBox></div>
            <div class="row"><asp:Label ID="Label23" runat="server" Text="23"></asp:Label> <asp:TextBox ID="txtIssueDate" runat="server" AutoPostBack="true" OnTextChanged="txtIssueDate_TextChanged" placeholder="dd/MM/yyyy"></asp:TextBox></div>
            <div class="row"><ajaxToolkit:CalendarExtender ID="CalendarExtender4" runat="server" TargetControlID="txtIssueDate" Format="dd/MM/yyyy" /> <asp:Label ID="Label215" runat="server" Text="215"></asp:Label> <asp:TextBox ID="TxtRemarks" runat="server" TextMode="MultiLine" Rows="2"></asp:TextBox></div>
            <div class="row"><asp:Label ID="Label2d3" runat="server" Text="2d3"></asp:Label> <asp:TextBox ID="txtRecivedDate" runat="server" placeholder="dd/MM/yyyy"></asp:TextBox></div>
            <div class="row"><ajaxToolkit:CalendarExtender ID="CalendarExtender4s" runat="server" TargetControlID="txtRecivedDate" Format="dd/MM/yyyy" /> <asp:Label ID="lblAnnual" runat="server" Text="Annual"></asp:Label> <asp:TextBox ID="txtAnnualIncome" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblcount" runat="server" Text="count"></asp:Label> <asp:DropDownList ID="ddlCertificateCount" runat="server"><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem></asp:DropDownList></div>
            <div class="row"><asp:Label ID="Label216" runat="server" Text="216"></asp:Label> <asp:FileUpload ID="UploadCertificate" runat="server" /></div>
            <div class="row"><asp:Button ID="btnSaveCertificate" runat="server" Text="Save" OnClick="btnSaveCertificate_Click" /></div>
            <div class="row"><asp:GridView ID="gridCertificate" runat="server" AutoGenerateColumns="false" OnRowCommand="gridCertificate_RowCommand" EmptyDataText="No certificates">
                <Columns>
                    <asp:BoundField DataField="CertificateNo" HeaderText="Certificate No." />
                    <asp:BoundField DataField="AdmissionCategory" HeaderText="Category" />
                    <asp:BoundField DataField="IssueDate" HeaderText="Issued" />
                    <asp:BoundField DataField="ValidTill" HeaderText="Valid Till" />
                    <asp:BoundField DataField="Remarks" HeaderText="Remarks" />
                    <asp:TemplateField><ItemTemplate>
                        <asp:LinkButton ID="lnkCertEdit" runat="server" CommandName="Edits" CommandArgument='<%# Eval("ID") %>'>Edit</asp:LinkButton>
                        <asp:LinkButton ID="lnkCertDelete" runat="server" CommandName="Deletes" CommandArgument='<%# Eval("ID") %>'>Delete</asp:LinkButton>
                    </ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView></div>
            <div class="row"><asp:Label ID="lblMessage" runat="server" Text=""></asp:Label> <asp:TextBox ID="txtRegnNo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtFormNo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:TextBox ID="txtAdmNo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Button ID="btnFetch" runat="server" Text="Fetch" OnClick="BtnFetch_Click" /></div>
            <div class="row"><asp:Button ID="btnDocument" runat="server" Text="Documents" OnClick="BtnDocument_Click" /></div>
            <div class="row"><asp:Button ID="btnCopyTo" runat="server" Text="Copy To" OnClick="BtnCopyTo_Click" /></div>
            <div class="row"><asp:Button ID="btnPrintInfo" runat="server" Text="Print Info" OnClick="BtnPrintInfo_Click" /></div>
            <div class="row"><asp:Button ID="btnPrintForm" runat="server" Text="Print Form" OnClick="BtnPrintForm_Click" /></div>
            <div class="row"><asp:Button ID="btnPrintFormC" runat="server" Text="Print Form" OnClick="btnPrintFormC_Click" /></div>
            <div class="row"><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="BtnSave_Click" /></div>
            <div class="row"><asp:Button ID="btnReAdmit" runat="server" Text="Re-Admit" OnClick="BtnReAdmit_Click" /></div>
            <div class="row"><asp:Button ID="btnDropout" runat="server" Text="Drop-out" OnClick="BtnDropout_Click" /></div>
            <div class="row"><asp:Button ID="btnCancel" runat="server" Text="Cancel Admission" OnClick="BtnCancel_Click" /></div>
            <div class="row"><asp:Button ID="btnReset" runat="server" Text="Reset" OnClientClick="document.forms[0].reset();return false;" /></div>
        </div>
        <div id="POPDropOutForm" runat="server" class="popup">
            <div class="row"><asp:ImageButton ID="imgClosePortlet" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close Portlet" OnClick="ImgClosePortlet_Click" /></div>
            <div class="row"><asp:Label ID="lblDropoutDate" runat="server" Text="Dropout Date"></asp:Label> <asp:TextBox ID="txtDropoutDate" runat="server" placeholder="dd/MM/yyyy"></asp:TextBox></div>
            <div class="row"><ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txtDropoutDate" Format="dd/MM/yyyy" /> <asp:Label ID="lblShowDropOutMsg" runat="server" Text=""></asp:Label> <asp:Button ID="btnDropoutAdmission" runat="server" Text="Drop-out" OnClick="BtnDropoutAdmission_Click" /></div>
        </div>
        <div id="POPCancelForm" runat="server" class="popup">
            <div class="row"><asp:ImageButton ID="imgClosePortlet1" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close Portlet1" OnClick="ImgClosePortlet1_Click" /></div>
            <div class="row"><asp:Label ID="lblCancelDate" runat="server" Text="Cancel Date"></asp:Label> <asp:TextBox ID="txtCancelDate" runat="server" placeholder="dd/MM/yyyy"></asp:TextBox></div>
            <div class="row"><ajaxToolkit:CalendarExtender ID="CalendarExtender3" runat="server" TargetControlID="txtCancelDate" Format="dd/MM/yyyy" /> <asp:Label ID="lblShowCancelMsg" runat="server" Text=""></asp:Label> <asp:Button ID="btnCancelAdmission" runat="server" Text="Cancel" OnClick="BtnCancelAdmission_Click" /></div>
        </div>
        <div id="popCopyTo" runat="server" class="popup">
            <div class="row"><asp:ImageButton ID="imgCopyTo" runat="server" ImageUrl="~/images/close.svg" AlternateText="Copy To" OnClick="ImgCopyTo_Click" /></div>
            <div class="row"><asp:Label ID="lblBranchNameCopyTo" runat="server" Text="Branch Name Copy To"></asp:Label> <asp:DropDownList ID="ddlBranchNameCopyTo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DdlBranchNameCopyTo_SelectedIndexChanged"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblCopyClass" runat="server" Text="Copy Class"></asp:Label> <asp:DropDownList ID="ddlCopyClass" runat="server"></asp:DropDownList></div>
            <div class="row"><asp:Label ID="lblAdmnNoCopyTo" runat="server" Text="Admn No Copy To"></asp:Label> <asp:TextBox ID="txtAdmnNoCopyTo" runat="server"></asp:TextBox></div>
            <div class="row"><asp:Label ID="lblCopyMss" runat="server" Text=""></asp:Label> <asp:Button ID="btnCopySave" runat="server" Text="Save Copy" OnClick="BtnCopySave_Click" /></div>
        </div>
        <div id="popDocument" runat="server" class="popup">
            <div class="row"><asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="~/images/close.svg" AlternateText="Image Button1" OnClick="ImgDocument_Click" /></div>
            <div class="row"><asp:Repeater ID="Repeaterimages" runat="server" OnItemCommand="Repeaterimages_ItemCommand">
                <ItemTemplate>
                    <div><asp:HyperLink ID="lnkDoc" runat="server" NavigateUrl='<%# Eval("DPhoto") %>' Target="_blank" Text='<%# "Document " + Eval("DocNo") %>'></asp:HyperLink>
                    <asp:LinkButton ID="lnkDeleteDoc" runat="server" CommandName="DeleteDoc" CommandArgument='<%# Eval("ID") %>'>Delete</asp:LinkButton></div>
                </ItemTemplate>
            </asp:Repeater></div>
        </div>
        <div><asp:HiddenField ID="HiddenField1" runat="server" /> <asp:HiddenField ID="lblIsCRequired" runat="server" /> <asp:HiddenField ID="lblValidfor" runat="server" /> <asp:TextBox ID="txtTabHidden" runat="server" style="display:none"></asp:TextBox> <asp:HiddenField ID="lblInstututeType" runat="server" /></div>
    </div>
</asp:Content>
