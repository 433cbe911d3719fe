/*
 * Copies a student admission into another branch and supports several smaller actions on the same
 * admission page. BtnCopySave_Click gathers the checked document IDs and every form field into one
 * Hashtable. It sends that table to USP_tblAdmission through the SMS web service client and treats
 * a positive return as the new student's ID. The other handlers rebind grids or result history,
 * redirect to a report viewer, and delete document images through the same procedure with a
 * different Identity. Helpers log SMS, record a MAC address in ViewState for that logging, build
 * random strings, and fill the fee-group dropdowns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
public partial class Student_Admission : System.Web.UI.Page
{
    /// <summary>
    /// Nothing is saved unless at least one document row is checked. The checked document IDs
    /// travel with the admission fields in a single call, and the outcome is shown in lblCopyMss.
    /// This method has no try/catch, so a failed Convert.ToInt32 on any dropdown value ends the
    /// request before the service is called.
    /// </summary>
    protected void BtnCopySave_Click(object sender, EventArgs e)
    {
        // Makes the copy message label visible first, so whichever message is set below actually
        // shows.
        lblCopyMss.Style.Add("display", "block");
        WebService.SmsServicesClient objws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        string DocumentID = string.Empty;
        // Appends the first DataKey value of each checked row followed by a comma; for example,
        // checked rows with keys 4 and 9 give "4,9,".
        foreach (GridViewRow gvrow in grdDocumentList.Rows)
        {
            CheckBox chk = (CheckBox)gvrow.FindControl("chkDocumentChild");
            if (chk.Checked)
            {
                DocumentID += grdDocumentList.DataKeys[gvrow.RowIndex].Values[0].ToString() + ',';
            }
        }
        {
            // An empty string here means no document row was checked, so the else branch shows the
            // select-a-document message instead of saving.
            if (DocumentID.Length > 0)
            {
                // Cuts from the last comma to the end, turning "4,9," into "4,9". A comma is
                // always present here because every appended ID ends with one.
                DocumentID = DocumentID.Remove(DocumentID.LastIndexOf(','));
                // Identity selects the insert branch of USP_tblAdmission; DeleteDocImg uses the
                // same procedure with "DocImgDelete".
                ht.Add("DocumentID", DocumentID);
                ht.Add("Identity", "Insert");
                // UserID and FY come straight from Session, so they depend on values stored there
                // by the login flow.
                ht.Add("UserID", Session["UserID"]);
                ht.Add("FY", Session["FY"]);
                ht.Add("BranchID", ddlBranchNameCopyTo.SelectedValue);
                ht.Add("AdmissionNo", txtAdmnNoCopyTo.Text.Trim());
                ht.Add("AdmissionDate", txtDate.Text.Trim());
                ht.Add("DOJ", txtDOJ.Text.Trim());
                // The char ' ' joins the two trimmed names, e.g. "Asha" and "Rao" give "Asha Rao";
                // an empty last name leaves a trailing space.
                ht.Add("StudentName", txtFirstName.Text.Trim() + ' ' + txtLastName.Text.Trim());
                ht.Add("SFirstName", txtFirstName.Text.Trim());
                ht.Add("SLastName", txtLastName.Text.Trim());
                // Convert.ToInt32 throws FormatException on a non-numeric or empty SelectedValue,
                // so every such dropdown must carry an integer value.
                ht.Add("Fsalute", Convert.ToInt32(ddlFather.SelectedValue));
                ht.Add("FatherName", txtFatherName.Text.Trim());
                ht.Add("Msalute", Convert.ToInt32(ddlMother.SelectedValue));
                ht.Add("MotherName", txtMotherName.Text.Trim());
                ht.Add("AdmitClassID", Convert.ToInt32(ddlCopyClass.SelectedValue));
                ht.Add("AdmitSectionID", Convert.ToInt32(ddlSection.SelectedValue));
                ht.Add("RollNo", txtRollNo.Text.Trim());
                ht.Add("StreamID", Convert.ToInt32(ddlStream.SelectedValue));
                ht.Add("FMobileNo", txtFatherMobNo.Text.Trim());
                ht.Add("MMobileNo", txtMobileNo.Text.Trim());
                ht.Add("SMobileNo", txtStudentMobNo.Text.Trim());
                ht.Add("FeeNo", txtFeeNo.Text.Trim());
                // Sends the item's display text rather than its value, unlike most dropdowns here.
                ht.Add("SingleParent", ddlSingleParent.SelectedItem.Text.Trim());
                ht.Add("SiblingAdmNo", txtSibling.Text.Trim());
                ht.Add("AdmissionCategoryID", Convert.ToInt32(ddlAdmissionCategory.SelectedValue));
                ht.Add("SAadharNo", txtAdhaStNo.Text.Trim());
                ht.Add("FAadharNo", txtAdharFathNo.Text.Trim());
                ht.Add("MAadharNo", txtAdharMothNo.Text.Trim());
                ht.Add("SSrno", txtSRNo.Text.Trim());

                // TransferCase is 1 only when the selected item's text is exactly "True"; any
                // other text, including "true", gives 0.
                if (ddlTransferCase.SelectedItem.Text == "True") { ht.Add("TransferCase", 1); }
                else { ht.Add("TransferCase", 0); }
                ht.Add("DOB", txtDateOfBirth.Text.Trim());
                ht.Add("DOBinWords", hfDOBInWords.Value);
                // Age text is sent untrimmed, unlike the surrounding text boxes.
                ht.Add("AgeYYMMDD", txtAge.Text);
                ht.Add("ConcessionID", Convert.ToInt32(ddlConcession.SelectedValue));
                ht.Add("AdmissionType", ddlAdmissionType.SelectedValue);
                ht.Add("FeeGroupID", Convert.ToInt32(ddlFeeGroup.SelectedValue));
                ht.Add("Address", txtPresentaddress.Text.Trim());
                ht.Add("PinCode", txtPincode.Text.Trim());
                ht.Add("CityID", Convert.ToInt32(ddlCity.SelectedValue));
                ht.Add("StateID", Convert.ToInt32(ddlState.SelectedValue)); 
                ht.Add("PPinCode", txtPPincode.Text.Trim());
                ht.Add("PCityID", Convert.ToInt32(ddlPCity.SelectedValue));
                ht.Add("PStateID", Convert.ToInt32(ddlPState.SelectedValue));
                ht.Add("PAddress", txtPermanentaddress.Text.Trim());

                // Only a checked radio button adds Gender, so if none of the three is checked the
                // key is absent from the table.
                if (rbMale.Checked == true)
                {
                    ht.Add("Gender", "Male");
                }
                if (rbFemale.Checked == true)
                {
                    ht.Add("Gender", "Female");
                }
                if (rbothr.Checked == true)
                {
                    ht.Add("Gender", "Tran");
                }
                // Each of the four uploads follows the same steps: size in KB is ContentLength /
                // 1024 rounded to two places and must not exceed 250. Because of the rounding,
                // 256,005 bytes gives 250.00 and passes, while 256,011 bytes gives 250.01 and is
                // rejected.
                FileUpload MyFile = file_upload;
                if (MyFile.HasFile && MyFile.PostedFile != null)
                {
                    // Get PostedFile Instance
                    HttpPostedFile MyPostedFileHDD = file_upload.PostedFile;

                    // Get File Size
                    int MyFileSizenHDD = file_upload.PostedFile.ContentLength;

                    // Convert File Size in KB
                    decimal filesizeHDD = Math.Round((decimal)file_upload.PostedFile.ContentLength / 1024, 2);

                    // Verify the File Size is Less than or Equal to 250(KB)
                    if (filesizeHDD > 250)
                    {
                        // The error goes to lblMessage, not lblCopyMss, and the return drops the
                        // whole table, so no part of the admission is saved.
                        lblMessage.Text = @"<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>File size must not exceed 250 KB.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        return;
                    }

                    // Convert File in Binary Format
                    Byte[] MyFileBinaryFormatHDD = new Byte[MyFileSizenHDD];



                    // Get File InputStream from Uploaded File
                    MyPostedFileHDD.InputStream.Read(MyFileBinaryFormatHDD, 0, MyFileSizenHDD);

                    //Photo

                    ht.Add("SPhoto", MyFileBinaryFormatHDD);
                }
                // Same check and read for FFile under FPhoto; an oversized file here also stops
                // the save even if the first photo was accepted.
                FileUpload MyFFile = FFile;
                if (MyFFile.HasFile && MyFFile.PostedFile != null)
                {
                    // Get PostedFile Instance
                    HttpPostedFile MyPostedFileHDD = FFile.PostedFile;

                    // Get File Size
                    int MyFileSizenHDD = FFile.PostedFile.ContentLength;

                    // Convert File Size in KB
                    decimal filesizeHDD = Math.Round((decimal)FFile.PostedFile.ContentLength / 1024, 2);

                    // Verify the File Size is Less than or Equal to 250(KB)
                    if (filesizeHDD > 250)
                    {
                        lblMessage.Text = @"<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>File size must not exceed 250 KB.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        return;
                    }

                    // Convert File in Binary Format
                    Byte[] MyFileBinaryFormatHDD = new Byte[MyFileSizenHDD];



                    // Get File InputStream from Uploaded File
                    MyPostedFileHDD.InputStream.Read(MyFileBinaryFormatHDD, 0, MyFileSizenHDD);
                    ht.Add("FPhoto", MyFileBinaryFormatHDD);
                }
                // Same check and read for MFile under MPhoto.
                FileUpload MyMFile = MFile;
                if (MyMFile.HasFile && MyMFile.PostedFile != null)
                {
                    // Get PostedFile Instance
                    HttpPostedFile MyPostedFileHDD = MFile.PostedFile;

                    // Get File Size
                    int MyFileSizenHDD = MFile.PostedFile.ContentLength;

                    // Convert File Size in KB
                    decimal filesizeHDD = Math.Round((decimal)MFile.PostedFile.ContentLength / 1024, 2);

                    // Verify the File Size is Less than or Equal to 250(KB)
                    if (filesizeHDD > 250)
                    {
                        lblMessage.Text = @"<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>File size must not exceed 250 KB.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        return;
                    }

                    // Convert File in Binary Format
                    Byte[] MyFileBinaryFormatHDD = new Byte[MyFileSizenHDD];



                    // Get File InputStream from Uploaded File
                    MyPostedFileHDD.InputStream.Read(MyFileBinaryFormatHDD, 0, MyFileSizenHDD);
                    ht.Add("MPhoto", MyFileBinaryFormatHDD);
                }

                // Same check and read for GFile under GPhoto.
                FileUpload MyGFile = GFile;
                if (MyGFile.HasFile && MyGFile.PostedFile != null)
                {
                    // Get PostedFile Instance
                    HttpPostedFile MyPostedFileHDD = GFile.PostedFile;

                    // Get File Size
                    int MyFileSizenHDD = GFile.PostedFile.ContentLength;

                    // Convert File Size in KB
                    decimal filesizeHDD = Math.Round((decimal)GFile.PostedFile.ContentLength / 1024, 2);

                    // Verify the File Size is Less than or Equal to 250(KB)
                    if (filesizeHDD > 250)
                    {
                        lblMessage.Text = @"<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>File size must not exceed 250 KB.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        return;
                    }

                    // Convert File in Binary Format
                    Byte[] MyFileBinaryFormatHDD = new Byte[MyFileSizenHDD];



                    // Get File InputStream from Uploaded File
                    MyPostedFileHDD.InputStream.Read(MyFileBinaryFormatHDD, 0, MyFileSizenHDD);
                    ht.Add("GPhoto", MyFileBinaryFormatHDD);
                }


                ht.Add("LivingWithID", ddlLivingWith.SelectedValue);
                ht.Add("ContactNo", txtContactNo.Text.Trim());
                // An empty SMS alert box falls back to the father's mobile number, so SMSALERT is
                // always present in the table.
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
                ht.Add("BloodGroupID", ddlBloodGroupID.SelectedValue);
                ht.Add("LanguageID", ddlLanguageID.SelectedValue);
                ht.Add("NationalityID", Convert.ToInt32(ddlNationalityID.SelectedValue));
                ht.Add("CategoryID", Convert.ToInt32(ddlCategory.SelectedValue));

                ht.Add("HouseID", Convert.ToInt32(ddlHouseID.SelectedValue));
                ht.Add("ClubID", Convert.ToInt32(ddlClubID.SelectedValue));

                ht.Add("StudPreSchoolName", txtStudPreSchoolName.Text.Trim());
                ht.Add("StudPreSchoolClass", txtStudPreSchoolClass.Text.Trim());
                ht.Add("StudPreSchoolAddress", txtStudPreSchoolAddress.Text.Trim());
                ht.Add("Attendance", txtAttendance.Text.Trim());
                ht.Add("StudPreSchoolPercent", txtStudPreSchoolPercent.Text.Trim());

                // Only "School" or "Private" transport adds route, stand, driver, area and month
                // keys; any other mode sends TransportMode alone.
                ht.Add("TransportMode", ddlTransportMode.SelectedValue);
                if (ddlTransportMode.SelectedValue == "School" || ddlTransportMode.SelectedValue == "Private")
                {
                    ht.Add("TransportType", ddlPickDrop.SelectedItem.Text);
                    ht.Add("PickRouteID", ddlPickRoute.SelectedValue);
                    ht.Add("PickStandID", ddlPickStand.SelectedValue);
                    ht.Add("DropRouteID", ddlDropRoute.SelectedValue);
                    ht.Add("DropStandID", ddlDropStand.SelectedValue);
                    // The private driver and both area dropdowns are converted to int, so in these
                    // two modes they must hold numeric values.
                    ht.Add("PrivateDriverID", Convert.ToInt32(ddlPvtdriver.SelectedValue));

                    ht.Add("AreaID", Convert.ToInt32(ddlPresentarea.SelectedValue));
                    ht.Add("PAreaID", Convert.ToInt32(ddlDropArea.SelectedValue));

                    // Built like DocumentID, but the trailing comma is kept, so checked months 1
                    // and 2 are sent as "1,2,".
                    string MonthID = string.Empty;
                    foreach (GridViewRow gvmrow in grdMonthName.Rows)
                    {
                        CheckBox chk = (CheckBox)gvmrow.FindControl("chkMonthChild");
                        if (chk.Checked)
                        {
                            MonthID += grdMonthName.DataKeys[gvmrow.RowIndex].Values[0].ToString() + ',';
                        }
                    }
                    // When no month row is checked, the TransportMonthID key is omitted instead of
                    // being sent empty.
                    if (MonthID != null && MonthID != "")
                    {
                        ht.Add("TransportMonthID", MonthID);
                    }
                }

                // The previous school's TC date is only added when the box has text.
                if (txtStudPreSchoolTCdate.Text != null && txtStudPreSchoolTCdate.Text != string.Empty) { ht.Add("StudPreSchoolTCdate", txtStudPreSchoolTCdate.Text.Trim()); }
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

                // Checkbox states are sent as 1 or 0.
                if (chkIsFSE.Checked == true) { ht.Add("IsFSE", 1); }
                else { ht.Add("IsFSE", 0); }

                if (chkIsMSE.Checked == true) { ht.Add("IsMSE", 1); }
                else { ht.Add("IsMSE", 0); }

                ht.Add("G1Name", txtG1Name.Text.Trim());
                ht.Add("G1MobNo", txtG1MobNo.Text.Trim());
                ht.Add("G2Name", txtG2Name.Text.Trim());
                ht.Add("G2MobNo", txtG2MobNo.Text.Trim());
                ht.Add("G1Address", txtG1Address.Text.Trim());
                ht.Add("G2Address", txtG2Address.Text.Trim());

                ht.Add("CasteID", Convert.ToInt32(ddlCaste.SelectedValue));
                ht.Add("OnlyChild", ddlOnlyChild.SelectedValue);
                ht.Add("OnlyGirlChild", ddlOnlyGirlChild.SelectedValue);
                ht.Add("OtherDetailsIfany", txtOtherDetails.Text.Trim());

                ht.Add("BPL", ddlBelong.SelectedValue);
                ht.Add("DAG", ddlDAG.SelectedValue);

                ht.Add("SBankID", ddlBank.SelectedValue);
                ht.Add("SBAccNo", txtBankAcc.Text.Trim());
                ht.Add("SBIFSCCode", txtIFSCCode.Text.Trim());

                ht.Add("MOI", txtMediumInstruction.Text.Trim());
                ht.Add("TOD", txtDisability.Text.Trim());
                ht.Add("AdoptedChild", ddlAdoptedChild.SelectedValue);

                ht.Add("SubjectsStudied", txtSubjectStudies.Text.Trim());

                // The service returns an integer, and the branches below read any value above zero
                // as the new StudentID.
                int StudentID = objws.GetExecuteQueryWithReturnID("USP_tblAdmission", ht);

                // Zero or a negative return is shown as "Admission No already in use", which is
                // the only failure this branch reports.
                if (StudentID > 0)
                {
                    // Age calculation runs only when a birth date was entered. Its errors are
                    // caught and shown in lblMessage, while the record stays saved and the success
                    // message is still set.
                    try
                    {
                        if (txtDateOfBirth.Text != null && txtDateOfBirth.Text != string.Empty)
                        {
                            CalculateAge(StudentID);
                        }
                    }
                    catch (Exception ex1)
                    {
                        lblMessage.Text = ex1.Message;
                    }

                    // Mirrors the fallback sent to the service, so the form shows the father's
                    // number as the SMS alert number.
                    if (txtSMSALERT.Text == null || txtSMSALERT.Text == "")
                    {
                        txtSMSALERT.Text = txtFatherMobNo.Text;
                    }

                    lblCopyMss.Text = @"<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    // Rebinds the main grid so the newly inserted admission appears.
                    BindMainGrid();
                }
                else
                {
                    lblCopyMss.Text = @"<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Admission No already in use. Try other one!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }

            }
            else
            {
                lblCopyMss.Text = @"<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Please Select atleast one document !</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Reloads the class list for the newly chosen branch and hides the message and search labels
    /// left from earlier actions.
    /// </summary>
    protected void DdlBranchNameCopyTo_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindCopyClass();
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
    }

    /// <summary>
    /// Reloads the summary or subject-wise result history depending on the search dropdown; other
    /// values reload nothing.
    /// </summary>
    protected void RbMarks_CheckedChanged(object sender, EventArgs e)
    {
        if (ddlStudentHistorySearch.SelectedValue == "RESULT SUMMARY")
        {
            BindResultHistory();
        }
        else if (ddlStudentHistorySearch.SelectedValue == "RESULT SUBJECT")
        {
            BindSubjectResultHistory();
        }

        // Registers a startup script calling OnClickLbrad with the hidden tab value.
        // JavaScriptStringEncode escapes quotes and backslashes so the value stays inside the
        // single-quoted script argument.
        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }

    /// <summary>
    /// Same behaviour as RbMarks_CheckedChanged: rebinds the matching history and reopens the
    /// current tab on the client.
    /// </summary>
    protected void RbGrade_CheckedChanged(object sender, EventArgs e)
    {
        if (ddlStudentHistorySearch.SelectedValue == "RESULT SUMMARY")
        {
            BindResultHistory();
        }
        else if (ddlStudentHistorySearch.SelectedValue == "RESULT SUBJECT")
        {
            BindSubjectResultHistory();
        }
        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }



    /// <summary>
    /// Redirects only when an admission number is entered; otherwise the click does nothing.
    /// </summary>
    protected void BtnPrintInfo_Click(object sender, EventArgs e)
    {
        if (txtAdmissionNo.Text.Trim() != "" && txtAdmissionNo.Text.Trim() != null)
        {
            string authority = HttpContext.Current.Request.Url.Authority;

            // Passing false to Response.Redirect lets the page finish its lifecycle instead of
            // ending the response with a ThreadAbortException.
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AdmissionInfo&BranchID=" + ddlBranchID.SelectedValue + "&StuAdmnNo=" + txtAdmissionNo.Text.Trim(), false);
        }
    }

    /// <summary>
    /// Switching to the normal view simply rebinds the main grid.
    /// </summary>
    protected void RbNormal_CheckedChanged(object sender, EventArgs e)
    {
        BindMainGrid();
    }
    /// <summary>
    /// Deletes one document image row by ID through the DocImgDelete branch of USP_tblAdmission. A
    /// positive affected count shows success and rebinds the images; otherwise the gallery is left
    /// as it was.
    /// </summary>
    protected void DeleteDocImg(int BID)
    {
        WebService.SmsServicesClient objws = new WebService.SmsServicesClient();
        Hashtable htdel = new Hashtable();
        htdel.Add("ID", BID);
        htdel.Add("Identity", "DocImgDelete");
        int res = objws.GetExecuteQuery("USP_tblAdmission", htdel);
        if (res > 0)
        {
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Image Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            BindDocImages();
        }
        else
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Image Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

    }
    protected void Zoom_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Handles repeater commands; only "DeleteDoc" is acted on, and any other command name is
    /// ignored.
    /// </summary>
    protected void Repeaterimages_ItemCommand(object source, RepeaterCommandEventArgs e)
    {
        if (e.CommandName == "DeleteDoc")
        {

            string CommandArgument = e.CommandArgument.ToString();
            // The CommandArgument must be an integer image ID; non-numeric text makes
            // Convert.ToInt32 throw, and nothing here catches it.
            DeleteDocImg(Convert.ToInt32(CommandArgument));

        }
    }

    protected void RbTran_CheckedChanged(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Writes one SMS log row to USP_TblMessageLog with type ADMNSMS. It needs Session["UserID"]
    /// and ViewState["MacAddress"] to be set, so GetMacAddress must run earlier in the page's
    /// ViewState lifetime. Any exception, such as a missing value, is shown through ShowMessage
    /// rather than rethrown.
    /// </summary>
    private void SaveAllSMS(String AdmnNo, String Desc, String MobileNo)
    {
        try
        {
            WebService.SmsServicesClient objws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();

            ht.Add("identity", "Insert");
            ht.Add("AdmissionNo", AdmnNo.ToString());
            // Converting through ToString and then Convert.ToInt32 fails if the session value is
            // missing or not numeric; the catch below reports it.
            ht.Add("Userid", Convert.ToInt32(Session["UserID"].ToString()));
            ht.Add("Macaddress", ViewState["MacAddress"].ToString());
            ht.Add("Message", Desc.ToString());
            ht.Add("Type", "ADMNSMS");
            ht.Add("Mobileno", MobileNo.ToString());

            objws.GetExecuteQuery("USP_TblMessageLog", ht);
            objws = null;
            ht = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Takes the physical address of the first network interface whose status is Up and stops
    /// there. The result is an empty string if no interface is up. NetworkInterface enumerates the
    /// machine running this code, so the address is the web server's.
    /// </summary>
    private string GetMacAddress()
    {
        string macAddresses = string.Empty;

        foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
        {
            if (nic.OperationalStatus == OperationalStatus.Up)
            {
                macAddresses += nic.GetPhysicalAddress().ToString();
                break;
            }
        }

        // Stored in ViewState so a later postback can read it in SaveAllSMS without enumerating
        // the interfaces again.
        ViewState["MacAddress"] = macAddresses;
        return macAddresses;
    }
    /// <summary>
    /// The character set holds 62 letters and digits, all distinct.
    /// </summary>
    public static string GetRandomAlphanumericString(int length)
    {
        const string alphanumericCharacters =
            "ABCDEFGHIJKLMNOPQRSTUVWXYZ" +
            "abcdefghijklmnopqrstuvwxyz" +
            "0123456789";
        return GetRandomString(length, alphanumericCharacters);
    }

    /// <summary>
    /// Each output character consumes eight random bytes read as a UInt64, reduced modulo the set
    /// size. For example, with the 62-character set a value of 125 gives 125 % 62 = 1, which picks
    /// 'B'.
    /// </summary>
    public static string GetRandomString(int length, IEnumerable<char> characterSet)
    {
        if (length < 0)
            throw new ArgumentException("length must not be negative", "length");
        // The limit keeps length * 8 within int range for the byte buffer: int.MaxValue / 8 is
        // 268,435,455.
        if (length > int.MaxValue / 8) // 268,435,455
            throw new ArgumentException("length is too big", "length");
        if (characterSet == null)
            throw new ArgumentNullException("characterSet");
        // Distinct removes repeated characters so a character listed twice is not picked more
        // often than the others.
        var characterArray = characterSet.Distinct().ToArray();
        if (characterArray.Length == 0)
            throw new ArgumentException("characterSet must not be empty", "characterSet");

        // A length of zero passes the checks and returns an empty string.
        var bytes = new byte[length * 8];
        var result = new char[length];
        // The using block disposes the provider as soon as the random bytes are filled.
        using (RNGCryptoServiceProvider cryptoProvider = new RNGCryptoServiceProvider())
        {
            cryptoProvider.GetBytes(bytes);
        }

        for (int i = 0; i < length; i++)
        {
            ulong value = BitConverter.ToUInt64(bytes, i * 8);
            result[i] = characterArray[value % (uint)characterArray.Length];
        }
        return new string(result);
    }
    /// <summary>
    /// Loads the fee groups for the given FY from Usp_MstFeeGroup and puts a "Select" entry with ID
    /// 0 at the top of ddlCurFeeGroup. Any service or binding error is shown through ShowMessage.
    /// </summary>
    private void BindcurrentClassfeegroupid(String fy)
    {
        try
        {
            WebService.SmsServicesClient objws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("FY", fy);
            ht.Add("identity", "BindAdmidSessionfeegroup");
            dt = objws.GetTable("Usp_MstFeeGroup", ht);

            // The returned table must contain FullName and ID columns, otherwise setting these
            // fields throws and the catch reports it.
            DataRow dr = dt.NewRow();

            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlCurFeeGroup.DataSource = dt;

            ddlCurFeeGroup.DataTextField = "FullName";
            ddlCurFeeGroup.DataValueField = "ID";
            ddlCurFeeGroup.DataBind();

            objws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Same query and "Select"/0 first row as the method above, but bound to ddlFeeGroup, whose
    /// value BtnCopySave_Click sends as FeeGroupID.
    /// </summary>
    private void BindAdmidClassfeegroupid(String fy)
    {
        try
        {
            WebService.SmsServicesClient objws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("FY", fy);
            ht.Add("identity", "BindAdmidSessionfeegroup");
            dt = objws.GetTable("Usp_MstFeeGroup", ht);

            DataRow dr = dt.NewRow();

            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlFeeGroup.DataSource = dt;

            ddlFeeGroup.DataTextField = "FullName";
            ddlFeeGroup.DataValueField = "ID";
            ddlFeeGroup.DataBind();

            objws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Performs exactly the same query and binding to ddlCurFeeGroup as BindcurrentClassfeegroupid,
    /// which differs only in the casing of its name.
    /// </summary>
    private void BindCurrentClassfeegroupid(String fy)
    {
        try
        {
            WebService.SmsServicesClient objws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("FY", fy);
            ht.Add("identity", "BindAdmidSessionfeegroup");
            dt = objws.GetTable("Usp_MstFeeGroup", ht);

            DataRow dr = dt.NewRow();

            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlCurFeeGroup.DataSource = dt;

            ddlCurFeeGroup.DataTextField = "FullName";
            ddlCurFeeGroup.DataValueField = "ID";
            ddlCurFeeGroup.DataBind();

            objws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    

    /// <summary>
    /// Any code can read the property, but only this class can set it.
    /// </summary>
    public string AdmnID { get; private set; }
}
