/*
 * Lets a user assign class and section rows to an exam group for the session's financial year and
 * a chosen branch, and copy a year's assignments into another year. On first load, Page_Load fills
 * the ViewState permission flags, then binds the branch list, the exam group list, the class grid
 * and the two year labels. That order matters: the group list and the grid read
 * ddlBranch.SelectedValue, and the grid also reads ddlExamClass.SelectedValue. Every data call
 * goes through SmsServicesClient with a Hashtable of parameters, and its Identity entry names the
 * action. Saving clears the group's stored classes before inserting the checked grid rows.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebService;

public partial class Exam_ExamClassGroup : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a UserId in session, the browser is sent to the login page, and passing true
        // ends the current response there.
        if (Session["UserId"] != null)
        {
            // Permissions and lists are set only on the first request. Postbacks rely on ViewState
            // to keep the flags and the bound controls.
            if (!IsPostBack)
            {
                ViewState["PageNumber"] = 1;
                // ADMIN gets every flag set to "True" without a lookup. Other handlers compare
                // these flags against the exact string "True".
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    ddlBindBranch();
                    BindExamClassGroupID();
                    BindGridExamGroupClass();
                    BindData();
                    BindData1();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // For USER, the flags come from the login procedure. If UVIEW is not "True",
                    // the content panel is hidden and no lists are bound.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        ddlBindBranch();
                        BindExamClassGroupID();
                        BindGridExamGroupClass();
                        BindData();
                        BindData1();
                    }
                    else
                    {
                        AllContent.Visible = false;
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                else
                {
                    // Any other user type only sees the denial message, and AllContent keeps
                    // whatever visibility the markup gives it.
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
    /// Loads the add, delete, edit, print and view rights for the "Exam Group Class" menu, using
    /// the session's user name and password, and stores them in ViewState as strings.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient objSmsServices = new SmsServicesClient(); Hashtable objHashTable = new Hashtable();
            System.Data.DataTable objdt = new System.Data.DataTable();
            objHashTable.Add("Identity", "CheckPermission");

            objHashTable.Add("UserName", Session["UserName"]);
            objHashTable.Add("Password", Session["Password"]);
            objHashTable.Add("MenuName", "Exam Group Class");
            objdt = objSmsServices.GetTable("USP_login", objHashTable);
            // Only the first returned row is read. With no row, or on any exception, every flag
            // becomes "False", so the user is treated as having no rights.
            if (objdt.Rows.Count > 0)
            {
                ViewState["UADD"] = objdt.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = objdt.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = objdt.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = objdt.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = objdt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            objSmsServices = null;
            objHashTable = null;
            objdt = null;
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
    /// Fills the exam group dropdown for the selected branch and financial year.
    /// </summary>
    private void BindExamClassGroupID()
    {
        lblmsg.Style.Add("display", "none");
        try
        {
            SmsServicesClient objSmsServices = new SmsServicesClient(); Hashtable objHashTable = new Hashtable();
            DataTable objdt = new DataTable();
            objHashTable.Add("FY", Session["FY"]);
            objHashTable.Add("FYID", Session["ID"]);
            objHashTable.Add("BranchID", ddlBranch.SelectedValue);
            objHashTable.Add("Identity", "BindExamClassGroup");
            objdt = objSmsServices.GetTable("USP_mstExamClassGroup", objHashTable);
            // A "Select" entry with ID 0 is put first, so right after binding the selected value
            // is 0. The grid is then loaded with ExamGroupID 0 until the user picks a group.
            DataRow dr = objdt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            objdt.Rows.InsertAt(dr, 0);
            ddlExamClass.DataTextField = "FullName";
            ddlExamClass.DataValueField = "ID";
            ddlExamClass.DataSource = objdt;
            ddlExamClass.DataBind();
            objSmsServices = null;
            objHashTable = null;
            objdt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Loads the class/section rows for the selected branch and exam group into the grid and shows
    /// how many rows came back. It has no try block, so a failed call or a non-numeric group value
    /// propagates to the caller.
    /// </summary>
    private void BindGridExamGroupClass()
    {
        SmsServicesClient objSmsServices = new SmsServicesClient();
        Hashtable objHashTable = new Hashtable();
        DataTable objdt = new DataTable();
        objHashTable.Add("Identity", "BindClass");
        objHashTable.Add("BranchID", ddlBranch.SelectedValue);
        objHashTable.Add("ExamGroupID", Convert.ToInt32(ddlExamClass.SelectedValue));
        objHashTable.Add("FY", Session["FY"]);
        objHashTable.Add("FYID", Session["ID"]);
        objdt = objSmsServices.GetTable("USP_mstExamClassGroup", objHashTable);
        if (objdt.Rows.Count > 0)
        {
            GridExamGroupClass.DataSource = objdt;
            GridExamGroupClass.DataBind();
        }
        else
        {
            // Binding null clears any rows left from an earlier selection, and the record count
            // then shows 0.
            GridExamGroupClass.DataSource = null;
            GridExamGroupClass.DataBind();
        }
        lblRecordCount.Text = objdt.Rows.Count.ToString();
    }

    /// <summary>
    /// JavaScriptStringEncode escapes quotes and line breaks so the message can sit inside the
    /// single-quoted alert literal. Every call uses the key "Confirmation", so only one such script
    /// is registered per request.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string popupScript = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", popupScript, true);
    }

    /// <summary>
    /// Replaces the selected exam group's class list with the rows checked in the grid. It needs
    /// the add right.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "block");
        if (ViewState["UADD"].ToString() == "True")
        {
            try
            {
                bool flg = false;
                bool failed = false;
                int result = 0;
                foreach (GridViewRow gr in GridExamGroupClass.Rows)
                {
                    CheckBox ChkChild = (CheckBox)gr.FindControl("ChkChild");
                    if (ChkChild.Checked)
                    {
                        // flg makes DeleteAllClass run once, just before the first checked row is
                        // inserted. If no row is checked, nothing is deleted.
                        if (!flg)
                        {
                            DeleteAllClass();
                        }
                        flg = true;
                        SmsServicesClient objSmsServices = new SmsServicesClient();
                        Hashtable objHashTable = new Hashtable();
                        objHashTable.Add("Identity", "Insert");
                        objHashTable.Add("FY", Session["FY"]);
                        objHashTable.Add("FYID", Session["ID"]);
                        objHashTable.Add("BranchID", ddlBranch.SelectedValue);
                        // DataKeys index 1 is read as ClassID and index 2 as SectionId. These must
                        // match the order of the grid's DataKeyNames.
                        objHashTable.Add("ClassID", Convert.ToInt32(GridExamGroupClass.DataKeys[gr.RowIndex].Values[1].ToString()));
                        objHashTable.Add("SectionId", Convert.ToInt32(GridExamGroupClass.DataKeys[gr.RowIndex].Values[2].ToString()));
                        objHashTable.Add("ExamGroupID", Convert.ToInt32(ddlExamClass.SelectedValue));
                        result = objSmsServices.GetExecuteQuery("USP_mstExamClassGroup", objHashTable);
                        // result keeps only the last insert's return value, while failed records
                        // whether any insert returned zero or less.
                        if (result <= 0)
                        {
                            failed = true;
                        }
                        objSmsServices = null;
                        objHashTable = null;
                    }
                }
                // Success needs both a positive last result and no failed insert. For example, if
                // the second of three inserts returns 0, the error text is shown even though the
                // others succeeded.
                if (result > 0 && !failed)
                {
                    BindGridExamGroupClass();
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale2' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error2' class='well'><h4> Class/Section Exist in Another Exam Group .</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                // With no row checked, result stays 0, so the error text above is set and this
                // alert is also shown.
                if (flg == false)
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
    /// Removes every class assignment of the selected exam group for the session's financial year.
    /// It is called from btnSave_Click before the new rows are inserted, and its return value is
    /// not checked.
    /// </summary>
    private void DeleteAllClass()
    {
        SmsServicesClient objSmsServices = new SmsServicesClient();
        Hashtable objHashTable = new Hashtable();
        objHashTable.Add("Identity", "Delete");
        objHashTable.Add("ExamGroupID", Convert.ToInt32(ddlExamClass.SelectedValue));
        objHashTable.Add("FY", Session["FY"]);
        objHashTable.Add("FYID", Session["ID"]);
        objSmsServices.GetExecuteQuery("USP_mstExamClassGroup", objHashTable);
    }

    /// <summary>
    /// Changing the group clears the last save message and reloads the grid for the new group.
    /// </summary>
    protected void ddlExamClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblmsg.Text = string.Empty;
        BindGridExamGroupClass();
    }

    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblmsg.Text = string.Empty;
        BindGridExamGroupClass();
    }

    /// <summary>
    /// This handler reloads the grid before rebinding the group list, so the grid is built from the
    /// group value selected before the list is refilled.
    /// </summary>
    protected void ddlbranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "none");
        BindGridExamGroupClass();
        BindExamClassGroupID();
    }

    /// <summary>
    /// Fills the branch dropdown with ShortCode as text and ID as value. If no rows return, the
    /// dropdown is left as it was.
    /// </summary>
    private void ddlBindBranch()
    {
        try
        {
            SmsServicesClient objSmsServices = new SmsServicesClient();
            Hashtable objHashTable = new Hashtable();
            DataTable objdt = new DataTable();
            objHashTable.Add("Identity", "BindBranch");
            objHashTable.Add("FY", Session["FY"]);
            objHashTable.Add("FYID", Session["ID"]);
            objdt = objSmsServices.GetTable("USP_mstExamClassGroup", objHashTable);
            if (objdt.Rows.Count > 0)
            {
                ddlBranch.DataSource = objdt;
                ddlBranch.DataTextField = "ShortCode";
                ddlBranch.DataValueField = "ID";
                ddlBranch.DataBind();
                objSmsServices = null;
                objHashTable = null;
                objdt = null;
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Opens the copy popup by showing light1 and the fade layer, after checking the add right. It
    /// also resets the copy buttons through referesh.
    /// </summary>
    protected void btnCOPY_Click(object sender, EventArgs e)
    {
        lblmsg.Style.Add("Display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
            SmsServicesClient objSmsServices = new SmsServicesClient();
            Hashtable objHashtable = new Hashtable();
            objHashtable.Add("FY", Session["FY"]);
            // This call sends only FY, and the hiding of lblmsg that follows has the same effect
            // whatever the result.
            int result = objSmsServices.GetExecuteQuery("USP_mstExamClassGroup", objHashtable);
            if (result > 0)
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
    /// Puts both copy buttons back to the text "Copy", which btnCOPY1_Click checks before copying,
    /// and re-enables the branch dropdown.
    /// </summary>
    private void referesh()
    {
        lblmsg.Style.Add("Display", "none");
        lblContentMessage.Text = "";
        btnCOPY1.Text = "Copy";
        btnCOPY.Text = "Copy";
        ddlBranch.Enabled = true;
    }

    /// <summary>
    /// Runs the copy between the two years shown in the popup, only when the button reads "Copy"
    /// and the add right is "True".
    /// </summary>
    protected void btnCOPY1_Click(object sender, EventArgs e)
    {
        lblContentMessage.Text = "";
        lblmsg.Style.Add("display", "block");
        try
        {
            if (btnCOPY1.Text == "Copy" && ViewState["UADD"].ToString() == "True")
            {
                SmsServicesClient objSmsServices = new SmsServicesClient();
                Hashtable objHashtable = new Hashtable();
                // FY12 carries the session year from lblfy1, and FY carries the year before it
                // from lblfy, both set by BindData1 and BindData on first load.
                objHashtable.Add("FY12", lblfy1.Text);
                objHashtable.Add("FY", lblfy.Text);
                objHashtable.Add("Identity", "ExamGroupClassCopy");
                int result = objSmsServices.GetExecuteQuery("USP_mstExamClassGroup", objHashtable);
                // A positive return shows the success text and anything else shows the not-copied
                // text. Any exception is swallowed, so the user sees no message.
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
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Closes the copy popup by hiding the panel, the fade layer and the message label.
    /// </summary>
    protected void imgClose_Click1(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Text = "";
        light1.Style.Add("Display", "none");
        lblmsg.Style.Add("display", "none");
        fade.Style.Add("display", "none");
    }

    /// <summary>
    /// Works out the financial year just before the session's "From-To" year and puts it in lblfy.
    /// For example, "10-11" splits into 10 and 11, and each is reduced by one to give "9-10".
    /// </summary>
    private void BindData()
    {
        try
        {
            string year = Session["FY"].ToString();
            string[] parts = year.Split('-');
            // If the session value has no '-', parts[1] throws, and the empty catch leaves lblfy
            // unchanged. A non-numeric part fails the same way at Convert.ToInt32.
            string From = parts[0];
            string To = parts[1];
            int previousFirstYear = Convert.ToInt32(From) - 1;
            int previousLastYear = Convert.ToInt32(To) - 1;
            string FY = previousFirstYear + "-" + previousLastYear;
            lblfy.Text = FY;
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Shows the session's financial year in lblfy1, the other year that the copy uses. A missing
    /// session value leaves the label as it was.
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
}
