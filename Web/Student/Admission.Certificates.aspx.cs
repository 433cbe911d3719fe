/*
 * Runs the server side of an admission page: it adapts labels and buttons to the institution type,
 * fills cascading dropdowns for class and city, shows transport pickup and drop timings, and
 * maintains a grid of certificates attached to one admission record. Every lookup or write builds
 * a Hashtable of parameters keyed by an "Identity" action name and sends it through
 * SmsServicesClient to a stored procedure, so the procedure name and Identity string together pick
 * the operation. The current admission ID in ViewState["ID"] and the financial year in
 * Session["FY"] are shared by the certificate methods and must be set before they run. A
 * certificate's valid-till date is derived from its issue date and the category settings that
 * CheckCertificate stores in hidden fields. Most handlers end by registering OnClickLbrad with the
 * value of txtTabHidden so the client script runs again after the postback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebService;
using System.Drawing;
using System.Security.Cryptography;
using System.IO;
using System.Net.Http;
using Newtonsoft.Json;

public partial class Student_Admission : System.Web.UI.Page
{
    /// <summary>
    /// Holds the BranchType text from the first row returned by GetInstututionType; it is reset to
    /// empty at the start of each call, so it stays empty when no row comes back.
    /// </summary>
    string Branchtype = string.Empty;
    #region Get Branch Type
    /// <summary>
    /// Reads the branch type and relabels the form. "School" and "College" each set their own
    /// captions, visibility of divAcademic and which print button shows; any other value, or no
    /// rows at all, leaves the controls as they were. The value is also copied into the
    /// lblInstututeType hidden field so the client side can read it.
    /// </summary>
    protected void GetInstututionType()
    {
        Branchtype = string.Empty;
        SmsServicesClient ssc = new SmsServicesClient();
        Hashtable htParm = new Hashtable();
        DataTable dt = new DataTable();
        htParm.Add("Identity", "GetBranchType");
        dt = ssc.GetTable("USP_masterBindData", htParm);
        if (dt.Rows.Count > 0)
        {
            Branchtype = dt.Rows[0]["BranchType"].ToString();
            // Only the first row is used, even if the procedure returns several.
            lblInstututeType.Value = dt.Rows[0]["BranchType"].ToString();
            //If School
            if (dt.Rows[0]["BranchType"].ToString() == "School")
            {
                lblProgram.Text = "Group";
                lblStrim.Text = "Stream";
                lblCity.Text = "City";
                lblPCity.Text = "City";
                divAcademic.Visible = false;
                btnPrintFormC.Visible = false;
                btnPrintForm.Visible = true;
                Label14.Text = "2. Father Aadharcard";
                Label15.Text = "3. Mother Aadharcard";
                Label16.Text = "4. Income Certificate";
                Label17.Text = "5. Date of Birth Proof";
                Label24.Text = "6. Migration Certificate";
                Label25.Text = "7. Caste Certificate";
                Label26.Text = "8. Aadhar Card";
                Label20.Text = "9. Address Proof 1";
                Label21.Text = "10. Address Proof 2";
            }
            //If College
            else if (dt.Rows[0]["BranchType"].ToString() == "College")
            {
                lblProgram.Text = "Program";
                lblStrim.Text = "Specialization";
                lblCity.Text = "District";
                lblPCity.Text = "District";
                divAcademic.Visible = true;
                btnPrintFormC.Visible = true;
                btnPrintForm.Visible = false;
                Label14.Text = "2. 10TH Marksheet";
                Label15.Text = "3. 12TH Marksheet";
                Label16.Text = "4. Diploma/6Th Semester G.T.DMC (For LEET)";
                Label17.Text = "5. Graduate Final G.T.DMC (For MBA)";
                Label24.Text = "6. Residence Certificate";
                Label25.Text = "7. Family ID(Only For Haryana Student)";
                Label26.Text = "8. Student Aadhar Card";
                Label20.Text = "9. Caste Certificate";
                Label21.Text = "10. Migration Certificate";
            }
        }
    }
    #endregion



    #region Pick
    /// <summary>
    /// Looks up the arrival time and driver for the chosen pickup route and stand in the current
    /// financial year. When rows come back, the first row's ArrivalTime and EmpName fill the text
    /// box and label; when none come back, a popup message is written into lblMessage instead.
    /// </summary>
    protected void ddlPickRoute_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Both message labels are hidden first, so a message from an earlier postback does not
        // stay on screen.
        lblMessage.Style.Add("display", "none"); lblSearchMeassage.Style.Add("display", "none");
        try
        {
            SmsServicesClient ssc = new SmsServicesClient();
            Hashtable htParm = new Hashtable();
            DataTable dt = new DataTable();
            htParm.Add("FY", Session["FY"]);
            htParm.Add("RouteID", ddlPickRoute.SelectedValue);
            htParm.Add("StandID", ddlPickStand.SelectedValue);
            htParm.Add("Identity", "PickArrivalTime");
            dt = ssc.GetTable("USP_masterBindData", htParm);
            if (dt.Rows.Count > 0)
            {
                lblPickTime.Visible = true; Label19.Visible = true;
                txtPickTime.Text = dt.Rows[0]["ArrivalTime"].ToString();
                lblPickDriver.Text = dt.Rows[0]["EmpName"].ToString();
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Please Select Pick Route......</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            ssc = null; htParm = null; dt = null;
        }
        catch (Exception ex)
        {
            // Any exception from the service call is shown as plain text in lblMessage rather than
            // passed up.
            lblMessage.Text = ex.Message;
        }
        // The value is passed through JavaScriptStringEncode so that quotes in txtTabHidden cannot
        // end the single-quoted script argument early.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }

    #endregion
    #region Drop
    /// <summary>
    /// Same lookup as the pickup handler, but reads the drop route and drop stand and fills the
    /// drop time and drop driver; it sends the same "PickArrivalTime" Identity, so the procedure
    /// tells the cases apart only by route and stand.
    /// </summary>
    protected void ddlDropRoute_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none"); lblSearchMeassage.Style.Add("display", "none");
        try
        {
            SmsServicesClient ssc = new SmsServicesClient();
            Hashtable htParm = new Hashtable();
            DataTable dt = new DataTable();
            htParm.Add("FY", Session["FY"]);
            htParm.Add("RouteID", ddlDropRoute.SelectedValue);
            htParm.Add("StandID", ddlDropStand.SelectedValue);
            htParm.Add("Identity", "PickArrivalTime");
            dt = ssc.GetTable("USP_masterBindData", htParm);
            if (dt.Rows.Count > 0)
            {
                lblDropTime.Visible = true;
                Label19.Visible = true;
                lblDropTime.Visible = true;
                txtDropTime.Text = dt.Rows[0]["ArrivalTime"].ToString();
                lblDropDriver.Text = dt.Rows[0]["EmpName"].ToString();
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Please Select Pick Route.......</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            ssc = null; htParm = null; dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }

    #endregion
    #region Drop Down Selected Index Change
    #region Pick
    /// <summary>
    /// Changing the admission program reloads the class list for that program and then the stream
    /// list, in that order.
    /// </summary>
    protected void ddlProgram_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClssAdmitClassGroup();
        BindStreamGropBase();
        lblMessage.Style.Add("display", "none"); lblSearchMeassage.Style.Add("display", "none");
    }
    /// <summary>
    /// Reloads only the current-class list when the current program changes.
    /// </summary>
    protected void ddlCurProgram_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClassCurClassGroup();
        lblMessage.Style.Add("display", "none"); lblSearchMeassage.Style.Add("display", "none");
    }
    /// <summary>
    /// Binds ddlClass to the classes for the selected branch and program. A "Select" row with ID
    /// "0" is inserted at position 0 so the list starts with no real class chosen; a handler
    /// reading ddlClass sees "0" until the user picks one.
    /// </summary>
    public void BindClssAdmitClassGroup()
    {
        SmsServicesClient ssc = new SmsServicesClient();
        Hashtable htParm = new Hashtable();
        DataTable dt = new DataTable();
        htParm.Add("Identity", "mstBindClassGroupWise");
        htParm.Add("BranchID", ddlBranchID.SelectedValue);
        htParm.Add("ClassGroupID", ddlProgram.SelectedValue);
        dt = ssc.GetTable("USP_masterBindData", htParm);
        DataRow dr = dt.NewRow();
        dr["Class"] = "Select";
        dr["ID"] = "0"; dt.Rows.InsertAt(dr, 0);
        ddlClass.DataSource = dt;
        ddlClass.DataTextField = "Class";
        ddlClass.DataValueField = "ID";
        ddlClass.DataBind();
        ssc = null; dt = null; htParm = null;
    }
    /// <summary>
    /// Binds ddlCurClass like BindClssAdmitClassGroup but without the "Select" row, so the first
    /// class returned is selected by default and an empty result leaves the list empty.
    /// </summary>
    public void BindClassCurClassGroup()
    {
        SmsServicesClient ssc = new SmsServicesClient();
        Hashtable htParm = new Hashtable();
        DataTable dt = new DataTable();
        htParm.Add("Identity", "mstBindClassGroupWise");
        htParm.Add("BranchID", ddlBranchID.SelectedValue);
        htParm.Add("ClassGroupID", ddlCurProgram.SelectedValue);
        dt = ssc.GetTable("USP_masterBindData", htParm);
        ddlCurClass.DataSource = dt;
        ddlCurClass.DataTextField = "Class";
        ddlCurClass.DataValueField = "ID";
        ddlCurClass.DataBind();
        ssc = null; dt = null; htParm = null;
    }
    #endregion
    /// <summary>
    /// Fills the correspondence city list for the state in ddlState, led by a "Select" row with ID
    /// "0". Any exception is caught and dropped, so on failure the list keeps whatever it held
    /// before and no message is shown.
    /// </summary>
    private void BindCCity()
    {
        try
        {
            SmsServicesClient ssc = new SmsServicesClient();
            Hashtable htParm = new Hashtable();
            DataTable dt = new DataTable();
            htParm.Add("Identity", "mstBindDDStateWise");
            htParm.Add("StateID", ddlState.SelectedValue);
            htParm.Add("TableName", "City");
            dt = ssc.GetTable("Usp_MasterBindData", htParm);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlCity.DataSource = dt;
            ddlCity.DataTextField = "FullName";
            ddlCity.DataValueField = "ID";
            ddlCity.DataBind();
            ssc = null; htParm = null; dt = null;

        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Does the same as BindCCity for the permanent address, reading ddlPState and binding
    /// ddlPCity; failures are also dropped silently.
    /// </summary>
    private void BindPCity()
    {
        try
        {
            SmsServicesClient ssc = new SmsServicesClient();
            Hashtable htParm = new Hashtable();
            DataTable dt = new DataTable();
            htParm.Add("Identity", "mstBindDDStateWise");
            htParm.Add("StateID", ddlPState.SelectedValue);
            htParm.Add("TableName", "City");
            dt = ssc.GetTable("Usp_MasterBindData", htParm);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlPCity.DataSource = dt;
            ddlPCity.DataTextField = "FullName";
            ddlPCity.DataValueField = "ID";
            ddlPCity.DataBind();
            ssc = null; htParm = null; dt = null;

        }
        catch (Exception)
        {
        }
    }
    protected void ddlPState_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindPCity(); lblMessage.Style.Add("display", "none"); lblSearchMeassage.Style.Add("display", "none");
    }
    protected void ddlState_SelectedIndexChanged(object sender, EventArgs e)
    {

        BindCCity(); lblMessage.Style.Add("display", "none"); lblSearchMeassage.Style.Add("display", "none"); lblSearchMeassage.Style.Add("display", "none");
    }
    #endregion
    /// <summary>
    /// Switches the signature document from view mode to upload mode by showing file_Doc1 and
    /// hiding both the view link and this edit button. The nine handlers after it do the same for
    /// file_Doc2 to file_Doc10, each paired with its own view and edit controls, and all pass the
    /// fixed value 'rad7' to OnClickLbrad instead of txtTabHidden.
    /// </summary>
    protected void editSign_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none"); lblSearchMeassage.Style.Add("display", "none");
        file_Doc1.Visible = true; viewSign.Visible = false; editSign.Visible = false;
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('rad7');", true);
    }
    protected void editTenMark_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none"); lblSearchMeassage.Style.Add("display", "none");
        file_Doc2.Visible = true; viewTenMark.Visible = false; editTenMark.Visible = false;
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('rad7');", true);
    }
    protected void editTwel_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none"); lblSearchMeassage.Style.Add("display", "none");
        file_Doc3.Visible = true; viewTwel.Visible = false; editTwel.Visible = false;
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('rad7');", true);
    }
    protected void editDiploma_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none"); lblSearchMeassage.Style.Add("display", "none");
        file_Doc4.Visible = true; viewDiploma.Visible = false; editDiploma.Visible = false;
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('rad7');", true);
    }
    protected void editGrad_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none"); lblSearchMeassage.Style.Add("display", "none");
        file_Doc5.Visible = true; viewGrad.Visible = false; editGrad.Visible = false;
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('rad7');", true);
    }
    protected void editMC_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none"); lblSearchMeassage.Style.Add("display", "none");
        file_Doc6.Visible = true; viewMC.Visible = false; editMC.Visible = false;
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('rad7');", true);
    }
    protected void editCC_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none"); lblSearchMeassage.Style.Add("display", "none");
        file_Doc7.Visible = true; viewCC.Visible = false; editCC.Visible = false;
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('rad7');", true);
    }
    protected void editAadhaar_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none"); lblSearchMeassage.Style.Add("display", "none");
        file_Doc8.Visible = true; viewAadhaar.Visible = false; editAadhaar.Visible = false;
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('rad7');", true);
    }
    protected void editaddressproof1_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none"); lblSearchMeassage.Style.Add("display", "none");
        file_Doc9.Visible = true; viewaddressproof1.Visible = false; editaddressproof1.Visible = false;
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('rad7');", true);
    }
    protected void editaddressproof2_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none"); lblSearchMeassage.Style.Add("display", "none");
        file_Doc10.Visible = true; viewaddressproof2.Visible = false; editaddressproof2.Visible = false;
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('rad7');", true);
    }
    /// <summary>
    /// Opens the report viewer for the admission form only when the admission number is not blank;
    /// otherwise nothing happens.
    /// </summary>
    protected void btnPrintFormC_Click(object sender, EventArgs e)
    {
        if ((txtAdmissionNo.Text.Trim() != "") && (txtAdmissionNo.Text.Trim() != null))
        {
            string serviceUrl = HttpContext.Current.Request.Url.Authority;
            // Passing false lets the rest of the page lifecycle finish instead of stopping the
            // response at once.
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AdmissionForm2&StuAdmnNo=" + txtAdmissionNo.Text.Trim(), false);

        }
    }
    /// <summary>
    /// Returns the text found between each pair of braces, in order. The lazy .*? stops at the
    /// first closing brace, so "a{x}b{y}" gives ["x", "y"] and "{a{b}}" gives ["a{b"]; text without
    /// braces gives an empty list.
    /// </summary>
    private static List<string> ExtractData(string input)
    {
        List<string> dataList = new List<string>();

        // Define the regex pattern to match data within {}
        Regex regex = new Regex(@"\{(.*?)\}");

        // Find all matches in the input string
        MatchCollection matches = regex.Matches(input);

        foreach (Match match in matches)
        {
            // Extract data inside {}
            dataList.Add(match.Groups[1].Value);
        }

        return dataList;
    }
    /// <summary>
    /// Recomputes the valid-till date whenever the issue date text changes; this is the only
    /// handler shown that triggers that calculation.
    /// </summary>
    protected void txtIssueDate_TextChanged(object sender, EventArgs e)
    {
        GetValidTillDate();
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }
    /// <summary>
    /// Sets txtValidTill from txtIssueDate and the validity length in lblValidfor, both filled by
    /// CheckCertificate. If the category does not require a certificate (lblIsCRequired is not
    /// "1"), both date boxes are cleared. A validity of zero or less, or an empty issue date or
    /// validity, clears only the valid-till box. A non-numeric lblValidfor makes Convert.ToInt32
    /// throw, and this method does not catch it.
    /// </summary>
    public void GetValidTillDate()
    {
        if (lblIsCRequired.Value.ToString() == "1")
        {
            if (txtIssueDate.Text != "" && lblValidfor.Value.ToString() != "")
            {
                if (Convert.ToInt32(lblValidfor.Value.ToString()) > 0)
                {
                    // Get the issue date and the validity period in months
                    string issueDateString = txtIssueDate.Text;
                    string validyears = lblValidfor.Value.ToString();

                    // Try to parse the issue date string to a DateTime object

                    DateTime issueDate;
                    // The issue date must be exactly dd/MM/yyyy; if parsing fails, no branch runs
                    // and txtValidTill keeps its previous text.
                    if (DateTime.TryParseExact(issueDateString, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out issueDate))
                    {

                        // Convert the validity period to int and calculate the ValidTill date
                        int months = int.Parse(validyears);
                        // The certificate is valid for the given number of months, ending the day
                        // before the same day-of-month. For example, an issue on the 15th with 12
                        // months gives the 14th of the same month one year later. AddMonths clamps
                        // to the month's last day, so an issue on the 31st with 1 month moves to
                        // the last day of a shorter next month, and then one more day is taken
                        // off.
                        DateTime validTillDate = issueDate.AddMonths(months).AddDays(-1);

                        // Format ValidTillDate in dd/MM/yyyy format
                        string ValidTillDate = validTillDate.ToString("dd/MM/yyyy");

                        // Set txtValidTill.Text to the formatted date
                        txtValidTill.Text = ValidTillDate;
                    }
                }
                else
                {
                    txtValidTill.Text = string.Empty;
                }
            }
            else
            {
                txtValidTill.Text = string.Empty;
            }

        }
        else
        {
            txtIssueDate.Text = string.Empty;
            txtValidTill.Text = string.Empty;
        }
    }
    #region Certificate
    /// <summary>
    /// Saves the certificate form either as a new row or as an edit, chosen by the button's
    /// caption: "Save" inserts and "Update" (set by GetCertificateData) updates the row whose ID is
    /// in lblCertificateID. Any uploaded file is handled before either branch, and an empty DocUrl
    /// is sent when no file was chosen. A missing ViewState["ID"] or Session["FY"] throws inside
    /// the try, and the message appears in lblMessage.
    /// </summary>
    protected void btnSaveCertificate_Click(object sender, EventArgs e)
    {
        try
        {
            string doc3Url = "";
            // doc3Url stays an empty string unless a file was posted with this request.
            if (UploadCertificate.HasFile)
            {
                doc3Url = FTPUpload("Certificate");
            }

            if (btnSaveCertificate.Text == "Save")
            {
                SmsServicesClient ssc = new SmsServicesClient();
                Hashtable htParm = new Hashtable();
                htParm.Add("Identity", "InsertCertificate");
                htParm
                .Add("CertificateNo", TxtCertificate.Text.Trim());
                htParm.Add("ValidTill", txtValidTill.Text.Trim());
                htParm.Add("IssueDate", txtIssueDate.Text.Trim());
                htParm.Add("AdmissionCategoryID", ddlAdmissionCategory.SelectedValue);
                htParm.Add("Remarks", TxtRemarks.Text.Trim());
                htParm.Add("DocUrl", doc3Url.ToString().Trim());
                htParm.Add("AdmissionID", this.ViewState["ID"].ToString().Trim());
                htParm
                .Add("ReceivedDate", txtRecivedDate.Text.Trim());
                htParm.Add("AnnualIncome", txtAnnualIncome.Text.Trim());
                htParm.Add("OrderCount", ddlCertificateCount.SelectedValue.Trim());
                htParm.Add("FY", Session["FY"].ToString().Trim());
                // A positive return is taken as success; zero or less leaves the form as it is so
                // the user can correct and resubmit.
                int chk = ssc.GetExecuteQuery("USP_tblAdmission", htParm);

                if (chk > 0)
                {
                    GridCertificate();

                }
                ssc = null; htParm = null;
            }
            else if (btnSaveCertificate.Text == "Update")
            {
                SmsServicesClient ssc = new SmsServicesClient();
                Hashtable htParm = new Hashtable();
                htParm.Add("Identity", "UpdateCertificate");
                htParm.Add("ID", lblCertificateID.Value);
                htParm
                .Add("CertificateNo", TxtCertificate.Text.Trim());
                htParm.Add("ValidTill", txtValidTill.Text.Trim());
                htParm.Add("IssueDate", txtIssueDate.Text.Trim());
                htParm.Add("AdmissionCategoryID", ddlAdmissionCategory.SelectedValue);
                htParm.Add("Remarks", TxtRemarks.Text.Trim());
                htParm.Add("DocUrl", doc3Url.ToString().Trim());
                htParm.Add("AdmissionID", this.ViewState["ID"].ToString().Trim());
                htParm.Add("FY", Session["FY"].ToString().Trim());
                htParm
                .Add("ReceivedDate", txtRecivedDate.Text.Trim());
                htParm.Add("AnnualIncome", txtAnnualIncome.Text.Trim());
                htParm.Add("OrderCount", ddlCertificateCount.SelectedValue.Trim());
                int chk = ssc.GetExecuteQuery("USP_tblAdmission", htParm);
                // The button returns to insert mode only after a successful update; a failed
                // update leaves it on "Update" so the same row can be tried again.
                if (chk > 0) btnSaveCertificate.Text = "Save";

                if (chk > 0)
                {
                    GridCertificate();

                }
                ssc = null; htParm = null;
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }
    /// <summary>
    /// Rebinds the certificate grid for the current admission without touching the form fields.
    /// GetCertificateData needs this version because GridCertificate would clear the fields it has
    /// just filled.
    /// </summary>
    public void GridCertificate2()
    {
        try
        {
            SmsServicesClient ssc = new SmsServicesClient();
            Hashtable htParm = new Hashtable();
            DataTable dt = new DataTable();

            htParm.Add("Identity", "GridBindCertificate");
            // Convert.ToInt32 turns a missing ViewState["ID"] into 0 instead of throwing, so the
            // grid is queried for ID 0.
            htParm.Add("ID", Convert.ToInt32(this.ViewState["ID"]));
            dt = ssc.GetTable("USP_tblAdmission", htParm);

            if (dt.Rows.Count > 0)
            {
                gridCertificate.DataSource = dt;
                gridCertificate.DataBind();
            }
            else
            {
                // Binding a null source clears the old rows, so a deleted last certificate does
                // not stay visible.
                gridCertificate.DataSource = null;
                gridCertificate.DataBind();
            }
            ssc = null;
            htParm = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Rebinds the certificate grid and, in both branches, resets the entry form: text boxes, the
    /// hidden certificate ID, and the count list back to its first item. It is called after a
    /// successful save, update or delete, so the form is ready for the next entry.
    /// </summary>
    public void GridCertificate()
    {
        try
        {
            SmsServicesClient ssc = new SmsServicesClient();
            Hashtable htParm = new Hashtable();
            DataTable dt = new DataTable();

            htParm.Add("Identity", "GridBindCertificate");
            htParm.Add("ID", Convert.ToInt32(this.ViewState["ID"]));
            dt = ssc.GetTable("USP_tblAdmission", htParm);

            if (dt.Rows.Count > 0)
            {
                gridCertificate.DataSource = dt;
                gridCertificate.DataBind();
                TxtCertificate.Text = string.Empty;
                txtIssueDate.Text = string.Empty;
                txtValidTill.Text = string.Empty;
                TxtRemarks.Text = string.Empty;
                lblCertificateID.Value = string.Empty;
                txtRecivedDate.Text = string.Empty;
                txtAnnualIncome.Text = string.Empty;
                ddlCertificateCount.SelectedIndex = 0;
            }
            else
            {
                gridCertificate.DataSource = null;
                gridCertificate.DataBind();
                TxtCertificate.Text = string.Empty;
                txtIssueDate.Text = string.Empty;
                txtValidTill.Text = string.Empty;
                TxtRemarks.Text = string.Empty;
                lblCertificateID.Value = string.Empty;
                txtRecivedDate.Text = string.Empty;
                txtAnnualIncome.Text = string.Empty;
                ddlCertificateCount.SelectedIndex = 0;
            }
            ssc = null;
            htParm = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Handles the grid's row buttons, where CommandArgument holds the certificate ID. "Edits"
    /// opens the popup made of the light and fade elements and loads that row into the form.
    /// "Deletes" deletes the row only when ViewState["UDELETE"] is "True", and shows a permission
    /// message otherwise. A non-numeric argument throws from Convert.ToInt32, which this handler
    /// does not catch.
    /// </summary>
    protected void gridCertificate_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
            string userid = e.CommandArgument.ToString();
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            GetCertificateData(Convert.ToInt32(userid));
            lblMessage.Style.Add("display", "none");
            ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
        }
        if (e.CommandName == "Deletes")
        {

            lblMessage.Style.Add("display", "block");

            // ViewState["UDELETE"] must be set before any delete command; if it is missing,
            // ToString throws here.
            if (this.ViewState["UDELETE"].ToString() == "True")
            {

                string coID = e.CommandArgument.ToString();
                DeleteCertificate(Convert.ToInt32(coID));
            }
            else
            {
                lblSearchMeassage.Style.Add("display", "block");
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

            ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
        }
    }
    /// <summary>
    /// Loads one certificate by ID into the form, rebinds the grid without clearing the form, and
    /// switches the save button to "Update" so the next save updates this row. If no row is found,
    /// the form and the button stay unchanged.
    /// </summary>
    private void GetCertificateData(int AID)
    {
        try
        {
            lblSearchMeassage.Style.Add("display", "none");
            SmsServicesClient ssc = new SmsServicesClient();
            Hashtable htParm = new Hashtable();
            DataSet ds = new DataSet();
            htParm.Add("ID", AID);
            htParm.Add("Identity", "GetCertificateData");
            htParm.Add("BranchID", ddlSerachBranch.SelectedValue);
            htParm.Add("FY", Session["FY"]);
            ds = ssc.GetDataset("USP_tblAdmission", htParm);
            if (ds.Tables[0].Rows.Count > 0)
            {
                lblCertificateID.Value = ds.Tables[0].Rows[0]["ID"].ToString();
                TxtCertificate.Text = ds.Tables[0].Rows[0]["CertificateNo"].ToString();
                txtIssueDate.Text = ds.Tables[0].Rows[0]["IssueDate"].ToString();
                txtValidTill.Text = ds.Tables[0].Rows[0]["ValidTill"].ToString();
                txtRecivedDate.Text = ds.Tables[0].Rows[0]["ReceivedDate"].ToString();
                txtAnnualIncome.Text = ds.Tables[0].Rows[0]["AnnualIncome"].ToString();
                TxtRemarks.Text = ds.Tables[0].Rows[0]["Remarks"].ToString();
                // Setting SelectedValue to a value not in the list throws, so the fields already
                // set above stay filled but the grid refresh and the "Update" caption below are
                // skipped; the error appears in lblMessage.
                ddlCertificateCount.SelectedValue = ds.Tables[0].Rows[0]["OrderCount"].ToString();
                GridCertificate2();
                btnSaveCertificate.Text = "Update";
            }
            ssc = null; htParm = null; ds = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fetches the selected admission category's IsRequired flag and Validfor month count into
    /// hidden fields, which GetValidTillDate reads later. If the category returns no row, the
    /// values from the last category stay in place. The valid-till date is not recalculated here.
    /// </summary>
    private void CheckCertificate()
    {
        try
        {
            lblSearchMeassage.Style.Add("display", "none");
            SmsServicesClient ssc = new SmsServicesClient();
            Hashtable htParm = new Hashtable();
            DataSet ds = new DataSet();
            htParm.Add("ID", ddlAdmissionCategory.SelectedValue);
            htParm.Add("Identity", "GetAdmissionCategoryData");
            ds = ssc.GetDataset("USP_tblAdmission", htParm);
            if (ds.Tables[0].Rows.Count > 0)
            {
                lblIsCRequired.Value = ds.Tables[0].Rows[0]["IsRequired"].ToString();
                lblValidfor.Value = ds.Tables[0].Rows[0]["Validfor"].ToString();

            }
            ssc = null; htParm = null; ds = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Deletes a certificate by ID for the current financial year. A positive result shows a
    /// success popup and rebinds the grid with a cleared form; zero shows the in-use message. In
    /// every branch a script hides lblSearchMeassage after 3000 milliseconds.
    /// </summary>
    private void DeleteCertificate(int AID)
    {
        try
        {
            SmsServicesClient ssc = new SmsServicesClient();
            Hashtable htParm = new Hashtable();
            htParm.Add("Identity", "DeleteCertificate");
            htParm.Add("FY", Session["FY"]);
            htParm.Add("ID", AID);
            int result = ssc.GetExecuteQuery("USP_tblAdmission", htParm);
            if (result > 0)
            {
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                // The element is found by ClientID, since ASP.NET can render the label under a
                // different ID than its server name.
                ScriptManager.RegisterStartupScript(this, this.GetType(), "script", "window.setTimeout(function() { document.getElementById('" + lblSearchMeassage.ClientID + "').style.display = 'none' },3000);", true);
                GridCertificate();
            }
            else
            {
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Record already used in Attendance/Fee.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                ScriptManager.RegisterStartupScript(this, this.GetType(), "script", "window.setTimeout(function() { document.getElementById('" + lblSearchMeassage.ClientID + "').style.display = 'none' },3000);", true);

            }
            ssc = null;
            htParm = null;
        }
        catch (Exception ex)
        {
            // Exception text is shown in red in the same label and is hidden by the same
            // three-second timer.
            lblSearchMeassage.ForeColor = Color.Red; lblSearchMeassage.Text = ex.Message;
            ScriptManager.RegisterStartupScript(this, this.GetType(), "script", "window.setTimeout(function() { document.getElementById('" + lblSearchMeassage.ClientID + "').style.display = 'none' },3000);", true);
        }
    }
    /// <summary>
    /// Category changes only refresh the hidden IsRequired and Validfor values; the valid-till date
    /// shown is not updated until the issue date changes.
    /// </summary>
    protected void ddlAdmissionCategory_SelectedIndexChanged(object sender, EventArgs e)
    {
        CheckCertificate();
    }
    #endregion
}
