/*
 * Lets a logged-in user pick a time table report and opens it in the report viewer page. On the
 * first request, an admin gets every right, and a user gets rights from a permission lookup
 * through the web service. The rights are stored in ViewState as the strings "True" or "False". If
 * viewing is allowed, the section, class and teacher drop-downs are filled from the service, each
 * headed by a "-Select-" row with ID 0. The view and export buttons check UPRINT from ViewState,
 * so they rely on Page_Load having stored it on the first request, and build a query string from
 * the checked radio button.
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

public partial class elsaTec_TimeTableReportWizard : System.Web.UI.Page
{
    /// <summary>
    /// Rights and lists are set only on the first, non-postback request; on postbacks they come
    /// back through ViewState and the drop-downs' own state.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // The user type is upper-cased before comparing, so "admin" and "Admin" both
                // match.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // These are the same "True" strings that btnView_Click and btnExport_Click
                    // compare against.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;
                    BindItemCategory();
                    BindSection();
                    BindClass();
                    BindTeacher();

                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // For a normal user the five rights come from the permission lookup instead of
                    // being granted outright.
                    CheckPermission();
                    // CheckPermission always leaves UVIEW set, to "False" when the lookup failed.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindItemCategory();
                        BindSection();
                        BindClass();
                        BindTeacher();
                    }
                    else
                    {
                        lblContentMessage.ForeColor = System.Drawing.Color.Red;
                        lblContentMessage.Text = "Permission Denied...You can't see the Page!";
                    }
                }
            }
        }
        else
        {
            // The true argument ends the response, so page processing does not continue after
            // this method returns.
            Response.Redirect("~/Login.aspx", true);
        }
    }

    #region Method


    /// <summary>
    /// Sends the session's user name and password, with this page's menu name, to the stored
    /// procedure USP_login through GetTable. The first returned row's UADD, UDELETE, UEDIT, UPRINT
    /// and UVIEW columns are copied into ViewState as strings.
    /// </summary>
    private void CheckPermission() // To Check the Permission
    {
        try
        {
            WebService.SmsServicesClient WS = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable DT = new DataTable();

            HT.Add("Identity", "CheckPermission");
            HT.Add("UserName", Session["UserName"]);
            HT.Add("Password", Session["Password"]);
            HT.Add("MenuName", "Time Table Report Wizard");
            DT = WS.GetTable("USP_login", HT);
            // An empty result means the user has no entry for this menu, so every right is set to
            // "False".
            if (DT.Rows.Count > 0)
            {
                ViewState["UADD"] = DT.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = DT.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = DT.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = DT.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = DT.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }

            WS = null;
            HT = null;
            DT = null;
        }
        catch (Exception ex)
        {
            // On a service failure the error text is shown and every right is denied.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMessage.Text = ex.Message;
        }

    }



    /// <summary>
    /// Fetches item categories and puts a "Select" row with ID 0 at the top; the table is not bound
    /// to any control here.
    /// </summary>
    private void BindItemCategory()
    {
        try
        {

            WebService.SmsServicesClient WS = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataTable DT = new DataTable();

            HT.Add("Identity", "BindCategory");

            DT = WS.GetTable("USP_stkMstItem", HT);

            //Insert into  Row
            DataRow dr = DT.NewRow();
            dr["ItemCategory"] = "Select";
            dr["ID"] = 0;
            DT.Rows.InsertAt(dr, 0);
            WS = null;
            HT = null;
            DT = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills ddlClass from USP_TTTeacherDistribution, showing ClassCode and using ID as the value.
    /// </summary>
    private void BindClass()
    {
        WebService.SmsServicesClient WS = new WebService.SmsServicesClient();
        Hashtable HT = new Hashtable();
        DataTable DT = new DataTable();

        HT.Add("Identity", "BindClass");

        DT = WS.GetTable("USP_TTTeacherDistribution", HT);

        //Insert into  Row
        DataRow dr = DT.NewRow();
        dr["ClassCode"] = "-Select-";
        dr["ID"] = 0;
        // Inserting at index 0 makes the placeholder the default selection, so SelectedValue is
        // "0" until the user picks a class.
        DT.Rows.InsertAt(dr, 0);
        // The whole table is also kept in ViewState under "BindClass", which adds it to the page's
        // hidden state on every round trip.
        ViewState["BindClass"] = DT;
        ddlClass.DataSource = DT;
        ddlClass.DataTextField = "ClassCode";
        ddlClass.DataValueField = "ID";
        ddlClass.DataBind();

    }

    private void BindTeacher()
    {
        WebService.SmsServicesClient WS = new WebService.SmsServicesClient();
        Hashtable HT = new Hashtable();
        DataTable DT = new DataTable();

        HT.Add("Identity", "BindTeacher");
        // The key is sent to the service exactly as spelled, with the value "New".
        HT.Add("NeweworExist", "New");

        DT = WS.GetTable("USP_TTTeacherDistribution", HT);

        //Insert into  Row
        DataRow dr = DT.NewRow();
        dr["TeacherCode"] = "-Select-";
        dr["ID"] = 0;
        DT.Rows.InsertAt(dr, 0);
        ViewState["BindTeacher"] = DT;
        ddlTeacher.DataSource = DT;
        ddlTeacher.DataTextField = "TeacherCode";
        ddlTeacher.DataValueField = "ID";
        ddlTeacher.DataBind();

    }
    /// <summary>
    /// Fills ddlSection the same way, with Section as the text, ID as the value and an ID 0
    /// placeholder first.
    /// </summary>
    private void BindSection()
    {
        WebService.SmsServicesClient WS = new WebService.SmsServicesClient();
        Hashtable HT = new Hashtable();

        HT.Add("Identity", "BindSection");

        DataTable DT = new DataTable();
        DT = WS.GetTable("USP_TTTeacherDistribution", HT);

        //Insert into  Row
        DataRow dr = DT.NewRow();
        dr["Section"] = "-Select-";
        dr["ID"] = 0;
        DT.Rows.InsertAt(dr, 0);
        ViewState["BindSection"] = DT;
        ddlSection.DataSource = DT;
        ddlSection.DataTextField = "Section";
        ddlSection.DataValueField = "ID";
        ddlSection.DataBind();

    }

    #endregion

    /// <summary>
    /// Printing rights, not viewing rights, decide whether a report can be opened from here.
    /// </summary>
    protected void btnView_Click(object sender, EventArgs e)
    {
        if (ViewState["UPRINT"].ToString() == "True")
        {

            // This value is passed to the report viewer as Excel=FALSE; the export button passes
            // TRUE.
            string Excel = "FALSE";

            if (rbTeacherList.Checked == true)
            {
                string HostName = HttpContext.Current.Request.Url.Authority;
                // With false as the second argument the request is not ended here, so the later
                // radio-button checks below still run. If the "-Select-" teacher is still chosen,
                // TeacherID is sent as "0".
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=TeacherList&TeacherID=" + ddlTeacher.SelectedValue + "&Excel=" + Excel, false);
            }

            if (rbSubjectList.Checked == true)
            {
                string HostName = HttpContext.Current.Request.Url.Authority;
                // The subject list takes no drop-down value, only the report name and the Excel
                // flag.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=TTSubjectList&Excel=" + Excel, false);
            }
            if (rbClassTimeTable.Checked == true)
            {
                string HostName = HttpContext.Current.Request.Url.Authority;
                // Class and section IDs come from the drop-down values. For example, with both
                // placeholders still chosen, the URL carries ClassID=0&SectionID=0.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ClassTimeTable&ClassID=" + ddlClass.SelectedValue + "&SectionID=" + ddlSection.SelectedValue + "&Excel=" + Excel, false);
            }
            if (rbTeacherTimeTable.Checked == true)
            {
                string HostName = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=TeacherTimeTable&TeacherID=" + ddlTeacher.SelectedValue + "&Excel=" + Excel, false);
            }
            if (rbFreePeriodSummary.Checked == true)
            {
                string HostName = HttpContext.Current.Request.Url.Authority;
                // The free period summary uses the same teacher drop-down as the teacher list and
                // teacher time table.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=FreePeriod&TeacherID=" + ddlTeacher.SelectedValue + "&Excel=" + Excel, false);
            }

        }
        else
        {
            // The message goes to lblMessage, while a denied first load writes to
            // lblContentMessage instead.
            lblMessage.ForeColor = System.Drawing.Color.Red;
            lblMessage.Text = "Permission Denied...";
        }
    }

    /// <summary>
    /// JavaScriptStringEncode escapes quotes and control characters, so the text stays inside the
    /// single-quoted alert literal. The key "Confirmation" lets only one script with that key be
    /// registered per response.
    /// </summary>
    public void ShowMessage(string msg)
    {
        string strmessage = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", strmessage, true);
    }

    /// <summary>
    /// Export handles only the teacher list and the subject list, with Excel=TRUE. For any other
    /// checked radio button no redirect happens and the page simply posts back.
    /// </summary>
    protected void btnExport_Click(object sender, EventArgs e)
    {
        // Export uses the same UPRINT check as view, so a user who may view but not print gets
        // "Permission Denied..." here too.
        if (ViewState["UPRINT"].ToString() == "True")
        {

            string Excel = "TRUE";

            if (rbTeacherList.Checked == true)
            {
                string HostName = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=TeacherList&TeacherID=" + ddlTeacher.SelectedValue + "&Excel=" + Excel, false);
            }

            if (rbSubjectList.Checked == true)
            {
                string HostName = HttpContext.Current.Request.Url.Authority;
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=TTSubjectList&Excel=" + Excel, false);
            }
        }
        else
        {
            lblMessage.ForeColor = System.Drawing.Color.Red;
            lblMessage.Text = "Permission Denied...";
        }
    }
}
