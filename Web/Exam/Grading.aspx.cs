/*
 * Maintains grade bands for one branch and financial year: grade, grade points, percentage range,
 * performance level, pass/fail status and remarks, each tied to a class group or grading scale.
 * Every read and write goes through SmsServicesClient to USP_mstExamGrade with a Hashtable whose
 * "Identity" entry selects the operation, and "TableName" follows the query-string Type. Page_Load
 * sets the permission flags in ViewState and binds the branch lists before the class-group lists,
 * because the latter read the selected branch. Adding and editing share one popup, where btnSave's
 * text decides between Insert and Update. The grid's page number and total record count are kept
 * in ViewState across postbacks.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebService;
public partial class Exam_Grading : System.Web.UI.Page
{
    /// <summary>
    /// Runs its setup only on the first GET, so postbacks keep whatever ViewState and control state
    /// that request left behind.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a session user, the request is redirected to login. Passing true ends the
        // response so that no postback handler runs afterwards.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts at page 1; GradingGridBind reads this when txtPageNo is blank or
                // "0".
                ViewState["PageNumber"] = 1;
                // "New" makes every later list and grid call send TableName "GradingScale"; any
                // other value sends "ExamClassGroup".
                ViewState["PTypes"] = Request.QueryString["Type"];
                // The user-type comparison is upper-cased, so "admin" and "Admin" match too;
                // admins skip the database permission lookup entirely.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // The flags are stored as the strings "True"/"False" because every handler
                    // compares ViewState["U..."].ToString() against "True".
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // Order matters: ddlBindGroupgrid uses ddlBran.SelectedValue, so branches must
                    // be bound first, and GradingGridBind needs both branch and class group.
                    ddlBindBranch();
                    ddlBindGroupgrid();
                    GradingGridBind();
                    BindPerformance();
                    // BindData fills lblfy with the previous financial year and BindData1 fills
                    // lblfy1 with the current one; btnCOPY1 sends both.
                    BindData();
                    BindData1();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Fills all five U* flags from the database before UVIEW is read below.
                    CheckPermission();
                    // If CheckPermission failed inside its catch, UVIEW is "False" and the denial
                    // message is shown.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        ddlBindBranch();
                        ddlBindGroupgrid();
                        GradingGridBind();
                        BindPerformance();
                        BindData();
                        BindData1();
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                    }
                }
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Looks up the session user's rights for the "Grading System" menu and copies the first
    /// returned row's five flag columns into ViewState as strings. No row gives all "False", so the
    /// user sees the denial message in Page_Load.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "CheckPermission");
            HT.Add("UserName", Session["UserName"]);
            HT.Add("Password", Session["Password"]);
            HT.Add("MenuName", "Grading System");
            dt = obj.GetTable("USP_login", HT);
            if (dt.Rows.Count > 0)
            {
                // Only an exact "True" grants a right later; any other text the procedure returns,
                // such as "1" or "true", counts as denied.
                ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            obj = null; HT = null; dt = null;
        }
        catch (Exception ex)
        {
            // Any exception denies every right and puts the exception text in lblMsg.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills both the filter list ddlClassGroup and the popup list ddlCla from one result for the
    /// branch chosen in ddlBran. A "Select" row with ID 0 is inserted at index 0, so a list with
    /// nothing picked sends 0 to later Convert.ToInt32 calls instead of failing.
    /// </summary>
    private void ddlBindGroupgrid()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "BindExamClassGroup");
            HT.Add("FY", Session["FY"]);
            HT.Add("BranchID", ddlBran.SelectedValue);
            string Types = ViewState["PTypes"].ToString();
            if (Types == "New")
            {
                HT.Add("TableName", "GradingScale");
            }
            else
            {
                HT.Add("TableName", "ExamClassGroup");
            }
            dt = obj.GetTable("USP_mstExamGrade", HT);
            // NewRow takes the schema of the returned table, so the procedure's result must
            // contain FullName and ID columns or the assignments throw and ShowMessage reports it.
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlClassGroup.DataSource = dt;
            ddlClassGroup.DataTextField = "FullName";
            ddlClassGroup.DataValueField = "ID";
            ddlClassGroup.DataBind();
            ddlCla.DataSource = dt;
            ddlCla.DataTextField = "FullName";
            ddlCla.DataValueField = "ID";
            ddlCla.DataBind();
            obj = null; HT = null; dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Binds the same branch table to the popup's ddlBranch and the filter's ddlBran, showing
    /// ShortCode and posting ID. When no branches come back, neither list is rebound.
    /// </summary>
    private void ddlBindBranch()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "BindBranch");
            HT.Add("FY", Session["FY"]);
            dt = obj.GetTable("USP_mstExamGrade", HT);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.NewRow();
                ddlBranch.DataSource = dt;
                ddlBranch.DataTextField = "ShortCode";
                ddlBranch.DataValueField = "ID";
                ddlBranch.DataBind();
                ddlBran.DataSource = dt;
                ddlBran.DataTextField = "ShortCode";
                ddlBran.DataValueField = "ID";
                ddlBran.DataBind();

                obj = null; HT = null; dt = null;
            }
            else { }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Refreshes only the popup's ddlCla for the branch picked in the popup's ddlBranch, leaving
    /// the filter list ddlClassGroup as it was.
    /// </summary>
    private void ddlBindGroup()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "BindExamClassGroup");
            HT.Add("FY", Session["FY"]);
            HT.Add("BranchID", ddlBranch.SelectedValue);
            
            string Types = ViewState["PTypes"].ToString();
            if (Types == "New")
            {
                HT.Add("TableName", "GradingScale");
            }
            else
            {
                HT.Add("TableName", "ExamClassGroup");
            }
            dt = obj.GetTable("USP_mstExamGrade", HT);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlCla.DataSource = dt;
            ddlCla.DataTextField = "FullName";
            ddlCla.DataValueField = "ID";
            ddlCla.DataBind();
            obj = null; HT = null; dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Loads the class groups offered as the other side of btnCopy for the filter branch, with
    /// "Select"/0 on top.
    /// </summary>
    private void ddlBindCopyGroup()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "CopyClassGroup");
            HT.Add("BranchID", ddlBran.SelectedValue);
            HT.Add("FY", Session["FY"]);
            dt = obj.GetTable("USP_mstExamGrade", HT);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlCopyExamClass.DataSource = dt;
            ddlCopyExamClass.DataTextField = "FullName";
            ddlCopyExamClass.DataValueField = "ID";
            ddlCopyExamClass.DataBind();
            obj = null; HT = null; dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Opens the popup in insert mode. Setting btnSave.Text to "Save" is what makes btnSave_Click
    /// take the Insert branch, and re-enabling ddlBranch and ddlCla undoes the locks set by GetData
    /// and the Edits command.
    /// </summary>
    protected void btnADD_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
            btnSave.Text = "Save";
            ddlPerformance.SelectedValue = "0";
            ddlBranch.Enabled= true;
            txtGradePoint.Text = "0";
            txtExamfinalRemarks.Text ="";
            ddlCla.Enabled = true;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            string Types = ViewState["PTypes"].ToString();

            // The same dropdown is labelled by the page mode stored from the query string.
            if (Types == "New")
            {
                lblCla.Text = "Grading Scale";

            }
            else
            {
                lblCla.Text = "Class Group";
            }
        }
        else
        {
            lblMsg.Style.Add("display", "block");
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

        }
    }
    /// <summary>
    /// Hides the popup and overlay, then resets fields and messages through clear.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        clear();
    }
    /// <summary>
    /// Saves the popup. The button caption, set by btnADD_Click or GetData, picks Insert or Update,
    /// and the matching UADD or UEDIT flag must also be "True".
    /// </summary>
    protected void btnSave_Click(object sender, System.EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "block");
        if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable HT = new Hashtable();

            HT.Add("FY", Session["FY"]);
            // Convert.ToInt32 of the "Select" row gives 0 rather than throwing; the other fields
            // are passed as raw text.
            HT.Add("BranchId", Convert.ToInt32(ddlBranch.SelectedValue));
            HT.Add("ExamClassGroupID", Convert.ToInt32(ddlCla.SelectedValue));
            HT.Add("Grade", txtGrade.Text);
            HT.Add("GradePoints", txtGradePoint.Text);
            HT.Add("FromPer", txtFrom.Text);
            HT.Add("ToPer", txtTo.Text);
            HT.Add("PerformanceID", ddlPerformance.SelectedValue);
            HT.Add("PassFail", ddlstatus.SelectedValue);
            HT.Add("ExamFinalRemarks", txtExamfinalRemarks.Text.Trim());
            double fromPer, toPer;
            // Both percentages must parse as doubles and From must be strictly below To: From 40
            // and To 60 passes, 60 and 40 or 50 and 50 fail, and so does non-numeric text.
            // Identity is added only after this check, so failing input never reaches the
            // procedure.
            if (double.TryParse(txtFrom.Text, out fromPer) && double.TryParse(txtTo.Text, out toPer) && fromPer < toPer)
            {
                HT.Add("Identity", "Insert");
                // A positive affected-row count counts as success, and only then is the grid
                // reloaded.
                int result = obj.GetExecuteQuery("USP_mstExamGrade", HT);
                if (result > 0)
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    GradingGridBind();
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>To Percent must be greater than For Percent</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            obj = null; HT = null;

        }
        else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
        {
            lblMessage.Style.Add("display", "block");
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable HT = new Hashtable();
            // lblId holds the record ID that GetData loaded. It is what ties this update to the
            // row chosen for editing.
            HT.Add("ID", lblId.Text);
            HT.Add("FY", Session["FY"]);
            HT.Add("BranchId", Convert.ToInt32(ddlBranch.SelectedValue));
            HT.Add("ExamClassGroupID", Convert.ToInt32(ddlCla.SelectedValue));
            HT.Add("Grade", txtGrade.Text);
            HT.Add("GradePoints", txtGradePoint.Text);
            HT.Add("FromPer", txtFrom.Text);
            HT.Add("ToPer", txtTo.Text);
            HT.Add("PerformanceID", ddlPerformance.SelectedValue);
            HT.Add("PassFail", ddlstatus.SelectedValue);
            HT.Add("ExamFinalRemarks", txtExamfinalRemarks.Text.Trim());
            double fromPer, toPer;
            // Same percentage rule as insert: From must parse and be strictly less than To.
            if (double.TryParse(txtFrom.Text, out fromPer) && double.TryParse(txtTo.Text, out toPer) && fromPer < toPer)
            {
                HT.Add("Identity", "Update");
                int result = obj.GetExecuteQuery("USP_mstExamGrade", HT);
                if (result > 0)
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                    GradingGridBind();
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
            obj = null; HT = null;

        }
        else
        {
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

        }
    }
    /// <summary>
    /// Loads the current page of grades for the filter branch and class group. Row 0's "count"
    /// column is taken as the total record count for all pages, not the number of rows returned. It
    /// is shown in lblRecordCount and kept in ViewState for the Next and Go buttons.
    /// </summary>
    protected void GradingGridBind()
    {
        try
        {
            SmsServicesClient Obj = new SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable DT = new DataTable();
            HT.Add("Identity", "GridBindGrade");
            HT.Add("FY", Session["FY"]);
            // An empty filter branch, for example when no branches were bound, falls back to
            // branch "1".
            if (!string.IsNullOrEmpty(ddlBran.SelectedValue))
            {
                HT.Add("BranchID", ddlBran.SelectedValue);
            }
            else
                HT.Add("BranchID", "1");
            HT.Add("ExamClassGroupID", Convert.ToInt32(ddlClassGroup.SelectedValue));
            // A typed page number wins over the stored one. The Prev, Next and filter handlers
            // clear txtPageNo first so that the ViewState page is used instead.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                HT.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                HT.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            string Types = ViewState["PTypes"].ToString();
            if (Types == "New")
            {
                HT.Add("TableName", "GradingScale");
            }
            else
            {
                HT.Add("TableName", "ExamClassGroup");
            }
            DT = Obj.GetTable("USP_mstExamGrade", HT);
            // With no rows the grid is bound to null and the stored count is reset to 0, so Go
            // accepts no page after that.
            if (DT.Rows.Count > 0)
            {
                GradingGrid.DataSource = DT;
                GradingGrid.DataBind();
                lblRecordCount.Text = DT.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = DT.Rows[0]["count"];
            }
            else
            {
                GradingGrid.DataSource = null;
                GradingGrid.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            Obj = null; HT = null; DT = null;
        }
        catch (Exception ex) { ShowMessage(ex.Message); }
    }
    /// <summary>
    /// Handles the grid's row buttons; CommandArgument carries the record ID. "Edits" opens the
    /// popup prefilled, and "Deletes" removes the row at once. Each is gated by its own ViewState
    /// flag.
    /// </summary>
    protected void GradingGrid_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        if (e.CommandName == "Edits")
        {
            lblMsg.Style.Add("display", "none");
            if (ViewState["UEDIT"].ToString() == "True")
            {
                // The class group is locked during edit, and GetData also locks the branch, so an
                // update keeps the record's original branch and group.
                ddlCla.Enabled = false;
                string ID = e.CommandArgument.ToString();
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                GetData(Convert.ToInt32(ID));
            }
            else
            {
                lblMsg.Style.Add("display", "block");
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        if (e.CommandName == "Deletes")
        {
            lblMsg.Style.Add("display", "none");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblMsg.Style.Add("Display", "block");
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Loads one record into the popup and switches btnSave to "Update". When the ID matches no
    /// row, nothing changes and the popup stays in whatever mode it had.
    /// </summary>
    private void GetData(int ID)
    {
        SmsServicesClient obj = new SmsServicesClient();
        Hashtable HT = new Hashtable();
        DataTable dt = new DataTable();
        HT.Add("Identity", "GetData");
        HT.Add("ID", ID);
        dt = obj.GetTable("USP_mstExamGrade", HT);
        if (dt.Rows.Count > 0)
        {
            btnSave.Text = "Update";
            lblId.Text = dt.Rows[0]["ID"].ToString();
            // Setting Text on a DropDownList selects the item with that value, so the branch and
            // class-group lists must already contain these IDs.
            ddlBranch.Text = dt.Rows[0]["BranchId"].ToString();
            ddlCla.Text = dt.Rows[0]["ExamClassGroupID"].ToString();
            txtGrade.Text = dt.Rows[0]["Grade"].ToString();
            txtFrom.Text = dt.Rows[0]["FromPer"].ToString();
            txtTo.Text = dt.Rows[0]["ToPer"].ToString();
            txtGradePoint.Text = dt.Rows[0]["GradePoints"].ToString();
            // The performance list is rebound first so that the stored ID can be selected; a null
            // PerformanceID becomes "" through Convert.ToString and falls back to the "Select"
            // row.
            BindPerformance();
            string status = Convert.ToString(dt.Rows[0]["PerformanceID"]);
            if(!string.IsNullOrEmpty(status))
            {
                ddlPerformance.SelectedValue = dt.Rows[0]["performanceID"].ToString();
                ddlPerformance.DataBind();
            }
            else
            {
                ddlPerformance.SelectedIndex = 0;
            }
            ddlstatus.SelectedValue = dt.Rows[0]["PassFail"].ToString();
            txtExamfinalRemarks.Text = dt.Rows[0]["ExamFinalRemarks"].ToString();
            ddlBranch.Enabled = false;

        }
        obj = null; HT = null; dt = null;
    }
    /// <summary>
    /// Deletes by ID within the session FY; a positive row count shows success and reloads the
    /// grid.
    /// </summary>
    private void Delete(int ID)
    {
        SmsServicesClient obj = new SmsServicesClient();
        Hashtable HT = new Hashtable();
        HT.Add("ID", ID);
        HT.Add("Identity", "Delete");
        HT.Add("FY", Session["FY"]);
        int result = obj.GetExecuteQuery("USP_mstExamGrade", HT);
        if (result > 0)
        {
            lblMsg.Style.Add("display", "block");
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            GradingGridBind();
        }
        else
        {
            lblMsg.Style.Add("display", "block");
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Not Deleted !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        obj = null; HT = null;
    }
    /// <summary>
    /// Resets the popup fields, the filter's class-group selection and both message labels.
    /// btnSave.Text is left as it was, but btnADD_Click sets it again before the next insert.
    /// </summary>
    private void clear()
    {
        // SelectedIndex -1 clears the selection, so the list falls back to its first item, the
        // "Select" row.
        ddlCla.SelectedIndex = -1;
        txtFrom.Text = string.Empty;
        txtGrade.Text = string.Empty;
        txtGradePoint.Text = string.Empty;
        txtTo.Text = string.Empty;
        ddlClassGroup.SelectedIndex = -1;
        ddlstatus.SelectedValue = "0";
        ddlPerformance.SelectedValue = "0";
        lblMsg.Text = string.Empty;
        lblMessage.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");

    }
    /// <summary>
    /// Unlike clear, keeps the filter, status and performance selections, but returns the popup to
    /// insert mode by resetting the caption and unlocking ddlCla.
    /// </summary>
    protected void btnRest_Click(object sender, EventArgs e)
    {
        ddlCla.SelectedIndex = -1;
        txtFrom.Text = string.Empty;
        txtGrade.Text = string.Empty;
        txtGradePoint.Text = string.Empty;
        txtTo.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblMessage.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        btnSave.Text = "Save";
        ddlCla.Enabled = true;
    }
    /// <summary>
    /// Steps back one page but never below 1. At page 1 nothing is rebound.
    /// </summary>
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                GradingGridBind();
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Advances when CountRecord divided by the current page, rounded up, exceeds 10. With 35
    /// records, page 1 gives 35 and moves to page 2, and page 3 gives 11.67 rounded to 12, so it
    /// moves to page 4.
    /// </summary>
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        txtPageNo.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        double result = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
        double page = Math.Ceiling(result);
        if (page > 10)
        {
            ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
            GradingGridBind();
        }
    }

    /// <summary>
    /// Jumps to the typed page when it parses as an integer and lies within the page count, which
    /// is the total count divided by 10 and rounded up. With 25 records there are 3 pages, so 3 is
    /// accepted and 4 is silently ignored.
    /// </summary>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "block");
        int goPage;
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out goPage))
        {
            double result = Convert.ToDouble(ViewState["CountRecord"]) / 10;
            double page = Math.Ceiling(result);
            if (page >= goPage)
            {
                ViewState["PageNumber"] = goPage;
                GradingGridBind();
            }
        }
        else
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

        }
    }
    /// <summary>
    /// A new class-group filter restarts paging at page 1 and reloads the copy-target list before
    /// the grid.
    /// </summary>
    protected void ddlClassGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        ddlBindCopyGroup();
        GradingGridBind();
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }

    protected void ddlClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Sends the filter's class group and the chosen copy class group for the session FY. Success
    /// is shown in lblMsg and failure in lblMessage.
    /// </summary>
    protected void btnCopy_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");

        if (ViewState["UADD"].ToString() == "True")
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable HT = new Hashtable();
            HT.Add("FY", Session["FY"]);
            HT.Add("ExamClassGroupID", Convert.ToInt32(ddlClassGroup.SelectedValue));
            HT.Add("CExamClassGroupID", Convert.ToInt32(ddlCopyExamClass.SelectedValue));
            HT.Add("Identity", "Copy");
            int result = obj.GetExecuteQuery("USP_mstExamGrade", HT);
            if (result > 0)
            {
                lblMsg.Style.Add("display", "block");
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Copy..!</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                GradingGridBind();
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Copy..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            obj = null; HT = null;
        }
        else
        {
            lblMsg.Style.Add("display", "block");
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// JavaScriptStringEncode escapes quotes and line breaks so that an exception message cannot
    /// end the alert's string literal. The fixed key "Confirmation" means at most one such alert is
    /// registered per request.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string sMsg = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", sMsg, true);
    }
    /// <summary>
    /// Performance levels are loaded without branch or FY filters, with a "Select"/0 row first;
    /// btnADD_Click and clear rely on value "0" existing.
    /// </summary>
    private void BindPerformance()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable dt = new DataTable();
            HT.Add("Identity", "Performance");
            dt = obj.GetTable("USP_mstExamGrade", HT);
            DataRow dr = dt.NewRow();
            dr["fullname"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlPerformance.DataSource = dt;
            ddlPerformance.DataTextField = "fullname";
            ddlPerformance.DataValueField = "ID";
            ddlPerformance.DataBind();
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// A new filter branch resets paging, then reloads the grid, the class-group lists and the copy
    /// list.
    /// </summary>
    protected void ddlBran_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        GradingGridBind();
        ddlBindGroupgrid();
        ddlBindCopyGroup();
    }
    /// <summary>
    /// The popup's branch choice only refreshes the popup's class-group list.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        ddlBindGroup();
    }

    /// <summary>
    /// Opens the year-copy popup (light1) and resets both copy captions to "Copy" through referesh,
    /// which is also what makes btnCOPY1 act.
    /// </summary>
    protected void btnCOPY2_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("Display", "none");

        if (ViewState["UADD"].ToString() == "True")
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable HT = new Hashtable();
            HT.Add("FY", Session["FY"]);
            int result = obj.GetExecuteQuery("USP_mstExamGrade", HT);
            if (result > 0)
            {
                lblMsg.Style.Add("Display", "none");
            }
            lblContentMessage.Text = "";
            light1.Style.Add("Display", "Block");
            fade.Style.Add("display", "block");
            referesh();

        }
        else
        {
            lblMsg.Style.Add("Display", "block");
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    private void referesh()
    {
        lblMsg.Style.Add("Display", "none");
        lblContentMessage.Text = "";
        btnCOPY1.Text = "Copy";
        btnCOPY2.Text = "Copy";
        ddlBranch.Enabled = true;
    }
    /// <summary>
    /// Copies grades between financial years when btnCOPY1 reads "Copy" and UADD is "True". It
    /// sends lblfy1 (the session FY) as FY12 and lblfy (the year before it, from BindData) as FY.
    /// </summary>
    protected void btnCOPY1_Click(object sender, EventArgs e)
    {
        lblContentMessage.Text = "";
        lblMsg.Style.Add("display", "block");
        try
        {
            if (btnCOPY1.Text == "Copy" && ViewState["UADD"].ToString() == "True")
            {
                SmsServicesClient obj = new SmsServicesClient();
                Hashtable HT = new Hashtable();
                HT.Add("FY12", lblfy1.Text);
                HT.Add("FY", lblfy.Text);
                
                HT.Add("Identity", "GradeCopy");
                int result = obj.GetExecuteQuery("USP_mstExamGrade", HT);
                if (result > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Copy Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Not Copy </h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }
        catch (Exception)
        {


        }
    }
    /// <summary>
    /// Closes the year-copy popup and its overlay and hides any message.
    /// </summary>
    protected void imgClose_Click1(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Text = "";
        light1.Style.Add("Display", "none");
        fade.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");

    }

    /// <summary>
    /// Derives the previous financial year by taking one from each side of the session FY. For
    /// example, "10-11" splits into 10 and 11 and becomes "9-10". A value without "-" or with
    /// non-numeric parts throws, the catch swallows it, and lblfy keeps its previous text.
    /// </summary>
    private void BindData()
    {
        try
        {
            string Session_FY = (Session["FY"]).ToString();
            string[] parts = Session_FY.Split('-');
            string FromYr = parts[0].ToString();
            string ToYr = parts[1].ToString();
            int ToFY = Convert.ToInt32(ToYr);
            int ToOldFY = Convert.ToInt32(FromYr) - 1;
            int FromnewFY = Convert.ToInt32(ToYr) - 1;

            string OldFY = ToOldFY + "-" + FromnewFY;
            lblfy.Text = OldFY.ToString();
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Shows the session FY as is; a null session value throws and is swallowed, leaving lblfy1
    /// unchanged.
    /// </summary>
    private void BindData1()
    {
        try
        {
            lblfy1.Text = Session["FY"].ToString();
        }
        catch (Exception ex)
        {

        }
    }
}
