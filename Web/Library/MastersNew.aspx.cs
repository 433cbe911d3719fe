/*
 * A page for listing and editing the entries of a master table whose name comes from the "Value"
 * query-string parameter. All reads and writes go through a web-service client to the stored
 * procedure USP_libMstMasters, and the "Identity" entry picks the operation: GridBind, Insert,
 * Update, GetData or Delete. Page_Load needs a UserID in session. Admins get every right, while
 * users get rights from CheckPermission; both are stored as "True"/"False" strings in ViewState
 * that the handlers check. The table name, current page, record count and edited row ID also live
 * in ViewState so they survive postbacks.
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

public partial class Library_MastersNew : System.Web.UI.Page
{
    /// <summary>
    /// Rebuilt on every request by Page_Load, from the query string on first load and from
    /// ViewState on postback. If the first request has no Value parameter, it stays unset.
    /// </summary>
    string TableName;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a UserID the user is sent to login and nothing is bound.
        if (Session["UserID"]!=null)
        {
            if (!IsPostBack)
            {
                ViewState["PageNumber"] = 1;
                if (Request.QueryString["Value"] != null)
                {
                    ViewState["TableName"] = Request.QueryString["value"];   
                    TableName = Convert.ToString(ViewState["TableName"]);
                    lblPageName.Text = HttpUtility.HtmlEncode(TableName);
                }
                // Session["UserType"] must be present, because calling ToString on a missing entry
                // throws. A type other than ADMIN or USER gets no rights, no grid binding and no
                // message here.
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
                    CheckPermission();
                    // CheckPermission always leaves UVIEW set, even when the lookup fails, so this
                    // ToString has a value to work on.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        if (Request.QueryString["Value"] != null)
                        {
                            ViewState["TableName"] = Request.QueryString["value"];
                            TableName = Convert.ToString(ViewState["TableName"]);
                            lblPageName.Text = HttpUtility.HtmlEncode(TableName);
                        }
                        GridBind();
                      
                    }
                    else
                    {
                        
                        // Shown in lblContentMessage as a popup overlay, while the grid stays
                        // unbound.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
            else
            {
                // Page_Load runs before postback event handlers, so restoring the table name here
                // lets Save, Delete and paging send it. Without this step they would send an empty
                // name.
                TableName = Convert.ToString(ViewState["TableName"]);
            }
        }
        else
        {
            // Passing false avoids ending the response with a thread abort, so the rest of the
            // page lifecycle still runs.
            Response.Redirect("~/Login.aspx",false);
        }

    }
    
    //=================== Permission Check ========================
    
    private void CheckPermission()
    {
        // Sends the session credentials and the menu name "Masters" to USP_login and copies the
        // first row's five rights into ViewState. If no row comes back, or the call throws, every
        // right is set to "False" and the exception message is shown.
        try
        {
            WebService.SmsServicesClient webClient = new WebService.SmsServicesClient();
            Hashtable HashInput = new Hashtable();
            DataTable dt = new DataTable();
            HashInput.Add("Identity", "CheckPermission");
            HashInput.Add("UserName", Session["UserName"]);
            HashInput.Add("Password", Session["Password"]);
            HashInput.Add("MenuName", "Masters");
            dt = webClient.GetTable("USP_login", HashInput);
            if (dt.Rows.Count > 0)
            {
                // Callers compare these values with the exact string "True", which is what a
                // boolean column gives when converted with ToString.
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
            webClient = null;
            HashInput = null;
            dt = null;
        }
        catch (Exception g)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMessage.Text = g.Message;
        }
    }

    //================================================= Save Button =========================================
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The button's text acts as a mode switch: "Save" inserts, and "Update" (set by GetData)
        // rewrites the row whose ID was stored by the Edite command. Each mode also needs its
        // matching right, or the user is told permission is denied.
        lblMessage.Style.Add("display","block");
        try
        {

            if ((btnSave.Text == "Save") && (ViewState["UADD"].ToString() == "True"))
            {
                WebService.SmsServicesClient webClient = new WebService.SmsServicesClient();
                Hashtable HashInput = new Hashtable();
                HashInput.Add("TableName", TableName);
                HashInput.Add("FullName", txtFullName.Text.Trim());
                HashInput.Add("Identity", "Insert");
                // A result above zero counts as success. Zero or less is reported as a duplicate,
                // since that is the only failure this branch reports.
                int Status = webClient.GetExecuteQuery("USP_libMstMasters", HashInput);
                if (Status > 0)
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    // This also clears the search box, so the rebind in finally shows the list
                    // without a filter.
                    Clear();
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Duplicate Record !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                webClient = null;
                HashInput = null;
            }
            else if ((btnSave.Text == "Update") && (ViewState["UEDIT"].ToString() == "True"))
            {
                lblMessage.Style.Add("display","block");
                WebService.SmsServicesClient webClient = new WebService.SmsServicesClient();
                // Set by the Edite row command. If it is missing, Convert.ToInt32 of null gives 0.
                int ID = Convert.ToInt32(ViewState["ID"]);
                string FullName = txtFullName.Text;
                Hashtable HashInput = new Hashtable();
                HashInput.Add("Identity", "Update");
                HashInput.Add("ID", ID);
                HashInput.Add("FullName", FullName);
                HashInput.Add("TableName", TableName);
                int UpdateStatus = webClient.GetExecuteQuery("USP_libMstMasters", HashInput);
                if (UpdateStatus > 0)
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    Clear();
                    // Returns the form to insert mode, so the next click adds a new record.
                    btnSave.Text = "Save";
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                webClient = null;
                HashInput = null;
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception s)
        {
            lblMessage.Text = s.Message;
        }
        finally
        {

            // Runs after success, failure or an exception, so the grid always shows the current
            // data.
            GridBind();
        }
    }

    //================================= Bind GridView ========================================

    private void GridBind()
    {
        try
        {
            WebService.SmsServicesClient webClient = new WebService.SmsServicesClient();
            Hashtable HashInput = new Hashtable();
            DataTable dt = new DataTable();
            HashInput.Add("TableName", TableName);
            // Text that is blank or exactly "0" falls back to the page number in ViewState. Text
            // that is not numeric makes Convert.ToInt32 throw; the catch then shows the message
            // and leaves the grid as it was.
            if ((txtPageNo.Text != null) && (txtPageNo.Text != string.Empty) && (txtPageNo.Text != "") && (txtPageNo.Text != "0"))
            {
                HashInput.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }

            else
            {
                HashInput.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));

            }
            // The search term is sent only when the box has text, trimmed.
            if ((txtSearch.Text != null) && (txtSearch.Text != string.Empty) && (txtSearch.Text != ""))
            {
                HashInput.Add("search", txtSearch.Text.Trim());
            }
            HashInput.Add("Identity", "GridBind");
            dt = webClient.GetTable("USP_libMstMasters", HashInput);
            if (dt.Rows.Count > 0)
            {
                grdMaster.DataSource = dt;
                grdMaster.DataBind();
                // The total record count is read from the "count" column of the first returned
                // row.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                // Stored raw and converted to double later, when btnGo and btnNext work out the
                // page count.
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {

                // An empty result still binds, so the grid clears, and the count becomes 0. With a
                // count of 0, btnNext never advances.
                grdMaster.DataSource = dt;
                grdMaster.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            webClient = null;
            HashInput = null;
            dt = null;

        }
        catch (Exception s)
        {
            lblMessage.Text = s.Message;

        }
    }

    //================================= Row Command for Edit And Delete ==================================

    protected void grdMaster_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // These command names must match the CommandName values set on the grid's buttons. Edit
        // only loads the row into the form; the UEDIT right is checked later, in btnSave_Click.
        if (e.CommandName == "Edite")
        {
            lblMessage.Text = string.Empty;
            // Hides any earlier popup while the form is filled for editing.
            lblMessage.Style.Add("display","none");
            string Id = e.CommandArgument.ToString();
            ViewState["ID"] = Id;
            GetData(Convert.ToInt32(Id));

        }
        if (e.CommandName == "Deletes")
        {
            lblMessage.Style.Add("display","block");
            // The UDELETE right is checked before the row ID from CommandArgument is passed to
            // Delete.
            if (ViewState["UDELETE"].ToString() == "True")
            {
                lblMessage.Text = string.Empty;
                string Id = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(Id));
            }

            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    
    //========================= Function for Getting Edit Data =============================================

    private void GetData(int ID)
    {
        // There is no try block here, so a failing service call escapes the row command handler.
        WebService.SmsServicesClient webClient = new WebService.SmsServicesClient();
        Hashtable HashInput = new Hashtable();
        DataTable dt = new DataTable();
        HashInput.Add("ID", ID);
        HashInput.Add("Identity", "GetData");
        HashInput.Add("TableName", TableName);
        dt = webClient.GetTable("USP_libMstMasters", HashInput);
        // When the ID matches no row, the form and the button text stay as they were, so the page
        // stays in its current mode.
        if (dt.Rows.Count > 0)
        {
            txtFullName.Text = dt.Rows[0]["FullName"].ToString();
            // Switches btnSave_Click to its update branch.
            btnSave.Text = "Update";

        }
        webClient = null;
        HashInput = null;
        dt = null;



    }
    
    //====================================== Function for Deleting Row =============================================

    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient webClient = new WebService.SmsServicesClient();
            Hashtable HashInput = new Hashtable();
            HashInput.Add("ID", ID);
            HashInput.Add("Identity", "Delete");
            HashInput.Add("TableName", TableName);
            // Success uses the same rule as saving: a result above zero.
            int status = webClient.GetExecuteQuery("USP_libMstMasters", HashInput);
            if (status > 0)
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            webClient = null;
            HashInput = null;


        }
        catch (Exception s)
        {
            lblMessage.Text = s.Message;
        }
        finally
        {

            // Rebinds after success, failure or an exception, so a deleted row leaves the grid.
            GridBind();
        }
    }
    
    //=============================== Image Button for Searching Data =============================================
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        // Clearing the page box makes GridBind use the ViewState page, now 1, so a new search
        // starts on the first page of results.
        txtPageNo.Text = string.Empty;
        ViewState["PageNumber"] = 1;
        GridBind();
        lblMessage.Style.Add("display", "none");
    }
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblMessage.Text = string.Empty;
        lblMessage.Style.Add("display", "block");
        try
        {
            // Blank or "0" is rejected with a popup. Non-numeric text throws in the comparison
            // below, and the catch shows the exception message.
            if ((txtPageNo.Text != null) && (txtPageNo.Text != string.Empty) && (txtPageNo.Text != "") && (txtPageNo.Text != "0"))
            {
                // Assumes ten rows per page. For example, a count of 25 gives 2.5, which rounds up
                // to 3 pages.
                double pages = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double pageCount = Math.Ceiling(pages);
                // With 3 pages, entering 3 loads page 3, while 4 is ignored without any message.
                // The number is also stored in ViewState, so Prev and Next continue from it.
                if (pageCount >= Convert.ToInt32(txtPageNo.Text))
                {
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    GridBind();
                }
                 
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception s)
        {
            lblMessage.Text = s.Message;
        }
    }
    protected void btnPrev_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        try
        {
            // Clearing the page box makes GridBind use the ViewState page instead of the typed
            // one.
            txtPageNo.Text = string.Empty;
            // Stops at page 1, so page numbers never go below 1.
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {

                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                GridBind();
            }

        }
        catch (Exception s)
        {
            lblMessage.Text = s.Message;
        }
    }
    protected void btnNext_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // Uses the same ten-per-page count as btnGo. For example, with 25 records (3 pages)
            // and the current page at 3, 3 > 3 is false, so the page does not move.
            double pages = Convert.ToDouble(ViewState["CountRecord"]) / 10;

            double pageCount = Math.Ceiling(pages);
            if (pageCount > Convert.ToInt32(ViewState["PageNumber"]))
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;

                GridBind();
            }
        }
        catch (Exception s)
        {
            lblMessage.Text = s.Message;
        }
    }

    //===============================  Clear Text Box Value ========================================

    private void Clear()
    {
        // Empties both the name and search boxes but leaves the page box and button mode alone.
        // Callers reset those themselves if needed.
        txtFullName.Text = string.Empty;
        txtSearch.Text = string.Empty;
    }

    //===============================  Clear Text Box Value Outside Button ========================================

    protected void btnReset_Click(object sender, EventArgs e)
    {
        // Drops any edit in progress, returns to insert mode and rebinds from page 1. Because
        // Clear empties the search box, the rebind shows the list without a filter.
        btnSave.Text = "Save";
        lblMessage.Text = string.Empty;
        lblMessage.Style.Add("display","none");
        Clear();
        ViewState["PageNumber"] = 1;
        GridBind();
    }
}
