/*
 * Manages which classes an employee is in charge of, for one branch and financial year. On the
 * first request it fills the branch list, then the employee list for that branch, then a grid of
 * class rows for the branch and employee. Saving first deletes all of the employee's rows for the
 * year, then inserts one row per checked grid row. Every data call goes through
 * WebService.SmsServicesClient with a Hashtable of parameters, and the "Identity" entry picks the
 * operation inside the stored procedure. Permission flags are written to ViewState on the first
 * load and are read again by the save handler on later postbacks.
 */
using System;
using System.Web;
using System.Web.UI;

public partial class Exam_SetClassIncharge : System.Web.UI.Page
{
    /// <summary>
    /// Setup runs only on the first request. Later postbacks rely on the ViewState flags and on
    /// dropdown and grid contents restored from view state.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserId"] != null)
        {
            if (!IsPostBack)
            {
                this.ViewState["PageNumber"] = 1;
                // ToUpper makes the match case-insensitive, so a stored type of "Admin" or "admin"
                // both take the admin branch.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;
                    // Order matters. The employee query reads ddlBranch.SelectedValue, and the
                    // grid query reads both the branch and the employee selection. On first load
                    // the employee selection is the "Select" row, so the grid is queried with
                    // EmpID 0.
                    ddlBindBranch();
                    BindExamClassGroupID();
                    BindGridExamGroupClass();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    // This is an exact text comparison, so any stored value other than "True"
                    // hides the page content.
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        ddlBindBranch();
                        BindExamClassGroupID();
                        BindGridExamGroupClass();
                    }
                    else
                    {
                        AllContent.Visible = false;
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                    }
                }
                else
                {
                    // Any other user type only gets the denial message; AllContent.Visible is not
                    // changed on this path.
                    lblContentMessage.Style.Add("Display", "block");
                    lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }

            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Looks up the current user's rights for this menu through USP_login, using the session's user
    /// name and password, and stores five string flags from the first returned row. No row, or any
    /// exception, sets all five flags to "False". An exception's message is also shown in
    /// lblContentMessage.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objproxy = new WebService.SmsServicesClient();
            System.Collections.Hashtable htable = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();

            htable.Add("Identity", "CheckPermission");
            htable.Add("UserName", Session["UserName"]);
            htable.Add("Password", Session["Password"]);
            htable.Add("MenuName", "SetClassIncharge");

            dt = objproxy.GetTable("USP_login", htable);

