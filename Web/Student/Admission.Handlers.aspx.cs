/*
 * Handles the postback events of the student admission page. Choosing a transport mode enables,
 * disables and resets the route, stand, driver and month-selection controls. The cancel, drop-out
 * and re-admit actions send a Hashtable of named parameters, with an Identity key picking the
 * operation, to a stored procedure through WebService.SmsServicesClient. Choosing a history view
 * shows one result panel and fills it. Shared page state lives in ViewState: UADD gates the write
 * actions, ID names the admission, RadioButton picks the re-admit path, and PageNumber and
 * CountRecord drive paging, with BindMainGrid refreshing the list after most changes.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Student_Admission : System.Web.UI.Page
{
    /// <summary>
    /// Sets up the transport section for the chosen mode. "Own" clears all month check boxes,
    /// disables route, stand, pick-drop, private-driver controls and the month grid, shows the time
    /// text boxes in place of the time labels, and clears the selections. "School" enables
    /// everything and calls BindSchDriver without clearing route or stand selections. Any other
    /// value switches to private-driver mode, calls BindPvtDriver and clears the selections.
    /// </summary>
    protected void DdlTransportMode_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Hiding both message labels first keeps a message from an earlier postback from showing
        // again after this one.
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        if (ddlTransportMode.SelectedValue == "Own")
        {
            // Unchecks every month row so no month stays selected once the grid is disabled; rows
            // whose template has no chkMonthChild are skipped by the null check.
            foreach (GridViewRow gvChild in grdMonthName.Rows)
            {
                CheckBox chkSelectRow = ((CheckBox)gvChild.FindControl("chkMonthChild"));

                if (chkSelectRow != null)
                {
                    chkSelectRow.Checked = false;
                }
            }
            // The select-all box is read from HeaderRow, so the grid must already be bound with a
            // header row when "Own" is chosen.
            CheckBox chkSelectRowParent = ((CheckBox)grdMonthName.HeaderRow.FindControl("chkMonthParent"));
            if (chkSelectRowParent.Checked)
            {
                chkSelectRowParent.Checked = false;
            }

            ddlPickRoute.Enabled = false;
            ddlPickStand.Enabled = false;
            ddlDropRoute.Enabled = false;
            ddlDropStand.Enabled = false;
            ddlPickDrop.Enabled = false;
            ddlDropArea.Enabled = true;
            ddlPvtdriver.Enabled = false;
            ddlPresentarea.Enabled = true;
            grdMonthName.Enabled = false;
            lblPickTime.Visible = false;
            txtPickTime.Visible = true;
            lblDropTime.Visible = false;
            txtDropTime.Visible = true;

            // A SelectedIndex of -1 clears each list's selection, so no route, stand or driver
            // chosen under an earlier mode is posted with the form.
            ddlPickRoute.SelectedIndex = -1;
            ddlPickStand.SelectedIndex = -1;
            ddlDropRoute.SelectedIndex = -1;
            ddlDropStand.SelectedIndex = -1;
            ddlPvtdriver.SelectedIndex = -1;
            lblPickDriver.Text = string.Empty;
            lblDropDriver.Text = string.Empty;
        }
        else if (ddlTransportMode.SelectedValue == "School")
        {
            // In school mode the pick and drop driver names appear in the two labels rather than
            // in the private-driver list, so the list is hidden and the labels are emptied before
            // BindSchDriver is called.
            lblDriverType.Text = "Drop Driver";
            ddlPvtdriver.Visible = false;
            lblPickDriver.Visible = true;
            lblDropDriver.Visible = true;
            lblPickDriver.Text = string.Empty;
            lblDropDriver.Text = string.Empty;
            BindSchDriver();

            ddlPresentarea.Enabled = true;
            ddlPickRoute.Enabled = true;
            ddlPickStand.Enabled = true;
            ddlDropArea.Enabled = true;
            ddlPvtdriver.Enabled = true;
            ddlDropRoute.Enabled = true;
            ddlDropStand.Enabled = true;
            ddlPickDrop.Enabled = true;
            grdMonthName.Enabled = true;
        }
        else
        {
            // Every value other than "Own" or "School", an empty one included, takes this branch.
            // Label19 is hidden only here; the other two branches leave its visibility as it was.
            lblDriverType.Text = "Pvt Driver";
            ddlPvtdriver.Visible = true;
            Label19.Visible = false;
            lblPickDriver.Visible = false;
            lblDropDriver.Visible = false;
            lblPickDriver.Text = string.Empty;
            lblDropDriver.Text = string.Empty;

            BindPvtDriver();
            ddlPresentarea.Enabled = true;
            ddlPickRoute.Enabled = true;
            ddlPickStand.Enabled = true;
            ddlDropArea.Enabled = true;
            ddlPvtdriver.Enabled = true;
            ddlDropRoute.Enabled = true;
            ddlDropStand.Enabled = true;
            ddlPickDrop.Enabled = true;
            grdMonthName.Enabled = true;
            // Unlike the School branch, this one clears the route, stand and driver selections
            // after enabling the lists, so the user starts the private-driver setup with nothing
            // picked.
            ddlPickRoute.SelectedIndex = -1;
            ddlPickStand.SelectedIndex = -1;
            ddlDropRoute.SelectedIndex = -1;
            ddlDropStand.SelectedIndex = -1;
            ddlPvtdriver.SelectedIndex = -1;
            lblPickDriver.Text = string.Empty;
            lblDropDriver.Text = string.Empty;
        }
        // Registers a startup script that calls the client function OnClickLbrad with the text of
        // txtTabHidden once the page renders. JavaScriptStringEncode escapes quotes and
        // backslashes so the value stays inside the single-quoted literal.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }
    /// <summary>
    /// A new pick stand refreshes the pick routes through BindPickRoute.
    /// </summary>
    protected void DdlPickStand_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        BindPickRoute();
    }
    /// <summary>
    /// A new drop stand refreshes the drop routes through BindDropRoute, mirroring the pick-stand
    /// handler.
    /// </summary>
    protected void DdlDropStand_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        BindDropRoute();
    }
    /// <summary>
    /// Closes the drop-out popup by styling it hidden on the server; nothing is saved.
    /// </summary>
    protected void ImgClosePortlet_Click(object sender, ImageClickEventArgs e)
    {
        POPDropOutForm.Style.Add("display", "none");
    }
    /// <summary>
    /// Closes the cancel popup the same way, without saving.
    /// </summary>
    protected void ImgClosePortlet1_Click(object sender, ImageClickEventArgs e)
    {
        POPCancelForm.Style.Add("display", "none");
    }
    /// <summary>
    /// Only opens the drop-out popup; the drop-out itself is done by BtnDropoutAdmission_Click. The
    /// popup's result label is hidden so an earlier result does not reappear.
    /// </summary>
    protected void BtnDropout_Click(object sender, EventArgs e)
    {
        POPDropOutForm.Style.Add("display", "block");
        lblShowDropOutMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Only opens the cancel popup; the cancel itself is done by BtnCancelAdmission_Click.
    /// </summary>
    protected void BtnCancel_Click(object sender, EventArgs e)
    {
        POPCancelForm.Style.Add("display", "block");
        lblMessage.Style.Add("display", "none");
        lblCopyMss.Style.Add("display", "none");
    }
    /// <summary>
    /// Cancels the admission whose ID is in ViewState, with the cancel date as typed. ViewState
    /// UADD must already hold a value, since ToString is called on it directly. Only the exact
    /// string "True" allows the call; any other value shows Permission Denied.
    /// </summary>
    protected void BtnCancelAdmission_Click(object sender, EventArgs e)
    {
        if (this.ViewState["UADD"].ToString() == "True")
        {
            WebService.SmsServicesClient smsWebService = new WebService.SmsServicesClient();
            System.Collections.Hashtable htlCancelAdmission = new System.Collections.Hashtable();
            htlCancelAdmission.Add("UserID", Session["UserID"]);
            htlCancelAdmission.Add("ID", this.ViewState["ID"]);
            // FY is passed here as a string, while the drop-out and re-admit calls pass the
            // session object itself.
            htlCancelAdmission.Add("FY", Session["FY"].ToString());
            htlCancelAdmission.Add("CancelDate", txtCancelDate.Text);
            htlCancelAdmission.Add("Identity", "CancelAdmission");            
            // Only a result above zero counts as success and reloads the grid; 0 or a negative
            // value shows the failure box.
            int result = smsWebService.GetExecuteQuery("USP_tblAdmission", htlCancelAdmission);
            if (result > 0)
            {
                // The label text is raw HTML for an overlay box; success and failure differ in
                // element id, heading and button style.
                lblShowCancelMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>This Student is Cancel</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindMainGrid();
            }
            else
            {
                lblShowCancelMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>This Student is not Cancel</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        else
        {
            lblShowCancelMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Marks the admission as dropped out, using the same UADD gate and the same success rule as
    /// the cancel handler. This call passes the admission as AdmissionID rather than ID and sends
    /// no UserID.
    /// </summary>
    protected void BtnDropoutAdmission_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        // The result label is made visible before the permission check, so the success, failure
        // and denied messages all appear in the popup.
        lblShowDropOutMsg.Style.Add("display", "block");
        if (this.ViewState["UADD"].ToString() == "True")
        {
            WebService.SmsServicesClient smsWebService = new WebService.SmsServicesClient();
            System.Collections.Hashtable htlDropoutAdmission = new System.Collections.Hashtable();
            htlDropoutAdmission.Add("FY", Session["FY"]);
            htlDropoutAdmission.Add("AdmissionID", (this.ViewState["ID"]));
            htlDropoutAdmission.Add("DropOutDate", txtDropoutDate.Text);
            htlDropoutAdmission.Add("Identity", "DropoutAdmission");
            int result = smsWebService.GetExecuteQuery("USP_tblAdmission", htlDropoutAdmission);
            if (result > 0)
            {
                lblShowDropOutMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>This Student is DropOut</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindMainGrid();
            }
            else
            {
                lblShowDropOutMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>This Student is not DropOut</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";  
            }
        }
        else
        {
            lblShowDropOutMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";   
        }
    }

    /// <summary>
    /// Stores the chosen list in ViewState RadioButton before BindMainGrid runs; BtnReAdmit_Click
    /// later reads the same key to choose its path.
    /// </summary>
    protected void RbLeaving_CheckedChanged(object sender, EventArgs e)
    {
        this.ViewState["RadioButton"] = "Leaving";
        BindMainGrid();
    }
    /// <summary>
    /// Besides storing "Dropout", this also hides the drop-out result left from an earlier action.
    /// </summary>
    protected void RbDropout_CheckedChanged(object sender, EventArgs e)
    {
        this.ViewState["RadioButton"] = "Dropout";
        BindMainGrid();
        lblShowDropOutMsg.Style.Add("display", "none");
    }
    protected void RbCancel_CheckedChanged(object sender, EventArgs e)
    {
        this.ViewState["RadioButton"] = "Cancel";
        BindMainGrid();
    }
    /// <summary>
    /// Choosing All rebinds without touching ViewState RadioButton, so the last stored Leaving,
    /// Dropout or Cancel value stays and still steers BtnReAdmit_Click.
    /// </summary>
    protected void RbAll_CheckedChanged(object sender, EventArgs e)
    {
        BindMainGrid();
    }
    /// <summary>
    /// Re-admits the selected student by one of two procedure calls chosen by ViewState
    /// RadioButton. Cancel sends ReadmitCancelAdmission with UserID and ID; Dropout sends
    /// ReadmitDropoutAdmission with FY and AdmissionID. Any other stored value, such as Leaving,
    /// sets no message. Exceptions, a missing ViewState entry included, are caught and their text
    /// shown in lblMessage.
    /// </summary>
    protected void BtnReAdmit_Click(object sender, EventArgs e)
    {
        // Both labels are shown up front so whichever text is set below becomes visible.
        lblMessage.Style.Add("display", "block");
        lblSearchMeassage.Style.Add("display", "block");
        try
        {
            if (this.ViewState["UADD"].ToString() == "True")
            {
                // The path follows the list last chosen by radio button, not the state of the
                // selected row.
                if (this.ViewState["RadioButton"].ToString() == "Cancel")
                {
                    WebService.SmsServicesClient smsWebService = new WebService.SmsServicesClient();
                    System.Collections.Hashtable htlReAdmitCancelAdmission = new System.Collections.Hashtable();
                    htlReAdmitCancelAdmission.Add("Identity", "ReadmitCancelAdmission");
                    htlReAdmitCancelAdmission.Add("UserID", Session["UserID"]);
                    htlReAdmitCancelAdmission.Add("ID", this.ViewState["ID"]);
                    int result = smsWebService.GetExecuteQuery("USP_tblAdmission", htlReAdmitCancelAdmission);
                    if (result > 0)
                    {
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>This Cancelled Student is readmitted</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        BindMainGrid();

                        // After a successful re-admit the button set is swapped: ReAdmit is hidden
                        // and Dropout and Cancel are shown again.
                        this.btnReAdmit.Visible = false;
                        this.btnDropout.Visible = true;
                        this.btnCancel.Visible = true;
                    }
                    else
                    {
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>This Cancelled Student is not readmitted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    smsWebService = null;
                    htlReAdmitCancelAdmission = null;
                }
                else if (this.ViewState["RadioButton"].ToString() == "Dropout")
                {
                    WebService.SmsServicesClient smsWebService = new WebService.SmsServicesClient();
                    System.Collections.Hashtable htlReAdmitDropoutAdmission = new System.Collections.Hashtable();
                    htlReAdmitDropoutAdmission.Add("Identity", "ReadmitDropoutAdmission");
                    htlReAdmitDropoutAdmission.Add("FY", Session["FY"]);
                    htlReAdmitDropoutAdmission.Add("AdmissionID", (this.ViewState["ID"]));
                    int result = smsWebService.GetExecuteQuery("USP_tblAdmission", htlReAdmitDropoutAdmission);
                    if (result > 0)
                    {
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>This DropOut Student is readmitted</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        BindMainGrid();

                        this.btnReAdmit.Visible = false;
                        this.btnDropout.Visible = true;
                        this.btnCancel.Visible = true;
                    }
                    else
                    {
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>This DropOut Student is not readmitted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    smsWebService = null;
                    htlReAdmitDropoutAdmission = null;
                }
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads attendance history for the admission number and search branch from
    /// USP_tblStudentAttendance. Rows in table 0 fill the grid, and the first row of table 1
    /// supplies Gtotalworkingdays, tillnowpresent and tillnowpercentage for Label8, Label9 and
    /// Label10. Any exception, including a missing second table or column, is shown in lblMessage.
    /// </summary>
    private void BindGrdAttendance()
    {
        try
        {
            WebService.SmsServicesClient smsWebService = new WebService.SmsServicesClient();
            System.Collections.Hashtable htlShowAttendanceHistory = new System.Collections.Hashtable();
            System.Data.DataSet dstShowAttendanceHistory = new DataSet();
            htlShowAttendanceHistory.Add("FY", Session["FY"]);
            htlShowAttendanceHistory.Add("BranchID", ddlSerachBranch.SelectedValue);
            htlShowAttendanceHistory.Add("AdmissionNO", txtAdmissionNo.Text);
            htlShowAttendanceHistory.Add("Identity", "GridAttendanceHistory");
            dstShowAttendanceHistory = smsWebService.GetDataset("USP_tblStudentAttendance", htlShowAttendanceHistory);
            // Table 1 is read only when table 0 has rows, so the summary comes only with actual
            // attendance rows.
            if (dstShowAttendanceHistory.Tables[0].Rows.Count > 0)
            {
                grdAttendanceHistory.DataSource = dstShowAttendanceHistory.Tables[0];
                grdAttendanceHistory.DataBind();
                Label8.Text = dstShowAttendanceHistory.Tables[1].Rows[0]["Gtotalworkingdays"].ToString();
                Label9.Text = dstShowAttendanceHistory.Tables[1].Rows[0]["tillnowpresent"].ToString();
                Label10.Text = dstShowAttendanceHistory.Tables[1].Rows[0]["tillnowpercentage"].ToString();
            }
            else
            {
                // With no rows, the whole DataSet is bound, so the grid binds to its first table
                // and shows its empty state. The summary labels are cleared.
                grdAttendanceHistory.DataSource = dstShowAttendanceHistory;
                grdAttendanceHistory.DataBind();
                Label8.Text = string.Empty;
                Label9.Text = string.Empty;
                Label10.Text = string.Empty;
            }
            smsWebService = null;
            htlShowAttendanceHistory = null;
            dstShowAttendanceHistory = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads the paid-fee history from USP_tblFee for the current FY, the search branch and the
    /// admission number. Both branches bind the same table, so an empty result still binds and the
    /// grid shows its empty state. Errors are shown in lblMessage.
    /// </summary>
    private void BindGrdFess()
    {
        try
        {
            WebService.SmsServicesClient smsWebService = new WebService.SmsServicesClient();
            System.Collections.Hashtable htlShowFeesHistory = new System.Collections.Hashtable();
            System.Data.DataTable dtbShowFeesHistory = new DataTable();
            htlShowFeesHistory.Add("FY", Session["FY"]);
            htlShowFeesHistory.Add("BranchID", ddlSerachBranch.SelectedValue);
            htlShowFeesHistory.Add("AdmissionNo", txtAdmissionNo.Text);
            htlShowFeesHistory.Add("Identity", "GridFeesHistory");
            dtbShowFeesHistory = smsWebService.GetTable("USP_tblFee", htlShowFeesHistory);
            if (dtbShowFeesHistory.Rows.Count > 0)
            {
                grdFessHistory.DataSource = dtbShowFeesHistory;
                grdFessHistory.DataBind();
            }
            else
            {
                grdFessHistory.DataSource = dtbShowFeesHistory;
                grdFessHistory.DataBind();
            }
            smsWebService = null;
            htlShowFeesHistory = null;
            dtbShowFeesHistory = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Switches the history area to the view chosen, comparing SelectedValue exactly, case
    /// included. Each branch sets the visibility of the panels and labels it covers, then calls
    /// that view's bind method. Any unlisted value, an empty one included, shows grdStudentHistory
    /// through BindStudentHistory. abc and Label4 and Label8 to Label10 are shown only for
    /// ATTENDANCE, and rbMarks, rbGrade and their labels only for the two result views.
    /// </summary>
    protected void DdlStudentHistorySearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        if (ddlStudentHistorySearch.SelectedValue == "RESULT SUMMARY")
        {
            abc.Visible = false;
            grdFessHistory.Visible = false;
            grdAttendanceHistory.Visible = false;
            grdStudentHistory.Visible = false;
            GrdResultHistory.Visible = true;
            rbMarks.Visible = true;
            rbGrade.Visible = true;
            lblMarks.Visible = true;
            lblGrade.Visible = true;
            Label4.Visible = false;
            Label8.Visible = false;
            Label9.Visible = false;
            Label10.Visible = false;

            // Summary and subject results share GrdResultHistory and the marks/grade toggles; only
            // the bind method differs, BindResultHistory here and BindSubjectResultHistory below.
            BindResultHistory();
            GridSibling.Visible = false;
        }
        else if (ddlStudentHistorySearch.SelectedValue == "PAID FEES")
        {
            abc.Visible = false;
            grdStudentHistory.Visible = false;
            GrdResultHistory.Visible = false;
            grdFessHistory.Visible = true;
            grdAttendanceHistory.Visible = false;
            rbMarks.Visible = false;
            rbGrade.Visible = false;
            lblMarks.Visible = false;
            lblGrade.Visible = false;
            Label4.Visible = false;
            Label8.Visible = false;
            Label9.Visible = false;
            Label10.Visible = false;
            BindGrdFess();
            GridSibling.Visible = false;
        }
        else if (ddlStudentHistorySearch.SelectedValue == "ATTENDANCE")
        {
            abc.Visible = true;
            grdFessHistory.Visible = false;
            grdAttendanceHistory.Visible = true;
            GridSibling.Visible = false;
            grdStudentHistory.Visible = false;
            GrdResultHistory.Visible = false;
            rbMarks.Visible = false;
            rbGrade.Visible = false;
            lblMarks.Visible = false;
            lblGrade.Visible = false;
            Label4.Visible = true;
            Label8.Visible = true;
            Label9.Visible = true;
            Label10.Visible = true;
            // BindGrdAttendance fills the grid and the three summary labels that were just made
            // visible.
            BindGrdAttendance();
        }
        else if (ddlStudentHistorySearch.SelectedValue == "RESULT SUBJECT")
        {
            abc.Visible = false;
            grdFessHistory.Visible = false;
            grdAttendanceHistory.Visible = false;
            grdStudentHistory.Visible = false;
            GrdResultHistory.Visible = true;
            rbMarks.Visible = true;
            rbGrade.Visible = true;
            lblMarks.Visible = true;
            lblGrade.Visible = true;
            Label4.Visible = false;
            Label8.Visible = false;
            Label9.Visible = false;
            Label10.Visible = false;
            GridSibling.Visible = false;
            BindSubjectResultHistory();
        }
        else if (ddlStudentHistorySearch.SelectedValue == "SIBLING")
        {
            abc.Visible = false;
            grdFessHistory.Visible = false;
            grdAttendanceHistory.Visible = false;
            grdStudentHistory.Visible = false;
            GridSibling.Visible = true;
            rbMarks.Visible = false;
            rbGrade.Visible = false;
            lblMarks.Visible = false;
            lblGrade.Visible = false;
            Label4.Visible = false;
            Label8.Visible = false;
            Label9.Visible = false;
            Label10.Visible = false;
            // Siblings are looked up by the father's mobile number, not by admission number.
            BindSIBLING();
        }
        else
        {
            abc.Visible = false;
            grdFessHistory.Visible = false;
            grdAttendanceHistory.Visible = false;
            GrdResultHistory.Visible = false;
            grdStudentHistory.Visible = true;
            rbMarks.Visible = false;
            rbGrade.Visible = false;
            lblMarks.Visible = false;
            lblGrade.Visible = false;
            Label4.Visible = false;
            Label8.Visible = false;
            Label9.Visible = false;
            Label10.Visible = false;
            GridSibling.Visible = false;
            BindStudentHistory();
        }
        // The same startup script as in the transport handler, run again with the current
        // txtTabHidden value.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }

    /// <summary>
    /// Binds GridSibling to rows from USP_tblAdmission with Identity BindSibling, keyed by the
    /// trimmed father mobile number and the current FY. The result is bound even when empty. Errors
    /// go to lblSearchMeassage rather than lblMessage.
    /// </summary>
    private void BindSIBLING()
    {
        try
        {
            WebService.SmsServicesClient smsWebService = new WebService.SmsServicesClient();
            System.Collections.Hashtable htlGetSibling = new System.Collections.Hashtable();
            System.Data.DataTable dtbGetSibling = new DataTable();
            htlGetSibling.Add("Identity", "BindSibling");
            htlGetSibling.Add("FY", Session["FY"]);
            htlGetSibling.Add("FMobileNo", (txtFatherMobNo.Text.Trim()));
            dtbGetSibling = smsWebService.GetTable("USP_tblAdmission", htlGetSibling);
            GridSibling.DataSource = dtbGetSibling;
            GridSibling.DataBind();

            smsWebService = null;
            htlGetSibling = null;
            dtbGetSibling = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }     

    /// <summary>
    /// A section change refills the roll numbers through FillRollNo before the old messages are
    /// hidden.
    /// </summary>
    protected void DdlSection_SelectedIndexChanged(object sender, EventArgs e)
    {
        FillRollNo();
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
    }
    /// <summary>
    /// A branch change refreshes the admission number and then the class list. SelectedValue must
    /// be numeric for Convert.ToInt32 to accept it.
    /// </summary>
    protected void DdlBranchID_SelectedIndexChanged(object sender, EventArgs e)
    {
        FillAdmissionNo();
        BindClass(Convert.ToInt32(ddlBranchID.SelectedValue));
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        lblCopyMss.Style.Add("display", "none");
    }

    /// <summary>
    /// The search branch drives both lists: BindMainGrid runs first, then BindClass with the branch
    /// id parsed as an integer.
    /// </summary>
    protected void DdlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindMainGrid();
        BindClass(Convert.ToInt32(ddlSerachBranch.SelectedValue));
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
    }
    /// <summary>
    /// Redirects to the report viewer with value AdmissionForm, the form's branch and the trimmed
    /// admission number; with a blank admission number nothing happens. Passing false to Redirect
    /// lets the current request finish instead of ending the response at once.
    /// </summary>
    protected void BtnPrintForm_Click(object sender, EventArgs e)
    {
        if (txtAdmissionNo.Text.Trim() != "" && txtAdmissionNo.Text.Trim() != null)
        {
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=AdmissionForm&BranchID=" + ddlBranchID.SelectedValue + "&StuAdmnNo=" + txtAdmissionNo.Text.Trim(), false);
        }
    }
    /// <summary>
    /// Jumps to the page typed in txtPageNo. Blank text or "0" shows the error box, and non-numeric
    /// text throws inside the try, so its message is shown.
    /// </summary>
    protected void BtnGo_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Ten records per page: 23 records give 2.3, rounded up to 3 pages, so page 3 is
                // accepted and page 4 is ignored with no message.
                double result = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
                double savePagecountNum = Math.Ceiling(result);
                if (savePagecountNum >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblSearchMeassage.Text = string.Empty;
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindMainGrid();
                }
            }
            else
            {
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Steps back one page while PageNumber is above 1, so page 1 is the lower bound; an unset
    /// PageNumber converts to 0 and nothing happens. The page box is cleared so it does not show a
    /// number that differs from the current page.
    /// </summary>
    protected void ImgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                BindMainGrid();
            }
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Moves forward only while CountRecord divided by the current PageNumber, rounded up, is above
    /// 10. With 35 records, page 1 gives 35, page 2 gives 17.5 rounded to 18, and page 3 gives
    /// 11.67 rounded to 12, so each may advance; page 4 gives 8.75 rounded to 9, so paging stops at
    /// page 4.
    /// </summary>
    protected void ImgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double result = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            double savePagecountNum = Math.Ceiling(result);
            if (savePagecountNum > 10)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
                BindMainGrid();
            }
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Shows msg in a browser alert once the page loads; JavaScriptStringEncode keeps quotes and
    /// line breaks in msg from ending the single-quoted string.
    /// </summary>
    private void ShowMessage(string msg)
    {
        var callback = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", callback, true);
    }

    /// <summary>
    /// Fills the branch and class lists before showing popCopyTo, so the popup opens with its
    /// choices loaded.
    /// </summary>
    protected void BtnCopyTo_Click(object sender, EventArgs e)
    {
        BindCopyBranch();
        BindCopyClass();
        popCopyTo.Style.Add("display", "block");
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        lblCopyMss.Style.Add("display", "none");
    }
    /// <summary>
    /// Loads the document images through BindDocImages before showing popDocument.
    /// </summary>
    protected void BtnDocument_Click(object sender, EventArgs e)
    {
        BindDocImages();
        popDocument.Style.Add("display", "block");
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        lblCopyMss.Style.Add("display", "none");
    }
    /// <summary>
    /// Closes the copy-to popup and empties txtAdmnNoCopyTo, so the next opening starts with a
    /// blank admission number.
    /// </summary>
    protected void ImgCopyTo_Click(object sender, ImageClickEventArgs e)
    {
        lblCopyMss.Style.Add("display", "none");
        txtAdmnNoCopyTo.Text = string.Empty;
        popCopyTo.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        lblCopyMss.Style.Add("display", "none");
    }
    /// <summary>
    /// Closes popDocument and also empties txtAdmnNoCopyTo, the copy-to popup's admission-number
    /// box.
    /// </summary>
    protected void ImgDocument_Click(object sender, ImageClickEventArgs e)
    {
        lblCopyMss.Style.Add("display", "none");
        txtAdmnNoCopyTo.Text = string.Empty;
        popDocument.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        lblCopyMss.Style.Add("display", "none");
    }    
}
