/*
 * Lists admission or student records in a paged, filtered grid, shows a chosen student's history
 * and results, fills branch lists, suggests the next admission and roll numbers, fetches an age
 * for a date of birth, and sends the save button to an add or update path. Every data method
 * builds a Hashtable of named parameters whose "Identity" entry picks the operation. It passes the
 * table with a stored procedure name to WebS.GetTable and binds or reads the returned DataTable.
 * Page state moves through ViewState (TableName, PageNumber, ID, CountRecord, UADD, UEDIT) and
 * Session (FY, Userid). Most failures are caught and their message is shown in a label.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WebService;
using System.Drawing;
public partial class Student_Admission : System.Web.UI.Page
{
    /// <summary>
    /// Gathers every search control into one parameter set and binds the result to grdMainQuick.
    /// ViewState "TableName" must already be set, because calling ToString on a missing entry
    /// throws, and the error text ends up in lblSearchMeassage. If TableName is neither "Student"
    /// nor "Admission", no PageName key is sent.
    /// </summary>
    private void BindMainGrid()
    {
        try
        {
            WebService.SmsServicesClient WebS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "GridBind");
            HshIn.Add("BranchID", ddlSerachBranch.SelectedValue.ToString());
            if (this.ViewState["TableName"].ToString() == "Student")
            {
                HshIn.Add("PageName", "Student");
            }
            else if (this.ViewState["TableName"].ToString() == "Admission")
            {
                HshIn.Add("PageName", "Admission");
            }
            // When rbAll is checked, an empty FY string is sent in place of the session year.
            if (rbAll.Checked)
            {
                HshIn.Add("FY", "");
            }
            else
            {
                HshIn.Add("FY", Session["FY"]);
            }
            // A typed page number wins over the stored one unless the box is empty or "0". Text
            // that is not a number makes Convert.ToInt32 throw, and the catch reports it.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                HshIn.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                // Convert.ToInt32 turns a missing ViewState value (null) into 0.
                HshIn.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }

            // One text box feeds three keys, so a single entry is sent as admission number,
            // student name and prospectus number at once. Which of them match is left to the
            // procedure.
            if (txtSearchAdmissionNo.Text != null && txtSearchAdmissionNo.Text != string.Empty && txtSearchAdmissionNo.Text != "")
            {
                HshIn.Add("AdmissionNo", txtSearchAdmissionNo.Text);
                HshIn.Add("StudentName", txtSearchAdmissionNo.Text);
                HshIn.Add("ProspectusNo", txtSearchAdmissionNo.Text);
            }
            if (txtSearchFatherName.Text != null && txtSearchFatherName.Text != string.Empty && txtSearchFatherName.Text != "")
            {
                HshIn.Add("FatherName", txtSearchFatherName.Text);
                HshIn.Add("MotherName", txtSearchFatherName.Text);
            }
            if (txtSearchMobileNo.Text != null && txtSearchMobileNo.Text != string.Empty && txtSearchMobileNo.Text != "")
            {
                HshIn.Add("FMobileNo", txtSearchMobileNo.Text);
                HshIn.Add("MMobileNo", txtSearchMobileNo.Text);
            }

            // SelectedIndex > 0 skips the first list item, so no class filter is sent while it is
            // selected. The same holds for the section list.
            if (ddlClassSearch.SelectedIndex > 0)
            {
                HshIn.Add("AdmitClassID", Convert.ToInt32(ddlClassSearch.SelectedValue));
            }
            if (ddlSectionSearch.SelectedIndex > 0)
            {
                HshIn.Add("AdmitSectionID", Convert.ToInt32(ddlSectionSearch.SelectedValue));
            }
            // Each status flag is added only when its radio button is checked. Otherwise the key
            // is left out rather than sent as 0.
            if (rbCancel.Checked == true)
            {
                HshIn.Add("Cancel", 1);
            }
            if (rbDropout.Checked == true)
            {
                HshIn.Add("DropOut", 1);
            }
            if (rbLeaving.Checked == true)
            {
                HshIn.Add("Leaving", 1);
            }
            dt = WebS.GetTable("USP_tblAdmission", HshIn);
            if (dt.Rows.Count > 0)
            {
                grdMainQuick.DataSource = dt;
                grdMainQuick.DataBind();
                // The total is read from the "count" column of the first row, not from Rows.Count,
                // so paging can show a total larger than the rows on this page.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // Binding the empty table still clears any rows left from an earlier search. The
                // count label and ViewState are reset to 0.
                grdMainQuick.DataSource = dt;
                grdMainQuick.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
            WebS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads history for the record whose key is in ViewState "ID", with the kind of history taken
    /// from ddlStudentHistorySearch.
    /// </summary>
    private void BindStudentHistory()
    {
        try
        {
            WebService.SmsServicesClient WebS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "StudentHistory");
            HshIn.Add("FY", Session["FY"]);
            HshIn.Add("Type", ddlStudentHistorySearch.SelectedValue.ToString());
            HshIn.Add("ID", this.ViewState["ID"]);
            dt = WebS.GetTable("USP_tblAdmission", HshIn);
            grdStudentHistory.DataSource = dt;
            grdStudentHistory.DataBind();
            WebS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Sends "M" when rbMarks is checked and "G" otherwise, then binds the result to
    /// GrdResultHistory.
    /// </summary>
    private void BindResultHistory()
    {
        try
        {
            WebService.SmsServicesClient WebS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "ResultHistory");
            HshIn.Add("FY", Session["FY"]);
            if (rbMarks.Checked)
            {
                HshIn.Add("Type", "M");
            }
            else
            {
                HshIn.Add("Type", "G");
            }
            HshIn.Add("ID", this.ViewState["ID"]);
            dt = WebS.GetTable("USP_tblAdmission", HshIn);
            GrdResultHistory.DataSource = dt;
            GrdResultHistory.DataBind();
            WebS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Uses the same "M"/"G" choice as BindResultHistory and binds to the same grid, so whichever
    /// of the two runs last decides what the grid shows.
    /// </summary>
    private void BindSubjectResultHistory()
    {
        try
        {
            WebService.SmsServicesClient WebS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("Identity", "ResultHistorySubject");
            HshIn.Add("FY", Session["FY"]);
            if (rbMarks.Checked)
            {
                HshIn.Add("Type", "M");
            }
            else
            {
                HshIn.Add("Type", "G");
            }
            HshIn.Add("ID", this.ViewState["ID"]);
            dt = WebS.GetTable("USP_tblAdmission", HshIn);
            GrdResultHistory.DataSource = dt;
            GrdResultHistory.DataBind();
            WebS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }
    /// <summary>
    /// One query, keyed by the session user, fills both the entry branch list and the search branch
    /// list with the same ShortCode/ID pairs. A missing Session["Userid"] throws, and the catch
    /// shows the message.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient WebS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();
            HshIn.Add("Identity", "BindBranch");
            HshIn.Add("UserID", Session["Userid"].ToString());
            dt = WebS.GetTable("Usp_MasterBindData", HshIn);
            ddlBranchID.DataTextField = "ShortCode";
            ddlBranchID.DataValueField = "ID";
            ddlBranchID.DataSource = dt;
            ddlBranchID.DataBind();
            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dt;
            ddlSerachBranch.DataBind();
            WebS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }
    /// <summary>
    /// The branches offered as copy targets depend on ddlBranchID's current value, so ddlBranchID
    /// must be bound first. An empty selection makes Convert.ToInt32 throw, and the message goes to
    /// lblSearchMeassage.
    /// </summary>
    private void BindCopyBranch()
    {
        try
        {
            WebService.SmsServicesClient WebS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();
            HshIn.Add("Identity", "BindCopyBranch");
            HshIn.Add("BranchID", Convert.ToInt32(ddlBranchID.SelectedValue));
            dt = WebS.GetTable("Usp_MasterBindData", HshIn);
            ddlBranchNameCopyTo.DataTextField = "ShortCode";
            ddlBranchNameCopyTo.DataValueField = "ID";
            ddlBranchNameCopyTo.DataSource = dt;
            ddlBranchNameCopyTo.DataBind();
            WebS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Asks the procedure for the admission number to propose for the selected branch and session
    /// year, and writes it into txtAdmissionNo.
    /// </summary>
    private void FillAdmissionNo()
    {
        try
        {
            WebService.SmsServicesClient WebS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();
            HshIn.Add("Identity", "CheckAdmissionNo");
            HshIn.Add("BranchID", ddlBranchID.SelectedValue.ToString());
            HshIn.Add("FY", Session["FY"]);
            dt = WebS.GetTable("USP_tblAdmission", HshIn);
            if (dt.Rows.Count > 0)
            {
                // A database NULL in the returned row becomes "1", for example for the first
                // admission in a year. If no row comes back at all, the box is left unchanged.
                if (dt.Rows[0]["AdmissionNo"] != null && dt.Rows[0]["AdmissionNo"] != DBNull.Value)
                {
                    txtAdmissionNo.Text = dt.Rows[0]["AdmissionNo"].ToString();
                }
                else if (dt.Rows[0]["AdmissionNo"] == DBNull.Value)
                {
                    txtAdmissionNo.Text = "1";
                }
                else if (txtAdmissionNo.Text == null)
                {
                    txtAdmissionNo.Text = "1";
                }
            }
            WebS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
        // Runs outside the try, so the client tab from txtTabHidden is restored even after an
        // error. JavaScriptStringEncode escapes quotes and backslashes so the value stays inside
        // the single-quoted script argument.
        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }
    /// <summary>
    /// Proposes a roll number for the chosen branch, year, class and section. When class or section
    /// is still on the first list item, a red message is shown and no request is made.
    /// </summary>
    private void FillRollNo()
    {
        try
        {
            if (ddlClass.SelectedIndex > 0)
            {
                if (ddlSection.SelectedIndex > 0)
                {
                    WebService.SmsServicesClient WebS = new WebService.SmsServicesClient();
                    Hashtable HshIn = new Hashtable();
                    DataTable dt = new DataTable();
                    HshIn.Add("Identity", "CheckRollNo");
                    HshIn.Add("BranchID", ddlBranchID.SelectedValue.ToString());
                    HshIn.Add("FY", Session["FY"]);
                    HshIn.Add("AdmitClassID", ddlClass.SelectedValue.ToString());
                    HshIn.Add("AdmitSectionID", ddlSection.SelectedValue.ToString());
                    dt = WebS.GetTable("USP_tblAdmission", HshIn);
                    if (dt.Rows.Count > 0)
                    {
                        // Same rule as for the admission number: NULL becomes "1", and an empty
                        // result leaves txtRollNo as it was.
                        if (dt.Rows[0]["RollNo"] != null && dt.Rows[0]["RollNo"] != DBNull.Value)
                        {
                            txtRollNo.Text = dt.Rows[0]["RollNo"].ToString();
                        }
                        else if (dt.Rows[0]["RollNo"] == DBNull.Value)
                        {
                            txtRollNo.Text = "1";
                        }
                        else if (txtRollNo.Text == null)
                        {
                            txtRollNo.Text = "1";
                        }
                    }
                    WebS = null;
                    HshIn = null;
                    dt = null;
                }
                else
                {
                    lblMessage.ForeColor = Color.Red;
                    lblMessage.Text = "Section must be selected.";
                }
            }
            else
            {
                lblMessage.ForeColor = Color.Red;
                lblMessage.Text = "Class must be selected.";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Sends the record id, branch, session year and the raw date-of-birth text, with no parsing,
    /// under the "SaveAndGetAge" identity.
    /// </summary>
    private void CalculateAge(int id)
    {
        try
        {
            WebService.SmsServicesClient WebS = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();
            HshIn.Add("Identity", "SaveAndGetAge");
            HshIn.Add("ID", id);
            HshIn.Add("BranchID", Convert.ToInt32(ddlBranchID.SelectedValue));
            HshIn.Add("FY", Session["FY"]);
            HshIn.Add("DOB", txtDateOfBirth.Text.Trim());
            dt = WebS.GetTable("USP_tblAdmission", HshIn);
            if (dt.Rows.Count > 0)
            {
                // The "age" column goes into the hidden field hfDOBInWords and the "DOBW" column
                // into txtAge. Nothing changes if no row is returned.
                hfDOBInWords.Value = dt.Rows[0]["age"].ToString();
                txtAge.Text = dt.Rows[0]["DOBW"].ToString();
            }
            WebS = null;
            HshIn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Picks save or update from btnSave's text and the user's add or edit rights held in
    /// ViewState.
    /// </summary>
    protected void BtnSave_Click(object sender, EventArgs e)
    {
        DateTime parsedDate;
        // Only a dd/MM/yyyy date passes; for example "05/03/2010" is accepted and "2010-03-05" is
        // not. The result is written to the response and does not stop the save below.
        if (DateTime.TryParseExact(txtDateOfBirth.Text, "dd/MM/yyyy", null, System.Globalization.DateTimeStyles.None, out parsedDate))
        {
            Response.Write("Date OK");
        }
        else
        {
            Response.Write("Date Not OK");
        }
        try
        {
            // UADD and UEDIT are compared to the string "True". If either entry is missing from
            // ViewState, ToString throws and the catch shows the message.
            if (btnSave.Text == "Save" && (this.ViewState["UADD"].ToString() == "True"))
            {
                // With an empty admission number, the save is skipped and no message is shown.
                if (txtAdmissionNo.Text != null && txtAdmissionNo.Text != string.Empty && txtAdmissionNo.Text != "")
                {
                    SaveStudent();
                }
            }
            else if (btnSave.Text == "Update" && (this.ViewState["UEDIT"].ToString() == "True"))
            {
                UpdateStudent();
            }
            else
            {
                lblMessage.ForeColor = Color.Red;
                lblMessage.Text = "Permission Denied...";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
        // Registered after the try, like in FillAdmissionNo, so the active tab is restored whether
        // the save worked or failed.
        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }
}
