<%@ Page Language="C#" AutoEventWireup="true" Inherits="Student_OnlineReg" Title="Online registration" %>
<%-- The public online registration form (course, student, parents, addresses, qualifications, documents): saves the
     registration, uploads its photos and documents to the FTP server and sends the applicant on to pay the
     registration fee (RegSuccess.aspx, or the AirPay page). RegSuccess.aspx sends the applicant back here. --%>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>Online registration</title>
    <style type="text/css">
        body { font-family: sans-serif; margin: 20px; }
        fieldset { margin-bottom: 12px; }
        table.form td { padding: 3px 6px; }
    </style>
    <script type="text/javascript">
        // Shows the part of the form the page points the applicant to.
        function setFiledSet(n) { var f = document.getElementById("fs" + n); if (f) f.scrollIntoView(); }
        // The amount to pay starts at the registration fee.
        window.onload = function () { var a = document.getElementById("txtAmountPay"), f = document.getElementById("hdrganmt"); if (a && f && a.value == "") a.value = f.value; };
    </script>
</head>
<body>
    <form id="msform" runat="server">
        <asp:ScriptManager ID="ScriptManager" runat="server">
        </asp:ScriptManager>
        <h2><asp:Label ID="lblBranchName" runat="server"></asp:Label></h2>
        <p><asp:Label ID="lblLicenceTo" runat="server" Visible="false"></asp:Label>
            <asp:Label ID="lblAddress" runat="server"></asp:Label> <asp:Label ID="lblAddress2" runat="server"></asp:Label></p>
        <h3>Online registration</h3>
        <fieldset id="fs1"><legend>Course</legend>
            <table class="form">
                <tr><td>Session</td><td><asp:DropDownList ID="ddlFY" runat="server"></asp:DropDownList></td></tr>
                <tr><td>Branch</td><td><asp:DropDownList ID="ddlBranchID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranchID_SelectedIndexChanged"></asp:DropDownList></td></tr>
                <tr><td>Class</td><td><asp:DropDownList ID="ddlClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass_SelectedIndexChanged"></asp:DropDownList></td></tr>
                <tr><td>Stream / specialization</td><td><asp:DropDownList ID="ddlSpecialization" runat="server"></asp:DropDownList></td></tr>
                <tr><td>Class applied for</td><td><asp:DropDownList ID="ddlClasss" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClasss_SelectedIndexChanged"></asp:DropDownList></td></tr>
                <tr><td>Section</td><td><asp:DropDownList ID="ddlSection" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSection_SelectedIndexChanged"></asp:DropDownList></td></tr>
                <tr><td>Admission category</td><td><asp:DropDownList ID="ddlAdmissionCategory" runat="server"></asp:DropDownList></td></tr>
            </table>
        </fieldset>
        <fieldset id="fs2"><legend>Student</legend>
            <table class="form">
                <tr><td>First name</td><td><asp:TextBox ID="txtFirstName" runat="server" MaxLength="100"></asp:TextBox></td></tr>
                <tr><td>Last name</td><td><asp:TextBox ID="txtLastName" runat="server" MaxLength="100"></asp:TextBox></td></tr>
                <tr><td>Gender</td><td><asp:RadioButton ID="rbMale" runat="server" GroupName="Gender" Checked="true" Text="Male" /> <asp:RadioButton ID="rbFemale" runat="server" GroupName="Gender" Text="Female" /></td></tr>
                <tr><td>Date of birth</td><td><asp:TextBox ID="txtDateOfBirth" runat="server" MaxLength="10" placeholder="yyyy-mm-dd" AutoPostBack="true" OnTextChanged="txtDateOfBirth_TextChanged"></asp:TextBox> <asp:HiddenField ID="hfDOBInWords" runat="server" /></td></tr>
                <tr><td>Category</td><td><asp:DropDownList ID="ddlCategory" runat="server"></asp:DropDownList></td></tr>
                <tr><td>Religion</td><td><asp:DropDownList ID="ddlReligionID" runat="server"></asp:DropDownList></td></tr>
                <tr><td>Blood group</td><td><asp:DropDownList ID="ddlBloodGroupID" runat="server"></asp:DropDownList></td></tr>
                <tr><td>Contact No.</td><td><asp:TextBox ID="txtContactNo" runat="server" MaxLength="10"></asp:TextBox></td></tr>
                <tr><td>E-mail</td><td><asp:TextBox ID="txtEmail" runat="server" MaxLength="200"></asp:TextBox></td></tr>
                <tr><td>Aadhaar No.</td><td><asp:TextBox ID="txtAdhaStNo" runat="server" MaxLength="12"></asp:TextBox></td></tr>
                <tr><td>Transport</td><td><asp:DropDownList ID="ddlTransport" runat="server"><asp:ListItem Value="No">No</asp:ListItem><asp:ListItem Value="Yes">Yes</asp:ListItem></asp:DropDownList></td></tr>
                <tr><td>Area</td><td><asp:DropDownList ID="ddlArea" runat="server"></asp:DropDownList></td></tr>
                <tr><td>Hostel</td><td><asp:DropDownList ID="ddlHostel" runat="server"><asp:ListItem Value="No">No</asp:ListItem><asp:ListItem Value="Yes">Yes</asp:ListItem></asp:DropDownList></td></tr>
            </table>
        </fieldset>
        <fieldset id="fs3"><legend>Parents</legend>
            <table class="form">
                <tr><td>Father</td><td><asp:DropDownList ID="ddlFather" runat="server"></asp:DropDownList> <asp:TextBox ID="txtFatherName" runat="server" MaxLength="100"></asp:TextBox></td></tr>
                <tr><td>Father's mobile No.</td><td><asp:TextBox ID="txtFatherMobNo" runat="server" MaxLength="10" AutoPostBack="true" OnTextChanged="txtFatherMobNo_TextChanged"></asp:TextBox></td></tr>
                <tr><td>Father's e-mail</td><td><asp:TextBox ID="txtFEmail" runat="server" MaxLength="200"></asp:TextBox></td></tr>
                <tr><td>Father's Aadhaar No.</td><td><asp:TextBox ID="txtAdharFathNo" runat="server" MaxLength="12"></asp:TextBox></td></tr>
                <tr><td>Father's occupation</td><td><asp:DropDownList ID="ddlOccupation" runat="server"></asp:DropDownList></td></tr>
                <tr><td>Father's designation</td><td><asp:DropDownList ID="ddl1Designation" runat="server"></asp:DropDownList></td></tr>
                <tr><td>Mother</td><td><asp:DropDownList ID="ddlMother" runat="server"></asp:DropDownList> <asp:TextBox ID="txtMotherName" runat="server" MaxLength="100"></asp:TextBox></td></tr>
                <tr><td>Mother's mobile No.</td><td><asp:TextBox ID="txtMobileNo" runat="server" MaxLength="10"></asp:TextBox></td></tr>
                <tr><td>Mother's e-mail</td><td><asp:TextBox ID="txtMEmail" runat="server" MaxLength="200"></asp:TextBox></td></tr>
                <tr><td>Mother's Aadhaar No.</td><td><asp:TextBox ID="txtAdharMothNo" runat="server" MaxLength="12"></asp:TextBox></td></tr>
                <tr><td>Mother's occupation</td><td><asp:DropDownList ID="ddl1Occupation" runat="server"></asp:DropDownList></td></tr>
                <tr><td>Mother's designation</td><td><asp:DropDownList ID="ddlDesignation" runat="server"></asp:DropDownList></td></tr>
                <tr><td>SMS alert No.</td><td><asp:TextBox ID="txtSMSALERT" runat="server" MaxLength="10"></asp:TextBox></td></tr>
            </table>
        </fieldset>
        <fieldset id="fs4"><legend>Address</legend>
            <table class="form">
                <tr><td>Present address</td><td><asp:TextBox ID="txtPresentaddress" runat="server" MaxLength="500" TextMode="MultiLine"></asp:TextBox></td></tr>
                <tr><td>State</td><td><asp:DropDownList ID="ddlState" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlState_SelectedIndexChanged"></asp:DropDownList></td></tr>
                <tr><td>City</td><td><asp:DropDownList ID="ddlCity" runat="server"></asp:DropDownList></td></tr>
                <tr><td>Pin code</td><td><asp:TextBox ID="txtPincode" runat="server" MaxLength="6"></asp:TextBox></td></tr>
                <tr><td></td><td><asp:CheckBox ID="chkSameAdd" runat="server" Text="Permanent address same as present" AutoPostBack="true" OnCheckedChanged="chkSameAdd_CheckedChanged" /></td></tr>
                <tr><td>Permanent address</td><td><asp:TextBox ID="txtpaddress" runat="server" MaxLength="500" TextMode="MultiLine"></asp:TextBox></td></tr>
                <tr><td>State</td><td><asp:DropDownList ID="ddlpState" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlpState_SelectedIndexChanged"></asp:DropDownList></td></tr>
                <tr><td>City</td><td><asp:DropDownList ID="ddlpCity" runat="server"></asp:DropDownList></td></tr>
                <tr><td>Pin code</td><td><asp:TextBox ID="txtPpincode" runat="server" MaxLength="6"></asp:TextBox></td></tr>
            </table>
        </fieldset>
        <fieldset id="fs5"><legend>Qualifications</legend>
            <table class="form">
                <tr><th></th><th>School / college</th><th>Board / university</th><th>Roll No.</th><th>Degree</th><th>Year of passing</th><th>Marking scheme</th><th>Total marks</th><th>Marks obtained</th><th>Percentage / CGPA</th><th>Result</th><th>Country</th></tr>
                <tr><td>10th</td><td><asp:TextBox ID="txt10thSchool" runat="server" MaxLength="200"></asp:TextBox></td><td><asp:TextBox ID="txt10thBoard" runat="server" MaxLength="200"></asp:TextBox></td><td><asp:TextBox ID="txt10thRollNo" runat="server" MaxLength="50"></asp:TextBox></td><td><asp:TextBox ID="txt10thDegree" runat="server" MaxLength="100"></asp:TextBox></td><td><asp:DropDownList ID="txt10thYearOfPass" runat="server"><asp:ListItem Value="">Select</asp:ListItem></asp:DropDownList></td><td><asp:DropDownList ID="ddl10thMarkingScheme" runat="server"><asp:ListItem Value="Percentage">Percentage</asp:ListItem><asp:ListItem Value="CGPA">CGPA</asp:ListItem><asp:ListItem Value="Grade">Grade</asp:ListItem></asp:DropDownList></td><td><asp:TextBox ID="txt10thTotalMarks" runat="server" MaxLength="10"></asp:TextBox></td><td><asp:TextBox ID="txt10thMarksObtained" runat="server" MaxLength="10"></asp:TextBox></td><td><asp:TextBox ID="txt10thPercentageCGPA" runat="server" MaxLength="10"></asp:TextBox></td><td><asp:TextBox ID="txt10thResultStatus" runat="server" MaxLength="50"></asp:TextBox></td><td><asp:TextBox ID="txt10thCountry" runat="server" MaxLength="100"></asp:TextBox></td></tr>
                <tr><td>12th</td><td><asp:TextBox ID="txt12thSchool" runat="server" MaxLength="200"></asp:TextBox></td><td><asp:TextBox ID="txt12thBoard" runat="server" MaxLength="200"></asp:TextBox></td><td><asp:TextBox ID="txt12thRollNo" runat="server" MaxLength="50"></asp:TextBox></td><td><asp:TextBox ID="txt12thDegree" runat="server" MaxLength="100"></asp:TextBox></td><td><asp:DropDownList ID="txt12thYearOfP" runat="server"><asp:ListItem Value="">Select</asp:ListItem></asp:DropDownList></td><td><asp:DropDownList ID="ddl12thMarkingScheme" runat="server"><asp:ListItem Value="Percentage">Percentage</asp:ListItem><asp:ListItem Value="CGPA">CGPA</asp:ListItem><asp:ListItem Value="Grade">Grade</asp:ListItem></asp:DropDownList></td><td><asp:TextBox ID="txt12thTotalMarks" runat="server" MaxLength="10"></asp:TextBox></td><td><asp:TextBox ID="txt12thMarksObtain" runat="server" MaxLength="10"></asp:TextBox></td><td><asp:TextBox ID="txt12thCGPA" runat="server" MaxLength="10"></asp:TextBox></td><td><asp:TextBox ID="txt12thResultSta" runat="server" MaxLength="50"></asp:TextBox></td><td><asp:TextBox ID="txt12thCountry" runat="server" MaxLength="100"></asp:TextBox></td></tr>
                <tr><td>Diploma</td><td><asp:TextBox ID="txtDiploma" runat="server" MaxLength="200"></asp:TextBox></td><td><asp:TextBox ID="txtDplboard" runat="server" MaxLength="200"></asp:TextBox></td><td><asp:TextBox ID="txtDplRollN" runat="server" MaxLength="50"></asp:TextBox></td><td><asp:TextBox ID="txtDplDegree" runat="server" MaxLength="100"></asp:TextBox></td><td><asp:DropDownList ID="txtDplYop" runat="server"><asp:ListItem Value="">Select</asp:ListItem></asp:DropDownList></td><td><asp:DropDownList ID="ddlDplMarkingScheme" runat="server"><asp:ListItem Value="Percentage">Percentage</asp:ListItem><asp:ListItem Value="CGPA">CGPA</asp:ListItem><asp:ListItem Value="Grade">Grade</asp:ListItem></asp:DropDownList></td><td><asp:TextBox ID="txtDplTotalM" runat="server" MaxLength="10"></asp:TextBox></td><td><asp:TextBox ID="txtDplMarksOb" runat="server" MaxLength="10"></asp:TextBox></td><td><asp:TextBox ID="txtDplCgpa" runat="server" MaxLength="10"></asp:TextBox></td><td><asp:TextBox ID="txtDplResultSta" runat="server" MaxLength="50"></asp:TextBox></td><td><asp:TextBox ID="txtDplCountry" runat="server" MaxLength="100"></asp:TextBox></td></tr>
                <tr><td>Graduation</td><td><asp:TextBox ID="txtGRCollege" runat="server" MaxLength="200"></asp:TextBox></td><td><asp:TextBox ID="txtGrBoard" runat="server" MaxLength="200"></asp:TextBox></td><td><asp:TextBox ID="txtGRRollN" runat="server" MaxLength="50"></asp:TextBox></td><td><asp:TextBox ID="txtGRDegree" runat="server" MaxLength="100"></asp:TextBox></td><td><asp:DropDownList ID="txtGRYearop" runat="server"><asp:ListItem Value="">Select</asp:ListItem></asp:DropDownList></td><td><asp:DropDownList ID="ddlGrMarkingScheme" runat="server"><asp:ListItem Value="Percentage">Percentage</asp:ListItem><asp:ListItem Value="CGPA">CGPA</asp:ListItem><asp:ListItem Value="Grade">Grade</asp:ListItem></asp:DropDownList></td><td><asp:TextBox ID="txtGRTotalM" runat="server" MaxLength="10"></asp:TextBox></td><td><asp:TextBox ID="txtGRMarksObt" runat="server" MaxLength="10"></asp:TextBox></td><td><asp:TextBox ID="txtGrCGPA" runat="server" MaxLength="10"></asp:TextBox></td><td><asp:TextBox ID="txtResultS" runat="server" MaxLength="50"></asp:TextBox></td><td><asp:TextBox ID="txtGRCountry" runat="server" MaxLength="100"></asp:TextBox></td></tr>
                <tr><td>Other</td><td><asp:TextBox ID="txtOTSchool" runat="server" MaxLength="200"></asp:TextBox></td><td><asp:TextBox ID="txtOTBoard" runat="server" MaxLength="200"></asp:TextBox></td><td><asp:TextBox ID="txtOTRollN" runat="server" MaxLength="50"></asp:TextBox></td><td><asp:TextBox ID="txtOTDegree" runat="server" MaxLength="100"></asp:TextBox></td><td><asp:DropDownList ID="txtOTYearOP" runat="server"><asp:ListItem Value="">Select</asp:ListItem></asp:DropDownList></td><td><asp:DropDownList ID="ddlOTMarkingScheme" runat="server"><asp:ListItem Value="Percentage">Percentage</asp:ListItem><asp:ListItem Value="CGPA">CGPA</asp:ListItem><asp:ListItem Value="Grade">Grade</asp:ListItem></asp:DropDownList></td><td><asp:TextBox ID="txtOTTotalMarks" runat="server" MaxLength="10"></asp:TextBox></td><td><asp:TextBox ID="txtOTMarksObt" runat="server" MaxLength="10"></asp:TextBox></td><td><asp:TextBox ID="txtOTCGPA" runat="server" MaxLength="10"></asp:TextBox></td><td><asp:TextBox ID="txtOTResultS" runat="server" MaxLength="50"></asp:TextBox></td><td><asp:TextBox ID="txtOTCountry" runat="server" MaxLength="100"></asp:TextBox></td></tr>
            </table>
            <table class="form">
                <tr><td>After 10th</td><td><asp:DropDownList ID="ddlAfter10th" runat="server"><asp:ListItem Value="12th">12th</asp:ListItem><asp:ListItem Value="Diploma">Diploma</asp:ListItem></asp:DropDownList></td></tr>
                <tr><td>Result of 12th / diploma</td><td><asp:DropDownList ID="ddlResultStatus" runat="server"><asp:ListItem Value="Passed">Passed</asp:ListItem><asp:ListItem Value="Appearing">Appearing</asp:ListItem></asp:DropDownList></td></tr>
            </table>
        </fieldset>
        <fieldset id="fs6"><legend>Photos and documents</legend>
            <table class="form">
                <tr><td>Student's photo</td><td><asp:FileUpload ID="file_upload" runat="server" /></td></tr>
                <tr><td>Father's photo</td><td><asp:FileUpload ID="file_father" runat="server" /></td></tr>
                <tr><td>Mother's photo</td><td><asp:FileUpload ID="file_mother" runat="server" /></td></tr>
                <tr><td>Guardian's photo</td><td><asp:FileUpload ID="file_Gaurdiaan" runat="server" /></td></tr>
                <tr><td>Document 1</td><td><asp:FileUpload ID="file_Doc1" runat="server" /></td></tr>
                <tr><td>Document 2</td><td><asp:FileUpload ID="file_Doc2" runat="server" /></td></tr>
                <tr><td>Document 3</td><td><asp:FileUpload ID="file_Doc3" runat="server" /></td></tr>
                <tr><td>Document 4</td><td><asp:FileUpload ID="file_Doc4" runat="server" /></td></tr>
                <tr><td>Document 5</td><td><asp:FileUpload ID="file_Doc5" runat="server" /></td></tr>
                <tr><td>Document 6</td><td><asp:FileUpload ID="file_Doc6" runat="server" /></td></tr>
                <tr><td>Document 7</td><td><asp:FileUpload ID="file_Doc7" runat="server" /></td></tr>
                <tr><td>Document 8</td><td><asp:FileUpload ID="file_Doc8" runat="server" /></td></tr>
            </table>
        </fieldset>
        <fieldset id="fs7"><legend>Registration fee</legend>
            <asp:HiddenField ID="hdrganmt" runat="server" />
            Amount to pay <asp:TextBox ID="txtAmountPay" runat="server" MaxLength="10"></asp:TextBox>
            <asp:Button ID="btnpayFee" runat="server" Text="Register and pay fee" OnClick="btnpayFee_Click" />
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnPrintInfo" runat="server" Text="Print" OnClick="btnPrintInfo_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
        </fieldset>
        <p><a runat="server" href="~/Student/OnlineAdm.aspx">Online admission</a> |
            <a runat="server" href="~/Parent/Login.aspx">Parent sign in</a></p>
    </form>
</body>
</html>
