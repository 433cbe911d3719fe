/*
 * Parent login page that checks a student by admission number and financial year through the SMS
 * web service. On first load it calls the USP_Login "GetFY" procedure twice: once for the licensee
 * name and once to fill the year dropdown. On login, the trimmed admission number and the chosen
 * year go to the USP_Parent "CheckIcardStudent" procedure. If any row comes back, the page
 * redirects to the parent ICard page with both values in the query string; otherwise it clears the
 * session keys and shows an error.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using X2JS;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Transactions;
using System.Drawing;

public partial class parent_login : System.Web.UI.Page
{
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    protected new HttpApplication ApplicationInstance
    {
        get
        {
            return Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding only on the first request keeps the user's year selection across postbacks,
        // because rebinding would reset the dropdown.
        if (!IsPostBack)
        {
            ddlBindChanged();
            BindFinancialYear();
        }
    }
    private void CheckStudent(string Admno, string pwd)
    {
        try
        {
            WebService.SmsServicesClient checkclient = new WebService.SmsServicesClient();
            Hashtable checktblhash = new Hashtable();
            DataTable checkdtbl = new DataTable();
            checktblhash.Add("Identity", "CheckIcardStudent");
            checktblhash.Add("AdmissionNo", txtAdmissionno.Text.Trim());
            checktblhash.Add("FY", ddlFY.SelectedValue);
            // Any service failure falls to the catch below, which shows the exception text in
            // lblMsg.
            checkdtbl = checkclient.GetTable("USP_Parent", checktblhash);
            if (checkdtbl.Rows.Count > 0)
            {
                // Passing false to Redirect means the thread is not aborted, so the cleanup lines
                // after this still run.
                Response.Redirect("../Parent/ICard.aspx?Admno=" + txtAdmissionno.Text.Trim() + "&FY=" + ddlFY.SelectedValue + "", false);
            }
            else
            {
                {
                    // Clearing these keys keeps an earlier login state from carrying over after a
                    // failed check.
                    Session["AdmissionNo"] = null;
                    Session["AdmissionID"] = null;
                    lblMsg.Text = "Password Incorrect Or Deactivate User...!</br>Please Contact School..!";
                    lblMsg.ForeColor = System.Drawing.Color.Red;
                }
            }
            checkclient = null;
            checktblhash = null;
            checkdtbl = null;
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    protected void btnLogin_Click(object sender, EventArgs e)
    {
        // A whitespace-only entry passes this test but is trimmed to empty inside CheckStudent
        // before it is sent.
        if (txtAdmissionno.Text != null && txtAdmissionno.Text != "")
        {
            CheckStudent(txtAdmissionno.Text, ddlFY.SelectedValue);
        }
        else
        {
            lblMsg.Text = "Please fill Admissionno";
        }

    }

    private void ddlBindChanged()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable tblhash = new Hashtable();
            DataSet dtbl = new DataSet();
            tblhash.Add("Identity", Convert.ToString("GetFY"));
            dtbl = client.GetDataset("USP_Login", tblhash);
            // Table 0 of the GetFY result supplies the licence name, and only its first row is
            // read. Any exception is swallowed, leaving the label unchanged.
            if (dtbl.Tables[0].Rows.Count > 0)
            {
                lblBranchName.Text = dtbl.Tables[0].Rows[0]["LicenceTo"].ToString();               
            }
            client = null;
            tblhash = null;
            dtbl = null;
        }
        catch (Exception ex)
        {

        }
    }
    private void BindFinancialYear()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable tblhash = new Hashtable();
            DataSet dtbl = new DataSet();
            DataTable dtbl1 = new DataTable();
            tblhash.Add("Identity", "GetFY");
            dtbl = client.GetDataset("USP_Login", tblhash);
            // If table 1 is empty, the dropdown stays empty and an empty SelectedValue is sent at
            // login.
            if (dtbl.Tables[1].Rows.Count > 0)
            {
                // Years are sorted newest first and at most four are kept; for example, rows 2019
                // to 2024 yield 2024, 2023, 2022 and 2021.
                var query = dtbl.Tables[1].AsEnumerable().OrderByDescending(row => row["FY"]);
                dtbl1 = query.Take(4).CopyToDataTable();
                ddlFY.DataSource = dtbl1;
                ddlFY.DataTextField = "FY";
                ddlFY.DataValueField = "FY";
                ddlFY.DataBind();
            }
            client = null;
            tblhash = null;
            dtbl = null;
        }
        catch (Exception ex)
        {

        }
    }

    private void ShowMessagePS(string msg)
    {
        // msg is placed between single quotes as is, so an apostrophe in it ends the string early.
        string script = "alert('" + msg + "');";
        // Registering under the same type and key "Confirmation" adds the script only once per
        // response.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", script, true);
    }
}
