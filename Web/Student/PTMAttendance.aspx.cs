/*
 * Records parent-teacher meeting attendance for one class section on one date. Page_Load checks
 * the session, stores add, delete, edit, print and view flags in ViewState, and fills the branch,
 * class and section lists. Admins get every flag without a lookup, while users get theirs from the
 * USP_login permission query. Later handlers read those flags before saving, marking absentees,
 * printing or exporting. Choosing a section or changing the date loads the grid through
 * HalfGridAttendance, and each sort link calls it again with a different order key. Every data
 * call uses SmsServicesClient with a Hashtable of named parameters, where the Identity entry
 * selects the operation inside the stored procedure.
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
public partial class Student_PTMAttendance : System.Web.UI.Page
{
    #region "Page_Load"

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            // Setup runs only on the first request; on postbacks the permission flags are read
            // back from ViewState.
            if (!IsPostBack)
            {
                // Admins get every flag set to the string "True", the exact text later handlers
                // compare against. A UserType other than ADMIN or USER sets no flags and binds no
                // lists.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // BindBranch must run before BindClass because the class query reads
                    // ddlBranch.SelectedValue.
                    BindBranch();
                    BindClass();
                    BindClassSection();
                    // Defaults the meeting date to today in dd/MM/yyyy form, the same text later
                    // sent as PtmDate and as the report's ToMonth value.
                    txtDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");                    
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission leaves UVIEW set on every path, either from the result, from
                    // the empty-result branch or from the catch block, so the next line can read
                    // it.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        BindClass();
                        BindClassSection();
                        txtDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");                        
                    }
                    else
                    {
                        // Users without view rights see only this popup; no lists are bound and
                        // AllContent is not made visible here.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }

        }
        else
        {
            // Passing true to Redirect ends the response, so nothing after this runs for a request
            // with no UserID in session.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    #endregion
    #region "CheckPermission"
    /// <summary>
    /// CheckPermission
    /// </summary>

    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable hashOuter = new Hashtable();
            DataTable dtOuter = new DataTable();

            // Asks the login procedure for this user's rights on the menu entry named PTM
            // Attendance, identified by the user name and password held in session.
            hashOuter.Add("Identity", "CheckPermission");
            hashOuter.Add("UserName", Session["UserName"]);
            hashOuter.Add("Password", Session["Password"]);
            hashOuter.Add("MenuName", "PTM Attendance");

            dtOuter = objSms.GetTable("USP_login", hashOuter);

            // Only the first returned row is read; no row means no rights, and every flag becomes
            // "False".
            if (dtOuter.Rows.Count > 0)
            {
                ViewState["UADD"] = dtOuter.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dtOuter.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dtOuter.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dtOuter.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dtOuter.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }

            objSms = null;
            hashOuter = null;
            dtOuter = null;
        }
        catch (Exception ex)
        {
            // A failed lookup denies everything, the same as an empty result, and the exception
            // text is shown in lblShowMsg.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblShowMsg.Text = ex.Message;
        }
    }
    #endregion
    #region "BindClass/BindSection/BindBranch"
    /// <summary>
    /// Loads the classes of the selected branch and inserts a "Class" row with ID "0" at the top.
    /// The first entry is therefore this prompt rather than a real class.
    /// </summary>
    private void BindClass()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable hashOuter = new Hashtable();
            DataTable dtOuter = new DataTable();

            hashOuter.Add("Identity", "mstBindClass");
            hashOuter.Add("BranchID", ddlBranch.SelectedValue);
            dtOuter = objSms.GetTable("USP_masterBindData", hashOuter);

            DataRow dr = dtOuter.NewRow();
            dr["Class"] = "Class";
            dr["ID"] = "0";
            dtOuter.Rows.InsertAt(dr, 0);
            ddlClass.DataSource = dtOuter;
            ddlClass.DataTextField = "Class";
            ddlClass.DataValueField = "ID";
            ddlClass.DataBind();

            objSms = null;
            hashOuter = null;
            dtOuter = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills ddlSection with every row of the Section table before any class is chosen. The prompt
    /// row uses the FullName column that this query returns.
    /// </summary>
    private void BindClassSection()
    {

        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable hashOuter = new Hashtable();
            DataTable dtOuter = new DataTable();

            hashOuter.Add("Identity", "mstBindDD");
            hashOuter.Add("TableName", "Section");
            dtOuter = objSms.GetTable("Usp_MasterBindData", hashOuter);

            DataRow dr = dtOuter.NewRow();
            dr["FullName"] = "Section";
            dr["ID"] = "0";
            dtOuter.Rows.InsertAt(dr, 0);
            ddlSection.DataSource = dtOuter;
            ddlSection.DataTextField = "FullName";
            ddlSection.DataValueField = "ID";
            ddlSection.DataBind();

            objSms = null;
            hashOuter = null;
            dtOuter = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Replaces the section list with the sections of the chosen class for the session FY. This
    /// query's text column is Section rather than FullName, so the prompt row is filled through
    /// that column.
    /// </summary>
    private void BindClassWiseSection()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable hashOuter = new Hashtable();
            DataTable dtOuter = new DataTable();

            hashOuter.Add("Identity", "SectionClassWise");
            hashOuter.Add("ClassID",ddlClass.SelectedValue);
            hashOuter.Add("FY", Session["FY"]);
            dtOuter = objSms.GetTable("Usp_MasterBindData", hashOuter);

            DataRow dr = dtOuter.NewRow();
            dr["Section"] = "Section";
            dr["ID"] = "0";
            dtOuter.Rows.InsertAt(dr, 0);
            ddlSection.DataSource = dtOuter;
            ddlSection.DataTextField = "Section";
            ddlSection.DataValueField = "ID";
            ddlSection.DataBind();

            objSms = null;
            hashOuter = null;
            dtOuter = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Binds branches for the logged-in user and FY without a prompt row, so the first branch is
    /// selected by default and is the one BindClass uses.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable hashOuter = new Hashtable();
            DataTable dtOuter = new DataTable();

            hashOuter.Add("Identity", "BindBranch");
            hashOuter.Add("UserID", Session["Userid"].ToString());
            hashOuter.Add("FY", Session["FY"].ToString());
            dtOuter = objSms.GetTable("Usp_MasterBindData", hashOuter);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dtOuter;
            ddlBranch.DataBind();

            objSms = null;
            hashOuter = null;
            dtOuter = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    #endregion

    /// <summary>
    /// Changing branch reloads its classes, clears the typed admission numbers and hides the
    /// message label.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClass();
        txtAdmissionNo.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Picking a section shows the grid, enables Save and loads attendance in roll number order.
    /// </summary>
    protected void ddlSection_SelectedIndexChanged(object sender, EventArgs e)
    {
        grdShowHalf.Visible = true;
        btnSave.Enabled = true;
        txtAdmissionNo.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        HalfGridAttendance("RollNo");
    }
    /// <summary>
    /// Loads the grid rows for the chosen class, section and date from Usp_tblPTM. It then colours
    /// each status box and fills the count labels.
    /// </summary>
    private void HalfGridAttendance(string OrderBy)
    {
        // p, a and h count rows whose status text is P, A, or anything else.
        int  p = 0, a = 0, h = 0;



        WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
        Hashtable hashOuter = new Hashtable();
        DataTable dtOuter = new DataTable();

        hashOuter.Add("Identity", "GridBind");
        hashOuter.Add("FY", Session["FY"]);
        hashOuter.Add("ClassID", ddlClass.SelectedValue);
        hashOuter.Add("SectionID", ddlSection.SelectedValue);
        hashOuter.Add("PtmDate", txtDate.Text.Trim());
        hashOuter.Add("OrderBy", OrderBy);
        dtOuter = objSms.GetTable("Usp_tblPTM", hashOuter);

        // An empty result clears the grid by binding null, and all counters stay 0.
        if (dtOuter.Rows.Count > 0)
        {
            grdShowHalf.DataSource = dtOuter;
            grdShowHalf.DataBind();
            foreach (GridViewRow gridRow in grdShowHalf.Rows)
            {
                TextBox txt1 = (TextBox)grdShowHalf.Rows[gridRow.RowIndex].Cells[0].FindControl("txt1");
                // For statuses P, A, P and an empty box, p ends at 2, a at 1 and h at 1. The three
                // non-P rows, including the empty one, are shown in red.
                if (txt1.Text == "P")
                {
                    txt1.ForeColor = System.Drawing.Color.Black;
                    p = p + 1;
                }
                else
                {
                    
                    txt1.ForeColor = System.Drawing.Color.Red;
                    if(txt1.Text == "A")
                        a = a+ 1;
                    else
                        h = h + 1;
                }                
                TextBox TRemarks = (TextBox)grdShowHalf.Rows[gridRow.RowIndex].Cells[0].FindControl("TRemarks");
                TextBox PRemarks = (TextBox)grdShowHalf.Rows[gridRow.RowIndex].Cells[0].FindControl("PRemarks");
            }
        }
        else
        {
            grdShowHalf.DataSource = null;
            grdShowHalf.DataBind();
        }

        // The total is the number of returned rows, so it also includes rows counted in h.
        lblTAttendance.Text = dtOuter.Rows.Count.ToString();
        lblPAttendance.Text = p.ToString();
        lblAbAttendance.Text = a.ToString();

        objSms = null;
        hashOuter = null;
        dtOuter = null;

    }
    /// <summary>
    /// Sends one Insert call per grid row. Each call carries that row's status, teacher remarks,
    /// parent remarks and the admission ID from its label, together with the date and the session
    /// FY and UserID.
    /// </summary>
    private void HalfGridSaveCoding()
    {
        try
        {
            int retval = 0;
            // retval is overwritten for each row, so the message below depends only on the last
            // row's result. An empty grid leaves it at 0 and shows Not Saved.
            foreach (GridViewRow gridRow in grdShowHalf.Rows)
            {
                WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
                Hashtable hashOuter = new Hashtable();

                TextBox txt1 = (TextBox)grdShowHalf.Rows[gridRow.RowIndex].Cells[0].FindControl("txt1");
                TextBox TRemarks = (TextBox)grdShowHalf.Rows[gridRow.RowIndex].Cells[0].FindControl("TRemarks");
                TextBox PRemarks = (TextBox)grdShowHalf.Rows[gridRow.RowIndex].Cells[0].FindControl("PRemarks");
                Label lblAdmissionID = (Label)grdShowHalf.Rows[gridRow.RowIndex].Cells[0].FindControl("lblAdmissionID");

                hashOuter.Add("FY", Session["FY"]);
                hashOuter.Add("UserID", Session["UserID"]);
                hashOuter.Add("PtmDate", txtDate.Text.Trim());
                hashOuter.Add("Attendance", txt1.Text.Trim());
                hashOuter.Add("TeacherRemarks", TRemarks.Text.Trim());
                hashOuter.Add("ParentRemarks", PRemarks.Text.Trim());
                hashOuter.Add("AdmissionID", lblAdmissionID.Text);
                hashOuter.Add("Identity", "Insert");
                retval = objSms.GetExecuteQuery("Usp_tblPTM", hashOuter);

                objSms = null;
                hashOuter = null;
            }

            if (retval > 0)
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Sucessfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Only users with add rights can save; afterwards the grid is reloaded from the server in roll
    /// number order so it shows what was stored.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Makes the message label visible again, since the selection handlers hide it.
        lblShowMsg.Style.Add("display", "Block");
        if (ViewState["UADD"].ToString() == "True")
        {                       
            HalfGridSaveCoding();
            HalfGridAttendance("RollNo");
        }
        else
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
    }
    /// <summary>
    /// A new date reloads the grid for the current class and section on that date.
    /// </summary>
    protected void txtDate_TextChanged(object sender, EventArgs e)
    {
        grdShowHalf.Visible = true;
        btnSave.Enabled = true;
        HalfGridAttendance("RollNo");
    }
    /// <summary>
    /// Marks as absent, in the grid only, each admission number in a comma-separated list; nothing
    /// is stored until Save.
    /// </summary>
    protected void btnAB_Click(object sender, EventArgs e)
    {
        bool flag = false, missedAdm = false;
        lblmsg.Text = "";

        if (ViewState["UADD"].ToString() == "True")
        {
            string list = txtAdmissionNo.Text;
            // Empty entries are dropped but spaces are not trimmed. "101,,102" gives 101 and 102,
            // while "101, 102" gives " 102", which matches no label.
            string[] result = list.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string admNo in result)
            {
                flag = false;
                foreach (GridViewRow gridRow in grdShowHalf.Rows)
                {
                    TextBox txt1 = (TextBox)grdShowHalf.Rows[gridRow.RowIndex].Cells[0].FindControl("txt1");
                    Label lblAdmissionID = (Label)grdShowHalf.Rows[gridRow.RowIndex].Cells[0].FindControl("lblAdmissionID");
                    Label lblAdmNo = (Label)grdShowHalf.Rows[gridRow.RowIndex].Cells[0].FindControl("lblAdmNo");
                    // Matching is exact text against lblAdmNo; the first matching row's box is set
                    // to A and the inner search stops.
                    if (admNo == lblAdmNo.Text)
                    {
                        flag = true;
                        txt1.Text = "A";
                        txt1.ForeColor = System.Drawing.Color.Red;
                        break;
                    }
                }
                // Unmatched numbers are HTML-encoded before being added to lblmsg, each followed
                // by a comma. For input 101,999 with no 999 in the grid, lblmsg gets "999,"
                // followed by the popup below.
                if(!flag)
                {
                    missedAdm = true;
                    lblmsg.Text += HttpUtility.HtmlEncode(admNo) + ",";
                    lblmsg.ForeColor = System.Drawing.Color.Red;
                    
                }

            }
            if (missedAdm)
            {
                lblmsg.Text += "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Admission no not exists in this class.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        else
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
    }

    /// <summary>
    /// With print rights, redirects to the report viewer with the class, section, branch and date
    /// as query values and Excel set to FALSE. The date is sent as ToMonth.
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "Block");
        if (ViewState["UPRINT"].ToString() == "True")
        {
            string excell;
            string urlAddress;
            excell = "FALSE";
            urlAddress = System.Web.HttpContext.Current.Request.Url.Authority;
            // Passing false to Redirect lets the rest of the page lifecycle run instead of ending
            // the response at once.
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=" + "PTMAttendance" + "&ClassID=" + ddlClass.SelectedValue + "&SectionID=" + ddlSection.SelectedValue + "&BranchID=" + ddlBranch.SelectedValue + "&ToMonth=" + txtDate.Text + "&Excel=" + excell,false);
        }
        else
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
    }
    #region "Half Sorting"
    /// <summary>
    /// Each sort link reloads the grid from the server with a different OrderBy key. Absences
    /// marked through btnAB but not yet saved are replaced by the stored data.
    /// </summary>
    protected void lbRollNoH_Click(object sender, EventArgs e)
    {
        HalfGridAttendance("RollNo");
    }
    protected void lbAdmNoH_Click(object sender, EventArgs e)
    {
        HalfGridAttendance("AdmnNo");
    }
    protected void lbNameH_Click(object sender, EventArgs e)
    {
        HalfGridAttendance("StudentName");
    }
    #endregion

    /// <summary>
    /// Changing class swaps the section list for that class's sections and clears the typed
    /// admission numbers.
    /// </summary>
    protected void ddlClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClassWiseSection();
        txtAdmissionNo.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
    }
    #region Export
    /// <summary>
    /// Makes the same redirect as btnPrint_Click but with Excel=TRUE. On denial the label is made
    /// visible again, since it was hidden above.
    /// </summary>
    protected void btnExport_Click(object sender, EventArgs e)
    {
            // For Excel    
        lblShowMsg.Style.Add("display", "none");
        if (ViewState["UPRINT"].ToString() == "True")
        {
            string excell;
            string urlAddress;
            excell = "TRUE";
            urlAddress = System.Web.HttpContext.Current.Request.Url.Authority;
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=" + "PTMAttendance" + "&ClassID=" + ddlClass.SelectedValue + "&SectionID=" + ddlSection.SelectedValue + "&BranchID=" + ddlBranch.SelectedValue + "&ToMonth=" + txtDate.Text + "&Excel=" + excell,false);
        }
        else
        {
            lblShowMsg.Style.Add("display", "block");
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' OnClick='imgClose_Clickman' runat='server'>Close</a></div></div>";
        }
    }
    #endregion
}
