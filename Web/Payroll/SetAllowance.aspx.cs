/*
 * Runs a payroll page where a user picks a branch, department and pay head, loads the employees
 * tied to that pay head into a grid, and saves, updates or deletes a pay equation or amount for
 * each employee. On the first request Page_Load stores PageType, the table name and the five
 * access rights in ViewState, then fills the pay head, branch and department lists; later
 * postbacks read those ViewState values back. Each data step builds a Hashtable of named
 * parameters, with an "Identity" key choosing the action, and passes it with a stored procedure
 * name to WebService.SmsServicesClient. ViewState["PageNumber"] and ViewState["CountRecord"] carry
 * paging state between the grid binding methods and the next, previous and go buttons. On save,
 * "%" becomes "/100", and SetBrackets builds a bracketed copy of each equation.
 */
using System;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

public partial class Payroll_SetAllowance : System.Web.UI.Page
{
    /// <summary>
    /// Set only on the first request, from the Value query string; page fields are rebuilt on every
    /// request, so postbacks need the copy in ViewState["TableName"].
    /// </summary>
    private string TableName;
    /// <summary>
    /// Assigned only on the first request; Btnmarkattendance_Click reads ViewState["PageType"], not
    /// this field, because this field is empty on a postback.
    /// </summary>
    private string PageType;
    string txforequation = "0";
    /// <summary>
    /// Operator and bracket characters that SetBrackets treats as separators; it compares each
    /// input character to them as a one-character string.
    /// </summary>
    private static string[] Bsymbols = new string[] { "/", "*", "-", "+", ")", "(" };

    /// <summary>
    /// Column count of the last non-empty SetAllowance grid, also copied to ViewState["grdColumn"]
    /// because this field resets on each request.
    /// </summary>
    private int grdColumn;

