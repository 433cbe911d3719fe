/*
 * Handles the admission page's postbacks: transport pick and drop arrival times, cancelling,
 * dropping out and readmitting a student, switching the history view, and paging the main grid.
 * Every data call goes through WebService.SmsServicesClient with a Hashtable of named values,
 * where the Identity entry names the request sent to the procedure. The page keeps its state in
 * ViewState: UADD holds the permission flag, ID the selected admission, RadioButton the chosen
 * status filter, and PageNumber and CountRecord the paging. Most actions end by calling
 * BindMainGrid so the grid reflects the change.
 */
using System;
using System.Collections;
using System.Data;
using System.Net.Mail;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Student_Admission : System.Web.UI.Page
{
    /// <summary>
    /// Looks up the arrival time for the chosen pick route and stand in the current financial year
    /// from Session. Only the first returned row's ArrivalTime is shown. When no row comes back,
    /// the message label is set without changing its colour.
    /// </summary>
    protected void ddlPickStand_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable htProc = new Hashtable();
            DataTable dtPickArrivalTime = new DataTable();
            htProc.Add("FY", Session["FY"]);
            htProc.Add("RouteID", ddlPickRoute.SelectedValue.ToString());
            htProc.Add("StandID", ddlPickStand.SelectedValue.ToString());
            htProc.Add("Identity", "PickArrivalTime");
            
            // GetTable returns a DataTable. The branch below tests Rows.Count, so an empty table
            // takes the message path.
            dtPickArrivalTime = objService.GetTable("USP_masterBindData", htProc);
            if (dtPickArrivalTime.Rows.Count > 0)
            {
                lblPickTime.Visible = true;                
                txtPickTime.Visible = true;
                txtPickTime.Text = dtPickArrivalTime.Rows[0]["ArrivalTime"].ToString();
            }
            else
            {
                lblMessage.Text = "Please Select Pick Route.......";
            }

            objService = null;
            htProc = null;
            dtPickArrivalTime = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
        // Registered after the try/catch, so it runs on success and on failure alike. It calls
        // OnClickLbrad with the hidden tab value so the browser reopens the same tab after the
        // postback. JavaScriptStringEncode escapes quotes in that value so it cannot end the
        // script string.
        ScriptManager.RegisterStartupScript(this, GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }

    /// <summary>
    /// Mirrors the pick handler but reads the drop route and stand dropdowns and fills the drop
    /// time controls. The request sent is the same PickArrivalTime request.
    /// </summary>
    protected void ddlDropStand_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable htProc = new Hashtable();
            DataTable dtPickArrivalTime = new DataTable();
            htProc.Add("FY", Session["FY"]);
            htProc.Add("RouteID", ddlDropRoute.SelectedValue.ToString());
            htProc.Add("StandID", ddlDropStand.SelectedValue.ToString());
            htProc.Add("Identity", "PickArrivalTime");
            
            dtPickArrivalTime = objService.GetTable("USP_masterBindData", htProc);
            if (dtPickArrivalTime.Rows.Count > 0)
            {
                lblDropTime.Visible = true;                
                txtDropTime.Visible = true;
                txtDropTime.Text = dtPickArrivalTime.Rows[0]["ArrivalTime"].ToString();
            }
            else
            {
                lblMessage.Text = "Please Select Pick Route.......";
            }
           
            objService = null;
            htProc = null;
            dtPickArrivalTime = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
        ScriptManager.RegisterStartupScript(this, GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }

    /// <summary>
    /// The popups are shown and hidden only through the inline display style. The open buttons set
    /// it to block and these close images set it back to none.
    /// </summary>
    protected void imgClosePortlet_Click(object sender, ImageClickEventArgs e)
    {
        POPDropOutForm.Style.Add("display", "none");
    }

    protected void imgClosePortlet1_Click(object sender, ImageClickEventArgs e)
    {
        POPCancelForm.Style.Add("display", "none");
    }

    protected void btnDropout_Click(object sender, EventArgs e)
    {
        POPDropOutForm.Style.Add("display", "block");
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        POPCancelForm.Style.Add("display", "block");
    }

    /// <summary>
    /// Cancels the admission whose key is in ViewState ID, stamped with the logged-in user and the
    /// typed cancel date. The date text is passed as entered. ViewState UADD must already be set,
    /// and only the exact string True allows the change. This handler has no try/catch, so a failed
    /// service call is not caught here.
    /// </summary>
    protected void btnCancelAdmission_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable htProc = new Hashtable();            
            htProc.Add("UserID", Session["UserID"]);
            htProc.Add("ID", ViewState["ID"]);
            htProc.Add("CancelDate", txtCancelDate.Text);
            htProc.Add("Identity", "CancelAdmission");
            
            // A positive row count from GetExecuteQuery is treated as success. Zero or a negative
            // value shows the red failure text.
            int Result = objService.GetExecuteQuery("USP_tblAdmission", htProc);            
            if (Result > 0)
            {
                lblShowCancelMsg.ForeColor = System.Drawing.Color.Green;
                lblShowCancelMsg.Text = "This Student is Cancel";
                BindMainGrid();
            }
            else
            {
                lblShowCancelMsg.ForeColor = System.Drawing.Color.Red;
                lblShowCancelMsg.Text = "This Student is not Cancel";
            }
            
            objService = null;
            htProc = null;
        }
        else
        {
            lblShowCancelMsg.ForeColor = System.Drawing.Color.Red;
            lblShowCancelMsg.Text = "Permission Denied...";
        }
    }

    /// <summary>
    /// Works like the cancel handler but records a dropout. It sends the financial year and the
    /// admission key under the name AdmissionID, with the dropout date text. The result appears in
    /// the dropout popup's own label.
    /// </summary>
    protected void btnDropoutAdmission_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable htProc = new Hashtable();            
            htProc.Add("FY", Session["FY"]);
            htProc.Add("AdmissionID", ViewState["ID"]);
            htProc.Add("DropOutDate", txtDropoutDate.Text);           
            htProc.Add("Identity", "DropoutAdmission");
                        
            int Result = objService.GetExecuteQuery("USP_tblAdmission", htProc);
            if (Result > 0)
            {
                lblShowDropOutMsg.ForeColor = System.Drawing.Color.Green;
                lblShowDropOutMsg.Text = "This Student is DropOut";
                
                BindMainGrid();
            }
            else
            {
                lblShowDropOutMsg.ForeColor = System.Drawing.Color.Red;
                lblShowDropOutMsg.Text = "This Student is not DropOut";
            }
            
            objService = null;
            htProc = null;
        }
        else
        {
            lblShowDropOutMsg.ForeColor = System.Drawing.Color.Red;
            lblShowDropOutMsg.Text = "Permission Denied...";
        }
    }

    /// <summary>
    /// Each status radio button stores its filter name in ViewState RadioButton and rebinds the
    /// grid. btnReAdmit reads that value to decide which readmission to run.
    /// </summary>
    protected void rbLeaving_CheckedChanged(object sender, EventArgs e)
    {
        ViewState["RadioButton"] = "Leaving";
        BindMainGrid();
    }

    protected void rbDropout_CheckedChanged(object sender, EventArgs e)
    {
        ViewState["RadioButton"] = "Dropout";
        BindMainGrid();
    }

    protected void rbCancel_CheckedChanged(object sender, EventArgs e)
    {
        ViewState["RadioButton"] = "Cancel";
        BindMainGrid();
    }

    /// <summary>
    /// The All option rebinds without touching ViewState RadioButton, so the last filter name set
    /// by another radio button stays stored.
    /// </summary>
    protected void rbAll_CheckedChanged(object sender, EventArgs e)
    {
        BindMainGrid();
    }

    /// <summary>
    /// Chooses the readmission by the stored filter. Cancel sends the user and ID, and Dropout
    /// sends the financial year and AdmissionID. Any other filter value, Leaving for example, does
    /// nothing and shows no message. On success the ReAdmit button is hidden and the Dropout and
    /// Cancel buttons return, because the record is active again.
    /// </summary>
    protected void btnReAdmit_Click(object sender, EventArgs e)
    {        
        try
        {
            if (ViewState["UADD"].ToString() == "True")
            {
                // ToString on a missing RadioButton entry throws. The outer catch then puts the
                // exception text in lblMessage.
                if (ViewState["RadioButton"].ToString() == "Cancel")
                {
                    WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
                    Hashtable htProc = new Hashtable();
                    DataTable dtResult = new DataTable();
                    htProc.Add("Identity", "ReadmitCancelAdmission");
                    htProc.Add("UserID", Session["UserID"]);
                    htProc.Add("ID", ViewState["ID"]);
                    
                    int Result = objService.GetExecuteQuery("USP_tblAdmission", htProc);
                    if (Result > 0)
                    {
                        lblMessage.ForeColor = System.Drawing.Color.Green;
                        lblMessage.Text = "This Cancelled Student is readmitted";

                        BindMainGrid();                       
                        btnReAdmit.Visible = false;
                        btnDropout.Visible = true;
                        btnCancel.Visible = true;
                    }
                    else
                    {
                        lblMessage.ForeColor = System.Drawing.Color.Red;
                        lblMessage.Text = "This Cancelled Student is not readmitted";
                    }
                    
                    objService = null;
                    htProc = null;
                    dtResult = null;
                }
                else if (ViewState["RadioButton"].ToString() == "Dropout")
                {
                    WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
                    Hashtable htProc = new Hashtable();
                    DataTable dtResult = new DataTable();
                    htProc.Add("Identity", "ReadmitDropoutAdmission");
                    htProc.Add("FY", Session["FY"]);
                    htProc.Add("AdmissionID", ViewState["ID"]);
                    
                    int Result = objService.GetExecuteQuery("USP_tblAdmission", htProc);
                    if (Result > 0)
                    {
                        lblMessage.ForeColor = System.Drawing.Color.Green;
                        lblMessage.Text = "This DropOut Student is readmitted";

                        BindMainGrid();
                        btnReAdmit.Visible = false;
                        btnDropout.Visible = true;
                        btnCancel.Visible = true;
                    }
                    else
                    {
                        lblMessage.ForeColor = System.Drawing.Color.Red;
                        lblMessage.Text = "This DropOut Student is not readmitted";
                    }

                    objService = null;
                    htProc = null;
                    dtResult = null;
                }
            }

            else
            {
                lblMessage.ForeColor = System.Drawing.Color.Red;
                lblMessage.Text = "Permission Denied...";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }

    }

    /// <summary>
    /// Both result choices use GrdResultHistory and show the marks and grade toggles, differing
    /// only in the bind method called. Any other selection shows grdStudentHistory, hides the
    /// toggles, and binds the general history.
    /// </summary>
    protected void ddlStudentHistorySearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddlStudentHistorySearch.SelectedValue.ToString() == "RESULT SUMMARY")
        {
            grdStudentHistory.Visible = false;
            GrdResultHistory.Visible = true;
            rbMarks.Visible = true;
            rbGrade.Visible = true;
            lblMarks.Visible = true;
            lblGrade.Visible = true;
            BindResultHistory();
        }
        else if (ddlStudentHistorySearch.SelectedValue.ToString() == "RESULT SUBJECT")
        {
            grdStudentHistory.Visible = false;
            GrdResultHistory.Visible = true;
            rbMarks.Visible = true;
            rbGrade.Visible = true;
            lblMarks.Visible = true;
            lblGrade.Visible = true;
            BindSubjectResultHistory();
        }
        else
        {
            GrdResultHistory.Visible = false;
            grdStudentHistory.Visible = true;
            rbMarks.Visible = false;
            rbGrade.Visible = false;
            lblMarks.Visible = false;
            lblGrade.Visible = false;
            BindStudentHistory();
        }
        
        ScriptManager.RegisterStartupScript(this, GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }

    protected void ddlSection_SelectedIndexChanged(object sender, EventArgs e)
    {
        FillRollNo();
    }

    /// <summary>
    /// Refreshes the admission number before reloading classes for the new branch. Convert.ToInt32
    /// needs a numeric SelectedValue, and nothing here catches a FormatException.
    /// </summary>
    protected void ddlBranchID_SelectedIndexChanged(object sender, EventArgs e)
    {
        FillAdmissionNo();
        BindClass(Convert.ToInt32(ddlBranchID.SelectedValue));
    }
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindMainGrid();
        BindClass(Convert.ToInt32(ddlSerachBranch.SelectedValue));
    }

    /// <summary>
    /// Only redirects when an admission number is present after trimming. The false argument lets
    /// the page finish its lifecycle rather than ending the response at once.
    /// </summary>
    protected void btnPrintForm_Click(object sender, EventArgs e)
    {
        if (txtAdmissionNo.Text.ToString().Trim() != "" && txtAdmissionNo.Text.ToString().Trim() != null)
        {
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AdmissionForm&BranchID=" + ddlBranchID.SelectedValue.ToString() + "&StuAdmnNo=" + txtAdmissionNo.Text.ToString().Trim(), false);            
        }
    }

    /// <summary>
    /// Pages hold 10 records. For example, CountRecord 23 gives 2.3, rounded up to 3 pages.
    /// Entering 3 rebinds page 3, while entering 4 fails the comparison and does nothing, with no
    /// message. Non-numeric text makes Convert.ToInt32 throw, and the catch shows that error.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        try
        {
            // The string.Empty and "" tests are the same check. The "0" test stops a jump to page
            // zero.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text!="0")
            {
                double totalPageCount = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(10);
                double Count = Math.Ceiling(totalPageCount);
                if (Count >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblSearchMeassage.Text = string.Empty;
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindMainGrid();
                }
            }
            else
            {
                lblSearchMeassage.ForeColor = System.Drawing.Color.Red;
                lblSearchMeassage.Text="Can't go by Zero(0) or blank text.";
            }
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// PageNumber is kept at 1 or above, so Prev on page 1 does nothing. The typed page box is
    /// cleared so it does not show a stale number.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = (Convert.ToInt32(ViewState["PageNumber"]) - 1);
                BindMainGrid();
            }
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        try
        {
            txtPageNo.Text = string.Empty;            
            // This divides the record count by the current page number and advances only while the
            // rounded result exceeds 10. For example, with CountRecord 45, page 4 gives 11.25,
            // rounded to 12, so it moves to page 5. Page 5 gives 9, so it stops. When PageNumber
            // is missing, Convert gives 0, the division is infinite, and the page becomes 1.
            double totalPageCount = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double Count = Math.Ceiling(totalPageCount);
            if (Count > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindMainGrid();
            }
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Shows msg in a browser alert after the postback. JavaScriptStringEncode keeps quotes in msg
    /// from breaking the script.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string Confirmation = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", Confirmation, true);
    }

    /// <summary>
    /// Fills the branch and class lists before the copy popup becomes visible, so it opens with
    /// current choices.
    /// </summary>
    protected void btnCopyTo_Click(object sender, EventArgs e)
    {
        BindCopyBranch();
        BindCopyClass();

        popCopyTo.Style.Add("display", "block");
    }

    /// <summary>
    /// Clears the copy message and the admission number on close, so reopening the popup starts
    /// empty.
    /// </summary>
    protected void imgCopyTo_Click(object sender, ImageClickEventArgs e)
    {
        lblCopyMss.Text = string.Empty;
        txtAdmnNoCopyTo.Text = string.Empty;
        popCopyTo.Style.Add("display", "none");
    }
}
