/*
 * Edits, updates and notifies about student admission records on a page. The page gathers form
 * controls into a Hashtable of named parameters and hands it to the SmsServicesClient service,
 * which runs stored procedures such as USP_tblAdmission, USP_mstMessageTemplate and
 * USP_tblStudentGatePass. The "Edits" grid command stores the chosen record id in ViewState["ID"]
 * and loads the record into a panel. UpdateStudent later sends that same id, so it relies on a
 * record having been opened first. ViewState["TableName"], ViewState["UDELETE"] and Session["FY"]
 * are shared state read across these handlers.
 */
using System;
using System.Collections;
using System.Data;
using System.Net;
using System.Web;
using System.Web.UI.WebControls;

public partial class Student_Admission : System.Web.UI.Page
{
    #region Update Student
    private void UpdateStudent()
    {
        // Each key added to the Hashtable becomes a named parameter of the stored procedure call
        // at the end, so key spelling must match what the procedure expects.
        WebService.SmsServicesClient serviceclients = new WebService.SmsServicesClient();
        // Hashtable.Add throws ArgumentException on a duplicate key, so every key here is added
        // exactly once, either unconditionally or in mutually exclusive branches.
        Hashtable htupdate = new Hashtable();

        // "Identity" selects the procedure's operation. With "Update" it targets the record whose
        // id the Edits row command put into ViewState["ID"].
        htupdate.Add("Identity", "Update");
        htupdate.Add("ID", ViewState["ID"]);
        htupdate.Add("FY", Session["FY"]);
        htupdate.Add("BranchID", ddlBranchID.SelectedValue.ToString());
        htupdate.Add("AdmissionNo", txtAdmissionNo.Text.Trim());
        htupdate.Add("AdmissionDate", txtDate.Text.Trim());
        // StudentName joins the trimmed first and last names with one space. For example, "first"
        // and "last" give "first last", and an empty last name leaves a trailing space.
        htupdate.Add("StudentName", txtFirstName.Text.Trim() + " " + txtLastName.Text.Trim());
        htupdate.Add("SFirstName", txtFirstName.Text.Trim());
        htupdate.Add("SLastName", txtLastName.Text.Trim());
        // Convert.ToInt32 on a selected value throws FormatException if the selected item's value
        // is not numeric, which aborts the whole update before anything is sent.
        htupdate.Add("Fsalute", Convert.ToInt32(ddlFather.SelectedValue.ToString()));
        htupdate.Add("FatherName", txtFatherName.Text.Trim());
        htupdate.Add("Msalute", Convert.ToInt32(ddlMother.SelectedValue.ToString()));
        htupdate.Add("MotherName", txtMotherName.Text.Trim());
        // When the admission session label matches the current session label, class, section and
        // fee details come from the admission controls. Otherwise they come from the "Cur"
        // controls. Both branches add the same nine keys, so the procedure receives the same
        // parameter set either way.
        if (lblAdmitSession.Text.ToString() == lblCurSession.Text.ToString())
        {
            htupdate.Add("AdmitClassID", Convert.ToInt32(ddlClass.SelectedValue.ToString()));
            htupdate.Add("AdmitSectionID", Convert.ToInt32(ddlSection.SelectedValue.ToString()));
            htupdate.Add("RollNo", txtRollNo.Text.Trim());
            htupdate.Add("StreamID", Convert.ToInt32(ddlStream.SelectedValue));
            htupdate.Add("HouseID", Convert.ToInt32(ddlHouseID.SelectedValue.ToString()));
            htupdate.Add("ClubID", Convert.ToInt32(ddlClubID.SelectedValue.ToString()));
            htupdate.Add("ConcessionID", Convert.ToInt32(ddlConcession.SelectedValue.ToString()));
            htupdate.Add("FeeGroupID", Convert.ToInt32(ddlFeeGroup.SelectedValue.ToString()));
            htupdate.Add("FeeNo", txtFeeNo.Text.Trim());
        }
        else
        {
            htupdate.Add("AdmitClassID", Convert.ToInt32(ddlCurClass.SelectedValue.ToString()));
            htupdate.Add("AdmitSectionID", Convert.ToInt32(ddlCurSec.SelectedValue.ToString()));
            htupdate.Add("RollNo", txtCurRollNo.Text.Trim());
            htupdate.Add("StreamID", Convert.ToInt32(ddlCurStream.SelectedValue));
            htupdate.Add("HouseID", Convert.ToInt32(ddlCurHouseID.SelectedValue.ToString()));
            htupdate.Add("ClubID", Convert.ToInt32(ddlCurClubID.SelectedValue.ToString()));
            htupdate.Add("ConcessionID", Convert.ToInt32(ddlCurConcession.SelectedValue.ToString()));
            htupdate.Add("FeeGroupID", Convert.ToInt32(ddlCurFeeGroup.SelectedValue.ToString()));
            htupdate.Add("FeeNo", txtCurFeeNo.Text.Trim());
        }
        htupdate.Add("FMobileNo", txtFatherMobNo.Text.Trim());
        htupdate.Add("MMobileNo", txtMobileNo.Text.Trim());
        htupdate.Add("AdmissionCategoryID", Convert.ToInt32(ddlAdmissionCategory.SelectedValue.ToString()));

        // This compares the displayed text rather than the value. Only the exact text "True" gives
        // 1; any other text gives 0.
        if (ddlTransferCase.SelectedItem.Text.ToString() == "True")
        {
            htupdate.Add("TransferCase", 1);
        }
        else
        {
            htupdate.Add("TransferCase", 0);
        }
        htupdate.Add("DOB", txtDateOfBirth.Text.Trim());
        htupdate.Add("DOBinWords", hfDOBInWords.Value);
        htupdate.Add("AgeYYMMDD", txtAge.Text.Trim());
        htupdate.Add("AdmissionType", ddlAdmissionType.SelectedItem.Text);
        htupdate.Add("Address", txtPresentaddress.Text.Trim());

        htupdate.Add("PinCode", txtPincode.Text.Trim());
        htupdate.Add("CityID", Convert.ToInt32(ddlCity.SelectedValue.ToString()));
        htupdate.Add("StateID", Convert.ToInt32(ddlState.SelectedValue.ToString()));

        // PPinCode, PCityID and PStateID are filled from the same pincode, city and state controls
        // as the three keys above, so both sets carry identical values.
        htupdate.Add("PPinCode", txtPincode.Text.Trim());
        htupdate.Add("PCityID", Convert.ToInt32(ddlCity.SelectedValue.ToString()));
        htupdate.Add("PStateID", Convert.ToInt32(ddlState.SelectedValue.ToString()));

        htupdate.Add("PAddress", txtPermanentaddress.Text.Trim());
        htupdate.Add("SingleParent", ddlSingleParent.SelectedItem.Text.Trim());
        htupdate.Add("SiblingAdmNo", txtSibling.Text.Trim());
        htupdate.Add("SAadharNo", txtAdhaStNo.Text.Trim());
        htupdate.Add("FAadharNo", txtAdharFathNo.Text.Trim());
        htupdate.Add("MAadharNo", txtAdharMothNo.Text.Trim());
        htupdate.Add("SSrno", txtSRNo.Text.Trim());

        // Gender falls back to "Male" when none of the three radio buttons is checked.
        if (rbMale.Checked == true)
        {
            htupdate.Add("Gender", "Male");
        }
        else if (rbFemale.Checked == true)
        {
            htupdate.Add("Gender", "Female");
        }
        else if (rbothr.Checked == true)
        {
            htupdate.Add("Gender", "Other");
        }
        else
        {
            htupdate.Add("Gender", "Male");
        }
        //Student Image
        System.Web.UI.WebControls.FileUpload fu = file_upload;
        byte[] imgbyte = null;

        if (fu.HasFile && file_upload.PostedFile != null)
        {
            //To create a PostedFile
            HttpPostedFile File = file_upload.PostedFile;
            int FileSizenew = file_upload.PostedFile.ContentLength;
            // The size in KB is ContentLength / 1024, rounded to two places. A 256,001-byte file
            // gives 250.00 and passes, while 256,512 bytes gives 250.50 and is rejected.
            decimal FileSize = System.Math.Round(((decimal)file_upload.PostedFile.ContentLength / 1024), 2);
            if (FileSize > 250)
            {
                lblMessage.ForeColor = System.Drawing.Color.Red;
                lblMessage.Text = "File size must not exceed 250 KB.";
                // Returning here abandons the whole update, including every key already collected,
                // so no record change is sent when any photo is too large.
                return;
            }
            //create instance of the Byte
            imgbyte = new byte[FileSizenew];
            // The posted file is read into a buffer sized to its ContentLength. SPhoto is only
            // added when a file was uploaded, so without an upload the procedure gets no SPhoto
            // parameter.
            File.InputStream.Read(imgbyte, 0, FileSizenew);
            htupdate.Add("SPhoto", imgbyte);
        }

        //Father Image
        System.Web.UI.WebControls.FileUpload FatherImg = FFile;
        byte[] Fimgbyte = null;

        // The father, mother and guardian photos follow the same steps as the student photo: a 250
        // KB limit, an early return on failure, and a key added only when a file is present.
        if (FatherImg.HasFile && FFile.PostedFile != null)
        {
            //To create a PostedFile
            HttpPostedFile File = FFile.PostedFile;
            int FileSizenew = FFile.PostedFile.ContentLength;
            decimal FileSize = System.Math.Round(((decimal)FFile.PostedFile.ContentLength / 1024), 2);
            if (FileSize > 250)
            {
                lblMessage.ForeColor = System.Drawing.Color.Red;
                lblMessage.Text = "File size must not exceed 250 KB.";
                return;
            }
            //create instance of the Byte
            Fimgbyte = new byte[FileSizenew];
            File.InputStream.Read(Fimgbyte, 0, FileSizenew);
            htupdate.Add("FPhoto", Fimgbyte);
        }

        //Mother Image
        System.Web.UI.WebControls.FileUpload MotherImg = MFile;
        byte[] Mimgbyte = null;

        if (MotherImg.HasFile && MFile.PostedFile != null)
        {
            //To create a PostedFile
            HttpPostedFile File = MFile.PostedFile;
            int FileSizenew = MFile.PostedFile.ContentLength;
            decimal FileSize = System.Math.Round(((decimal)MFile.PostedFile.ContentLength / 1024), 2);
            if (FileSize > 250)
            {
                lblMessage.Text = "File size must not exceed 250 KB.";
                return;
            }
            //create instance of the Byte
            Mimgbyte = new byte[FileSizenew];
            File.InputStream.Read(Mimgbyte, 0, FileSizenew);
            htupdate.Add("MPhoto", Mimgbyte);
        }

        //Gaurdian Image
        System.Web.UI.WebControls.FileUpload GaurdianImg = GFile;
        byte[] Gimgbyte = null;

        if (GaurdianImg.HasFile && GFile.PostedFile != null)
        {
            //To create a PostedFile
            HttpPostedFile File = GFile.PostedFile;
            int FileSizenew = GFile.PostedFile.ContentLength;
            decimal FileSize = System.Math.Round(((decimal)GFile.PostedFile.ContentLength / 1024), 2);
            if (FileSize > 250)
            {
                lblMessage.ForeColor = System.Drawing.Color.Red;
                lblMessage.Text = "File size must not exceed 250 KB.";
                return;
            }
            //create instance of the Byte
            Gimgbyte = new byte[FileSizenew];
            File.InputStream.Read(Gimgbyte, 0, FileSizenew);
            htupdate.Add("GPhoto", Gimgbyte);
        }

        htupdate.Add("LivingWithID", ddlLivingWith.SelectedValue.ToString());
        htupdate.Add("ContactNo", txtContactNo.Text.Trim());
        // SMSALERT falls back to the father's mobile number when its textbox is empty.
        if (txtSMSALERT.Text.ToString() != null && txtSMSALERT.Text.ToString() != "")
        {
            htupdate.Add("SMSALERT", txtSMSALERT.Text.Trim());
        }
        else
        {
            htupdate.Add("SMSALERT", txtFatherMobNo.Text.Trim());
        }
        htupdate.Add("CommunityID", Convert.ToInt32(ddlCommunityID.SelectedValue.ToString()));
        htupdate.Add("ReligionID", Convert.ToInt32(ddlReligionID.SelectedValue.ToString()));
        htupdate.Add("BloodGroupID", ddlBloodGroupID.SelectedValue.ToString());
        htupdate.Add("LanguageID", ddlLanguageID.SelectedValue.ToString());
        htupdate.Add("NationalityID", Convert.ToInt32(ddlNationalityID.SelectedValue.ToString()));            
        htupdate.Add("CategoryID", Convert.ToInt32(ddlCategory.SelectedValue.ToString()));
        htupdate.Add("StudPreSchoolName", txtStudPreSchoolName.Text.Trim());
        htupdate.Add("StudPreSchoolClass", txtStudPreSchoolClass.Text.Trim());
        htupdate.Add("StudPreSchoolPercent", txtStudPreSchoolPercent.Text.Trim());
        // The previous school's TC date is only sent when entered. An empty box leaves the
        // parameter out entirely instead of sending an empty string.
        if (txtStudPreSchoolTCdate.Text.ToString() != null && txtStudPreSchoolTCdate.Text != String.Empty)
        {
            htupdate.Add("StudPreSchoolTCdate", txtStudPreSchoolTCdate.Text.Trim());
        }
        htupdate.Add("TransportMode", ddlTransportMode.SelectedItem.Text);
        // Route, stand, area, driver and month details are only sent for the "School" or "Private"
        // transport modes; other modes send TransportMode alone.
        if (ddlTransportMode.SelectedItem.Text == "School" || ddlTransportMode.SelectedItem.Text == "Private")
        {
            htupdate.Add("TransportType", ddlPickDrop.SelectedItem.Text);
            htupdate.Add("PickRouteID", ddlPickRoute.SelectedValue.ToString());
            htupdate.Add("PickStandID", ddlPickStand.SelectedValue.ToString());
            htupdate.Add("DropStandID", ddlDropStand.SelectedValue.ToString());
            htupdate.Add("DropRouteID", ddlDropRoute.SelectedValue.ToString());
            htupdate.Add("AreaID", Convert.ToInt32(ddlPresentarea.SelectedValue.ToString()));
            htupdate.Add("PAreaID", Convert.ToInt32(ddlDropArea.SelectedValue));
            htupdate.Add("PrivateDriverID", Convert.ToInt32(ddlPvtdriver.SelectedValue));
            string month = string.Empty;
            //gridview month Update
            foreach (GridViewRow gvr in grdMonthName.Rows)
            {

                // The cast assumes every row holds a "chkMonthChild" checkbox. A row without it
                // gives null, and reading Checked then throws NullReferenceException.
                System.Web.UI.WebControls.CheckBox chk = (System.Web.UI.WebControls.CheckBox)gvr.FindControl("chkMonthChild");


                if (chk.Checked)
                {
                    // Each checked row contributes its first data key followed by a comma.
                    // Checking rows with keys 4, 5 and 6 builds "4,5,6,".
                    month += grdMonthName.DataKeys[gvr.RowIndex].Values[0].ToString() + ",";
                }
            }
            if (month != null && month != "")
            {
                // Removing from the last comma trims the trailing separator, so "4,5,6," becomes
                // "4,5,6". With nothing checked the string stays empty and TransportMonthID is not
                // sent.
                month = month.Remove(month.LastIndexOf(','));
                htupdate.Add("TransportMonthID", month);
            }


        }

        string Document = string.Empty;
        //Gridview Document Update
        foreach (GridViewRow gvr in grdDocumentList.Rows)
        {

            System.Web.UI.WebControls.CheckBox chk = (System.Web.UI.WebControls.CheckBox)gvr.FindControl("chkDocumentChild");


            if (chk.Checked)
            {
                // Documents use the same comma-joined key list as the months, checked rows only.
                // DocumentID is sent just when at least one row is checked.
                Document += grdDocumentList.DataKeys[gvr.RowIndex].Values[0].ToString() + ",";
            }
        }
        if (Document != null && Document != "")
        {
            Document = Document.Remove(Document.LastIndexOf(','));
            htupdate.Add("DocumentID", Document);
        }

        htupdate.Add("FQualificationID", Convert.ToInt32(ddlFQualification.SelectedValue.ToString()));
        htupdate.Add("MQualificationID", Convert.ToInt32(ddlMQualification.SelectedValue.ToString()));
        htupdate.Add("FOccupationID", Convert.ToInt32(ddlFOccupation.SelectedValue.ToString()));
        htupdate.Add("MOccupationID", Convert.ToInt32(ddlMOccupation.SelectedValue.ToString()));
        htupdate.Add("FDesignationID", Convert.ToInt32(ddlFDesignation.SelectedValue.ToString()));
        htupdate.Add("MDesignationID", Convert.ToInt32(ddlMDesignation.SelectedValue.ToString()));
        htupdate.Add("FEmailAddress", txtFEmail.Text.Trim());
        htupdate.Add("MEmailAddress", txtMEmail.Text.Trim());
        htupdate.Add("FOfficialAdd", txtFOfficalAddress.Text.Trim());
        htupdate.Add("MOfficialAdd", txtMOfficalAddress.Text.Trim());
        htupdate.Add("FAnnualIncome", txtFIncome.Text.Trim());
        htupdate.Add("MAnnualIncome", txtMIncome.Text.Trim());
        // The checkbox states are sent as 1 or 0 rather than as booleans.
        if (chkIsFSE.Checked)
        {
            htupdate.Add("IsFSE", 1);
        }
        else
        {
            htupdate.Add("IsFSE", 0);
        }
        if (chkIsMSE.Checked)
        {
            htupdate.Add("IsMSE", 1);
        }
        else
        {
            htupdate.Add("IsMSE", 0);
        }
        htupdate.Add("G1Name", txtG1Name.Text.Trim());
        htupdate.Add("G1MobNo", txtG1MobNo.Text.Trim());
        htupdate.Add("G2Name", txtG2Name.Text.Trim());
        htupdate.Add("G2MobNo", txtG2MobNo.Text.Trim());
        htupdate.Add("G1Address", txtG1Address.Text.Trim());
        htupdate.Add("G2Address", txtG2Address.Text.Trim());
        htupdate.Add("CasteID", Convert.ToInt32(ddlCaste.SelectedValue.ToString())); 

        htupdate.Add("OnlyGirlChild", ddlOnlyGirlChild.SelectedValue);
        htupdate.Add("OtherDetailsIfany", txtOtherDetails.Text.Trim());
     
        htupdate.Add("BPL", ddlBelong.SelectedValue.ToString());
        htupdate.Add("DAG", ddlDAG.SelectedValue.ToString());
    
        htupdate.Add("SBankID", ddlBank.SelectedValue.ToString());
        htupdate.Add("SBAccNo", txtBankAcc.Text.Trim());
        htupdate.Add("SBIFSCCode", txtIFSCCode.Text.Trim());

        htupdate.Add("MOI", txtMediumInstruction.Text.Trim());
        htupdate.Add("TOD", txtDisability.Text.Trim());
        htupdate.Add("SubjectsStudied", txtSubjectStudies.Text.Trim());
        htupdate.Add("AdoptedChild", ddlAdoptedChild.SelectedValue.ToString());

        // All collected parameters go to USP_tblAdmission in one call, and a returned value above
        // zero is treated as success.
        int id = serviceclients.GetExecuteQuery("USP_tblAdmission", htupdate);
        if (id > 0)
        {
            // This mirrors the SMSALERT fallback in the textbox itself, so the form shows the
            // number that was actually saved.
            if (txtSMSALERT.Text == null || txtSMSALERT.Text == "")
            {
                txtSMSALERT.Text = txtFatherMobNo.Text;
            }
            lblMessage.ForeColor = System.Drawing.Color.Green;
            lblMessage.Text = "Record Updated Successfully";
            // The grid is rebound and the record reloaded from ViewState["ID"], so the form shows
            // the stored values after the update.
            BindMainGrid();
            btnSave.Text = "Update";
            GetData(Convert.ToInt32(ViewState["ID"]));
        }
        else
        {
            lblMessage.ForeColor = System.Drawing.Color.Red;
            lblMessage.Text = "Record Not Updated";
            btnSave.Text = "Update";
        }

        serviceclients = null;
        htupdate = null;
    }
    #endregion
    
