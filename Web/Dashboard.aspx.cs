/*
 * Fills the dashboard's counts and grids for the session's financial year on first load. Before
 * that, it restores login values from cookies when the session has lost them. Each loader puts an
 * Identity into a Hashtable, sends it through the service client to the master bind procedure, and
 * then binds a grid or sets labels. The returned branch type decides whether the attendance block
 * shows, and a link opens the attendance summary report for the current month in a new tab.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class MetronicDashboard : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // When the session has expired but the UserID cookie is still present, the session values
        // are rebuilt through Transport.ReadLoginCookie, so the user is not sent to login.
        if (Session["UserID"] == null && Request.Cookies["UserID"] != null)
        {
            Session["UserID"] = Transport.ReadLoginCookie("UserID");
            Session["UserType"] = Transport.ReadLoginCookie("UserType");
            Session["UserName"] = Transport.ReadLoginCookie("UserName");
            Session["Password"] = Transport.ReadLoginCookie("Password");
            Session["FY"] = Transport.ReadLoginCookie("FY");
            Session["ID"] = Transport.ReadLoginCookie("ID");
            Session["BranchName"] = Transport.ReadLoginCookie("BranchName");
        }

        if (Session["UserId"] !=null)
        {
            if (!IsPostBack)
            {
                // Most loaders read Session["FY"] with ToString, so a session without FY makes
                // them throw. AdmissionCount shows that error in an alert, while the three grid
                // loaders catch it and show nothing.
                AdmissionCount();
                ClassCount();
                CurrentCount();
                CurrentAtt();
                GetInstututionType();
            }
        }
        else
        {
            // Passing false lets the request finish its page life cycle instead of stopping at the
            // redirect.
            Response.Redirect("~/Login.aspx", false);
        }
    }

    #region Methods
    private void AdmissionCount()
    {
        try
        {
            WebService.SmsServicesClient Obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet Ds = new DataSet();
            ht.Add("Identity", "AdmissioCount");
            ht.Add("FY", Session["FY"].ToString());
            Ds = Obj.GetDataset("Usp_MasterBindData", ht);

            // The dataset must hold two tables. The first row of the first gives StuCount, and the
            // first row of the second gives CSttuCount. The second table is read only when the
            // first has rows.
            if (Ds.Tables[0].Rows.Count > 0)
            {
                lblAdmissionCount.Text = Ds.Tables[0].Rows[0]["StuCount"].ToString();
                lblCStuCount.Text = Ds.Tables[1].Rows[0]["CSttuCount"].ToString();
            }
            else
            {
                lblAdmissionCount.Text = "0";
                lblCStuCount.Text = "0";
            }
            Obj = null;
            ht = null;
            Ds = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    private void ClassCount()
    {
        try
        {
            WebService.SmsServicesClient Obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable Dt = new DataTable();
            ht.Add("Identity", "ClassCount");
            ht.Add("FY", Session["FY"].ToString());
            Dt = Obj.GetTable("Usp_MasterBindData", ht);

            if (Dt.Rows.Count > 0)
            {
                grdShowclasscount.DataSource = Dt;
                grdShowclasscount.DataBind();
            }
            else
            {
                // Binding a null source clears the grid, so no earlier rows remain.
                grdShowclasscount.DataSource = null;
                grdShowclasscount.DataBind();
            }
            Obj = null;
            ht = null;
            Dt = null;

        }
        catch (Exception ex)
        {

        }
    }
    protected void GetInstututionType()
    {
        WebService.SmsServicesClient Obj = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable Dt = new DataTable();
        ht.Add("Identity", "GetBranchType");
        // No financial year or branch is sent, and only the first row's BranchType is read. Values
        // other than School or College leave divAtt as the markup set it.
        Dt = Obj.GetTable("USP_masterBindData", ht);
        if (Dt.Rows.Count > 0)
        {
            if (Dt.Rows[0]["BranchType"].ToString() == "School")
            {
                divAtt.Visible = true;
            }
            else if (Dt.Rows[0]["BranchType"].ToString() == "College")
            {
                divAtt.Visible = false;
            }
        }
    }

    private void CurrentCount()
    {
        try
        {
            WebService.SmsServicesClient Obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable Dt = new DataTable();
            ht.Add("Identity", "CurrentCount");
            ht.Add("FY", Session["FY"].ToString());
            Dt = Obj.GetTable("Usp_MasterBindData", ht);

            if (Dt.Rows.Count > 0)
            {
                grdShowcurrentcount.DataSource = Dt;
                grdShowcurrentcount.DataBind();
            }
            else
            {
                grdShowcurrentcount.DataSource = null;
                grdShowcurrentcount.DataBind();
            }
            Obj = null;
            ht = null;
            Dt = null;

        }
        catch (Exception ex)
        {

        }
    }

    private void CurrentAtt()
    {
        try
        {
            WebService.SmsServicesClient Obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable Dt = new DataTable();
            ht.Add("Identity", "CurrentAtt");
            ht.Add("FY", Session["FY"].ToString());
            Dt = Obj.GetTable("Usp_MasterBindData", ht);

            if (Dt.Rows.Count > 0)
            {
                grdShowcurrentAtt.DataSource = Dt;
                grdShowcurrentAtt.DataBind();
            }
            else
            {
                grdShowcurrentAtt.DataSource = null;
                grdShowcurrentAtt.DataBind();
            }
            Obj = null;
            ht = null;
            Dt = null;

        }
        catch (Exception ex)
        {

        }
    }
    private void ShowMessage(string msg)
    {
        // JavaScriptStringEncode escapes quotes and line breaks in the message, so the message
        // stays inside the alert's string literal.
        string sConfirmation = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(),
        "Confirmation", sConfirmation, true);
    }
    #endregion

    protected void linkAtt_Click(object sender, EventArgs e)
    {
        DateTime dt = System.DateTime.Now; // get current time
        int month = dt.Month;
        // The current month number goes into both Month and ToMonth, and today's date goes into TD
        // in day-month-year order with dashes. ClassID, SectionID and BranchID are sent empty.
        string url = "~/elsaTec/ReportViewer.aspx?value=StudentAttendanceSummary&" +
                       "ClassID=&" +
                       "SectionID=&" +
                       "BranchID=&" +
                       "ToMonth=" + month + "&" +
                       "Month=" + month + "&" +
                       "TD=" + dt.ToString("dd-MM-yyyy");
        // ResolveUrl turns the ~ path into a path the browser can open, since window.open runs on
        // the client and cannot resolve an app-relative path.
        url = ResolveUrl(url);
        ClientScript.RegisterStartupScript(this.GetType(), "OpenNewTab", "window.open('" + url + "', '_blank');", true);
    }
}