            if (dt.Rows.Count > 0)
            {
                ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            objproxy = null;
            htable = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblContentMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills the employee dropdown for the selected branch and the session's financial year. A
    /// placeholder row with text "Select" and value "0" is inserted at index 0, so it becomes the
    /// default selection. BindGridExamGroupClass converts that value to EmpID 0. Errors appear as a
    /// browser alert through ShowMessage.
    /// </summary>
    private void BindExamClassGroupID()
    {
        lblmsg.Style.Add("display", "none");
        try
        {
            WebService.SmsServicesClient objproxy = new WebService.SmsServicesClient();
            System.Collections.Hashtable htable = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();

            htable.Add("FY", Session["FY"]);
            htable.Add("BranchID", ddlBranch.SelectedValue);
            htable.Add("Identity", "BindEmp");

            dt = objproxy.GetTable("USP_mstClassIncharge", htable);

            System.Data.DataRow workRow = dt.NewRow();
            workRow["EmpFullName"] = "Select";
            workRow["ID"] = "0";
            dt.Rows.InsertAt(workRow, 0);


            ddlExamClass.DataTextField = "EmpFullName";
            ddlExamClass.DataValueField = "ID";
            ddlExamClass.DataSource = dt;
            ddlExamClass.DataBind();


            objproxy = null;
            htable = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }
    /// <summary>
    /// Binds the class grid for the current branch, employee and year. There is no try block here,
    /// so a failed service call or a non-numeric employee value raises the exception to the caller.
    /// </summary>
    private void BindGridExamGroupClass()
    {
        WebService.SmsServicesClient objproxy = new WebService.SmsServicesClient();
        System.Collections.Hashtable htable = new System.Collections.Hashtable();
        System.Data.DataTable dt = new System.Data.DataTable();

        htable.Add("Identity", "BindClass");
        htable.Add("BranchID", ddlBranch.SelectedValue);
        htable.Add("EmpID", Convert.ToInt32(ddlExamClass.SelectedValue));
        htable.Add("FY", Session["FY"]);


        dt = objproxy.GetTable("USP_mstClassIncharge", htable);

        if (dt.Rows.Count > 0)
        {
            GridExamGroupClass.DataSource = dt;
            GridExamGroupClass.DataBind();
        }
        else
        {
            // Binding null instead of skipping the bind clears rows left over from the previous
            // employee or branch.
            GridExamGroupClass.DataSource = null;
            GridExamGroupClass.DataBind();
        }
    }

    /// <summary>
    /// Shows msg as a browser alert once the page loads. With the second argument true,
    /// JavaScriptStringEncode wraps the text in double quotes and escapes it: the text He said "hi"
    /// becomes alert("He said \"hi\"");.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string jsMsg = "alert(" + HttpUtility.JavaScriptStringEncode(msg, true) + ");";
        System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", jsMsg, true);
    }
    /// <summary>
    /// Replaces all of the employee's assignments for the year. The old rows are deleted only when
    /// at least one class is checked; otherwise the existing assignments are kept.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "block");
        if (this.ViewState["UADD"].ToString() == "True")
        {
            // The first pass only looks for a checked box. If none is checked, the early return
            // happens before DeleteAllClass, so the existing assignments are kept.
            bool anyChecked = false;
            foreach (System.Web.UI.WebControls.GridViewRow chkRow in GridExamGroupClass.Rows)
            {
                System.Web.UI.WebControls.CheckBox box = (System.Web.UI.WebControls.CheckBox)chkRow.FindControl("ChkChild");
                if (box != null && box.Checked)
                {
                    anyChecked = true;
                }
            }
            if (!anyChecked)
            {
                ShowMessage("Atleast one Class must be selected");
                return;
            }

            // This call sits outside the try block below. An exception thrown while deleting is
            // therefore not caught by this handler.
            DeleteAllClass();

            try
            {
                bool ChkFlag = false;
                int result = 0;

                foreach (System.Web.UI.WebControls.GridViewRow row in GridExamGroupClass.Rows)
                {
                    System.Web.UI.WebControls.CheckBox Chkbox = ((System.Web.UI.WebControls.CheckBox)row.FindControl("ChkChild"));
                    if (Chkbox.Checked == true)
                    {
                        ChkFlag = true;

                        WebService.SmsServicesClient objproxy2 = new WebService.SmsServicesClient();
                        System.Collections.Hashtable htable2 = new System.Collections.Hashtable();

                        htable2.Add("Identity", "Insert");
                        htable2.Add("FY", Session["FY"]);
                        htable2.Add("BranchID", ddlBranch.SelectedValue);
                        // The second and third DataKeys values of the row are sent as ClassID and
                        // SectionId. Each is turned into a string and then parsed to an int.
                        htable2.Add("ClassID", Convert.ToInt32(GridExamGroupClass.DataKeys[row.RowIndex].Values[1].ToString()));
                        htable2.Add("SectionId", Convert.ToInt32(GridExamGroupClass.DataKeys[row.RowIndex].Values[2].ToString()));
                        htable2.Add("EmpID", Convert.ToInt32(ddlExamClass.SelectedValue));

                        // Each insert overwrites result, so the message shown below depends on the
                        // last checked row's insert.
                        result = objproxy2.GetExecuteQuery("USP_mstClassIncharge", htable2);

                        objproxy2 = null;
                        htable2 = null;
                    }
                }
                if (result > 0)
                {
                    // Rebinding reloads the grid from the database, so it reflects what was just
                    // saved.
                    BindGridExamGroupClass();
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale2' class='well'><h4> Record Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error2' class='well'><h4>Record Not Save  .</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                if (!ChkFlag)
                {
                    ShowMessage("Atleast one Class must be selected");
                }
            }
            catch (Exception ex)
            {
                lblmsg.Text = ex.Message;
            }
        }
        else
        {
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error2' class='well'><h4>Permission Denied..</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Deletes every row for the selected employee and financial year, whatever the branch. The
    /// return value is not checked.
    /// </summary>
    private void DeleteAllClass()
    {
        WebService.SmsServicesClient objproxy2 = new WebService.SmsServicesClient();
        System.Collections.Hashtable htable2 = new System.Collections.Hashtable();

        htable2.Add("Identity", "Delete");
        htable2.Add("EmpID", Convert.ToInt32(ddlExamClass.SelectedValue));
        htable2.Add("FY", Session["FY"]);

        objproxy2.GetExecuteQuery("USP_mstClassIncharge", htable2);
    }
    /// <summary>
    /// Changing the employee clears the old message and rebinds the grid for the new employee.
    /// </summary>
    protected void ddlExamClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblmsg.Text = string.Empty;

        BindGridExamGroupClass();
    }
    /// <summary>
    /// This only rebinds the grid; the employee list keeps the employees loaded for the earlier
    /// branch.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblmsg.Text = string.Empty;
        BindGridExamGroupClass();
    }

    /// <summary>
    /// The grid is rebound with the current employee selection first. The employee list is then
    /// reloaded for the newly selected branch, which resets it to the "Select" row.
    /// </summary>
    protected void ddlbranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "none");
        BindGridExamGroupClass();
        BindExamClassGroupID();
    }
    /// <summary>
    /// Binds the branch dropdown, showing ShortCode and using ID as the value. When the query
    /// returns no rows the dropdown is not bound at all. Errors appear as an alert.
    /// </summary>
    private void ddlBindBranch()
    {
        try
        {
            WebService.SmsServicesClient objproxy = new WebService.SmsServicesClient();
            System.Collections.Hashtable htable = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();

            htable.Add("Identity", "BindBranch");
            htable.Add("FY", Session["FY"]);

            dt = objproxy.GetTable("USP_mstClassIncharge", htable);


            if (dt.Rows.Count > 0)
            {
                dt.NewRow();
                ddlBranch.DataSource = dt;
                ddlBranch.DataTextField = "ShortCode";
                ddlBranch.DataValueField = "ID";
                ddlBranch.DataBind();


                objproxy = null;
                htable = null;
                dt = null;
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
}
