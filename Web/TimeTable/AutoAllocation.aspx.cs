/*
 * Shows a summary of timetable period allocation and lets the user run allocation procedures from
 * buttons. BindGrid calls one stored procedure through the web service client. It binds the first
 * result table to the grid and reads totals from the second and third tables into labels and a
 * match popup. Each button runs its own procedure and then calls BindGrid again, so the summary
 * reflects the change. The grid's table is kept in view state so that sorting on later postbacks
 * needs no further service call.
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
using System.Data.SqlClient;
using WebService;

public partial class TimeTable_AutoAllocation : System.Web.UI.Page
{
    /// <summary>
    /// Summary values are kept as strings because they come from result cells through ToString and
    /// are joined into label text; BindGrid resets each of them before every load.
    /// </summary>
    string RemainingPeriod = "0";
    string TotalDistribution = "0";
    string TotalNoOfPeriods = "0";
    string TotalMatrixPeriod = "0";
    string ClassSecCount = "0";
    protected void Page_Load(object sender, EventArgs e)
    {
        // With no user in session the page redirects and skips the summary. Passing true ends the
        // current request so no event handler runs.
        if (Session["UserId"] != null)
        {
            if (!IsPostBack)
            {
                // The summary loads only on the first request; the button handlers reload it
                // themselves after their procedures run.
                BindGrid();
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    private void BindGrid()
    {
        RemainingPeriod = "1";
        TotalDistribution = "0"; 
        TotalNoOfPeriods = "0";
        TotalMatrixPeriod = "0";
        ClassSecCount = "0";
        WebService.SmsServicesClient service = new WebService.SmsServicesClient();
        Hashtable hashtable = new Hashtable();
        DataSet dt = new DataSet();
        // The procedure must return at least three tables: grid rows, the remaining-period count,
        // and the distribution and matrix totals; indexing Tables[1] and Tables[2] throws
        // otherwise.
        dt = service.GetDataset("Usp_TTRemainingPeriodSummary", hashtable);
        // Stored before the empty check so that GridView1_Sorting always finds a table, even one
        // with no rows.
        ViewState["dirState"] = dt.Tables[0];
        if (dt.Tables[0].Rows.Count > 0)
        {
            GridView1.DataSource = dt.Tables[0];
            GridView1.DataBind();
        }
        if (dt.Tables[1].Rows.Count > 0)
        {
            RemainingPeriod = dt.Tables[1].Rows[0]["RemainingPeriod"].ToString();
        }
        // A null cell becomes an empty string through ToString, so blanks are reset to "0" to keep
        // the Convert.ToInt32 calls below from throwing.
        if (RemainingPeriod == "")
        {
            RemainingPeriod = "0";
        }
        if (dt.Tables[2].Rows.Count > 0)
        {
            TotalDistribution = dt.Tables[2].Rows[0]["TotalDistribution"].ToString();
            TotalMatrixPeriod = dt.Tables[2].Rows[0]["TotalMatrixPeriod"].ToString();
            TotalNoOfPeriods = dt.Tables[2].Rows[0]["TotalNoOfPeriods"].ToString();
            ClassSecCount = dt.Tables[2].Rows[0]["ClassSecCount"].ToString();
        }
        if (TotalDistribution == "")
        {
            TotalDistribution = "0";
        }
        if (TotalMatrixPeriod == "")
        {
            TotalMatrixPeriod = "0";
        }
        lblDist.Text = "Total Distribution Periods : " + TotalDistribution;
        lblTotalW.Text = "Total Work Load : " + TotalNoOfPeriods + " x " + ClassSecCount + " = " + TotalMatrixPeriod;
        lblTotalWM.Text = "Total Weekly Matrix : " + TotalNoOfPeriods;
        lblTotalCS.Text = "Total Class & Section : " + ClassSecCount;
        lblRemaining.Text = "Total Remaining Periods : " + RemainingPeriod;
        // Allocated periods are distribution minus remaining; for example, 240 distributed with 40
        // remaining shows 200.
        lblTotalAllocated.Text = "Total Allocated Periods  :" + (Convert.ToInt32(TotalDistribution) - Convert.ToInt32(RemainingPeriod));
        // Compares the total work load (periods times class-section count, for example 8 x 30 =
        // 240) against total distribution; only equal values show the success popup.
        if(Convert.ToInt32(TotalMatrixPeriod) == Convert.ToInt32(TotalDistribution))
        {
            lblMatch.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Match Successfully</h4>" +
                             "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            lblMatch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Not Match</h4>" +
                             "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    private void AutoGenerate()
    {
        WebService.SmsServicesClient service = new WebService.SmsServicesClient();
        Hashtable hashtable = new Hashtable();
        // Runs the regeneration procedure with no parameters and ignores its result; the click
        // handler rebinds the summary afterwards.
        service.GetExecuteQuery("USP_TTRegenerateAutoTimeTable", hashtable);
    }
    protected void BtnAutoGenerate_Click(object sender, EventArgs e)
    {
        AutoGenerate();
        BindGrid();
    }
    protected void ButtonClassTeacherAs1stPeriod_Click(object sender, EventArgs e)
    {
        WebService.SmsServicesClient service = new WebService.SmsServicesClient();
        Hashtable hashtable = new Hashtable();
        service.GetExecuteQuery("USP_TTClassTeacherd1stPeriodAllocation", hashtable);
        BindGrid();
    }
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        DataTable dataTable = (DataTable)ViewState["dirState"];
        if (dataTable.Rows.Count > 0)
        {
            // The direction alternates on every sort click, whichever column is clicked, and the
            // first sort is ascending because sortdr starts empty.
            if (Convert.ToString(ViewState["sortdr"]) == "Asc")
            {
                dataTable.DefaultView.Sort = e.SortExpression + " Desc";
                ViewState["sortdr"] = "Desc";
            }
            else
            {
                dataTable.DefaultView.Sort = e.SortExpression + " Asc";
                ViewState["sortdr"] = "Asc";
            }
            GridView1.DataSource = dataTable;
            GridView1.DataBind();
        }
    }
}
