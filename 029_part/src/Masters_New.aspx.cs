/*
 * Lists, adds, edits and deletes rows of a simple master table with a short name and a full name.
 * The table is picked by the "Value" query-string entry, and every read or write goes through a
 * web service client that runs a stored procedure with a Hashtable of named parameters. On each
 * request Page_Load checks the session, stores the table name and the add, delete, edit, print and
 * view flags in ViewState, and fills the grid; every later handler reads those ViewState entries.
 * Save, update, delete, search and paging all end by calling GridBind, which reloads the current
 * page of results. Outcomes appear as an HTML popup or exception text in lblMessage, whose display
 * style each handler turns on or off.
 */
using System;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;

public partial class Student_MastersNew : System.Web.UI.Page
{
    /// <summary>
    /// Not kept between requests: set from the query string on the first load and restored from
    /// ViewState["TableName"] on every postback, before any event handler reads it.
    /// </summary>
    private string TableName;

    /// <summary>
    /// Remove content of whole pages if session is expired otherwise Page load Method.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a UserID in session the page content is skipped and the user is sent to the
        // login page; passing true ends the request there.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts at page 1; imgPrev, imgNext and btnGo change this value later.
                ViewState["PageNumber"] = 1;//For Grid Paging
                if (Request.QueryString["Value"] != null)
                {
                    // Kept in ViewState so postbacks can restore it; the label shows it
                    // HTML-encoded because it comes straight from the URL.
                    ViewState["TableName"] = Request.QueryString["value"];
                    TableName = Convert.ToString(ViewState["TableName"]);
                    lblPageName.Text = HttpUtility.HtmlEncode(TableName);
                }
                // Admins get every flag set to "True" without calling the service, and plain users
                // get theirs from CheckPermission. For any other user type no flag is set and the
                // grid is not bound.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    GridBind();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // TableName is already set above, so CheckPermission can map it to a menu
                    // name.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        GridBind();
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
            else
            {
                // Restores the field so btnSave, grid commands and paging work on the same table
                // as the first load.
                TableName = Convert.ToString(ViewState["TableName"]);
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }

    /// <summary>
    /// Check User Permission on Screen and Databes Site
    /// </summary>
    private void CheckPermission()  // web service for check permission
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable h = new Hashtable();
            DataTable dt = new DataTable();

            // Parameters for USP_login are the session credentials plus, for three known table
            // names, the menu name the permission row is looked up by; any other table name sends
            // no MenuName.
            h.Add("Identity", "CheckPermission");
            h.Add("UserName", Session["UserName"]);
            h.Add("Password", Session["Password"]);

            if (TableName == "ExamPerformance")
            {
                h.Add("MenuName", "Exam Performance");
            }
            else if (TableName == "ExamClassGroup")
            {
                h.Add("MenuName", "Exam Group");
            }
            else if (TableName == "GradingScale")
            {
                h.Add("MenuName", "Grading Scale");
            }

            dt = obj.GetTable("USP_login", h);

