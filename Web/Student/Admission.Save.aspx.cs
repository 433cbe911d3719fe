/*
 * Builds a new student admission record from the page's form controls and hands it to a web
 * service as one named parameter set for the USP_tblAdmission procedure. SaveStudent reads Session
 * values, grid checkboxes, text boxes and drop-downs into a Hashtable. It uploads any chosen
 * photos and documents through FTPUpload and stores the strings that call returns as parameters.
 * The save goes ahead only after AgeValidation passes and at least one document row is ticked.
 * When the service returns a positive ID, it calls CalculateAge, SendSMS, SentEmail and
 * BindMainGrid in that order, with results and failures shown to the user as HTML popup markup in
 * lblMessage.
 */
using AjaxControlToolkit;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Configuration;
using System.Data.SqlClient;

public partial class Student_Admission : System.Web.UI.Page
{

    #region Method

    #region SaveData

    /// <summary>
    /// Runs the whole save for one postback, in a fixed order: collect grid selections, collect
    /// form fields, check and upload photos, upload documents, call the service, then run the
    /// follow-up steps for a successful insert.
    /// </summary>
    private void SaveStudent()
    {
        try
        {
            // AgeValidation is the gate: when it returns false, this method sets no message of its
            // own, and nothing is collected, uploaded or sent.
            if (AgeValidation() == true)
            {
                // A fresh service client is created for each save and is used once, for the insert
                // call further down.
                WebService.SmsServicesClient objAdmSrv = new WebService.SmsServicesClient();
                // Maps parameter names to values for the stored procedure call, so whether a key
                // is present matters as much as its value. SPhoto, FPhoto, MPhoto, GPhoto, the
                // transport keys, TransportMonthID, StudPreSchoolTCdate and RegNo are added only
                // on some paths.
                Hashtable htAdmission = new Hashtable();
                // Holds the comma-joined keys of the ticked document rows. Left empty, it blocks
                // the save further down.
                string strID = string.Empty;


                // Local aliases for the ten document upload controls, which are checked and
                // uploaded in order after the photos.
                FileUpload fDoc1, fDoc2, fDoc3, fDoc4, fDoc5, fDoc6, fDoc7, fDoc8, fDoc9, fDoc10; ;
                fDoc1 = file_Doc1;
                fDoc2 = file_Doc2;
                fDoc3 = file_Doc3;
                fDoc4 = file_Doc4;
                fDoc5 = file_Doc5;
                fDoc6 = file_Doc6;
                fDoc7 = file_Doc7;
                fDoc8 = file_Doc8;
                fDoc9 = file_Doc9;
                fDoc10 = file_Doc10;


                // Each document path starts empty, so D1url through D10url are always sent, as ""
                // for any slot without an uploaded file.
                string strD1URL = "";
                string strD2URL = "";
                string strD3URL = "";
                string strD4URL = "";
                string strD5URL = "";
                string strD6URL = "";
                string strD7URL = "";
                string strD8URL = "";
                string strD9URL = "";
                string strD10URL = "";

                // Collects the data key of every ticked row. Each row must hold a CheckBox with
                // the ID chkDocumentChild; a missing control gives a null reference and a wrong
                // type gives a cast failure, and both end in the outer catch.
                foreach (GridViewRow row in grdDocumentList.Rows)
                {
                    CheckBox chk = (CheckBox)row.FindControl("chkDocumentChild");
                    if (chk.Checked)
                    {
                        // Appends the first DataKeys value and a comma, so ticked rows keyed 3 and
                        // 7 build "3,7,".
                        strID += grdDocumentList.DataKeys[row.RowIndex].Values[0].ToString() + ',';
                    }
                }

                CheckBox chk1;
                string strDisablityID = string.Empty;
                // The disability grid uses the same checkbox ID as the document grid, so each
                // grid's row template must contain chkDocumentChild.
                foreach (GridViewRow row in GrdViewDisablity.Rows)
                {
                    chk1 = (CheckBox)row.FindControl("chkDocumentChild");
                    if (chk1.Checked)
                    {
                        strDisablityID += GrdViewDisablity.DataKeys[row.RowIndex].Values[0].ToString() + ',';
                    }
                }

                // Drops only the last comma: "2,5," becomes "2,5". With nothing ticked, the string
                // stays empty and is still sent as Disablityid.
                if (strDisablityID.Length > 0)
                    strDisablityID = strDisablityID.Remove(strDisablityID.LastIndexOf(',')); // select all disabilities


                // At least one document must be ticked. Otherwise the final else branch only shows
                // a prompt, and no upload or service call happens.
                if (strID.Length > 0)
                {
                    // Uses the same trim as for disabilities, so "3,7," is sent as "3,7".
                    strID = strID.Remove(strID.LastIndexOf(',')); // select all documents

                    // Hashtable.Add throws on a repeated key, so each parameter name may be added
                    // only once on any path. Such an exception would be caught by the outer
                    // catch, which shows an error message, and nothing would be saved.
                    htAdmission.Add("DocumentID", strID);
                    // UserID and FY are passed as the raw Session objects without conversion, so a
                    // missing Session entry is added as a null value.
                    htAdmission.Add("Disablityid", strDisablityID);
                    htAdmission.Add("Identity", "Insert");
                    htAdmission.Add("UserID", Session["UserID"]);
                    htAdmission.Add("FY", Session["FY"]);
                    htAdmission.Add("BranchID", ddlBranchID.SelectedValue);
                    htAdmission.Add("AdmissionNo", txtAdmissionNo.Text.Trim());
                    // Dates are passed as the trimmed text typed in, with no parsing here, so
                    // their format is whatever the text boxes hold.
                    htAdmission.Add("AdmissionDate", txtDate.Text.Trim());
                    htAdmission.Add("DOJ", txtDOJ.Text.Trim());
                    // StudentName joins the trimmed first and last names with one space, so an
                    // empty last name leaves a trailing space: "X" and "" give "X ". The separate
                    // parts also go in SFirstName and SLastName.
                    htAdmission.Add("StudentName", txtFirstName.Text.Trim() + " " + txtLastName.Text.Trim());
                    htAdmission.Add("SFirstName", txtFirstName.Text.Trim());
                    htAdmission.Add("SLastName", txtLastName.Text.Trim());
                    // Convert.ToInt32 throws if the selected value is not a whole number. The
                    // outer catch then shows an error message, and no record is written.
                    htAdmission.Add("Fsalute", Convert.ToInt32(ddlFather.SelectedValue));
                    htAdmission.Add("FatherName", txtFatherName.Text.Trim());
                    htAdmission.Add("Msalute", Convert.ToInt32(ddlMother.SelectedValue));
                    htAdmission.Add("MotherName", txtMotherName.Text.Trim());
                    htAdmission.Add("FMobileNo", txtFatherMobNo.Text.Trim());
                    htAdmission.Add("MMobileNo", txtMobileNo.Text.Trim());
                    htAdmission.Add("SMobileNo", txtStudentMobNo.Text.Trim());
                    // SingleParent takes the displayed item text rather than the value, unlike
                    // most drop-downs in this method.
                    htAdmission.Add("SingleParent", ddlSingleParent.SelectedItem.Text.Trim());
                    htAdmission.Add("SiblingAdmNo", txtSibling.Text.Trim());

                    // AdmissionCategoryID must convert to an integer like the salutation IDs
                    // above, while the Aadhar, UDISE, Apaar and SR numbers that follow stay as
                    // trimmed text.
                    htAdmission.Add("AdmissionCategoryID", Convert.ToInt32(ddlAdmissionCategory.SelectedValue));

                    htAdmission.Add("SAadharNo", txtAdhaStNo.Text.Trim());
                    htAdmission.Add("FAadharNo", txtAdharFathNo.Text.Trim());
                    htAdmission.Add("MAadharNo", txtAdharMothNo.Text.Trim());
                    htAdmission.Add("UDISE", txtUDISE.Text.Trim());
                    htAdmission.Add("ApaarID", txtApaarID.Text.Trim());
                    htAdmission.Add("SSrno", txtSRNo.Text.Trim());

                    // TransferCase becomes 1 only when the selected item's text is exactly "True".
                    // Any other text, including "true" in lower case, gives 0.
                    if (ddlTransferCase.SelectedItem.Text == "True")
                    {
                        htAdmission.Add("TransferCase", 1);
                    }
                    else
                    {
                        htAdmission.Add("TransferCase", 0);
                    }
                    htAdmission.Add("DOB", txtDateOfBirth.Text.Trim());
                    // DOBinWords is read from the hidden field hfDOBInWords, and AgeYYMMDD is read
                    // from txtAge without trimming.
                    htAdmission.Add("DOBinWords", hfDOBInWords.Value);
                    htAdmission.Add("AgeYYMMDD", txtAge.Text);
                    htAdmission.Add("AdmissionType", ddlAdmissionType.SelectedValue);
                    htAdmission.Add("PassFail", ddlResultID.SelectedValue);
                    htAdmission.Add("Address", txtPresentaddress.Text.Trim());
                    // The city and state IDs for both addresses must be whole numbers, while the
                    // pin codes and address lines stay as trimmed text.
                    htAdmission.Add("CityID", Convert.ToInt32(ddlCity.SelectedValue));
                    htAdmission.Add("StateID", Convert.ToInt32(ddlState.SelectedValue));
                    htAdmission.Add("PinCode", txtPincode.Text.Trim());

                    htAdmission.Add("PPinCode", txtPPincode.Text.Trim());

                    htAdmission.Add("PCityID", Convert.ToInt32(ddlPCity.SelectedValue));
                    htAdmission.Add("PStateID", Convert.ToInt32(ddlPState.SelectedValue));
                    htAdmission.Add("PAddress", txtPermanentaddress.Text.Trim());

                    // Gender falls through to "Tran" whenever neither the male nor the female
                    // button is checked, including when no button is checked at all.
                    if (rbMale.Checked == true)
                        htAdmission.Add("Gender", "Male");
                    else if (rbFemale.Checked == true)
                        htAdmission.Add("Gender", "Female");
                    else
                        htAdmission.Add("Gender", "Tran");

                    // Compares the admission session label with the current session label. Both
                    // branches add the same ten parameters from the same controls, so an edit to
                    // one branch has to be matched in the other to keep them equal.
                    if (lblAdmitSession.Text == lblCurSession.Text)
                    {
                        htAdmission.Add("AdmitClassID", Convert.ToInt32(ddlClass.SelectedValue));
                        htAdmission.Add("AdmitSectionID", Convert.ToInt32(ddlSection.SelectedValue));
                        htAdmission.Add("RollNo", txtRollNo.Text.Trim());
                        htAdmission.Add("StreamID", Convert.ToInt32(ddlStream.SelectedValue));
                        htAdmission.Add("HouseID", Convert.ToInt32(ddlHouseID.SelectedValue));
                        htAdmission.Add("ClubID", Convert.ToInt32(ddlClubID.SelectedValue));
                        htAdmission.Add("ConcessionID", Convert.ToInt32(ddlConcession.SelectedValue));
                        htAdmission.Add("FeeGroupID", Convert.ToInt32(ddlFeeGroup.SelectedValue));
                        htAdmission.Add("AdmitSemesterID", Convert.ToInt32(ddlSmester.SelectedValue));
                        htAdmission.Add("FeeNo", txtFeeNo.Text.Trim());
                    }
                    else
                    {
                        htAdmission.Add("AdmitClassID", Convert.ToInt32(ddlClass.SelectedValue));
                        htAdmission.Add("AdmitSectionID", Convert.ToInt32(ddlSection.SelectedValue));
                        htAdmission.Add("RollNo", txtRollNo.Text.Trim());
                        htAdmission.Add("StreamID", Convert.ToInt32(ddlStream.SelectedValue));
                        htAdmission.Add("HouseID", Convert.ToInt32(ddlHouseID.SelectedValue));
                        htAdmission.Add("ClubID", Convert.ToInt32(ddlClubID.SelectedValue));
                        htAdmission.Add("ConcessionID", Convert.ToInt32(ddlConcession.SelectedValue));
                        htAdmission.Add("FeeGroupID", Convert.ToInt32(ddlFeeGroup.SelectedValue));
                        htAdmission.Add("FeeNo", txtFeeNo.Text.Trim());
                        htAdmission.Add("AdmitSemesterID", Convert.ToInt32(ddlSmester.SelectedValue));
                    }
                    // Student photo
                    FileUpload MyFile = file_upload;
                    // The student photo is optional: with no file, SPhoto is not added at all. The
                    // size check runs before the upload, so an oversized file is never sent.
                    if ((MyFile.HasFile) && (MyFile.PostedFile != null))
                    {
                        HttpPostedFile File = file_upload.PostedFile;
                        int FileSize = file_upload.PostedFile.ContentLength;
                        decimal FSize;
                        // Gives the size in KB rounded to two places. Example: 256000 bytes gives
                        // 250.00 and passes, and 256005 bytes gives 250.0049, which rounds to
                        // 250.00 and still passes. 256006 bytes gives 250.0059, which rounds to
                        // 250.01 and is rejected.
                        FSize = Math.Round(((decimal)FileSize / 1024), 2);

                        if (FSize > 250)
                        {
                            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>File size must not exceed 250 KB.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                            // Returning here skips the service call and the final else branch, so
                            // no parameters are sent for this attempt.
                            return;
                        }
                        string photoname = string.Empty;
                        string member0 = GetRandomAlphanumericString(5);
                        string mydocpath0 = string.Empty;
                        // The string FTPUpload returns for the "Student" tag is stored unchanged
                        // as SPhoto.
                        mydocpath0 = FTPUpload("Student");

                        htAdmission.Add("SPhoto", mydocpath0);
                    }
                    // father studentphoto
                    MyFile = FFile;
                    // The father photo follows the same optional upload and 250 KB rule as the
                    // student photo and is stored as FPhoto. An early return at this check comes
                    // after any student photo upload above has already run.
                    if ((MyFile.HasFile) && (MyFile.PostedFile != null))
                    {
                        HttpPostedFile File = FFile.PostedFile;
                        int FileSize = FFile.PostedFile.ContentLength;
                        decimal FSize;
                        FSize = Math.Round(((decimal)FileSize / 1024), 2);

                        if (FSize > 250)
                        {
                            lblMessage.ForeColor = System.Drawing.Color.Red;
                            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>File size must not exceed 250 KB.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                            return;
                        }
                        string photoname = string.Empty;
                        string member1 = GetRandomAlphanumericString(5);
                        string mydocpath1 = string.Empty;
                        mydocpath1 = FTPUpload("Father");
                        if (mydocpath1 != "") { htAdmission.Add("FPhoto", mydocpath1); } else htAdmission.Add("FPhoto", mydocpath1);
                    }
                    /// Mother Photo
                    MyFile = MFile;
                    // The mother photo follows the same steps and is stored as MPhoto when a file
                    // is present.
                    if ((MyFile.HasFile) && (MyFile.PostedFile != null))
                    {
                        HttpPostedFile File = MFile.PostedFile;
                        int FileSize = MFile.PostedFile.ContentLength;
                        decimal FSize;
                        FSize = Math.Round(((decimal)FileSize / 1024), 2);

                        if (FSize > 250)
                        {
                            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>File size must not exceed 250 KB.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                            return;
                        }
                        string photoname = string.Empty;
                        string member2 = GetRandomAlphanumericString(5);
                        string mydocpath2 = string.Empty;
                        mydocpath2 = FTPUpload("Mother");
                        if (mydocpath2 != "") { htAdmission.Add("MPhoto", mydocpath2); } else htAdmission.Add("MPhoto", mydocpath2);
                    }

                    /// Guardian Photo
                    MyFile = GFile;
                    // The guardian photo follows the same steps under the "Gaurdian" tag and is
                    // stored as GPhoto.
                    if ((MyFile.HasFile) && (MyFile.PostedFile != null))
                    {
                        HttpPostedFile File = GFile.PostedFile;
                        int FileSize = GFile.PostedFile.ContentLength;
                        decimal FSize;
                        FSize = Math.Round(((decimal)FileSize / 1024), 2);

                        if (FSize > 250)
                        {
                            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>File size must not exceed 250 KB.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                            return;
                        }
                        string photoname = string.Empty;
                        string member3 = GetRandomAlphanumericString(5);
                        string mydocpath3 = string.Empty;
                        mydocpath3 = FTPUpload("Gaurdian");
                        if (mydocpath3 != "") { htAdmission.Add("GPhoto", mydocpath3); } else htAdmission.Add("GPhoto", mydocpath3);
                    }

                    // Student documents
                    if ((fDoc1.HasFile) && (fDoc1.PostedFile != null))
                    { strD1URL = FTPUpload("Doc1"); }
                    // As with Doc1 just above, each of Doc2 to Doc10 is uploaded under its own tag
                    // only when a file is present, and the returned string replaces that slot's
                    // empty default. Documents get no size check, unlike the photos.
                    if ((fDoc2.HasFile) && (fDoc2.PostedFile != null))
                    { strD2URL = FTPUpload("Doc2"); }
                    if ((fDoc3.HasFile) && (fDoc3.PostedFile != null))
                    { strD3URL = FTPUpload("Doc3"); }
                    if ((fDoc4.HasFile) && (fDoc4.PostedFile != null))
                    { strD4URL = FTPUpload("Doc4"); }
                    if ((fDoc5.HasFile) && (fDoc5.PostedFile != null))
                    { strD5URL = FTPUpload("Doc5"); }
                    if ((fDoc6.HasFile) && (fDoc6.PostedFile != null))
                    { strD6URL = FTPUpload("Doc6"); }
                    if ((fDoc7.HasFile) && (fDoc7.PostedFile != null))
                    { strD7URL = FTPUpload("Doc7"); }
                    if ((fDoc8.HasFile) && (fDoc8.PostedFile != null))
                    { strD8URL = FTPUpload("Doc8"); }
                    if ((fDoc9.HasFile) && (fDoc9.PostedFile != null))
                    { strD9URL = FTPUpload("Doc9"); }
                    if ((fDoc10.HasFile) && (fDoc10.PostedFile != null))
                    { strD10URL = FTPUpload("Doc10"); }

                    htAdmission.Add("LivingWithID", ddlLivingWith.SelectedValue);
                    htAdmission.Add("ContactNo", txtContactNo.Text.Trim());
                    // SMSALERT falls back to the father's mobile number when its box is empty. A
                    // box holding only spaces does not count as empty here, so it is trimmed and
                    // sent as "".
                    if (txtSMSALERT.Text != null && txtSMSALERT.Text != "")
                    {
                        htAdmission.Add("SMSALERT", txtSMSALERT.Text.Trim());
                    }
                    else
                    {
                        htAdmission.Add("SMSALERT", txtFatherMobNo.Text.Trim());
                    }
                    // Community, religion, nationality and category IDs go through
                    // Convert.ToInt32. Blood group, minority and language are sent as the selected
                    // strings.
                    htAdmission.Add("CommunityID", Convert.ToInt32(ddlCommunityID.SelectedValue));
                    htAdmission.Add("ReligionID", Convert.ToInt32(ddlReligionID.SelectedValue));
                    htAdmission.Add("BloodGroupID", ddlBloodGroupID.SelectedValue);
                    htAdmission.Add("SMinority", ddlMinorityID.SelectedValue);
                    htAdmission.Add("LanguageID", ddlLanguageID.SelectedValue);
                    htAdmission.Add("NationalityID", Convert.ToInt32(ddlNationalityID.SelectedValue));
                    htAdmission.Add("CategoryID", Convert.ToInt32(ddlCategory.SelectedValue));

                    htAdmission.Add("StudPreSchoolName", txtStudPreSchoolName.Text.Trim());
                    htAdmission.Add("StudPreSchoolClass", txtStudPreSchoolClass.Text.Trim());
                    htAdmission.Add("StudPreSchoolAddress", txtStudPreSchoolAddress.Text.Trim());
                    htAdmission.Add("Attendance", txtAttendance.Text.Trim());
                    htAdmission.Add("StudPreSchoolPercent", txtStudPreSchoolPercent.Text.Trim());
                    htAdmission.Add("TransportMode", ddlTransportMode.SelectedValue);
                    // All ten document path parameters are added here whether or not their files
                    // were uploaded.
                    htAdmission.Add("D1url", strD1URL);
                    htAdmission.Add("D2url", strD2URL);
                    htAdmission.Add("D3url", strD3URL);
                    htAdmission.Add("D4url", strD4URL);


                    htAdmission.Add("D5url", strD5URL);
                    htAdmission.Add("D6url", strD6URL);
                    htAdmission.Add("D7url", strD7URL);
                    htAdmission.Add("D8url", strD8URL);
                    htAdmission.Add("D9url", strD9URL);
                    htAdmission.Add("D10url", strD10URL);

                    // Transport parameters are added only for the "School" or "Private" modes. For
                    // any other mode, none of them is sent, and neither is TransportMonthID.
                    if (ddlTransportMode.SelectedValue == "School" || ddlTransportMode.SelectedValue == "Private")
                    {
                        // TransportType uses the pick/drop item text. Route and stand IDs pass as
                        // strings, while the driver and both area IDs must convert to integers.
                        htAdmission.Add("TransportType", ddlPickDrop.SelectedItem.Text);
                        htAdmission.Add("PickRouteID", ddlPickRoute.SelectedValue);
                        htAdmission.Add("PickStandID", ddlPickStand.SelectedValue);
                        htAdmission.Add("DropRouteID", ddlDropRoute.SelectedValue);
                        htAdmission.Add("DropStandID", ddlDropStand.SelectedValue);
                        htAdmission.Add("PrivateDriverID", Convert.ToInt32(ddlPvtdriver.SelectedValue));
                        htAdmission.Add("AreaID", Convert.ToInt32(ddlPresentarea.SelectedValue));
                        htAdmission.Add("PAreaID", Convert.ToInt32(ddlDropArea.SelectedValue));


                        string strMID = string.Empty;
                        // Collects the ticked months from grdMonthName. Unlike the document list,
                        // the trailing comma is kept here, so months keyed 4 and 5 are sent as
                        // "4,5,".
                        foreach (GridViewRow row in grdMonthName.Rows)
                        {
                            CheckBox chk = (CheckBox)row.FindControl("chkMonthChild");
                            if (chk.Checked)
                            {
                                strMID += grdMonthName.DataKeys[row.RowIndex].Values[0].ToString() + ',';
                            }
                        }
                        // strMID starts as an empty string and only grows, so the empty-string
                        // test alone decides whether TransportMonthID is sent.
                        if (strMID != null && strMID != "")
                        {
                            htAdmission.Add("TransportMonthID", strMID);
                        }
                    }
                    // The previous-school TC date is optional, and the key is absent unless
                    // something was typed in.
                    if (txtStudPreSchoolTCdate.Text != null && txtStudPreSchoolTCdate.Text != string.Empty)
                    {
                        htAdmission.Add("StudPreSchoolTCdate", txtStudPreSchoolTCdate.Text.Trim());
                    }
                    // The qualification, occupation and designation IDs for both parents must all
                    // convert to integers, while the email, office address and income values stay
                    // as trimmed text.
                    htAdmission.Add("FQualificationID", Convert.ToInt32(ddlFQualification.SelectedValue));
                    htAdmission.Add("MQualificationID", Convert.ToInt32(ddlMQualification.SelectedValue));
                    htAdmission.Add("FOccupationID", Convert.ToInt32(ddlFOccupation.SelectedValue));
                    htAdmission.Add("MOccupationID", Convert.ToInt32(ddlMOccupation.SelectedValue));
                    htAdmission.Add("FDesignationID", Convert.ToInt32(ddlFDesignation.SelectedValue));
                    htAdmission.Add("MDesignationID", Convert.ToInt32(ddlMDesignation.SelectedValue));
                    htAdmission.Add("FEmailAddress", txtFEmail.Text.Trim());
                    htAdmission.Add("MEmailAddress", txtMEmail.Text.Trim());

                    htAdmission.Add("SEmailAddress", txtSEmailAddress.Text.Trim());
                    htAdmission.Add("FOfficialAdd", txtFOfficalAddress.Text.Trim());
                    htAdmission.Add("MOfficialAdd", txtMOfficalAddress.Text.Trim());
                    htAdmission.Add("FAnnualIncome", txtFIncome.Text.Trim());
                    htAdmission.Add("MAnnualIncome", txtMIncome.Text.Trim());
                    // FYID converts Session["ID"] through its string form. A missing Session entry
                    // makes the ToString call throw, which ends in the outer catch.
                    htAdmission.Add("FYID", Convert.ToInt32(Session["ID"].ToString()));

                    // Checkbox states become 1 or 0 for IsFSE and IsMSE here, and for AppActive
                    // further down.
                    if (chkIsFSE.Checked == true)
                    {
                        htAdmission.Add("IsFSE", 1);
                    }
                    else
                    {
                        htAdmission.Add("IsFSE", 0);
                    }
                    if (chkIsMSE.Checked == true)
                    {
                        htAdmission.Add("IsMSE", 1);
                    }
                    else
                    {
                        htAdmission.Add("IsMSE", 0);
                    }

                    htAdmission.Add("G1Name", txtG1Name.Text.Trim());
                    htAdmission.Add("G1MobNo", txtG1MobNo.Text.Trim());
                    htAdmission.Add("G2Name", txtG2Name.Text.Trim());
                    htAdmission.Add("G2MobNo", txtG2MobNo.Text.Trim());
                    htAdmission.Add("G1Address", txtG1Address.Text.Trim());
                    htAdmission.Add("G2Address", txtG2Address.Text.Trim());
                    // CasteID is the last integer conversion in the family section. The
                    // only-child, BPL, DAG, bank and adoption fields that follow pass through as
                    // selected values or trimmed text.
                    htAdmission.Add("CasteID", Convert.ToInt32(ddlCaste.SelectedValue));

                    htAdmission.Add("OnlyChild", ddlOnlyChild.SelectedValue);
                    htAdmission.Add("OnlyGirlChild", ddlOnlyGirlChild.SelectedValue);
                    htAdmission.Add("OtherDetailsIfany", txtOtherDetails.Text.Trim());

                    htAdmission.Add("BPL", ddlBelong.SelectedValue);
                    htAdmission.Add("DAG", ddlDAG.SelectedValue);

                    htAdmission.Add("SBankID", ddlBank.SelectedValue);
                    htAdmission.Add("SBAccNo", txtBankAcc.Text.Trim());
                    htAdmission.Add("SBIFSCCode", txtIFSCCode.Text.Trim());
                    htAdmission.Add("MOI", txtMediumInstruction.Text.Trim());
                    htAdmission.Add("TOD", txtDisability.Text.Trim());

                    htAdmission.Add("SubjectsStudied", txtSubjectStudies.Text.Trim());
                    htAdmission.Add("ExtraActivity", txtExtraActivity.Text.Trim());
                    htAdmission.Add("AdoptedChild", ddlAdoptedChild.SelectedValue);

                    htAdmission.Add("S10thSchool", txt10thSchool.Text.Trim());
                    htAdmission.Add("S10thBoard", txt10thBoard.Text.Trim());
                    htAdmission.Add("S10thRollNo", txt10thRollNo.Text.Trim());
                    htAdmission.Add("S10thDegree", txt10thDegree.Text.Trim());
                    htAdmission.Add("S10thYearOfPass", txt10thYearOfPass.Text.Trim());
                    htAdmission.Add("S10thTotalMarks", txt10thTotalMarks.Text.Trim());
                    htAdmission.Add("S10thMarksObtained", txt10thMarksObtained.Text.Trim());
                    htAdmission.Add("S10thPercentageCGPA", txt10thPercentageCGPA.Text.Trim());
                    // The result status key for each qualification level (S10thResultStatus,
                    // S12thResultSta, DplResultSta, ResultS, OTResultS) is sent as an empty string
                    // and not read from any control.
                    htAdmission.Add("S10thResultStatus", "");
                    htAdmission.Add("S10thCountry", txt10address.Text.Trim());

                    htAdmission.Add("S12thSchool", txt12thSchool.Text.Trim());
                    htAdmission.Add("S12thCountry", txt12address.Text.Trim());
                    htAdmission.Add("S12thBoard", txt12thBoard.Text.Trim());
                    htAdmission.Add("S12thRollNo", txt12thRollNo.Text.Trim());
                    htAdmission.Add("S12thDegree", txt12thDegree.Text.Trim());
                    htAdmission.Add("S12thYearOfP", txt12thYearOfP.Text.Trim());
                    htAdmission.Add("S12thTotalMarks", txt12thTotalMarks.Text.Trim());
                    htAdmission.Add("S12thMarksObtain", txt12thMarksObtain.Text.Trim());
                    htAdmission.Add("S12thCGPA", txt12thCGPA.Text.Trim());
                    htAdmission.Add("S12thResultSta", "");
                    // Marking scheme
                    htAdmission.Add("S10thMarkingScheme", ddl10thMarkingScheme.SelectedValue);
                    // Each qualification level carries its marking scheme as the selected value of
                    // its own drop-down, sent alongside that level's marks and CGPA text.
                    htAdmission.Add("S12thMarkingScheme", ddl12thMarkingScheme.SelectedValue);
                    htAdmission.Add("DpMarkingScheme", ddlDplMarkingScheme.SelectedValue);
                    htAdmission.Add("GrMarkingScheme", ddlGrMarkingScheme.SelectedValue);
                    htAdmission.Add("OTMarkingScheme", ddlOTMarkingScheme.SelectedValue);

                    htAdmission.Add("Diploma", txtDiploma.Text.Trim());
                    htAdmission.Add("DplCountry", txtdaddress.Text.Trim());
                    htAdmission.Add("Dplboard", txtDplboard.Text.Trim());
                    htAdmission.Add("DplRollN", txtDplRollN.Text.Trim());
                    htAdmission.Add("DplDegree", txtDplDegree.Text.Trim());
                    htAdmission.Add("DplYop", txtDplYop.Text.Trim());
                    htAdmission.Add("DplTotalM", txtDplTotalM.Text.Trim());
                    htAdmission.Add("DplMarksOb", txtDplMarksOb.Text.Trim());
                    htAdmission.Add("DplCgpa", txtDplCgpa.Text.Trim());
                    htAdmission.Add("DplResultSta", "");

                    htAdmission.Add("GRCollege", txtGRCollege.Text.Trim());
                    htAdmission.Add("GRCountry", txtgaddress.Text.Trim());
                    htAdmission.Add("GrBoard", txtGrBoard.Text.Trim());
                    htAdmission.Add("GRRollN", txtGRRollN.Text.Trim());
                    htAdmission.Add("GRDegree", txtGRDegree.Text.Trim());
                    htAdmission.Add("GRYearop", txtGRYearop.Text.Trim());
                    htAdmission.Add("GRTotalM", txtGRTotalM.Text.Trim());
                    htAdmission.Add("GRMarksObt", txtGRMarksObt.Text.Trim());
                    htAdmission.Add("GrCGPA", txtGrCGPA.Text.Trim());
                    htAdmission.Add("ResultS", "");

                    htAdmission.Add("OTSchool", txtOTSchool.Text.Trim());
                    htAdmission.Add("OTCountry", txtotaddress.Text.Trim());
                    htAdmission.Add("OTBoard", txtOTBoard.Text.Trim());
                    htAdmission.Add("OTRollN", txtOTRollN.Text.Trim());

                    htAdmission.Add("OTDegree", txtOTDegree.Text.Trim());
                    htAdmission.Add("OTYearOP", txtOTYearOP.Text.Trim());
                    htAdmission.Add("OTTotalMarks", txtOTTotalMarks.Text.Trim());
                    htAdmission.Add("OTMarksObt", txtOTMarksObt.Text.Trim());
                    htAdmission.Add("OTCGPA", txtOTCGPA.Text.Trim());
                    htAdmission.Add("Height", txtHeight.Text.Trim());
                    htAdmission.Add("Weight", txtWeight.Text.Trim());
                    htAdmission.Add("OTResultS", "");

                    if (chkActive.Checked == true)
                    {
                        htAdmission.Add("AppActive", 1);
                    }
                    else
                    {
                        htAdmission.Add("AppActive", 0);
                    }

                    // RegNo is sent untrimmed and only when the box is non-empty.
                    if (txtRegnNo.Text != null && txtRegnNo.Text != "")
                    {
                        htAdmission.Add("RegNo", txtRegnNo.Text);
                    }
                    // The insert call returns an integer. A positive value counts as success and
                    // is used as the student's ID for every follow-up step.
                    int StudentID = objAdmSrv.GetExecuteQueryWithReturnID("USP_tblAdmission", htAdmission);

                    // Any result of zero or less is taken to mean the admission number is already
                    // in use, as the message in the else branch tells the user.
                    if (StudentID > 0)
                    {
                        // Age calculation has its own try block, so a failure there does not stop
                        // the SMS, email and grid refresh. Any error text it sets is overwritten
                        // by the success message a few lines later.
                        try
                        {
                            if (txtDateOfBirth.Text != null && txtDateOfBirth.Text != string.Empty)
                            {
                                CalculateAge(StudentID);
                            }
                        }
                        catch (Exception ex)
                        {
                            lblMessage.Text = ex.Message;
                        }

                        // Shows the father's mobile in the SMS alert box when the box was left
                        // blank, matching the fallback already used for the SMSALERT parameter.
                        if (txtSMSALERT.Text == null || txtSMSALERT.Text == "")
                        {
                            txtSMSALERT.Text = txtFatherMobNo.Text;
                        }

                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        // SendSMS receives the new ID as text, the joined student name and the
                        // father's trimmed mobile number, not the SMSALERT value.
                        SendSMS(StudentID.ToString(), txtFirstName.Text.Trim() + " " + txtLastName.Text.Trim(), txtFatherMobNo.Text.Trim());

                        SentEmail(StudentID, txtFirstName.Text.Trim() + " " + txtLastName.Text.Trim());

                        // Refreshes the main grid so the new record appears, then enables the copy
                        // button. A failed insert disables the button instead.
                        BindMainGrid();
                        btnCopyTo.Enabled = true;
                    }
                    else
                    {
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Admission No already in use. Try other one!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        btnCopyTo.Enabled = false;
                    }
                }
                else
                {
                    // Reached when no document row is ticked. At this point nothing has been
                    // uploaded and the service has not been called.
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Please Select atleast one document !</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                // Releases the local references. A return from a photo size check skips these two
                // lines.
                objAdmSrv = null;
                htAdmission = null;
            }
        }
        catch (Exception)
        {
            // The exception detail is discarded, and the user only sees a generic message. The try
            // also wraps SendSMS, SentEmail and BindMainGrid, so this message does not by itself
            // mean the insert failed.
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Record could not be saved. Please check the entered details and try again.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    #endregion


    #endregion
}
