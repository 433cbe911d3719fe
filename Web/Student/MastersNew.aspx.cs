/*
 * Runs a single web page that lists, adds, edits and deletes the records of a simple master list,
 * with the list picked by the query string. Every read and write goes through the
 * SmsServicesClient proxy: a Hashtable of parameters plus an "Identity" value picks the operation
 * in Usp_mstMasters, and USP_login is used for the permission check. Page_Load keeps the list name
 * and the user's add, edit, delete, print and view rights in ViewState, so the save, row-command
 * and paging handlers can read them on later postbacks. Paging state lives in
 * ViewState["PageNumber"] and ViewState["CountRecord"], and GridBind reloads the grid after each
 * change.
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
using System.Linq;
using System.Web.Profile;
using AjaxControlToolkit;

public partial class Student_MastersNew : System.Web.UI.Page
{
    /// <summary>
    /// Holds the master list name for the current request only, because a new page instance is
    /// built on every request; Page_Load fills it from the query string on first load and from
    /// ViewState on postback, before any handler reads it.
    /// </summary>
    string TableName;
    #region "POST-BACK"
    /// <summary>
    /// Exposes the request's profile cast to DefaultProfile, so a profile of any other type makes
    /// this getter throw an InvalidCastException.
    /// </summary>
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }
    protected HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Any request without a logged-in user falls through to the redirect, so no other code on
        // the page runs without Session["UserID"].
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts at page 1; GridBind falls back to this value whenever the
                // page-number box is empty or "0".
                ViewState["PageNumber"] = 1;
                // Get table name from query string
                if (Request.QueryString["Value"]!=null)
                {
                    // The list name is kept in ViewState so it survives postbacks; if the query
                    // string has no value, TableName stays null and that null is passed to the
                    // service.
                    ViewState["TableName"] = Request.QueryString["value"];
                    TableName = Convert.ToString(ViewState["TableName"]);
                    lblPageName.Text = HttpUtility.HtmlEncode(TableName);
                }
                #region 
                // user rights
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins get every right as the string "True", the exact text that every later
                    // check compares against.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // fill particular details
                    GridBind();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // TableName is already set at this point, so CheckPermission can map it to the
                    // menu name whose rights it looks up.
                    CheckPermission();
                    // Only a user with view rights gets the content panel and the grid; otherwise
                    // only the denial message is shown.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        // fill particular details
                        GridBind();
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                #endregion
            }
            else
            {
                // On postback the list name comes back from ViewState, since the field was not
                // kept from the earlier request.
                TableName = Convert.ToString(ViewState["TableName"]);
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    #endregion
    #region "Check Permission"
    /// <summary>
    /// Looks up the current user's rights for the menu that matches TableName and writes them to
    /// ViewState as the strings "True" or "False", taken from the first row USP_login returns.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            // Instantiate service
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            // Create parameter Hashtable
            Hashtable ht = new Hashtable();
            // Create data table to get result
            DataTable dt = new DataTable();
            // Populate a hash table to get detals of User
            ht.Add("FYID", Session["ID"]);
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            // Maps the list name to a menu name: "ConcCategory" becomes "Concession Category" and
            // "UserRole" becomes "Role", and any name not listed, null included, falls back to
            // "Master 1 & 2".
            if (TableName == "Ledger")
            {
                ht.Add("MenuName", "Ledger");
            }
            else if (TableName == "BusStop")
            {
                ht.Add("MenuName", "BusStop");
            }          
            else if (TableName == "ConcCategory")
            {
                ht.Add("MenuName", "Concession Category");
            }
            else if (TableName == "UserRole")
            {
                ht.Add("MenuName", "Role");
            }
            else
            {
                ht.Add("MenuName", "Master 1 & 2");
            }
            dt = proxy.GetTable("USP_login", ht);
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
                // If no row comes back, every right is set to "False", so the view check in
                // Page_Load denies the page.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            // Dispose used resources
            proxy = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // A service failure denies every right in the same way and shows the exception text.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMessage.Text = ex.Message;
        }
    }
    #endregion
    #region "Button Save -Insert and Update"
    /// <summary>
    /// One button does both insert and update: its text, "Save" or "Update", picks the mode, and
    /// each mode also needs its own right in ViewState.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "block");
        try
        {
            // Insert sends trimmed inputs; if the procedure affects no rows, the result is
            // reported as a duplicate.
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                #region
                WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                ht.Add("FYID", Session["ID"]);
                ht.Add("TableName", TableName);
                ht.Add("ShortName", txtShortName.Text.Trim());
                ht.Add("FullName", txtFullName.Text.Trim());
                ht.Add("Identity", "Insert");
                int result = proxy.GetExecuteQuery("Usp_mstMasters", ht);
                if (result > 0)
                {                   
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    // Clear also empties the search box, so the reload after a save shows the list
                    // without a filter.
                    Clear();
                    GridBind();
                }
                else
                { 
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Duplicate Record !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }               
                proxy = null;
                ht = null;
                #endregion
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblMessage.Style.Add("display", "block");
                #region
                WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
                // The record ID comes from ViewState, where the "Edite" row command stored it;
                // Convert.ToInt32 turns a missing value into 0.
                int ID = Convert.ToInt32(ViewState["ID"]);
                // The update sends the text untrimmed, unlike the insert branch.
                string ShortName = txtShortName.Text;
                string FullName = txtFullName.Text;
                Hashtable ht = new Hashtable();
                ht.Add("Identity", "Update");
                ht.Add("ID", ID);
                ht.Add("FYID", Session["ID"]);
                ht.Add("ShortName", ShortName);
                ht.Add("FullName", FullName);
                ht.Add("TableName", TableName);
                int result = proxy.GetExecuteQuery("Usp_mstMasters", ht);
                if (result > 0)
                {                  
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        // Setting the text back to "Save" returns the form to insert mode after a
                        // successful update.
                        btnSave.Text = "Save";
                        Clear();
                        GridBind();                   
                }
                else
                {
                    // A result of zero or less is reported as a name clash.
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Name already exist. Try with another name.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }                
                proxy = null;
                ht = null;
                #endregion

            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    #endregion
    #region "Gridbind"
    /// <summary>
    /// Loads one page of the list, with an optional search filter, and binds it to grdMaster; the
    /// "count" column of the first row is kept as the total record count used by the paging
    /// handlers.
    /// </summary>
    private void GridBind()
    {
        try
        {
            #region
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("TableName", TableName);
            // A typed page number wins over the stored one; text that is not a number throws in
            // Convert.ToInt32, and the catch below shows that message.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text!="0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            // The search parameter is added only when the box has text, so an empty box asks for
            // the unfiltered list.
            if (txtSearch.Text != null && txtSearch.Text != string.Empty && txtSearch.Text!="")
            {
                ht.Add("search", txtSearch.Text.Trim());
            }
            ht.Add("Identity", "Search");
            dt = proxy.GetTable("Usp_mstMasters", ht);
            if (dt.Rows.Count > 0)
            {
                grdMaster.DataSource = dt;
                grdMaster.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // The empty table is still bound, so the grid is cleared rather than left showing
                // old rows.
                grdMaster.DataSource = dt;
                grdMaster.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }          
            proxy = null;
            ht = null;
            dt = null;
            #endregion
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    #endregion
    #region "Row Command -Get Particular Data for Edit , Delete Particular Data"
    /// <summary>
    /// Handles the grid's custom commands by name; "Edite" only loads the record into the form,
    /// since the edit right is checked later in btnSave_Click.
    /// </summary>
    protected void grdMaster_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edite")
        {
            lblMessage.Style.Add("display", "none");
            #region
            string ID = e.CommandArgument.ToString();
            // The ID is stored for btnSave_Click, which reads it back when the button is in Update
            // mode.
            ViewState["ID"] = ID;
            lblMessage.Style.Add("display", "none");
            GetData(Convert.ToInt32(ID));
            #endregion
        }
        if (e.CommandName == "Deletes")
        {
            #region
            lblMessage.Style.Add("display", "block");
            // Delete is the only row command gated here, by the UDELETE right.
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            #endregion
        }
    }
    /// <summary>
    /// Fills the form with one record and switches the button to Update mode. It has no try/catch
    /// of its own, so a service error goes up to grdMaster_RowCommand.
    /// </summary>
    private void GetData(int ID)
    {

        #region
        WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("ID", ID);
        ht.Add("FYID", Session["ID"]);
        ht.Add("Identity", "GetData");
        ht.Add("TableName", TableName);
        dt = proxy.GetTable("Usp_mstMasters", ht);
        if (dt.Rows.Count > 0)
        {
            txtShortName.Text = dt.Rows[0]["ShortName"].ToString();
            txtFullName.Text = dt.Rows[0]["FullName"].ToString();
            btnSave.Text = "Update";
            // In "ConcCategory", records with the listed short names get a read-only short name
            // field; any other record re-enables it.
            if(TableName == "ConcCategory")
            {
                if(dt.Rows[0]["ShortName"].ToString()=="STAFF"|| dt.Rows[0]["ShortName"].ToString() == "EWS"
                    || dt.Rows[0]["ShortName"].ToString() == "NC"|| dt.Rows[0]["ShortName"].ToString() =="C100")
                {
                    txtShortName.Enabled = false;
                }
                else
                {
                    txtShortName.Enabled = true;
                }
            }
            // In "NATIONALITY", records with the listed short names lock both fields.
            if (TableName == "NATIONALITY")
            {
                if (dt.Rows[0]["ShortName"].ToString() == "IND" || dt.Rows[0]["ShortName"].ToString() == "INDIAN" )
                {
                    txtShortName.Enabled = false;
                    txtFullName.Enabled = false;
                }
                else
                {
                    txtShortName.Enabled = true;
                    txtFullName.Enabled = true;
                }
            }
        }
        // Dispose used resources
        proxy = null;
        ht = null;
        dt = null;
        #endregion

    }
    #endregion
    #region "Delete"
    /// <summary>
    /// Deletes one record by ID and reports whether any row was affected. The finally block reloads
    /// the grid whether the call succeeds, returns zero or throws.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            #region 
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("ID", ID);
            ht.Add("FYID", Session["ID"]);
            ht.Add("Identity", "Delete");
            ht.Add("TableName", TableName);
            int result = proxy.GetExecuteQuery("Usp_mstMasters", ht);
            if (result > 0)
            {               
                lblMessage.Style.Add("Display", "blocks");
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";              
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";              
            }
            // Dispose used resources
            proxy = null;
            ht = null;
            #endregion
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
        finally
        {
            GridBind();
        }
    }
    #endregion
    #region "Search Button Click Event"
    /// <summary>
    /// A new search clears the page box and resets to page 1, so GridBind reads the stored page
    /// number rather than a stale typed one.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        txtPageNo.Text = string.Empty;
        ViewState["PageNumber"] = 1;
        GridBind();
        lblMessage.Style.Add("display", "none");
    }
    #endregion
    #region "Clear"
    /// <summary>
    /// Empties the inputs, including the search box, and re-enables both fields in case GetData
    /// locked them.
    /// </summary>
    private void Clear()
    {
        txtFullName.Text =string.Empty;
        txtSearch.Text = string.Empty;
        txtShortName.Enabled = true;
        txtFullName.Enabled = true;
        txtShortName.Text = string.Empty;
    }
    #endregion    
    /// <summary>
    /// Puts the form back into insert mode and shows the first unfiltered page. Without resetting
    /// the button text, the next save would update the record last loaded.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        btnSave.Text = "Save";
        lblMessage.Style.Add("display", "none");
        txtShortName.Enabled = true;
        txtFullName.Enabled = true;
        Clear();       
            ViewState["PageNumber"] = 1;          
            GridBind();      
    }


    // PREVIOUS GRID VIEW PAGE 
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // The page number never goes below 1; on page 1 nothing reloads.
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                GridBind();
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // Whether to advance depends on the total count divided by the current page. For
            // example, with 45 records on page 2, 45 / 2 = 22.5 rounds up to 23, which is above
            // 10, so the page becomes 3. With 15 records on page 2, 7.5 rounds up to 8, so nothing
            // happens.
            double i = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble((ViewState["PageNumber"]));
            double b = Math.Ceiling(i);
            if (b > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                GridBind();
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // The page count assumes ten rows per page. For example, 45 records give ceil(4.5)
                // = 5 pages, so typing 5 jumps to it, while typing 6 is silently ignored.
                double i = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double b = Math.Ceiling(i);
                // Text that is not a number throws here, and the catch shows the exception text.
                if (b >= Convert.ToInt32(txtPageNo.Text))
                {
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    GridBind();
                }
            }
            else
            {
                lblMessage.Style.Add("display", "block");
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
}
