/*
 * Code-behind for a page that lists staff app login records for a branch and lets a permitted user
 * set, change or delete a PIN, or generate PINs for the whole branch at once. Page_Load sends
 * requests without a session user to the login page. It then sets five permission flags in
 * ViewState: all "True" for ADMIN, or fetched through CheckPermission for USER. After that it
 * fills the branch list and the grid. Every data call goes through SmsServicesClient with a
 * Hashtable whose "Identity" entry selects what the stored procedure does. Search, paging, branch
 * and radio-button handlers all rebind through BindMainGrid, which reads the filters and
 * ViewState["PageNumber"]. Row commands check a ViewState flag, call a helper, then rebind.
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

public partial class Control_EmployeeAppUser : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{

    /// <summary>
    /// Exposes the request's profile cast to DefaultProfile.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }


    /// <summary>
    /// Setup runs only on the first GET. The flags and page number it stores travel in ViewState,
    /// so every postback handler depends on this first load having run.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"]!=null)
        {
            if (!IsPostBack)
            {
                // Paging starts at 1. BindMainGrid falls back to this value whenever the page box
                // is blank or "0".
                ViewState["PageNumber"] = 1;
                // Assumes UserType is set whenever UserID is. Any type other than ADMIN or USER is
                // redirected to login.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Flags are stored as the string "True", and every later check compares
                    // against exactly that string.
                    ViewState["UADD"] = "True"; ViewState["UDELETE"] = "True"; ViewState["UEDIT"] = "True"; ViewState["UPRINT"] = "True"; ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    BindBranch(); BindMainGrid();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission writes all five flags on every path, so UVIEW is always
                    // present for the check below.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True" )
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        BindMainGrid();
                    }
                    else
                    {
                        AllContent.Visible = false;
                        // The denial markup goes into a label's Text, so it renders as a raw HTML
                        // overlay in place of the hidden content.
                        lblContentMessage.Text = "<div class='overlay1'>" +
                           "<div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }

                }               
                else { Response.Redirect("~/Login.aspx", true); }
            }
        }
        else
        {
            // Passing true ends the response here, so nothing after the redirect runs.
            Response.Redirect("~/Login.aspx", true);
        }
    }

    /// <summary>
    /// Looks up the session user's permissions for the "Staff AppUser" menu and copies the first
    /// row's five permission columns into ViewState. When no row comes back, or any exception is
    /// thrown, all five flags become "False", so the page refuses every action; the exception text
    /// is shown in lblSearchMeassage.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient objService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Staff AppUser");
            dt = objService.GetTable("USP_login", ht);
            if (dt.Rows.Count > 0)
            {
                // A column grants access only if its text is exactly "True"; for example, a bit
                // column holding true converts to "True".
                ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else
            { ViewState["UADD"] = "False"; ViewState["UDELETE"] = "False"; ViewState["UEDIT"] = "False"; ViewState["UPRINT"] = "False"; ViewState["UVIEW"] = "False"; }
            objService = null; ht = null; dt = null;
        }
        catch (Exception err)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblSearchMeassage.Text = err.Message;
        }
    }

    /// <summary>
    /// Fills the branch drop-down with ShortCode as text and ID as value, for the session user and
    /// financial year. BindMainGrid and the generate calls read its SelectedValue, so it must be
    /// bound first, as Page_Load does.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            SmsServicesClient objService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindBranch");
            ht.Add("UserID", Session["Userid"].ToString());
            ht.Add("FY", Session["FY"].ToString());
            dt = objService.GetTable("Usp_MasterBindData", ht);
            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dt;
            ddlSerachBranch.DataBind();
            objService = null; ht = null; dt = null;
        }
        catch (Exception err) { lblSearchMeassage.Text = err.Message; }
    }

    private void BindMainGrid()
    {
        try
        {
            SmsServicesClient objService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "EmpAppUser");
            ht.Add("BranchID", ddlSerachBranch.SelectedValue);
            ht.Add("FY", Session["FY"]);
            // The three checks amount to "not empty". The same search text is sent as both EmpCode
            // and EmpName.
            if (txtSearchEmployeeNo.Text != null && txtSearchEmployeeNo.Text != string.Empty && txtSearchEmployeeNo.Text != "")
            {
                ht.Add("EmpCode", txtSearchEmployeeNo.Text);
                ht.Add("EmpName", txtSearchEmployeeNo.Text);
            }
            // A typed page number wins over ViewState, which lets btnGo's choice take effect; a
            // blank box or "0" uses the stored page.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Non-numeric text throws a FormatException here, caught below, and the message is
                // shown while the grid keeps its old rows.
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            if (txtSearchMobileNo.Text != null && txtSearchMobileNo.Text != string.Empty && txtSearchMobileNo.Text != "")
            {
                ht.Add("MobileNo", txtSearchMobileNo.Text);
            }
            // Any state other than rbInstall being checked, including neither button checked,
            // sends NOTINSTALL.
            if (rbInstall.Checked) {ht.Add("InstallType", "INSTALL");}
            else { ht.Add("InstallType", "NOTINSTALL"); }
            dt = objService.GetTable("USP_ParentLoginUser", ht);
            if (dt.Rows.Count > 0)
            {
                grdGenerateAppPin.DataSource = dt;
                grdGenerateAppPin.DataBind();
                // The total used for paging comes from the first row's "count" column, not from
                // the number of rows returned.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // Binding the empty table clears rows left over from the previous search.
                grdGenerateAppPin.DataSource = dt;
                grdGenerateAppPin.DataBind();
                lblRecordCount.Text = "0";
                // A zero count makes btnGo ignore every page number, because Ceiling(0 / 10) is 0.
                ViewState["CountRecord"] = 0;
            }
            objService = null; ht = null; dt = null;
        }
        catch (Exception err)
        { lblSearchMeassage.Text = err.Message; }
    }

    private void Clear()
    {
        foreach (string item in Request.Form.AllKeys)
        {
            Control myControl = this.Page.FindControl(item);
            if (myControl is TextBox)
            { TextBox myTextBox = (TextBox)myControl; myTextBox.Text = string.Empty; }
            else if (myControl is DropDownList)
            { DropDownList ddlt = (DropDownList)myControl; ddlt.SelectedIndex = -1; }
        }

    }
    /// <summary>
    /// Jumps to the typed page only if it does not exceed Ceiling(CountRecord / 10). For example,
    /// 35 records give 4, so page 4 loads and page 5 is silently ignored. A blank box or "0" shows
    /// an overlay message instead.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Ten rows per page is assumed in this calculation.
                double r = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double i = Math.Ceiling(r);
                // Non-numeric text makes Convert.ToInt32 throw; the catch below shows the message.
                if (i >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblSearchMeassage.Text = string.Empty;
                    // Storing the page in ViewState lets Prev and Next continue from it once the
                    // box is cleared.
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text); BindMainGrid();
                }
            }
            else { lblSearchMeassage.Text = "<div class='overlay1'>" +
                   "<div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>"; }
        }
        catch (Exception err) { lblSearchMeassage.Text = err.Message; }
    }

    /// <summary>
    /// Clears the page box so BindMainGrid uses the ViewState page. Page 1 is the floor, so Prev on
    /// page 1 does nothing.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = (Convert.ToInt32(ViewState["PageNumber"]) - 1);
                BindMainGrid();
            }
        }
        catch (Exception err) { lblSearchMeassage.Text = err.Message; }
    }

    /// <summary>
    /// Advances only while Ceiling(CountRecord / PageNumber) is above 10. With 35 records on page
    /// 3, 35/3 = 11.67 rounds to 12, so page 4 loads; on page 4, 35/4 = 8.75 rounds to 9, so the
    /// page stays.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double r = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double i = Math.Ceiling(r);
            if (i > 10)
            {
                ViewState["PageNumber"] = (Convert.ToInt32(ViewState["PageNumber"]) + 1);
                BindMainGrid();
            }
        }
        catch (Exception err) { lblSearchMeassage.Text = err.Message; }
    }

    /// <summary>
    /// Queues a browser alert that runs after a full or partial postback renders, with msg placed
    /// inside single quotes in the script. Because the key "Confirmation" is fixed, only the first
    /// call per response is registered.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string scripttext = "alert('" + msg + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", scripttext, true);
    }

    /// <summary>
    /// Handles the grid's image-button commands by CommandName. VIEW generates a PIN and needs
    /// UADD, Deletes needs UDELETE, and update needs UEDIT. Each rebinds after acting, so the row's
    /// buttons are re-enabled or disabled by RowDataBound.
    /// </summary>
    protected void grdGenerateAppPin_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        lblContentMessage.Style.Add("display", "block");
        if (e.CommandName == "VIEW")
        {
            if (ViewState["UADD"].ToString() == "True")
            {
                // The clicked button's NamingContainer is its GridViewRow, and the PIN box is
                // looked up in that row.
                GridViewRow gvr = (GridViewRow) (((ImageButton) e.CommandSource).NamingContainer);
                TextBox txtb = (TextBox) gvr.FindControl("lblpassword");
                string password = txtb.Text.Trim();
                // An empty PIN only raises an alert; no service call is made.
                if (password != "")
                {
                    string ID = e.CommandArgument.ToString();
                    ViewState["ID"] = ID;
                    GenerateAppPin(Convert.ToInt32(ID), password);
                    BindMainGrid();
                }
                else { ShowMessage("Please Fill PIN"); }
            }
            else { ShowMessage("Permission Denied..."); }
        }
        else if (e.CommandName == "Deletes")
        {
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                DeleteAppPin(Convert.ToInt32(ID));
                BindMainGrid();
            }
            else { ShowMessage("Permission Denied..."); }

        }
        else if (e.CommandName == "update")
        {
            if (ViewState["UEDIT"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                ImageButton silink = (ImageButton)e.CommandSource;
                GridViewRow row = silink.NamingContainer as GridViewRow;
                string pass = ((TextBox)row.FindControl("lblpassword")).Text;
                string no = ((TextBox)row.FindControl("txtno")).Text;
                int countPass = pass.Length;
                // Only the length is checked, so any four characters pass, for example "12ab". The
                // text is not trimmed here, although UpdateAppPin trims it before sending.
                if (countPass == 4)
                {

                    UpdateAppPin(Convert.ToInt32(ID), pass, no);
                    BindMainGrid();
                }
                else
                {
                    ShowMessage("PIN Must be 4 Digit..");
                }
            }
            else
            {
                ShowMessage("Permission Denied...");
            }
        }
    }

    /// <summary>
    /// Sends the employee ID, the trimmed PIN and mobile number with Identity "UpdateEMPPin". A
    /// positive affected count shows both an overlay and an alert. Any exception is caught without
    /// a message, and the caller's rebind still runs.
    /// </summary>
    private void UpdateAppPin(int EMPID, string password, string no)
    {
        try
        {
            SmsServicesClient objService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("EMPID", EMPID);
            ht.Add("Password", password.Trim());
            ht.Add("MobileNo", no.Trim());
            ht.Add("Identity", "UpdateEMPPin");
            int execute = objService.GetExecuteQuery("USP_ParentLoginUser", ht);
            if (execute > 0)
            {
                lblSearchMeassage.Style.Add("display", "block");
                lblSearchMeassage.Text = "<div class='overlay1'>" +
                   "<div id='fadeandscale_Error' class='well'><h4>PIN Updated Successfully...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                ShowMessage("PIN Updated Successfully");
            }
            else
            {
                ShowMessage("PIN  Not Updated");
            }
        }
        catch (Exception err) { }
    }

    /// <summary>
    /// Deletes the login record by the row's command argument. A positive affected count reports
    /// success. Exceptions end silently, and the caller still rebinds.
    /// </summary>
    private void DeleteAppPin(int ID)
    {
        try
        {
            SmsServicesClient objService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("ID", ID);
            ht.Add("Identity", "Delete");
            int execute = objService.GetExecuteQuery("USP_ParentLoginUser", ht);
            if (execute > 0)
            {
                ShowMessage(" Login ID Deleted Successfully ");
            }
            else
            {
                ShowMessage(" Login ID Not Deleted");
            }
        }
        catch (Exception err) { }
    }

    /// <summary>
    /// Sends the row ID, selected branch, entered PIN and financial year with Identity
    /// "GeneratePin", then reports from the returned value. A result of 0 reports failure, and
    /// every other value reports success. Exceptions end without a message.
    /// </summary>
    private void GenerateAppPin(int ID, string password)
    {
        try
        {
            SmsServicesClient objService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("ID", ID);
            ht.Add("Identity", "GeneratePin");
            ht.Add("BranchID", ddlSerachBranch.SelectedValue);
            ht.Add("Password", password);
            ht.Add("FY", Session["FY"]);
            int execute = objService.GetExecuteQueryWithReturnID("USP_ParentLoginUser", ht);
            if (execute == 1234)
            {
                ShowMessage("PIN Generated Successfully "); 
            }
            else
            {
                switch (execute)
                {
                    case 0: 
                    case 1234:
                        ShowMessage("PIN  No Generated Successful");
                        break;
                    default:
                        ShowMessage("PIN Generated Successfully.");
                        break;
                }
            }
            objService = null; ht = null;

        }
        catch (Exception err) { }
    }
    /// <summary>
    /// Changing the install filter rebinds but keeps the current page number, unlike search and
    /// branch changes.
    /// </summary>
    protected void rbInstall_CheckedChanged(object sender, EventArgs e)
    {
        BindMainGrid();
    }
    protected void rbNotInstall_CheckedChanged(object sender, EventArgs e)
    {
        BindMainGrid();
    }
    /// <summary>
    /// A new search starts again at page 1. The box is cleared so BindMainGrid uses that stored
    /// value.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindMainGrid();

    }
    /// <summary>
    /// For data rows, enables buttons by whether the bound PIN box already has text. A row with a
    /// PIN cannot be generated again, and a row without one cannot be updated or deleted. It
    /// assumes the three image buttons exist whenever lblpassword does, and greys them through the
    /// CSS class.
    /// </summary>
    protected void grdGenerateAppPin_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView rowView = (DataRowView)e.Row.DataItem;
            ImageButton IBview = (ImageButton)e.Row.FindControl("imgbtnView1");
            ImageButton IBupdate = (ImageButton)e.Row.FindControl("imgbtnupdate");
            ImageButton IBDelete = (ImageButton)e.Row.FindControl("imgbtnDel");
            TextBox txtpassword = (TextBox)e.Row.FindControl("lblpassword");
            if (object.Equals(txtpassword, null) == false && txtpassword.Text != "")
            {
                IBview.Enabled = false;
                IBview.CssClass = "disabledImageButton";
            }
            if (object.Equals(txtpassword, null) == false && txtpassword.Text == "")
            {
                IBupdate.Enabled = false;
                IBupdate.CssClass = "disabledImageButton";
                IBDelete.Enabled = false;
                IBDelete.CssClass = "disabledImageButton";
            }
        }
    }
    /// <summary>
    /// A new branch resets paging the same way a new search does, since the old page may not exist
    /// for that branch.
    /// </summary>
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindMainGrid();
    }
    /// <summary>
    /// Needs UADD. Asks the procedure to generate PINs for every record of the selected branch and
    /// year. The alert reports the affected-row count, and the grid is rebound on both success and
    /// failure. Exceptions are caught without a message.
    /// </summary>
    protected void btngenerateAll_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            try
            {
                SmsServicesClient objService = new SmsServicesClient();
                Hashtable ht = new Hashtable();
                DataTable dt = new DataTable();
                ht.Add("Identity", "GenerateAll");
                ht.Add("BranchID", ddlSerachBranch.SelectedValue);
                ht.Add("FY", Session["FY"]);
                
                int execute = objService.GetExecuteQuery("USP_ParentLoginUser", ht);
                if (execute > 0)
                {
                    ShowMessage(execute + " PIN Generated Successfully. Staff PIN is 1234");
                    BindMainGrid();
                }
                else
                {
                    ShowMessage("PIN  Not Generated ");
                    BindMainGrid();
                }
                objService = null; ht = null;

            }
            catch (Exception err) { }
        }
        else
        {
            ShowMessage("Permission Denied.... ");
        }
    }
 }
