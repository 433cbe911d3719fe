/*
 * Gathers the student admission form into one Hashtable of named parameters and submits it through
 * the SmsServicesClient web service as an insert into the USP_tblAdmission procedure. At least one
 * document row must be checked before anything is built or sent. Any uploaded photo over 250 KB
 * stops the save with a message. A positive returned ID counts as success: the page then calls
 * CalculateAge with that ID, shows a confirmation, calls SendSMS, rebinds the main grid through
 * BindMainGrid and enables the copy button. A non-positive result is reported as an admission
 * number already in use.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using AjaxControlToolkit;
using System.IO;
using System.Drawing;
using WebService;
using System.Collections.Generic;



public partial class Student_Admission : System.Web.UI.Page
{
    /// <summary>
    /// Runs synchronously on one postback and reads every input control directly, so the controls
    /// must already hold the user's values. Exceptions from conversions or the service call are not
    /// caught here and leave the method.
    /// </summary>
    private void SaveStudent()
    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();

        // Hashtable.Add throws ArgumentException on a repeated key, so each parameter name may be
        // added only once on any path. This is why each if/else below adds its key in exactly one
        // branch.
        System.Collections.Hashtable htUserMaster = new System.Collections.Hashtable();

        string DocumentIDs = string.Empty;
        // Collects the data key of every checked document row into a comma-separated string.
        foreach (GridViewRow gRow in grdDocumentList.Rows)
        {
            CheckBox chkRow = (CheckBox)gRow.FindControl("chkDocumentChild");
            if (chkRow.Checked == true)
            {
                // Each ID is appended with a trailing comma. For example, checked rows with keys 3
                // and 7 give "3,7,".
                DocumentIDs = DocumentIDs + grdDocumentList.DataKeys[gRow.RowIndex].Values[0].ToString() + ",";
            }
        }
        // An empty string means no document was checked, so the else branch at the end only shows
        // a message and nothing is sent.
        if (DocumentIDs.Length > 0)
        {
            // Removes the final comma, turning "3,7," into "3,7". The length check above
            // guarantees a comma exists for LastIndexOf to find.
            DocumentIDs = DocumentIDs.Remove(DocumentIDs.LastIndexOf(","));
            htUserMaster.Add("DocumentID", DocumentIDs);
            htUserMaster.Add("Identity", "Insert");
            // Session values are passed as stored. Hashtable accepts a null value, so a missing
            // session entry is sent as null rather than failing here.
            htUserMaster.Add("UserID", Session["UserID"]);
            htUserMaster.Add("FY", Session["FY"]);
            htUserMaster.Add("BranchID", ddlBranchID.SelectedValue.ToString());
            htUserMaster.Add("AdmissionNo", txtAdmissionNo.Text.ToString().Trim());
            htUserMaster.Add("AdmissionDate", txtDate.Text.Trim());
            // The full name is the trimmed first name, one space, then the trimmed last name. An
            // empty last name therefore leaves a trailing space.
            htUserMaster.Add("StudentName", txtFirstName.Text.Trim() + " " + txtLastName.Text.Trim());
            htUserMaster.Add("SFirstName", txtFirstName.Text.Trim());
            htUserMaster.Add("SLastName", txtLastName.Text.Trim());
            // Convert.ToInt32 throws FormatException if the selected value is not numeric, such as
            // an empty placeholder item. The same holds for every dropdown converted this way
            // below.
            htUserMaster.Add("Fsalute", Convert.ToInt32(ddlFather.SelectedValue.ToString()));
            htUserMaster.Add("FatherName", txtFatherName.Text.Trim());
            htUserMaster.Add("Msalute", Convert.ToInt32(ddlMother.SelectedValue.ToString()));
            htUserMaster.Add("MotherName", txtMotherName.Text.Trim());
            htUserMaster.Add("AdmitClassID", Convert.ToInt32(ddlClass.SelectedValue.ToString()));
            htUserMaster.Add("AdmitSectionID", Convert.ToInt32(ddlSection.SelectedValue.ToString()));
            htUserMaster.Add("RollNo", txtRollNo.Text.Trim());
            htUserMaster.Add("StreamID", Convert.ToInt32(ddlStream.SelectedValue));
            htUserMaster.Add("FMobileNo", txtFatherMobNo.Text.Trim());
            htUserMaster.Add("MMobileNo", txtMobileNo.Text.Trim());
            htUserMaster.Add("FeeNo", txtFeeNo.Text.Trim());
            htUserMaster.Add("SingleParent", ddlSingleParent.SelectedItem.Text.Trim());
            htUserMaster.Add("SiblingAdmNo", txtSibling.Text.Trim());
            htUserMaster.Add("AdmissionCategoryID", Convert.ToInt32(ddlAdmissionCategory.SelectedValue.ToString()));
            htUserMaster.Add("SAadharNo", txtAdhaStNo.Text.Trim());
            htUserMaster.Add("FAadharNo", txtAdharFathNo.Text.Trim());
            htUserMaster.Add("MAadharNo", txtAdharMothNo.Text.Trim());
            htUserMaster.Add("SSrno", txtSRNo.Text.Trim());
            // Compares the visible item text, case-sensitively, with "True". Any other text stores
            // 0.
            if (ddlTransferCase.SelectedItem.Text.ToString() == "True")
            {
                htUserMaster.Add("TransferCase", 1);
            }
            else
            {
                htUserMaster.Add("TransferCase", 0);
            }
            htUserMaster.Add("DOB", txtDateOfBirth.Text.Trim());
            htUserMaster.Add("DOBinWords", hfDOBInWords.Value);
            htUserMaster.Add("AgeYYMMDD", txtAge.Text);
            htUserMaster.Add("ConcessionID", Convert.ToInt32(ddlConcession.SelectedValue.ToString()));
            htUserMaster.Add("AdmissionType", ddlAdmissionType.SelectedItem.Text);
            htUserMaster.Add("FeeGroupID", Convert.ToInt32(ddlFeeGroup.SelectedValue.ToString()));
            htUserMaster.Add("Address", txtPresentaddress.Text.Trim());
            htUserMaster.Add("PinCode", txtPincode.Text.Trim());
            htUserMaster.Add("CityID", Convert.ToInt32(ddlCity.SelectedValue.ToString()));
            htUserMaster.Add("StateID", Convert.ToInt32(ddlState.SelectedValue.ToString()));
            htUserMaster.Add("PPinCode", txtPincode.Text.Trim());
            htUserMaster.Add("PCityID", Convert.ToInt32(ddlCity.SelectedValue.ToString()));
            htUserMaster.Add("PStateID", Convert.ToInt32(ddlState.SelectedValue.ToString()));
            htUserMaster.Add("PAddress", txtPermanentaddress.Text.Trim());
            // Exactly one Gender value is always added. When no radio button is checked, the final
            // else falls back to Male.
            if (rbMale.Checked)
            {
                htUserMaster.Add("Gender", "Male");
            }
            else if (rbFemale.Checked)
            {
                htUserMaster.Add("Gender", "Female");
            }
            else if (rbothr.Checked)
            {
                htUserMaster.Add("Gender", "Other");
            }
            else
            {
                htUserMaster.Add("Gender", "Male");
            }
            // Student photo

            FileUpload imgProfilephoto = file_upload;
            Byte[] imgProfileByte = null;
            if (imgProfilephoto.HasFile && imgProfilephoto.PostedFile != null)
            {
                //To create a PostedFile
                HttpPostedFile File = file_upload.PostedFile;
                //Create byte Array with file len
                int length = file_upload.PostedFile.ContentLength;
                // Converts the byte count to kilobytes rounded to two decimals. For example,
                // 256,000 bytes gives 250.00 and is accepted, 256,100 bytes gives 250.10 and is
                // rejected, and 256,005 bytes rounds down to 250.00 and is accepted.
                decimal s = Math.Round(((decimal)file_upload.PostedFile.ContentLength / (decimal)1024), 2);
                if (s > 250)
                {
                    lblMessage.ForeColor = Color.Red;
                    lblMessage.Text = "File size must not exceed 250 KB.";
                    // Returning here abandons the whole save. No service call is made and the
                    // Hashtable built so far is discarded.
                    return;
                }
                else
                {
                    // The buffer is sized from the posted ContentLength and filled by a single
                    // Read call from the upload stream.
                    imgProfileByte = new Byte[length];
                    //push the data into byte[]
                    File.InputStream.Read(imgProfileByte, 0, length);

                    // SPhoto is added only when a file was posted. With no upload the key is
                    // absent, not null.
                    htUserMaster.Add("SPhoto", imgProfileByte);
                }
            }

            // Father photo
            FileUpload imgFBphoto = FFile;
            Byte[] imgFHByte = null;
            if (imgFBphoto.HasFile && imgFBphoto.PostedFile != null)
            {
                //To create a PostedFile
                HttpPostedFile File = FFile.PostedFile;
                //Create byte Array with file len
                int length = FFile.PostedFile.ContentLength;
                // Uses the same kilobyte rounding and 250 KB limit as the student photo.
                decimal s = Math.Round(((decimal)FFile.PostedFile.ContentLength / (decimal)1024), 2);
                if (s > 250)
                {
                    lblMessage.Text = "File size must not exceed 250 KB.";
                    return;
                }
                else
                {
                    imgFHByte = new Byte[length];
                    //push the data into byte[]
                    File.InputStream.Read(imgFHByte, 0, length);

                    // FPhoto is present only when a father photo was uploaded within the limit.
                    htUserMaster.Add("FPhoto", imgFHByte);
                }
            }

            // MotherPhoto
            FileUpload imgMBphoto = MFile;
            Byte[] imgMHByte = null;
            if (imgMBphoto.HasFile && imgMBphoto.PostedFile != null)
            {
                //To create a PostedFile
                HttpPostedFile File = MFile.PostedFile;
                //Create byte Array with file len
                int length = MFile.PostedFile.ContentLength;
                // Uses the same 250 KB check for the mother photo. An oversize file here also
                // aborts the save after the earlier photos were already read.
                decimal s = Math.Round(((decimal)MFile.PostedFile.ContentLength / (decimal)1024), 2);
                if (s > 250)
                {
                     lblMessage.ForeColor = Color.Red;
                    lblMessage.Text = "File size must not exceed 250 KB.";
                    return;
                }
                else
                {
                    imgMHByte = new Byte[length];
                    //push the data into byte[]
                    File.InputStream.Read(imgMHByte, 0, length);

                    // MPhoto is present only when a mother photo was uploaded.
                    htUserMaster.Add("MPhoto", imgMHByte);
                }
            }

            // guardians photo
            FileUpload imgGBphoto = GFile;
            Byte[] imgGHByte = null;
            if (imgGBphoto.HasFile && imgGBphoto.PostedFile != null)
            {
                //To create a PostedFile
                HttpPostedFile File = GFile.PostedFile;
                //Create byte Array with file len
                int length = GFile.PostedFile.ContentLength;
                // Uses the same size rule for the guardian photo, the last upload checked before
                // the remaining fields are added.
                decimal s = Math.Round(((decimal)GFile.PostedFile.ContentLength / (decimal)1024), 2);
                if (s > 250)
                {
                    lblMessage.ForeColor = Color.Red;
                    lblMessage.Text = "File size must not exceed 250 KB.";
                    return;
                }
                else
                {
                    imgGHByte = new Byte[length];
                    //push the data into byte[]
                    File.InputStream.Read(imgGHByte, 0, length);

                    // GPhoto is present only when a guardian photo was uploaded.
                    htUserMaster.Add("GPhoto", imgGHByte);
                }
            }

            htUserMaster.Add("LivingWithID", ddlLivingWith.SelectedValue.ToString());
            htUserMaster.Add("ContactNo", txtContactNo.Text.Trim());
            // When the SMS alert box is empty, the father's mobile number is sent as the alert
            // number instead.
            if (txtSMSALERT.Text.ToString() != null && txtSMSALERT.Text.ToString() != "")
            {
                htUserMaster.Add("SMSALERT", txtSMSALERT.Text.Trim());
            }
            else
            {
                htUserMaster.Add("SMSALERT", txtFatherMobNo.Text.Trim());
            }
            htUserMaster.Add("CommunityID", Convert.ToInt32(ddlCommunityID.SelectedValue.ToString()));
            htUserMaster.Add("ReligionID",Convert.ToInt32(ddlReligionID.SelectedValue.ToString()));
            // Blood group and language IDs are sent as strings without conversion, unlike the
            // surrounding dropdowns.
            htUserMaster.Add("BloodGroupID", ddlBloodGroupID.SelectedValue.ToString());
            htUserMaster.Add("LanguageID", ddlLanguageID.SelectedValue.ToString());
            htUserMaster.Add("NationalityID", Convert.ToInt32(ddlNationalityID.SelectedValue.ToString()));
            htUserMaster.Add("CategoryID", Convert.ToInt32(ddlCategory.SelectedValue.ToString()));
            htUserMaster.Add("HouseID", Convert.ToInt32(ddlHouseID.SelectedValue.ToString()));
            htUserMaster.Add("ClubID", Convert.ToInt32(ddlClubID.SelectedValue.ToString()));
            htUserMaster.Add("StudPreSchoolName", txtStudPreSchoolName.Text.Trim());
            htUserMaster.Add("StudPreSchoolClass", txtStudPreSchoolClass.Text.Trim());
            htUserMaster.Add("StudPreSchoolPercent", txtStudPreSchoolPercent.Text.Trim());
           
            htUserMaster.Add("TransportMode", ddlTransportMode.SelectedItem.Text);
            // Transport details are added only when the mode text is exactly "School" or
            // "Private". For any other mode, none of these keys, including AreaID and PAreaID,
            // appear in the Hashtable.
            if (ddlTransportMode.SelectedItem.Text == "School" || ddlTransportMode.SelectedItem.Text == "Private")
            {
                htUserMaster.Add("TransportType", ddlPickDrop.SelectedItem.Text);
                htUserMaster.Add("PickRouteID", ddlPickRoute.SelectedValue.ToString());
                htUserMaster.Add("PickStandID", ddlPickStand.SelectedValue.ToString());
                htUserMaster.Add("DropRouteID", ddlDropRoute.SelectedValue.ToString());
                htUserMaster.Add("DropStandID", ddlDropStand.SelectedValue.ToString());
                // Convert.ToInt32 on a string throws FormatException when the value is empty or
                // non-numeric, so a driver must have a numeric selection whenever this branch
                // runs.
                htUserMaster.Add("PrivateDriverID", Convert.ToInt32(ddlPvtdriver.SelectedValue) );
                htUserMaster.Add("AreaID", Convert.ToInt32(ddlPresentarea.SelectedValue.ToString()));
                htUserMaster.Add("PAreaID", Convert.ToInt32(ddlDropArea.SelectedValue.ToString()));
                string MonthIDs = string.Empty;
                foreach (GridViewRow gRow in grdMonthName.Rows)
                {
                    CheckBox chkRow = (CheckBox)gRow.FindControl("chkMonthChild");
                    if (chkRow.Checked == true)
                    {
                        // Unlike the document list, month IDs keep their trailing comma. For
                        // example, checked months 1 and 2 are sent as "1,2,".
                        MonthIDs = MonthIDs + grdMonthName.DataKeys[gRow.RowIndex].Values[0].ToString() + ",";
                    }
                }
                // TransportMonthID is omitted when no month row is checked.
                if (MonthIDs != null && MonthIDs != "")
                {
                    htUserMaster.Add("TransportMonthID", MonthIDs);
                }
            }
         // The previous-school TC date is sent only when the box has text. Otherwise the key is
         // left out.
         if (txtStudPreSchoolTCdate.Text.ToString() != null && txtStudPreSchoolTCdate.Text != string.Empty) 
            {
                htUserMaster.Add("StudPreSchoolTCdate", txtStudPreSchoolTCdate.Text.Trim());
            }
            htUserMaster.Add("FQualificationID", Convert.ToInt32(ddlFQualification.SelectedValue.ToString()));
            htUserMaster.Add("MQualificationID", Convert.ToInt32(ddlMQualification.SelectedValue.ToString()));
            htUserMaster.Add("FOccupationID", Convert.ToInt32(ddlFOccupation.SelectedValue.ToString()));
            htUserMaster.Add("MOccupationID", Convert.ToInt32(ddlMOccupation.SelectedValue.ToString()));
            htUserMaster.Add("FDesignationID", Convert.ToInt32(ddlFDesignation.SelectedValue.ToString()));
            htUserMaster.Add("MDesignationID", Convert.ToInt32(ddlMDesignation.SelectedValue.ToString()));
            htUserMaster.Add("FEmailAddress", txtFEmail.Text.Trim());
            htUserMaster.Add("MEmailAddress", txtMEmail.Text.Trim());
            htUserMaster.Add("FOfficialAdd", txtFOfficalAddress.Text.Trim());
            htUserMaster.Add("MOfficialAdd", txtMOfficalAddress.Text.Trim());
            htUserMaster.Add("FAnnualIncome", txtFIncome.Text.Trim());
            htUserMaster.Add("MAnnualIncome", txtMIncome.Text.Trim());

            // Both checkbox states are sent as 1 or 0.
            if (chkIsFSE.Checked)
            {
                htUserMaster.Add("IsFSE", 1);
            }
            else
            {
                htUserMaster.Add("IsFSE", 0);
            }
            if (chkIsMSE.Checked)
            {
                htUserMaster.Add("IsMSE", 1);
            }
            else
            {
                htUserMaster.Add("IsMSE", 0);
            }

            htUserMaster.Add("G1Name", txtG1Name.Text.Trim());
            htUserMaster.Add("G1MobNo", txtG1MobNo.Text.Trim());
            htUserMaster.Add("G2Name", txtG2Name.Text.Trim());
            htUserMaster.Add("G2MobNo", txtG2MobNo.Text.Trim());
            htUserMaster.Add("G1Address", txtG1Address.Text.Trim());
            htUserMaster.Add("G2Address", txtG2Address.Text.Trim());
            htUserMaster.Add("CasteID", Convert.ToInt32(ddlCaste.SelectedValue.ToString()));
            // Sends the selected value as a string, unlike the integer IDs around it.
            htUserMaster.Add("OnlyGirlChild", ddlOnlyGirlChild.SelectedValue);
            htUserMaster.Add("OtherDetailsIfany", txtOtherDetails.Text.Trim());

            htUserMaster.Add("BPL", ddlBelong.SelectedValue.ToString());
            htUserMaster.Add("DAG", ddlDAG.SelectedValue.ToString());
            htUserMaster.Add("SBankID", ddlBank.SelectedValue.ToString());
            htUserMaster.Add("SBAccNo", txtBankAcc.Text.Trim());
            htUserMaster.Add("SBIFSCCode", txtIFSCCode.Text.Trim());

            htUserMaster.Add("MOI", txtMediumInstruction.Text.Trim());
            htUserMaster.Add("TOD", txtDisability.Text.Trim());
            htUserMaster.Add("SubjectsStudied", txtSubjectStudies.Text.Trim());
            htUserMaster.Add("AdoptedChild", ddlAdoptedChild.SelectedValue.ToString());

            // The whole Hashtable goes to the service in one call. The returned integer is treated
            // as the new admission's ID when positive.
            int result = obj.GetExecuteQueryWithReturnID("USP_tblAdmission", htUserMaster);
            if (result > 0)
            {
                //Add Age
                try
                {
                    // Age is calculated only when a date of birth was entered, and it uses the new
                    // ID. A failure is caught so the save still reports success, though the
                    // success text set below replaces the error message.
                    if (txtDateOfBirth.Text != null && txtDateOfBirth.Text != string.Empty)
                    {
                        CalculateAge(result);
                    }
                }
                catch (Exception ex)
                {
                    lblMessage.Text = ex.Message;
                }
                // Shows the father's mobile in the alert box after saving, matching the value
                // already sent as SMSALERT when the box was empty.
                if (txtSMSALERT.Text == null || txtSMSALERT.Text == "")
                {
                    txtSMSALERT.Text = txtFatherMobNo.Text;
                }

                lblMessage.ForeColor = Color.Green;
                lblMessage.Text = "Record Saved Successfully";
                // The SMS goes to the father's mobile with the new ID and full name. The SMSALERT
                // number is not used here.
                SendSMS(result.ToString(), txtFirstName.Text.ToString().Trim() + " " + txtLastName.Text.ToString().Trim(), txtFatherMobNo.Text.ToString().Trim());
                // Rebinds the main grid so the new admission appears in the list.
                BindMainGrid();
                // Copying is enabled only after a successful insert and is disabled again on
                // failure.
                btnCopyTo.Enabled = true;
            }
            else
            {
                lblMessage.ForeColor = System.Drawing.Color.Red;
                // A non-positive result from the procedure is always presented as a duplicate
                // admission number.
                lblMessage.Text = "Admission No already in use. Try other one!";
                btnCopyTo.Enabled = false;
            }
        }
        else
        {
            lblMessage.ForeColor = System.Drawing.Color.Red;
            // Reached only when no document checkbox was ticked, so none of the form fields were
            // read.
            lblMessage.Text = "Please Select atleast one document !";

        }
        obj = null;
        htUserMaster = null;
    }
}
