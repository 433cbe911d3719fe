/*
 * Shows and edits staff attendance punch-in and punch-out times in one of two modes: a date-wise
 * view of a branch's employees on one date, or an employee-wise view of one chosen employee.
 * Page_Load copies the login from cookies into session and sets five permission flags in
 * ViewState. Admins get every flag, while users get theirs from the service. On first load it
 * fills the branch, department and employee lists and then loads the date-wise grid. Every read
 * and write creates a new SmsServicesClient and passes it a stored procedure name and a Hashtable,
 * whose "Identity" key selects the operation. Filter and radio handlers reload one of the two
 * grids, and Save and Delete make one service call per grid row.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections;
using System.Globalization;

public partial class Exam_StaffPunchDetails : System.Web.UI.Page
{
    /// <summary>
    /// i holds the count returned by the latest save call, and j sums those counts across the save
    /// loop. ASP.NET creates a new page object for every request, so both fields start at zero on
    /// each postback and j reflects only the current click.
    /// </summary>
    int i = 0;
    int j = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        // When the login cookie is present, its values overwrite the session on every request. The
        // redirect below therefore happens only when neither the cookie nor the session holds a
        // user ID.
        if (Request.Cookies["UserID"] != null)
        {
            Session["UserID"] = Transport.ReadLoginCookie("UserID");
            Session["UserType"] = Transport.ReadLoginCookie("UserType");
            Session["UserName"] = Transport.ReadLoginCookie("UserName");
            Session["Password"] = Transport.ReadLoginCookie("Password");
            Session["FY"] = Transport.ReadLoginCookie("FY");
            Session["ID"] = Transport.ReadLoginCookie("ID");
            Session["BranchName"] = Transport.ReadLoginCookie("BranchName");

        }

        if (Session["UserID"] != null)
        {
            // Lists and the grid are bound only on the first request. On postbacks they keep their
            // items and the edited text boxes through ViewState, so the event handlers can read
            // them.
            if (!IsPostBack)
            {
                // Admins get every permission without a service call. The binding order matters.
                // The branch and department lists must be filled before BindEmpName and
                // GridEmpLoad read their SelectedValue, and txtDate must be set before GridEmpLoad
                // sends it as AttendanceDate.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;
                    DDlBranch();
                    // The date is written as day/month/four-digit-year with slashes under the
                    // invariant culture. Both grid loads send exactly this text, trimmed, as
                    // AttendanceDate.
                    txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    Dropdowndepartment();
                    BindEmpName();
                    GridEmpLoad("Name");
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Ordinary users get their flags from CheckPermission. If that call finds no
                    // row or fails, UVIEW is "False" and only the denial message is set. A
                    // UserType that is neither ADMIN nor USER binds nothing.
                    CheckPermission();

                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        DDlBranch();
                        txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        Dropdowndepartment();
                        BindEmpName();
                        GridEmpLoad("Name");
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }

    /// <summary>
    /// Loads the department master list and puts a "Select" row with ID "0" at the top. The
    /// returned table must have FullName and ID columns, or the assignments throw. There is no try
    /// block here, so a service failure propagates out of Page_Load.
    /// </summary>
    private void Dropdowndepartment()
    {
        WebService.SmsServicesClient SmsService = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dtbl = new DataTable();
        ht.Add("Identity", "mstBindDD");
        ht.Add("TableName", "Department");
        dtbl = SmsService.GetTable("Usp_MasterBindData", ht);
        DataRow dr = dtbl.NewRow();
        dr["FullName"] = "Select";
        dr["ID"] = "0";
        // NewRow only creates a row with the table's schema. InsertAt is what adds it, at index 0,
        // so the placeholder is the first list item and the selected one after binding.
        dtbl.Rows.InsertAt(dr, 0);
        ddlDept.DataSource = dtbl;
        ddlDept.DataTextField = "FullName";
        ddlDept.DataValueField = "ID";
        ddlDept.DataBind();
        SmsService = null;
        ht = null;
        dtbl = null;

    }

    /// <summary>
    /// Asks USP_login for the current user's rights on the "Daily Punch Details" menu, using the
    /// session user name and password, and stores the five flags as strings. Later checks compare
    /// against the exact text "True", so any other value returned counts as denied.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient SmsService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtbl = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Daily Punch Details");

            dtbl = SmsService.GetTable("USP_login", ht);
            // Only the first row is read if several come back. When no row comes back, every right
            // is denied.
            if (dtbl.Rows.Count > 0)
            {
                ViewState["UADD"] = dtbl.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dtbl.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dtbl.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dtbl.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dtbl.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            SmsService = null;
            ht = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            // On any failure every flag is set to "False". Later ViewState lookups therefore
            // always find a value, and the exception text is shown in lblMsg.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads the branches for the session user and financial year, using ShortCode as the display
    /// text and ID as the value. No placeholder row is added, so the first branch becomes the
    /// selected value that GridEmpLoad converts to an integer.
    /// </summary>
    private void DDlBranch()
    {
        try
        {

            WebService.SmsServicesClient SmsService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtbl = new DataTable();
            ht.Add("Identity", "BindBranch");
            ht.Add("UserID", Session["Userid"].ToString());
            ht.Add("FY", Session["FY"].ToString());

            dtbl = SmsService.GetTable("USP_masterBindData", ht);
            // When no branches come back, the list stays empty and its SelectedValue is an empty
            // string. The Convert.ToInt32 in GridEmpLoad then throws, and that method's catch
            // absorbs the exception. Exceptions raised here are also absorbed silently.
            if (dtbl.Rows.Count > 0)
            {
                DataRow dr = dtbl.NewRow();
                ddlBranch.DataSource = dtbl;
                ddlBranch.DataTextField = "ShortCode";
                ddlBranch.DataValueField = "ID";
                ddlBranch.DataBind();

                SmsService = null;
                ht = null;
                dtbl = null;
            }
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Fetches the date-wise punch list and switches the page to date-wise layout. The filters are
    /// the selected branch, department, employee and date, plus the checked punch-type radio
    /// button. OrderBy arrives as "Name" or "Code" from the handlers. Any exception is absorbed,
    /// and the grid keeps whatever it showed before.
    /// </summary>
    private void GridEmpLoad(string OrderBy)
    {
        try
        {
            WebService.SmsServicesClient SmsService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtbl = new DataTable();

            ht.Add("Identity", "GridBindAttPunchDetails");
            // The branch is sent as an int, while the employee and department are sent as their
            // raw string values. With the "Select" placeholders chosen, those strings are "0".
            ht.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
            ht.Add("EmpID", ddlEmployee.SelectedValue);
            ht.Add("DeptId", ddlDept.SelectedValue);
            // The radio buttons are tested in the order All, BM, M, MA, and the first checked one
            // wins. When none is checked, "All" is sent, so PunchType is present on every call.
            if (rbAll.Checked == true)
            {
                ht.Add("PunchType", "All");
            }
            else if (rbBm.Checked == true)
            {
                ht.Add("PunchType", "BM");
            }
            else if (rbM.Checked == true)
            {
                ht.Add("PunchType", "M");
            }
            else if (rbMa.Checked == true)
            {
                ht.Add("PunchType", "MA");
            }
            else
            {
                ht.Add("PunchType", "All");
            }
            ht.Add("OrderBy", OrderBy);

            ht.Add("AttendanceDate", txtDate.Text.Trim());

            dtbl = SmsService.GetTable("USP_tblAttStaffPunchDetails", ht);

            if (dtbl.Rows.Count > 0)
            {
                gridAttPunchDetail.DataSource = dtbl;
                gridAttPunchDetail.DataBind();

                // Each bound row is recolored from its source labels. When the in or out source
                // label reads exactly "M", that label and its time box turn red. Otherwise they
                // are set back to black. For example, in-source "M" with any other out-source
                // gives a red punch-in and a black punch-out.
                foreach (GridViewRow row in gridAttPunchDetail.Rows)
                {
                    // Indexing Rows by row.RowIndex returns the loop's own row. If the template
                    // lacks any of these control IDs, FindControl returns null and the Text access
                    // throws, which ends the whole method in the catch.
                    Label lblPunchIn = (Label)gridAttPunchDetail.Rows[row.RowIndex].Cells[0].FindControl("lblInSource");
                    Label lblPunchOut = (Label)gridAttPunchDetail.Rows[row.RowIndex].Cells[0].FindControl("lblOutSource");

                    TextBox txtInTime = (TextBox)gridAttPunchDetail.Rows[row.RowIndex].Cells[0].FindControl("txtPunchIn");
                    TextBox txtOutTime = (TextBox)gridAttPunchDetail.Rows[row.RowIndex].Cells[0].FindControl("txtPunchOut");


                    if (lblPunchIn.Text == "M")
                    {
                        lblPunchIn.ForeColor = System.Drawing.Color.Red;
                        txtInTime.ForeColor = System.Drawing.Color.Red;
                    }
                    else
                    {
                        lblPunchIn.ForeColor = System.Drawing.Color.Black;
                        txtInTime.ForeColor = System.Drawing.Color.Black;
                    }

                    if (lblPunchOut.Text == "M")
                    {
                        lblPunchOut.ForeColor = System.Drawing.Color.Red;
                        txtOutTime.ForeColor = System.Drawing.Color.Red;
                    }
                    else
                    {
                        lblPunchOut.ForeColor = System.Drawing.Color.Black;
                        txtOutTime.ForeColor = System.Drawing.Color.Black;
                    }
                }

                lblRecordsR.Text = dtbl.Rows.Count.ToString();

                // Both branches set the same date-wise layout: the employee picker is hidden, the
                // date is shown, the employee-wise grid is hidden and this grid is shown. Only the
                // data and the record count differ.
                ddlEmployee.Visible = false;
                lblEmployee.Visible = false;
                txtDate.Visible = true;
                lblDate.Visible = true;
                gvGridViweEmployeeWise.Visible = false;
                gridAttPunchDetail.Visible = true;
            }
            else
            {
                // Binding a null source clears rows left over from an earlier search, so the grid
                // renders empty and the count reads "0".
                gridAttPunchDetail.DataSource = null;
                gridAttPunchDetail.DataBind();
                lblRecordsR.Text = "0";

                ddlEmployee.Visible = false;
                lblEmployee.Visible = false;
                txtDate.Visible = true;
                lblDate.Visible = true;
                gvGridViweEmployeeWise.Visible = false;
                gridAttPunchDetail.Visible = true;
            }
            SmsService = null;
            ht = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Loads the employees of the selected branch and department and puts a "Select" entry with ID
    /// "0" at the top. The returned table needs EmpFullName and ID columns. Rebinding replaces the
    /// earlier items, so the placeholder becomes the first item.
    /// </summary>
    private void BindEmpName()
    {
        try
        {
            WebService.SmsServicesClient SmsService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtbl = new DataTable();

            ht.Add("Identity", "MstBindEmployeeDeptWise");
            ht.Add("BranchID", ddlBranch.SelectedValue);
            ht.Add("DeptID", ddlDept.SelectedValue);

            dtbl = SmsService.GetTable("USP_masterBindData", ht);

            DataRow dr = dtbl.NewRow();
            dr["EmpFullName"] = "Select";
            dr["ID"] = "0";
            dtbl.Rows.InsertAt(dr, 0);

            ddlEmployee.DataSource = dtbl;
            ddlEmployee.DataTextField = "EmpFullName";
            ddlEmployee.DataValueField = "ID";
            ddlEmployee.DataBind();

            SmsService = null;
            ht = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// A changed date hides any earlier message and reloads whichever grid matches the active mode.
    /// The calendar handler below does the same.
    /// </summary>
    protected void txtDate_TextChanged(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        if (rbDateWise.Checked == true)
        {
            GridEmpLoad("Name");
        }
        else
        {
            gridEmployeeWise();
        }

    }
    protected void calendarExtender_onDateChanged(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        if (rbDateWise.Checked == true)
        {
            GridEmpLoad("Name");
        }
        else
        {
            gridEmployeeWise();
        }
    }


    /// <summary>
    /// Saves only when the button text is "Save" and UADD is "True". In employee-wise mode, each
    /// row becomes one Insert call with that row's date and shift and the selected employee. In
    /// date-wise mode, each row uses its DataKey employee ID and the page date. The grid is then
    /// reloaded, so it shows what the service stored.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The message is made visible before any work, so the success, denial or exception text
        // all appear.
        lblMsg.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                if (rbEmployeeWise.Checked == true)
                {
                    // Each row gets its own client and Hashtable. An exception in any row jumps to
                    // the catch, so earlier rows stay saved and later rows are skipped.
                    foreach (GridViewRow grd in gvGridViweEmployeeWise.Rows)
                    {
                        WebService.SmsServicesClient SmsService = new WebService.SmsServicesClient();
                        Hashtable ht = new Hashtable();

                        Label lblAttDate = (Label)grd.FindControl("lblDates");
                        ht.Add("AttendanceDate", lblAttDate.Text);

                        TextBox txtINTime = ((TextBox)grd.FindControl("txtPunchIn"));
                        TextBox txtOUTTime = ((TextBox)grd.FindControl("txtPunchOut"));

                        // Both PunchIn and PunchOut are sent when at least one of the two boxes
                        // has text, and neither is sent when both are empty. && binds tighter than
                        // ||, so each side tests one box. For example, in "09:00" with an empty
                        // out box sends PunchIn "09:00" and PunchOut "".
                        if (txtINTime.Text != null && txtINTime.Text != "" || txtOUTTime.Text != null && txtOUTTime.Text != "")
                        {
                            ht.Add("PunchIn", txtINTime.Text);
                        }

                        if (txtINTime.Text != null && txtINTime.Text != "" || txtOUTTime.Text != null && txtOUTTime.Text != "")
                        {
                            ht.Add("PunchOut", txtOUTTime.Text);
                        }

                        ht.Add("ShiftID", ((DropDownList)grd.FindControl("ddlShiftID")).SelectedValue);

                        ht.Add("EmpID", ddlEmployee.SelectedValue);

                        ht.Add("Identity", "Insert");

                        // j sums the counts, so once any row reports a change, the success message
                        // stays for the rest of the rows. For example, results 1, 0, 0 give j
                        // values 1, 1, 1, and the message reads saved. With no grid rows, lblMsg
                        // keeps its previous text.
                        i = SmsService.GetExecuteQuery("USP_tblAttStaffPunchDetails", ht);
                        j += i;

                        if (j > 0)
                        {
                            lblMsg.Text = ("<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>");
                        }
                        else
                        {
                            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                        SmsService = null;
                        ht = null;
                    }
                    gridEmployeeWise();
                }
                else
                {
                    foreach (GridViewRow grd in gridAttPunchDetail.Rows)
                    {
                        WebService.SmsServicesClient SmsService = new WebService.SmsServicesClient();
                        Hashtable ht = new Hashtable();

                        // The first DataKeyNames value of the row is converted to int and sent as
                        // EmpID. A non-numeric key throws, and the catch reports it.
                        ht.Add("EmpID", Convert.ToInt32(gridAttPunchDetail.DataKeys[grd.RowIndex].Values[0].ToString()));
                        TextBox txtINTime = ((TextBox)grd.FindControl("txtPunchIn"));
                        TextBox txtOUTTime = ((TextBox)grd.FindControl("txtPunchOut"));

                        if (txtINTime.Text != null && txtINTime.Text != "" || txtOUTTime.Text != null && txtOUTTime.Text != "")
                        {
                            ht.Add("PunchIn", txtINTime.Text);
                        }

                        if (txtINTime.Text != null && txtINTime.Text != "" || txtOUTTime.Text != null && txtOUTTime.Text != "")
                        {
                            ht.Add("PunchOut", txtOUTTime.Text);
                        }
                        // Every row in date-wise mode shares the page's trimmed date.
                        ht.Add("AttendanceDate", txtDate.Text.Trim());
                        ht.Add("Identity", "Insert");

                        i = SmsService.GetExecuteQuery("USP_tblAttStaffPunchDetails", ht);
                        j += i;

                        if (j > 0)
                        {
                            lblMsg.Text = ("<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>");
                        }
                        else
                        {
                            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                        SmsService = null;
                        ht = null;
                    }
                    GridEmpLoad("Name");
                }
            }
            else
            {
                // Reached when UADD is not "True" or when the button text is anything other than
                // "Save".
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// When UDELETE is "True", sends one Delete call for each checked row of the visible grid. Rows
    /// are keyed by employee and date in the same way Save keys them. Unchecked rows make no call.
    /// The message shows only the last checked row's result, because i is overwritten on each call.
    /// The grid is not reloaded here.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        try
        {
            if (ViewState["UDELETE"].ToString() == "True")
            {
                if (rbEmployeeWise.Checked == true)
                {
                    lblMsg.Style.Add("display", "block");

                    // This local i shadows the field, so the save counters stay untouched.
                    int i = 0;
                    foreach (GridViewRow grd in gvGridViweEmployeeWise.Rows)
                    {
                        CheckBox chkdelete = (CheckBox)grd.FindControl("chkChild");
                        if (chkdelete.Checked == true)
                        {

                            WebService.SmsServicesClient SmsService = new WebService.SmsServicesClient();
                            Hashtable ht = new Hashtable();

                            Label lblAttDate = (Label)grd.FindControl("lblDates");
                            ht.Add("AttendanceDate", lblAttDate.Text);

                            ht.Add("EmpID", ddlEmployee.SelectedValue);
                            ht.Add("Identity", "Delete");

                            i = SmsService.GetExecuteQuery("USP_tblAttStaffPunchDetails", ht);

                            if (i > 0)
                            {
                                lblMsg.Text = ("<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>");
                            }
                            else
                            {
                                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                            }

                            SmsService = null;
                            ht = null;
                        }
                    }
                }
                else
                {
                    lblMsg.Style.Add("display", "block");

                    int i = 0;
                    foreach (GridViewRow grd in gridAttPunchDetail.Rows)
                    {
                        CheckBox chkdelete = (CheckBox)grd.FindControl("chkChild");
                        if (chkdelete.Checked == true)
                        {
                            WebService.SmsServicesClient SmsService = new WebService.SmsServicesClient();
                            Hashtable ht = new Hashtable();

                            ht.Add("EmpID", Convert.ToInt32(gridAttPunchDetail.DataKeys[grd.RowIndex].Values[0].ToString()));
                            ht.Add("AttendanceDate", txtDate.Text.Trim());
                            ht.Add("Identity", "Delete");

                            i = SmsService.GetExecuteQuery("USP_tblAttStaffPunchDetails", ht);

                            if (i > 0)
                            {
                                lblMsg.Text = ("<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>");
                            }
                            else
                            {
                                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                            }
                            SmsService = null;
                            ht = null;
                        }
                    }
                }
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Reloads the date-wise grid whichever mode is selected, and leaves the employee list as it
    /// was bound.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        GridEmpLoad("Name");
        lblMsg.Style.Add("display", "none");

    }
    /// <summary>
    /// Loads the punch rows for the selected employee, branch and date, and switches to
    /// employee-wise layout with the employee picker shown. The "Select" placeholder sends EmpID 0.
    /// An empty employee or branch list makes Convert.ToInt32 throw, and the catch then leaves the
    /// layout unchanged.
    /// </summary>
    protected void gridEmployeeWise()
    {
        try
        {
            WebService.SmsServicesClient SmsService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtbl = new DataTable();

            ht.Add("Identity", "GridBindAttEmpID");
            ht.Add("BranchID", Convert.ToInt32(ddlBranch.SelectedValue));
            ht.Add("AttendanceDate", txtDate.Text.Trim());
            ht.Add("EmpID", Convert.ToInt32(ddlEmployee.SelectedValue));

            dtbl = SmsService.GetTable("USP_tblAttStaffPunchDetails", ht);

            if (dtbl.Rows.Count > 0)
            {
                gvGridViweEmployeeWise.DataSource = dtbl;
                gvGridViweEmployeeWise.DataBind();
                // The count label is shared with the date-wise grid, so it always shows whichever
                // grid was loaded last.
                lblRecordsR.Text = dtbl.Rows.Count.ToString();

                ddlEmployee.Visible = true;
                lblEmployee.Visible = true;
                txtDate.Visible = true;
                lblDate.Visible = true;
                gvGridViweEmployeeWise.Visible = true;
                gridAttPunchDetail.Visible = false;
            }
            else
            {
                gvGridViweEmployeeWise.DataSource = null;
                gvGridViweEmployeeWise.DataBind();
                lblRecordsR.Text = "0";

                ddlEmployee.Visible = true;
                lblEmployee.Visible = true;
                txtDate.Visible = true;
                lblDate.Visible = true;
                gvGridViweEmployeeWise.Visible = true;
                gridAttPunchDetail.Visible = false;

            }

            SmsService = null;
            ht = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
        }
    }
    protected void rbDateWise_CheckedChanged(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        GridEmpLoad("Name");
    }
    /// <summary>
    /// The employee list is rebound before the query, so the grid loads with the first item, the
    /// "Select" placeholder with value 0.
    /// </summary>
    protected void rbEmployeeWise_CheckedChanged(object sender, EventArgs e)
    {
        BindEmpName();
        lblMsg.Style.Add("display", "none");
        gridEmployeeWise();
    }
    protected void ddlEmployee_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        gridEmployeeWise();
    }
    protected void gvGridViweEmployeeWise_RowDataBound(object sender, GridViewRowEventArgs e)
    {
    }
    /// <summary>
    /// Re-sorts the date-wise grid by code. Name_Click below sorts by name. Both switch the page to
    /// the date-wise layout.
    /// </summary>
    protected void Code_Click(object sender, EventArgs e)
    {
        GridEmpLoad("Code");
    }

    protected void Name_Click(object sender, EventArgs e)
    {
        GridEmpLoad("Name");
    }
    /// <summary>
    /// In date-wise mode only the grid is reloaded. In employee-wise mode the grid is loaded before
    /// the employee list is rebound, so the query uses the employee chosen under the previous
    /// department. The list then resets to the placeholder.
    /// </summary>
    protected void ddlDept_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (rbDateWise.Checked == true)
        {
            GridEmpLoad("Name");
        }
        else
        {
            gridEmployeeWise();
            BindEmpName();
        }
    }
    /// <summary>
    /// Each punch-type handler reloads with "Name" ordering, so an earlier "Code" sort is replaced.
    /// </summary>
    protected void rbAll_CheckedChanged(object sender, EventArgs e)
    {
        GridEmpLoad("Name");

    }
    protected void rbMa_CheckedChanged(object sender, EventArgs e)
    {
        GridEmpLoad("Name");
    }
    protected void rbBm_CheckedChanged(object sender, EventArgs e)
    {
        GridEmpLoad("Name");
    }
    protected void rbM_CheckedChanged(object sender, EventArgs e)
    {
        GridEmpLoad("Name");
    }

    /// <summary>
    /// For each data row, fetches the shift master list, puts "Select"/"0" at the top, binds the
    /// row's ddlShiftID and selects the item matching the row's ShiftID. Header and footer rows are
    /// skipped. Each data row costs one service call. When the service returns no shifts, the
    /// drop-down stays unbound.
    /// </summary>
    protected void gvGridViweEmployeeWise_RowDataBound1(object sender, GridViewRowEventArgs e)
    {

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            WebService.SmsServicesClient SmsService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtbl = new DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Shift");

            dtbl = SmsService.GetTable("Usp_MasterBindData", ht);

            DataRow dr = dtbl.NewRow();

            if (dtbl.Rows.Count > 0)
            {
                DropDownList dropDown = (DropDownList)e.Row.FindControl("ddlShiftID");
                // The placeholder can be added after the source is assigned, because DataBind
                // reads the table only when it runs. The "Select" row is therefore included.
                dropDown.DataSource = dtbl;

                dr["FullName"] = "Select";
                dr["ID"] = "0";
                dtbl.Rows.InsertAt(dr, 0);

                dropDown.DataTextField = "FullName";
                dropDown.DataValueField = "ID";
                dropDown.DataBind();

                // The match is by string. For example, ShiftID 3 becomes "3" and selects the item
                // whose value is "3". When no item matches, nothing is marked selected, so the
                // first item, "Select", shows.
                string val = DataBinder.Eval(e.Row.DataItem, "ShiftID").ToString();
                ListItem item = dropDown.Items.FindByValue(val);
                if (item != null)
                {
                    item.Selected = true;
                }
            }
        }
    }

}
