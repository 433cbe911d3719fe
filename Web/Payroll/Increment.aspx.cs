/*
 * Maintains per-employee amounts for one pay head and month through a web service's stored
 * procedures: the user picks a branch, pay head and month, loads a grid of employees, edits
 * amounts and saves, updates, views or deletes them. Permission flags, the chosen month and year,
 * the page number and the record count all live in ViewState, set on first load and read by every
 * later postback handler. The caption of Btnmarkattendance doubles as a mode flag: the loading
 * methods set it to Save or Update and the click handler branches on that text. The parameterless
 * GridBind turns the calendar text into month and year and hands off to GridBindCheckData, which
 * falls back to the paged GridBind when nothing is stored yet.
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
using System.Globalization;

public partial class Payroll_Increment : System.Web.UI.Page
{
    /// <summary>
    /// Set only during the first request; a new page instance is built on each postback, so later
    /// code reads the ViewState copy instead.
    /// </summary>
    private string TableName;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a user id in session the request is sent to the login page.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {

                if (Request.QueryString["Value"] != null)
                {
                    // Request.QueryString looks keys up case-insensitively, so the Value test and
                    // the value read hit the same entry.
                    ViewState["TableName"] = Request.QueryString["value"];
                    TableName = Convert.ToString(ViewState["TableName"]);
                    // Encoded because the text comes straight from the query string; any markup in
                    // it is shown as text.
                    lblPageName.Text = HttpUtility.HtmlEncode(TableName);
                }

                // Must run after ViewState TableName is set, since the pay head list is filtered
                // by it; without the query parameter PayType is sent as null.
                DropdownPayhead();
                // Paging starts on page 1; btnNext, btnPrev and btnGrdGO move it and GridBind
                // sends it.
                ViewState["PageNumber"] = 1;

                // Only ADMIN and USER are handled; any other user type leaves AllContent as it was
                // and sets no permission flags.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins get all five flags without a service call; handlers compare them with
                    // the exact text True.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    DateTime d = System.DateTime.Now;
                    // Month name in the current culture, e.g. March 2024, the same pattern the
                    // parameterless GridBind parses back with ParseExact.
                    var monthYear = d.ToString("MMMM yyyy", CultureInfo.CurrentCulture);
                    DateTime date = System.DateTime.Now; // Current date
                    // M yyyy gives the month number without a leading zero, so March 2024 becomes
                    // 3 2024, split into month 3 and year 2024.
                    string data = date.ToString("M yyyy");
                    String[] str = data.Split(' ');
                    ViewState["month"] = str[0];
                    ViewState["year"] = str[1];
                    TxtCalendar.Text = monthYear;

                    BindBranch(); ;
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Fills the five flags from the service, or all False on failure, so UVIEW is
                    // always set before the next line reads it.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        DateTime d = System.DateTime.Now;
                        var monthYear = d.ToString("MMMM yyyy", CultureInfo.CurrentCulture);
                        DateTime date = System.DateTime.Now; // Current date
                        string data = date.ToString("M yyyy");
                        String[] str = data.Split(' ');
                        ViewState["month"] = str[0];
                        ViewState["year"] = str[1];
                        TxtCalendar.Text = monthYear;

                        BindBranch(); ;
                    }
                    else
                    {
                        // Content stays hidden and only this popup markup is shown.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }

            }
        }
        else
        {
            // Passing true ends the request so that no postback handler runs without a user.
            Response.Redirect("~/Login.aspx", true);
        }
    }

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
            // Permissions are looked up for the menu entry Other Deduction, whatever pay type the
            // page was opened with.
            ht.Add("MenuName", "Other Deduction");

            //execute query for Check Permission
            dt = objService.GetTable("USP_login", ht);
            // Only the first row counts; the values are kept as text, so anything other than True,
            // such as 1, acts as denied.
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
            Lblmarkmessage.Text = ex.Message;
        }
    }

    private void BindBranch()
    {
        try
        {
            SmsServicesClient objService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            //Fill branches for Dropdownlist
            ht.Add("Identity", "BindBranch");
            // The branch list is requested for the logged-in user's id.
            ht.Add("UserID", Session["Userid"].ToString());
            dt = objService.GetTable("Usp_MasterBindData", ht);
            ddlBranchId.DataTextField = "ShortCode";
            ddlBranchId.DataValueField = "ID";
            ddlBranchId.DataSource = dt;
            ddlBranchId.DataBind();

            objService = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // On failure the branch list stays unbound and SelectedValue stays empty for later
            // queries.
            Lblmarkmessage.Text = ex.Message;
        }
    }

    private void DropdownPayhead()
    {
        SmsServicesClient objService = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        //Fill paydesc for Dropdownlist
        ht.Add("Identity", "DDLBind");
        ht.Add("PayType", ViewState["TableName"]);
        dt = objService.GetTable("USP_tblDeduction", ht);
        // The placeholder row has no ID, so its value is empty; GridBind checks the text
        // <-Select-> to spot it.
        DataRow dr = dt.NewRow();
        dr["PayDesc"] = "<-Select->";
        dt.Rows.InsertAt(dr, 0);
        DDLPayheadId.DataSource = dt;
        DDLPayheadId.DataTextField = "PayDesc";
        DDLPayheadId.DataValueField = "ID";
        DDLPayheadId.DataBind();
        objService = null;
        ht = null;
        dt = null;
    }

    protected void Txtabsent_TextChanged(object sender, EventArgs e)
    {
        TextBox txt = (TextBox)sender;
        // The TextBox sits in a cell whose parent is the GridViewRow; changing the template
        // nesting breaks this cast.
        GridViewRow row = (GridViewRow)txt.Parent.Parent;
        TextBox txtabsent = row.FindControl("Txtabsent") as TextBox;
        TextBox TxtPaidHolidays = row.FindControl("TxtPaidHolidays") as TextBox;
        Label LblPaidDays = row.FindControl("LblPaidDays") as Label;
        Label LblDays = row.FindControl("LblDays") as Label;
        Label LblPresent = row.FindControl("LblPresent") as Label;
        Label LblWD = row.FindControl("LblWD") as Label;

        // Parsed as Int32, so a blank or fractional absent value throws here, and nothing in this
        // handler catches it.
        if (Convert.ToInt32(txtabsent.Text) > Convert.ToInt32(LblDays.Text))
        {
            Lblmarkmessage.Text = "Absent can not Be Greater Than Present!";
        }
        double _totalabsent = Convert.ToDouble(txtabsent.Text);
        int _PaidHolidays = Convert.ToInt32(TxtPaidHolidays.Text);
        // Paid days are days minus absent plus paid holidays: 30 days, 2 absent, 1 holiday gives
        // 29.
        LblPaidDays.Text = Convert.ToString(Convert.ToDouble(LblDays.Text) - _totalabsent + _PaidHolidays);
        // Same sum on working days: 26 working days, 2 absent, 1 holiday gives 25.
        LblPresent.Text = Convert.ToString(Convert.ToInt32(LblWD.Text) - _totalabsent + _PaidHolidays);
    }

    protected void TxtPaidHolidays_TextChanged(object sender, EventArgs e)
    {
        TextBox txt = (TextBox)sender;
        GridViewRow row = (GridViewRow)txt.Parent.Parent;
        TextBox txtabsent = row.FindControl("Txtabsent") as TextBox;
        TextBox TxtPaidHolidays = row.FindControl("TxtPaidHolidays") as TextBox;
        Label LblPaidDays = row.FindControl("LblPaidDays") as Label;
        Label LblDays = row.FindControl("LblDays") as Label;
        Label LblPresent = row.FindControl("LblPresent") as Label;
        Label LblWD = row.FindControl("LblWD") as Label;

        if (Convert.ToInt32(txtabsent.Text) > Convert.ToInt32(LblDays.Text))
        {
            Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error4' class='well'><h4>Absent can not Be Greater Than Present!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            // Returns before recomputing, so both labels keep their previous values.
            return;
        }
        double _totalabsent = Convert.ToDouble(txtabsent.Text);
        int _PaidHolidays = Convert.ToInt32(TxtPaidHolidays.Text);
        LblPaidDays.Text = Convert.ToString(Convert.ToDouble(LblDays.Text) - _totalabsent + _PaidHolidays);
        LblPresent.Text = Convert.ToString(Convert.ToInt32(LblWD.Text) - _totalabsent + _PaidHolidays);
    }

    protected void BtnGenerate_Click(object sender, EventArgs e)
    {
        // Defaults to insert mode; GridBindCheckData switches to Update when stored rows exist.
        Btnmarkattendance.Text = "Save";
        // Month and year are in ViewState after first load, from the current date or the last
        // calendar change.
        if (ViewState["month"] != null && ViewState["year"] != null)
        {
            GridBindCheckData(Convert.ToInt32(ViewState["month"]), Convert.ToInt32(ViewState["year"]));
        }
    }

    private void GridBindCheckData(int month, int year)
    {
        SmsServicesClient objService = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "select");
        ht.Add("MonthID", month);
        ht.Add("FY", Session["FY"]);
        ht.Add("PayheadID", DDLPayheadId.SelectedValue);
        ht.Add("Branchid", ddlBranchId.SelectedValue);
        dt = objService.GetTable("USP_TblDeduction", ht);
        // Rows mean amounts are already stored for this month, FY, pay head and branch, so the
        // grid shows them and saving becomes an update.
        if (dt.Rows.Count > 0)
        {
            GridView1.DataSource = dt;
            GridView1.DataBind();
            Btnmarkattendance.Text = "Update";
            // The total comes in a count column of the first row; paging handlers divide it by 10
            // or by the page number.
            lblRecordCount.Text = dt.Rows[0]["count"].ToString();
            ViewState["CountRecord"] = dt.Rows[0]["count"];
        }
        else
        {
            // Nothing stored yet, so the paged employee list for new entries is loaded instead.
            GridBind(Convert.ToInt32(ViewState["month"]), Convert.ToInt32(ViewState["year"]));
        }
        objService = null;
        ht = null;
        dt = null;
    }

    private void GridBind(int month, int year)
    {
        SmsServicesClient objService = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "GridBind");
        ht.Add("FY", Session["FY"]);
        ht.Add("MonthID", month);
        ht.Add("Branchid", ddlBranchId.SelectedValue);
        ht.Add("PayheadID", DDLPayheadId.SelectedValue);
        // A typed page number takes precedence over the one kept in ViewState, unless it is not
        // a number.
        int typedPage;
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            ht.Add("PageNumber", typedPage);
        }
        else
        {
            // Used when the box is empty, zero or not a number; btnNext and btnPrev clear the box
            // so this branch applies.
            ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }

        dt = objService.GetTable("USP_TblDeduction", ht);
        if (dt.Rows.Count > 0)
        {
            // With the placeholder selected the grid is emptied, and the record count label and
            // ViewState count are left as they were.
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
            // No employees: the grid is hidden and the count reset to 0 so btnNext will not
            // advance.
            GridView1.Visible = false;
            lblRecordCount.Text = "0";
            ViewState["CountRecord"] = 0;
        }
        objService = null;
        ht = null;
        dt = null;
    }

    protected void ImgBtncalender_Click(object sender, ImageClickEventArgs e)
    {
    }



    protected void Btnmarkattendance_Click(object sender, EventArgs e)
    {
        Lblmarkmessage.Style.Add("display", "block");
        try
        {
            // The mode comes from the caption set by the last load; the caption and its permission
            // flag must both match, else permission is denied.
            if (Btnmarkattendance.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                // One service call per row; the popup is overwritten each time, so it reports only
                // the last row, and an exception stops the loop with earlier rows already
                // inserted.
                foreach (GridViewRow row in GridView1.Rows)
                {
                    SmsServicesClient objService = new SmsServicesClient();
                    Label lblempid = row.FindControl("LblEmpID") as Label;
                    TextBox txtamount = row.FindControl("txtamount") as TextBox;
                    Hashtable ht = new Hashtable();
                    ht.Add("EmpID", lblempid.Text);
                    ht.Add("MonthID", ViewState["month"]);
                    ht.Add("FY", Session["FY"]);
                    ht.Add("PayheadID", DDLPayheadId.SelectedValue);
                    // The amount is sent as typed, unparsed; the service decides what it accepts.
                    ht.Add("Amount", txtamount.Text);
                    ht.Add("Identity", "Insert");
                    int i = objService.GetExecuteQuery("USP_TblDeduction", ht);
                    // A positive return counts as saved, anything else is reported as an existing
                    // record.
                    if (i > 0)
                    {
                        Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    else
                    {
                        Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Exist!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }

                    objService = null;
                    ht = null;


                }
            }


            else if (Btnmarkattendance.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                Update();
            }

            else
            {
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }


        }
        catch (Exception ex)
        {
            Lblmarkmessage.Text = ex.Message;
        }
    }



    protected void BtnView_Click(object sender, EventArgs e)
    {
        // Viewing is gated by the print flag.
        if (ViewState["UPRINT"].ToString() == "True")
        {
            Lblmarkmessage.Text = string.Empty;
            SmsServicesClient objService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("MonthID", ViewState["month"]);
            ht.Add("FY", Session["FY"]);
            ht.Add("PayheadID", DDLPayheadId.SelectedValue);
            ht.Add("Identity", "GetData");
            // Sends month, FY and pay head only, no branch, so the result is not narrowed to the
            // selected branch.
            dt = objService.GetTable("USP_TblDeduction", ht);
            if (dt.Rows.Count > 0)
            {
                GridView1.DataSource = dt;
                GridView1.DataBind();
                GridView1.Visible = true;
                // Whatever is shown here is then saved through Update.
                Btnmarkattendance.Text = "Update";
            }
            else
            {
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Found!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                GridView1.Visible = false;
            }
            objService = null;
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

    private void Reset()
    {
        Lblmarkmessage.Text = string.Empty;
        // Clears only the text; ViewState month and year stay, so Generate still loads the
        // previous month, while the parameterless GridBind has nothing to parse until a month is
        // entered again.
        TxtCalendar.Text = string.Empty;
        GridView1.Visible = false;

    }
    protected void Update()
    {
        // As with inserts, each row is a separate call and the popup reflects only the last one.
        foreach (GridViewRow row in GridView1.Rows)
        {
            SmsServicesClient objService = new SmsServicesClient();
            // The record key comes from a row control with id ID, which only the stored-row
            // binding is expected to fill.
            Label LblID = row.FindControl("ID") as Label;
            TextBox txtamount = row.FindControl("txtamount") as TextBox;
            Hashtable ht = new Hashtable();
            ht.Add("Identity", "Update");
            ht.Add("MonthID", ViewState["month"]);
            ht.Add("FY", Session["FY"]);
            ht.Add("PayheadID", DDLPayheadId.SelectedValue);
            ht.Add("Amount", txtamount.Text);
            ht.Add("ID", LblID.Text);

            int i = objService.GetExecuteQuery("USP_TblDeduction", ht);
            if (i > 0)
            {
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Sucessfully!</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
            else
            {
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            objService = null;
            ht = null;
        }
    }


    protected void BtnDelete_Click(object sender, EventArgs e)
    {
        if (ViewState["UDELETE"].ToString() == "True")
        {
            Hashtable ht = new Hashtable();
            SmsServicesClient objService = new SmsServicesClient();
            ht.Add("Identity", "Delete");
            ht.Add("MonthID", ViewState["month"]);
            ht.Add("FY", Session["FY"]);
            ht.Add("PayheadID", DDLPayheadId.SelectedValue);
            // Only month, FY and pay head are sent; no branch or employee goes to the service.
            int i = objService.GetExecuteQuery("USP_TblDeduction", ht);
            if (i > 0)
            {
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else
            {
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            objService = null;
            ht = null;
        }
        else
        {
            Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }

    }

    private void GridBind()
    {
        // A null provider means current-culture month names, matching Page_Load; empty or other
        // text throws FormatException, which this method does not catch.
        DateTime calendarDate = System.DateTime.ParseExact(TxtCalendar.Text, "MMMM yyyy", null);
        // March 2024 becomes 03/2024, split into month 03 and year 2024.
        string DtMonth = calendarDate.ToString("MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
        string[] separator = new string[] { "/" };
        var parts = DtMonth.Split(separator, StringSplitOptions.None);
        // Stored with a leading zero, unlike 3 from Page_Load; the integer conversions give 3
        // either way, but Insert, Update, View and Delete send this text as it is.
        ViewState["month"] = parts[0];
        ViewState["year"] = parts[1];
        Lblmarkmessage.Text = string.Empty;
        // Reloads with the stored month, so stored rows or the paged list appear as for Generate.
        GridBindCheckData(Convert.ToInt32(ViewState["month"]), Convert.ToInt32(ViewState["year"]));
    }

    protected void DDLPayheadId_SelectedIndexChanged(object sender, EventArgs e)
    {
        GridBind();
        // Set after the rebind, so any message from binding is hidden as well.
        Lblmarkmessage.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
    }


    protected void ddlBranchId_SelectedIndexChanged(object sender, EventArgs e)
    {
        GridBind();
        Lblmarkmessage.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
    }


    protected void TxtCalendar_TextChanged(object sender, EventArgs e)
    {
        // A new month reloads the grid at once; the page number is not reset.
        GridBind();
    }


    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        Lblmarkmessage.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
        try
        {
            // Cleared so GridBind pages by ViewState rather than a number left in the box.
            txtPageNo.Text = string.Empty;
            // Count divided by the current page, not by page size: 45 records on page 1 gives 45,
            // above 10, so page 2; then 23, 15, 12 move on to page 5, where 9 stops it.
            double totalRecord = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double roundpageno = Math.Ceiling(totalRecord);
            if (roundpageno > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                GridBind();
            }
        }
        catch (Exception ex)
        {
            Lblmarkmessage.Text = ex.Message;
        }
    }

    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        Lblmarkmessage.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // Never goes below page 1.
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                GridBind();
            }
        }
        catch (Exception ex)
        {
            Lblmarkmessage.Text = ex.Message;
        }
    }

    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        Lblmarkmessage.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Assumes 10 rows per page: 45 records give 4.5, rounded up to 5 pages.
                double totalRecord = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double roundpageno = Math.Ceiling(totalRecord);
                // A page above the last one is ignored with no message; the typed value stays in
                // the box and GridBind also reads it from there.
                if (roundpageno >= Convert.ToInt32(txtPageNo.Text))
                {
                    Lblmarkmessage.Text = string.Empty;
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    GridBind();
                }
            }
            else
            {
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            // A non-numeric page number throws in Convert.ToInt32 and ends here with the exception
            // text.
            Lblmarkmessage.Text = ex.Message;
        }
    }

}