            // Only the first returned row is read, and each flag is stored in its string form,
            // which later checks compare with "True".
            if (dt.Rows.Count > 0)
            {
                ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                // With no row every permission is denied, so Page_Load then shows the Permission
                // Denied popup instead of the grid.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }

            obj = null;
            h = null;
            dt = null;
        }
        catch (Exception Ex)
        {
            // A failing service call also denies everything and shows the exception text, so later
            // reads of these ViewState flags still find a value.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMessage.Text = Ex.Message;
        }
    }

    /// <summary>
    /// Save Data Values from Screen to data Base.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Makes the message label visible again after paging or search handlers hid it.
        lblMessage.Style.Add("display", "block");
        try
        {
            // The button text doubles as the mode: "Save" inserts, while "Update", set by GetData,
            // edits the row whose ID is in ViewState. Each mode also needs its own permission
            // flag; otherwise the Permission Denied popup is shown.
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                Hashtable h = new Hashtable();
                h.Add("TableName", TableName);
                h.Add("ShortName", txtShortName.Text.Trim());
                h.Add("FullName", txtFullName.Text.Trim());
                // Only these two tables send the session's FY value with the insert.
                if (TableName.ToString() == "ExamClassGroup" || TableName.ToString() == "GradingScale")
                {
                    h.Add("FY", Session["FY"]);
                }
                h.Add("Identity", "Insert");
                // The procedure's return count decides the popup: above zero is success, while
                // zero or less is reported as a duplicate.
                int k = obj.GetExecuteQuery("Usp_mstMasters", h);
                if (k > 0) // if data insert sucessfully than return value greater than zero.
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    // Clear also empties the search box, so the refreshed grid shows the
                    // unfiltered list.
                    Clear(); // clear all textbox 
                    GridBind(); // after data save data refresh grid
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Duplicate Record !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                obj = null;
                h = null;
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblMessage.Style.Add("display", "block");
                WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                // The ID was stored by grdMaster_RowCommand when Edite was clicked;
                // Convert.ToInt32 turns a missing entry into 0.
                int ID = Convert.ToInt32(ViewState["ID"]);
                // Unlike the insert branch, these values are sent without trimming and no FY entry
                // is added.
                string ShortName = txtShortName.Text;
                string FullName = txtFullName.Text;

                // hash table contains pair of property and values of the master table.
                Hashtable h = new Hashtable();
                h.Add("Identity", "Update");
                h.Add("ID", ID);
                h.Add("ShortName", ShortName);
                h.Add("FullName", FullName);
                h.Add("TableName", TableName);
                // A result of zero or less is shown as a name clash, and the form stays in Update
                // mode with its values.
                int k = obj.GetExecuteQuery("Usp_mstMasters", h);
                if (k > 0) // if data updated sucessfully than return value greater than zero.
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    btnSave.Text = "Save"; // Button Update change back into Save.
                    Clear(); // clear all textbox 
                    GridBind();
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Name already exist. Try with another name.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                obj = null;
                h = null;
            }
            else
            {
                // Reached when the mode's flag is not "True", for example when a user with add but
                // not edit permission clicks Update.
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception Ex)
        {
            lblMessage.Text = Ex.Message;
        }
    }

    /// <summary>
    /// fill data in GridView
    /// </summary>
    private void GridBind()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable h = new Hashtable();
            DataTable dt = new DataTable();
            h.Add("TableName", TableName);
            // Set PageNumber in query
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // A typed page number wins over ViewState. Non-numeric text makes Convert.ToInt32
                // throw, and the catch below shows that as the message.
                h.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                // Used when the box is empty or "0", as it is after Prev, Next or Search clear it.
                h.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }

            if (txtSearch.Text != null && txtSearch.Text != string.Empty && txtSearch.Text != "")
            {
                // The search text is trimmed, and an empty box sends no search key at all.
                h.Add("search", txtSearch.Text.Trim());
            }
            if (TableName.ToString() == "ExamClassGroup")
            {
                h.Add("FY", Session["FY"]);
            }
            h.Add("Identity", "Search");

            dt = obj.GetTable("Usp_mstMasters", h);
            if (dt.Rows.Count > 0)
            {
                grdMaster.DataSource = dt;
                grdMaster.DataBind();
                // Each returned row carries a "count" column. The first row's value is kept as the
                // total that imgNext and btnGo use to limit paging.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // An empty result still binds, which clears the grid, and it resets the total to
                // 0.
                grdMaster.DataSource = dt;
                grdMaster.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }

            obj = null;
            h = null;
            dt = null;
        }
        catch (Exception Ex)
        {
            lblMessage.Text = Ex.Message;
        }
    }

    /// <summary>
    /// Grid Button Click RowCommand will be fire 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grdMaster_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Edite only loads the row into the form and checks no flag here; the edit permission is
        // checked when Update is clicked in btnSave_Click.
        if (e.CommandName == "Edite") //If Click of Edite Button.
        {
            string ID = e.CommandArgument.ToString();
            // ViewState for Edit Data 
            ViewState["ID"] = ID;

            lblMessage.Text = string.Empty;
            lblMessage.Style.Add("display", "none");

            GetData(Convert.ToInt32(ID));
        }

        if (e.CommandName == "Deletes")//If Click of Delete Button.
        {
            // Delete is the only grid command gated by a permission flag in this handler.
            if (ViewState["UDELETE"].ToString() == "True")
            {
                lblMessage.Style.Add("display", "block");
                string IDs = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(IDs));
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }

    /// <summary>
    /// Get Data for particular
    /// </summary>
    /// <param name="ID"></param>
    private void GetData(int ID)
    {
        // Loads one row by ID for the current table; with no row the form keeps its values and its
        // current mode.
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable h = new Hashtable();
        DataTable dt = new DataTable();
        h.Add("ID", ID);
        h.Add("Identity", "GetData");
        h.Add("TableName", TableName);
        dt = obj.GetTable("Usp_mstMasters", h);

        if (dt.Rows.Count > 0)
        {
            txtShortName.Text = dt.Rows[0]["ShortName"].ToString();
            txtFullName.Text = dt.Rows[0]["FullName"].ToString();
            // Puts btnSave into Update mode; btnReset_Click or a successful update sets it back to
            // Save.
            btnSave.Text = "Update";
            // For ConcCategory, rows whose short name is STAFF, EWS or NC get the short-name box
            // locked, so only the full name can change. Other rows re-enable the box in case an
            // earlier row locked it.
            if (TableName == "ConcCategory")
            {
                if (dt.Rows[0]["ShortName"].ToString() == "STAFF" || dt.Rows[0]["ShortName"].ToString() == "EWS" || dt.Rows[0]["ShortName"].ToString() == "NC")
                {
                    txtShortName.Enabled = false;
                }
                else
                {
                    txtShortName.Enabled = true;
                }
            }
        }

        obj = null;
        h = null;
        dt = null;
    }

    /// <summary>
    /// Deletes one row by ID from the current table, shows the outcome, and reloads the grid.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable h = new Hashtable();
            h.Add("ID", ID);
            h.Add("Identity", "Delete");
            h.Add("TableName", TableName);
            int k = obj.GetExecuteQuery("Usp_mstMasters", h);
            // As with insert and update, a count above zero means the row was removed.
            if (k > 0) // if data deleted sucessfully than return value greater than zero.
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

            obj = null;
            h = null;

        }
        catch (Exception Ex)
        {
            lblMessage.Text = Ex.Message;
        }
        finally
        {
            // In finally, so the grid is reloaded after success, failure or a service exception
            // alike.
            GridBind();
        }
    }


    // method for search button 
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        // A new search restarts at page 1 and empties the page box, so GridBind uses the ViewState
        // page.
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        GridBind(); //calling method
        lblMessage.Style.Add("display", "none"); // hide the message label.

    }

    /// <summary>
    /// clear the textbox return string.empty
    /// </summary>
    private void Clear()
    {
        txtFullName.Text = string.Empty;
        // Emptying the search box here means each caller's next GridBind shows the unfiltered
        // list.
        txtSearch.Text = string.Empty;
        txtShortName.Text = string.Empty;
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        btnSave.Text = "Save";
        lblMessage.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        // Undoes any lock GetData placed on the short-name box.
        txtShortName.Enabled = true;
        Clear(); //clear all the textbox.
        ViewState["PageNumber"] = 1;// FOR PAGING ON GRID.
        GridBind(); // calling method
    }

    #region Paging

    /// <summary>
    /// Previous Button On Gridview.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        try
        {
            // Clearing the box makes GridBind use the ViewState page instead of a stale typed
            // number.
            txtPageNo.Text = string.Empty;
            lblMessage.Style.Add("display", "none");
            // Page 1 is the floor; on page 1 nothing is reloaded.
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                this.GridBind();
            }
        }
        catch (Exception Ex)
        {
            lblMessage.Text = Ex.Message;
        }
    }

    /// <summary>
    /// next Button On Gridview.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        try
        {
            txtPageNo.Text = string.Empty;
            lblMessage.Style.Add("display", "none");
            // Divides the stored total by the current page number, rounds up, and advances only
            // when the result exceeds 10. For example, a total of 35 on page 2 gives 17.5, rounded
            // to 18, so page 3 loads; the same total on page 4 gives 8.75, rounded to 9, so
            // nothing happens.
            double RecordPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double aa = Math.Ceiling(RecordPage);
            if (aa > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                GridBind();
            }
        }
        catch (Exception Ex)
        {
            lblMessage.Text = Ex.Message;
        }
    }

    /// <summary>
    /// text gair pageno enterd it will go on that pageno
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // The page count assumes 10 rows per page: a total of 35 gives 3.5, rounded up to
                // 4 pages.
                double RecordPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(10);
                double aa = Math.Ceiling(RecordPage);
                // A number above the page count, such as 5 with 4 pages, does nothing and shows no
                // message. A valid number is stored, and GridBind also reads it from the box.
                if (aa >= Convert.ToInt32(txtPageNo.Text))
                {
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    GridBind();
                }
            }
            else
            {
                // Shown for an empty box or exactly "0"; non-numeric text instead throws in
                // Convert.ToInt32, and the exception text is shown.
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception Ex)
        {
            lblMessage.Text = Ex.Message;
        }
    }
    #endregion
}
