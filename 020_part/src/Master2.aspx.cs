/*
 * Lists, searches, pages, adds, edits and deletes short-name/full-name rows of a master table
 * whose name comes from the query string. Every operation goes to the Usp_mstMasters procedure
 * through SmsServicesClient, with an Identity key that picks the action. On first load, Page_Load
 * stores the table name and five permission flags in ViewState: admins get every flag, and users
 * get theirs from CheckPermission. GridBind is the one refresh path, and it records the row count
 * that the paging handlers read. btnSave inserts or updates depending on its own caption, which
 * GetData sets to Update.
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

public partial class Student_MastersNew : System.Web.UI.Page
{
    /// <summary>
    /// Each request gets a new page instance, so this field is not carried over by itself.
    /// Page_Load copies it back from ViewState on every postback, before the event handler runs.
    /// </summary>
    private string TableName;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // GridBind uses this page number whenever txtPageNo is blank or "0". The paging,
                // search and reset handlers change it.
                this.ViewState["PageNumber"] = 1;

                if (Request.QueryString["Value"] != null)
                {
                    // The name is kept in ViewState so that postbacks can restore the field. The
                    // key's case differs from the null check above, and both lookups still match
                    // because query string keys ignore case.
                    this.ViewState["TableName"] = Request.QueryString["value"];

                    TableName = Convert.ToString(this.ViewState["TableName"]);
                   
                    // The name comes straight from the URL, so it is HTML-encoded before it is
                    // shown.
                    lblPageName.Text = HttpUtility.HtmlEncode(TableName);
                }

                // Admins get all five flags as "True" with no service call, and later checks
                // compare against that exact string. A user type other than ADMIN or USER gets no
                // flags and no grid.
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
                    // CheckPermission sets UVIEW on every path: from the service row, or "False"
                    // when there is no row or an error occurs. This keeps the ToString call below
                    // from failing.
                    CheckPermission();
                    if (this.ViewState["UVIEW"].ToString() == "True")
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
                TableName = Convert.ToString(this.ViewState["TableName"]);
            }
        }
        else
        {
            // Passing false lets the rest of this request's page lifecycle run instead of ending
            // the response at once.
            Response.Redirect("~/Login.aspx", false);
        }
    }


    /// <summary>
    /// Asks USP_login, with the session's user name and password and the menu name "Master 1 &amp;
    /// 2", for this user's rights. The first row's UADD, UDELETE, UEDIT, UPRINT and UVIEW columns
    /// are copied into ViewState as strings. When no row comes back, or any exception occurs, every
    /// flag becomes "False", so viewing and all changes are then denied.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient objSmsServices = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Master 1 & 2");

            dt = objSmsServices.GetTable("USP_login", ht);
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
            objSmsServices = null;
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
            lblMessage.Text = ex.Message;
        }
    }


    /// <summary>
    /// The caption decides the action. "Save" inserts when UADD is granted, "Update" rewrites the
    /// row whose ID is in ViewState when UEDIT is granted, and anything else shows Permission
    /// Denied. A returned count above 0 counts as success; any other value is reported as a
    /// duplicate name.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            if (btnSave.Text == "Save" && this.ViewState["UADD"].ToString() == "True")
            {
                SmsServicesClient objSmsServices = new SmsServicesClient();

                Hashtable ht = new Hashtable();

                ht.Add("TableName", TableName);
                ht.Add("ShortName", txtShortName.Text.Trim());
                ht.Add("FullName", txtFullName.Text.Trim());                
                ht.Add("Identity", "Insert");
                int i = objSmsServices.GetExecuteQuery("Usp_mstMasters", ht);
                if (i > 0)
                {
                    lblMessage.Text = "Record Saved Successfully.";
                    lblMessage.ForeColor = System.Drawing.Color.Green;
                    Clear();
                    GridBind();
                }
                else
                {
                    lblMessage.ForeColor = System.Drawing.Color.Red;
                    lblMessage.Text = "Duplicate Record!";
                }
                objSmsServices = null;
                ht = null;
            }
            else if (btnSave.Text == "Update" && this.ViewState["UEDIT"].ToString() == "True")
            {
                SmsServicesClient objSmsServices = new SmsServicesClient();
                // The Edite row command stores this ID. If it is missing, Convert.ToInt32 turns
                // the null into 0.
                int ID = Convert.ToInt32(this.ViewState["ID"]);
                string shortname = txtShortName.Text;
                string fullname = txtFullName.Text;
                Hashtable ht = new Hashtable();
                ht.Add("Identity", "Update");
                ht.Add("ID", ID);
                ht.Add("ShortName", shortname);
                ht.Add("FullName", fullname);
                ht.Add("TableName", TableName);

                int i = objSmsServices.GetExecuteQuery("Usp_mstMasters", ht);
                if (i > 0)
                {
                    lblMessage.ForeColor = System.Drawing.Color.Green;
                    lblMessage.Text = "Record Updated!";
                    btnSave.Text = "Save";
                    Clear();
                    GridBind();
                }
                else
                {
                    lblMessage.ForeColor = System.Drawing.Color.Red;
                    lblMessage.Text = "Name already exist. Try with another name.";
                }
                objSmsServices = null;
                ht = null;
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
    /// A page number typed in txtPageNo, other than "0", overrides ViewState["PageNumber"]. A
    /// non-numeric entry makes Convert.ToInt32 throw; the catch shows the message and the grid
    /// keeps its old rows. The search key is sent only when text is present. The first row's count
    /// column is saved as CountRecord for btnGo. An empty result still binds the empty table, which
    /// clears the grid, and stores 0.
    /// </summary>
    private void GridBind()
    {
        try
        {
            SmsServicesClient objSmsServices = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("TableName", TableName);
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            if (txtSearch.Text != null && txtSearch.Text != string.Empty && txtSearch.Text != "")
            {
                ht.Add("search", txtSearch.Text.Trim());
            }
            ht.Add("Identity", "Search");
            dt = objSmsServices.GetTable("Usp_mstMasters", ht);
            if (dt.Rows.Count > 0)
            {
                grdMaster.DataSource = dt;
                grdMaster.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdMaster.DataSource = dt;
                grdMaster.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
            objSmsServices = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Edite loads the row without checking UEDIT; btnSave_Click checks UEDIT when the update is
    /// saved. Deletes checks UDELETE first. CommandArgument carries the row ID.
    /// </summary>
    protected void grdMaster_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edite")
        {
            string id = e.CommandArgument.ToString();
            this.ViewState["ID"] = id;
            lblMessage.Text = string.Empty;
            GetData(Convert.ToInt32(id));
        }
        if (e.CommandName == "Deletes")
        {
            if (this.ViewState["UDELETE"].ToString() == "True")
            {
                string id = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(id));
            }
            else
            {
                lblMessage.ForeColor = System.Drawing.Color.Red;
                lblMessage.Text = "Permission Denied...";
            }
        }
    }

    /// <summary>
    /// Fetches one row by ID and fills the text boxes, switching btnSave to Update. If no row comes
    /// back, the form and caption stay as they were. For the ConcCategory table, the short names
    /// STAFF, EWS and NC disable the short-name box, and btnReset enables it again.
    /// </summary>
    private void GetData(int ID)
    {
        SmsServicesClient objSmsServices = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("ID", ID);
        ht.Add("Identity", "GetData");
        ht.Add("TableName", TableName);
        dt = objSmsServices.GetTable("Usp_mstMasters", ht);
        if (dt.Rows.Count > 0)
        {
            txtShortName.Text = dt.Rows[0]["ShortName"].ToString();
            txtFullName.Text = dt.Rows[0]["FullName"].ToString();
            btnSave.Text = "Update";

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
        objSmsServices = null;
        ht = null;
        dt = null;
    }

    /// <summary>
    /// The finally block rebinds the grid whether the delete succeeded, affected no row, or threw.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            SmsServicesClient objSmsServices = new SmsServicesClient();
            Hashtable ht = new Hashtable();

            ht.Add("ID", ID);
            ht.Add("Identity", "Delete");
            ht.Add("TableName", TableName);
            int i = objSmsServices.GetExecuteQuery("Usp_mstMasters", ht);
            if (i > 0)
            {
                lblMessage.ForeColor = System.Drawing.Color.Green;
                lblMessage.Text = "Record Deleted!";
            }
            else
            {
                lblMessage.ForeColor = System.Drawing.Color.Red;
                lblMessage.Text = "Record not Deleted!";
            }
            objSmsServices = null;
            ht = null;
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
    /// A new search starts at page 1. txtPageNo is cleared because GridBind would otherwise prefer
    /// the typed page over ViewState.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        GridBind();
    }

    /// <summary>
    /// Clearing the search box as well means the rebind after a save or reset lists rows without a
    /// filter.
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
        // Undoes the lock that GetData places on protected ConcCategory short names.
        txtShortName.Enabled = true;
        Clear();
        this.ViewState["PageNumber"] = 1;
        GridBind(); ;
    }

    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        try
        {
            // Cleared so that GridBind uses the changed ViewState page rather than a typed one.
            txtPageNo.Text = string.Empty;
            // The page never goes below 1. For example, page 3 becomes page 2 and rebinds, while
            // page 1 stays where it is.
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

    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        try
        {
            txtPageNo.Text = string.Empty;
            double pagecount = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            double recount = Math.Ceiling(pagecount);
            // The grid is rebound only when the rounded quotient exceeds 10. For example, 45
            // records on page 2 give ceil(22.5) = 23, so the page becomes 3.
            if (recount > 10)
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
    /// Jumps to the typed page only if it is no more than ceil(CountRecord / 10). With 35 records
    /// that limit is 4, so page 4 loads and page 5 is ignored with no message. A blank or "0" entry
    /// shows an error, and non-numeric input throws, with the catch showing the message.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double pagecount = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(10);
                double recount = Math.Ceiling(pagecount);
                if (recount >= Convert.ToInt32(txtPageNo.Text))
                {
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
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
