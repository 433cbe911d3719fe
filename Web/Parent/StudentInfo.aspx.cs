/*
 * Loads a logged-in parent's student details from USP_Parent into labels and into session keys
 * that other parent pages read. It also lists past fee receipts, opens a receipt report and
 * changes the parent password. GetDetails runs on every request, postbacks included, so the
 * session values are refreshed before any click handler runs. Without an AdmissionNo in session
 * the page loads nothing.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Parent_StudentInfo : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["AdmissionNo"] != null  && Session["AdmissionNo"].ToString() != "")
        {
            // These three session keys are cleared on every request to this page.
            Session["MTxtID"] = null;
            Session["CusVar"] = null;
            Session["Month"] = null;

            if (!IsPostBack)
            {
                // The date is set only on first load and is kept afterwards by view state;
                // GetDetails copies it into Session["Date"].
                lblDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
            }
            GetDetails(Session["AdmissionNo"].ToString());
        }
    }
    /// <summary>
    /// Reads the student row for the admission number and session FY, using only the first row.
    /// When no rows come back, the labels and session keys stay unchanged. Exceptions are rethrown
    /// to Page_Load.
    /// </summary>
    private void GetDetails(string AdmnNo)
    {
        try
        {
            WebService.SmsServicesClient _branchFascade = new WebService.SmsServicesClient();
            System.Collections.Hashtable _hashtable1;
            _hashtable1 = new System.Collections.Hashtable();
            System.Data.DataTable dttbl;
            dttbl = new System.Data.DataTable();
            _hashtable1.Add("Identity", "GetDetails");
            _hashtable1.Add("AdmissionNo", AdmnNo);
            _hashtable1.Add("Fy", Session["FY"]);
            dttbl = _branchFascade.GetTable("USP_Parent", _hashtable1);
            if (dttbl.Rows.Count > 0)
            {
                lblSchoolName.Text = dttbl.Rows[0]["BranchName"].ToString();
                lblStudentName.Text = dttbl.Rows[0]["StudentName"].ToString();

                lblSname.Text = dttbl.Rows[0]["Sname"].ToString();
                lblClass.Text = dttbl.Rows[0]["ClassInWords"].ToString();
                lblsec.Text = dttbl.Rows[0]["FullName"].ToString();

                lblFY.Text = Session["FY"].ToString();
                lblDOB.Text = dttbl.Rows[0]["DOB"].ToString();
                lblAdmNo.Text = dttbl.Rows[0]["AdmissionNo"].ToString();
                lblMobile.Text = dttbl.Rows[0]["SMSALERT"].ToString();
                lblclassid.Text = dttbl.Rows[0]["classid"].ToString();
                lblsectionid.Text = dttbl.Rows[0]["sectionid"].ToString();
                lblParents.Text = dttbl.Rows[0]["FatherName"].ToString() + " , " + dttbl.Rows[0]["MotherName"].ToString();

                Session["STUBranchID"] = dttbl.Rows[0]["BranchID"].ToString();
                Session["STUFY"] = Session["FY"].ToString();
                // AdmissionID is the row's ID column, not the admission number. The paid-fees and
                // receipt handlers use it.
                Session["AdmissionID"] = dttbl.Rows[0]["ID"].ToString();
                Session["firstname"] = lblStudentName.Text.Trim();
                Session["Date"] = lblDate.Text;

                Session["FatherName"] = dttbl.Rows[0]["FatherName"].ToString().Trim();
                Session["MotherName"] = dttbl.Rows[0]["MotherName"].ToString().Trim();
                Session["MobileNo"] = dttbl.Rows[0]["SMSALERT"].ToString();
                // The session's AdmissionNo is replaced with the value stored in the database.
                Session["AdmissionNo"] = dttbl.Rows[0]["AdmissionNo"].ToString();
                Session["classid"] = dttbl.Rows[0]["classid"].ToString();
                Session["sectionid"] = dttbl.Rows[0]["sectionid"].ToString();
                Session["BRCODE"] = dttbl.Rows[0]["BRCode"].ToString();

                Session["Sname"] = dttbl.Rows[0]["Sname"].ToString();
                Session["Transportmode"] = dttbl.Rows[0]["Transportmode"].ToString();

                string StudentName;
                StudentName = RemoveSpecialCharacters(lblStudentName.Text.Trim());

                // Sname is first set from its own column, then replaced by the cleaned student
                // name cut to 24 characters. Example: "Student #1 (A)" becomes "Student 1 A".
                Session["Sname"] = RemoveSpecialCharacters(lblStudentName.Text.Trim());
                if (Session["Sname"].ToString().Trim().Length > 24)
                {
                    Session["Sname"] = Session["Sname"].ToString().Trim().Substring(0, 24);
                }                               
            }
        }
        catch (Exception ex)
        {
            throw;
        }
    }
    /// <summary>
    /// Keeps only ASCII digits and letters, '.', '_' and the space, and drops every other
    /// character, accented letters included. Example: "Ann-Marie (2)" gives "AnnMarie 2". A null
    /// input throws when the loop starts.
    /// </summary>
    public static string RemoveSpecialCharacters(string str)
    {
        StringBuilder sb = new StringBuilder();
        foreach (char c in str)
        {
            if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '.' || c == '_' || c == ' ')
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }
    protected void lnkbtnPayFee_Click(object sender, EventArgs e)
    {
    }
    protected void lnkbtnPaidFees_Click(object sender, EventArgs e)
    {
        // Convert.ToInt32 turns a missing AdmissionID into 0 instead of throwing.
        LastFeeDetails(Convert.ToInt32(Session["AdmissionID"]));

    }
    protected void lnkbtnReportCard_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// The row's command argument is taken as the fee id and stored in view state. The user is then
    /// sent to ReportViewer with the fee, branch and admission ids as integers and the STUFY
    /// session string. A non-numeric value makes Convert.ToInt32 throw.
    /// </summary>
    protected void grdShowLastFeeDetail_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        string id = e.CommandArgument.ToString();
        this.ViewState["FeeID"] = id;

        string hostWithPort = HttpContext.Current.Request.Url.Authority; // "localhost:port"
        Response.Redirect("~/elsaTec/ReportViewer.aspx?value=OnlineReceipt&FeeID=" + Convert.ToInt32(this.ViewState["FeeID"]) + "&BranchID=" + Convert.ToInt32(Session["STUBranchID"]) + "&AdmissionID=" + Convert.ToInt32(Session["AdmissionID"]) + "&Session=" + Session["STUFY"].ToString(), false);
    }
    protected void lblChangePwd_Click(object sender, EventArgs e)
    {
        // Shows the password panel by setting its inline display style to block.
        shortcutedit.Style.Add("display", "block");
    }

    /// <summary>
    /// Binds the receipts for the admission, using the FY label text set by GetDetails and the
    /// branch id from session. An empty result binds a null source, which clears the grid.
    /// </summary>
    private void LastFeeDetails(int AdmissionID)
    {
        WebService.SmsServicesClient _branchFascade = new WebService.SmsServicesClient();
        System.Collections.Hashtable _hashtable1;
        _hashtable1 = new System.Collections.Hashtable();
        System.Data.DataTable dttbl;
        dttbl = new System.Data.DataTable();
        _hashtable1.Add("AdmissionID", AdmissionID);
        _hashtable1.Add("Identity", "LastReceiptDetail");
        _hashtable1.Add("FY", lblFY.Text);
        _hashtable1.Add("BranchID", Session["STUBranchID"].ToString());
        dttbl = _branchFascade.GetTable("USP_Parent", _hashtable1);
        if (dttbl.Rows.Count > 0)
        {
            grdShowLastFeeDetail.DataSource = dttbl;
            grdShowLastFeeDetail.DataBind();
        }
        else
        {
            grdShowLastFeeDetail.DataSource = null;
            grdShowLastFeeDetail.DataBind();
        }
        _branchFascade = null;
        _hashtable1 = null;
        dttbl = null;
    }

    protected void btnpswrdsave_Click(object sender, EventArgs e)
    {
        // The new password and its confirmation are compared exactly, before any trimming, while
        // the value saved is the trimmed one. For example, "abc " and "abc " match, and "abc" is
        // stored.
        if (newpswrd1.Text == newpswrd.Text)
        {
            try
            {
                WebService.SmsServicesClient _branchFascade = new WebService.SmsServicesClient();
                System.Collections.Hashtable _hashtable1;
                _hashtable1 = new System.Collections.Hashtable();
                System.Data.DataTable dttbl;
                dttbl = new System.Data.DataTable();
                _hashtable1.Add("Identity", "CheckParentLogin");
                _hashtable1.Add("AdmissionNo", Session["AdmissionNo"].ToString());
                _hashtable1.Add("Password", oldpswrd.Text.Trim());
                dttbl = _branchFascade.GetTable("USP_Parent", _hashtable1);
                // Any returned row means the old password was accepted for this admission number.
                if (dttbl.Rows.Count > 0)
                {
                    newpasword();
                }
                else
                {
                    Lblpswrd.Text = "Please enter correct password";
                }
                _branchFascade = null;
                _hashtable1 = null;
                dttbl = null;
            }
            catch (Exception ex)
            {
                Lblpswrd.Text = "Unable to change password, please try again...!";
            }
        }
        else
        {
            Lblpswrd.Text = "Password and Re-Password not matched...!";
        }
    }
    /// <summary>
    /// Runs USP_Parent with Identity FeeType for the admission number and ignores the returned
    /// count.
    /// </summary>
    public void FeeType()
    {
        WebService.SmsServicesClient _branchFascade = new WebService.SmsServicesClient();
        System.Collections.Hashtable _hashtable1;
        _hashtable1 = new System.Collections.Hashtable();
        System.Data.DataTable dttbl;
        dttbl = new System.Data.DataTable();
        _hashtable1.Add("Identity", "FeeType");
        _hashtable1.Add("AdmissionNo", Session["AdmissionNo"].ToString());
        int ret = _branchFascade.GetExecuteQuery("USP_Parent", _hashtable1);
    }

    /// <summary>
    /// Saves the trimmed new password and reports success only when the returned count is above 0;
    /// otherwise it leaves the label unchanged.
    /// </summary>
    public void newpasword()
    {
        WebService.SmsServicesClient _branchFascade = new WebService.SmsServicesClient();
        System.Collections.Hashtable _hashtable1;
        _hashtable1 = new System.Collections.Hashtable();
        System.Data.DataTable dttbl;
        dttbl = new System.Data.DataTable();
        _hashtable1.Add("Identity", "updatepaswrd");
        _hashtable1.Add("AdmissionNo", Session["AdmissionNo"].ToString());
        _hashtable1.Add("Password", newpswrd1.Text.Trim());
        int ret = _branchFascade.GetExecuteQuery("USP_Parent", _hashtable1);
        if(ret > 0)
        {
            Lblpswrd.Text = "Password Changed...!";
        }
    }
}
