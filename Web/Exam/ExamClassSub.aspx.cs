/*
 * Lets a signed-in user pick a branch and an exam class group, then add, update or delete the
 * subjects assigned to that group, and copy assignments between two financial years. The first
 * request loads the permission flags into ViewState, fills the dropdowns and the subject grid, and
 * puts the current and previous financial years into two labels. Every later postback handler
 * reads those ViewState flags instead of calling the service again. All data comes from
 * SmsServicesClient calls to stored procedures, with an "Identity" key in a Hashtable choosing the
 * operation. Results and errors are shown as HTML overlays in lblmsg, or as a script alert through
 * ShowMessage.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WebService;

public partial class Exam_ExamClassSub : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Does its work only on the first request for a signed-in user. Postbacks skip it, so the
    /// grids and dropdowns keep their state, and the UADD/UDELETE/UEDIT/UPRINT/UVIEW flags persist
    /// through ViewState alone.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                if (this.Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins get every flag set to "True" without asking the service. The handlers
                    // compare against exactly this string.
                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // The order matters here. ddlBindGroup reads ddlBranch.SelectedValue, so the
                    // branch list must be bound first, and with no placeholder its first branch is
                    // the one used.
                    ddlBindBranch();
                    ddlBindGroup();
                    GridSubjectLoad();
                    // The assigned-subject grid stays empty until a group is chosen in
                    // ddlGroup_SelectedIndexChanged.
                    GridMovedSubject.DataSource = null;
                    GridMovedSubject.DataBind();
                    // BindData fills lblfy with the previous financial year and BindData1 fills
                    // lblfy1 with the current one. btnCOPY1_Click later sends both.
                    BindData();
                    BindData1();

                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission must run before the UVIEW read below, because for a USER it
                    // is the only thing that sets the flag on this first request.
                    CheckPermission();
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        ddlBindBranch();
                        ddlBindGroup();
                        GridSubjectLoad();
                        GridMovedSubject.DataSource = null;
                        GridMovedSubject.DataBind();
                        BindData();
                        BindData1();
                    }
                    else
                    {
                        // A user without view rights gets only this message. AllContent keeps
                        // whatever visibility the markup gives it.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // Passing true ends the request so that no postback handler runs without a user.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Asks USP_login for this user's rights on the menu named "Assign Class Subject", using the
    /// credentials held in Session. The five flag columns of the first returned row are copied into
    /// ViewState as strings.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Assign Class Subject");
            dt = client.GetTable("USP_login", ht);
            if (dt.Rows.Count > 0)
            {
                this.ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                // The flags are stored as text, so the handlers' comparisons with "True" are case
                // sensitive. For example, a returned "true" would read as no permission.
                this.ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                // No matching row means no rights at all. Every flag is set to "False" so later
                // reads find a value.
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }

            client = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // A failed service call also denies every right, and the exception text is shown.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblmsg.Text = ex.Message;
        }
    }
   
   
    /// <summary>
    /// Fills the exam class group list for the selected branch and financial year. A "Select" entry
    /// with value "0" always comes first.
    /// </summary>
    private void ddlBindGroup()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindExamClassGroup");
            ht.Add("TableName", "ExamClassgroup");
            ht.Add("FY", Session["FY"]);
            ht.Add("FYID", Session["ID"]);
            // This is the branch currently selected. When ddlbranch_SelectedIndexChanged calls
            // this method, the list is rebuilt and the group choice goes back to the placeholder.
            ht.Add("BranchID", ddlBranch.SelectedValue);
              dt = client.GetTable("USP_mstExamClassSubject", ht);
            if (dt.Rows.Count > 0)
            {
                // The "Select" placeholder gets ID "0", so picking it makes later Convert.ToInt32
                // calls send group 0. With no rows the dropdown is left holding only the
                // placeholder.
                DataRow dtr = dt.NewRow();

                dtr["FullName"] = "Select";
                dtr["ID"] = "0";
                dt.Rows.InsertAt(dtr, 0);
                ddlGroup.DataSource = dt;
                ddlGroup.DataTextField = "FullName";
                ddlGroup.DataValueField = "ID";
                ddlGroup.DataBind();

            }
            else
            {
                ddlGroup.Items.Clear();
                ddlGroup.Items.Add(new ListItem("Select", "0"));
            }

            client = null;
            ht = null;
            dt = null;
        }
        catch (Exception expn)
        {
            lblmsg.Text = expn.Message;
        }


    }

    /// <summary>
    /// Binds every exam subject, with no branch or year filter, to GridSubject. Its checkboxes
    /// choose what btnAdd_Click inserts.
    /// </summary>
    protected void GridSubjectLoad()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "GetAllSub");
            dt = client.GetTable("USP_mstExamSubject", ht);
            if (dt.Rows.Count > 0)
            {
                GridSubject.DataSource = dt;
                GridSubject.DataBind();

            }
            else
            {
                GridSubject.DataSource = null;
                GridSubject.DataBind();
            }

            client = null;
            ht = null;
            dt = null;

        }
        catch (Exception expn)
        {
            lblmsg.Text = expn.Message;
        }

    }

    /// <summary>
    /// Loads the subjects already assigned to the selected group for this financial year into
    /// GridMovedSubject. Add, update and delete call it again after a success to refresh the grid.
    /// </summary>
    private void BindGridMovedSubject()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindByExamClassGroupID");
            ht.Add("FY", Session["FY"]);
            ht.Add("FYID", Session["ID"]);
            // Convert.ToInt32 on the placeholder gives 0. A non-numeric value would throw, and the
            // catch below shows that as a message.
            ht.Add("ExamClassGroupID", Convert.ToInt32(ddlGroup.SelectedValue));
            dt = client.GetTable("USP_mstExamClassSubject", ht);
            if (dt.Rows.Count > 0)
            {
                GridMovedSubject.DataSource = dt;
                GridMovedSubject.DataBind();
                // The count label comes from a "count" column in the first returned row, not from
                // dt.Rows.Count.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
            }
            else
            {
                GridMovedSubject.DataSource = null;
                GridMovedSubject.DataBind();
                lblRecordCount.Text = "0";
            }

            client = null;
            ht = null;
            dt = null;
        }
        catch (Exception expn)
        {
            lblmsg.Text = expn.Message;
        }

    }

    /// <summary>
    /// Changing the group reloads its assigned subjects and clears every checkbox in GridSubject,
    /// so no ticks carry over to the new group.
    /// </summary>
    protected void ddlGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindGridMovedSubject();
        lblmsg.Style.Add("display", "none");
        // This needs GridSubject to have a header row, which a bound grid with data provides.
        CheckBox ch = (CheckBox)GridSubject.HeaderRow.FindControl("chkAll");

        ch.Checked = false;

        foreach (GridViewRow gr in GridSubject.Rows)
        {
            CheckBox chk = (CheckBox)gr.FindControl("chk");
            if (chk != null)
            {
                chk.Checked = false;
            }
        }
        lblmsg.Text = string.Empty;


    }
    /// <summary>
    /// Sends one InsertSubjects call for each ticked row in GridSubject and adds up the positive
    /// results. For example, three ticked rows returning 1, 0 and 1 give tresult 2, which counts as
    /// success.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "block");
        try
        {
            if (this.ViewState["UADD"].ToString() == "True")
            {
                bool flag = false;
                int tresult = 0, result = 0;

                foreach (GridViewRow gr in GridSubject.Rows)
                {
                    CheckBox chk = (CheckBox)gr.FindControl("chk");




                    if (chk.Checked)
                    {
                        flag = true;
                        WebService.SmsServicesClient client = new WebService.SmsServicesClient();
                        Hashtable ht = new Hashtable();

                        ht.Add("Identity", "InsertSubjects");
                        ht.Add("FY", Session["FY"]);
                        ht.Add("FYID", Session["ID"]);
                        ht.Add("ExamClassGroupID", Convert.ToInt32(ddlGroup.SelectedValue));
                        // In GridSubject the subject ID is the first data key value.
                        // GridMovedSubject keeps it at index 1 instead.
                        ht.Add("SubjectID", Convert.ToInt32(GridSubject.DataKeys[gr.RowIndex].Values[0].ToString()));
                        // New assignments start as not optional, not a language subject and with
                        // report card order 0. btnUpdate_Click is where these values get changed.
                        ht.Add("Optional", "N");
                        ht.Add("LangSub", 0);
                        ht.Add("ReportCardOrderID", 0);
                        result = client.GetExecuteQuery("USP_mstExamClassSubject", ht);
                        if (result > 0)
                        {
                            tresult += result;
                        }


                        client = null;
                        ht = null;
                    }
                }
                // Success depends on the total of the results, so one accepted insert among
                // several rejected ones still shows "Subject Added Successfully".
                if (tresult > 0)
                {

                    BindGridMovedSubject();
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Subject Added Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                // With nothing ticked, tresult stays 0. The "Record Not Saved" overlay is set
                // above and this alert is added as well.
                if (flag == false)
                {
                    ShowMessage("Atleast one subject must be selected");
                }

            }
            else
            {
                lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception expn)
        {
            lblmsg.Text = expn.Message;
        }

    }
    /// <summary>
    /// Needs the add right. It opens the copy popup by showing light1 and the fade layer, then
    /// calls referesh so the popup's copy button reads "Copy".
    /// </summary>
    protected void btnCopy_Click(object sender, EventArgs e)
    {
        lblmsg.Style.Add("Display", "none");
        if (this.ViewState["UADD"].ToString() == "True")
        {
            WebService.SmsServicesClient wcf = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("FY", Session["FY"]);
            // Only "FY" goes into this call, and it carries no "Identity" key.
            int checkrecord = wcf.GetExecuteQuery("USP_mstExamClassSubject", ht);
            if (checkrecord > 0)
            {
                lblmsg.Style.Add("Display", "none");
            }

            lblContentMessage.Text = "";
            light1.Style.Add("Display", "Block");
            fade.Style.Add("display", "block");
            referesh();
        }
        else
        {
            lblmsg.Style.Add("Display", "block");
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Copies exam class subject assignments by sending the current year label as "FY12" and the
    /// previous year label as "FY". A positive result shows success and anything else shows "Record
    /// Not Copy".
    /// </summary>
    protected void btnCOPY1_Click(object sender, EventArgs e)
    {
        lblContentMessage.Text = "";
        lblmsg.Style.Add("display", "block");
        try
        {
            // The copy runs only while the button text is "Copy", which referesh sets. Without the
            // add right nothing happens and no message is set.
            if (btnCOPY1.Text == "Copy")
            {
                if (this.ViewState["UADD"].ToString() == "True")
                {
                    WebService.SmsServicesClient wcf = new WebService.SmsServicesClient();
                    Hashtable ht = new Hashtable();
                    ht.Add("FY12", lblfy1.Text);
                    ht.Add("FY", lblfy.Text);
                    ht.Add("Identity", "ExamClassSubjectCopy");
                    int result = wcf.GetExecuteQuery("USP_mstExamClassSubject", ht);
                    if (result > 0)
                    {
                        lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Copy Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    else
                    {
                        lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Not Copy </h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }

                }
            }


        }
        catch (Exception)
        {

        }
    }
    /// <summary>
    /// Closes the copy popup by hiding both overlay elements and the message label.
    /// </summary>
    protected void imgClose_Click1(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Text = "";
        light1.Style.Add("Display", "none");
        fade.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Works out the previous financial year by taking one from each side of the "-" in
    /// Session["FY"]. For example, "10-11" becomes "9-10".
    /// </summary>
    private void BindData()
    {
        try
        {
            string fullyear = Session["FY"].ToString();
            string[] years = fullyear.Split('-');
            string first = years[0];
            string last = years[1];

            int lastyear = Convert.ToInt32(last);

            // A value without "-" or with a non-numeric side throws, and the empty catch leaves
            // lblfy unchanged.
            int fyfirstyear = Convert.ToInt32(first) - 1;
            int fylastyear = Convert.ToInt32(last) - 1;
            string FY = fyfirstyear + "-" + fylastyear;

            lblfy.Text = FY;
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Shows the current financial year as it is stored in Session. A missing entry throws and is
    /// swallowed, which leaves the label as it was.
    /// </summary>
    private void BindData1()
    {
        try
        {
            lblfy1.Text = Session["FY"].ToString();
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Resets the copy popup to its starting state. It clears the popup message, sets the button
    /// text that btnCOPY1_Click tests for, and enables the branch dropdown.
    /// </summary>
    private void referesh()
    {
        lblmsg.Style.Add("Display", "none");

        lblContentMessage.Text = "";
        btnCOPY1.Text = "Copy";
        ddlBranch.Enabled = true;
    }

    /// <summary>
    /// Sends an Update call for every row in GridMovedSubject, whether or not the row is ticked,
    /// using the values typed into that row's text boxes and grade dropdown.
    /// </summary>
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        try
        {
            if (this.ViewState["UEDIT"].ToString() == "True")
            {
                int result = 0;
                foreach (GridViewRow gr in GridMovedSubject.Rows)
                {
                    WebService.SmsServicesClient client = new WebService.SmsServicesClient();
                    Hashtable ht = new Hashtable();



                    ht.Add("Identity", "Update");
                    ht.Add("FYID", Session["ID"]);
                    ht.Add("ExamClassGroupID", Convert.ToInt32(ddlGroup.SelectedValue));
                    // Index 1 of this grid's data keys is the subject ID, the same index
                    // btnDelete_Click uses.
                    ht.Add("SubjectID", Convert.ToInt32(GridMovedSubject.DataKeys[gr.RowIndex].Values[1].ToString()));

                    TextBox txtOptional = (TextBox)gr.FindControl("txtOptional"); ;
                    if (txtOptional.Text != null)
                    {
                        ht.Add("Optional", txtOptional.Text);
                    }
                    else
                    {
                        ht.Add("Optional", "N");
                    }
                    TextBox txtLangSub = (TextBox)gr.FindControl("txtLangSub");
                    // Only an exact upper-case "Y" marks a language subject and sends 1. For
                    // example, "y" or a blank box sends 0.
                    if (txtLangSub.Text != null && txtLangSub.Text == "Y")
                    {
                        ht.Add("LangSub", 1);
                    }
                    else
                    {
                        ht.Add("LangSub", 0);
                    }

                    TextBox txtOrderID = (TextBox)gr.FindControl("txtOrderID");
                    if (txtOptional.Text != null)
                    {
                        ht.Add("ReportCardOrderID", txtOrderID.Text);
                    }
                    else
                    {
                        ht.Add("ReportCardOrderID", 0);
                    }

                    // This sends the grade scale dropdown's current value, which
                    // GridMovedSubject_RowDataBound filled and preselected.
                    ht.Add("GradeScaleID", ((DropDownList)gr.FindControl("ddlGradeScale")).Text);
                    result = client.GetExecuteQuery("USP_mstExamClassSubject", ht);
                    client = null;
                    ht = null;
                }
                // result keeps only the last row's return value, so the success message follows
                // the final update call alone.
                if (result > 0)
                {
                    BindGridMovedSubject();
                    lblmsg.Style.Add("display", "block");
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblmsg.Style.Add("display", "block");
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                lblmsg.Style.Add("display", "block");
                lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception exception)
        {
            lblmsg.Text = exception.Message;
        }
    }
    /// <summary>
    /// Deletes each ticked row of GridMovedSubject from the selected group, using the subject ID at
    /// data key index 1.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        try
        {
            if (this.ViewState["UDELETE"].ToString() == "True")
            {
                lblmsg.Style.Add("display", "block");
                bool flag = false;
                int result = 0;
                foreach (GridViewRow gr in GridMovedSubject.Rows)
                {
                    CheckBox chk = (CheckBox)gr.FindControl("chkMovedSubC");
                    if (chk.Checked)
                    {
                        flag = true;
                        WebService.SmsServicesClient client = new WebService.SmsServicesClient();
                        Hashtable ht = new Hashtable();
                        ht.Add("Identity", "Delete");
                        ht.Add("FY", Session["FY"].ToString());
                        ht.Add("FYID", Session["ID"]);
                        ht.Add("ExamClassGroupID", Convert.ToInt32(ddlGroup.SelectedValue));
                        ht.Add("SubjectID", Convert.ToInt32(GridMovedSubject.DataKeys[gr.RowIndex].Values[1].ToString()));
                        result = client.GetExecuteQuery("USP_mstExamClassSubject", ht);
                        client = null;
                        ht = null;
                    }
                }
                // As in the update, result holds the last delete's return value. With nothing
                // ticked it stays 0, so "Record Not Deleted." shows together with the alert below.
                if (result > 0)
                {
                    BindGridMovedSubject();

                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblmsg.Style.Add("display", "block");
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                if (flag == false)
                {
                    ShowMessage("Atleast one subject must be selected");
                }
            }
            else
            {
                lblmsg.Style.Add("display", "block");
                lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception exception)
        {
            lblmsg.Text = exception.Message;
        }
    }

    /// <summary>
    /// Shows msg as a browser alert once the page or partial postback has loaded.
    /// </summary>
    private void ShowMessage(string msg)
    {
        // JavaScriptStringEncode escapes quotes and backslashes, so the text stays inside the
        // single-quoted alert string.
        string str = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        // Every call uses the key "Confirmation". ScriptManager ignores a second registration with
        // the same type and key in one request, so only the first alert of a postback appears.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", str, true);
    }
    /// <summary>
    /// Rebuilds the group list for the new branch. GridMovedSubject is not rebound, so it keeps
    /// showing the earlier group's rows until a group is chosen again.
    /// </summary>
    protected void ddlbranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "none");
        ddlBindGroup();
    }
    /// <summary>
    /// Binds branches by ShortCode without a placeholder, so the first branch is selected by
    /// default. With no rows the dropdown is left as it was.
    /// </summary>
    private void ddlBindBranch()
    {
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindBranch");
            ht.Add("FY", Session["FY"]);
            ht.Add("FYID", Session["ID"]);
            dt = client.GetTable("USP_mstExamClassGroup", ht);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.NewRow();
                ddlBranch.DataSource = dt;
                ddlBranch.DataTextField = "ShortCode";
                ddlBranch.DataValueField = "ID";
                ddlBranch.DataBind();
                client = null;
                ht = null;
                dt = null;
            }
        }
        catch (Exception expn)
        {
            ShowMessage(expn.Message);
        }
    }

    /// <summary>
    /// For each data row, fetches the grading scale list and binds it to that row's dropdown. It
    /// then selects the scale whose ID is stored in the row's hidden label.
    /// </summary>
    protected void GridMovedSubject_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            WebService.SmsServicesClient wcf = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("FY", Session["FY"]);
            ht.Add("TableName", "GradingScale");
            // This call runs once per data row, so a grid of N assigned subjects makes N identical
            // requests.
            dt = wcf.GetTable("Usp_MasterBindData", ht);
            dt.NewRow();
            if (dt.Rows.Count > 0)
            {
                DropDownList ddlgrdScale = (DropDownList)e.Row.FindControl("ddlGradeScale");
                ddlgrdScale.DataSource = dt;
                ddlgrdScale.DataTextField = "FullName";
                ddlgrdScale.DataValueField = "ID";
                ddlgrdScale.DataBind();
                // The "Select"/"0" entry goes in after binding, so a stored scale ID of "0" still
                // finds a match.
                ddlgrdScale.Items.Insert(0, new ListItem("Select", "0"));

                Label lblgrdScale = (Label)e.Row.FindControl("lblGradeScale");
                // The label text has to equal one of the bound IDs or "0" for this selection to be
                // set.
                ddlgrdScale.SelectedValue = lblgrdScale.Text;
            }
        }
    }
}
