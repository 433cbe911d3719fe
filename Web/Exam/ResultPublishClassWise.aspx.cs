/*
 * Lets a signed-in user pick a branch and a term, list the classes and sections that the stored
 * procedure USP_mstExampublishdate returns for them, and save the checked rows for the session's
 * financial year. Page_Load sends users with no session UserId to the login page. It then sets
 * five permission flags in ViewState: all "True" for ADMIN, and read through CheckPermission for
 * USER. When viewing is allowed, the branch and term lists are bound before the grid, because the
 * grid query reads their selected values. Saving replaces the branch's stored rows for that term
 * and year with the checked grid rows, and changing a dropdown rebinds the grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections;
using WebService;

public partial class Exam_ResultPublishClassWise : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The user type is read only after this check, so only requests with a session UserId
        // reach the permission logic. The redirect passes true, which ends the response.
        if (Session["UserId"] != null)
        {
            if (!IsPostBack)
            {
                ViewState["PageNumber"] = 1;
                // Upper-casing makes the match case-insensitive, so "admin" and "Admin" both count
                // as ADMIN.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // Order matters: BindGridExamGroupClass reads ddlBranch.SelectedValue and
                    // ddlterm.SelectedValue, so both lists must be bound before the grid.
                    ddlBindBranch();
                    BindExamClassGroupID();
                    // The grid is filled at first load, here and for USER users with UVIEW below.
                    BindGridExamGroupClass();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    // CheckPermission always sets UVIEW, even when no permission row is found or
                    // the service call throws (then it is "False").
                    if (ViewState["UVIEW"].ToString() == "True")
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
                        return;
                    }
                }
                else
                {
                    // For any other user type, no flags are set and no lists or grid are bound;
                    // the message label is only made visible through its style.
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
    /// Sends the session's user name and password, with the menu name "SetResultPublishDate", to
    /// USP_login under the Identity "CheckPermission". It copies the five flag columns into
    /// ViewState as text. Callers compare them with the exact string "True", so any other value
    /// denies that right.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient objTrans = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dtb = new DataTable("Master");
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "SetResultPublishDate");

            dtb = objTrans.GetTable("USP_login", ht);

            // Only the first returned row is used, even if the procedure returns several.
            if (dtb.Rows.Count > 0)
            {
                ViewState["UADD"] = dtb.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dtb.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dtb.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dtb.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dtb.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            objTrans = null;
            ht = null;
            dtb = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            // The exception text is HTML-encoded before it goes into the label, so markup in the
            // message is shown as text.
            lblContentMessage.Text = HttpUtility.HtmlEncode(ex.Message);
        }
    }
    #region Fill ddl
    /// <summary>
    /// Fills ddlterm with the "Bindterm" result: termname as the visible text and ID as the value.
    /// It hides lblmsg first. Failures show up as a browser alert through ShowMessage and are not
    /// thrown to the caller.
    /// </summary>
    private void BindExamClassGroupID()
    {
        lblmsg.Style.Add("display", "none");
        try
        {
            SmsServicesClient objTrans = new SmsServicesClient();
            Hashtable HT = new Hashtable();

            DataTable dtbl = new DataTable("Master");
            HT.Add("Identity", "Bindterm");
            dtbl = objTrans.GetTable("USP_mstExampublishdate", HT);
            ddlterm.DataTextField = "termname";
            ddlterm.DataValueField = "ID";
            ddlterm.DataSource = dtbl;
            ddlterm.DataBind();
            objTrans = null;
            HT = null;
            dtbl = null;
        }
        catch (Exception exe)
        {
            ShowMessage(exe.Message);
        }
    }
    #endregion
    /// <summary>
    /// Has no try/catch, so service or conversion errors go to the caller: Page_Load or the
    /// dropdown handler.
    /// </summary>
    private void BindGridExamGroupClass()
    {
        SmsServicesClient objTrans = new SmsServicesClient();
        Hashtable HT = new Hashtable();
        DataTable dtbl = new DataTable("Designation");
        HT.Add("Identity", "BindClass");
        HT.Add("BranchID", ddlBranch.SelectedValue);

        // The term value is converted to int before it is sent, so a selected value that is not a
        // number throws a FormatException here.
        HT.Add("termID", Convert.ToInt32(ddlterm.SelectedValue));
        HT.Add("FY", Session["FY"]);
        dtbl = objTrans.GetTable("USP_mstExampublishdate", HT);

        if (dtbl.Rows.Count > 0)
        {
            GridExamGroupClass.DataSource = dtbl;
            GridExamGroupClass.DataBind();
        }
        else
        {
            // Binding null with no rows leaves the grid in its empty state instead of showing the
            // rows of the earlier branch or term.
            GridExamGroupClass.DataSource = null;
            GridExamGroupClass.DataBind();
        }
    }

    /// <summary>
    /// JavaScriptStringEncode escapes quotes and line breaks, so the message cannot end the
    /// single-quoted alert string early. Every call uses the key "Confirmation", and ScriptManager
    /// keeps only the first script registered under a given type and key in one request.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string str;
        str = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", str, true);
    }

    #region after submit button click
    /// <summary>
    /// Inserts need the UADD flag to be exactly "True", as set in Page_Load.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "block");
        if (ViewState["UADD"].ToString() == "True")
        {
            // Every saved publish row of the branch for this term and financial year is deleted just
            // before the first checked row is inserted, so after a save only the rows checked in the
            // grid remain. With no row checked nothing is deleted.
            // If an insert fails partway, the earlier delete is not undone.
            try
            {
                bool check = false;
                int result = 0;
                foreach (GridViewRow gvrow in GridExamGroupClass.Rows)
                {
                    CheckBox chbox = (CheckBox)gvrow.FindControl("ChkChild");
                    if (chbox.Checked)
                    {
                        if (check == false)
                        {
                            DeleteAllClass();
                        }
                        check = true;
                        SmsServicesClient trans = new SmsServicesClient();
                        Hashtable ht = new Hashtable();
                        ht.Add("Identity", "Insert");
                        ht.Add("FY", Session["FY"]);
                        ht.Add("BranchID", ddlBranch.SelectedValue);
                        // The class and section come from the second and third data-key values of
                        // the row, so the order of the grid's DataKeyNames must match these
                        // indexes.
                        ht.Add("ClassID", Convert.ToInt32(GridExamGroupClass.DataKeys[gvrow.RowIndex].Values[1].ToString()));
                        ht.Add("SectionId", Convert.ToInt32(GridExamGroupClass.DataKeys[gvrow.RowIndex].Values[2].ToString()));
                        ht.Add("TermID", Convert.ToInt32(ddlterm.SelectedValue));
                        result = trans.GetExecuteQuery("[USP_mstExampublishdate]", ht);
                        trans = null;
                        ht = null;
                    }
                }
                // result holds only the last insert's return value. For example, with three
                // checked rows returning 1, 1 and 0, the page says "not saved" even though two
                // rows were inserted. With no row checked, result stays 0, so the "not saved" box
                // appears together with the alert.
                if (result > 0)
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale2' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error2' class='well'><h4> Record not Saved .</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                if (check == false)
                {
                    ShowMessage("Atleast one Class must be selected");
                }
            }
            catch (Exception ex)
            {
                lblmsg.Text = HttpUtility.HtmlEncode(ex.Message);
            }
        }
        else
        {
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error2' class='well'><h4>Permission Denied..</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    #endregion

    /// <summary>
    /// Deletes by the same term, financial year and branch as the grid query, with no class or
    /// section filter. It has no try/catch, so a failure here goes to btnSave_Click's catch before
    /// any insert runs.
    /// </summary>
    private void DeleteAllClass()
    {
        SmsServicesClient objTrans = new SmsServicesClient();
        Hashtable HT = new Hashtable();
        HT.Add("Identity", "Delete");
        HT.Add("termID", Convert.ToInt32(ddlterm.SelectedValue));
        HT.Add("FY", Session["FY"]);
        HT.Add("BranchID", ddlBranch.SelectedValue);
        objTrans.GetExecuteQuery("USP_mstExampublishdate", HT);
    }
    #region after dropdown changes
    /// <summary>
    /// Only clears the message text; the grid is not rebound.
    /// </summary>
    protected void ddlExamClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblmsg.Text = string.Empty;
    }

    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblmsg.Text = string.Empty;
        BindGridExamGroupClass();
    }
    #endregion
    /// <summary>
    /// Differs from ddlBranch_SelectedIndexChanged only in hiding lblmsg through its style instead
    /// of clearing its text.
    /// </summary>
    protected void ddlbranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "none");
        BindGridExamGroupClass();
    }

    /// <summary>
    /// Binds ddlBranch to ShortCode as the text and ID as the value for the session's financial
    /// year. When no rows come back, the list is left as it was.
    /// </summary>
    private void ddlBindBranch()
    {
        try
        {
            SmsServicesClient objTrans = new SmsServicesClient();
            Hashtable HT = new Hashtable();

            DataTable dtbl = new DataTable("Master");
            HT.Add("Identity", "BindBranch");
            HT.Add("FY", Session["FY"]);
            dtbl = objTrans.GetTable("USP_mstExampublishdate", HT);
            if (dtbl.Rows.Count > 0)
            {
                dtbl.NewRow();
                ddlBranch.DataSource = dtbl;
                ddlBranch.DataTextField = "ShortCode";
                ddlBranch.DataValueField = "ID";
                ddlBranch.DataBind();
                objTrans = null;
                HT = null;
                dtbl = null;
            }
        }
        catch (Exception exe)
        {
            ShowMessage(exe.Message);
        }
    }
    /// <summary>
    /// Rebinds the grid for the new term but leaves lblmsg as it is.
    /// </summary>
    protected void ddlterm_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindGridExamGroupClass();
    }
}
