/*
 * Updates an existing student admission from this page's form and builds admission confirmation
 * messages. UpdateStudent first runs an age check. It then copies the form fields into a Hashtable
 * whose keys are the parameters of USP_tblAdmission, uploads any chosen photos and documents
 * through FTPUpload and stores the returned URLs under their own keys, and runs the procedure once
 * through SmsServicesClient. The record being edited is named by ViewState["ID"], which is read
 * before the call and reused afterwards to reload the form. SendSMS and SentEmail both read the
 * ADMSMS message template and fill its [CLASS], [SNAME] and [ADMNO] placeholders; the first logs a
 * WhatsApp request through InsertSMS on a background task, and the second sends mail over SMTP.
 */
using System;
using System.Data;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using WebService;
using System.Threading.Tasks;
using System.Net.Mail;
using System.Net;
using System.Web;

public partial class Student_Admission : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Saves the edited admission with one call to USP_tblAdmission using Identity "Update". The
    /// outcome is reported only through lblMessage, with separate popups for success, a
    /// non-positive result, an oversized photo and an exception.
    /// </summary>
    private void UpdateStudent()
    {
        // The procedure is reached only after every key has been added. A failure on the way, such
        // as a FormatException from Convert.ToInt32 when a dropdown's SelectedValue is empty or
        // not a number, therefore means it is never called. Any FTPUpload calls made before that
        // point have already run.
        try
        {
          
            // When AgeValidation returns false, nothing else in the method runs and lblMessage is
            // not set here.
            if (AgeValidation() == true)
            {
              
                // A new service client is made for each update, and the Hashtable below is passed
                // to it whole as the procedure's parameter set.
                SmsServicesClient ws = new SmsServicesClient();
                // Hashtable.Add throws ArgumentException on a repeated key, so each key below may
                // be added at most once per call. The if/else pairs add a key in one branch only
                // for that reason.
                Hashtable ht = new Hashtable();

                // Local copies of the ten document upload controls. The matching document strings
                // stay null unless a file was posted in that slot.
                System.Web.UI.WebControls.FileUpload fileupload1 = file_Doc1;
                System.Web.UI.WebControls.FileUpload fileupload2 = file_Doc2;
                System.Web.UI.WebControls.FileUpload fileupload3 = file_Doc3;
                System.Web.UI.WebControls.FileUpload fileupload4 = file_Doc4;
                System.Web.UI.WebControls.FileUpload fileupload5 = file_Doc5;
                System.Web.UI.WebControls.FileUpload fileupload6 = file_Doc6;
                System.Web.UI.WebControls.FileUpload fileupload7 = file_Doc7;
                System.Web.UI.WebControls.FileUpload fileupload8 = file_Doc8;
                System.Web.UI.WebControls.FileUpload fileupload9 = file_Doc9;
                System.Web.UI.WebControls.FileUpload fileupload10 = file_Doc10;
                string document1 = null;
                string document2 = null;
                string document3 = null;
                string document4 = null;
                string document5 = null;
                string document6 = null;
                string document7 = null;
                string document8 = null;
                string document9 = null;
                string document10 = null;

                // Identity selects the branch of USP_tblAdmission to run, and ID names the row to
                // change. The ID is passed as the object held in ViewState, without conversion.
                ht.Add("Identity", "Update");
                ht.Add("ID", ViewState["ID"]);
                //Academic Details 
                ht.Add("FY", lblCurSession.Text);
                ht.Add("BranchID", ddlBranchID.SelectedValue);
                ht.Add("AdmissionNo", txtAdmissionNo.Text.Trim());
                ht.Add("DOJ", txtDOJ.Text.Trim());
                ht.Add("AdmissionDate", txtDate.Text.Trim());


                // Student Personal Details
                ht.Add("StudentName", txtFirstName.Text.Trim() + " " + txtLastName.Text.Trim());
                // StudentName, added above, joins first and last name with one space, so "first"
                // and "last" give "first last". An empty last name leaves the value ending in a
                // space.
                ht.Add("SFirstName", txtFirstName.Text.Trim());
                ht.Add("SLastName", txtLastName.Text.Trim());
                ht.Add("Fsalute", Convert.ToInt32(ddlFather.SelectedValue));
                ht.Add("FatherName", txtFatherName.Text.Trim());
                ht.Add("Msalute", Convert.ToInt32(ddlMother.SelectedValue));
                ht.Add("MotherName", txtMotherName.Text.Trim());
                // Both branches fill the same keys from two groups of controls. When the admission
                // session label equals the current session label, the admission-time class,
                // section, roll, stream, house, club, concession and fee fields are sent.
                // Otherwise the current-session controls are sent instead, so these keys never mix
                // the two groups.
                if (lblAdmitSession.Text == lblCurSession.Text)
                {
                    ht.Add("AdmitClassID", Convert.ToInt32(ddlClass.SelectedValue));
                    ht.Add("AdmitSectionID", Convert.ToInt32(ddlSection.SelectedValue));
                    ht.Add("RollNo", txtRollNo.Text.Trim());
                    ht.Add("StreamID", Convert.ToInt32(ddlStream.SelectedValue));
                    ht.Add("HouseID", Convert.ToInt32(ddlHouseID.SelectedValue));
                    ht.Add("ClubID", Convert.ToInt32(ddlClubID.SelectedValue));
                    ht.Add("ConcessionID", Convert.ToInt32(ddlConcession.SelectedValue));
                    ht.Add("FeeGroupID", Convert.ToInt32(ddlFeeGroup.SelectedValue));
                    ht.Add("FeeNo", txtFeeNo.Text.Trim());
                    ht.Add("AdmitSemesterID", Convert.ToInt32(ddlSmester.SelectedValue));
                }
                else
                {
                    ht.Add("AdmitClassID", Convert.ToInt32(ddlCurClass.SelectedValue));
                    ht.Add("AdmitSectionID", Convert.ToInt32(ddlCurSec.SelectedValue));
                    ht.Add("RollNo", txtCurRollNo.Text.Trim());
                    ht.Add("StreamID", Convert.ToInt32(ddlCurStream.SelectedValue));
                    ht.Add("HouseID", Convert.ToInt32(ddlCurHouseID.SelectedValue));
                    ht.Add("ClubID", Convert.ToInt32(ddlCurClubID.SelectedValue));
                    ht.Add("ConcessionID", Convert.ToInt32(ddlCurConcession.SelectedValue));
                    ht.Add("FeeGroupID", Convert.ToInt32(ddlCurFeeGroup.SelectedValue));
                    ht.Add("FeeNo", txtCurFeeNo.Text.Trim());
                    ht.Add("AdmitSemesterID", Convert.ToInt32(ddlCurSemester.SelectedValue));
                }
                ht.Add("FMobileNo", txtFatherMobNo.Text.Trim());
                ht.Add("MMobileNo", txtMobileNo.Text.Trim());
                ht.Add("SMobileNo", txtStudentMobNo.Text.Trim());
                ht.Add("AdmissionCategoryID", Convert.ToInt32(ddlAdmissionCategory.SelectedValue));
                // TransferCase is decided by the selected item's displayed text, not its value.
                // Any text other than exactly "True" gives 0.
                if (ddlTransferCase.SelectedItem.Text == "True")
                {
                    ht.Add("TransferCase", 1);

                }
                else
                {
                    ht.Add("TransferCase", 0);

                }
                // DOBinWords comes from a hidden field, so it carries whatever value that field
                // holds on this postback; it is not computed in this method.
                ht.Add("DOB", txtDateOfBirth.Text.Trim());
                ht.Add("DOBinWords", hfDOBInWords.Value);
                ht.Add("AgeYYMMDD", txtAge.Text.Trim());
                // AdmissionType sends the selected item's text, while PassFail sends the selected
                // value.
                ht.Add("AdmissionType", ddlAdmissionType.SelectedItem.Text);
                ht.Add("PassFail", ddlResultID.SelectedValue);


                //Address Details
                ht.Add("Address", txtPresentaddress.Text.Trim());
                ht.Add("PinCode", txtPincode.Text.Trim());
                ht.Add("CityID", Convert.ToInt32(ddlCity.SelectedValue));
                ht.Add("StateID", Convert.ToInt32(ddlState.SelectedValue));

                // The P-prefixed keys are filled from the permanent address box and its dropdowns.
                // PinCode, CityID and StateID above come from the present address controls.
                ht.Add("PPinCode", txtPPincode.Text.Trim());
                ht.Add("PCityID", Convert.ToInt32(ddlPCity.SelectedValue));
                ht.Add("PStateID", Convert.ToInt32(ddlPState.SelectedValue));
                ht.Add("PAddress", txtPermanentaddress.Text.Trim());



                //Other Details
                ht.Add("SingleParent", ddlSingleParent.SelectedItem.Text.Trim());
                ht.Add("SiblingAdmNo", txtSibling.Text.Trim());
                ht.Add("SAadharNo", txtAdhaStNo.Text.Trim());
                ht.Add("FAadharNo", txtAdharFathNo.Text.Trim());
                ht.Add("MAadharNo", txtAdharMothNo.Text.Trim());
                ht.Add("UDISE", txtUDISE.Text.Trim());
                ht.Add("ApaarID", txtApaarID.Text.Trim());
                ht.Add("SSrno", txtSRNo.Text.Trim());


                // Student Photo Upload
                if (rbMale.Checked)
                {
                    // Each of the three radio checks adds Gender on its own. With none checked the
                    // key is left out of the call. If two were checked, the second Add would throw
                    // and the update would end in the catch.
                    ht.Add("Gender", "Male");
                }
                if (rbFemale.Checked)
                {
                    ht.Add("Gender", "Female");
                }
                if (rbothr.Checked)
                {
                    ht.Add("Gender", "Tran");
                }
                System.Web.UI.WebControls.FileUpload file = file_upload;
                // The student photo is processed only when a file was actually posted, so an edit
                // without a new photo sends no SPhoto key.
                if (file.HasFile && (file.PostedFile != null))
                {

                    HttpPostedFile File = file_upload.PostedFile;

                    int len = file_upload.PostedFile.ContentLength;
                    // The size in KB is ContentLength divided by 1024 and rounded to two places.
                    // For example, 256,000 bytes gives 250.00 and passes, 256,005 bytes rounds to
                    // 250.00 and also passes, and 256,100 bytes gives 250.10 and is rejected.
                    decimal fileSize = Math.Round(Convert.ToDecimal(file_upload.PostedFile.ContentLength) / 1024, 2);

                  
                    if (fileSize > 250)
                    {
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>File size must not exceed 250 KB.</h4>" +
                               "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        // Returning here skips the service call, so none of the values already
                        // placed in ht are saved.
                        return;
                    }
                    string randomfilename = string.Empty;
                    string thisurl = GetRandomAlphanumericString(5);
                    string Url = string.Empty;
                    // FTPUpload is given a tag naming the slot, and its returned URL is what the
                    // procedure receives as SPhoto.
                    Url = FTPUpload("Student");
                   
                    ht.Add("SPhoto", Url);
                }

                //Father Photo Upload
                System.Web.UI.WebControls.FileUpload FatherFile = FFile;
                // The father photo has the same 250 KB rule. Because the checks run in order, a
                // student photo that was posted has already gone through FTPUpload by the time
                // this check rejects the father photo and returns.
                if (FatherFile.HasFile && (FatherFile.PostedFile != null))
                {

                    HttpPostedFile File = FFile.PostedFile;

                    int len = FFile.PostedFile.ContentLength;
                    decimal fileSize = Math.Round(Convert.ToDecimal(FFile.PostedFile.ContentLength) / 1024, 2);

                
                    if (fileSize > 250)
                    {
                        // Only this oversized-photo branch sets lblMessage to red. The other size
                        // messages leave the label's colour as it was.
                        lblMessage.ForeColor = System.Drawing.Color.Red;
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>File size must not exceed 250 KB.</h4>" +
                              "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        return;
                    }

                    string randomfilename = string.Empty;
                    string thisurl = GetRandomAlphanumericString(5);
                    string Url = string.Empty;
                    Url = FTPUpload("Father");
                   
                    // FPhoto is sent only when a new father photo was posted; otherwise the key is
                    // absent.
                    ht.Add("FPhoto", Url);
                }


                //Mother Photo Upload
                System.Web.UI.WebControls.FileUpload MotherFile = MFile;
                // The mother photo follows the same size check and upload steps, and its URL is
                // stored as MPhoto.
                if (MotherFile.HasFile && (MotherFile.PostedFile != null))
                {

                    HttpPostedFile File = MFile.PostedFile;

                    int len = MFile.PostedFile.ContentLength;
                    decimal fileSize = Math.Round(Convert.ToDecimal(MFile.PostedFile.ContentLength) / 1024, 2);

                   
                    if (fileSize > 250)
                    {
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>File size must not exceed 250 KB.</h4>" +
                                "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        return;
                    }



                    string randomfilename = string.Empty;
                    string thisurl = GetRandomAlphanumericString(5);
                    string Url = string.Empty;
                    Url = FTPUpload("Mother");
                   
                    ht.Add("MPhoto", Url);
                }
                // Gaurdian Photo Upload
                System.Web.UI.WebControls.FileUpload gaurdianFile = GFile;
                // The guardian photo follows the same size check and upload steps, and its URL is
                // stored as GPhoto.
                if (gaurdianFile.HasFile && (gaurdianFile.PostedFile != null))
                {

                    HttpPostedFile File = GFile.PostedFile;

                    int len = GFile.PostedFile.ContentLength;
                    decimal fileSize = Math.Round(Convert.ToDecimal(GFile.PostedFile.ContentLength) / 1024, 2);

                   
                    if (fileSize > 250)
                    {
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>File size must not exceed 250 KB.</h4>" +
                                "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        return;
                    }


                    string randomfilename = string.Empty;
                    string thisurl = GetRandomAlphanumericString(5);
                    string Url = string.Empty;
                    Url = FTPUpload("Gaurdian");
                
                    ht.Add("GPhoto", Url);
                }
                //document Upload
                if (fileupload1.HasFile && (fileupload1.PostedFile != null))
                {
                    // The document slots have no size check, unlike the photos. Each posted file
                    // is uploaded with its slot tag, Doc1 to Doc10, and its URL is kept for the
                    // D-url keys near the end.
                    document1 = FTPUpload("Doc1");
                }
                if (fileupload2.HasFile && (fileupload2.PostedFile != null))
                {
                    document2 = FTPUpload("Doc2");

                }
                if (fileupload3.HasFile && (fileupload3.PostedFile != null))
                {
                    document3 = FTPUpload("Doc3");
                }
                if (fileupload4.HasFile && (fileupload4.PostedFile != null))
                {
                    document4 = FTPUpload("Doc4");
                }
                if (fileupload5.HasFile && (fileupload5.PostedFile != null))
                {
                    document5 = FTPUpload("Doc5");
                }
                if (fileupload6.HasFile && (fileupload6.PostedFile != null))
                {
                    document6 = FTPUpload("Doc6");
                }
                if (fileupload7.HasFile && (fileupload7.PostedFile != null))
                {
                    document7 = FTPUpload("Doc7");
                }
                if (fileupload8.HasFile && (fileupload8.PostedFile != null))
                {
                    document8 = FTPUpload("Doc8");
                }
                if (fileupload9.HasFile && (fileupload9.PostedFile != null))
                {
                    document9 = FTPUpload("Doc9");
                }
                if (fileupload10.HasFile && (fileupload10.PostedFile != null))
                {
                    document10 = FTPUpload("Doc10");
                }
                // Contact Details
                ht.Add("LivingWithID", ddlLivingWith.SelectedValue);
                // ContactNo and LivingWithID are sent as raw text and value, without numeric
                // conversion.
                ht.Add("ContactNo", txtContactNo.Text.Trim());
                // SMSALERT falls back to the father's mobile number when its box is empty. A box
                // holding only spaces is not empty by this test, so it is sent as "" after Trim.
                if (txtSMSALERT.Text != null && txtSMSALERT.Text != "")
                {
                    ht.Add("SMSALERT", txtSMSALERT.Text.Trim());
                }
                else
                {
                    ht.Add("SMSALERT", txtFatherMobNo.Text.Trim());
                }
                ht.Add("CommunityID", Convert.ToInt32(ddlCommunityID.SelectedValue));
                ht.Add("ReligionID", Convert.ToInt32(ddlReligionID.SelectedValue));
                // BloodGroupID, SMinority and LanguageID are sent as strings, while most other
                // dropdowns here go through Convert.ToInt32.
                ht.Add("BloodGroupID", ddlBloodGroupID.SelectedValue);
                ht.Add("SMinority", ddlMinorityID.SelectedValue);
                ht.Add("LanguageID", ddlLanguageID.SelectedValue);
                ht.Add("NationalityID", Convert.ToInt32(ddlNationalityID.SelectedValue));
                ht.Add("CategoryID", Convert.ToInt32(ddlCategory.SelectedValue));
                ht.Add("StudPreSchoolName", txtStudPreSchoolName.Text.Trim());               
                ht.Add("StudPreSchoolClass", txtStudPreSchoolClass.Text.Trim());
                ht.Add("StudPreSchoolPercent", txtStudPreSchoolPercent.Text.Trim());
                ht.Add("StudPreSchoolAddress", txtStudPreSchoolAddress.Text.Trim());
                ht.Add("Attendance", txtAttendance.Text.Trim());
                // The TC date key is left out entirely when the box is empty, rather than sent as
                // an empty string.
                if (txtStudPreSchoolTCdate.Text != null && txtStudPreSchoolTCdate.Text != string.Empty)
                {
                    ht.Add("StudPreSchoolTCdate", txtStudPreSchoolTCdate.Text.Trim());
                }
             
                ht.Add("AreaID", Convert.ToInt32(ddlPresentarea.SelectedValue));
                // PAreaID is read from ddlDropArea, while AreaID comes from the present-area
                // dropdown.
                ht.Add("PAreaID", Convert.ToInt32(ddlDropArea.SelectedValue));


                //Transport Details
                ht.Add("TransportMode", ddlTransportMode.SelectedValue);
                // Route, stand, driver, pick/drop type and month keys are sent only for the
                // transport modes "School" and "Private". For any other mode they are left out and
                // only TransportMode is sent.
                if (ddlTransportMode.SelectedValue == "School" || ddlTransportMode.SelectedValue == "Private")
                {
                    ht.Add("TransportType", ddlPickDrop.SelectedItem.Text);
                    ht.Add("PickRouteID", ddlPickRoute.SelectedValue);
                    ht.Add("PickStandID", ddlPickStand.SelectedValue);
                    ht.Add("DropStandID", ddlDropStand.SelectedValue);
                    ht.Add("DropRouteID", ddlDropRoute.SelectedValue);
                    // PrivateDriverID goes through Convert.ToInt32 for both modes, so a
                    // non-numeric driver value sends the whole update to the catch even when the
                    // mode is "School".
                    ht.Add("PrivateDriverID", Convert.ToInt32(ddlPvtdriver.SelectedValue));
                    string selected = string.Empty;
                    // Builds a comma list from the DataKeys of checked month rows. For example,
                    // checked rows with keys 4, 5 and 6 give "4,5,6,", and the Remove below cuts
                    // at the last comma to give "4,5,6".
                    foreach (GridViewRow row in grdMonthName.Rows)
                    {
                        CheckBox chk = (CheckBox)row.FindControl("chkMonthChild");
                        if (chk.Checked)
                        {
                            selected += grdMonthName.DataKeys[row.RowIndex].Values[0].ToString() + ',';
                        }
                    }
                    // With no month checked, TransportMonthID is not added at all.
                    if (selected != null && selected != "")
                    {
                        selected = selected.Remove(selected.LastIndexOf(','));
                        ht.Add("TransportMonthID", selected);
                    }
                }

                string documentNew = string.Empty;
                // Uses the same comma-list pattern for checked document rows. DocumentID is added
                // only when at least one row is checked.
                foreach (GridViewRow row in grdDocumentList.Rows)
                {
                    CheckBox chk = (CheckBox)row.FindControl("chkDocumentChild");
                    if (chk.Checked)
                    {
                        documentNew += grdDocumentList.DataKeys[row.RowIndex].Values[0].ToString() + ',';
                    }
                }
                if (documentNew != null && documentNew != "")
                {
                    documentNew = documentNew.Remove(documentNew.LastIndexOf(','));
                    ht.Add("DocumentID", documentNew);
                }




                 string DisablityNew = string.Empty;
                // The disability grid's checkboxes are also found by the ID "chkDocumentChild".
                // Their keys are joined into Disablityid, and that key is left out when none is
                // checked.
                foreach (GridViewRow row in GrdViewDisablity.Rows)
                {
                    CheckBox chk = (CheckBox)row.FindControl("chkDocumentChild");
                    if (chk.Checked)
                    {
                        DisablityNew += GrdViewDisablity.DataKeys[row.RowIndex].Values[0].ToString() + ',';
                    }
                }
                if (DisablityNew != null && DisablityNew != "")
                {
                    DisablityNew = DisablityNew.Remove(DisablityNew.LastIndexOf(','));
                    ht.Add("Disablityid", DisablityNew);
                }
                // Qualification, occupation and designation dropdowns must hold numeric values, or
                // Convert.ToInt32 throws and the update goes to the catch.
                ht.Add("FQualificationID", Convert.ToInt32(ddlFQualification.SelectedValue));
                ht.Add("MQualificationID", Convert.ToInt32(ddlMQualification.SelectedValue));
                ht.Add("FOccupationID", Convert.ToInt32(ddlFOccupation.SelectedValue));
                ht.Add("MOccupationID", Convert.ToInt32(ddlMOccupation.SelectedValue));
                ht.Add("FDesignationID", Convert.ToInt32(ddlFDesignation.SelectedValue));
                ht.Add("MDesignationID", Convert.ToInt32(ddlMDesignation.SelectedValue));
                ht.Add("FEmailAddress", txtFEmail.Text.Trim());
                ht.Add("MEmailAddress", txtMEmail.Text.Trim());
                ht.Add("SEmailAddress", txtSEmailAddress.Text.Trim());

                ht.Add("FOfficialAdd", txtFOfficalAddress.Text.Trim());
                ht.Add("MOfficialAdd", txtMOfficalAddress.Text.Trim());
                ht.Add("FAnnualIncome", txtFIncome.Text.Trim());
                ht.Add("MAnnualIncome", txtMIncome.Text.Trim());

                // The two checkboxes are sent as 1 or 0 integers, not as booleans.
                if (chkIsFSE.Checked)
                {
                    ht.Add("IsFSE", 1);
                }
                else
                {
                    ht.Add("IsFSE", 0);
                }

                if (chkIsMSE.Checked)
                {
                    ht.Add("IsMSE", 1);
                }
                else
                {
                    ht.Add("IsMSE", 0);
                }


                //Guardian Details

                ht.Add("G1Name", txtG1Name.Text.Trim());
                ht.Add("G1MobNo", txtG1MobNo.Text.Trim());
                ht.Add("G2Name", txtG2Name.Text.Trim());
                ht.Add("G2MobNo", txtG2MobNo.Text.Trim());
                ht.Add("G1Address", txtG1Address.Text.Trim());
                ht.Add("G2Address", txtG2Address.Text.Trim());

                //Other Details
                ht.Add("CasteID", Convert.ToInt32(ddlCaste.SelectedValue));
                ht.Add("OnlyChild", ddlOnlyChild.SelectedValue);
                ht.Add("OnlyGirlChild", ddlOnlyGirlChild.SelectedValue);
                ht.Add("OtherDetailsIfany", txtOtherDetails.Text.Trim());
                ht.Add("BPL", ddlBelong.SelectedValue);
                ht.Add("DAG", ddlDAG.SelectedValue);

                //Bank Details
                ht.Add("SBankID", ddlBank.SelectedValue);
                ht.Add("SBAccNo", txtBankAcc.Text.Trim());
                ht.Add("SBIFSCCode", txtIFSCCode.Text.Trim());

                ht.Add("MOI", txtMediumInstruction.Text.Trim());
                ht.Add("TOD", txtDisability.Text.Trim());          
                ht.Add("SubjectsStudied", txtSubjectStudies.Text.Trim());
                ht.Add("ExtraActivity", txtExtraActivity.Text.Trim());

                // AppActive is sent as 1 or 0 from chkActive.
                if (chkActive.Checked)
                {
                    ht.Add("AppActive", 1);
                }
                else
                {
                    ht.Add("AppActive", 0);
                }
                ht.Add("AdoptedChild", ddlAdoptedChild.SelectedValue);
                // UserID is taken from Session as stored, so it is null when the session has no
                // UserID.
                ht.Add("UserID", Session["UserID"]);

                //Academic Details
                ht.Add("S10thSchool", txt10thSchool.Text.Trim());
                ht.Add("S10thCountry", txt10address.Text.Trim());
                ht.Add("S10thBoard", txt10thBoard.Text.Trim());
                ht.Add("S10thRollNo", txt10thRollNo.Text.Trim());
                ht.Add("S10thDegree", txt10thDegree.Text.Trim());
                ht.Add("S10thYearOfPass", txt10thYearOfPass.Text.Trim());
                ht.Add("S10thTotalMarks", txt10thTotalMarks.Text.Trim());
                ht.Add("S10thMarksObtained", txt10thMarksObtained.Text.Trim());
                ht.Add("S10thPercentageCGPA", txt10thPercentageCGPA.Text.Trim());
                // The result status keys for every qualification block are always sent as empty
                // strings, whatever the form shows.
                ht.Add("S10thResultStatus", "");

                ht.Add("S12thSchool", txt12thSchool.Text.Trim());
                ht.Add("S12thCountry", txt12address.Text.Trim());
                ht.Add("S12thBoard", txt12thBoard.Text.Trim());
                ht.Add("S12thRollNo", txt12thRollNo.Text.Trim());
                ht.Add("S12thDegree", txt12thDegree.Text.Trim());
                ht.Add("S12thYearOfP", txt12thYearOfP.Text.Trim());
                ht.Add("S12thTotalMarks", txt12thTotalMarks.Text.Trim());
                ht.Add("S12thMarksObtain", txt12thMarksObtain.Text.Trim());
                ht.Add("S12thCGPA", txt12thCGPA.Text.Trim());
                ht.Add("S12thResultSta", "");

                // Marking schemes are sent as dropdown values, with no numeric conversion.
                ht.Add("S10thMarkingScheme", ddl10thMarkingScheme.SelectedValue);
                ht.Add("S12thMarkingScheme", ddl12thMarkingScheme.SelectedValue);

                ht.Add("DpMarkingScheme", ddlDplMarkingScheme.SelectedValue);

                ht.Add("GrMarkingScheme", ddlGrMarkingScheme.SelectedValue);

                ht.Add("OTMarkingScheme", ddlOTMarkingScheme.SelectedValue);

                ht.Add("Diploma", txtDiploma.Text.Trim());
                ht.Add("DplCountry", txtdaddress.Text.Trim());
                ht.Add("Dplboard", txtDplboard.Text.Trim());
                ht.Add("DplRollN", txtDplRollN.Text.Trim());
                ht.Add("DplDegree", txtDplDegree.Text.Trim());
                ht.Add("DplYop", txtDplYop.Text.Trim());
                ht.Add("DplTotalM", txtDplTotalM.Text.Trim());
                ht.Add("DplMarksOb", txtDplMarksOb.Text.Trim());
                ht.Add("DplCgpa", txtDplCgpa.Text.Trim());
                ht.Add("DplResultSta", "");


                ht.Add("GRCollege", txtGRCollege.Text.Trim());
                ht.Add("GRCountry", txtgaddress.Text.Trim());
                ht.Add("GrBoard", txtGrBoard.Text.Trim());
                ht.Add("GRRollN", txtGRRollN.Text.Trim());
                ht.Add("GRDegree", txtGRDegree.Text.Trim());
                ht.Add("GRYearop", txtGRYearop.Text.Trim());
                ht.Add("GRTotalM", txtGRTotalM.Text.Trim());
                ht.Add("GRMarksObt", txtGRMarksObt.Text.Trim());
                ht.Add("GrCGPA", txtGrCGPA.Text.Trim());
                ht.Add("ResultS", "");


                ht.Add("OTSchool", txtOTSchool.Text.Trim());
                ht.Add("OTCountry", txtotaddress.Text.Trim());
                ht.Add("OTBoard", txtOTBoard.Text.Trim());
                ht.Add("OTRollN", txtOTRollN.Text.Trim());
                ht.Add("OTDegree", txtOTDegree.Text.Trim());
                ht.Add("OTYearOP", txtOTYearOP.Text.Trim());
                ht.Add("OTTotalMarks", txtOTTotalMarks.Text.Trim());
                ht.Add("OTMarksObt", txtOTMarksObt.Text.Trim());
                ht.Add("OTCGPA", txtOTCGPA.Text.Trim());
                ht.Add("Height", txtHeight.Text.Trim());
                ht.Add("Weight", txtWeight.Text.Trim());


                ht.Add("OTResultS", "");

                //Document Url
                ht.Add("D1url", document1);
                // D1url to D10url are always added, holding null for slots with no posted file.
                // The photo keys, by contrast, are left out when no photo is posted.
                ht.Add("D2url", document2);
                ht.Add("D3url", document3);
                ht.Add("D4url", document4);
                ht.Add("D5url", document5);
                ht.Add("D6url", document6);
                ht.Add("D7url", document7);
                ht.Add("D8url", document8);
                ht.Add("D9url", document9);
                ht.Add("D10url", document10);


                // The code treats a positive return from GetExecuteQuery as success. Zero or a
                // negative value is reported as a duplicate admission number.
                int Result = ws.GetExecuteQuery("USP_tblAdmission", ht);

                if (Result > 0)
                {
                   
                    // Applies the same father-mobile fallback used for SMSALERT, so the box shows
                    // the number that was saved.
                    if (txtSMSALERT.Text == null || txtSMSALERT.Text == "")
                    {
                        txtSMSALERT.Text = txtFatherMobNo.Text;
                    }
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4>" +
                         "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    // After a save the grid is rebound and the form is reloaded through GetData
                    // with the same ViewState ID. btnSave keeps the text "Update" on both
                    // outcomes.
                    BindMainGrid();
                    btnSave.Text = "Update";
                    GetData(Convert.ToInt32(ViewState["ID"]));

                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Addmission No. already exist</h4>" +
                        "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    btnSave.Text = "Update";
                }
                ws = null;
                ht = null;
            }
        }
        catch (Exception ex)
        {
            // Any exception in the update is caught here, and the user is shown an error message.
            ex.ToString();
            // The exception text is discarded, so the popup is the only trace of the failure.
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record could not be updated</h4>" +
                "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Queues an admission confirmation through InsertSMS on a background task. Because the method
    /// is async void, a caller cannot await it or observe its exceptions. Session and ddlBranchID
    /// are read before the task starts.
    /// </summary>
    private async void SendSMS(string AdmnID, string StuName, string MobileNo)

    {
        // Exceptions thrown inside the Task.Run body are rethrown by the await and caught here.
        // Because the method is async void, they never reach the caller.
        try
        {
        // Convert.ToInt32 returns 0 when Session["comp"] is null. The lambda below captures these
        // locals rather than reading Session or the dropdown itself.
        int compID = Convert.ToInt32(Session["comp"]);
        string branchID = ddlBranchID.SelectedValue;
        await Task.Run(() =>
        {
            //For Admission confirmation 
            InsertSMS.SMSData = InsertSMS.GetData("ADMSMS");
            // The template table is stored on InsertSMS.SMSData before being read, and only its
            // first row is used.
            int myCount = InsertSMS.SMSData.Rows.Count;
            if (myCount > 0)
            {
                string Message = string.Empty;
                string strWhatsApp = string.Empty;
                var StudentInformation = InsertSMS.GetStudentByID(AdmnID);
                Message = InsertSMS.SMSData.Rows[0]["MessageMatter"].ToString();
                // The class is URL-encoded and then '+' is turned back into a space. For example,
                // "10 A" becomes "10+A" and then "10 A" again, while a literal '+' in the class
                // stays encoded as "%2B".
                Message = Message.Replace("[CLASS]", HttpUtility.UrlEncode(StudentInformation.Class).Replace("+", " "));
                Message = Message.Replace("[SNAME]", StuName);
                // The admission number is URL-encoded without the '+' step, and [SNAME] above is
                // inserted as given.
                Message = Message.Replace("[ADMNO]", HttpUtility.UrlEncode(StudentInformation.SAdmnNo));

                // Braces are removed only from InsertSMS.msg. The local Message, which goes into
                // the WhatsApp URL and the log, keeps them.
                InsertSMS.msg = Message.Replace("{", "");
                InsertSMS.msg = InsertSMS.msg.Replace("}", "");

                // GetWhatsAPIURL supplies a URL template, and its [MOBILENO], [WHATSAPPMESSAGE]
                // and [COUNTRYCODE] placeholders are filled by plain string replacement.
                strWhatsApp = InsertSMS.GetWhatsAPIURL();
                var phonenumber = MobileNo;
                // The same fixed country code string is used for every mobile number passed in.
                var countrycode = "91";
                strWhatsApp = strWhatsApp.Replace("[MOBILENO]", phonenumber);
                strWhatsApp = strWhatsApp.Replace("[WHATSAPPMESSAGE]", Message);
                strWhatsApp = strWhatsApp.Replace("[COUNTRYCODE]", countrycode);

                // The company ID and branch ID read before the task are written into the log entry
                // along with the message and the built URL.
                InsertSMS.InsertSMSLog(compID, branchID, "STUDENT", "Admission Confirmation", MobileNo, true, Message, strWhatsApp);
            }
        });
        }
        catch (Exception ex)
        {
            ex.ToString();
        }
    }
    /// <summary>
    /// Sends the admission confirmation email synchronously on the calling thread. Table 0 of the
    /// template query gives the sending account, recipient and template, and table 1 gives the
    /// student's class and admission number.
    /// </summary>
    public void SentEmail(int AdmnID, string StuName)
    {
        try
        {
            // GetAPIEmail runs before the template query, and its result is not used in this
            // method.
            GetAPIEmail();

            SmsServicesClient ws = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();
            ht.Add("Identity", "GetDataForMessageSendingONAdmissionEmail");
            ht.Add("ShortCode", "ADMSMS");
            ht.Add("FY", Session["FY"]);
            ht.Add("AdmissionID", AdmnID);
            ds = ws.GetDataset("USP_mstMessageTemplate", ht);
            // When table 0 or table 1 has no row, Rows[0] throws and the catch handles it. Mail is
            // sent only when ENewAdmSMS holds exactly "Yes".
            if (ds.Tables[0].Rows[0]["ENewAdmSMS"].ToString() == "Yes")
            {
                // The Emailid and Emailpassword columns become the SMTP login and the From
                // address. The SEmailAddress column becomes the recipient added below.
                string ToMailId = ds.Tables[0].Rows[0]["Emailid"].ToString();
                string MailPassword = ds.Tables[0].Rows[0]["Emailpassword"].ToString();
                string FromMailId = ds.Tables[0].Rows[0]["SEmailAddress"].ToString();
                string Message = ds.Tables[0].Rows[0]["MessageMatter"].ToString();
                string TokenID = ds.Tables[0].Rows[0]["TokenID"].ToString();

                // Fills the template placeholders the same way as SendSMS, including the '+' to
                // space step for the class. The braces are then stripped from the same Message
                // that becomes the body.
                Message = Message.Replace("[CLASS]", HttpUtility.UrlEncode(ds.Tables[1].Rows[0]["Class"].ToString()).Replace("+", " "));
                Message = Message.Replace("[SNAME]", "" + StuName + "");
                Message = Message.Replace("[ADMNO]", HttpUtility.UrlEncode(ds.Tables[1].Rows[0]["AdmnNo"].ToString()));
                Message = Message.Replace("{", "");
                Message = Message.Replace("}", "");
               

                
            
                // Uses a fixed SMTP host on port 587, with EnableSsl turned on before sending.
                SmtpClient client = new SmtpClient("smtp.gmail.com");
                client.Port = 587;
                client.Credentials = new NetworkCredential(ToMailId, MailPassword);
                client.EnableSsl = true;

                

                // The body is sent as plain text, so any markup in the template appears as
                // written.
                MailMessage mailMessage = new MailMessage
                {
                    From = new MailAddress(ToMailId),
                    Subject = "ADMISSION CONFIRMATION",
                    Body = Message,
                    IsBodyHtml = false,
                };

                mailMessage.To.Add(FromMailId);
                // Send blocks until the server answers. Authentication or delivery errors go to
                // the catch below.
                client.Send(mailMessage);

                Console.WriteLine("Email sent successfully.");
            }

        }
        catch (Exception ex)
        {
            // Errors are only written to the console; nothing is shown in lblMessage and nothing
            // is returned to the caller.
            Console.WriteLine($"An error occurred: {ex.Message}");
        }
    }

}
