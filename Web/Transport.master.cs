/*
 * Keeps a logged-in user's details in step between session state and seven protected cookies, and
 * fills the master page header with branch, user name and year. On first load, BindData either
 * re-issues the cookies from session, or decrypts each cookie with ReadLoginCookie, copies the
 * values into session and renews the cookies through ManageCookies; if neither is possible it
 * redirects to the login page. Cookie values are written by ProtectLoginValue with the cookie name
 * as part of the protection purpose, so a value only unprotects under the same cookie name. The
 * logout button clears session and expires the cookies. For one specific branch,
 * GetNotificationCount also asks a web service for open and reopened support counts.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


public partial class Transport : System.Web.UI.MasterPage
{


    protected void Page_Load(object sender, EventArgs e)
    {
        // Header data is bound only on the first load; postbacks keep the values from view state.
        if (!IsPostBack)
        {
            BindData();
        }
    }
    private void BindData()
    {
        try
        {
            // If even one of the seven cookies is absent, cookie values are not used at all.
            if (Request.Cookies["UserID"] == null || Request.Cookies["UserType"] == null || Request.Cookies["UserNames"] == null || Request.Cookies["Password"] == null || Request.Cookies["FY"] == null || Request.Cookies["ID"] == null || Request.Cookies["BranchName"] == null)
            {
                if (Session["UserID"] != null)
                {
                    // The session still holds the login, so the cookies are rebuilt from it.
                    // ManageCookies calls ToString on each session value, so a missing one throws
                    // and ends up in the alert below.
                    ManageCookies("Login");
                }
                else
                {
                    // Because the redirect does not end the request, execution continues into the
                    // header binding below.
                    Response.Redirect("~/Login.aspx", false);
                }
            }
            else
            {
                string userId = ReadLoginCookie("UserID");
                string userType = ReadLoginCookie("UserType");
                string userName = ReadLoginCookie("UserNames");
                string userPassword = ReadLoginCookie("Password");
                string fyValue = ReadLoginCookie("FY");
                string idValue = ReadLoginCookie("ID");
                string branchName = ReadLoginCookie("BranchName");

                // ReadLoginCookie returns null for a tampered value, a value produced under
                // another key, or a value stored under a different name, so one bad cookie rejects
                // the whole set.
                if (userId != null && userType != null && userName != null && userPassword != null && fyValue != null && idValue != null && branchName != null)
                {
                    Session["UserID"] = userId;
                    Session["UserType"] = userType;
                    Session["UserName"] = userName;
                    Session["Password"] = userPassword;
                    Session["FY"] = fyValue;
                    Session["ID"] = idValue;
                    Session["BranchName"] = branchName;
                    // Rewriting the cookies starts a new 60-minute expiry, so each first load of a
                    // page using this master extends the login.
                    ManageCookies("Login");
                }
                else if (Session["UserID"] != null)
                {
                    ManageCookies("Login");
                }
                else
                {
                    Response.Redirect("~/Login.aspx", false);
                }
            }

            if (Session["BranchName"] != null)
            {
                lblBranchName.Text = Session["BranchName"].ToString();
                lblUserName.Text = Session["UserName"].ToString();

                Label2.Text = Session["FY"].ToString();
                // Exact, case-sensitive match on a single branch name; only that branch gets the
                // notification badges.
                if (Session["BranchName"].ToString() == "DEMO PUBLIC SCHOOL")
                {
                    spannotificationcount.Visible = true;
                    GetNotificationCount();
                }

            }
            else
            {


                Response.Redirect("~/Login.aspx", false);
            }




        }
        catch (Exception ex)
        {


            ShowMessage(ex.Message);
        }

    }
    /// <summary>
    /// "Login" writes all seven cookies with protected values and an expiry 60 minutes from now;
    /// any other value writes them empty with an expiry of now, which tells the browser to delete
    /// them.
    /// </summary>
    public void ManageCookies(string evnt)
    {
        DateTime dtexpiry = System.DateTime.Now;

        System.Web.HttpCookie UserIDCookie = new HttpCookie("UserID");
        System.Web.HttpCookie UserType = new HttpCookie("UserType");
        System.Web.HttpCookie username = new HttpCookie("UserNames");
        System.Web.HttpCookie password = new HttpCookie("Password");
        System.Web.HttpCookie fy = new HttpCookie("FY");
        System.Web.HttpCookie id = new HttpCookie("ID");
        System.Web.HttpCookie branch = new HttpCookie("BranchName");

        if (evnt == "Login")
        {
            // The session key "UserName" maps to the cookie "UserNames". The name passed here must
            // match the name ReadLoginCookie uses, because it is part of the protection purpose.
            UserIDCookie.Value = ProtectLoginValue("UserID", Session["UserID"].ToString());
            UserIDCookie.Expires = dtexpiry.AddMinutes(60);
            UserType.Value = ProtectLoginValue("UserType", Session["UserType"].ToString());
            UserType.Expires = dtexpiry.AddMinutes(60);
            username.Value = ProtectLoginValue("UserNames", Session["UserName"].ToString());
            username.Expires = dtexpiry.AddMinutes(60);
            password.Value = ProtectLoginValue("Password", Session["Password"].ToString());
            password.Expires = dtexpiry.AddMinutes(60);
            fy.Value = ProtectLoginValue("FY", Session["FY"].ToString());
            fy.Expires = dtexpiry.AddMinutes(60);
            id.Value = ProtectLoginValue("ID", Session["ID"].ToString());
            id.Expires = dtexpiry.AddMinutes(60);
            branch.Value = ProtectLoginValue("BranchName", Session["BranchName"].ToString());
            branch.Expires = dtexpiry.AddMinutes(60);
        }
        else
        {
            UserIDCookie.Expires = dtexpiry;
            UserType.Expires = dtexpiry;
            username.Expires = dtexpiry;
            password.Expires = dtexpiry;
            fy.Expires = dtexpiry;
            id.Expires = dtexpiry;
            branch.Expires = dtexpiry;
        }
        // Adding a cookie to the response sends it to the browser, replacing any cookie with the
        // same name.
        Response.Cookies.Add(UserIDCookie);
        Response.Cookies.Add(UserType);
        Response.Cookies.Add(username);
        Response.Cookies.Add(password); 
        Response.Cookies.Add(fy);
        Response.Cookies.Add(id);
        Response.Cookies.Add(branch);
    }
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        Session["UserID"] = null;
        Session["UserType"] = null;
        Session["UserName"] = null;
        Session["Password"] = null;
        Session["FY"] = null;
        Session["BranchName"] = null;
        ManageCookies("Logout");


        // Clearing the request-side values keeps later code in this same request from reading the
        // old login.
        Request.Cookies["UserID"].Value = null;
        Request.Cookies["UserType"].Value = null;
        Request.Cookies["UserNames"].Value = null;
        Request.Cookies["Password"].Value = null;
        Request.Cookies["FY"].Value = null;
        Request.Cookies["ID"].Value = null;
        Request.Cookies["BranchName"].Value = null;
        HttpContext.Current.Request.Cookies.Clear();
        Response.Redirect("~/Login.aspx", false);


    }
    /// <summary>
    /// Calls the web service with the procedure name and the branch as customer name, then reads
    /// the "OPEN" and "RE-OPEN" columns of the first row as strings; "0" hides a badge and anything
    /// else shows its count. For example, "3" and "0" show a count of 3 and hide the reopen badge.
    /// With no rows, or on any exception, the count badge keeps the visibility the caller set.
    /// </summary>
    private void GetNotificationCount()
    {
        try
        {
            WebService.SmsServicesClient objSmSWS = new WebService.SmsServicesClient();
            Hashtable parms = new Hashtable();
            DataSet dsRecords = new DataSet();
            parms.Add("Identity", "GetNotification");
            parms.Add("customerName", Session["BranchName"].ToString());
            dsRecords = objSmSWS.GetDataset("USP_tblSupport", parms);
            if (dsRecords.Tables[0].Rows.Count > 0)
            {
                // Both zero hides both badges; otherwise each column is handled on its own below.
                if (dsRecords.Tables[0].Rows[0]["OPEN"].ToString() == "0" && dsRecords.Tables[0].Rows[0]["RE-OPEN"].ToString() == "0")
                {
                    spannotificationcount.Visible = false;
                    spannotificationreopen.Visible = false;
                }
                else
                {
                    if (dsRecords.Tables[0].Rows[0]["OPEN"].ToString() == "0")
                    {
                        spannotificationcount.Visible = false;
                    }
                    if (dsRecords.Tables[0].Rows[0]["RE-OPEN"].ToString() == "0")
                    {
                        spannotificationreopen.Visible = false;
                    }
                    if (dsRecords.Tables[0].Rows[0]["OPEN"].ToString() != "0")
                    {
                        lblnotificationcount.Text = dsRecords.Tables[0].Rows[0]["OPEN"].ToString();
                        spannotificationcount.Visible = true;
                    }
                    if (dsRecords.Tables[0].Rows[0]["RE-OPEN"].ToString() != "0")
                    {
                        spannotificationreopen.Visible = true;
                        lblnotificationreopen.Text = dsRecords.Tables[0].Rows[0]["RE-OPEN"].ToString();
                    }
                }
            }
            objSmSWS = null;
            parms = null;
            dsRecords = null;
        }
        catch (Exception)
        {
        }

    }

    /// <summary>
    /// The value is encrypted and signed with the machine key under a purpose made of a fixed
    /// string and the cookie name, then URL-token encoded so it is safe to store as a cookie value.
    /// </summary>
    internal static string ProtectLoginValue(string cookieName, string value)
    {
        byte[] data = Encoding.UTF8.GetBytes(value);
        return HttpServerUtility.UrlTokenEncode(MachineKey.Protect(data, "Transport.LoginCookie", cookieName));
    }

    /// <summary>
    /// Returns the plain text, or null when the cookie is missing or empty, when the token cannot
    /// be decoded, or when Unprotect fails, since its exception is caught.
    /// </summary>
    internal static string ReadLoginCookie(string cookieName)
    {
        HttpCookie cookie = HttpContext.Current.Request.Cookies[cookieName];
        if (cookie == null || string.IsNullOrEmpty(cookie.Value))
        {
            return null;
        }
        try
        {
            byte[] data = HttpServerUtility.UrlTokenDecode(cookie.Value);
            if (data == null)
            {
                return null;
            }
            byte[] plain = MachineKey.Unprotect(data, "Transport.LoginCookie", cookieName);
            return plain == null ? null : Encoding.UTF8.GetString(plain);
        }
        catch (Exception)
        {
            return null;
        }
    }

    private void ShowMessage(string msg)
    {
        // JavaScriptStringEncode escapes quotes and line breaks, so the message cannot end the
        // alert's string literal early. Registering under the fixed key "Confirmation" means only
        // one such alert is added per page.
        string message = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", message, true);
    }
}
