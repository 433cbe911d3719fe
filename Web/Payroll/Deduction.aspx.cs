/*
 * Code-behind for a payroll page where a month's deduction amount for one pay head is entered,
 * saved, viewed, updated or deleted per employee. Every data call goes through SmsServicesClient
 * with a Hashtable of parameters whose "Identity" entry picks the operation inside a stored
 * procedure. Page_Load sets up permissions, the pay head and branch dropdowns, and the default
 * month, all kept in ViewState. The grid is filled by GridBindCheckData, which falls back to
 * GridBind when no saved rows exist, and the button's text ("Save" or "Update") then decides
 * whether Btnmarkattendance_Click inserts or updates.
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

public partial class Payroll_Deduction : System.Web.UI.Page
{
    /// <summary>
    /// Only assigned on the first load from ViewState; a field is not kept across postbacks, so
    /// other methods read ViewState["TableName"] instead.
    /// </summary>
    private string TableName;

    #region For GridView Pagging
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a UserID in session the page redirects to the login page and renders nothing
        // else.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // First day of the current month; one month is subtracted below, so the page opens
                // on the previous month.
                DateTime date = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            
                if (Request.QueryString["Value"] != null)
                {
                    // QueryString lookups ignore case, so "Value" and "value" name the same key;
                    // the pay type is HTML-encoded before it is shown in the page heading.
                    ViewState["TableName"] = Request.QueryString["value"];
                    TableName = Convert.ToString(this.ViewState["TableName"]);

                    lblPageName.Text = HttpUtility.HtmlEncode(TableName);
                }
                // Needs ViewState["TableName"] set above, since the pay heads are filtered by that
                // pay type.
                DropdownPayhead();
                ViewState["PageNumber"] = 1;

                // Permissions are stored in ViewState as the strings "True"/"False", and every
                // button handler compares against "True". Admins get all rights without a service
                // call.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {

                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;
                    string monthYear = date.AddMonths(-1).ToString("MMMM yyyy");
                    // "M yyyy" gives an unpadded month number, e.g. a day in March yields month
                    // "2" and that year, which are split on the space into ViewState.
                    string s = date.AddMonths(-1).ToString("M yyyy");
                    string[] arr = s.Split(' ');
                    ViewState["month"] = arr[0];
                    ViewState["year"] = arr[1];
                    TxtCalendar.Text = monthYear;
                    BindBranch();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // For ordinary users the five rights come from the service; the page content
                    // is shown only when the view right is "True".
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        string monthYear = date.AddMonths(-1).ToString("MMMM yyyy");
                        string s = date.AddMonths(-1).ToString("M yyyy");

                        string[] arr = s.Split(' ');
                        ViewState["month"] = arr[0];
                        ViewState["year"] = arr[1];
                        TxtCalendar.Text = monthYear;
                        BindBranch();
                    }
                    else
                    {
                        // Content stays hidden and only this overlay message is shown.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }

                }
            }
        }
        else
        {
            // The second argument ends the response, so the return after it is not reached.
            Response.Redirect("~/Login.aspx", true);
            return;

        }
    }
    #endregion

    #region User Defined Funtion

    /// <summary>
    /// Asks USP_login for the rights the session user has on the "Other Deduction" menu and copies
    /// the first row's UADD, UDELETE, UEDIT, UPRINT and UVIEW columns into ViewState.
    /// </summary>
    private void CheckPermission()
    {
        try
        {

            SmsServicesClient client = new SmsServicesClient();
            
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            // The credentials come from session values stored at login; the procedure's
            // "CheckPermission" branch is selected by Identity.
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Other Deduction");



            dt = client.GetTable("USP_login", ht);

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
                // No matching row means no rights at all.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";

            }
            client = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // Any failure of the call also denies every right, so a service error cannot leave the
            // page open; the error text is shown to the user.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            Lblmarkmessage.Text = ex.Message;
        }

    }
    /// <summary>
    /// Loads the branches available to the logged-in user for the current financial year into the
    /// branch dropdown, showing ShortCode and posting back ID.
    /// </summary>
    private void BindBranch()
    {

        try
        {
            SmsServicesClient client = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable(); 
            ht.Add("Identity", "BindBranch");
            ht.Add("UserID", Session["Userid"].ToString());
            ht.Add("FY", Session["FY"].ToString());
            dt = client.GetTable("Usp_MasterBindData", ht);
            ddlBranchId.DataTextField = "ShortCode";
            ddlBranchId.DataValueField = "ID";
            ddlBranchId.DataSource = dt;
            ddlBranchId.DataBind();
            client = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            Lblmarkmessage.Text = ex.Message;
        }

    }
    /// <summary>
    /// Fills the pay head dropdown for the page's pay type. Unlike the other loaders it has no
    /// try/catch, so a service error propagates out of Page_Load.
    /// </summary>
    private void DropdownPayhead()
    {
        SmsServicesClient client = new SmsServicesClient();
       
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable(); 
            ht.Add("Identity", "DDLBind");
            ht.Add("PayType", this.ViewState["TableName"]);
            dt = client.GetTable("USP_tblDeduction", ht);
            // A placeholder row is inserted at index 0 with only PayDesc set; GridBind checks for
            // this exact text to avoid showing a grid when no pay head is chosen.
            DataRow dr = dt.NewRow();
            dr["PayDesc"] = "<-Select->";
            dt.Rows.InsertAt(dr, 0);
            DDLPayheadId.DataSource = dt;
            int row1 = dt.Rows.Count;
            DDLPayheadId.DataTextField = "PayDesc";
            DDLPayheadId.DataValueField = "ID";
            DDLPayheadId.DataBind();
            client = null;
            ht = null;
            dt = null;

    }
    #endregion

    #region Textbox TextChanged Event

    /// <summary>
    /// Recalculates a grid row's paid days and present days when the absent count changes. Example:
    /// Days 30, absent 2, paid holidays 1 gives paid days 30 - 2 + 1 = 29; with WD 26, present is
    /// 26 - 2 + 1 = 25.
    /// </summary>
    protected void Txtabsent_TextChanged(object sender, System.EventArgs e)
    {
        TextBox ctrl = (TextBox)sender;
        // The TextBox sits inside a table cell, which sits inside the GridViewRow, so two Parent
        // steps reach the row.
        GridViewRow gvRow = (GridViewRow)ctrl.Parent.Parent;


        TextBox txtabsent = gvRow.FindControl("Txtabsent") as TextBox;
        TextBox txtPaidHolidays = gvRow.FindControl("TxtPaidHolidays") as TextBox;
        Label lblPaidDays = gvRow.FindControl("LblPaidDays") as Label;
        Label lblDays = gvRow.FindControl("LblDays") as Label;
        Label lblPresent = gvRow.FindControl("LblPresent") as Label;
        Label lblWD = gvRow.FindControl("LblWD") as Label;

        // Here the message is only set and the recalculation below still runs.
        if (Convert.ToDouble(txtabsent.Text) > Convert.ToDouble(lblDays.Text))
        {
            Lblmarkmessage.Text = "Absent can not Be Greater Than Present!";
        }
        double absnt = Convert.ToDouble(txtabsent.Text);
        // Paid holidays must be a whole number; a decimal or blank value makes Convert.ToInt32
        // throw, as there is no catch here.
        int paidHolidays = Convert.ToInt32(txtPaidHolidays.Text);

        lblPaidDays.Text = Convert.ToString(Convert.ToDouble(lblDays.Text) - absnt + paidHolidays);
        lblPresent.Text = Convert.ToString(Convert.ToInt32(lblWD.Text) - absnt + paidHolidays);


    }
    /// <summary>
    /// Same recalculation as Txtabsent_TextChanged, triggered from the paid holidays box.
    /// </summary>
    protected void TxtPaidHolidays_TextChanged(object sender, EventArgs e)
    {
        TextBox ctrl = (TextBox)sender;
        GridViewRow gvRow = (GridViewRow)ctrl.Parent.Parent;
        TextBox txtabsent = gvRow.FindControl("Txtabsent") as TextBox;
        TextBox txtPaidHolidays = gvRow.FindControl("TxtPaidHolidays") as TextBox;
        Label lblPaidDays = gvRow.FindControl("LblPaidDays") as Label;
        Label lblDays = gvRow.FindControl("LblDays") as Label;
        Label lblPresent = gvRow.FindControl("LblPresent") as Label;
        Label lblWD = gvRow.FindControl("LblWD") as Label;


        // Here the check returns early, so the row's labels keep their previous values when absent
        // exceeds days.
        if (Convert.ToDouble(txtabsent.Text) > Convert.ToDouble(lblDays.Text))
        {
            Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error4' class='well'><h4>Absent can not Be Greater Than Present!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            return;
        }

        double absnt = Convert.ToDouble(txtabsent.Text);
        int paidHolidays = Convert.ToInt32(txtPaidHolidays.Text);

        lblPaidDays.Text = Convert.ToString(Convert.ToDouble(lblDays.Text) - absnt + paidHolidays);
        lblPresent.Text = Convert.ToString(Convert.ToInt32(lblWD.Text) - absnt + paidHolidays);

    }

    #endregion

    #region MarkAttendance

    /// <summary>
    /// Loads the grid for the month held in ViewState, sorted by name. The button is reset to
    /// "Save" first and GridBindCheckData switches it to "Update" if saved rows exist.
    /// </summary>
    protected void BtnGenerate_Click(object sender, EventArgs e)
    {

        
        Btnmarkattendance.Text = "Save";

        if (ViewState["month"] != null && ViewState["year"] != null)
        {
            GridBindCheckData(Convert.ToInt32(ViewState["month"]), Convert.ToInt32(ViewState["year"]), "Name");
        }

      
    }

    /// <summary>
    /// Asks for deductions already saved for the month, year, financial year, pay head and branch.
    /// If any come back the grid shows them in update mode; otherwise GridBind loads the entry list
    /// instead.
    /// </summary>
    private void GridBindCheckData(int month, int year, string orderby)
    {
        
            SmsServicesClient client = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable(); 
            ht.Add("Identity", "select");
            ht.Add("MonthID", month);
            ht.Add("Orderby", orderby);
            ht.Add("Year", year);
            ht.Add("FY", this.Session["FY"]);
            ht.Add("PayheadID", DDLPayheadId.SelectedValue);
            ht.Add("Branchid", ddlBranchId.SelectedValue);
            int typedPage;
            // A page number typed in txtPageNo wins over the stored page when it parses and is not
            // "0"; the Next and Prev handlers clear the box so the stored page is used.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
            {
                ht.Add("PageNumber", typedPage);
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            dt = client.GetTable("USP_TblDeduction", ht);

            if (dt.Rows.Count > 0)
            {
               
                GridView1.DataSource = dt;
                GridView1.DataBind();
                Btnmarkattendance.Text = "Update";
                // Each returned row carries the total record count in its "count" column; it is
                // kept in ViewState for the paging buttons.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];

            }
            else
            {
                // Passes the month and year from ViewState rather than the parameters; both
                // callers put the same values there first.
                GridBind(Convert.ToInt32(ViewState["month"]), Convert.ToInt32(ViewState["year"]), orderby);
            }
       
           
            client = null; 
            ht = null; 
            dt = null;
           
        
    }

    /// <summary>
    /// Loads the rows to enter new deductions into, using the "GridBind" branch of the same
    /// procedure and the same filters and paging as GridBindCheckData, and leaves the button in
    /// "Save" mode.
    /// </summary>
    private void GridBind(int month, int year, string orderby)
    {
    
            SmsServicesClient client = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable(); 
            ht.Add("Identity", "GridBind");
            ht.Add("FY", Session["FY"]);
            ht.Add("year", year);
            ht.Add("MonthID", month);
            ht.Add("Orderby", orderby);
            ht.Add("Branchid", ddlBranchId.SelectedValue);
            ht.Add("PayheadID", this.DDLPayheadId.SelectedValue);
            int typedPage;
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
            {
                ht.Add("PageNumber", typedPage);
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            dt = client.GetTable("USP_TblDeduction", ht);
            if (dt.Rows.Count > 0)
            {
                // With the placeholder pay head selected the grid is cleared even though rows came
                // back, so nothing can be saved without a real pay head.
                if (DDLPayheadId.SelectedItem.Text != "<-Select->")
                {
                    Btnmarkattendance.Text = "Save";
                    GridView1.DataSource = dt;
                    GridView1.DataBind();
                    lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                    ViewState["CountRecord"] = dt.Rows[0]["count"];
                    GridView1.Visible = true;
                }
                else
                {
                    Btnmarkattendance.Text = "Save";
                    GridView1.DataSource = null;
                    GridView1.DataBind();
                }
            }
            else
            {
              
                // With no rows the grid is hidden and the count reset to 0, which also stops
                // btnGrdGO from accepting any page.
                GridView1.Visible = false;
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
      
           
            client = null; 
            ht = null;
            dt = null;
        
    }




    #endregion

    #region Calender
    protected void ImgBtncalender_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {

    }
    #endregion
    #region Button Event
    /// <summary>
    /// Saves or updates the grid depending on the button text, each gated by its own right; any
    /// exception, such as a non-numeric amount, ends up as the error message.
    /// </summary>
    protected void Btnmarkattendance_Click(object sender, EventArgs e)
    {

        Lblmarkmessage.Style.Add("display", "block");
        try
        {
            if (Btnmarkattendance.Text == "Save" && ViewState["UADD"].ToString()=="True")
            {
                // Each row with a positive amount is inserted through its own service call; rows
                // are not grouped into one transaction.
                foreach (GridViewRow gvr in GridView1.Rows)
                {
                    TextBox txtAmnt = gvr.FindControl("txtamount") as TextBox;
                    // A blank amount is treated as zero, so that row is skipped rather than
                    // failing the conversion.
                    if (txtAmnt.Text == "")
                        txtAmnt.Text = "0";

                    if (Convert.ToDecimal(txtAmnt.Text) > 0)
                    {
                        SmsServicesClient client = new SmsServicesClient();
                        Label lb = gvr.FindControl("LblEmpID") as Label;
                        Hashtable ht = new Hashtable();
                        ht.Add("EmpID", lb.Text);
                        ht.Add("MonthID", ViewState["month"]);
                        ht.Add("FY", Session["FY"]);
                        ht.Add("PayheadID", this.DDLPayheadId.SelectedValue);
                        ht.Add("Amount", txtAmnt.Text);
                        ht.Add("Identity", "Insert");
                        int row = client.GetExecuteQuery("USP_TblDeduction", ht);

                        // The message reflects only the last row inserted; a zero result is
                        // reported as an existing record.
                        if (row > 0)
                        {
                            Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                        else
                        {
                            Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Exist!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                        client = null; ht = null;
                    }
                }
            }
            else if (Btnmarkattendance.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                // Update mode is reached after GridBindCheckData or BtnView_Click found saved
                // rows.
                Update();
            }
            else
            {
                // Reached when the button text and the matching right do not line up, e.g. "Save"
                // without the add right.
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
        catch (Exception ex)
        {

            Lblmarkmessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Shows saved deductions filtered by month, financial year and pay head only, when the print
    /// right is granted, and puts the button into update mode so edits can be saved.
    /// </summary>
    protected void BtnView_Click(object sender, EventArgs e)
    {
        if (ViewState["UPRINT"].ToString() == "True")
        {
            Lblmarkmessage.Text = string.Empty;

            SmsServicesClient client = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("MonthID", ViewState["month"]);
            ht.Add("FY", Session["FY"]);
            ht.Add("PayheadID", this.DDLPayheadId.SelectedValue);
            ht.Add("Identity", "GetData");
            dt = client.GetTable("USP_TblDeduction", ht);

            if (dt.Rows.Count > 0)
            {


                GridView1.DataSource = dt;
                GridView1.DataBind();
                GridView1.Visible = true;
                Btnmarkattendance.Text = "Update";
            }
            else
            {
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Found!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                GridView1.Visible = false;
            }
            client = null; 
            ht = null;
            dt = null; 
        }
        else
        {
            Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    protected void BtnReset_Click(object sender, EventArgs e)
    {
        Reset();
    }
    /// <summary>
    /// Clearing TxtCalendar makes GridBind(string) return early until a month is chosen again.
    /// </summary>
    private void Reset()
    {
        Lblmarkmessage.Text = string.Empty;
        TxtCalendar.Text = string.Empty;
        GridView1.Visible = false;
    }
    /// <summary>
    /// Sends every grid row, including zero amounts, to the procedure's "Update" branch using the
    /// row's hidden ID and employee ID.
    /// </summary>
    protected void Update()
    {

        int count = 0;
        foreach (GridViewRow gvr in GridView1.Rows)
        {
            SmsServicesClient client = new SmsServicesClient();

            Label lblEmpID = gvr.FindControl("LblEmpID") as Label;
            Label lblID = gvr.FindControl("ID") as Label;
            TextBox txtAmnt = gvr.FindControl("txtamount") as TextBox;

            Hashtable ht = new Hashtable();
            ht.Add("Identity", "Update");
            ht.Add("MonthID", ViewState["month"]);
            ht.Add("FY", Session["FY"]);
            ht.Add("PayheadID", this.DDLPayheadId.SelectedValue);
            ht.Add("Amount", txtAmnt.Text);
            ht.Add("EmpID", lblEmpID.Text);
            ht.Add("ID", lblID.Text);
            int row = client.GetExecuteQuery("USP_TblDeduction", ht);

            if (row > 0)
            {
                count++;
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Sucessfully!</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            // Once any row has updated, count stays above zero, so the success message remains for
            // the rest of the loop; with an empty grid the label is left unchanged.
            if (count > 0)
            {
              Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Sucessfully!</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else
            {
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            client = null; 
            ht = null;
        }
    }
    /// <summary>
    /// Deletes all deductions for the month, financial year and selected pay head in one call, then
    /// reloads the grid by name.
    /// </summary>
    protected void BtnDelete_Click(object sender, EventArgs e)
    {
        if (ViewState["UDELETE"].ToString() == "True")
        {
            Hashtable ht = new Hashtable();
            SmsServicesClient client = new SmsServicesClient();
            ht.Add("Identity", "Delete");
            ht.Add("MonthID", ViewState["month"]);
            ht.Add("FY", Session["FY"]);
            ht.Add("PayheadID", this.DDLPayheadId.SelectedValue);
            int row = client.GetExecuteQuery("USP_TblDeduction", ht);
            if (row > 0)
            {

                // Reloads through GridBind(string), which does nothing if the month box is empty.
                GridBind("Name");
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Sucessfully!</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else
            {
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Not Deleted!</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            client = null; 
            ht = null; 
        }
        else
        {
            Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }

    }

    #endregion

    #region Grid Event

    /// <summary>
    /// Reads the month from TxtCalendar, stores it in ViewState and reloads the grid; every
    /// dropdown, paging and sort handler goes through here.
    /// </summary>
    private void GridBind(string orderby)
    {
        if (string.IsNullOrEmpty(TxtCalendar.Text))
        {
            return;
        }
        DateTime d;
        // The text must match "MMMM yyyy" in the current culture, as written by Page_Load; any
        // other text throws a FormatException.
        d = DateTime.ParseExact(TxtCalendar.Text, "MMMM yyyy", null);

        // Reformatted with the invariant culture so the split always yields a two-digit month and
        // a four-digit year, e.g. month "03", which Convert.ToInt32 turns into 3.
        string s1 = d.ToString("MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

        string[] arr = s1.Split('/');
        ViewState["month"] = arr[0];
        ViewState["year"] = arr[1];

        Lblmarkmessage.Text = string.Empty;
        GridBindCheckData(Convert.ToInt32(ViewState["month"]), Convert.ToInt32(ViewState["year"]), orderby);

    }
    /// <summary>
    /// Changing pay head or branch reloads the grid and hides any earlier message.
    /// </summary>
    protected void DDLPayheadId_SelectedIndexChanged(object sender, EventArgs e)
    {
        GridBind("Name");
        Lblmarkmessage.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
    }
    protected void ddlBranchId_SelectedIndexChanged(object sender, EventArgs e)
    {
        GridBind("Name");
        Lblmarkmessage.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
    }
    protected void TxtCalendar_TextChanged(object sender, EventArgs e)
    {
        GridBind("Name");
    }
    #endregion
    /// <summary>
    /// Clears the typed page so the stored page number drives the reload.
    /// </summary>
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        Lblmarkmessage.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // The total count divided by the current page number, rounded up, must exceed 10 to
            // advance. Example: 45 records on page 2 gives 22.5, rounded to 23, so the page
            // becomes 3.
            double totalrow = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double totCount = Math.Ceiling(totalrow);
            if (totCount > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                GridBind("Name");
            }
        }
        catch (Exception ex)
        {
            Lblmarkmessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Goes back one page, never below 1, again using the stored page number.
    /// </summary>
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        Lblmarkmessage.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                GridBind("Name");
            }
        }
        catch (Exception ex)
        {
            Lblmarkmessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Jumps to the typed page if it lies within the total pages at 10 rows per page; a page beyond
    /// that is silently ignored.
    /// </summary>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        Lblmarkmessage.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Example: 45 records gives 4.5, rounded to 5 pages, so 5 is accepted and 6 is
                // not. A non-numeric entry throws in Convert.ToInt32 and is shown through the
                // catch.
                double totalrow = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double totCount = Math.Ceiling(totalrow);
                if (totCount >= (Convert.ToInt32(txtPageNo.Text)))
                {
                    Lblmarkmessage.Text = string.Empty;
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    GridBind("Name");
                }

            }
            else
            {
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
        catch (Exception ex)
        {
            Lblmarkmessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// The sort column name is passed through to the stored procedure as "Orderby".
    /// </summary>
    protected void Code_Click(object sender, EventArgs e)
    {
        GridBind("Code");
    }

    protected void Name_Click(object sender, EventArgs e)
    {
        GridBind("Name");
    }
}
