/*
 * Code-behind for a page that lists, adds, edits and deletes the short-name/full-name rows of one
 * master table, named by the "Value" query-string entry. Every read and write goes through the
 * SmsServicesClient web service, which calls stored procedures with a Hashtable of parameters; the
 * "Identity" entry picks the operation. Page_Load checks the session, loads permission flags into
 * ViewState and binds the first page. Later postbacks call GridBind again, which pages in groups
 * of 10 using the page number held in ViewState or typed into txtPageNo. The edit ID, table name,
 * page number and total record count also live in ViewState between postbacks.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebService;
using System.Collections;
using System.Data;

public partial class Student_MastersNew : System.Web.UI.Page
{
    /// <summary>
    /// Set from ViewState on every request in Page_Load, which runs before the click and
    /// row-command handlers, so the service calls in those handlers see the current table name.
    /// </summary>
    private string TableName;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Starting page for GridBind when txtPageNo is blank.
                ViewState["PageNumber"] = 1;

                if (Request.QueryString["Value"] != null)
                {
                    // The query-string lookup ignores case, so "Value" and "value" name the same
                    // entry; the table name is kept in ViewState so postbacks can restore it.
                    ViewState["TableName"] = Request.QueryString["value"];
                    TableName = Convert.ToString(ViewState["TableName"]);                                         
                    lblPageName.Text = TableName;
                }

                // Admins get all five flags set to "True" without a service call; users get theirs
                // from CheckPermission.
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
                    // CheckPermission always sets UVIEW, to "False" on a missing row or an error,
                    // so this comparison has a value to test.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        GridBind();
                    }
                    else
                    {
                        lblContentMessage.ForeColor = System.Drawing.Color.Red;
                        lblContentMessage.Text = "Permission Denied...You can't see the Page!";
                    }
                }
            }
            else
            {
                // Restores the field, which does not survive between requests on its own.
                TableName = Convert.ToString(ViewState["TableName"]);
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", false);
        }
    }
    /// <summary>
    /// Copies the add, delete, edit, print and view flags from the first row returned for this user
    /// and the "Master 1 &amp; 2" menu. If no row comes back or the call throws, every flag is
    /// "False" and the user is treated as having no rights.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable htControl = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();

            htControl.Add("Identity","CheckPermission");
            htControl.Add("UserName", Session["UserName"]);
            htControl.Add("Password", Session["Password"]);
            htControl.Add("MenuName", "Master 1 & 2");
            dt = objService.GetTable("USP_login", htControl);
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
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }

            objService = null;
            htControl = null;
            dt = null;
        }
        catch(Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMessage.Text = ex.Message;
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // The button caption selects the mode. It reads "Update" only after GetData has loaded
            // a row, and the matching permission flag must also be "True".
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
                Hashtable htControl = new Hashtable();
                htControl.Add("TableName", TableName);
                htControl.Add("ShortName", txtShortName.Text.Trim());
                htControl.Add("FullName", txtFullName.Text.Trim());
                htControl.Add("Identity", "Insert");
                int result = objService.GetExecuteQuery("Usp_mstMasters", htControl);
                // A non-positive affected-row count is reported as a duplicate, since the
                // procedure's insert result is the only sign of failure.
                if (result>0)
                {
                    lblMessage.Text = "Record Saved Successfully.";
                    lblMessage.ForeColor = System.Drawing.Color.Green;
                    // Clear also empties txtSearch, so the grid rebound next is unfiltered.
                    Clear();
                    GridBind();
                }
                else
                {
                    lblMessage.ForeColor = System.Drawing.Color.Red;
                    lblMessage.Text = "Duplicate Record!";
                }

                objService = null;
                htControl = null;
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                //UPDATE RECORD
                WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
                // The ID that grdMaster_RowCommand stored when Edit was clicked.
                int ID = Convert.ToInt32(ViewState["ID"]);
                string ShortName = txtShortName.Text;
                string FullName = txtFullName.Text;
                Hashtable htControl = new Hashtable();
                htControl.Add("Identity", "Update");
                htControl.Add("ID", ID);
                htControl.Add("ShortName", ShortName);
                htControl.Add("FullName", FullName);
                htControl.Add("TableName", TableName);
                int result =objService.GetExecuteQuery("Usp_mstMasters", htControl);
                if (result>0)
                {
                    lblMessage.ForeColor = System.Drawing.Color.Green;
                    lblMessage.Text = "Record Updated!";
                    // Switches the button back to insert mode once the update succeeds.
                    btnSave.Text = "Save";
                    Clear();
                    GridBind();
                }
                else
                {
                    lblMessage.ForeColor = System.Drawing.Color.Red;
                    lblMessage.Text = "Name already exist. Try with another name.";
                }

                objService = null;
                htControl = null;
            }
            else
            {
                lblMessage.ForeColor = System.Drawing.Color.Red;
                lblMessage.Text = "Permission Denied...";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fetches one page of rows for the current table, with an optional search filter. The
    /// procedure is expected to return a "count" column holding the total number of matches, which
    /// is read from the first row.
    /// </summary>
    private void GridBind()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable htControl = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();

            htControl.Add("TableName", TableName);
            // A typed page number overrides the ViewState one; a non-numeric entry makes
            // Convert.ToInt32 throw, and the message is shown by the catch below.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htControl.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htControl.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            if (txtSearch.Text != null && txtSearch.Text != string.Empty && txtSearch.Text != "")
            {
                htControl.Add("search", txtSearch.Text.Trim());
            }
            htControl.Add("Identity", "Search");
            dt = objService.GetTable("Usp_mstMasters", htControl);
            if (dt.Rows.Count > 0)
            {
                grdMaster.DataSource = dt;
                grdMaster.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                // Kept for the paging handlers, which work out the number of pages from this
                // total.
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // Binding the empty table clears rows left from an earlier page.
                grdMaster.DataSource = dt;
                grdMaster.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }

            objService = null;
            htControl = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    protected void grdMaster_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Edit only loads the row into the form; the UEDIT check happens later in btnSave_Click.
        if (e.CommandName == "Edite")
        {
            String ID = e.CommandArgument.ToString();
            ViewState["ID"] = ID;
            lblMessage.Text = string.Empty;
            GetData(Convert.ToInt32(ID));

        }
        if (e.CommandName == "Deletes")
        {
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblMessage.ForeColor = System.Drawing.Color.Red;
                lblMessage.Text = "Permission Denied...";
            }
        }
    }
    /// <summary>
    /// Fills the text boxes from the stored row and puts the form into update mode. This method has
    /// no try/catch, so a service failure reaches the row-command event unhandled.
    /// </summary>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
        Hashtable htControl = new Hashtable();
        System.Data.DataTable dt = new System.Data.DataTable();
        htControl.Add("ID", ID);
        htControl.Add("Identity", "GetData");
        htControl.Add("TableName", TableName);
        dt = objService.GetTable("Usp_mstMasters", htControl);
        if (dt.Rows.Count > 0)
        {
            txtShortName.Text = dt.Rows[0]["ShortName"].ToString();
            txtFullName.Text = dt.Rows[0]["FullName"].ToString();
            btnSave.Text = "Update";
            // In the ConcCategory table, rows whose short name is STAFF, EWS or NC cannot have
            // that name edited; btnReset_Click enables the box again.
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
        objService = null;
        htControl = null;
        dt = null;
    }
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable htControl = new Hashtable();
            htControl.Add("ID", ID);
            htControl.Add("Identity", "Delete");
            htControl.Add("TableName", TableName);
            int result = objService.GetExecuteQuery("Usp_mstMasters", htControl);
            if (result > 0)
            {
                lblMessage.ForeColor = System.Drawing.Color.Green;
                lblMessage.Text = "Record Deleted!";
            }
            else
            {
                lblMessage.ForeColor = System.Drawing.Color.Red;
                lblMessage.Text = "Record not Deleted!";
            }

            objService = null;
            htControl = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
        finally
        {
            // Runs whether or not the delete succeeded, so the grid always shows the table's
            // current state.
            GridBind();
        }
    }
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        // Clearing the box makes GridBind use the page number from ViewState, which is reset to 1
        // here.
        txtPageNo.Text = string.Empty;
        GridBind();
    }
    /// <summary>
    /// Leaves btnSave's caption alone; callers that leave update mode set it themselves.
    /// </summary>
    private void Clear()
    {
        txtFullName.Text = string.Empty;
        txtSearch.Text = string.Empty;
        txtShortName.Text = string.Empty;
    }
    protected void btnReset_Click(object sender, EventArgs e)
    {
        btnSave.Text = "Save";
        lblMessage.Text = string.Empty;
        txtShortName.Enabled = true;
        Clear();
        ViewState["PageNumber"] = 1;
        GridBind();
    }
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        try
        {
            // Cleared so that GridBind follows the decremented ViewState page and not a stale
            // typed one.
            txtPageNo.Text = string.Empty;
            // Stops at page 1; a click there does nothing.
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
        try
        {
            txtPageNo.Text = string.Empty;
            // The page only advances when this ceiling is above 10, and otherwise the click
            // changes nothing.
            double totalcount = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double result = Math.Ceiling(totalcount);
            if (result > 10)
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
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Page count assumes 10 rows per page; for example, CountRecord 25 gives 2.5,
                // rounded up to 3. Page 3 is accepted, while page 4 is ignored without any
                // message.
                double totalcount = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(10);
                double result = Math.Ceiling(totalcount);
                if (result >= Convert.ToInt32(txtPageNo.Text))
                {
                    // txtPageNo is not cleared here, so GridBind reads the same typed number
                    // again.
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    GridBind();
                }
            }
            else
            {
                lblMessage.ForeColor = System.Drawing.Color.Red;
                lblMessage.Text = "Can't go by Zero(0) or blank text.";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
}
