/*
 * Maintains shift timing records for branches through a web service client that runs stored
 * procedures by name, passing a Hashtable in which the "Identity" entry picks the operation.
 * Page_PreInit picks the master page, and Page_Load checks the session, stores
 * add/edit/delete/print/view flags in ViewState, then binds the dropdowns and the grid. Every
 * later handler reads those ViewState flags before acting. The add/edit popup is shown and hidden
 * by setting CSS display on the light and fade panels. The save button's text is the mode switch:
 * GetData sets it to "Update" and clear sets it back to "Save". Results appear as HTML overlays
 * written into lblMessage or lblShowMsg.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


public partial class Exam_ShiftTimings : System.Web.UI.Page
{
    /// <summary>
    /// Runs before the master page is applied, which is the only stage where MasterPageFile can be
    /// set. Only the exact, case-sensitive query value "Payroll" selects the payroll master; any
    /// other value, or a missing "Page" parameter, falls through to the attendance master.
    /// </summary>
    protected void Page_PreInit(Object sender, EventArgs e)
    {
        string PageType = Request.QueryString["Page"];
        if (PageType== "Payroll")
        {
            this.MasterPageFile = "~/PayrollHome.master";
        }
        else
        {
            this.MasterPageFile = "~/AttendanceHome.master";
        }
    }


    /// <summary>
    /// A missing UserID redirects to login with endResponse true, so nothing after the redirect
    /// runs. The permission flags are set only on the first GET and then survive postbacks in
    /// ViewState, where every handler below reads them.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {

                // The user type is upper-cased, so "admin" and "Admin" both match; a user type
                // that is neither ADMIN nor USER sets no flags and binds nothing. Once UserID is
                // present, UserType is expected to be in session, because ToString is called on it
                // directly.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // The order matters: the search dropdowns must be bound before
                    // ShiftTimeGridBind reads their selected values as filters.
                    DDlShift();
                    DDlBranch();
                    ShiftTimeGridBind();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission fills all five flags on every path: from the returned row,
                    // or "False" when there is no row or the call throws. That guarantees UVIEW
                    // exists when it is read next.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        lblpermission.Text = "";
                        AllContent.Visible = true;
                        DDlShift();
                        DDlBranch();
                        ShiftTimeGridBind();
                    }
                    else
                    {
                        // The label's text is emitted as raw markup, so this string renders as the
                        // error overlay with its close button.
                        lblContentMessage.Text = "<div class='overlay1'>" +
                              "<div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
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
    /// Calls USP_login with the session credentials and the menu name "Shift Timing", then copies
    /// the first row's UADD to UVIEW columns into ViewState as strings. Callers compare these
    /// against the exact string "True", so any other spelling counts as denied.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objClient = new WebService.SmsServicesClient();
            Hashtable hshIn = new Hashtable();
            DataTable dtbl = new DataTable();

            hshIn.Add("Identity", "CheckPermission");
            hshIn.Add("UserName", Session["UserName"]);
            hshIn.Add("Password", Session["Password"]);
            hshIn.Add("MenuName", "Shift Timing");
            // Only row zero is used, even if the procedure returns several rows.
            dtbl = objClient.GetTable("USP_login", hshIn);
            if (dtbl.Rows.Count > 0)
            {
                ViewState["UADD"] = dtbl.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dtbl.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dtbl.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dtbl.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dtbl.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            objClient = null;
            hshIn = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            // Any failure in the service call denies every permission and shows the exception text
            // instead of leaving the flags unset.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblShowMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads shifts with "BindShift" and inserts a "Select" row with ID 0 at index 0. The same
    /// table then feeds both the entry dropdown and the search dropdown. The returned table must
    /// have FULLNAME and ID columns for the placeholder row to be filled. When no rows come back,
    /// neither list is rebound and both keep their earlier items.
    /// </summary>
    private void DDlShift()
    {
        WebService.SmsServicesClient objClient = new WebService.SmsServicesClient();
        Hashtable hshIn = new Hashtable();
        DataTable dtbl = new DataTable();

        hshIn.Add("Identity", "BindShift");
        dtbl = objClient.GetTable("USP_mstAttShiftTimings", hshIn);
        if (dtbl.Rows.Count > 0)
        {
           
            DataRow dr = dtbl.NewRow();
            dr["FULLNAME"] = "Select";
            dr["ID"] = 0;
            dtbl.Rows.InsertAt(dr, 0);
            ddlShift.DataSource = dtbl;
            ddlShift.DataTextField = "FULLNAME";
            ddlShift.DataValueField = "ID";
            ddlShift.DataBind();

            ddlSerchshift.DataSource = dtbl;
            ddlSerchshift.DataTextField = "FULLNAME";
            ddlSerchshift.DataValueField = "ID";
            ddlSerchshift.DataBind();
            objClient = null;
            hshIn = null;
            dtbl = null;
        }
    }

    /// <summary>
    /// Same pattern as DDlShift, but it uses the "BindShiftNew" list and rebinds only the entry
    /// dropdown. The add form can therefore offer a different set of shifts from the search filter,
    /// which stays on the "BindShift" list.
    /// </summary>
    private void DDlShiftAdd()
    {
        WebService.SmsServicesClient objClient = new WebService.SmsServicesClient();
        Hashtable hshIn = new Hashtable();
        DataTable dtbl = new DataTable();

        hshIn.Add("Identity", "BindShiftNew");
        dtbl = objClient.GetTable("USP_mstAttShiftTimings", hshIn);
        if (dtbl.Rows.Count > 0)
        {
            DataRow dr = dtbl.NewRow();
            dr["FULLNAME"] = "Select";
            dr["ID"] = 0;
            dtbl.Rows.InsertAt(dr, 0);
            ddlShift.DataSource = dtbl;
            ddlShift.DataTextField = "FULLNAME";
            ddlShift.DataValueField = "ID";
            ddlShift.DataBind();
            objClient = null;
            hshIn = null;
            dtbl = null;
        }
    }

    /// <summary>
    /// Loads branches for the session's financial year "FY" into both the entry and the search
    /// dropdowns, using ShortCode as the display text. No placeholder is inserted, so both lists
    /// start on the first branch, and the grid is first filtered by that branch.
    /// </summary>
    private void DDlBranch()
    {
        WebService.SmsServicesClient objClient = new WebService.SmsServicesClient();
        Hashtable hshIn = new Hashtable();
        DataTable dtbl = new DataTable();

        hshIn.Add("Identity", "BindBranch");
        hshIn.Add("FY", Session["FY"].ToString());
        dtbl = objClient.GetTable("USP_masterBindData", hshIn);
        if (dtbl.Rows.Count > 0)
        {
            DataRow dr = dtbl.NewRow();
            ddlBranch.DataSource = dtbl;
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataBind();

           
            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dtbl;
            ddlSerachBranch.DataBind();
            objClient = null;
            hshIn = null;
            dtbl = null;
        }
    }

    /// <summary>
    /// The button text picks the operation: "Save" inserts a new record using the branch and shift
    /// from the dropdowns, and "Update" changes the record whose ID sits in lblId. Each path also
    /// needs its own permission flag; otherwise a denial is shown. All time and count fields are
    /// sent as raw text, so parsing and validation happen in the procedure.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Made visible again because other handlers hide this label with display none.
        lblMessage.Style.Add("display", "block");
        if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
        {
            WebService.SmsServicesClient objClient = new WebService.SmsServicesClient();
            Hashtable hshIn = new Hashtable();

            // If the "Select" placeholder is still chosen, ShiftID is sent as 0; nothing here
            // rejects it.
            hshIn.Add("BranchId", Convert.ToInt32(ddlBranch.SelectedValue));
            hshIn.Add("ShiftID", Convert.ToInt32(ddlShift.SelectedValue));
            hshIn.Add("DateFrom", txtWEF.Text);
            hshIn.Add("InTime", txtInTime.Text);
            hshIn.Add("OutTime", txtOutTime.Text);
            hshIn.Add("GraceTime", txtGraceTime.Text);
            hshIn.Add("WorkingDuration", txtWorkingDuration.Text);
            hshIn.Add("FDelseHDduration", txtTreatThen.Text);
            hshIn.Add("LateCountAbsent1", txtLateCount1.Text);
            hshIn.Add("LateCountAbsent2", txtLateCount2.Text);
            hshIn.Add("LateCutSalary1", txtCutSalary1.Text);
            hshIn.Add("LateCutSalary2", txtCutSalary2.Text);
            hshIn.Add("Identity", "Insert");

            // The return value is treated as the number of affected rows: above zero means success
            // and the grid is refreshed, while zero or less shows the failure overlay and returns.
            int Count = objClient.GetExecuteQuery("USP_mstAttShiftTimings", hshIn);
            if (Count > 0)
            {

                lblMessage.Text = "<div class='overlay1'>" + "<div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                ShiftTimeGridBind();

            }
            else
            {
                lblMessage.Text = "<div class='overlay1'>" +
                      "<div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                return;
            }
            objClient = null;
            hshIn = null;
        }
        else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
        {
            // The update path reports through lblShowMsg, not lblMessage, so this is the label
            // that has to be made visible.
            lblShowMsg.Style.Add("display", "block");
            WebService.SmsServicesClient objClient = new WebService.SmsServicesClient();
            Hashtable hshIn = new Hashtable();

            // The ID comes from the label that GetData filled and is passed as a string. Branch
            // and shift are not sent, which is why the edit command locks those dropdowns.
            hshIn.Add("ID", lblId.Text);
            hshIn.Add("DateFrom", txtWEF.Text);
            hshIn.Add("InTime", txtInTime.Text);
            hshIn.Add("OutTime", txtOutTime.Text);
            hshIn.Add("GraceTime", txtGraceTime.Text);
            hshIn.Add("WorkingDuration", txtWorkingDuration.Text);
            hshIn.Add("FDelseHDduration", txtTreatThen.Text);
            hshIn.Add("LateCountAbsent1", txtLateCount1.Text);
            hshIn.Add("LateCountAbsent2", txtLateCount2.Text);
            hshIn.Add("LateCutSalary1", txtCutSalary1.Text);
            hshIn.Add("LateCutSalary2", txtCutSalary2.Text);

            hshIn.Add("Identity", "Update");


            int Count = objClient.GetExecuteQuery("USP_mstAttShiftTimings", hshIn);
            if (Count > 0)
            {
                lblShowMsg.Text = "<div class='overlay1'>" + "<div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                ShiftTimeGridBind();
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'>" +
                      "<div id='fadeandscale_Error' class='well'><h4>Record Not Updated !!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                return;
            }
            objClient = null;
            hshIn = null;
        }
        else
        {
            lblShowMsg.Text = "<div class='overlay1'>" +
                      "<div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Fetches grid rows with "GridBindShift", filtered by the selected values of the search
    /// dropdowns; the shift placeholder sends "0". lblRecordCount shows the row count. On an empty
    /// result the grid is cleared, the count becomes "0" and CountRecord is set to zero.
    /// </summary>
    protected void ShiftTimeGridBind()
    {
        WebService.SmsServicesClient objClient = new WebService.SmsServicesClient();
        Hashtable hshIn = new Hashtable();
        DataTable dtbl = new DataTable();

        hshIn.Add("Identity", "GridBindShift");
        hshIn.Add("BranchID", ddlSerachBranch.SelectedValue);
        hshIn.Add("ShiftID", ddlSerchshift.SelectedValue);
        dtbl = objClient.GetTable("USP_mstAttShiftTimings", hshIn);

        if (dtbl.Rows.Count > 0)
        {
            grdShiftTiming.DataSource = dtbl;
            grdShiftTiming.DataBind();
            lblRecordCount.Text = dtbl.Rows.Count.ToString();

        }
        else
        {
            // Binding a null source empties the grid rather than leaving the previous rows on
            // screen.
            grdShiftTiming.DataSource = null;
            grdShiftTiming.DataBind();
            lblRecordCount.Text = "0";
            ViewState["CountRecord"] = 0;
        }

        objClient = null;
        hshIn = null;
        dtbl = null;
    }

    /// <summary>
    /// Loads one record by ID into the popup form and switches the page to Update mode. DDlShift
    /// runs first so that ddlShift holds the full "BindShift" list and the stored ShiftID can be
    /// selected. The add form's "BindShiftNew" list may not contain it. If no row is returned, the
    /// form and mode are left unchanged.
    /// </summary>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient objClient = new WebService.SmsServicesClient();
        Hashtable hshIn = new Hashtable();
        DataTable dtbl = new DataTable();

        hshIn.Add("Identity", "GetData");
        hshIn.Add("ID", ID);
        dtbl = objClient.GetTable("USP_mstAttShiftTimings", hshIn);

        if (dtbl.Rows.Count > 0)
        {
            DDlShift();
            btnSave.Text = "Update";
            lblId.Text = dtbl.Rows[0]["ID"].ToString();
            // Setting Text on a list control selects the item with that value; once items are
            // bound, a value that is not in the list throws ArgumentOutOfRangeException.
            ddlBranch.Text = dtbl.Rows[0]["BranchId"].ToString();
            ddlShift.Text = dtbl.Rows[0]["ShiftID"].ToString();
            txtWEF.Text = dtbl.Rows[0]["DateFrom"].ToString();
            txtInTime.Text = dtbl.Rows[0]["InTime"].ToString();
            txtOutTime.Text = dtbl.Rows[0]["OutTime"].ToString();
            txtGraceTime.Text = dtbl.Rows[0]["GraceTime"].ToString();
            txtWorkingDuration.Text = dtbl.Rows[0]["WorkingDuration"].ToString();
            txtTreatThen.Text = dtbl.Rows[0]["FDelseHDduration"].ToString();
            txtLateCount1.Text = dtbl.Rows[0]["LateCountAbsent1"].ToString();
            txtLateCount2.Text = dtbl.Rows[0]["LateCountAbsent2"].ToString();
            txtCutSalary1.Text = dtbl.Rows[0]["LateCutSalary1"].ToString();
            txtCutSalary2.Text = dtbl.Rows[0]["LateCutSalary2"].ToString();
        }
        objClient = null;
        hshIn = null;
        dtbl = null;
    }

    /// <summary>
    /// Deletes with the "Delete" identity; a positive affected-row count shows the success overlay
    /// and refreshes the grid, and anything else shows the failure message.
    /// </summary>
    private void Delete(int ID)
    {
        WebService.SmsServicesClient objClient = new WebService.SmsServicesClient();
        Hashtable hshIn = new Hashtable();
        hshIn.Add("ID", ID);
        hshIn.Add("Identity", "Delete");
        int count = objClient.GetExecuteQuery("USP_mstAttShiftTimings", hshIn);
        if (count > 0)
        {
            // CSS property names and keywords are case-insensitive, so "Display: Block" behaves
            // the same as the lowercase form used elsewhere.
            lblShowMsg.Style.Add("Display", "Block");
            lblShowMsg.Text = "<div class='overlay1'>" +
                  "<div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            ShiftTimeGridBind();
        }
        else
        {
            lblShowMsg.Text = "<div class='overlay1'>" +
                      "<div id='fadeandscale_Error' class='well'><h4>Record Not Deleted !!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }

        objClient = null;
        hshIn = null;
    }

    /// <summary>
    /// Returns the popup to add mode. It sets the button text to "Save", clears both dropdown
    /// selections, re-enables the dropdowns that the edit command disabled, and empties every
    /// field. It then reloads ddlShift with the add-mode shift list. lblId is left as it is, but
    /// the Save path never reads it.
    /// </summary>
    private void clear()
    {
        btnSave.Text = "Save";
        ddlBranch.SelectedIndex = -1;
        ddlShift.SelectedIndex = -1;
        ddlBranch.Enabled = true;
        ddlShift.Enabled = true;

        txtWEF.Text = string.Empty;
        txtInTime.Text = string.Empty;
        txtOutTime.Text = string.Empty;
        txtGraceTime.Text = string.Empty;
        txtWorkingDuration.Text = string.Empty;
        txtLateCount1.Text = string.Empty;
        txtCutSalary1.Text = string.Empty;
        txtLateCount2.Text = string.Empty;
        txtCutSalary2.Text = string.Empty;
        txtTreatThen.Text = string.Empty;
        DDlShiftAdd();
    }

    /// <summary>
    /// Opens the add popup only with the add flag; both message labels are hidden first so that an
    /// old result doesn't show over the form.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
            DDlShiftAdd();
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
        }
        else
        {
            lblShowMsg.Style.Add("display", "block");
            lblShowMsg.Text = "<div class='overlay1'>" +
                      "<div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Closing the popup also runs clear, so the next time it opens it starts in Save mode rather
    /// than keeping an edited record.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        clear();
    }

    /// <summary>
    /// The page number is kept in ViewState; Convert.ToInt32 of a missing entry gives 0, so nothing
    /// happens until it exceeds 1. It is decremented only above 1, and any conversion error is
    /// swallowed.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                ShiftTimeGridBind();
            }
        }
        catch (Exception)
        {

        }
    }

    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");

        try
        {
            txtPageNo.Text = string.Empty;
            // Worked example: with CountRecord 25 and PageNumber 2, 25 / 2 = 12.5, which rounds up
            // to 13. Since 13 is above 10, PageNumber advances to 3; a value of 10 or less stays
            // on the same page.
            double recordsPerPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);

            double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);
            if (roundedRecordsPerPage > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                ShiftTimeGridBind();
            }
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Grid buttons send the command names "Edits" and "Deletes", with the record ID as the
    /// CommandArgument, which is parsed to int. Each command is checked against its own permission
    /// flag.
    /// </summary>
    protected void grdShiftTiming_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        if (e.CommandName == "Edits")
        {
            if (ViewState["UEDIT"].ToString() == "True")
            {
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                lblMessage.Style.Add("display", "none");
                lblShowMsg.Style.Add("display", "none");
                // Branch and shift are locked while editing because the Update path does not send
                // them, so changing them would have no effect.
                ddlBranch.Enabled = false;
                ddlShift.Enabled = false;
                string ID = e.CommandArgument.ToString();
                GetData(Convert.ToInt32(ID));
            }
            else
            {
                lblShowMsg.Style.Add("display", "Block");
                lblShowMsg.Text = "<div class='overlay1'>" +
                      "<div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }

        if (e.CommandName == "Deletes")
        {
            if (ViewState["UDELETE"].ToString() == "True")
            {
                lblShowMsg.Style.Add("display", "none");
                string ID = e.CommandArgument.ToString();
                // The delete runs immediately, with no confirmation step in this handler.
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblShowMsg.Style.Add("display", "Block");
                lblShowMsg.Text = "<div class='overlay1'>" +
                      "<div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }

    /// <summary>
    /// Reset drops any edit in progress: the button goes back to "Save", so the next submit inserts
    /// a new record.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        clear();
        lblShowMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }

    /// <summary>
    /// Changing either search filter, or clicking search, simply rebinds the grid with the current
    /// dropdown values.
    /// </summary>
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        ShiftTimeGridBind();
        lblShowMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }

    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        ShiftTimeGridBind();
        lblShowMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }

    protected void ddlSerchshift_SelectedIndexChanged(object sender, EventArgs e)
    {
        ShiftTimeGridBind();
        lblShowMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }
}
