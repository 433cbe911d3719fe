/*
 * Shows a monthly attendance grid for one branch and month, read through the
 * "USP_tblAttStaffPunchDetails" procedure. On first load it sets the rights flags, fills the
 * branch list for the user and financial year, fills the month list, preselects the previous month
 * and binds the grid. Changing either list reloads the grid with the new branch and month; the
 * financial year always comes from the session.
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

public partial class Exam_MonthlyAttendanceSheet : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {

                // Administrators get every right without a lookup; plain users are checked against
                // the "Monthly Attendance Sheet" menu.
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
                    // Builds the first day of the current month so that subtracting one month
                    // works for any day: on 31 March this gives 1 March, then 1 February.
                    DateTime prevMonthStart = new DateTime(now.Year, DateTime.Today.Month, 01);
                    // The month number is formatted as "MM" and turned back into an int to drop
                    // the leading zero, so February gives "2"; in January it gives "12" for the
                    // previous December. This assumes the month list values are these unpadded
                    // month numbers.
                    ddlMonth.SelectedValue = Convert.ToInt32(prevMonthStart.AddMonths(-1).ToString("MM")).ToString();
                    GridEmpLoad();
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
                        GridEmpLoad();
                    }
                    else
                    {
                        lblContentMessage.ForeColor = System.Drawing.Color.Red;
                        // The content panel is left hidden for users without the view right, so
                        // only this message is visible.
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
    /// Reads the user's rights for this menu from the first row returned by "USP_login"; no rows or
    /// any exception sets every flag to "False".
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
            ht.Add("MenuName", "Monthly Attendance Sheet");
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
    /// Fills the branch list with the branches returned for the session user and financial year,
    /// showing ShortCode and keeping ID as the value. With no rows the list stays empty.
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
    /// Fills the month list with MonthName text and ID values; the default month chosen in
    /// Page_Load must be one of these IDs.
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
            dt.NewRow();
            ddlMonth.DataSource = dt;
            ddlMonth.DataTextField = "MonthName";
            ddlMonth.DataValueField = "ID";
            ddlMonth.DataBind();
            o_WebService = null;
            ht = null;
            dt = null;
        }
    }

    /// <summary>
    /// Loads the attendance rows for the selected branch, month and financial year into the grid.
    /// </summary>
    private void GridEmpLoad()
    {
        SmsServicesClient o_WebService = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();

        // With no branch to choose from, the grid is emptied and the working-day count set to 0
        // without calling the service.
        if (string.IsNullOrEmpty(ddlBranch.SelectedValue))
        {
            grdShowAttendance.DataSource = null;
            grdShowAttendance.DataBind();
            lblWorkingDays.Text = "0";
            return;
        }
        ht.Add("Identity", "GridBindMonthAtt");
        ht.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
        ht.Add("AttMonthID", Convert.ToInt32(ddlMonth.SelectedValue));
        ht.Add("FY", Session["FY"]);
        dt = o_WebService.GetTable("USP_tblAttStaffPunchDetails", ht);
        if (dt.Rows.Count > 0)
        {
            grdShowAttendance.DataSource = dt;
            grdShowAttendance.DataBind();
        }
        else
        {
            grdShowAttendance.DataSource = null;
            grdShowAttendance.DataBind();
            // The working-day label is reset only when there is no data; with data it keeps its
            // current value.
            lblWorkingDays.Text = "0";
        }

        o_WebService = null;
        ht = null;
        dt = null;
    }

    protected void ddlMonth_SelectedIndexChanged(object sender, EventArgs e)
    {
        GridEmpLoad();
    }

    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        GridEmpLoad();
    }
}
