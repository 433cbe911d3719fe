/*
 * Runs a paged list-and-edit page for simple ShortName/FullName master records of the table named
 * in the query string, where each read and write is a call to the "Usp_mstMasters" procedure
 * through the web service with an "Identity" value choosing the operation. Page_Load stores the
 * table name and the UADD/UEDIT/UDELETE/UPRINT/UVIEW flags in ViewState, and every later handler
 * depends on them. The grid's Edit command loads a row into the text boxes and flips btnSave into
 * update mode, which btnSave_Click reads to choose between insert and update. Paging is kept in
 * ViewState["PageNumber"] and ViewState["CountRecord"], and GridBind re-reads the current page
 * after each change.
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

public partial class Student_MastersNew : System.Web.UI.Page
{
    /// <summary>
    /// Holds the target table name for this request only; on a postback it is refilled from
    /// ViewState in Page_Load, which runs before any button or grid handler that sends it to the
    /// procedure.
    /// </summary>
    private string TableName;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a logged-in user ID the page does nothing but redirect to the login page.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts at page 1 on first load; later page moves are kept in this
                // ViewState value.
                this.ViewState["PageNumber"] = 1;
                if (Request.QueryString["Value"] != null)
                {
                    this.ViewState["TableName"] = Request.QueryString["value"];
                    TableName = Convert.ToString(this.ViewState["TableName"]);
                    // The table name comes from the query string, so it is HTML-encoded before it
                    // is shown as the page heading.
                    lblPageName.Text = HttpUtility.HtmlEncode(TableName);
                }
                // This first bind runs before the permission check, so the grid is filled on first
                // load whatever the user's rights turn out to be.
                GridBind();

                // Administrators get every right without a database lookup; the flags are the
                // strings "True"/"False", and the handlers compare against "True" exactly.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;                    
                    GridBind();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Plain users get their flags from CheckPermission, and the content is shown
                    // only when the view flag comes back as "True".
                    CheckPermission();
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;

                        if (Request.QueryString["Value"] != null)
                        {
                            this.ViewState["TableName"] = Request.QueryString["value"];
                            TableName = Convert.ToString(this.ViewState["TableName"]);
                            lblPageName.Text = HttpUtility.HtmlEncode(TableName);
                        }
                        GridBind();
                    }
                    else
                    {
                        // The content panel stays hidden here, so only this message is visible.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>" + "Permission Denied...You can't see the Page!" + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
            else
            {
                // On postbacks the table name is read back from ViewState so the grid, save and
                // delete calls target the same table as on first load.
                TableName = Convert.ToString(this.ViewState["TableName"]);
            }
        }
        else
        {
            // Passing true ends the response at once, so no code after the redirect runs.
            Response.Redirect("~/Login.aspx", true);
        }
    }

    /// <summary>
    /// Looks up the current user's rights for the "Payroll Masters" menu through the "USP_login"
    /// procedure and writes all five flags into ViewState.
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
            ht.Add("MenuName", "Payroll Masters");
            dt = o_WebService.GetTable("USP_login", ht);

            // Only the first returned row is used; with no rows every right is denied.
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
            // Any failure in the lookup also denies every right, so a service error never leaves
            // the flags unset for the checks that follow.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Saves the form either as a new record or as an edit of the record picked in the grid,
    /// depending on the button text, and always refreshes the grid afterwards.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "block");
        try
        {
            // The button reads "Save" until a grid row is loaded for editing; insert needs the add
            // right.
            if (btnSave.Text == "Save" && this.ViewState["UADD"].ToString() == "True")
            {
                SmsServicesClient o_WebService = new SmsServicesClient();
                Hashtable ht = new Hashtable();

                ht.Add("TableName", TableName);
                ht.Add("ShortName", txtShortName.Text.Trim());
                ht.Add("FullName", txtFullName.Text.Trim());
                ht.Add("Identity", "Insert");

                // A positive affected-row count is taken as success; zero is reported as a
                // duplicate record.
                int i = o_WebService.GetExecuteQuery("Usp_mstMasters", ht);

                if (i > 0)
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>" + "Record Saved Successfully" + "</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    // Clear also empties the search box, so the refreshed grid in the finally
                    // block is unfiltered.
                    Clear();
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + "Duplicate Record !!" + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }

                o_WebService = null;
                ht = null;
            }
            else if (btnSave.Text == "Update" && this.ViewState["UEDIT"].ToString() == "True")
            {
                lblMessage.Style.Add("display", "block");
                SmsServicesClient o_WebService = new SmsServicesClient();
                // The record ID was put in ViewState by the grid's Edit command, which is what
                // allows an update across postbacks.
                int ID = Convert.ToInt32(this.ViewState["ID"]);
                string ShortName = txtShortName.Text;
                string FullName = txtFullName.Text;

                Hashtable ht = new Hashtable();
                ht.Add("Identity", "Update");
                ht.Add("ID", ID);
                ht.Add("ShortName", ShortName);
                ht.Add("FullName", FullName);
                ht.Add("TableName", TableName);

                int i = o_WebService.GetExecuteQuery("Usp_mstMasters", ht);
                if (i > 0)
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>" + "Record Updated Successfully" + "</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    // After a successful update the button returns to "Save", so the next click
                    // inserts a new record.
                    btnSave.Text = "Save";
                    Clear();
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>" + "Name already exist. Try with another name." + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                o_WebService = null;
                ht = null;
            }
            else
            {
                // Reached when the button's mode lacks its matching right, for example "Update"
                // without the edit right.
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + "Permission Denied..." + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
        finally
        {
            // Runs on success, failure or exception so the grid always shows the current state of
            // the table.
            GridBind();
        }
    }

    /// <summary>
    /// Fetches one page of records for the current table, optionally filtered by the search text,
    /// and binds it to the grid.
    /// </summary>
    private void GridBind()
    {
        try
        {
            SmsServicesClient o_WebService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("TableName", TableName);
            // A typed page number wins over the stored one; an empty box or "0" falls back to
            // ViewState. A non-numeric entry throws and its message lands in lblMessage.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            // The search parameter is sent only when the box has text, so an empty box lists all
            // records.
            if(txtSearch.Text != null && txtSearch.Text != string.Empty && txtSearch.Text != "")
            {
                ht.Add("search", txtSearch.Text.Trim());
            }
            ht.Add("Identity", "Search");

            dt = o_WebService.GetTable("Usp_mstMasters", ht);
            if (dt.Rows.Count > 0)
            {
                grdMaster.DataSource = dt;
                grdMaster.DataBind();
                // The "count" column of the first row is read as the total number of matching
                // records; it feeds the count label and the page-limit checks in the Go and Next
                // handlers.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdMaster.DataSource = dt;
                grdMaster.DataBind();
                lblRecordCount.Text = "0";
                // An empty result sets the stored total to zero, which makes Go reject every page
                // number.
                this.ViewState["CountRecord"] = 0;
            }
            o_WebService = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Handles the grid's row buttons; the command argument holds the record ID.
    /// </summary>
    protected void grdMaster_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Loading a record for editing needs no right here; the edit right is checked only when
        // the update is saved.
        if (e.CommandName == "Edite")
        {
            lblMessage.Style.Add("display", "none");
            string ID = e.CommandArgument.ToString();
            this.ViewState["ID"] = ID;
            GetData(Convert.ToInt32(ID));
        }

        if (e.CommandName == "Deletes")
        {
            lblMessage.Style.Add("display", "block");
            // Deleting is refused unless the delete right is "True".
            if (this.ViewState["UDELETE"].ToString() == "True")
            {
                string uid = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(uid));
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + "Permission Denied..." + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }

    /// <summary>
    /// Fills the text boxes from one record and switches the save button to update mode.
    /// </summary>
    private void GetData(int ID)
    {
        SmsServicesClient o_WebService = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("ID", ID);
        ht.Add("Identity", "GetData");
        ht.Add("TableName", TableName);
        dt = o_WebService.GetTable("Usp_mstMasters", ht);
        if (dt.Rows.Count > 0)
        {
            txtShortName.Text = dt.Rows[0]["ShortName"].ToString();
            txtFullName.Text = dt.Rows[0]["FullName"].ToString();
            btnSave.Text = "Update";
            // In the "ConcCategory" table the records with short names STAFF, EWS or NC have their
            // short name locked; any other record of that table unlocks it again.
            if (TableName == "ConcCategory")
            {
                if(dt.Rows[0]["ShortName"].ToString() == "STAFF" || dt.Rows[0]["ShortName"].ToString() == "EWS" || dt.Rows[0]["ShortName"].ToString() == "NC")
                {
                    txtShortName.Enabled = false;
                }
                else
                {
                    txtShortName.Enabled = true;
                }
            }
        }
        o_WebService = null;
        ht = null;
        dt = null;
    }

    /// <summary>
    /// Deletes one record of the current table and reports whether any row was affected.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            SmsServicesClient o_WebService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            
            ht.Add("ID", ID);
            ht.Add("Identity", "Delete");
            ht.Add("TableName", TableName);
            int i = o_WebService.GetExecuteQuery("Usp_mstMasters", ht);

            if (i > 0)
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>" + "Record Deleted Successfully" + "</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + "Record Not Deleted !!" + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            o_WebService = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
        finally
        {
            // The grid is reloaded even when the delete fails or throws.
            this.GridBind();
        }
    }

    /// <summary>
    /// A new search always starts from page 1, so the typed page box is cleared to stop it
    /// overriding the reset.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {        
        txtPageNo.Text = string.Empty;
        this.ViewState["PageNumber"] = 1;
        GridBind();
        lblMessage.Style.Add("display", "none");
    }

    /// <summary>
    /// Jumps to the page typed in the page box if it lies within the page count.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "block");
        try 
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // The page count assumes ten records per page: a total of 35 gives 3.5, rounded up
                // to 4 pages.
                double dblCountFirstCal = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(10);
                double dblTot = Math.Ceiling(dblCountFirstCal);
                // With 4 pages, entering 5 changes nothing and shows no message.
                if (dblTot >= Convert.ToInt32(txtPageNo.Text))
                {
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    GridBind();
                }
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>" + "Can't go by Zero(0) or blank text." + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    protected void btnPrev_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        try {
            txtPageNo.Text = string.Empty;
            // Page 1 is the lower bound; clicking Previous there does nothing.
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                GridBind();
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    protected void btnNext_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        try 
        {
            txtPageNo.Text = string.Empty;
            // Divides the total by the current page number rather than by a page size: with 35
            // records, page 1 gives 35 and page 3 gives 12, both above 10 so Next advances, while
            // page 4 gives 9 and stops.
            double dblCountFirstCal = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            double dblTot = Math.Ceiling(dblCountFirstCal);
            if(dblTot > 10)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
                GridBind();
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Empties the entry boxes and the search filter.
    /// </summary>
    private void Clear()
    {
        txtFullName.Text = string.Empty;
        txtSearch.Text = string.Empty;
        txtShortName.Text = string.Empty;
    }

    /// <summary>
    /// Returns the form to insert mode, unlocks the short name box, drops the filter and shows page
    /// 1 again.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        btnSave.Text = "Save";
        lblMessage.Text = String.Empty;
        lblMessage.Style.Add("display", "none");
        this.txtShortName.Enabled = true;
        this.Clear();
        this.ViewState["PageNumber"] = 1;
        this.GridBind();
    }
}
