/*
 * Shows monthly punch attendance for one branch and month through the
 * "USP_tblAttStaffPunchDetails" procedure and lets users with the add right run a "Generate" step
 * for every employee in the grid. Page_Load sets the rights flags, fills the branch and month
 * lists, preselects the previous month and binds the grid, and changing either list rebinds it.
 * Generation calls the procedure once per grid row, keyed by the row's first data key, and reports
 * a running total of affected rows.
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
using System.Data.SqlClient;
using WebService;

public partial class Exam_MonthlyPunchDetails : System.Web.UI.Page
{
    /// <summary>
    /// The affected-row count of the latest generate call and the running total; as fields of the
    /// page they start at 0 on each request.
    /// </summary>
    int i, j;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {

                // Administrators get every right; plain users are checked against the "Monthly
                // Punch Details" menu.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;
                    DDlBranch();
                    DDlMonth();
                    DateTime now = DateTime.Today;
                    DateTime prevMonthStart = new DateTime(now.Year, DateTime.Today.Month, 01);
                    // Same previous-month choice as elsewhere: in May this selects "4", in January
                    // "12". The month list values must be these unpadded numbers.
                    ddlMonth.SelectedValue = Convert.ToInt32(prevMonthStart.AddMonths(-1).ToString("MM")).ToString();
                    GridEmpPunchLoad();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        DDlBranch();
                        DDlMonth();
                        DateTime now = DateTime.Today;
                        DateTime prevMonthStart = new DateTime(now.Year, DateTime.Today.Month, 01);
                        ddlMonth.SelectedValue = Convert.ToInt32(prevMonthStart.AddMonths(-1).ToString("MM")).ToString();
                        GridEmpPunchLoad();
                    }
                    else
                    {
                        lblContentMessage.ForeColor = System.Drawing.Color.Red;
                        lblContentMessage.Text = "Permission Denied...You can't see the Page!";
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
    /// Reads the user's rights from the first "USP_login" row; an empty result or any exception
    /// denies every right.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient o_WebService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Monthly Punch Details");
            dt = o_WebService.GetTable("USP_login", ht);

            if (dt.Rows.Count > 0)
            {
                this.ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }

            o_WebService = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblShowMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Binds the branches allowed for the session user and financial year, showing ShortCode with
    /// ID as the value.
    /// </summary>
    private void DDlBranch()
    {
        SmsServicesClient o_WebService = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();

        ht.Add("Identity", "BindBranch");
        ht.Add("UserID", Session["Userid"].ToString());
        ht.Add("FY", Session["FY"].ToString());
        dt = o_WebService.GetTable("USP_masterBindData", ht);
        if (dt.Rows.Count > 0)
        {
            dt.NewRow();
            ddlBranch.DataSource = dt;
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataBind();
            o_WebService = null;
            ht = null;
            dt = null;
        }
    }

    /// <summary>
    /// Binds the month list with MonthName text and ID values used as AttMonthID.
    /// </summary>
    private void DDlMonth()
    {
        SmsServicesClient o_WebService = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();

        ht.Add("Identity", "BindMonth");
        dt = o_WebService.GetTable("USP_tblAttStaffPunchDetails", ht);
        if (dt.Rows.Count > 0)
        {
            ddlMonth.DataTextField = "MonthName";
            ddlMonth.DataValueField = "ID";
            ddlMonth.DataSource = dt;
            ddlMonth.DataBind();
            o_WebService = null;
            ht = null;
            dt = null;
        }
    }

    /// <summary>
    /// Loads punch data for the selected branch, month and financial year.
    /// </summary>
    private void GridEmpPunchLoad()
    {
        if (string.IsNullOrEmpty(ddlBranch.SelectedValue))
        {
            // With no branch selected the method returns without touching the grid or the
            // working-day label.
            return;
        }
        SmsServicesClient o_WebService = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();

        ht.Add("Identity", "GridBindMonthAtt");
        ht.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
        ht.Add("AttMonthID", Convert.ToInt32(ddlMonth.SelectedValue));
        ht.Add("FY", Session["FY"]);
        dt = o_WebService.GetTable("USP_tblAttStaffPunchDetails", ht);
        if (dt.Rows.Count > 0)
        {
            grdShowPunchAttendance.DataSource = dt;
            grdShowPunchAttendance.DataBind();
        }
        else
        {
            grdShowPunchAttendance.DataSource = null;
            grdShowPunchAttendance.DataBind();
            lblWorkingDays.Text = "0";
        }

        o_WebService = null;
        ht = null;
        dt = null;
    }

    protected void ddlMonth_SelectedIndexChanged(object sender, EventArgs e)
    {
        GridEmpPunchLoad();
        // Clears the previous generate result so it does not appear to apply to the newly chosen
        // month.
        lblShowMsg.Text = string.Empty;
    }

    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        GridEmpPunchLoad();
    }

    /// <summary>
    /// Runs the "Generate" step for each employee row shown in the grid, provided the button reads
    /// "Generate" and the user has the add right.
    /// </summary>
    protected void btnGenerate_Click(object sender, EventArgs e)
    {
        try
        {
            if (btnGenerate.Text == "Generate" && this.ViewState["UADD"].ToString() == "True")
            {
                foreach (GridViewRow item in grdShowPunchAttendance.Rows)
                {
                    SmsServicesClient o_WebService = new SmsServicesClient();
                    Hashtable ht = new Hashtable();

                    // The employee ID is the first value of the row's data keys, converted to an
                    // int; a value that is not a number throws and its message is shown.
                    ht.Add("EmpID", Convert.ToInt32(grdShowPunchAttendance.DataKeys[item.RowIndex].Values[0].ToString()));                    
                    ht.Add("AttMonthID", ddlMonth.SelectedValue);
                    ht.Add("FY", Session["FY"]);
                    ht.Add("Identity", "Generate");
                    i = o_WebService.GetExecuteQuery("USP_tblAttStaffPunchDetails", ht);
                    // The total is cumulative, so the message reflects all rows so far: counts of
                    // 0, 2, 0 show "Not Generated.." after the first row and success after the
                    // second and third.
                    j = i + j;
                    if (j > 0)
                    {
                        lblShowMsg.ForeColor = System.Drawing.Color.Green;
                        lblShowMsg.Text = "Generated successfully..";
                        // Once the running total is positive, the grid is reloaded after every
                        // later row as well.
                        GridEmpPunchLoad();
                    }
                    else
                    {
                        lblShowMsg.ForeColor = System.Drawing.Color.Red;
                        lblShowMsg.Text = "Not Generated..";
                    }

                    o_WebService = null;
                    ht = null;
                }
            }
            else
            {
                lblShowMsg.ForeColor = System.Drawing.Color.Red;
                // Shown when the button is in another mode or the add right is missing; no row is
                // processed.
                lblShowMsg.Text = "Permission Denied...";
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
}
