/*
 * Edits the short and full names of rows in a master table chosen by the "value" query string,
 * through the Usp_mstMasters stored procedure called via SmsServicesClient with a Hashtable whose
 * "Identity" entry picks the action. The table name is shown on first load, kept in ViewState and
 * reloaded into the TableName field on every postback, so each insert, update, delete, lookup and
 * search sends it. The save button's text selects insert or update. ViewState carries the edited
 * row's ID, the page number and the total record count that the paging buttons use. Every save and
 * delete ends by rebinding the grid.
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

public partial class Student_MastersNew : System.Web.UI.Page
{
    /// <summary>
    /// Reloaded from ViewState in Page_Load because each request gets a new page instance; the
    /// click handlers run after Page_Load and rely on it.
    /// </summary>
    string TableName;
    protected void Page_Load(object sender, EventArgs e)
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
            GridBind();
        }
        else
            TableName = Convert.ToString(ViewState["TableName"]);
    }
    /// <summary>
    /// Inserts when the button reads "Save" and updates ViewState["ID"] when it reads "Update"; any
    /// other text only clears the message. The finally block rebinds the grid whatever the outcome,
    /// including after an exception.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            if (btnSave.Text == "Save")
            {
                SmsServicesClient objsmsService = new SmsServicesClient();
                Hashtable htinsert = new Hashtable();
                htinsert.Add("TableName", TableName);
                htinsert.Add("ShortName", txtShortName.Text.Trim());
                    htinsert.Add("FullName", txtFullName.Text.Trim());
                    htinsert.Add("Identity", "Insert");
                    // A zero count is reported as a duplicate, and the fields stay filled so the
                    // user can change them.
                    int count = objsmsService.GetExecuteQuery("Usp_mstMasters", htinsert);
                    if (count > 0)
                    {
                        lblMessage.Text = "Record Saved Successfully.";
                        lblMessage.ForeColor = System.Drawing.Color.Green;
                        // Clear also empties the search box, so the rebind in finally lists rows
                        // unfiltered.
                        Clear();
                    }
                    else
                    {

                        lblMessage.ForeColor = System.Drawing.Color.Red;
                        lblMessage.Text = "Duplicate Record!";
                    }
                    objsmsService = null;
                    htinsert = null;
            }
            else if (btnSave.Text == "Update")
            {
                SmsServicesClient objsmsService = new SmsServicesClient();


                int ID = Convert.ToInt32(ViewState["ID"]);
                string Shortname = txtShortName.Text;
                string Fullname = txtFullName.Text;
                Hashtable htable = new Hashtable();
                htable.Add("Identity", "Update");
                htable.Add("ID", ID);
                htable.Add("ShortName", Shortname);
                htable.Add("FullName", Fullname);
                htable.Add("TableName", TableName);
                int count = objsmsService.GetExecuteQuery("Usp_mstMasters", htable);
                // A zero count is reported as a name clash and the form stays in Update mode.
                if (count > 0)
                {
                    lblMessage.ForeColor = System.Drawing.Color.Green;
                    lblMessage.Text = "Record Updated!";
                    btnSave.Text = "Save";
                     Clear();
                }
                else
                {
                    lblMessage.ForeColor = System.Drawing.Color.Red;
                    lblMessage.Text = "Name already exist. Try with another name.";
                }
                objsmsService = null;
                htable = null;
                

            }
            else
            {
                lblMessage.Text = String.Empty;
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
        finally
        { GridBind(); }
    }
    /// <summary>
    /// Binds one page of the current table, filtered by txtSearch when it has text. A typed page
    /// number overrides ViewState["PageNumber"], and the first row's "count" column gives the total
    /// stored for paging. Errors appear in lblMessage.
    /// </summary>
    private void GridBind()
    {
        try
        {
            SmsServicesClient objsmsService = new SmsServicesClient();
            Hashtable htable = new Hashtable();
            DataTable dt = new DataTable();
            htable.Add("TableName", TableName);
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != ""  && txtPageNo.Text != "0")
            {
                htable.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htable.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            if (txtSearch.Text != null && txtSearch.Text != string.Empty && txtSearch.Text != "")
            {
                htable.Add("search", txtSearch.Text.Trim());
            }
            htable.Add("Identity", "Search");
            dt = objsmsService.GetTable("Usp_mstMasters", htable);
            if (dt.Rows.Count > 0)
            {
                grdMaster.DataSource = dt;
                grdMaster.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // An empty result is still bound to clear the grid, and the count is set to 0.
                grdMaster.DataSource = dt;
                grdMaster.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            objsmsService = null;
            htable = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }

    }

    protected void grdMaster_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // "Edite" loads the row into the form and switches to Update; "Deletes" removes it, and
        // Delete rebinds the grid itself.
        if (e.CommandName == "Edite")
        {
            string ID = e.CommandArgument.ToString();
            ViewState["ID"] = ID;
            GetData(Convert.ToInt32(ID));
        }
        if (e.CommandName == "Deletes")
        {
            string ID = e.CommandArgument.ToString();
            Delete(Convert.ToInt32(ID));
        }
    }
    /// <summary>
    /// Fills both boxes for the ID and sets Update mode; when no row comes back the form is left
    /// unchanged.
    /// </summary>
    private void GetData(int ID)
    {
        SmsServicesClient objsmsService = new SmsServicesClient();
        Hashtable htable = new Hashtable();
        DataTable table = new DataTable();
        htable.Add("ID", ID);
        htable.Add("Identity", "GetData");
        htable.Add("TableName", TableName);
        table = objsmsService.GetTable("Usp_mstMasters", htable);
        if (table.Rows.Count > 0)
        {
            txtShortName.Text = table.Rows[0]["ShortName"].ToString();
            txtFullName.Text = table.Rows[0]["FullName"].ToString();
            btnSave.Text = "Update";
            // In the ConcCategory table the STAFF, EWS and NC short names are locked from editing
            // while other rows stay editable; btnReset_Click unlocks the box again.
            if (TableName == "ConcCategory")
            {
                if (table.Rows[0]["ShortName"].ToString() == "STAFF" || table.Rows[0]["ShortName"].ToString() == "EWS" || table.Rows[0]["ShortName"].ToString() == "NC")
                {
                    txtShortName.Enabled = false;
                }
                else
                {
                    txtShortName.Enabled = true;
                }
            }
        }
        objsmsService = null;
        htable = null;
        table = null;
    }
    /// <summary>
    /// Deletes by ID within the current table and reports the result; finally rebinds so the grid
    /// reflects the change or the error.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            SmsServicesClient objsmsService = new SmsServicesClient();
            Hashtable htable = new Hashtable();
            htable.Add("ID", ID);
            htable.Add("Identity", "Delete");
            htable.Add("TableName", TableName);
            int count = objsmsService.GetExecuteQuery("Usp_mstMasters", htable);
            if (count > 0)
            {
                lblMessage.ForeColor = System.Drawing.Color.Green;
                lblMessage.Text = "Record Deleted!";
            }
            else
            {
                lblMessage.ForeColor = System.Drawing.Color.Red;
                lblMessage.Text = "Record not Deleted!";

            }
            objsmsService = null;
            htable = null;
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
    /// <summary>
    /// A new search restarts at page 1 and clears the page box so it cannot override that.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        GridBind();
    }
    protected void btnGo_Click(object sender, EventArgs e)
    {
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text!="0")
            {
                // With 10 rows per page, 23 records allow pages 1 to 3; a larger number is ignored
                // without a message.
                double CountPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(10);//Convert count of pages to int
                double RowCount = Math.Ceiling(CountPage);
                if (RowCount >= Convert.ToInt32(txtPageNo.Text))
                {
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
    /// <summary>
    /// Steps back a page, not below 1, after clearing the page box so the stored number drives the
    /// rebind.
    /// </summary>
    protected void btnPrev_Click(object sender, EventArgs e)
    {
        try
        {
            txtPageNo.Text = string.Empty;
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
    protected void btnNext_Click(object sender, EventArgs e)
    {
        try
        {
            txtPageNo.Text = string.Empty;
            // Advances while CountRecord divided by the current page, rounded up, is above 10;
            // with 23 records this allows page 1 to 2 and page 2 to 3 but not beyond.
            double CountPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);//Convert count of pages to int
            double RowCount = Math.Ceiling(CountPage);
            if (RowCount > 10)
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
    /// <summary>
    /// Empties the entry boxes and the search filter but not the page box or the mode.
    /// </summary>
    private void Clear()
    {
        txtFullName.Text = string.Empty;
        txtSearch.Text = string.Empty;
        txtShortName.Text = string.Empty;
    }
    /// <summary>
    /// Returns to insert mode, unlocks the short name box, drops the search filter and resets the
    /// stored page to 1 before rebinding.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        btnSave.Text = "Save";
        lblMessage.Text = String.Empty;
        txtShortName.Enabled = true;
        Clear();
        ViewState["PageNumber"] = 1;
        GridBind();
    }
}