    #region SendSMS
    /// <summary>
    /// Looks up the admission SMS template for this admission and, when sending is enabled, calls
    /// the gateway and logs the message. Table 0 must hold the settings row and table 1 the
    /// admission number and class. Table 1 is read only after table 0 has a row with NewAdmSMS
    /// equal to "Yes".
    /// </summary>
    private void SendSMS(String AdmnID, String StuName, String MobileNo)
    {
        WebService.SmsServicesClient serviceclients = new WebService.SmsServicesClient();
        Hashtable htupdate = new Hashtable();
        DataSet dss = new DataSet();
        htupdate.Add("Identity", "GetDataForMessageSendingONAdmission");
        htupdate.Add("ShortCode", "ADMSMS");
        htupdate.Add("FY", Session["FY"]);
        htupdate.Add("AdmissionID", AdmnID);
        dss = serviceclients.GetDataset("USP_mstMessageTemplate", htupdate);

        if (dss.Tables[0].Rows.Count > 0)
        {
            if (dss.Tables[0].Rows[0]["NewAdmSMS"].ToString() == "Yes")
            {

                String URL = dss.Tables[0].Rows[0]["URL"].ToString();
                String Matter = dss.Tables[0].Rows[0]["MessageMatter"].ToString();
                String AdmnNumber = dss.Tables[1].Rows[0]["AdmnNo"].ToString();
                String LClass = dss.Tables[1].Rows[0]["Class"].ToString();
                // String.Replace substitutes every occurrence of each placeholder and is
                // case-sensitive, so a template must use exactly [CLASS], [SNAME] and [ADMNO].
                Matter = Matter.Replace("[CLASS]", LClass);
                Matter = Matter.Replace("[SNAME]", StuName);
                Matter = Matter.Replace("[ADMNO]", AdmnNumber);
                // The mobile number and message are URL-encoded and substituted into the gateway
                // URL template taken from the database.
                URL = URL.Replace("[mob]", HttpUtility.UrlEncode(MobileNo));
                URL = URL.Replace("[msg]", HttpUtility.UrlEncode(Matter));
                System.Text.StringBuilder myUri = new System.Text.StringBuilder();
                // AppendFormat treats the URL as a format string. A brace in the gateway URL is
                // read as a format item and, with no arguments supplied, throws FormatException.
                myUri.AppendFormat(URL);

                HttpWebRequest wReq = (HttpWebRequest)WebRequest.Create(myUri.ToString());
                // GetResponse sends the request synchronously. A failed or error-status response
                // throws WebException, which leaves SendSMS before the log entry is written. The
                // response body is never read, only closed.
                HttpWebResponse wResp = (HttpWebResponse)wReq.GetResponse();

                wResp.Close();
                // The log row takes the admission number, date, mobile number and name from the
                // page's controls rather than from the method's arguments. Those controls must
                // therefore still hold the same student when SendSMS runs.
                WebService.SmsServicesClient serviceclients1 = new WebService.SmsServicesClient();
                Hashtable htupdate1 = new Hashtable();
                htupdate1.Add("Identity", "Insert");
                htupdate1.Add("AdmissionNo", txtAdmissionNo.Text);
                htupdate1.Add("UserID", Session["UserID"]);
                htupdate1.Add("Date", txtDate.Text);
                htupdate1.Add("MobileNo", txtSMSALERT.Text);
                htupdate1.Add("Description", Matter);
                htupdate1.Add("PersonName", txtFirstName.Text.Trim() + " " + txtLastName.Text.Trim());
                htupdate1.Add("Subject", "AdmnSMS");
                htupdate1.Add("GPRCANType", "SMS");
                htupdate1.Add("FY", Session["FY"]);

                int id = serviceclients1.GetExecuteQuery("USP_tblStudentGatePass", htupdate1);
                // The success message appears only when the log insert reports a positive result.
                // A failed insert leaves lblMessage unchanged.
                if (id > 0)
                {
                    lblMessage.ForeColor = System.Drawing.Color.Green;
                    lblMessage.Text = "Record Saved Sucessfully";
                }
            }
        }

        serviceclients = null;
        htupdate = null;
        dss = null;
    }
    #endregion
    
    
    #region Grid_Row_Command
    //Bind Main Grid
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Searching simply rebinds the main grid, which reads its filters from the page.
        BindMainGrid();
    }

    protected void grdMainQuick_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            // The command argument is kept in ViewState["ID"], which UpdateStudent and the reload
            // after an update both depend on.
            string ddlID = e.CommandArgument.ToString();
            ViewState["ID"] = ddlID;

            // Setting display to block on the light and fade elements shows the edit panel over
            // the page.
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            ddlBranchID.SelectedValue = ddlSerachBranch.SelectedValue;
            // The four previews are reset to the placeholder before GetData runs. Images from a
            // previously opened record therefore stay hidden unless GetData sets new ones.
            imgFather.ImageUrl = "../img/upload-image.jpg";
            imgMother.ImageUrl = "../img/upload-image.jpg";
            imgGaurdian.ImageUrl = "../img/upload-image.jpg";
            imgStudent.ImageUrl = "../img/upload-image.jpg";
            GetData(Convert.ToInt32(ddlID));
            BindStudentHistory();
            // The branch is copied from the search filter and then locked, so an opened record
            // cannot be moved to another branch from this panel.
            ddlBranchID.Enabled = false;
            lblMessage.Text = string.Empty;

            // ViewState["TableName"] must be set before any row command arrives, since calling
            // ToString on a missing entry throws NullReferenceException.
            if (ViewState["TableName"].ToString() == "Student")
            {
                // For students, a checked dropout status shows only Re-Admit. Otherwise Dropout is
                // shown and the other buttons keep their previous visibility.
                if (rbDropout.Checked == true)
                {
                    btnDropout.Visible = false;
                    btnCancel.Visible = false;
                    btnReAdmit.Visible = true;
                }
                else
                {
                    btnDropout.Visible = true;
                }

                // This check runs after the dropout one, so a checked leaving status overrides it
                // and hides all three buttons.
                if (rbLeaving.Checked == true)
                {
                    btnDropout.Visible = false;
                    btnCancel.Visible = false;
                    btnReAdmit.Visible = false;
                }
            }

            else if (ViewState["TableName"].ToString() == "Admission")
            {
                // For admissions, a checked cancel status shows only Re-Admit. Otherwise Cancel is
                // shown, and a checked rbAll then hides all three buttons.
                if (rbCancel.Checked == true)
                {
                    btnDropout.Visible = false;
                    btnCancel.Visible = false;
                    btnReAdmit.Visible = true;
                }
                else
                {
                    btnCancel.Visible = true;
                }
                if (rbAll.Checked == true)
                {
                    btnDropout.Visible = false;
                    btnCancel.Visible = false;
                    btnReAdmit.Visible = false;
                }
            }
        }

        //Delete
        if (e.CommandName == "Deletes")
        {
            // Deleting is allowed only when ViewState["UDELETE"] holds exactly "True". This is a
            // case-sensitive string comparison, and any other value shows "Permission Denied..."
            // in the search label.
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string DDID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(DDID));

            }
            else
            {
                lblSearchMeassage.ForeColor = System.Drawing.Color.Red;
                lblSearchMeassage.Text = "Permission Denied...";
            }

        }
    }
    #endregion
}
