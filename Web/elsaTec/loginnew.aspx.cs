/*
 * Runs the login page. On the first request it fills the licence details, logo, financial-year
 * list, payment status and latest notice from a web service. When the user logs in, it checks the
 * credentials and redirects to the dashboard chosen with the radio buttons. Each helper builds a
 * Hashtable whose "Identity" entry names the operation and calls a stored procedure through the
 * service client. CheckPaymentStatus leaves Session["Days"] and lblstatus for btnLogin_Click to
 * read. CheckPermission leaves module flags in ViewState for LoginUser to read. Admins reach any
 * chosen module, while users also need that module's flag set to "True".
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
using System.Net.Sockets;
using System.Net;
using System.Net.Mail;

public partial class elsaTec_loginnew : System.Web.UI.Page
{
    /// <summary>
    /// Holds the last IPv4 address found by GetIPAddress and is overwritten on each call.
    /// </summary>
    private string IPAddress;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The service calls run only on the first request, not on postbacks such as the login
        // click.
        if (!IsPostBack)
        {
            // Fills the payment labels and Session["Days"], which btnLogin_Click reads; the second
            // call below overwrites them with the values from a fresh query.
            CheckPaymentStatus();
            ddlBindChanged();
            CheckPaymentStatus();
            notice();
        }
    }

    protected void btnLogin_Click(object sender, EventArgs e)
    {

        // The day check applies only when a payment row supplied Days and PaidStatus is exactly
        // "True". For example, Days "0" with status "True" shows the suspended message, but status
        // "False" logs in whatever the day count is.
        if (Session["Days"] != null && lblstatus.Text.ToString() == "True")
        {
            if (Convert.ToInt32(Session["Days"]) > 0)
            { LoginUser(); }
            else { ShowMessagePS("Sorry ! Your Account is Suspended..!"); }
        }
        else
        { LoginUser(); }

    }

    /// <summary>
    /// Expects a DataSet with at least two tables: table 0 holds licence details and table 1 holds
    /// financial years. Any exception is caught, and the controls keep their markup values.
    /// </summary>
    private void ddlBindChanged()
    {
        try
        {
            WebService.SmsServicesClient objp = new WebService.SmsServicesClient();
            Hashtable hshInput3 = new Hashtable();
            DataSet dsj = new DataSet();
            hshInput3.Add("Identity", "GetFY");
            dsj = objp.GetDataset("USP_Login", hshInput3);
            if (dsj.Tables[0].Rows.Count > 0)
            {
                // Both the branch label and the licence label come from the LicenceTo column;
                // lblBranchName is later copied into Session["BranchName"].
                lblBranchName.Text = dsj.Tables[0].Rows[0]["LicenceTo"].ToString();
                lblLicenceTo.Text = dsj.Tables[0].Rows[0]["LicenceTo"].ToString();
                lblAddress.Text = dsj.Tables[0].Rows[0]["LicenceAddress"].ToString();
                lblAddress2.Text = dsj.Tables[0].Rows[0]["ContactNo"].ToString();

                // The logo is optional; when present, its bytes are embedded inline as a base64
                // PNG data URI, so no separate image request is needed.
                if (dsj.Tables[0].Rows[0]["Logo"] != DBNull.Value)
                {
                    byte[] imageBytes = (byte[])dsj.Tables[0].Rows[0]["Logo"];
                    Schlogo.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(imageBytes);
                }

            }
            // The list shows the FY column and keeps ID as the value; LoginUser stores only the
            // selected item's text.
            if (dsj.Tables[1].Rows.Count > 0)
            {
                ddlFY.DataSource = dsj.Tables[1];
                ddlFY.DataTextField = "FY";
                ddlFY.DataValueField = "ID";
                ddlFY.DataBind();
            }
            objp = null;
            hshInput3 = null;
            dsj = null;
        }
        catch (Exception Ex)
        { }
    }

    public void LoginUser()
    {
        GetIPAddress();

        try
        {
            string UName, pwd;
            UName = txtUName.Text.Trim();
            pwd = txtpwd.Text.Trim();

            WebService.SmsServicesClient objp = new WebService.SmsServicesClient();
            Hashtable hshInput3 = new Hashtable();
            DataTable dsj = new DataTable();

            // Any returned row counts as a successful match for the trimmed user name and
            // password.
            hshInput3.Add("Identity", "Checkuser");
            hshInput3.Add("UserName", UName);
            hshInput3.Add("password", pwd);
            dsj = objp.GetTable("USP_Login", hshInput3);

            if (dsj.Rows.Count > 0)
            {
                Session["UserID"] = dsj.Rows[0]["EmpID"].ToString();
                Session["UserType"] = dsj.Rows[0]["UserType"].ToString();
                Session["UserName"] = txtUName.Text;
                Session["Password"] = txtpwd.Text;
                Session["FY"] = ddlFY.SelectedItem.Text;
                Session["BranchName"] = lblBranchName.Text;
                // The user type is compared after ToUpper, so "admin" and "Admin" both match. If
                // no radio button is checked, nothing redirects and the page re-renders with the
                // session already filled.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    if (RbSchool.Checked == true)
                    {
                        // Passing false does not end the response, so no ThreadAbortException is
                        // raised inside this try, which would otherwise reach the catch and clear
                        // the session.
                        Response.Redirect("~/Dashboard.aspx", false);
                    }
                    else if (RbResult.Checked == true)
                    {
                        Response.Redirect("~/ResultDashboard.aspx", false);
                    }
                    else if (RbLibrary.Checked == true)
                    {
                        Response.Redirect("~/LibraryDashboard.aspx", false);
                    }
                    else if (RbPayroll.Checked == true)
                    {
                        Response.Redirect("~/PayrollDashboard.aspx", false);
                    }
                    else if (RbAttendance.Checked == true)
                    {
                        Response.Redirect("~/AttendanceDashboard.aspx", false);
                    }
                    else if (RbInventory.Checked == true)
                    {
                        Response.Redirect("~/InventoryDashboard.aspx", false);
                    }
                    else if (RbTimeTable.Checked == true)
                    {
                        Response.Redirect("~/TimeTableDashboard.aspx", false);
                    }
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Must run before the ViewState reads below. If it found no row,
                    // ViewState["Active"] is null, ToString throws, and the catch clears the
                    // session and shows "Login failed".
                    CheckPermission();
                    // Only the exact string "False" blocks the user; any other value, including an
                    // empty string, passes.
                    if (ViewState["Active"].ToString() != "False")
                    {
                        // A user reaches a dashboard only when the chosen radio button matches a
                        // module flag of exactly "True".
                        if (RbSchool.Checked == true && ViewState["FrontDesk"].ToString() == "True")
                        {
                            Response.Redirect("~/Dashboard.aspx", false);
                        }
                        else if (RbResult.Checked == true && ViewState["Result"].ToString() == "True")
                        {
                            Response.Redirect("~/ResultDashboard.aspx", false);
                        }
                        else if (RbLibrary.Checked == true && ViewState["Library"].ToString() == "True")
                        {
                            Response.Redirect("~/LibraryDashboard.aspx", false);
                        }
                        else if (RbPayroll.Checked == true && ViewState["Payroll"].ToString() == "True")
                        {
                            Response.Redirect("~/PayrollDashboard.aspx", false);
                        }
                        else if (RbAttendance.Checked == true && ViewState["Attendance"].ToString() == "True")
                        {
                            Response.Redirect("~/AttendanceDashboard.aspx", false);
                        }
                        else if (RbInventory.Checked == true && ViewState["Inventory"].ToString() == "True")
                        {
                            Response.Redirect("~/InventoryDashboard.aspx", false);
                        }
                        else if (RbTimeTable.Checked == true && ViewState["TimeTable"].ToString() == "True")
                        {
                            Response.Redirect("~/TimeTableDashboard.aspx", false);
                        }
                        else
                        {
                            // Clears everything set above, so a user denied this module keeps no
                            // login state.
                            Session["UserID"] = null;
                            Session["UserType"] = null;
                            Session["UserName"] = null;
                            Session["Password"] = null;
                            Session["FY"] = null;
                            Session["BranchName"] = null;
                            ShowMessagePS("Permission denied for this user for this module..!");
                        }
                    }
                    else
                    {
                        ShowMessagePS("Deactivated User!");
                        // Removes the flag so it is not carried in view state into the next
                        // postback.
                        ViewState["Active"] = null;
                    }
                }
            }
            else
            {
                // No matching row leaves the session cleared, so an earlier partial login is not
                // kept.
                Session["UserID"] = null;
                Session["UserType"] = null;
                Session["UserName"] = null;
                Session["Password"] = null;
                Session["FY"] = null;
                Session["BranchName"] = null;
                ShowMessagePS("Invalid UserName OR Password! OR Deactivated User!");
            }

            objp = null;
            hshInput3 = null;
            dsj = null;

        }
        catch (Exception Ex)
        {
            // Any failure in the lookup or the permission reads ends here with the session
            // cleared.
            Session["UserID"] = null;
            Session["UserType"] = null;
            Session["UserName"] = null;
            Session["Password"] = null;
            Session["FY"] = null;
            Session["BranchName"] = null;
            ShowMessagePS("Login failed! Please try again.");
        }

    }

    /// <summary>
    /// Copies one flag per module from the first returned row into ViewState as strings. With no
    /// row or an exception, ViewState keeps whatever it held before.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objp = new WebService.SmsServicesClient();
            Hashtable hshInput3 = new Hashtable();
            DataTable dsj = new DataTable();

            hshInput3.Add("Identity", "ModulePermision");
            hshInput3.Add("UserName", txtUName.Text.Trim());
            hshInput3.Add("Password", txtpwd.Text.Trim());
            dsj = objp.GetTable("USP_login", hshInput3);

            if (dsj.Rows.Count > 0)
            {
                ViewState["Inventory"] = dsj.Rows[0]["Inventory"].ToString();
                ViewState["FrontDesk"] = dsj.Rows[0]["FrontDesk"].ToString();
                ViewState["Library"] = dsj.Rows[0]["Library"].ToString();
                ViewState["Result"] = dsj.Rows[0]["Result"].ToString();
                ViewState["Active"] = dsj.Rows[0]["Active"].ToString();
                ViewState["Payroll"] = dsj.Rows[0]["Payroll"].ToString();
                ViewState["TimeTable"] = dsj.Rows[0]["TimeTable"].ToString();
                ViewState["Attendance"] = dsj.Rows[0]["Attendance"].ToString();
            }

            objp = null;
            hshInput3 = null;
            dsj = null;

        }
        catch (Exception Ex)
        { }
    }

    /// <summary>
    /// Resolves the server's own machine name, not the client's, and keeps the last IPv4 entry in
    /// the address list. If the list has none, it returns the field's previous value, which starts
    /// as null.
    /// </summary>
    public string GetIPAddress()
    {
        IPHostEntry Host = default(IPHostEntry);
        string Hostname = null;
        Hostname = System.Environment.MachineName;
        Host = Dns.GetHostEntry(Hostname);
        foreach (IPAddress IP in Host.AddressList)
        {
            if (IP.AddressFamily == AddressFamily.InterNetwork)
            {
                IPAddress = Convert.ToString(IP);
            }
        }
        return IPAddress;
    }
    protected void hlnkForgotPassword_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/ForgotPassword.aspx", false);
    }
    /// <summary>
    /// The message is placed inside a single-quoted JavaScript alert. Because the key
    /// "Confirmation" is fixed, only the first such script registered for this page type in a
    /// response is emitted.
    /// </summary>
    private void ShowMessagePS(string msg)
    {
        string script = "alert('" + msg + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", script, true);
    }

    /// <summary>
    /// Reads the first row of the payment query into labels and stores Days in the session as a
    /// string. With no row, only Session["Duedate"] is cleared, so any earlier Session["Days"]
    /// stays in place.
    /// </summary>
    private void CheckPaymentStatus()
    {
        try
        {

            WebService.SmsServicesClient objp = new WebService.SmsServicesClient();
            Hashtable hshInput3 = new Hashtable();
            DataTable dsj = new DataTable();

            hshInput3.Add("Identity", "CheckPaymentStatus");
            dsj = objp.GetTable("USP_login", hshInput3);

            if (dsj.Rows.Count > 0)
            {
                lblschool.Text = dsj.Rows[0]["Schoolname"].ToString();
                lbldated.Text = dsj.Rows[0]["Duedate"].ToString();
                // btnLogin_Click converts this string with Convert.ToInt32 and treats values above
                // zero as active.
                Session["Days"] = dsj.Rows[0]["Days"].ToString();
                lblstatus.Text = dsj.Rows[0]["PaidStatus"].ToString();
            }
            else
            {
                Session["Duedate"] = null;
            }
            objp = null;
            hshInput3 = null;
            dsj = null;

        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Shows the first row of the notice query in three labels; with no row or an exception, the
    /// labels keep their markup text.
    /// </summary>
    private void notice()
    {
        try
        {
            WebService.SmsServicesClient objp = new WebService.SmsServicesClient();
            Hashtable hshInput3 = new Hashtable();
            DataTable dsj = new DataTable();

            hshInput3.Add("Identity", "Notice");
            dsj = objp.GetTable("USP_tblnotice", hshInput3);

            if (dsj.Rows.Count > 0)
            {
                Label3.Text = dsj.Rows[0]["Description"].ToString();
                Label9.Text = dsj.Rows[0]["noticedate"].ToString();
                Label5.Text = dsj.Rows[0]["Subject"].ToString();
            }
            objp = null;
            hshInput3 = null;
            dsj = null;

        }
        catch (Exception ex)
        {
        }
    }
}
