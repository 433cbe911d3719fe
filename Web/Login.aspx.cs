/*
 * Runs the login page. On first load it clears the session, fills the licence labels and the
 * financial-year list, loads the contact form fields and the payment status, and then shows either
 * the contact form popup or the notice check. Every data call goes through SmsServicesClient with
 * a Hashtable whose "Identity" entry chooses the operation inside the named stored procedure. A
 * login click is first gated by the payment values that CheckPaymentStatus left in Session["Days"]
 * and lblstatus. LoginUser then checks the credentials, copies the user into Session and cookies,
 * and redirects to the dashboard for the checked module, consulting CheckPermission for users of
 * type USER. GetNoticeBoard returns notices as JSON to page script, and btnsaveform_Click saves
 * the contact form and reloads it.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Data.SqlClient;
using WebService;
using System.Data;
using System.Collections;
using System.Web.Services;
using System.Web.Script.Services;
using System.Web.Script.Serialization;




public partial class login : System.Web.UI.Page
{
    /// <summary>
    /// All the work is done on the first GET only, so postbacks such as the login or save click
    /// keep their posted control values and don't clear the session.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {

            // Clearing first drops any earlier login. It must come before CheckPaymentStatus,
            // which writes Session["Days"] again for BtnLogin_Click to read.
            Session.Clear();
            DdlBindChanged();
            // GetData has to run before the date check below because it is the only step that
            // fills lblmodifieddate.
            GetData();
            CheckPaymentStatus();

            string datetimeupdated = System.DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss tt");
            // The label stays empty when GetData found no row or an empty Modified_Date.
            string Modifieddate = lblmodifieddate.Text.ToString().Trim();
            DateTime a = System.DateTime.Now;
            DateTime b;
            if (Modifieddate!="")
            {
                // Convert.ToDateTime parses with the current culture. Page_Load has no catch, so a
                // string it can't parse throws here.
                b =Convert.ToDateTime(Modifieddate);
            }
            else
            {
                // Falling back to now makes t zero, but the empty check below still selects the
                // popup.
                b=DateTime.Now;
            }
            // t.Days counts whole days only. For example, 45 days gives 45 > 30 and the popup
            // shows, while 30 days and 20 hours gives 30 and the notice path runs instead.
            TimeSpan t = a.Subtract(b);
          
            if (Modifieddate == "" || t.Days > 30)
            {
                
                // The popup and GetNotice exclude each other on a load, and both register under
                // the same type and key, "Popup".
                ClientScript.RegisterStartupScript(this.GetType(), "Popup", "ShowPopupform();", true);
            }
            else
            {
                GetNotice();
            }
        }


    }

    /// <summary>
    /// Example: if CheckPaymentStatus stored Days "0" and PaidStatus "True", the account is
    /// reported suspended, and "12" lets the login go on. When Days is missing or the status text
    /// is anything other than "True", LoginUser runs without this check.
    /// </summary>
    protected void BtnLogin_Click(object sender, EventArgs e)
    {
        try
        {
            if (Session["Days"] != null && lblstatus.Text.ToString() == "True")
            {
                // A non-numeric Days value throws here, and the catch below ends the click with no
                // message.
                if (Convert.ToInt32(Session["Days"]) > 0)
                {
                    LoginUser();
                }
                else
                {
                    ShowMessagePS("Sorry ! Your Account is Suspended..!");
                }
            }
            else
            {
                LoginUser();
            }
        }
        catch (Exception ex) 
        { }

    }

    /// <summary>
    /// One call returns two tables: table 0 holds the licence details and table 1 the financial
    /// years. A result with fewer tables throws when it is indexed and falls into the catch.
    /// </summary>
    private void DdlBindChanged()
    {
        try
        {
            SmsServicesClient objclient = new SmsServicesClient();
            Hashtable Parameters = new Hashtable();
            DataSet dset = new DataSet();
            Parameters.Add("Identity", "GetFY");
            dset = objclient.GetDataset("USP_Login", Parameters);
            if (dset.Tables[0].Rows.Count > 0)
            {
                // LicenceTo fills both labels. lblBranchName is later copied into
                // Session["BranchName"] and its cookie at login.
                lblBranchName.Text = dset.Tables[0].Rows[0]["LicenceTo"].ToString();
                lblLicenceTo.Text = dset.Tables[0].Rows[0]["LicenceTo"].ToString();
                lblAddress.Text = dset.Tables[0].Rows[0]["LicenceAddress"].ToString();
                lblAddress2.Text = dset.Tables[0].Rows[0]["ContactNo"].ToString();
            }
            if (dset.Tables[1].Rows.Count > 0)
            {
                // The FY text is displayed and ID is the item value. LoginUser stores both in the
                // session.
                ddlFY.DataSource = dset.Tables[1];
                ddlFY.DataTextField = "FY";
                ddlFY.DataValueField = "ID";
                ddlFY.DataBind();
            }

            objclient = null;
            Parameters = null;
            dset = null;
        }
        catch (Exception ex) { }
    }

    /// <summary>
    /// A returned row means the trimmed username and password matched, and only the first row's
    /// EmpID and UserType are used.
    /// </summary>
    public void LoginUser()
    {
        try
        {
            string username;
            string password;
            
            username = txtUName.Text.Trim();
            password = txtpwd.Text.Trim();

            SmsServicesClient objclient = new SmsServicesClient();  
            Hashtable Parameters = new Hashtable();
            DataTable dt = new DataTable();
            Parameters.Add("Identity", "Checkuser");
            Parameters.Add("UserName", username);
            Parameters.Add("password", password);
            
            dt = objclient.GetTable("USP_Login", Parameters);
            if (dt.Rows.Count > 0)
            {
                DateTime dtexpreis = System.DateTime.Now;

                Session["UserID"] = dt.Rows[0]["EmpID"].ToString();
                Session["UserType"] = dt.Rows[0]["UserType"].ToString();
                // The session keeps the raw textbox text, while the lookup above used the trimmed
                // values.
                Session["UserName"] = txtUName.Text;
                Session["Password"] = txtpwd.Text;
                // SelectedItem is null when DdlBindChanged bound no years, and the resulting
                // exception leaves this method through its catch.
                Session["FY"] = ddlFY.SelectedItem.Text;
                Session["ID"] = ddlFY.SelectedValue;
                Session["BranchName"] = lblBranchName.Text;

                // Each session value is mirrored in a cookie of the same name. Its value is passed
                // through Transport.ProtectLoginValue with that cookie name as the first argument,
                // and it expires 60 minutes after dtexpreis.
                HttpCookie ck_Userid = new HttpCookie("UserID");
                HttpCookie ck_Usertype = new HttpCookie("UserType");
                HttpCookie ck_Username = new HttpCookie("UserName");
                HttpCookie ck_Password = new HttpCookie("Password");
                HttpCookie ck_FY = new HttpCookie("FY");
                HttpCookie ck_ID = new HttpCookie("ID");
                HttpCookie ck_BranchName = new HttpCookie("BranchName");

                ck_Userid.Value = Transport.ProtectLoginValue("UserID", Session["UserID"].ToString());
                ck_Userid.Expires = dtexpreis.AddMinutes(60);
                ck_Usertype.Value = Transport.ProtectLoginValue("UserType", Session["UserType"].ToString());
                ck_Usertype.Expires = dtexpreis.AddMinutes(60);
                ck_Username.Value = Transport.ProtectLoginValue("UserName", Session["UserName"].ToString());
                ck_Username.Expires = dtexpreis.AddMinutes(60);
                ck_Password.Value = Transport.ProtectLoginValue("Password", Session["Password"].ToString());
                ck_Password.Expires = dtexpreis.AddMinutes(60);
                // Only the Password cookie gets HttpOnly. It is marked Secure only when the
                // current request arrived over HTTPS.
                ck_Password.HttpOnly = true;
                ck_Password.Secure = Request.IsSecureConnection;
                ck_FY.Value = Transport.ProtectLoginValue("FY", Session["FY"].ToString());
                ck_FY.Expires = dtexpreis.AddMinutes(60);
                ck_ID.Value = Transport.ProtectLoginValue("ID", Session["ID"].ToString());
                ck_ID.Expires = dtexpreis.AddMinutes(60);
                ck_BranchName.Value = Transport.ProtectLoginValue("BranchName", Session["BranchName"].ToString());
                ck_BranchName.Expires = dtexpreis.AddMinutes(60);
                Response.Cookies.Add(ck_Userid);
                Response.Cookies.Add(ck_Usertype);
                Response.Cookies.Add(ck_Username);
                Response.Cookies.Add(ck_Password);
                Response.Cookies.Add(ck_FY);
                Response.Cookies.Add(ck_ID);
                Response.Cookies.Add(ck_BranchName);               

                // Upper-casing makes the type comparison case-insensitive. ADMIN users skip the
                // permission lookup and go to whichever module radio button is checked; if none is
                // checked, no redirect happens and the page simply re-renders.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    if (RbSchool.Checked)
                    {
                        // Passing false skips Response.End, so no ThreadAbortException reaches the
                        // catch and the rest of the method still runs before the redirect is sent.
                        Response.Redirect("Dashboard.aspx", false);
                    }
                    else if (RbResult.Checked)
                    {
                        Response.Redirect("ResultDashboard.aspx", false);
                    }
                    else if (RbLibrary.Checked)
                    {
                        Response.Redirect("LibraryDashboard.aspx", false);
                    }
                    else if (RbPayroll.Checked)
                    {
                        Response.Redirect("PayrollDashboard.aspx", false);
                    }
                    else if (RbAttendance.Checked)
                    {
                        Response.Redirect("AttendanceDashboard.aspx", false);
                    }
                    else if (RbInventory.Checked)
                    {
                        Response.Redirect("InventoryDashboard.aspx", false);
                    }
                    else if (RbTimeTable.Checked)
                    {
                        Response.Redirect("TimeTableDashboard.aspx", false);
                    }
                    
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission must run first because the checks below read the ViewState
                    // keys it writes. If it found no row, ViewState["Active"] is null, ToString
                    // throws, and LoginUser exits through its catch.
                    CheckPermission();
                    // Any text other than exactly "False" counts as active.
                    if (ViewState["Active"].ToString() != "False")
                    {
                        // Each branch needs both the checked radio button and the module flag text
                        // "True" exactly. A bit column converted to string yields "True" or
                        // "False".
                        if (RbSchool.Checked && ViewState["FrontDesk"].ToString() == "True")
                        {
                            Response.Redirect("Dashboard.aspx", false);
                        }
                        else if (RbResult.Checked && ViewState["Result"].ToString() == "True")
                        {
                            Response.Redirect("ResultDashboard.aspx", false);
                        }
                        else if (RbLibrary.Checked && ViewState["Library"].ToString() == "True")
                        {
                            Response.Redirect("LibraryDashboard.aspx", false);
                        }
                        else if (RbPayroll.Checked && ViewState["Payroll"].ToString() == "True")
                        {
                            Response.Redirect("PayrollDashboard.aspx", false);
                        }
                        else if (RbAttendance.Checked && ViewState["Attendance"].ToString() == "True")
                        {
                            Response.Redirect("AttendanceDashboard.aspx", false);
                        }
                        else if (RbInventory.Checked && ViewState["Inventory"].ToString() == "True")
                        {
                            Response.Redirect("InventoryDashboard.aspx", false);
                        }
                        else if (RbTimeTable.Checked && ViewState["TimeTable"].ToString() == "True")
                        {
                            Response.Redirect("TimeTableDashboard.aspx", false);
                        }
                        else
                        {
                            // Clears the session entries set above before showing the denial.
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
                        // Active is dropped so that a later attempt depends on CheckPermission
                        // setting it again.
                        ViewState["Active"] = null;
                    }

                }
            }
            else
            {
                // No row means nothing matched. The message covers both a wrong password and a
                // deactivated account because the lookup does not say which.
                Session["UserID"] = null;
                Session["UserType"] = null;
                Session["UserName"] = null;
                Session["Password"] = null;
                Session["FY"] = null;
                Session["BranchName"] = null;
                ShowMessagePS("Invalid UserName OR Password! OR Deactivated User!");
            }

            objclient = null;
            Parameters = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }


    /// <summary>
    /// Asks for the module flags using the same trimmed credentials and stores each flag in
    /// ViewState as its string form. Nothing is written when no row comes back, so LoginUser's
    /// reads then see either null or values left from an earlier postback.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient objclient = new SmsServicesClient();  
            Hashtable Parameters = new Hashtable();
            DataTable dt = new DataTable();
            Parameters.Add("Identity", "ModulePermision");
            Parameters.Add("UserName", txtUName.Text.Trim());
            Parameters.Add("Password", txtpwd.Text.Trim());
            dt = objclient.GetTable("USP_login",Parameters);
            if (dt.Rows.Count > 0)
            {
                ViewState["Inventory"] = dt.Rows[0]["Inventory"].ToString();
                ViewState["FrontDesk"] = dt.Rows[0]["FrontDesk"].ToString();
                ViewState["Library"] = dt.Rows[0]["Library"].ToString();
                ViewState["Result"] = dt.Rows[0]["Result"].ToString();
                ViewState["Active"] = dt.Rows[0]["Active"].ToString();
                ViewState["Payroll"] = dt.Rows[0]["Payroll"].ToString();
                ViewState["TimeTable"] = dt.Rows[0]["TimeTable"].ToString();
                ViewState["Attendance"] = dt.Rows[0]["Attendance"].ToString();
            }
            objclient = null;
            Parameters = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// ScriptManager registers one script per type and key, so with the fixed key "Confirmation"
    /// only the first message in a request is shown.
    /// </summary>
    private void ShowMessagePS(string msg)
    {
        string script = "alert('" + msg + "');";
        ScriptManager.RegisterStartupScript(this.Page, GetType(), "Confirmation", script, true);
    }

    /// <summary>
    /// Loads the licence payment state into labels and Session["Days"]. The login click reads
    /// lblstatus and Session["Days"] on postback.
    /// </summary>
    private void CheckPaymentStatus()
    {
        try
        {
            SmsServicesClient objclient = new SmsServicesClient();  
            Hashtable Parameters = new Hashtable();
            DataTable dt = new DataTable();
            Parameters.Add("Identity", "CheckPaymentStatus");
            dt = objclient.GetTable("USP_login", Parameters);
            // When no row comes back, Session["Days"] stays unset after the Session.Clear in
            // Page_Load, so BtnLogin_Click lets the login proceed.
            if (dt.Rows.Count > 0)
            {
                lblschool.Text = dt.Rows[0]["Schoolname"].ToString();
                lbldated.Text = dt.Rows[0]["Duedate"].ToString();
                Session["Days"] = dt.Rows[0]["Days"].ToString();
                lblstatus.Text = dt.Rows[0]["PaidStatus"].ToString();
                lblmmsg.Text = dt.Rows[0]["AlertMsg"].ToString();
                lblEmail.Text = dt.Rows[0]["Email"].ToString();
                lblRMobile.Text = dt.Rows[0]["AccountContact"].ToString();
            }
            else
            {
                Session["Duedate"] = null;
            }

            objclient = null;
            Parameters = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Only tests whether any notice exists in order to trigger the popup. The notice contents are
    /// not put on the page here.
    /// </summary>
    private void GetNotice()
    {
        try
        {
            SmsServicesClient objclient = new SmsServicesClient(); 
            Hashtable Parameters = new Hashtable();
            DataTable dt = new DataTable();
            Parameters.Add("Identity", "Notice");
            dt = objclient.GetTable("USP_tblnotice", Parameters);

            if (dt.Rows.Count > 0)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "Popup", "ShowPopup();", true);
            }

            objclient = null;
            Parameters = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Passing true to WebMethod enables session state for this static page method. ScriptMethod
    /// makes it callable from page script with a JSON response.
    /// </summary>
    [WebMethod(true)]
    [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
    public static string GetNoticeBoard()
    {
       
            // The result has the shape [{"Table1":[row, row, ...]}]. For example, two notices with
            // columns Title and Body serialize as one object whose Table1 list holds two
            // dictionaries keyed Title and Body.
            List<Dictionary<string, object>> rowsMain = new List<Dictionary<string, object>>();
            List<Dictionary<string, object>> rows = null;
            Dictionary<string, object> rowMain = new Dictionary<string, object>();
            Dictionary<string, object> row = null;
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            SmsServicesClient objclient = new SmsServicesClient();  
            Hashtable Parameters = new Hashtable();
            DataTable dtsale = new DataTable();
            Parameters.Add("Identity", "Notice");
            dtsale = objclient.GetTable("USP_tblnotice", Parameters);
            DataRow dr;
            DataTable dt4 = new DataTable();
            for (int i = 0; i < dtsale.Rows.Count; i++)
            {
                dr = dt4.NewRow();
                dt4.Rows.Add(dr);
            }
            DataSet ds = new DataSet();
            // ds holds only dtsale, so the loop below runs once and adding the "Table1" key cannot
            // hit a duplicate.
            ds.Tables.Add(dtsale);


            foreach (DataTable dt2 in ds.Tables)
            {
                rows = new List<Dictionary<string, object>>();

                foreach (DataRow dr2 in dt2.Rows)
                {


                    row = new Dictionary<string, object>();

                    foreach (DataColumn col in dt2.Columns)
                    {
                        // Column names are trimmed to form the JSON keys. Two columns that trim to
                        // the same name would make Add throw, and this method has no catch.
                        row.Add(col.ColumnName.Trim(), dr2[col]);
                    }


                    rows.Add(row);
                }
                rowMain.Add("Table1", rows);
            }

            rowsMain.Add(rowMain);

            return serializer.Serialize(rowsMain);



        
    }

    /// <summary>
    /// Fills each contact field only when the column is non-empty, so a textbox keeps its current
    /// text otherwise. A DBNull value converts to an empty string and is skipped like any empty
    /// value.
    /// </summary>
    private void GetData()
    {
        try
        {
            SmsServicesClient objclient = new SmsServicesClient();  
            Hashtable Parameters = new Hashtable();
            DataTable dt = new DataTable();
            Parameters.Add("Identity", "GetAllData");
            dt = objclient.GetTable("USP_mstLicense", Parameters);

            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["ContactNo"].ToString()!=null && dt.Rows[0]["ContactNo"].ToString()!="")
                {
                    txtschoolcontact.Text = dt.Rows[0]["ContactNo"].ToString();
                }
                if (dt.Rows[0]["Email"].ToString()!=null && dt.Rows[0]["Email"].ToString()!="")
                {
                    txtschoolemail.Text = dt.Rows[0]["Email"].ToString();
                }
                if (dt.Rows[0]["OwnerName"].ToString()!=null && dt.Rows[0]["OwnerName"].ToString()!="")
                {
                    txtchairman.Text = dt.Rows[0]["OwnerName"].ToString();
                }
                if (dt.Rows[0]["OwnerContact"].ToString()!=null && dt.Rows[0]["OwnerContact"].ToString()!="")
                {
                    txtchairmanContact.Text = dt.Rows[0]["OwnerContact"].ToString();
                }
                if (dt.Rows[0]["PrincipalName"].ToString()!=null && dt.Rows[0]["PrincipalName"].ToString()!="")
                {
                    txtprincipal.Text = dt.Rows[0]["PrincipalName"].ToString();
                }
                if (dt.Rows[0]["PrincipalContact"].ToString()!=null && dt.Rows[0]["PrincipalContact"].ToString()!="")
                {
                    txtprincipalcontact.Text = dt.Rows[0]["PrincipalContact"].ToString();
                }
                if (dt.Rows[0]["AccountUser"].ToString()!=null && dt.Rows[0]["AccountUser"].ToString()!="")
                {
                    txtaccount.Text = dt.Rows[0]["AccountUser"].ToString();
                }
                if (dt.Rows[0]["AccountContact"].ToString()!=null && dt.Rows[0]["AccountContact"].ToString()!="")
                {
                    txtaccountcontact.Text = dt.Rows[0]["AccountContact"].ToString();
                }
                if (dt.Rows[0]["User1"].ToString()!=null && dt.Rows[0]["User1"].ToString()!="")
                {
                    txtuser1.Text = dt.Rows[0]["User1"].ToString();
                }
                if (dt.Rows[0]["User1contact"].ToString()!=null && dt.Rows[0]["User1contact"].ToString()!="")
                {
                    txtuser1contact.Text = dt.Rows[0]["User1contact"].ToString();
                }
                if (dt.Rows[0]["User2"].ToString()!=null && dt.Rows[0]["User2"].ToString()!="")
                {
                    txtuser2.Text = dt.Rows[0]["User2"].ToString();
                }
                if (dt.Rows[0]["User2Contact"].ToString()!=null && dt.Rows[0]["User2Contact"].ToString()!="")
                {
                    txtuser2contact.Text = dt.Rows[0]["User2Contact"].ToString();
                }
                if (dt.Rows[0]["ResultUser"].ToString()!=null && dt.Rows[0]["ResultUser"].ToString()!="")
                {
                    txtResult.Text = dt.Rows[0]["ResultUser"].ToString();
                }
                if (dt.Rows[0]["ResultContact"].ToString()!=null && dt.Rows[0]["ResultContact"].ToString()!="")
                {
                    txtResultcontact.Text = dt.Rows[0]["ResultContact"].ToString();
                }
                if (dt.Rows[0]["ResultContact"].ToString()!=null && dt.Rows[0]["ResultContact"].ToString()!="")
                {
                    txtResultcontact.Text = dt.Rows[0]["ResultContact"].ToString();
                }
                // This value drives the 30-day popup check in Page_Load, which parses it with
                // Convert.ToDateTime.
                if (dt.Rows[0]["Modified_Date"].ToString()!=null && dt.Rows[0]["Modified_Date"].ToString()!="")
                {
                    lblmodifieddate.Text = dt.Rows[0]["Modified_Date"].ToString();
                }
            }

            objclient = null;
            Parameters = null;
            dt = null;
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Sends all fourteen form fields, empty ones included, under the "Update" identity.
    /// Modified_Date is not among them. This handler has no try/catch, so a service failure
    /// propagates to the page.
    /// </summary>
    protected void btnsaveform_Click(object sender, EventArgs e)
    {
        // Each value is trimmed before it is sent.
        string Email = txtschoolemail.Text.ToString().Trim();
        string contactno = txtschoolcontact.Text.ToString().Trim();
        string chairman = txtchairman.Text.ToString().Trim();
        string chairmancontact = txtchairmanContact.Text.ToString().Trim();
        string Principal = txtprincipal.Text.ToString().Trim();
        string Principalcontact = txtprincipalcontact.Text.ToString().Trim();
        string Account = txtaccount.Text.ToString().Trim();
        string Accountcontact = txtaccountcontact.Text.ToString().Trim();
        string Utype1 = txtuser1.Text.ToString().Trim();
        string Utype1contact = txtuser1contact.Text.ToString().Trim();
        string Utype2 = txtuser2.Text.ToString().Trim();
        string Utype2contact = txtuser2contact.Text.ToString().Trim();
        string ResultUser = txtResult.Text.ToString().Trim();
        string ResultUsercontact = txtResultcontact.Text.ToString().Trim();
        SmsServicesClient objclient = new SmsServicesClient();  
        Hashtable Parameters = new Hashtable();
        Parameters.Add("Email", Email);
        Parameters.Add("ContactNo", contactno);
        Parameters.Add("OwnerName", chairman);
        Parameters.Add("OwnerContact", chairmancontact);
        Parameters.Add("PrincipalName", Principal);
        Parameters.Add("PrincipalContact", Principalcontact);
        Parameters.Add("AccountUser", Account);
        Parameters.Add("AccountContact", Accountcontact);
        Parameters.Add("User1", Utype1);
        Parameters.Add("User1contact", Utype1contact);
        Parameters.Add("User2", Utype2);
        Parameters.Add("User2Contact", Utype2contact);
        Parameters.Add("ResultUser", ResultUser);
        Parameters.Add("ResultContact", ResultUsercontact);
        Parameters.Add("Identity", "Update");
        int result = objclient.GetExecuteQuery("USP_mstLicense", Parameters);
        // Only a positive return reloads the fields through GetData and opens the confirmation
        // modal. Zero or a negative value leaves the form as posted with no message.
        if (result > 0)
        {
            GetData();
            ClientScript.RegisterStartupScript(this.GetType(), "Popup", "UpdatedModal();", true);
        }

        objclient = null;
        Parameters = null;
    }
}
