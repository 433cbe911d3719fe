/*
 * Shows the logged-in user's assignments in a paged grid fetched through SmsServicesClient, with a
 * type dropdown, a date and title search, and Previous, Next and Go paging. Paging state lives in
 * ViewState: PageNumber is the current page, CountRecord is the total read from the result's count
 * column, and FileID is the key of the row whose upload link was clicked. Whenever the grid is
 * queried, a non-empty, non-zero txtPageNo overrides PageNumber. The paging handlers change
 * PageNumber and then call btnSearch_Click with a null sender, so the query keeps that page
 * instead of resetting to page 1.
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
using WebService;

public partial class SchoolOnline_ViewAssignment : System.Web.UI.Page
{
    /// <summary>
    /// Set only by the Next handler. The page object is rebuilt on every request, so this value
    /// does not survive a postback the way the ViewState entries do.
    /// </summary>
    int pgno;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The dropdown must be bound before the grid because BindGridAssignment reads
        // ddlAssignment. With an empty list, SelectedValue is an empty string rather than "0", so
        // SelectedItem would be null and the grid bind would end in lblErrorMsg.
        if (!Page.IsPostBack)
        {
            ViewState["PageNumber"] = 1;
            BindAssignment();
            BindGridAssignment();
        }
    }
    /// <summary>
    /// Common Method to show message
    /// </summary>
    /// <param name="msg"></param>

    private void ShowMessage(String msg)
    {
        // JavaScriptStringEncode escapes quotes and line breaks so the message stays inside the
        // single-quoted alert literal.
        String _strScript = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        // Registrations with the same type and key "Confirmation" are kept only once per request,
        // so only the first message of a postback is shown.
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", _strScript, true);
    }
    /// <summary>
    /// Gridview item command event click for View 
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grdassigner_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "VIEW1")
        {
            string _strFileID = e.CommandArgument.ToString();
        }
    }
    /// <summary>
    /// Gridview item databound event to handle clickable view
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grdassigner_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView dr = (DataRowView)e.Row.DataItem;
            // The column at index 6 holds the file path. When it equals the placeholder image
            // path, the row has no file.
            string filename = dr[6].ToString(); // for set default image
            string mode = DataBinder.Eval(e.Row.DataItem, "Mode").ToString();
            String submitStatus = DataBinder.Eval(e.Row.DataItem, "Submited_status").ToString();
            LinkButton linkBtn = (LinkButton)e.Row.FindControl("btnUpload");
            Label lblStatus = (Label)e.Row.FindControl("status");
            // The upload link stays visible only for Online rows whose Submited_status is "0". For
            // example, an Offline row hides it, and an Online row with status "1" hides it and
            // shows Submitted in the status label.
            if (mode != "Online")
            {
                linkBtn.Visible = false;
            }
            if (mode == "Online" && submitStatus != "0")
            {
                linkBtn.Visible = false;
                lblStatus.Text = "Submitted";
            }
            if (filename== "/Media/Others/noimage.png")
            {
                ImageButton imgbtnView = (ImageButton)e.Row.FindControl("imgbtnView1");
                imgbtnView.Visible = false;
                imgbtnView.CssClass = "disabledImageButton";

            }
        }
    }
    /// <summary>
    /// Method to bind grid
    /// </summary>
    private void BindGridAssignment()
    {
        try
        {
            SmsServicesClient _ws = new SmsServicesClient();
            Hashtable _htassignment = new Hashtable();
            DataTable _dtassignment = new DataTable();
            // An empty or "0" box falls back to ViewState. Whitespace alone passes this test,
            // trims to an empty string and makes Convert.ToInt32 throw, which the catch shows in
            // lblErrorMsg.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                _htassignment.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                _htassignment.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }

            // A missing UserID in Session throws here and ends in lblErrorMsg rather than an empty
            // grid.
            _htassignment.Add("UserID", Convert.ToInt32(Session["UserID"].ToString()));
            _htassignment.Add("Identity", "BindViewAssigments");
            // The filter sends the item's display text, not its ID. The "Select" row with value
            // "0" becomes an empty string, meaning no type filter.
            _htassignment.Add("Type", ddlAssignment.SelectedValue != "0" ? ddlAssignment.SelectedItem.ToString() : string.Empty);
            _dtassignment = _ws.GetTable("USP_tblStudentGatePass", _htassignment);
            if (_dtassignment.Rows.Count > 0)
            {
                grdassigner.DataSource = _dtassignment;
                grdassigner.DataBind();
                // The count column is read from the first row only. The paging handlers use it as
                // the total number of records, not the number of rows on this page.
                lblRecordCount.Text = _dtassignment.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = _dtassignment.Rows[0]["count"];
            }
            else
            {
                grdassigner.DataSource = _dtassignment;
                grdassigner.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            _ws = null;
            _htassignment = null;
            _dtassignment = null;

        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Changing the type restarts at page 1 and clears any typed page, so the new filter is shown
    /// from its first page. This path sends no Subject or Date, so the title and date boxes are not
    /// applied.
    /// </summary>
    protected void ddlAssignment_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        try
        {
            BindGridAssignment();

        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // A null sender marks a call from the paging handlers, which have already set PageNumber.
        // A real click starts again at page 1.
        if (sender != null)
        {
            ViewState["PageNumber"] = 1;
            txtPageNo.Text = string.Empty;
        }
        try
        {
            String type = string.Empty;
            String Date = string.Empty;
            String Title = string.Empty;
            if (ddlAssignment.SelectedValue != "0")
            {
                type = ddlAssignment.SelectedItem.Text;
            }
            if (txtDateSelect.Text.Trim() != "")
            {
                Date = txtDateSelect.Text.Trim();
            }
            if (txtTitle.Text.Trim() != "")
            {
                Title = txtTitle.Text.Trim();
            }
            SmsServicesClient _ws = new SmsServicesClient();
            Hashtable _htassignment = new Hashtable();
            DataTable _dtassignment = new DataTable();

            _htassignment.Add("UserID", Convert.ToInt32(Session["UserID"].ToString()));
            _htassignment.Add("Identity", "BindViewAssigments");
            _htassignment.Add("Type", type);
            _htassignment.Add("Subject", Title);
            _htassignment.Add("Date", Date);
            // After a Go click txtPageNo still holds the requested page, so that value is sent
            // here; Previous and Next clear it first so that PageNumber is used.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                _htassignment.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                _htassignment.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            _dtassignment = _ws.GetTable("USP_tblStudentGatePass", _htassignment);
            if (_dtassignment.Rows.Count > 0)
            {
                grdassigner.DataSource = _dtassignment;
                grdassigner.DataBind();
                lblRecordCount.Text = _dtassignment.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = _dtassignment.Rows[0]["count"];
            }
            else
            {
                grdassigner.DataSource = _dtassignment;
                grdassigner.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            _ws = null;
            _htassignment = null;
            _dtassignment = null;

        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Upload button click in gridview, keeps the row's file ID
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        // The link's naming container is its GridViewRow, whose RowIndex selects the data key.
        // Storing it in ViewState keeps the file ID across the next postback.
        LinkButton deleteClick = (LinkButton)sender;
        GridViewRow gvr = (GridViewRow)deleteClick.NamingContainer;
        GridView grdItem = (GridView)gvr.NamingContainer;
        string _strFileID = grdassigner.DataKeys[gvr.RowIndex].Value.ToString();
        ViewState["FileID"] = _strFileID;

    }
    /// <summary>
    /// Methode for Image Previous
    /// <param name="sender"></param>
    /// <param name="e"></param>
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        // The message labels are hidden at the start of each paging action so that a message left
        // from an earlier action does not stay on screen.
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {

            Convert.ToInt32(ViewState["PageNumber"]);
            txtPageNo.Text = string.Empty;
            // On page 1 nothing happens, so the page number never drops below 1.
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                btnSearch_Click(null, null);
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Methode for Image Next
    /// <param name="sender"></param>
    /// <param name="e"></param>
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {

            txtPageNo.Text = string.Empty;
            // The stored total is divided by the current page number, not by a page size, and the
            // page advances only while the rounded-up result is above 10. For example, with
            // CountRecord 35 it moves from page 1 (35), page 2 (17.5 rounds to 18) and page 3
            // (11.67 rounds to 12), then stops on page 4 (8.75 rounds to 9).
            Int32 _Pageno = Convert.ToInt32(ViewState["PageNumber"]);
            double recordCount = Convert.ToDouble(ViewState["CountRecord"]);
            double second = Convert.ToDouble(ViewState["PageNumber"]);
            double _result = recordCount / second;
            double res = Math.Ceiling(_result);
            if (res > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                btnSearch_Click(null, null);
            }
            pgno = Convert.ToInt32(ViewState["PageNumber"]);
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Methode for Go button
    /// <param name="sender"></param>
    /// <param name="e"></param>
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // The page count assumes 10 rows per page; for example, 35 records round up to 4
                // pages. Entering 5 then changes nothing and shows no message, and non-numeric
                // text throws into the catch below.
                double recordCount = Convert.ToDouble(ViewState["CountRecord"]);
                double second = Convert.ToDouble(10);
                double _result = recordCount / second;
                double res = Math.Ceiling(_result);
                if (res >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblErrorMsg.Text = string.Empty;
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    // PageNumber is stored before the search so that later Previous and Next
                    // clicks start from the chosen page.
                    btnSearch_Click(null, null);
                }
            }
            else
            {
                lblErrorMsg.Style.Remove("display");
                // Blank or "0" input shows this popup markup in the error label, whose display
                // style was removed just above so that it becomes visible.
                lblErrorMsg.Text = "<div class='overlay1'><div " + "id='fadeandscale_Error' class='well'>" +
                                    "<h4>Can't go by Zero(0) or blank text.</h4><button " +
                                    "class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' " +
                                    "runat='server'>" +
                                    "Close</a></div></div>";

            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Style.Remove("display");
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Method to bind assignment 
    /// </summary>
    private void BindAssignment()
    {
        try
        {
            SmsServicesClient _ws = new SmsServicesClient();
            Hashtable _htassignment = new Hashtable();
            DataTable _dtassignment = new DataTable();
            // The master list is fetched with Identity "mstAssignment". A "Select" row with ID "0"
            // is inserted first, and "0" is the value every handler treats as no type chosen.
            _htassignment.Add("Identity", "mstAssignment");
            _dtassignment = _ws.GetTable("Usp_MasterBindData", _htassignment);
            DataRow dr = _dtassignment.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            _dtassignment.Rows.InsertAt(dr, 0);
            ddlAssignment.DataSource = _dtassignment;
            ddlAssignment.DataTextField = "FullName";
            ddlAssignment.DataValueField = "ID";
            ddlAssignment.DataBind();
            ddlAssignment.SelectedValue = "0";
            _ws = null;
            _htassignment = null;
            _dtassignment = null;
        }
        catch (Exception ex)
        {
            // Errors here appear as an alert, while the grid handlers write them to lblErrorMsg.
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Grid view on Row databound to handle un clickble launch 
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grdAssignment_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView dr = (DataRowView)e.Row.DataItem;
            HtmlAnchor lnkDownload = (HtmlAnchor)e.Row.FindControl("lnkDownload1");

            // The null check covers rows whose template has no lnkDownload1. A link that points at
            // the placeholder image has no real file, so it is hidden.
            if (!object.Equals(lnkDownload, null) && lnkDownload.HRef == "/Media/Others/noimage.png")
            {
                lnkDownload.Visible = false;
            }

        }
    }
    
    /// <summary>
    /// Unlike btnSearch_Click, this always resets to page 1 and clears txtPageNo, so each query it
    /// sends asks for the first page of the filtered results.
    /// </summary>
    protected void btnSearch_Click1(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        try
        {
            String type = string.Empty;
            String Date = string.Empty;
            String Title = string.Empty;
            if (ddlAssignment.SelectedValue != "0")
            {
                type = ddlAssignment.SelectedItem.Text;
            }
            if (txtDateSelect.Text.Trim() != "")
            {
                Date = txtDateSelect.Text.Trim();
            }
            if (txtTitle.Text.Trim() != "")
            {
                Title = txtTitle.Text.Trim();
            }
            SmsServicesClient _ws = new SmsServicesClient();
            Hashtable _htassignment = new Hashtable();
            DataTable _dtassignment = new DataTable();

            _htassignment.Add("UserID", Convert.ToInt32(Session["UserID"].ToString()));
            _htassignment.Add("Identity", "BindViewAssigments");
            _htassignment.Add("Type", type);
            _htassignment.Add("Subject", Title);
            _htassignment.Add("Date", Date);
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                _htassignment.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                _htassignment.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            _dtassignment = _ws.GetTable("USP_tblStudentGatePass", _htassignment);
            if (_dtassignment.Rows.Count > 0)
            {
                grdassigner.DataSource = _dtassignment;
                grdassigner.DataBind();
                lblRecordCount.Text = _dtassignment.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = _dtassignment.Rows[0]["count"];
            }
            else
            {
                grdassigner.DataSource = _dtassignment;
                grdassigner.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            _ws = null;
            _htassignment = null;
            _dtassignment = null;

        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
}
