/*
 * Saves a copy of a student admission to another branch and class, and handles several small page
 * events. btnCopySave_Click reads the checked documents from a grid and almost every form control
 * into one Hashtable of named parameters. It adds any uploaded photos of up to 250 KB and passes
 * the table with "USP_tblAdmission" to GetExecuteQueryWithReturnID. A positive returned ID leads
 * to CalculateAge, SendSMS and BindMainGrid; any other result shows an admission-number-in-use
 * message. The other handlers rebind the copy class list, the result history grids or the main
 * grid, or redirect to a report viewer.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Drawing;
using System.Collections;
using System.Drawing.Imaging;
using AjaxControlToolkit;
using WebService;

public partial class Student_Admission : System.Web.UI.Page
{
    /// <summary>
    /// Builds the parameter table in a fixed order, but validation is spread through it: no checked
    /// document, an oversized photo or a non-numeric dropdown value each stop the handler before
    /// the insert call.
    /// </summary>
    protected void btnCopySave_Click(object sender, EventArgs e)
    {
        SmsServicesClient objSms = new SmsServicesClient();
        // Hashtable.Add throws ArgumentException on a repeated key, so every key may be added only
        // once on any path; each if/else below adds exactly one value for its key.
        Hashtable htAdm = new Hashtable();
        string strDocument = string.Empty;

        // Checked rows append their first data key and a comma, so checked keys 3 and 7 give
        // "3,7,".
        foreach (GridViewRow grdRow in grdDocumentList.Rows)
        {
            CheckBox chkDocumentChild = (CheckBox)grdRow.FindControl("chkDocumentChild");
            if (chkDocumentChild.Checked)
            {
                strDocument = strDocument + grdDocumentList.DataKeys[grdRow.RowIndex].Values[0].ToString() + ",";
            }
        }

        // With no document checked, nothing is saved and the else branch at the end shows the
        // prompt.
        if (strDocument.Length > 0)
        {
            // Cuts the string at its last comma to drop the trailing separator, turning "3,7,"
            // into "3,7".
            strDocument = strDocument.Remove(strDocument.LastIndexOf(','));
            htAdm.Add("DocumentID", strDocument);
            htAdm.Add("Identity", "Insert");
            htAdm.Add("UserID", Session["UserID"]);
            htAdm.Add("FY", Session["FY"]);
            htAdm.Add("BranchID", ddlBranchNameCopyTo.SelectedValue.ToString());
            htAdm.Add("AdmissionNo", txtAdmnNoCopyTo.Text.ToString().Trim());
            htAdm.Add("AdmissionDate", txtDate.Text.Trim());
            htAdm.Add("StudentName", txtFirstName.Text.Trim() + " " + txtLastName.Text.Trim());
            htAdm.Add("SFirstName", txtFirstName.Text.Trim());
            htAdm.Add("SLastName", txtLastName.Text.Trim());
            // Each Convert.ToInt32 needs the selected value to be an integer string; otherwise a
            // FormatException leaves the handler before anything is saved.
            htAdm.Add("Fsalute", Convert.ToInt32(ddlFather.SelectedValue.ToString()));
            htAdm.Add("FatherName", txtFatherName.Text.Trim());
            htAdm.Add("Msalute", Convert.ToInt32(ddlMother.SelectedValue.ToString()));
            htAdm.Add("MotherName", txtMotherName.Text.Trim());
            htAdm.Add("AdmitClassID", Convert.ToInt32(ddlCopyClass.SelectedValue.ToString()));
            htAdm.Add("AdmitSectionID", Convert.ToInt32(ddlSection.SelectedValue.ToString()));
            htAdm.Add("RollNo", txtRollNo.Text.Trim());
            // Converts SelectedValue directly, without the ToString used by the neighbouring
            // lines.
            htAdm.Add("StreamID", Convert.ToInt32(ddlStream.SelectedValue));

            htAdm.Add("FMobileNo", txtFatherMobNo.Text.Trim());
            htAdm.Add("MMobileNo", txtMobileNo.Text.Trim());
            htAdm.Add("FeeNo", txtFeeNo.Text.Trim());
            // Sends the visible item text rather than the item value, as AdmissionType and
            // TransportMode also do.
            htAdm.Add("SingleParent", ddlSingleParent.SelectedItem.Text.Trim());
            htAdm.Add("SiblingAdmNo", txtSibling.Text.Trim());
            htAdm.Add("AdmissionCategoryID", Convert.ToInt32(ddlAdmissionCategory.SelectedValue.ToString()));
            htAdm.Add("SAadharNo", txtAdhaStNo.Text.Trim());
            htAdm.Add("FAadharNo", txtAdharFathNo.Text.Trim());
            htAdm.Add("MAadharNo", txtAdharMothNo.Text.Trim());
            htAdm.Add("SSrno", txtSRNo.Text.Trim());

            // Maps the visible text "True" to 1, and any other text to 0.
            if ((ddlTransferCase.SelectedItem.Text.ToString()) == "True")
            {
                htAdm.Add("TransferCase", 1);
            }
            else
            {
                htAdm.Add("TransferCase", 0);
            }
            htAdm.Add("DOB", txtDateOfBirth.Text.Trim());
            htAdm.Add("DOBinWords", hfDOBInWords.Value);
            htAdm.Add("AgeYYMMDD", txtAge.Text);
            htAdm.Add("ConcessionID", Convert.ToInt32(ddlConcession.SelectedValue.ToString()));
            htAdm.Add("AdmissionType", ddlAdmissionType.SelectedItem.Text);

            htAdm.Add("FeeGroupID", Convert.ToInt32(ddlFeeGroup.SelectedValue.ToString()));
            htAdm.Add("Address", txtPresentaddress.Text.Trim());
            htAdm.Add("PinCode", txtPincode.Text.Trim());
            htAdm.Add("CityID", Convert.ToInt32(ddlCity.SelectedValue.ToString()));
            htAdm.Add("StateID", Convert.ToInt32(ddlState.SelectedValue.ToString()));

           

            // for Now Same Address is Used.
            htAdm.Add("PPinCode", txtPincode.Text.Trim());
            htAdm.Add("PCityID", Convert.ToInt32(ddlCity.SelectedValue.ToString()));
            htAdm.Add("PStateID", Convert.ToInt32(ddlState.SelectedValue.ToString()));
            // PPinCode, PCityID and PStateID reuse the present-address controls, while PAddress
            // alone comes from the permanent-address textbox.
            htAdm.Add("PAddress", txtPermanentaddress.Text.Trim());

            // Gender falls back to "Male" when no radio button is checked.
            if (rbMale.Checked == true)
            {
                htAdm.Add("Gender", "Male");
            }
            else if (rbFemale.Checked == true)
            {
                htAdm.Add("Gender", "Female");
            }
            else if (rbothr.Checked == true)
            {
                htAdm.Add("Gender", "Other");
            }
            else
            {
                htAdm.Add("Gender", "Male");
            }

            /*Student Pic*/
            FileUpload fuStud = file_upload;
            // The student photo is optional; SPhoto is added to the table only when a file was
            // posted, so the key is absent otherwise.
            byte[] bStud = null;
            if (fuStud.HasFile && fuStud.PostedFile != null)
            {
                HttpPostedFile fuFileStud = file_upload.PostedFile;
                int nStud = file_upload.PostedFile.ContentLength;
                // Size in KB is rounded to two places before the check: 256000 bytes gives 250.00
                // and passes, 256006 bytes gives 250.01 and is rejected.
                decimal fileSizeStud = Math.Round((decimal)file_upload.PostedFile.ContentLength / 1024, 2);
                if (fileSizeStud > (decimal)250) //in KB max size
                {
                    lblMessage.Text = "File size must not exceed 250 KB.";
                    // Returning here drops the whole save, even when all other fields are valid;
                    // the message goes to lblMessage, not lblCopyMss.
                    return;
                }
                bStud = new byte[nStud];
                // Reads the upload into a buffer sized to ContentLength.
                fuFileStud.InputStream.Read(bStud, 0, nStud);

                htAdm.Add("SPhoto", bStud);

            }
            /*Father Pic*/
            FileUpload fuStudF = FFile;
            // Father photo follows the same rules as the student photo and adds FPhoto only when a
            // file is present.
            byte[] bStudF = null;
            if (fuStudF.HasFile && fuStudF.PostedFile != null)
            {
                HttpPostedFile fuFileStud = FFile.PostedFile;
                int nStud = FFile.PostedFile.ContentLength;
                decimal fileSizeStud = Math.Round((decimal)FFile.PostedFile.ContentLength / 1024, 2);
                if (fileSizeStud > (decimal)250) //in KB max size
                {
                    lblMessage.Text = "File size must not exceed 250 KB.";
                    return;
                }
                bStudF = new byte[nStud];
                fuFileStud.InputStream.Read(bStudF, 0, nStud);

                htAdm.Add("FPhoto", bStudF);

            }
            /*Mother Pic*/
            FileUpload fuStudM = MFile;
            // Mother photo uses the same check and adds MPhoto only when a file is present.
            byte[] bStudM = null;
            if (fuStudM.HasFile && fuStudM.PostedFile != null)
            {
                HttpPostedFile fuFileStud = MFile.PostedFile;
                int nStud = MFile.PostedFile.ContentLength;
                decimal fileSizeStud = Math.Round((decimal)MFile.PostedFile.ContentLength / 1024, 2);
                if (fileSizeStud > (decimal)250) //in KB max size
                {
                    lblMessage.Text = "File size must not exceed 250 KB.";
                    return;
                }
                bStudM = new byte[nStud];
                fuFileStud.InputStream.Read(bStudM, 0, nStud);

                htAdm.Add("MPhoto", bStudM);

            }
            /*Guardian Pic*/
            FileUpload fuStudG = GFile;
            // Guardian photo uses the same check and adds GPhoto only when a file is present.
            byte[] bStudG = null;
            if (fuStudG.HasFile && fuStudG.PostedFile != null)
            {
                HttpPostedFile fuFileStud = GFile.PostedFile;
                int nStud = GFile.PostedFile.ContentLength;
                decimal fileSizeStud = Math.Round((decimal)GFile.PostedFile.ContentLength / 1024, 2);
                if (fileSizeStud > (decimal)250) //in KB max size
                {
                    lblMessage.Text = "File size must not exceed 250 KB.";
                    return;
                }
                bStudG = new byte[nStud];
                fuFileStud.InputStream.Read(bStudG, 0, nStud);

                htAdm.Add("GPhoto", bStudG);

            }

            htAdm.Add("LivingWithID", ddlLivingWith.SelectedValue.ToString());
            htAdm.Add("ContactNo", txtContactNo.Text.Trim());
            // An empty SMS alert number falls back to the father's mobile number, so SMSALERT is
            // always present.
            if (txtSMSALERT.Text.ToString() != null && txtSMSALERT.Text.ToString() != "")
            {
                htAdm.Add("SMSALERT", txtSMSALERT.Text.Trim());
            }
            else
            {
                htAdm.Add("SMSALERT", txtFatherMobNo.Text.Trim());
            }
            htAdm.Add("CommunityID", Convert.ToInt32(ddlCommunityID.SelectedValue.ToString()));
            htAdm.Add("ReligionID", Convert.ToInt32(ddlReligionID.SelectedValue.ToString()));
            // BloodGroupID and LanguageID go in as strings, unlike the integer IDs around them.
            htAdm.Add("BloodGroupID", ddlBloodGroupID.SelectedValue.ToString());
            htAdm.Add("LanguageID", ddlLanguageID.SelectedValue.ToString());
            htAdm.Add("NationalityID", Convert.ToInt32(ddlNationalityID.SelectedValue.ToString()));

            htAdm.Add("CategoryID", Convert.ToInt32(ddlCategory.SelectedValue.ToString()));
            htAdm.Add("HouseID", Convert.ToInt32(ddlHouseID.SelectedValue.ToString()));
            htAdm.Add("ClubID", Convert.ToInt32(ddlClubID.SelectedValue.ToString()));
            htAdm.Add("StudPreSchoolName", txtStudPreSchoolName.Text.Trim());
            htAdm.Add("StudPreSchoolClass", txtStudPreSchoolClass.Text.Trim());
            htAdm.Add("StudPreSchoolPercent", txtStudPreSchoolPercent.Text.Trim());

            htAdm.Add("TransportMode", ddlTransportMode.SelectedItem.Text);

            // Transport keys are added only when the mode text is "School" or "Private"; for any
            // other mode none of them are sent.
            if (ddlTransportMode.SelectedItem.Text == "School" || ddlTransportMode.SelectedItem.Text == "Private")
            {
                htAdm.Add("TransportType", ddlPickDrop.SelectedItem.Text);
                htAdm.Add("PickRouteID", ddlPickRoute.SelectedValue.ToString());
                htAdm.Add("PickStandID", ddlPickStand.SelectedValue.ToString());
                htAdm.Add("DropRouteID", ddlDropRoute.SelectedValue.ToString());
                htAdm.Add("DropStandID", ddlDropStand.SelectedValue.ToString());
                htAdm.Add("PrivateDriverID", Convert.ToInt32(ddlPvtdriver.SelectedValue));
                htAdm.Add("AreaID", Convert.ToInt32(ddlPresentarea.SelectedValue.ToString()));
                htAdm.Add("PAreaID", Convert.ToInt32(ddlDropArea.SelectedValue.ToString()));
                //******************Check box list 
                string strMonth = string.Empty;
                // Month IDs are joined like the documents, but the trailing comma is kept, so
                // months 1 and 2 give "1,2,".
                foreach (GridViewRow grdRow in grdMonthName.Rows)
                {
                    CheckBox chkMonthChild = (CheckBox)grdRow.FindControl("chkMonthChild");
                    if (chkMonthChild.Checked)
                    {
                        strMonth = strMonth + grdMonthName.DataKeys[grdRow.RowIndex].Values[0].ToString() + ",";
                    }
                }
                // TransportMonthID is added only when at least one month row is checked.
                if (strMonth != null && strMonth != "")
                {
                    htAdm.Add("TransportMonthID", strMonth);
                }
            }

            // The previous school TC date is optional and its key is omitted when the textbox is
            // empty.
            if (txtStudPreSchoolTCdate.Text.ToString() != null && txtStudPreSchoolTCdate.Text != string.Empty)
            {
                htAdm.Add("StudPreSchoolTCdate", txtStudPreSchoolTCdate.Text.Trim());
            }

            /*Father and Mother*/
            htAdm.Add("FQualificationID", Convert.ToInt32(ddlFQualification.SelectedValue.ToString()));
            htAdm.Add("MQualificationID", Convert.ToInt32(ddlMQualification.SelectedValue.ToString()));
            htAdm.Add("FOccupationID", Convert.ToInt32(ddlFOccupation.SelectedValue.ToString()));
            htAdm.Add("MOccupationID", Convert.ToInt32(ddlMOccupation.SelectedValue.ToString()));
            htAdm.Add("FDesignationID", Convert.ToInt32(ddlFDesignation.SelectedValue.ToString()));
            htAdm.Add("MDesignationID", Convert.ToInt32(ddlMDesignation.SelectedValue.ToString()));
            htAdm.Add("FEmailAddress", txtFEmail.Text.Trim());
            htAdm.Add("MEmailAddress", txtMEmail.Text.Trim());
            htAdm.Add("FOfficialAdd", txtFOfficalAddress.Text.Trim());
            htAdm.Add("MOfficialAdd", txtMOfficalAddress.Text.Trim());
            htAdm.Add("FAnnualIncome", txtFIncome.Text.Trim());
            htAdm.Add("MAnnualIncome", txtMIncome.Text.Trim());

            // Father and mother checkboxes are stored as 1 or 0.
            if (chkIsFSE.Checked)
            {
                htAdm.Add("IsFSE", 1);
            }
            else
            {
                htAdm.Add("IsFSE", 0);
            }

            if (chkIsMSE.Checked)
            {
                htAdm.Add("IsMSE", 1);
            }
            else
            {
                htAdm.Add("IsMSE", 0);
            }
            htAdm.Add("G1Name", txtG1Name.Text.Trim());
            htAdm.Add("G1MobNo", txtG1MobNo.Text.Trim());
            htAdm.Add("G2Name", txtG2Name.Text.Trim());
            htAdm.Add("G2MobNo", txtG2MobNo.Text.Trim());
            htAdm.Add("G1Address", txtG1Address.Text.Trim());
            htAdm.Add("G2Address", txtG2Address.Text.Trim());
            htAdm.Add("CasteID", Convert.ToInt32(ddlCaste.SelectedValue.ToString()));
            htAdm.Add("OnlyGirlChild", ddlOnlyGirlChild.SelectedValue);
            htAdm.Add("OtherDetailsIfany", txtOtherDetails.Text.Trim());
            htAdm.Add("BPL", ddlBelong.SelectedValue.ToString());
            htAdm.Add("DAG", ddlDAG.SelectedValue.ToString());
            htAdm.Add("SBankID", ddlBank.SelectedValue.ToString());
            htAdm.Add("SBAccNo", txtBankAcc.Text.Trim());
            htAdm.Add("SBIFSCCode", txtIFSCCode.Text.Trim());
            htAdm.Add("MOI", txtMediumInstruction.Text.Trim());
            htAdm.Add("TOD", txtDisability.Text.Trim());
            htAdm.Add("AdoptedChild", ddlAdoptedChild.SelectedValue.ToString());
            htAdm.Add("SubjectsStudied", txtSubjectStudies.Text.Trim());
            /***********************************Insert***********************************/
            int nStudentID = objSms.GetExecuteQueryWithReturnID("USP_tblAdmission", htAdm);
            if (nStudentID > 0)
            {
                try
                {
                    // Age is calculated for the new record only when a date of birth was entered.
                    if (txtDateOfBirth.Text != null && txtDateOfBirth.Text != string.Empty)
                    {
                        CalculateAge(nStudentID);
                    }

                }
                catch (Exception x1)
                {
                    // A failure in CalculateAge shows its message but does not undo the saved
                    // record; the success message and SMS still follow.
                    lblMessage.Text = x1.Message;
                }
                // Copies the father's mobile into the SMS alert box so the form shows the same
                // fallback that was saved.
                if (txtSMSALERT.Text == null || txtSMSALERT.Text == "")
                {
                    txtSMSALERT.Text = txtFatherMobNo.Text;
                }
                lblCopyMss.ForeColor = Color.Green;
                lblCopyMss.Text = "Record Saved Successfully";
                // The SMS uses the new student ID, the trimmed full name and the father's mobile
                // number, not the SMS alert value.
                SendSMS(nStudentID.ToString(), txtFirstName.Text.ToString().Trim() + " " + txtLastName.Text.ToString().Trim(), txtFatherMobNo.Text.ToString().Trim());
                // Rebinds the main grid so the new record appears in it.
                BindMainGrid();
            }
            else
            {
                lblCopyMss.ForeColor = Color.Red;
                lblCopyMss.Text = "Admission No already in use. Try other one!";
            }

        }
        else
        {
            lblCopyMss.ForeColor = Color.Red;
            lblCopyMss.Text = "Please Select atleast one document !";
        }
        // Drops the local references to the service client and the parameter table.
        objSms = null;
        htAdm = null;
    }

    /// <summary>
    /// A different target branch needs its own class list, so the copy class dropdown is rebound.
    /// </summary>
    protected void ddlBranchNameCopyTo_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindCopyClass();
    }

    /// <summary>
    /// Rebinds the summary or the subject result grid to match the history dropdown; other dropdown
    /// values rebind nothing.
    /// </summary>
    protected void rbMarks_CheckedChanged(object sender, EventArgs e)
    {
        if (ddlStudentHistorySearch.SelectedValue.ToString() == "RESULT SUMMARY")
        {
            BindResultHistory();
        }
        else if (ddlStudentHistorySearch.SelectedValue.ToString() == "RESULT SUBJECT")
        {
            BindSubjectResultHistory();
        }
        // After the postback, a startup script reopens the tab named in txtTabHidden;
        // JavaScriptStringEncode escapes that text inside the quoted argument.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }

    /// <summary>
    /// Same as the marks handler: rebinds whichever history grid is selected and then reopens the
    /// current tab.
    /// </summary>
    protected void rbGrade_CheckedChanged(object sender, EventArgs e)
    {
        if (ddlStudentHistorySearch.SelectedValue.ToString() == "RESULT SUMMARY")
        {
            BindResultHistory();
        }
        else if (ddlStudentHistorySearch.SelectedValue.ToString() == "RESULT SUBJECT")
        {
            BindSubjectResultHistory();
        }
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }

    /// <summary>
    /// Opens the admission info report only when an admission number is entered; otherwise the
    /// click does nothing.
    /// </summary>
    protected void btnPrintInfo_Click(object sender, EventArgs e)
    {
        if (txtAdmissionNo.Text.ToString().Trim() != "" && txtAdmissionNo.Text.ToString().Trim() != null)
        {
            // Passes false to Response.Redirect, so the current request is not ended by an abort
            // and the rest of the page lifecycle still runs.
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AdmissionInfo&BranchID=" + ddlBranchID.SelectedValue.ToString() + "&StuAdmnNo=" + txtAdmissionNo.Text.ToString().Trim(), false);
        }
    }

    /// <summary>
    /// Switching to this option rebinds the main grid.
    /// </summary>
    protected void rbNormal_CheckedChanged(object sender, EventArgs e)
    {
        BindMainGrid();
    }
}
