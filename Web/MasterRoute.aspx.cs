/*
 * Manages route rows as short-name/full-name pairs, with the short name chosen from the
 * ddldroppick dropdown. List, insert, update, fetch and delete requests go to
 * USP_mstMastersforroute through SmsServicesClient, with the table name fixed to Route or ROUTE
 * and the listing sent with BranchID 1. Page_Load sets five permission flags in ViewState: all of
 * them for admins, or those found by CheckPermission under the menu name Route for users. The
 * handlers check these flags before changing data. Results appear as popup HTML placed in
 * lblMessage, whose display style the handlers switch between block and none.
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

public partial class MasterRoute : System.Web.UI.Page
{
    /// <summary>
    /// Each request starts this field empty, and postbacks restore it from ViewState. Only the
    /// ConcCategory comparison in GetData reads it.
    /// </summary>
    private string TableName;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                this.ViewState["PageNumber"] = 1;

                if (Request.QueryString["Value"] != null)
                {
                    this.ViewState["TableName"] = Request.QueryString["value"];

                    TableName = Convert.ToString(this.ViewState["TableName"]);

                    // The caption is fixed to ROUTE, whatever table name the URL carries.
                    lblPageName.Text = "ROUTE";

                    
                }

                // Admins get all five flags as "True", and the handlers compare against that exact
                // string. User types other than ADMIN or USER get no flags and no grid.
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
                    CheckPermission();
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        GridBind();
                    }
                    else
                    {
                        
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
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
            // Passing true ends the response at once, so nothing after the redirect runs for this
            // request.
            Response.Redirect("~/Login.aspx", true);
        }
    }


    /// <summary>
    /// Looks up rights through USP_login under the menu name Route, using the session's user name
    /// and password. The first row's five columns become ViewState strings. When no row comes back,
    /// or any exception occurs, all five are set to "False", which hides the grid and blocks every
    /// change.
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
            ht.Add("MenuName", "Route");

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
    /// Makes the label visible first, since other handlers hide it. The caption picks insert (needs
    /// UADD) or update (needs UEDIT, using the ID stored by the Edite command). The short name is
    /// the dropdown's selected value. A returned count above 0 counts as success; any other value
    /// is reported as a duplicate name.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && this.ViewState["UADD"].ToString() == "True")
            {
                SmsServicesClient objSmsServices = new SmsServicesClient();

                Hashtable ht = new Hashtable();

                ht.Add("TableName", "Route");
                ht.Add("ShortName", ddldroppick.SelectedValue);
                ht.Add("FullName", txtFullName.Text.Trim());
                ht.Add("Identity", "Insert");
                int i = objSmsServices.GetExecuteQuery("USP_mstMastersforroute", ht);
                if (i > 0)
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    Clear();
                    GridBind();
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Duplicate Record !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                objSmsServices = null;
                ht = null;
            }
            else if (btnSave.Text == "Update" && this.ViewState["UEDIT"].ToString() == "True")
            {
                lblMessage.Style.Add("display", "block");
                SmsServicesClient objSmsServices = new SmsServicesClient();
                int ID = Convert.ToInt32(this.ViewState["ID"]);
                string shortname = ddldroppick.SelectedValue;
                string fullname = txtFullName.Text;
                Hashtable ht = new Hashtable();
                ht.Add("Identity", "Update");
                ht.Add("ID", ID);
                ht.Add("ShortName", shortname);
                ht.Add("FullName", fullname);
                ht.Add("TableName", "ROUTE");

                int i = objSmsServices.GetExecuteQuery("USP_mstMastersforroute", ht);
                if (i > 0)
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    // Returns to insert mode, so the next save creates a new route.
                    btnSave.Text = "Save";
                    Clear();
                    GridBind();
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Name already exist. Try with another name.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                objSmsServices = null;
                ht = null;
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

    /// <summary>
    /// Sends the GridBindRoute action with BranchID 1 and table ROUTE. A typed page other than
    /// blank or "0" overrides ViewState["PageNumber"], and search text is added only when present.
    /// The first row's count column becomes CountRecord for the paging handlers. An empty result
    /// binds the empty table and stores 0.
    /// </summary>
    private void GridBind()
    {
        try
        {
            SmsServicesClient objSmsServices = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "GridBindRoute");
            ht.Add("BranchID",1);
            ht.Add("TableName", "ROUTE");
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
            dt = objSmsServices.GetTable("USP_mstMastersforroute", ht);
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
    /// Edite hides the label and loads the row without checking UEDIT; btnSave_Click checks UEDIT
    /// on save. Deletes shows the label and requires UDELETE. CommandArgument carries the row ID.
    /// </summary>
    protected void grdMaster_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edite")
        {
            lblMessage.Style.Add("display", "none");
            string id = e.CommandArgument.ToString();
            this.ViewState["ID"] = id;
            lblMessage.Style.Add("display", "none");
            GetData(Convert.ToInt32(id));
        }
        if (e.CommandName == "Deletes")
        {
            lblMessage.Style.Add("display", "block");
            if (this.ViewState["UDELETE"].ToString() == "True")
            {
                string id = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(id));
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }

    /// <summary>
    /// Loads one route by ID, selects its short name in the dropdown and sets btnSave to Update; if
    /// no row comes back, nothing changes. The lock below runs only when the URL's table name was
    /// ConcCategory, because TableName holds that value while the request itself uses ROUTE.
    /// </summary>
    private void GetData(int ID)
    {
        SmsServicesClient objSmsServices = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("ID", ID);
        ht.Add("Identity", "GetData");
        ht.Add("TableName","ROUTE");
        dt = objSmsServices.GetTable("USP_mstMastersforroute", ht);
        if (dt.Rows.Count > 0)
        {
            ddldroppick.SelectedValue = dt.Rows[0]["ShortName"].ToString();
            txtFullName.Text = dt.Rows[0]["FullName"].ToString();
          
            btnSave.Text = "Update";

            if (TableName == "ConcCategory")
            {
                if (dt.Rows[0]["ShortName"].ToString() == "STAFF" || dt.Rows[0]["ShortName"].ToString() == "EWS" || dt.Rows[0]["ShortName"].ToString() == "NC")
                {
                    ddldroppick.Enabled = false;
                }
                else
                {
                    ddldroppick.Enabled = true;
                }
            }
        }
        objSmsServices = null;
        ht = null;
        dt = null;
    }

    /// <summary>
    /// The finally block rebinds the grid after a success, a zero count or an exception.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            SmsServicesClient objSmsServices = new SmsServicesClient();
            Hashtable ht = new Hashtable();

            ht.Add("ID", ID);
            ht.Add("Identity", "Delete");
            ht.Add("TableName","ROUTE");
            int i = objSmsServices.GetExecuteQuery("USP_mstMastersforroute", ht);
            if (i > 0)
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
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
    /// Restarts at page 1 and clears the typed page so that GridBind uses ViewState. The label is
    /// hidden after the rebind.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        GridBind();
        lblMessage.Style.Add("display", "none");
    }

    /// <summary>
    /// Also empties the search text, so the next rebind lists rows without a filter. The dropdown's
    /// selection is set to the empty value.
    /// </summary>
    private void Clear()
    {
        txtFullName.Text = string.Empty;
        txtSearch.Text = string.Empty;
        ddldroppick.SelectedValue = string.Empty;
    }

    /// <summary>
    /// Returns to insert mode, re-enables the dropdown that GetData may have disabled, and lists
    /// page 1.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        btnSave.Text = "Save";
        lblMessage.Style.Add("display", "none");
        ddldroppick.Enabled = true;
        Clear();
        this.ViewState["PageNumber"] = 1;
        GridBind(); ;
    }

    /// <summary>
    /// Clearing txtPageNo matters because GridBind prefers it. The page moves back only while it is
    /// above 1: page 2 becomes 1, and page 1 stays.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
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

    /// <summary>
    /// The rebind happens only when ceil(CountRecord / PageNumber) is above 10. For example, 45
    /// records on page 2 give ceil(22.5) = 23, so the page becomes 3; otherwise the click does
    /// nothing.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double pagecount = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            double recount = Math.Ceiling(pagecount);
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
    /// Accepts a typed page up to ceil(CountRecord / 10). With 21 records that limit is 3, so page
    /// 3 loads and page 4 is ignored with no message. A blank or "0" entry makes the label visible
    /// with an error popup, and non-numeric input throws in Convert.ToInt32, with the catch setting
    /// the message.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double pagecount = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
                double recount = Math.Ceiling(pagecount);
                if (recount >= Convert.ToInt32(txtPageNo.Text))
                {
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    GridBind();
                }
            }
            else
            {
                lblMessage.Style.Add("display", "block");
                lblMessage.Text= "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
}
