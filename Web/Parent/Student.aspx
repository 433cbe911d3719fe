<%@ Page Language="C#" AutoEventWireup="true" Inherits="parent_student" MasterPageFile="~/Parent/parent.master" Title="Student" %>
<%-- The parent's student page (parent_student): the student's details and one section per link below;
     each link's handler shows its section (display:block) and hides the others. --%>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script type="text/javascript">
        function OnClickLbrad(id) { }
    </script>
    <style type="text/css">
        .section { border: 1px solid #ccc; padding: 8px; margin: 8px 0; }
        .popup { border: 2px solid #888; background: #fff; padding: 8px; margin: 8px 0; }
        .links a { margin-right: 8px; }
    </style>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr>
            <td><asp:Image ID="imgBranchLogo" runat="server" Height="60px" AlternateText="" /></td>
            <td><h3><asp:Label ID="lblSchoolName" runat="server" /></h3>
                Date: <asp:Label ID="lblDate" runat="server" /></td>
        </tr>
    </table>
    <table>
        <tr>
            <td rowspan="5"><asp:Image ID="studnetimg" runat="server" Height="90px" AlternateText="" /></td>
            <td>Student:</td><td><asp:Label ID="lblStudentName" runat="server" /> (<asp:Label ID="lblSname" runat="server" />)</td>
            <td>Admission No.:</td><td><asp:Label ID="lblAdmNo" runat="server" /></td>
        </tr>
        <tr>
            <td>Class:</td><td><asp:Label ID="lblClass" runat="server" /> - <asp:Label ID="lblsec" runat="server" /></td>
            <td>Session:</td><td><asp:Label ID="lblFY" runat="server" /></td>
        </tr>
        <tr>
            <td>Date of birth:</td><td><asp:Label ID="lblDOB" runat="server" /></td>
            <td>Mobile:</td><td><asp:Label ID="lblMobile" runat="server" /></td>
        </tr>
        <tr>
            <td>Parents:</td><td><asp:Label ID="lblParents" runat="server" /></td>
            <td>Concession:</td><td><asp:Label ID="lblConcCate" runat="server" /></td>
        </tr>
        <tr>
            <td colspan="4"><asp:Label ID="lblBlink" runat="server" /></td>
        </tr>
    </table>
    <div style="display: none;">
        <asp:Label ID="lblclassid" runat="server" />
        <asp:Label ID="lblsectionid" runat="server" />
        <asp:Label ID="lblrcvpp" runat="server" />
        <asp:Label ID="lblonlinefee" runat="server" />
        <asp:Label ID="lblPreviousFee" runat="server" />
        <asp:Label ID="lblonlinefeeid" runat="server" />
    </div>
    <asp:HiddenField ID="lblAllowLastYearFee" runat="server" />
    <asp:HiddenField ID="lblTlists" runat="server" />
    <asp:HiddenField ID="lblAttSubjectID" runat="server" />

    <div class="links">
        <asp:LinkButton ID="lnkbtnShortcut" runat="server" Text="Home" OnClick="lnkbtnShortcut_Click" />
        <asp:LinkButton ID="lnkbtnPayFee" runat="server" Text="Pay Fee" OnClick="lnkbtnPayFee_Click" />
        <asp:LinkButton ID="lnkbtnPaidFees" runat="server" Text="Paid Fees" OnClick="lnkbtnPaidFees_Click" />
        <asp:LinkButton ID="lnkrptcard" runat="server" Text="Report Card" OnClick="lnkbtnReportCard_Click" />
        <asp:LinkButton ID="lnkunitmarks" runat="server" Text="Unit Marks" OnClick="lnkunitmarks_Click" />
        <asp:LinkButton ID="lnkattendance" runat="server" Text="Attendance" OnClick="lnkattendance_Click" />
        <asp:LinkButton ID="lnkbtndocument" runat="server" Text="Documents" OnClick="lnkbtndocument_Click" />
        <asp:LinkButton ID="lnkbtnassigner" runat="server" Text="Assignments" OnClick="lnkbtnassigner_Click" />
        <asp:ImageButton ID="btnhomework" runat="server" ImageUrl="~/images/search.svg" AlternateText="Homework" ToolTip="Homework" OnClick="btnhomework_Click" />
        <asp:LinkButton ID="lnkclassthrsub" runat="server" Text="Subject Teachers" OnClick="lnkclassthrsub_Click" />
        <asp:LinkButton ID="lnkbtnGATEPASS" runat="server" Text="Gate Pass" OnClick="lnkbtnGATEPASS_Click" />
        <asp:LinkButton ID="lnkbtnnotice" runat="server" Text="Notices" OnClick="lnkbtnnotice_Click" />
        <asp:LinkButton ID="lnkbtnsms" runat="server" Text="SMS" OnClick="lnkbtnsms_Click" />
        <asp:LinkButton ID="lnkbtnachievment" runat="server" Text="Achievements" OnClick="lnkbtnachievment_Click" />
        <asp:LinkButton ID="lnkbtntransport" runat="server" Text="Transport" OnClick="lnkbtntransport_Click" />
        <asp:LinkButton ID="lnkbtnptm" runat="server" Text="PTM" OnClick="lnkbtnptm_Click" />
        <asp:LinkButton ID="lnkbtnParentRequest" runat="server" Text="Requests" OnClick="lnkbtnParentRequest_Click" />
        <asp:LinkButton ID="lnkbtnParentComplaint" runat="server" Text="Complaints" OnClick="lnkbtnParentComplaint_Click" />
        <asp:LinkButton ID="lnkgallery" runat="server" Text="Gallery" OnClick="lnkgallery_Click" />
        <asp:LinkButton ID="lnkphotos" runat="server" Text="Photos" OnClick="lnkphotos_Click" />
        <asp:LinkButton ID="LinkButton8" runat="server" Text="Videos" OnClick="LinkButton8_Click" />
        <asp:LinkButton ID="lnkevent" runat="server" Text="Events" OnClick="lnkevent_Click" />
        <asp:LinkButton ID="lnkOnlineTest" runat="server" Text="Online Test" OnClick="lnkOnlineTest_Click" />
        <asp:LinkButton ID="lnkbtnLiveClass" runat="server" Text="Live Class" OnClick="lnkbtnLiveClass_Click" />
        <asp:LinkButton ID="lnkbtnOpac" runat="server" Text="Library" OnClick="lnkbtnOpac_Click" />
        <asp:LinkButton ID="lnkbtnFeedback" runat="server" Text="Feedback" OnClick="lnkbtnFeedback_Click" />
        <asp:LinkButton ID="lblChangePwd" runat="server" Text="Change Password" OnClick="lblChangePwd_Click" />
    </div>

    <asp:Label ID="lblMessage" runat="server" />
    <asp:Label ID="lblMessageReport" runat="server" />
    <asp:Label ID="lblPayementStatus" runat="server" />
    <asp:Label ID="lblErrorMsg" runat="server" />
    <asp:Label ID="lblMsg" runat="server" />
    <asp:Label ID="lblContentMessage" runat="server" />
    <asp:Label ID="lblGridMsg" runat="server" />
    <asp:Label ID="lblSearchMeassage" runat="server" />

    <div id="fade" runat="server" style="display: none;"></div>

    <%-- Home --%>
    <div id="shortcut" runat="server" class="section">
        Choose a section above.
    </div>

    <%-- Change password --%>
    <div id="shortcutedit" runat="server" class="section" style="display: none;">
        <h4>Change Password</h4>
        Old password: <asp:TextBox ID="oldpswrd" runat="server" TextMode="Password" /><br />
        New password: <asp:TextBox ID="newpswrd" runat="server" TextMode="Password" /><br />
        Re-enter new password: <asp:TextBox ID="newpswrd1" runat="server" TextMode="Password" /><br />
        <asp:Button ID="btnpswrdsave" runat="server" Text="Save" OnClick="btnpswrdsave_Click" />
        <asp:Label ID="Lblpswrd" runat="server" />
    </div>

    <%-- Pay fee --%>
    <div id="PayFees" runat="server" class="section" style="display: none;">
        <h4>Pay Fee</h4>
        <asp:RadioButton ID="rbRegular" runat="server" GroupName="FeeFor" Text="Regular" Checked="true" AutoPostBack="true" OnCheckedChanged="rbRegular_CheckedChanged" />
        <asp:RadioButton ID="rbTransport" runat="server" GroupName="FeeFor" Text="Transport" AutoPostBack="true" OnCheckedChanged="rbTransport_CheckedChanged" /><br />
        Months: <asp:DropDownList ID="ddlSelMonth" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSelMonth_SelectedIndexChanged" />
        <asp:Button ID="btnCalculate" runat="server" Text="Calculate" OnClick="btnCalculate_Click" /><br />
        <asp:GridView ID="grdFeeHead" runat="server" AutoGenerateColumns="true" EmptyDataText="No fee heads." />
        Amount: <asp:Label ID="lblAmnt" runat="server" Text="0" /><br />
        <asp:CheckBox ID="CheckBox1" runat="server" Text="I confirm the months and the amount" AutoPostBack="true" OnCheckedChanged="CheckBox1_CheckedChanged" />
        <asp:Label ID="lblchkmessage" runat="server" Text="The months are locked; press Pay Now to go to the payment gateway." Visible="false" /><br />
        <asp:Button ID="btnProPay" runat="server" Text="Pay Now" OnClick="btnProPay_Click" Visible="false" />
    </div>

    <%-- Receipt of the payment just made --%>
    <div id="PrintWork" runat="server" class="section" style="display: none;">
        <asp:Button ID="btnPrint" runat="server" Text="Print Receipt" OnClick="btnPrint_Click" />
    </div>

    <%-- Paid fees --%>
    <div id="PaidFees" runat="server" class="section" style="display: none;">
        <h4>Paid Fees</h4>
        <asp:GridView ID="grdShowLastFeeDetail" runat="server" AutoGenerateColumns="true" EmptyDataText="No receipts." OnRowCommand="grdShowLastFeeDetail_RowCommand">
            <Columns>
                <asp:TemplateField HeaderText="Receipt">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkReceipt" runat="server" Text="Print" CommandName="Receipt" CommandArgument='<%# Eval("ID") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div>

    <%-- Report card --%>
    <div id="ReportCard" runat="server" class="section" style="display: none;">
        <h4>Report Card</h4>
        Term: <asp:DropDownList ID="ddlTerm" runat="server" />
        <asp:Button ID="btnprintReportCard" runat="server" Text="Print" OnClick="btnprintReportCard_Click" />
    </div>

    <%-- Unit marks --%>
    <div id="gdvUnitMarks" runat="server" class="section" style="display: none;">
        <h4>Unit Marks</h4>
        Unit: <asp:DropDownList ID="ddlunitmarks" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlunitmarks_SelectedIndexChanged" />
        <asp:GridView ID="grdunitmarks" runat="server" AutoGenerateColumns="true" EmptyDataText="No marks." />
    </div>

    <%-- Attendance --%>
    <div id="divOveAllAtt" runat="server" class="section" style="display: none;">
        <h4>Attendance</h4>
        Half-year: <asp:DropDownList ID="ddlSemeter" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSemeter_SelectedIndexChanged">
            <asp:ListItem Text="January - June" Value="1,2,3,4,5,6" />
            <asp:ListItem Text="July - December" Value="7,8,9,10,11,12" />
        </asp:DropDownList><br />
        Present: <asp:Label ID="lblTotalP" runat="server" />
        Absent: <asp:Label ID="lblTotalA" runat="server" />
        Total: <asp:Label ID="lblTotalO" runat="server" />
        Percentage: <asp:Label ID="lblTotalPer" runat="server" />
    </div>
    <div id="grdsubject1" runat="server" class="section" style="display: none;">
        <asp:GridView ID="grdsubject" runat="server" AutoGenerateColumns="false" EmptyDataText="No subjects." OnRowCommand="grdSub_RowCommand" OnRowDataBound="grdsub_RowDataBound">
            <Columns>
                <asp:BoundField DataField="subjectid" HeaderText="ID" />
                <asp:TemplateField HeaderText="Subject">
                    <ItemTemplate>
                        <asp:LinkButton ID="btn1" runat="server" Text='<%# Eval("SubjectName") %>' CommandName="SubjectName" CommandArgument='<%# Eval("subjectid") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Present" HeaderText="Present" />
                <asp:BoundField DataField="Absent" HeaderText="Absent" />
                <asp:BoundField DataField="Total" HeaderText="Total" />
            </Columns>
        </asp:GridView>
    </div>
    <div id="Calendar21" runat="server" class="section" style="display: none;">
        <asp:Label ID="lblAttSubjectName" runat="server" />
        <asp:Calendar ID="Calendar2" runat="server" OnDayRender="Calendar2_DayRender" />
    </div>

    <%-- Documents --%>
    <div id="Document" runat="server" class="section" style="display: none;">
        <h4>Documents</h4>
        <table>
            <tr><td>Signature</td><td><asp:FileUpload ID="file_Doc1" runat="server" /></td><td><asp:HyperLink ID="viewSign" runat="server" Text="View" Target="_blank" Visible="false" /></td><td><asp:Button ID="editSign" runat="server" Text="Upload" OnClick="editSign_Click" /></td></tr>
            <tr><td>10th mark sheet</td><td><asp:FileUpload ID="file_Doc2" runat="server" /></td><td><asp:HyperLink ID="viewTenMark" runat="server" Text="View" Target="_blank" Visible="false" /></td><td><asp:Button ID="editTenMark" runat="server" Text="Upload" OnClick="editTenMark_Click" /></td></tr>
            <tr><td>12th mark sheet</td><td><asp:FileUpload ID="file_Doc3" runat="server" /></td><td><asp:HyperLink ID="viewTwel" runat="server" Text="View" Target="_blank" Visible="false" /></td><td><asp:Button ID="editTwel" runat="server" Text="Upload" OnClick="editTwel_Click" /></td></tr>
            <tr><td>Diploma</td><td><asp:FileUpload ID="file_Doc4" runat="server" /></td><td><asp:HyperLink ID="viewDiploma" runat="server" Text="View" Target="_blank" Visible="false" /></td><td><asp:Button ID="editDiploma" runat="server" Text="Upload" OnClick="editDiploma_Click" /></td></tr>
            <tr><td>Graduation</td><td><asp:FileUpload ID="file_Doc5" runat="server" /></td><td><asp:HyperLink ID="viewGrad" runat="server" Text="View" Target="_blank" Visible="false" /></td><td><asp:Button ID="editGrad" runat="server" Text="Upload" OnClick="editGrad_Click" /></td></tr>
            <tr><td>Migration certificate</td><td><asp:FileUpload ID="file_Doc6" runat="server" /></td><td><asp:HyperLink ID="viewMC" runat="server" Text="View" Target="_blank" Visible="false" /></td><td><asp:Button ID="editMC" runat="server" Text="Upload" OnClick="editMC_Click" /></td></tr>
            <tr><td>Character certificate</td><td><asp:FileUpload ID="file_Doc7" runat="server" /></td><td><asp:HyperLink ID="viewCC" runat="server" Text="View" Target="_blank" Visible="false" /></td><td><asp:Button ID="editCC" runat="server" Text="Upload" OnClick="editCC_Click" /></td></tr>
            <tr><td>Aadhaar</td><td><asp:FileUpload ID="file_Doc8" runat="server" /></td><td><asp:HyperLink ID="viewAadhaar" runat="server" Text="View" Target="_blank" Visible="false" /></td><td><asp:Button ID="editAadhaar" runat="server" Text="Upload" OnClick="editAadhaar_Click" /></td></tr>
            <tr><td>Address proof 1</td><td><asp:FileUpload ID="file_Doc9" runat="server" /></td><td><asp:HyperLink ID="viewaddressproof1" runat="server" Text="View" Target="_blank" Visible="false" /></td><td><asp:Button ID="editaddressproof1" runat="server" Text="Upload" OnClick="editaddressproof1_Click" /></td></tr>
            <tr><td>Address proof 2</td><td><asp:FileUpload ID="file_Doc10" runat="server" /></td><td><asp:HyperLink ID="viewaddressproof2" runat="server" Text="View" Target="_blank" Visible="false" /></td><td><asp:Button ID="editaddressproof2" runat="server" Text="Upload" OnClick="editaddressproof2_Click" /></td></tr>
        </table>
    </div>

    <%-- Assignments --%>
    <div id="grdass" runat="server" class="section" style="display: none;">
        <h4>Assignments</h4>
        Type: <asp:DropDownList ID="ddlAssignment" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlAssignment_SelectedIndexChanged" />
        Date: <asp:TextBox ID="txtDateSelect" runat="server" />
        Subject: <asp:TextBox ID="txtTitle" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
        <asp:GridView ID="grdassigner" runat="server" AutoGenerateColumns="false" DataKeyNames="ID" EmptyDataText="No assignments." OnRowDataBound="grdassigner_RowDataBound" OnRowCommand="grdassigner_RowCommand">
            <Columns>
                <asp:BoundField DataField="Date" HeaderText="Date" />
                <asp:BoundField DataField="Subject" HeaderText="Subject" />
                <asp:BoundField DataField="HomeWork" HeaderText="Assignment" />
                <asp:BoundField DataField="Type" HeaderText="Type" />
                <asp:BoundField DataField="Submissiondate" HeaderText="Submit by" />
                <asp:TemplateField HeaderText="File">
                    <ItemTemplate>
                        <a id="lnkDownload1" runat="server" href='<%# Eval("Attachment") %>' target="_blank">Download</a>
                        <asp:LinkButton ID="lnkView" runat="server" Text="View" CommandName="VIEW1" CommandArgument='<%# Eval("ID") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Submission">
                    <ItemTemplate>
                        <asp:LinkButton ID="btnUpload" runat="server" Text="Submit" OnClick="btnUpload_Click" />
                        <asp:Label ID="status" runat="server" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        Records: <asp:Label ID="lblRecordCount" runat="server" />
        <asp:ImageButton ID="imgPrev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgPrev_Click" />
        Page: <asp:TextBox ID="txtPageNo" runat="server" Width="40px" />
        <asp:Button ID="btnGo" runat="server" Text="Go" OnClick="btnGo_Click" />
        <asp:ImageButton ID="imgNext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgNext_Click" />
    </div>
    <asp:Panel ID="pnlImage" runat="server" CssClass="popup" Style="display: none;">
        <asp:Image ID="Img1" runat="server" Width="300px" AlternateText="" />
        <asp:HyperLink ID="lnkResume" runat="server" Text="Open" Target="_blank" />
        <asp:LinkButton ID="ImgDownload" runat="server" Text="Download" OnClick="ImgDownload_Click" />
        <asp:ImageButton ID="imgClose1" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose1_Click" />
    </asp:Panel>
    <asp:Panel ID="pnlsubmition" runat="server" CssClass="popup" Style="display: none;">
        Answer file: <asp:FileUpload ID="Filesub" runat="server" />
        <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
        <asp:Label ID="lblAttachmentVal" runat="server" />
        <asp:ImageButton ID="ImageButton5" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="ImageButton5_Click" />
    </asp:Panel>

    <%-- Subject teachers --%>
    <div id="classtchr" runat="server" class="section" style="display: none;">
        <h4>Subject Teachers</h4>
        <asp:GridView ID="GridSubjectTeacher" runat="server" AutoGenerateColumns="true" EmptyDataText="No teachers." />
        Records: <asp:Label ID="lblclassthrrecords" runat="server" />
        <asp:ImageButton ID="imgclassprev" runat="server" ImageUrl="~/images/prev.svg" AlternateText="Previous" OnClick="imgclassprev_Click" />
        Page: <asp:TextBox ID="txtclasspgno" runat="server" Width="40px" />
        <asp:Button ID="btnclassgo" runat="server" Text="Go" OnClick="btnclassgo_Click" />
        <asp:ImageButton ID="imgclassnext" runat="server" ImageUrl="~/images/next.svg" AlternateText="Next" OnClick="imgclassnext_Click" />
    </div>

    <%-- Homework --%>
    <div id="homework" runat="server" class="section" style="display: none;">
        <h4>Homework</h4>
        <asp:GridView ID="grdhomework" runat="server" AutoGenerateColumns="true" EmptyDataText="No homework." />
    </div>

    <%-- Gate passes, notices, SMS, achievements --%>
    <div id="Gatepass" runat="server" class="section" style="display: none;">
        <h4>Gate Pass</h4>
        <asp:GridView ID="GrdGatepass" runat="server" AutoGenerateColumns="true" EmptyDataText="No gate passes." />
    </div>
    <div id="NOTICE" runat="server" class="section" style="display: none;">
        <h4>Notices</h4>
        <asp:GridView ID="Grdnotice" runat="server" AutoGenerateColumns="true" EmptyDataText="No notices." />
    </div>
    <div id="SMS" runat="server" class="section" style="display: none;">
        <h4>SMS</h4>
        <asp:GridView ID="GrdSMS" runat="server" AutoGenerateColumns="true" EmptyDataText="No messages." />
    </div>
    <div id="Achievement" runat="server" class="section" style="display: none;">
        <h4>Achievements</h4>
        <asp:GridView ID="GrdAchievement" runat="server" AutoGenerateColumns="true" EmptyDataText="No achievements." />
    </div>

    <%-- Transport and parent-teacher meetings --%>
    <div id="transport" runat="server" class="section" style="display: none;">
        <h4>Transport</h4>
        <asp:Label ID="Lbntransport" runat="server" />
        <asp:GridView ID="Grdtransport" runat="server" AutoGenerateColumns="true" />
    </div>
    <div id="ptm" runat="server" class="section" style="display: none;">
        <h4>Parent-Teacher Meetings</h4>
        <asp:GridView ID="Grdptm" runat="server" AutoGenerateColumns="true" EmptyDataText="No meetings." />
    </div>

    <%-- Requests and complaints --%>
    <div id="ParentRequest" runat="server" class="section" style="display: none;">
        <h4>Requests</h4>
        <asp:Button ID="btnAddnew" runat="server" Text="New Request" OnClick="btnAddnew_Click" />
        <asp:GridView ID="GrdParentRequest" runat="server" AutoGenerateColumns="true" EmptyDataText="No requests." />
    </div>
    <div id="light" runat="server" class="popup" style="display: none;">
        <h4>New Request</h4>
        Date: <asp:TextBox ID="txtDate" runat="server" /><br />
        To (person): <asp:TextBox ID="txtreceiverPerson" runat="server" /><br />
        Subject: <asp:TextBox ID="txtSubject" runat="server" /><br />
        Description: <asp:TextBox ID="txtdescription" runat="server" TextMode="MultiLine" /><br />
        <asp:Button ID="Btnrequestsave" runat="server" Text="Save" OnClick="Btnrequestsave_Click" />
        <asp:ImageButton ID="imgClose" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" />
        <asp:Label ID="lblShowMsg" runat="server" />
    </div>
    <div id="ParentComplaint" runat="server" class="section" style="display: none;">
        <h4>Complaints</h4>
        <asp:Button ID="btn_complaint" runat="server" Text="New Complaint" OnClick="btn_complaint_Click" />
        <asp:GridView ID="grdParentComplaint" runat="server" AutoGenerateColumns="true" EmptyDataText="No complaints." />
    </div>
    <div id="light1" runat="server" class="popup" style="display: none;">
        <h4>New Complaint</h4>
        Date: <asp:TextBox ID="txtDate1" runat="server" /><br />
        To (person): <asp:TextBox ID="txtreceiverPerson1" runat="server" /><br />
        Subject: <asp:TextBox ID="txtSubject1" runat="server" /><br />
        Description: <asp:TextBox ID="txtdescription1" runat="server" TextMode="MultiLine" /><br />
        <asp:Button ID="Btncomplaintsave1" runat="server" Text="Save" OnClick="Btncomplaintsave1_Click" />
        <asp:ImageButton ID="imgClose2" runat="server" ImageUrl="~/images/close.svg" AlternateText="Close" OnClick="imgClose_Click" />
        <asp:Label ID="lblShwMsg1" runat="server" />
    </div>

    <%-- Gallery and videos --%>
    <div id="Dvgallery" runat="server" class="section" style="display: none;">
        <h4>Gallery</h4>
        <asp:Panel ID="Panelgallery" runat="server" />
    </div>
    <asp:Panel ID="pnlImage1" runat="server" CssClass="popup" Style="display: none;">
        <asp:Image ID="imggal" runat="server" AlternateText="" />
    </asp:Panel>
    <div id="divvideo" runat="server" class="section" style="display: none;">
        <h4>Videos</h4>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="true" EmptyDataText="No videos." />
    </div>

    <%-- Events --%>
    <div id="grdevent" runat="server" class="section" style="display: none;">
        <h4>Events</h4>
        <asp:Calendar ID="Calendar1" runat="server" OnDayRender="Calendar1_DayRender" />
    </div>

    <%-- Online tests --%>
    <div id="DivOnlineTest" runat="server" class="section" style="display: none;">
        <h4>Online Tests</h4>
        <div id="DVactiveTest" runat="server" style="display: none;">
            Today's test: <asp:LinkButton ID="lnkTodaytest" runat="server" />
        </div>
        <div id="DVexamactive" runat="server" style="display: none;">
            Active exam: <asp:LinkButton ID="lnkbtnexam" runat="server" OnClick="lnkbtnexam_Click" />
        </div>
        <asp:GridView ID="GrdOnlinetest" runat="server" AutoGenerateColumns="true" EmptyDataText="No tests." OnRowCommand="GrdOnlinetest_RowCommand" OnRowDataBound="GrdOnlinetest_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="Test">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkStart" runat="server" Text="Start" CommandName="Select" CommandArgument='<%# Eval("ID") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div>

    <%-- Live classes --%>
    <div id="LiveClass1" runat="server" class="section" style="display: none;">
        <h4>Live Classes</h4>
        <asp:GridView ID="grdShowLiveClass" runat="server" AutoGenerateColumns="true" EmptyDataText="No live classes." OnRowCommand="grdShowLiveClass_RowCommand">
            <Columns>
                <asp:TemplateField HeaderText="Join">
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkJoin" runat="server" Text="Join" CommandName="Edites" CommandArgument='<%# Eval("ID") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div>

    <%-- Library --%>
    <div id="Opac" runat="server" class="section" style="display: none;">
        <h4>Library</h4>
        Book title: <asp:TextBox ID="txtBookname" runat="server" />
        Author: <asp:TextBox ID="txtAuthor" runat="server" />
        Publisher: <asp:TextBox ID="txtPublisher" runat="server" />
        <asp:Button ID="btnReserve" runat="server" Text="Reserve" OnClick="btnReserve_Click" /><br />
        <asp:RadioButton ID="rbAll" runat="server" GroupName="Books" Text="Reserved books" Checked="true" AutoPostBack="true" OnCheckedChanged="rbAll_CheckedChanged" />
        <asp:RadioButton ID="rbAvail" runat="server" GroupName="Books" Text="Issued books" AutoPostBack="true" OnCheckedChanged="rbAvail_CheckedChanged" />
        <asp:GridView ID="GridViewBookReserve" runat="server" AutoGenerateColumns="true" EmptyDataText="No reserved books." />
        <asp:GridView ID="Gridstudentissue" runat="server" AutoGenerateColumns="true" EmptyDataText="No issued books." Visible="false" />
        <asp:GridView ID="grdAddBook" runat="server" AutoGenerateColumns="true" OnRowCommand="grdAddBook_RowCommand" />
    </div>
    <div id="Div2" runat="server" class="popup" style="display: none;"></div>

    <%-- Feedback --%>
    <div id="Feedback" runat="server" class="section" style="display: none;">
        <h4>Feedback</h4>
        <asp:Button ID="Feedbackform" runat="server" Text="Open the feedback form" OnClick="Feedbackform_Click" />
    </div>
</asp:Content>
