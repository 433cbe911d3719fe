/*
 * Lists, adds, edits and deletes result publish dates for exam terms, each tied to a branch, a
 * class and the session's financial year. Every data call goes through the web service client to
 * USP_mstExamTermResultPublish or USP_login, with an "Identity" entry in the Hashtable naming the
 * operation. Permission flags UADD, UEDIT, UDELETE, UPRINT and UVIEW are put in ViewState on first
 * load, and the action handlers read them later. The grid is filtered by ddlbranchid and
 * ddlclassid and paged through ViewState "PageNumber", ViewState "CountRecord" and txtPageNo.
 * Adding and editing use a popup made of the light and fade panels, and the Save button's text
 * decides between insert and update.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

public partial class Exam_ExamTermResultPublish : System.Web.UI.Page
{
    /// <summary>
    /// Work happens only on the first GET with a logged-in user, and postbacks rely on what
    /// ViewState and the controls already hold. The bind order matters: BindBranch must fill both
    /// branch lists before Bindclassid and Bindclass read their selected values, and
    /// BindGridresultDate reads the filter lists that those calls fill.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        if (Session["Userid"] != null)
        {

            if (!IsPostBack)
            {
                ViewState["PageNumber"] = 1;
                // Admins get every flag set to "True" without asking the service. A user type
                // other than ADMIN or USER gets no flags and no binding.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    BindBranch();
                    BindTerm();
                    Bindclassid();
                    Bindclass();
                    BindGridresultDate();

                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    // CheckPermission always sets UVIEW. If the service call throws, UVIEW is
                    // set to "False".
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        BindTerm();
                        Bindclassid();
                        Bindclass();
                        BindGridresultDate();

                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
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
    /// For Checking Permission of Logged in User
    /// </summary>
    private void CheckPermission()
    {

        // Asks USP_login for this user's rights on the "SetResultPublishDate" menu, sending the
        // user name and password held in Session.
        try
        {


            WebService.SmsServicesClient smsclient = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "SetResultPublishDate");
            dt = smsclient.GetTable("USP_login", ht);
            // Only the first row is read. With no row, every flag is "False", so the user sees the
            // Permission Denied message.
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
            smsclient = null;
            ht = null;
            dt = null;
        }

        catch (Exception ex)
        {
            lblContentMessage.Text = ex.Message;
            ViewState["UVIEW"] = "False";
        }
    }

    /// <summary>
    /// Opens the popup in add mode. clear() puts the Save button back to "Save", so btnSave_Click
    /// inserts instead of updating.
    /// </summary>
    protected void btnADD_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            lblContentMessage.Style.Add("display", "none");
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            clear();
        }
        else
        {
            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Resets the popup form. BindBranch also rebinds ddlbranchid, the grid's branch filter, back
    /// to its first entry, but the grid itself is not reloaded here. Bindclass runs after
    /// BindBranch so the class list matches the branch that is now selected.
    /// </summary>
    private void clear()
    {
        lblContentMessage.Style.Add("display", "none");
        ddlBranch.Enabled = true;
        BindBranch();
        BindTerm();
        Bindclass();
        txtResultpubDate.Text = "";
        btnSave.Text = "Save";
    }

    /// <summary>
    /// Bind Result Publish Date
    /// </summary>
    private void BindGridresultDate()
    {
        
        // Loads one page of the grid for the selected filter branch, filter class and financial
        // year. A failure is shown through ShowMessage.
        try
        {
            lblContentMessage.Style.Add("display", "none");
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable hash = new Hashtable();
            DataTable dt = new DataTable();
            hash.Add("BranchID", ddlbranchid.SelectedValue);
            hash.Add("classID", ddlclassid.SelectedValue); 
            hash.Add("FY", Session["FY"]);
            hash.Add("Identity", "BindResultDate");
            // A typed page number wins over ViewState "PageNumber". That is why the paging and
            // filter handlers clear txtPageNo before rebinding. Text that is not a number throws a
            // FormatException here, which the catch reports.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                hash.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                hash.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            dt = client.GetTable("USP_mstExamTermResultPublish", hash);
            if (dt.Rows.Count > 0)
            {
                GridExamPublishDate.DataSource = dt;
                GridExamPublishDate.DataBind();
                // Every returned row carries the total match count in its "count" column, so row 0
                // is enough. The total is kept in "CountRecord" for btnGrdGO_Click and
                // btnNext_Click.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                GridExamPublishDate.DataSource = null;
                GridExamPublishDate.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            client = null;
            hash = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblTermmsg.Text = string.Empty;
        lblTermmsg.Style.Add("display", "none");
    }

    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Shows the popup and hides the term message. No record is loaded here.
        string commandArg = e.CommandArgument.ToString();
        light.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        lblTermmsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Jumps to the typed page if it exists, counting 10 rows per page. For example, 25 records
    /// give 25 / 10 = 2.5, rounded up to 3 pages, so 3 is accepted and 4 is ignored without a
    /// message. Text that is not a number throws, and the catch puts the message in lblTermmsg.
    /// </summary>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double pages = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double pageCount = Math.Ceiling(pages);
                if (pageCount >= Convert.ToInt32(txtPageNo.Text))
                {

                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindGridresultDate();

                }
            }
            else
            {
                lblContentMessage.Style.Add("display", "block");
                lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblTermmsg.Text = ex.Message;
        }
    }



    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblTermmsg.Style.Add("display", "none");
        try
        {
            // The text box is cleared so that BindGridresultDate takes the page from ViewState
            // instead of the typed number.
            txtPageNo.Text = string.Empty;

            // Page 1 is the floor. Clicking on the first page does nothing.
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {

                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindGridresultDate();
            }
        }
        catch (Exception ex)
        {
            lblTermmsg.Text = ex.Message;
        }
    }

    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;

            // Another page exists only when CountRecord / PageNumber, rounded up, is above 10,
            // which is the same as CountRecord > 10 × PageNumber. With 25 records on page 2, 12.5
            // rounds to 13, so the grid moves to page 3. On page 3, 25 / 3 ≈ 8.33 rounds to 9, so
            // it stops. With 20 records on page 2 the result is exactly 10, so it stops.
            double recordsPerPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);
            if (roundedRecordsPerPage > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindGridresultDate();
            }
        }
        catch (Exception ex)
        {
            lblTermmsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// The grid's row buttons use the command names "Edits" and "Deletes", and their
    /// CommandArgument must be the record ID as an integer.
    /// </summary>
    protected void GridExamPublishDate_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            if (ViewState["UEDIT"].ToString() == "True")
            {
                lblTermmsg.Style.Add("display", "none");
                string commandArg = e.CommandArgument.ToString();
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                GetData(Convert.ToInt32(commandArg));
            }
            else
            {

                lblContentMessage.Style.Add("Display", "block");
                lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
        }
        else if (e.CommandName == "Deletes")
        {


            if (ViewState["UDELETE"].ToString() == "True")
            {
                lblTermmsg.Style.Add("display", "block");
                string commandArg = e.CommandArgument.ToString();
                // Delete has no try block of its own, so its service or conversion errors are
                // caught here and shown as an alert.
                try
                {
                    Delete(Convert.ToInt32(commandArg));
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }

            }
            else
            {

                lblContentMessage.Style.Add("Display", "block");
                lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";


            }

        }

    }

    /// <summary>
    /// Fills the popup with one record and switches it to update mode. btnSave_Click reads "Update"
    /// and lblID to send the update. If no row comes back, the form is left as it was.
    /// </summary>
    private void GetData(int ID)
    {
        lblTermmsg.Style.Add("display", "none");
        try
        {


            WebService.SmsServicesClient smsclient = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "GetData");
            ht.Add("ID", ID);
            dt = smsclient.GetTable("USP_mstExamTermResultPublish", ht);
            if (dt.Rows.Count > 0)
            {
                btnSave.Text = "Update";
                lblID.Text = dt.Rows[0]["ID"].ToString();
                // Setting SelectedValue throws if the stored value is not in the list. The class
                // list is rebound for this record's branch before its class is selected.
                ddlBranch.SelectedValue = dt.Rows[0]["branchid"].ToString();
                Bindclass();
                ddlClass.SelectedValue = dt.Rows[0]["classid"].ToString();
                // ddlTermname uses the term name as its value, so the stored term name selects the
                // matching item directly.
                ddlTermname.SelectedValue = dt.Rows[0]["TermName"].ToString();
                txtResultpubDate.Text = Convert.ToString(dt.Rows[0]["ResultpublishDate"]);
                // The branch is locked because the update call sends no BranchID, so changing it
                // here would have no effect.
                ddlBranch.Enabled = false;
            }

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// A positive count from GetExecuteQuery is taken as success and reloads the current grid page.
    /// Anything else shows "Record Not Deleted".
    /// </summary>
    private void Delete(int ID)
    {
        lblTermmsg.Style.Add("display", "block");
        WebService.SmsServicesClient smsclient = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();

        ht.Add("Identity", "Delete");
        ht.Add("ID", ID);
        Int32 result = smsclient.GetExecuteQuery("USP_mstExamTermResultPublish", ht);
        if (result > 0)
        {
            BindGridresultDate();


            lblContentMessage.Style.Add("display", "block");
            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button                        class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

        }
        else
        {
            lblContentMessage.Style.Add("display", "block");
            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Not Deleted</h4><button                        class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }


    /// <summary>
    /// Shows msg in a browser alert. JavaScriptStringEncode escapes quotes and line breaks so the
    /// message cannot end the script string early. Registering through ScriptManager lets the
    /// script run after partial postbacks too. Because the key "Confirmation" is fixed, only the
    /// first message of a request is registered.
    /// </summary>
    private void ShowMessage(string msg)
    {
        lblTermmsg.Style.Add("display", "none");
        string myScript = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", myScript, true);

    }

    /// <summary>
    /// The same branch table fills both the popup's ddlBranch and the grid filter ddlbranchid. No
    /// "Select" row is added, so the first branch starts out selected in each list.
    /// </summary>
    private void BindBranch()
    {
        lblContentMessage.Style.Add("display", "none");
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable hash = new Hashtable();
            DataTable dt = new DataTable();
            hash.Add("Identity", "BindBranch");
            hash.Add("FY", Session["FY"]);
            dt = client.GetTable("USP_mstExamTermResultPublish", hash);

            ddlBranch.DataSource = dt;
            ddlBranch.DataTextField = "shortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataBind();

            ddlbranchid.DataSource = dt;
            ddlbranchid.DataTextField = "shortCode";
            ddlbranchid.DataValueField = "ID";
            ddlbranchid.DataBind();

            client = null;
            hash = null;
            dt = null;

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Fills the popup's class list for the branch chosen in ddlBranch. A "Select" entry with value
    /// "0" is placed first, so a branch with no classes still gives a list with one item.
    /// </summary>
    private void Bindclass()
    {
        try
        {

            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable hash = new Hashtable();
            DataTable dt = new DataTable();
            hash.Add("Identity", "Bindclass");
            hash.Add("BranchID", ddlBranch.SelectedValue);
            dt = client.GetTable("USP_mstExamTermResultPublish", hash);

            DataRow dr = dt.NewRow();
            dr["clASS"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlClass.DataSource = dt;
            ddlClass.DataTextField = "clASS";
            ddlClass.DataValueField = "ID";
            ddlClass.DataBind();


        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Same lookup as Bindclass, but keyed on the grid filter branch and filling the grid filter
    /// ddlclassid. Its "0" entry is what BindGridresultDate sends when no class is chosen.
    /// </summary>
    private void Bindclassid()
    {
        try
        {

            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable hash = new Hashtable();
            DataTable dt = new DataTable();
            hash.Add("Identity", "Bindclass");
            hash.Add("BranchID", ddlbranchid.SelectedValue);

            dt = client.GetTable("USP_mstExamTermResultPublish", hash);
            DataRow dr = dt.NewRow();
            dr["clASS"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlclassid.DataSource = dt;
            ddlclassid.DataTextField = "clASS";
            ddlclassid.DataValueField = "ID";
            ddlclassid.DataBind();


        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// The value field is "Termname", not "ID", so the placeholder's value is "Select". The "0" put
    /// into ID never reaches the list.
    /// </summary>
    private void BindTerm()
    {
        lblContentMessage.Style.Add("display", "none");
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable hash = new Hashtable();
            DataTable dt = new DataTable();
            hash.Add("Identity", "Bindterm");
            dt = client.GetTable("USP_mstExamTermResultPublish", hash);

            DataRow dr = dt.NewRow();
            dr["Termname"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlTermname.DataSource = dt;
            ddlTermname.DataTextField = "Termname";
            ddlTermname.DataValueField = "Termname";
            ddlTermname.DataBind();




        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }



    /// <summary>
    /// Keeps the popup's class list in step with its branch.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblTermmsg.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
        Bindclass();
    }

    protected void ddltermname_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblTermmsg.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
    }

    protected void ddlClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblTermmsg.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
    }

    protected void ddlSection_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblTermmsg.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
    }

    /// <summary>
    /// The button text chooses between insert and update. If the matching permission flag is not
    /// "True", nothing is sent and no message appears.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {

        lblContentMessage.Style.Add("display", "none");
        try
        {
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                lblTermmsg.Style.Add("display", "block");
                WebService.SmsServicesClient client = new WebService.SmsServicesClient();
                Hashtable hash = new Hashtable();
                DataTable dt = new DataTable();
                // An insert sends the branch, the term name taken from the selected item's text,
                // the class, the financial year and the date text as typed but trimmed. No date
                // parsing is done here.
                hash.Add("Identity", "insert");
                hash.Add("BranchID", ddlBranch.SelectedValue);
                hash.Add("TermName", ddlTermname.SelectedItem.Text);
                hash.Add("classID", ddlClass.SelectedValue);
                hash.Add("FY", Session["FY"]);
                hash.Add("ResultPublishDate", txtResultpubDate.Text.Trim());
                Int32 res = client.GetExecuteQuery("USP_mstExamTermResultPublish", hash);
                if (res > 0)
                {
                    lblTermmsg.Style.Add("display", "block");

                    lblTermmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record save Successfully</h4><button                        class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindGridresultDate();
                   
                }
                else
                {
                    lblTermmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record not saved</h4><button                        class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblTermmsg.Style.Add("display", "block");
                WebService.SmsServicesClient client1 = new WebService.SmsServicesClient();
                Hashtable hash1 = new Hashtable();
                DataTable dt1 = new DataTable();
                // An update sends only the ID held in lblID with the term, class and date. The
                // branch and financial year stay as stored.
                hash1.Add("Identity", "Update");
                hash1.Add("TermName", ddlTermname.SelectedItem.Text);
                hash1.Add("ID", lblID.Text);
                hash1.Add("classID", ddlClass.SelectedValue);
                hash1.Add("ResultPublishDate", txtResultpubDate.Text.Trim());
                Int32 res1 = client1.GetExecuteQuery("USP_mstExamTermResultPublish", hash1);
                if (res1 > 0)
                {
                    BindGridresultDate();
                    lblTermmsg.Style.Add("display", "block");
                    
                    
                    lblTermmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record updated Successfully</h4><button                        class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    
                }
                else
                {
                    lblTermmsg.Style.Add("display", "block");

                    lblTermmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record not Updated</h4><button                        class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                }
            }

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }



    /// <summary>
    /// Clears the message and sets the popup back to a blank "Save" form.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        lblTermmsg.Style.Add("display", "none");
        clear();
    }

    /// <summary>
    /// Changing the filter branch reloads its class list and returns to page 1. txtPageNo is
    /// cleared because BindGridresultDate would otherwise use the typed page.
    /// </summary>
    protected void ddlbranchid_SelectedIndexChanged(object sender, EventArgs e)
    {
        Bindclassid();
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGridresultDate();
    }
    /// <summary>
    /// A new class filter starts again from page 1 for the same reason.
    /// </summary>
    protected void ddlclassid_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGridresultDate();
    }

    /// <summary>
    /// Rebinds with the current page number, without going back to page 1.
    /// </summary>
    protected void ddlsectionid_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindGridresultDate();
    }
}