    protected void Page_Load(object sender, EventArgs e)
    {

        // Without a UserID in session, the request is redirected to the login page and the
        // response ends.
        if (Session["UserID"] != null)
        {
            // Setup runs only on the first request; postbacks depend on the control state and
            // ViewState it leaves behind.
            if (!IsPostBack)
            {
                PageType = Request.QueryString["PageType"];
                this.ViewState["PageType"] = PageType;
                // The date picker and its text box are shown for every PageType except
                // "SetAllowances".
                if (PageType == "SetAllowances")
                {
                    ImgBtncalender.Visible = false;
                    TxtCalendar.Visible = false;
                }
                else
                {
                    ImgBtncalender.Visible = true;
                    TxtCalendar.Visible = true;
                }
                // The check uses the key "Value" but the read uses "value"; the request's query
                // string collection ignores case, so both reach the same entry. The name comes
                // from the URL, so it is HTML-encoded before display.
                if (Request.QueryString["Value"] != null)
                {
                    this.ViewState["TableName"] = Request.QueryString["value"];
                    TableName = Convert.ToString(this.ViewState["TableName"]);
                    lblPageName.Text = HttpUtility.HtmlEncode(TableName);
                }
                // The pay head list is filled for every user, before any right is checked.
                DropdownPayhead();
                this.ViewState["PageNumber"] = 1;
                // Admins get every right with no service call. A user type that is neither ADMIN
                // nor USER gets no rights in ViewState, and AllContent's visibility is left as it
                // is.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // The "01" is literal, so the text is the first day of the current month; for
                    // example, any day in March gives 01/03 followed by the year. The "/" is
                    // replaced by the current culture's date separator.
                    string date = DateTime.Now.ToString("01/MM/yyyy");
                    // "M" here gives the month with no leading zero, so splitting on the space
                    // yields, for example, "3" and the four-digit year. BtnView_Click and Update
                    // later send this month as MonthID.
                    string monthYear = DateTime.Now.ToString("M yyyy");
                    string[] parts = monthYear.Split(' ');
                    this.ViewState["month"] = parts[0];
                    this.ViewState["year"] = parts[1];
                    TxtCalendar.Text = date;
                    BindBranch();
                    Dropdowndepartment();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    // If CheckPermission fails, every right is set to "False" and the user is
                    // denied.
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        // Users with the view right see the same content and defaults as admins.
                        AllContent.Visible = true;


                        string date = DateTime.Now.ToString("01/MM/yyyy");
                        string monthYear = DateTime.Now.ToString("M yyyy");
                        string[] parts = monthYear.Split(' ');
                        this.ViewState["month"] = parts[0];
                        this.ViewState["year"] = parts[1];
                        TxtCalendar.Text = date;
                        BindBranch();
                        Dropdowndepartment();

                    }
                    else
                    {
                        // A denied user gets only this overlay; the branch and department lists
                        // stay unbound.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...You can't see the Page!</h4>" +
                   "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }

                }
            }
        }
        else
            Response.Redirect("~/Login.aspx", true);
    }

    //This function is used to check the Permission for the authenticate User
    #region PermissionCheck
    private void CheckPermission()
    {
        // Asks USP_login for the logged-in user's rights on the "Other Deduction" menu, sending
        // the user name and password held in session. The first returned row supplies the five
        // flags as column text. No row, or any exception, sets all five to "False", so every later
        // comparison with "True" refuses the action.
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable HtProc = new Hashtable();
            DataTable dt = new DataTable();
            HtProc.Add("Identity", "CheckPermission");
            HtProc.Add("UserName", Session["UserName"]);
            HtProc.Add("Password", Session["Password"]);
            HtProc.Add("MenuName", "Other Deduction");
            dt = obj.GetTable("USP_login", HtProc);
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
            obj = null;
            HtProc = null;
            dt = null;
        }
        catch (Exception ex) {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            // The exception text is shown in the message label, and the page keeps the refused
            // rights.
            Lblmarkmessage.Text = ex.Message;
        }
    }
    #endregion

    #region Functions

    private void BindBranch()
    {
        // Fills the branch list from Usp_MasterBindData for the session user and financial year,
        // showing ShortCode with ID as the value. No "Select" row is added, so the first branch is
        // selected by default and the grid queries always send a real branch.
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable HtProc = new Hashtable();
            DataTable dt = new DataTable();
            HtProc.Add("Identity", "BindBranch");
            HtProc.Add("UserID", Session["Userid"].ToString());
            HtProc.Add("FY", Session["FY"].ToString());
            dt = obj.GetTable("Usp_MasterBindData", HtProc);
            ddlBranchId.DataTextField = "ShortCode";
            ddlBranchId.DataValueField = "ID";
            ddlBranchId.DataSource = dt;
            ddlBranchId.DataBind();
            obj = null;
            HtProc = null;
            dt = null;
        }
        catch (Exception ex)
        {
            Lblmarkmessage.Text = ex.Message;
        }
    }



    private void DropdownPayhead()
    {
        // Loads the pay heads of type SetAllowance, then inserts a "Select" row at index 0. That
        // row has no ID, so its value is empty; GridBind(int, int) recognises it by its text
        // rather than its value.
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable HtProc = new Hashtable();
        DataTable dt = new DataTable();
        HtProc.Add("Identity", "DDLBind");
        HtProc.Add("PayType", "SetAllowance");
        dt = obj.GetTable("USP_tblDeduction", HtProc);
        DataRow NewRow = dt.NewRow();
        NewRow["PayDesc"] = "Select";
        dt.Rows.InsertAt(NewRow, 0);
        DDLPayheadId.DataSource = dt;
        int r = dt.Rows.Count;
        DDLPayheadId.DataTextField = "PayDesc";
        DDLPayheadId.DataValueField = "ID";
        DDLPayheadId.DataBind();
        obj = null;
        HtProc = null;
        dt = null;
    }

    protected void Txtabsent_TextChanged(object sender, EventArgs e)
    {
        // The text box sits inside a cell, and that cell's parent is the GridViewRow, so two
        // Parent steps reach the row whose labels are recalculated.
        TextBox lnk = (TextBox)sender;
        GridViewRow row = (GridViewRow)lnk.Parent.Parent;
        TextBox Txtabsent = row.FindControl("Txtabsent") as TextBox;
        TextBox TxtPaidHolidays = row.FindControl("TxtPaidHolidays") as TextBox;
        Label LblPaidDays = row.FindControl("LblPaidDays") as Label;
        Label LblDays = row.FindControl("LblDays") as Label;
        Label LblPresent = row.FindControl("LblPresent") as Label;
        Label LblWD = row.FindControl("LblWD") as Label;

        // Unlike TxtPaidHolidays_TextChanged, this check does not return, so the labels below are
        // still recalculated after the warning is set. The absent text is parsed with ToInt32
        // here, so a fractional entry such as 2.5 throws before the double parse.
        if (Convert.ToInt32(Txtabsent.Text) > Convert.ToInt32(LblDays.Text))
        {
            Lblmarkmessage.Text = "Absent can not Be Greater Than Present!";
        }

        double absentDays = Convert.ToDouble(Txtabsent.Text);
        int paidHolidays = Convert.ToInt32(TxtPaidHolidays.Text);
        // Paid days = days − absent + paid holidays; for example, 30 days with 2 absent and 1
        // holiday gives 29. Present uses the working-day label the same way: 26 − 2 + 1 = 25.
        // Blank text throws in Convert, and nothing here catches it.
        LblPaidDays.Text = Convert.ToString(Convert.ToDouble(LblDays.Text) - absentDays + paidHolidays);
        LblPresent.Text = Convert.ToString((Convert.ToInt32(LblWD.Text) - absentDays + paidHolidays));

    }

    protected void TxtPaidHolidays_TextChanged(object sender, EventArgs e)
    {
        TextBox lnk = (TextBox)sender;
        GridViewRow row = (GridViewRow)lnk.Parent.Parent;
        TextBox Txtabsent = row.FindControl("Txtabsent") as TextBox;
        TextBox TxtPaidHolidays = row.FindControl("TxtPaidHolidays") as TextBox;
        Label LblPaidDays = row.FindControl("LblPaidDays") as Label;
        Label LblDays = row.FindControl("LblDays") as Label;
        Label LblPresent = row.FindControl("LblPresent") as Label;
        Label LblWD = row.FindControl("LblWD") as Label;

        // Here an absent count above the days label stops the handler with the overlay, and the
        // paid and present labels keep their old values.
        if (Convert.ToInt32(Txtabsent.Text) > Convert.ToInt32(LblDays.Text))
        {
            Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error4' class='well'><h4>Absent can not Be Greater Than Present!</h4>" +
                                   "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            return;
        }

        double absentDays = Convert.ToDouble(Txtabsent.Text);
        int paidHolidays = Convert.ToInt32(TxtPaidHolidays.Text);
        LblPaidDays.Text = Convert.ToString(Convert.ToDouble(LblDays.Text) - absentDays + paidHolidays);
        LblPresent.Text = Convert.ToString((Convert.ToInt32(LblWD.Text) - absentDays + paidHolidays));

    }

    protected void BtnGenerate_Click(object sender, EventArgs e)
    {
        // Puts the save button into insert mode before the employees for the chosen pay head are
        // loaded.
        Btnmarkattendance.Text = "Save";
        GridBindCheckData();
    }

    private void GridBindCheckData()
    {
        // Shows GridView1 in place of the SetAllowance grid, because both grids share the same
        // area.
        GridSetAllowance.Visible = false;
        GridView1.Visible = true;
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable HtProc = new Hashtable();
        DataTable dt = new DataTable();
        DataSet ds = new DataSet();
        // GetPayHeadWiseEmp returns two tables: one page of employees, and the pay head's
        // settings. Only the second table decides whether the grid is bound.
        HtProc.Add("Identity", "GetPayHeadWiseEmp");
        HtProc.Add("PayheadID", DDLPayheadId.SelectedValue);
        HtProc.Add("Branchid", ddlBranchId.SelectedValue);
        HtProc.Add("DeptId", ddlDept.SelectedValue);
        HtProc.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));

        ds = obj.GetDataset("USP_mstPayStructure", HtProc);
        if (ds.Tables[1].Rows.Count > 0)
        {
            GridView1.DataSource = ds.Tables[0];
            GridView1.DataBind();
            // The pager total is read from the count column of the first employee row; an empty
            // page gives "0".
            object count = ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0]["count"] : (object)"0";
            lblRecordCount.Text = count.ToString();
            this.ViewState["CountRecord"] = count;

            // Only heads of type "V" allow a common equation to be edited. The stored "/100" is
            // shown back as "%", reversing the save step; for example, "10/100" shows as "10%".
            if (ds.Tables[1].Rows[0]["HeadType"].ToString() == "V")
            {
                txtPayEquation.Enabled = true;
                txtPayEquation.Text = ds.Tables[1].Rows[0]["PayEquation"].ToString().Replace("/100", "%");
            }
            else
            {
                txtPayEquation.Text = string.Empty;
                txtPayEquation.Enabled = false;
            }
        }
        else
        {
            // With no pay head settings, the grid is emptied and the count set to "0", whatever
            // the first table held.
            GridView1.DataSource = null;
            GridView1.DataBind();
            lblRecordCount.Text = "0";
            this.ViewState["CountRecord"] = "0";
        }
        obj = null;
        HtProc = null;
        ds = null;
    }



    /// <summary>
    /// Loads one page of deduction rows for a month from USP_TblDeduction for the session financial
    /// year, chosen branch and pay head.
    /// </summary>
    private void GridBind(int month, int year)
    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable HtProc = new Hashtable();
        DataTable dt = new DataTable();

        HtProc.Add("Identity", "GridBind");
        HtProc.Add("FY", Session["FY"]);
        HtProc.Add("MonthID", month);
        HtProc.Add("Branchid", ddlBranchId.SelectedValue);
        HtProc.Add("PayheadID", DDLPayheadId.SelectedValue);
        int typedPage;
        // A typed page number takes precedence when it trims and parses to a non-zero integer;
        // blank, "0" or non-numeric text falls back to ViewState["PageNumber"].
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            HtProc.Add("PageNumber", typedPage);
        }
        else
            HtProc.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
        dt = obj.GetTable("USP_TblDeduction", HtProc);
        if (dt.Rows.Count > 0)
        {
            // If the pay head list still shows "Select", the grid is cleared even though rows came
            // back, and the stored count is left unchanged.
            if (DDLPayheadId.SelectedItem.Text != "Select")
            {
                Btnmarkattendance.Text = "Save";
                GridView1.DataSource = dt;
                GridView1.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dt.Rows[0]["count"];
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
            // With no rows, the grid is hidden and the stored count is zeroed, which stops the
            // next button from moving forward.
            GridView1.Visible = false;
            lblRecordCount.Text = "0";
            this.ViewState["CountRecord"] = 0;
        }
        obj = null;
        HtProc = null;
        dt = null;
    }
    #endregion
    protected void ImgBtncalender_Click(object sender, ImageClickEventArgs e)
    {

    }
    protected void Btnmarkattendance_Click(object sender, EventArgs e)
    {
        // The message label is made visible again, because the list and paging handlers hide it.
        Lblmarkmessage.Style.Add("display", "block");

        try
        {
            // The button text picks the mode. "Save", set by the generate button, inserts;
            // "Update", set by BtnView_Click, updates. Each mode needs its own right, and anything
            // else shows Permission Denied. If Page_Load set no rights, the ViewState read throws
            // and the catch shows the exception text.
            if (Btnmarkattendance.Text == "Save" && this.ViewState["UADD"].ToString() == "True")
            {
                int result = 0;

                foreach (GridViewRow gvrow in GridView1.Rows)
                {
                    CheckBox chk = (CheckBox)gvrow.FindControl("chk");
                    TextBox txtAmount = gvrow.FindControl("txtamount") as TextBox;

                    // A blank amount becomes "0", so the row is skipped unless its box is ticked.
                    if (txtAmount.Text == "") { txtAmount.Text = "0"; }

                    // A row is saved when it is ticked or when its amount is anything other than
                    // "0".
                    if (chk.Checked || txtAmount.Text != "0")
                    {
                        // "%" becomes "/100" first, then SetBrackets wraps each operand; for
                        // example, "A+10%" becomes "A+10/100" and then "A+(10)/(100)".
                        string txforequation = SetBrackets(txtAmount.Text.Replace("%", "/100"));
                        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                        Label LblEmpID = gvrow.FindControl("LblEmpID") as Label;

                        Hashtable HtProc = new Hashtable();
                        HtProc.Add("EmpID", LblEmpID.Text);
                        HtProc.Add("PayGroupID", "0");
                        HtProc.Add("EffectiveDate", TxtCalendar.Text);
                        HtProc.Add("PayHeadID", DDLPayheadId.SelectedValue);
                        // PayEquation carries the unbracketed form, and the bracketed copy goes as
                        // TxtForEquation.
                        HtProc.Add("PayEquation", txtAmount.Text.Replace("%", "/100"));
                        HtProc.Add("Active", "1");
                        // PageType is assigned on the first (non-postback) load and kept in
                        // ViewState, so it is read back from there on this postback.
                        HtProc.Add("PageType", this.ViewState["PageType"] as string);
                        HtProc.Add("TxtForEquation", txforequation);
                        HtProc.Add("Identity", "Insert");
                        // A call counts toward result only when it reports at least one affected
                        // row.
                        int cmdout = obj.GetExecuteQuery("USP_mstPayStructure", HtProc);
                        if (cmdout > 0)
                        {
                            result += 1;
                        }
                        obj = null;
                        HtProc = null;
                    }
                }
                // Zero successes, including the case where no row qualified, is reported as
                // "Record Exist!".
                if (result > 0)
                {
                    Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4>" +
                                      "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    // Rebinds from the server so the grid shows the saved values and the fresh
                    // count.
                    GridBindCheckData();
                }
                else
                {
                    Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Exist!</h4>" +
                                          "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else if (Btnmarkattendance.Text == "Update" && this.ViewState["UEDIT"].ToString() == "True")
            {
                Update();
            }
            else
            {
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" +
                                          "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            Lblmarkmessage.Text = ex.Message;
        }
    }


    protected void BtnView_Click(object sender, EventArgs e)
    {
        // Requires the print right. Fetches the saved deductions for the month stored on the first
        // request, the session financial year and the chosen pay head. It then switches the button
        // to "Update", so the next save click runs Update on these rows.
        if (this.ViewState["UPRINT"].ToString() == "True")
        {
            Lblmarkmessage.Text = string.Empty;
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable HtProc = new Hashtable();
            DataTable dt = new DataTable();
            HtProc.Add("MonthID", this.ViewState["month"]);
            HtProc.Add("FY", Session["FY"]);
            HtProc.Add("PayheadID", DDLPayheadId.SelectedValue);
            // The pay head value is sent a second time under the key "D".
            HtProc.Add("D", DDLPayheadId.SelectedValue);
            HtProc.Add("Identity", "GetData");
            dt = obj.GetTable("USP_TblDeduction", HtProc);
            if (dt.Rows.Count > 0)
            {
                GridView1.DataSource = dt;
                GridView1.DataBind();

                GridView1.Visible = true;
                Btnmarkattendance.Text = "Update";
            }
            else
            {
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Found!</h4>" +
                                          "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                GridView1.Visible = false;
            }
            obj = null;
            HtProc = null;
            dt = null;
        }
        else
        {
            Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" +
                                          "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    protected void BtnReset_Click(object sender, EventArgs e)
    {
        Reset();
    }

    /// <summary>
    /// Clears the message and date and hides the grid; dropdown selections and ViewState are left
    /// unchanged.
    /// </summary>
    private void Reset()
    {
        Lblmarkmessage.Text = string.Empty;
        TxtCalendar.Text = string.Empty;
        GridView1.Visible = false;
    }

    protected void Update()
    {
        // Sends one Update call for every grid row, changed or not, keyed by the row's ID label,
        // the ViewState month and the session year. The message is overwritten on each pass, so
        // only the last row's outcome is shown.
        foreach (GridViewRow row in GridView1.Rows)
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Label LblEmpID = row.FindControl("LblEmpID") as Label;
            Label Id = row.FindControl("ID") as Label;
            TextBox txtAmount = row.FindControl("txtamount") as TextBox;
            Hashtable HtProc = new Hashtable();
            HtProc.Add("Identity", "Update");
            HtProc.Add("MonthID", this.ViewState["month"]);
            HtProc.Add("FY", Session["FY"]);
            HtProc.Add("PayheadID", DDLPayheadId.SelectedValue);
            // The amount is sent as typed, without the "%" to "/100" conversion used on insert.
            HtProc.Add("Amount", txtAmount.Text);
            HtProc.Add("ID", Id.Text);
            int cmdout = obj.GetExecuteQuery("USP_TblDeduction", HtProc);
            if (cmdout > 0)
            {
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Sucessfully!</h4>" +
                                          "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else
            {
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated!</h4>" +
                                          "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            obj = null;
            HtProc = null;
        }
    }


    protected void BtnDelete_Click(object sender, EventArgs e)
    {
        Lblmarkmessage.Style.Add("display", "block");
        // Deletes each ticked row that has an ID through USP_mstPayStructure. A ticked row with a
        // blank ID is passed over with no message.
        if (this.ViewState["UDELETE"].ToString() == "True")
        {
            foreach (GridViewRow gvrow in GridView1.Rows)
            {
                CheckBox chk = (CheckBox)gvrow.FindControl("chk");
                if (chk.Checked)
                {
                    Hashtable HtProc = new Hashtable();
                    WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                    Label Id = gvrow.FindControl("ID") as Label;
                    string ID = Id.Text;
                    if (ID != "")
                    {

                        HtProc.Add("Identity", "Delete");
                        HtProc.Add("ID", ID);
                        int cmdout = obj.GetExecuteQuery("USP_mstPayStructure", HtProc);
                        if (cmdout > 0)
                        {
                            // Each successful delete rebinds and replaces the message, so the text
                            // shown reflects the last ticked row processed.
                            GridBindCheckData();
                            Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4>" +
                                                  "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                        else
                        {
                            Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted.</h4>" +
                                                  "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                    }
                    obj = null;
                    HtProc = null;
                }
            }
        }
        else
        {
            Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" +
                                  "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// This overload ignores the month. It rebinds through GridBindCheckData, which fetches the
    /// page in ViewState["PageNumber"].
    /// </summary>
    private void GridBind()
    {
        Lblmarkmessage.Text = string.Empty;
        GridBindCheckData();
    }

    protected void DDLPayheadId_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Changing the pay head reloads the grid but keeps the current page number.
        GridBind();
        Lblmarkmessage.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
    }
    protected void ddlBranchId_SelectedIndexChanged(object sender, EventArgs e)
    {
        // A new branch restarts at page 1, because the old page may not exist for the new branch.
        this.ViewState["PageNumber"] = 1;
        GridBind();
        Lblmarkmessage.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
    }
    protected void TxtCalendar_TextChanged(object sender, EventArgs e)
    {
        // A new date only rebinds the grid; the month kept in ViewState since the first request
        // stays the same.
        GridBind();
    }

    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        Lblmarkmessage.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
        try
        {
            // Clears any typed page number so the box does not keep a stale value after the move.
            txtPageNo.Text = string.Empty;
            // Moves forward only when the total divided by the current page, rounded up, exceeds
            // 10. For example, 45 records on page 4 gives 11.25, rounded to 12, so page 5 loads;
            // on page 5 it gives 9, so paging stops.
            double recordsPerPage = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);
            if (roundedRecordsPerPage > 10)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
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
            // The page number never drops below 1.
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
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
                // Assumes 10 rows per page: 45 records give ceil(4.5) = 5 pages, so 1 to 5 are
                // accepted. A larger number does nothing and shows no message, and non-numeric
                // text throws in Convert.ToInt32, which the catch reports.
                double pages = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
                double pageCount = Math.Ceiling(pages);
                if (pageCount >= Convert.ToInt32(txtPageNo.Text))
                {
                    Lblmarkmessage.Text = string.Empty;
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    GridBind();
                }
            }
            else
            {
                Lblmarkmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4>" +
                                       "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            Lblmarkmessage.Text = ex.Message;
        }
    }



    private void Dropdowndepartment()
    {
        // Adds a "Select" row at index 0 with ID "0", so leaving the department unchosen sends "0"
        // as DeptId to the grid queries.
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable HtProc = new Hashtable();
        DataTable dt = new DataTable();
        HtProc.Add("Identity", "mstBindDD");
        HtProc.Add("TableName", "Department");
        dt = obj.GetTable("Usp_MasterBindData", HtProc);
        DataRow NewRow = dt.NewRow();
        NewRow["FullName"] = "Select";
        NewRow["ID"] = "0";
        dt.Rows.InsertAt(NewRow, 0);
        ddlDept.DataSource = dt;
        ddlDept.DataTextField = "FullName";
        ddlDept.DataValueField = "ID";
        ddlDept.DataBind();
        obj = null;
        HtProc = null;
        dt = null;
    }


    private static string SetBrackets(string v)
    {
        // Each operator closes the bracket left open by the previous one, if any, and opens a new
        // one. T is 0 before the first operator and then alternates between 2 and 1, only marking
        // that a bracket is open. Non-operator characters are copied unchanged. For example,
        // "a+b*c-d" gives "a+(b)*(c)-(d)".
        string Eqt = string.Empty;
        int T = 0;
        char[] ch = v.ToCharArray();
        foreach (char c in ch)
        {
            if (!Bsymbols.Contains(c.ToString()))
            { Eqt += c; continue; }
            else if (T < 2)
            {
                if (T == 1)
                {
                    Eqt += ")";
                }
                Eqt += c + "(";
                T = 2;
                continue;
            }
            else
            {
                Eqt += ")" + c;
                if (T == 2)
                {
                    Eqt += "(";
                }
                T = 1;
                continue;
            }
        }

        // Closes the bracket still open after the last operator. Removing "()" then drops the
        // empty pairs left when two symbols are adjacent or an operator ends the text.
        if (T == 2 || T == 1)
        {
            Eqt += ")";
        }
        return Eqt.Replace("()", "");
    }

    protected void ddlDept_SelectedIndexChanged(object sender, EventArgs e)
    {
        // A department change restarts at page 1 before reloading.
        this.ViewState["PageNumber"] = 1;
        GridBind();
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Sets the tick of the data row being bound from its isChecked value.
        GridViewRow row = e.Row;
        if (row.RowType == DataControlRowType.DataRow)
        {
            Label isChecked = row.FindControl("isChecked") as Label;
            // Only the exact text "0" clears the box; any other value, blank included, ticks it.
            if (isChecked.Text == "0")
            {
                CheckBox chk = (CheckBox)row.FindControl("chk");
                chk.Checked = false;
            }
            else
            {
                CheckBox chk = (CheckBox)row.FindControl("chk");
                chk.Checked = true;
            }
        }
    }
    protected void txtPayEquation_TextChanged(object sender, EventArgs e)
    {

    }

    public void BindSetAllowanceGrid()
    {
        // Swaps the visible grid to the SetAllowance view for the chosen department, loaded from
        // USP_PR_SetAllowance. Print is hidden here, and btnView_Click shows it again after
        // binding.
        GridSetAllowance.Visible = true;
        GridView1.Visible = false;
        btnPrint.Visible = false;
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable HtProc = new Hashtable();
        DataTable dt = new DataTable();
        HtProc.Add("Identity", "BindGrid");
        HtProc.Add("DeptId", ddlDept.SelectedValue);

        dt = obj.GetTable("USP_PR_SetAllowance", HtProc);
        if (dt.Rows.Count > 0)
        {
            // The column count is stored only when rows come back; an empty result still binds but
            // leaves the earlier ViewState value.
            grdColumn = dt.Columns.Count;
            ViewState["grdColumn"] = grdColumn;
            GridSetAllowance.DataSource = dt;
            GridSetAllowance.DataBind();
        }
        else
        {
            GridSetAllowance.DataSource = dt;
            GridSetAllowance.DataBind();
        }

        obj = null;
        HtProc = null;
        dt = null;
    }

    protected void GridSetAllowance_RowDataBound(object sender, GridViewRowEventArgs e)
    {

    }
    protected void btnApplyAll_Click(object sender, EventArgs e)
    {
        // Copies the common equation into every row's amount box; nothing is saved until the save
        // button is clicked.
        string equationval = txtPayEquation.Text;
        foreach (GridViewRow row in GridView1.Rows)
        {
            TextBox txt = (TextBox)row.Cells[0].FindControl("txtAmount");
            txt.Text = equationval.ToString();
        }
    }
    protected void btnView_Click(object sender, EventArgs e)
    {
        BindSetAllowanceGrid();
        btnPrint.Visible = true;
    }
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        string VirtualPath = HttpContext.Current.Request.Url.Authority;

        // Passing false lets the current page finish its processing instead of ending the response
        // at once.
        Response.Redirect("~/elsaTec/ReportViewer.aspx?value=PayStructure", false);
    }
}
