/*
 * Maintains a list of feedback questions: it shows them in a paged grid filtered by class and
 * section, and lets the user add, edit, delete and print them through a popup form. Every data
 * call goes through a web service client, passing a Hashtable whose "Identity" entry picks the
 * operation inside the named stored procedure. Page_Load turns the session role into five
 * permission flags, stored in ViewState as the strings "True" or "False", and every handler checks
 * them by exact string match. The popup's button text picks insert or update. The record being
 * edited is kept in ViewState["ID"], and paging state is kept in ViewState["PageNumber"] and
 * ViewState["CountRecord"].
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections;
using System.Data.SqlClient;

public partial class Masters_Event : System.Web.UI.Page
{
    /// <summary>
    /// Only the first GET sets the flags and binds the lists. Postbacks rely on ViewState and
    /// control state to carry them, so later handlers assume one of the role branches below has
    /// already run.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // With no UserID in session the request is sent to the login page, and passing true ends
        // the response there.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {

                // Paging starts on page 1; grdShowEventDetails falls back to this value whenever
                // the page box is empty or "0".
                ViewState["PageNumber"] = 1;
                // ADMIN gets every flag set to "True" without asking the service. USER gets its
                // flags from CheckPermission. Any other role leaves the flags unset and binds
                // nothing.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    // BindClass runs before the grid load, because grdShowEventDetails reads
                    // ddlClass and ddlSection. On first load that gives the placeholder "0" and an
                    // empty section value.
                    AllContent.Visible = true;
                    BindClass();
                    grdShowEventDetails();
                    BindGroup();
                    lblErrorMsg.Text = string.Empty;
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission must run before the UVIEW test, since it is what writes that
                    // flag for non-admin users.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindClass();
                        grdShowEventDetails();

                        BindGroup();
                        lblErrorMsg.Text = string.Empty;
                    }
                    else
                    {
                         lblContentMessage.Text= "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Fetches the current user's rights for the "Student FeedBack" menu from USP_login and copies
    /// them into the five ViewState flags as strings.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objclient = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Student FeedBack");
            dt = objclient.GetTable("USP_login", ht);
            // Only the first returned row counts. If no row comes back, or the call throws, every
            // flag becomes "False", so the user is shown the denial message.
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
            objclient = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            // The exception text is kept in lblErrorMsg so the reason for the denial can be seen
            // on the page.
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills ddlClass with the classes returned for the session's user and FY, and puts a "Select"
    /// placeholder with value "0" first.
    /// </summary>
    private void BindClass()
    {
        try
        {
            WebService.SmsServicesClient objNew = new WebService.SmsServicesClient();
            Hashtable htBind = new Hashtable();
            DataTable dtBind = new DataTable();
            htBind.Add("Identity", "BindFeedbackClass");
            htBind.Add("UserID", Session["UserID"].ToString());
            htBind.Add("FY", Session["FY"].ToString());
            dtBind = objNew.GetTable("USP_masterBindData", htBind);
            // The new row takes the returned table's schema, so that table must have FullName and
            // ClassID columns. Otherwise the assignment throws and the catch shows the message as
            // a browser alert.
            DataRow drnew = dtBind.NewRow();
            drnew["FullName"] = "Select";
            drnew["ClassID"] = "0";
            dtBind.Rows.InsertAt(drnew, 0);
            ddlClass.DataSource = dtBind;
            ddlClass.DataTextField = "FullName";
            ddlClass.DataValueField = "ClassID";
            ddlClass.DataBind();

            objNew = null;
            htBind = null;
            dtBind = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Fills ddlSection with the sections of the class currently chosen in ddlClass, again with a
    /// "Select"/"0" placeholder on top.
    /// </summary>
    private void BindSection()
    {
        try
        {
            WebService.SmsServicesClient objNew = new WebService.SmsServicesClient();
            Hashtable htBind = new Hashtable();
            DataTable dtBind = new DataTable();
            htBind.Add("Identity", "BindFeedbackSection");
            htBind.Add("UserID", Session["UserID"].ToString());
            htBind.Add("FY", Session["FY"].ToString());
            // Sections are filtered by the class dropdown's current value, so this must run after
            // a class has been chosen; ddlClass_SelectedIndexChanged calls it.
            htBind.Add("ClassID", ddlClass.SelectedValue);
            dtBind = objNew.GetTable("USP_masterBindData", htBind);
            DataRow drnew = dtBind.NewRow();
            drnew["FullName"] = "Select";
            drnew["ID"] = "0";
            dtBind.Rows.InsertAt(drnew, 0);
            ddlSection.DataSource = dtBind;
            ddlSection.DataTextField = "FullName";
            ddlSection.DataValueField = "ID";
            ddlSection.DataBind();

            objNew = null;
            htBind = null;
            dtBind = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// One handler does both insert and update. btnSave.Text holds "Save" after Add New or Reset
    /// and "Update" after GetData, and that text picks the branch. The matching permission flag
    /// must also be "True".
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "block");

        try
        {
            // For example, with text "Save" and UADD "False", neither branch matches and the
            // permission-denied popup is shown.
            if (btnSave.Text =="Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient objNew = new WebService.SmsServicesClient();
                Hashtable htInsert = new Hashtable();
                htInsert.Add("Question", txtQuestion.Text.Trim());
                htInsert.Add("GroupID", ddlGroup.SelectedValue.Trim());
                htInsert.Add("Option1", txtOpt1.Text.Trim());
                htInsert.Add("Option2", txtOpt2.Text.Trim());
                htInsert.Add("Option3", txtOpt3.Text.Trim());
                htInsert.Add("Option4", txtOpt4.Text.Trim());
                htInsert.Add("Option5", txtOpt5.Text.Trim());
                htInsert.Add("Order", txtOrder.Text.Trim());
                // The radio buttons map to one type code: rate gives "R", descriptive gives "D",
                // and anything else (the yes/no button) gives "T". GetData reads these codes back.
                if (rbRate.Checked)
                {
                    htInsert.Add("Type", "R");
                }
                else if (rbDesc.Checked)
                {
                    htInsert.Add("Type", "D");
                }
                else
                {
                    htInsert.Add("Type", "T");
                }
                htInsert.Add("UserID", Session["UserID"].ToString());
                htInsert.Add("Identity", "Insert");
                int retval = objNew.GetExecuteQuery("USP_FeedBacks", htInsert);
                // Any positive return from the service counts as success and refreshes the grid.
                // Zero or less is reported to the user as a duplicate record.
                if (retval > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    grdShowEventDetails();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Already Exists !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                objNew = null;
                htInsert = null;
            }
            else if (btnSave.Text =="Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblMsg.Style.Add("display", "block");
                WebService.SmsServicesClient objNew = new WebService.SmsServicesClient();
                Hashtable htUpdate = new Hashtable();
                // The ID comes from the grid's edit command. If none was stored, Convert.ToInt32
                // turns the null into 0.
                int ID = Convert.ToInt32(ViewState["ID"]);
                htUpdate.Add("ID", ID);
                htUpdate.Add("Question", txtQuestion.Text);
                htUpdate.Add("GroupID", ddlGroup.SelectedValue.Trim());
                htUpdate.Add("Option1", txtOpt1.Text.Trim());
                htUpdate.Add("Option2", txtOpt2.Text.Trim());
                htUpdate.Add("Option3", txtOpt3.Text.Trim());
                htUpdate.Add("Option4", txtOpt4.Text.Trim());
                htUpdate.Add("Option5", txtOpt5.Text.Trim());
                htUpdate.Add("Order", txtOrder.Text.Trim());
                if (rbRate.Checked)
                {
                    htUpdate.Add("Type", "R");
                }
                else if (rbDesc.Checked)
                {
                    htUpdate.Add("Type", "D");
                }
                else
                {
                    htUpdate.Add("Type", "T");
                }
                htUpdate.Add("Identity", "Update");
                int retval = objNew.GetExecuteQuery("USP_FeedBacks", htUpdate);
                if (retval > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    grdShowEventDetails();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                objNew = null;
                htUpdate = null;
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
        // The script is registered outside the try, so it runs after every outcome.
        // JavaScriptStringEncode keeps quotes in the hidden tab value from breaking the script's
        // string literal.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);

    }

    /// <summary>
    /// Opens the popup (the light and fade panels) in insert mode with an empty form, if the user
    /// may add.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {

        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");

            btnSave.Text = "Save";
            Reset();
            lblMsg.Text = string.Empty;
        }
        else
        {
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Loads one page of questions for the chosen FY, class and section into grdEventShow, and
    /// records the total row count for paging.
    /// </summary>
    private void grdShowEventDetails()
    {
        try
        {
            WebService.SmsServicesClient objNew = new WebService.SmsServicesClient();
            Hashtable htShow = new Hashtable();
            DataTable dtBind = new DataTable();
            htShow.Add("Identity", "studentfeedback");
            htShow.Add("FY", Session["FY"].ToString());
            htShow.Add("ClassID", ddlClass.SelectedValue);
            htShow.Add("SectionID", ddlSection.SelectedValue);

            // A number typed in the page box wins over the stored page. Non-numeric text makes
            // Convert.ToInt32 throw, and the catch puts the message in lblErrorMsg.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htShow.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htShow.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            dtBind = objNew.GetTable("USP_FeedBacks", htShow);

            // The total comes from the "count" column of the first returned row. It is kept in
            // ViewState so btnGo_Click can check page bounds without another call.
            if (dtBind.Rows.Count > 0)
            {
                grdEventShow.DataSource = dtBind;
                grdEventShow.DataBind();
                lblRecordCount.Text = dtBind.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dtBind.Rows[0]["count"];
            }
            else
            {
                // An empty result is still bound so any rows from the previous page are cleared,
                // and the count is reset to 0.
                grdEventShow.DataSource = dtBind;
                grdEventShow.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            objNew = null;
            htShow = null;
            dtBind = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Each grid button passes the record ID in CommandArgument, and CommandName picks edit, delete
    /// or print.
    /// </summary>
    protected void grdEventShow_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            lblErrorMsg.Style.Add("display", "none");
            lblMsg.Style.Add("display", "none");
            string ID = e.CommandArgument.ToString();
            // This stored ID is the one btnSave_Click's update branch later sends.
            ViewState["ID"] = ID;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            // GetData fills the form and switches the button to "Update". The grid is then rebound
            // on the same page.
            GetData(Convert.ToInt32(ID));
            grdShowEventDetails();

        }
        if (e.CommandName == "Deletes")
        {
            lblErrorMsg.Style.Add("display", "block");
            // The record is deleted only when the UDELETE flag is "True"; otherwise the denial
            // popup is shown.
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        if (e.CommandName == "Printes")
        {

            lblErrorMsg.Style.Add("display", "none");
            lblErrorMsg.Style.Add("display", "none");

            if (ViewState["UPRINT"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Button temp = (Button)e.CommandSource;
                // The report URL carries the numeric feedback ID and whatever branch ID
                // lblBranchID currently shows. A non-numeric argument throws here before any
                // script is registered.
                string url = @"/elsaTec/ReportViewer.aspx?value=FeedbackForm&FeedbackID=" + Convert.ToInt32(ID).ToString() + "&BranchID=" + lblBranchID.Text;
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "CallMyFunction", "Redirecttoviewer('" + url + "')", true);
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
    }
    private void Getfeeid(int ID)
    {
        try
        {
            WebService.SmsServicesClient objNew = new WebService.SmsServicesClient();
            Hashtable htFees = new Hashtable();
            DataSet dsFees = new DataSet();
            htFees.Add("ID", ID);
            htFees.Add("Identity", "feedbackdetail");
            htFees.Add("FY", Session["FY"].ToString());
            dsFees = objNew.GetDataset("USP_FeedBacks", htFees);
            if (dsFees.Tables[0].Rows.Count > 0)
            {
                ViewState["FeedbackID"] = dsFees.Tables[0].Rows[0]["FeedbackID"].ToString();
                lblBranchID.Text = dsFees.Tables[1].Rows[0]["BranchID"].ToString();
            }
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Loads one question by ID into the popup form, sets the radio button and which option fields
    /// show from the stored type, and puts the form in update mode.
    /// </summary>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient objNew = new WebService.SmsServicesClient();
        Hashtable htGetData = new Hashtable();
        DataTable dtBind = new DataTable();
        htGetData.Add("ID", ID);
        htGetData.Add("Identity", "GetData");
        dtBind = objNew.GetTable("USP_FeedBacks", htGetData);
        if (dtBind.Rows.Count > 0)
        {

            txtQuestion.Text = dtBind.Rows[0]["FeedbackQuestion"].ToString();
            txtOpt1.Text = dtBind.Rows[0]["Option1"].ToString();
            txtOpt2.Text = dtBind.Rows[0]["Option2"].ToString();
            txtOpt3.Text = dtBind.Rows[0]["Option3"].ToString();
            txtOpt4.Text = dtBind.Rows[0]["Option4"].ToString();
            txtOpt5.Text = dtBind.Rows[0]["Option5"].ToString();
            // The GroupID must be one of ddlGroup's items, which BindGroup filled on first load
            // and view state keeps.
            ddlGroup.SelectedValue = dtBind.Rows[0]["GroupID"].ToString();
            txtOrder.Text = dtBind.Rows[0]["QuesOrder"].ToString();
            // Type "R" shows all five options and "D" hides them all. Any other code is treated as
            // yes/no and shows only options 1 and 2.
            if (dtBind.Rows[0]["QuestionType"].ToString() == "R")
            {
                rbRate.Checked = true;
                rbDesc.Checked = false;
                rbYesNo.Checked = false;
                lblOpt1.Style["display"] = "block";
                txtOpt1.Style["display"] = "block";
                lblOpt2.Style["display"] = "block";
                txtOpt2.Style["display"] = "block";
                lblOpt3.Style["display"] = "block";
                txtOpt3.Style["display"] = "block";
                lblOpt4.Style["display"] = "block";
                txtOpt4.Style["display"] = "block";
                lblOpt5.Style["display"] = "block";
                txtOpt5.Style["display"] = "block";
            }
            else if (dtBind.Rows[0]["QuestionType"].ToString() == "D")
            {
                rbRate.Checked = false;
                rbDesc.Checked = true;
                rbYesNo.Checked = false;
                lblOpt1.Style["display"] = "none";
                txtOpt1.Style["display"] = "none";
                lblOpt2.Style["display"] = "none";
                txtOpt2.Style["display"] = "none";
                lblOpt3.Style["display"] = "none";
                txtOpt3.Style["display"] = "none";
                lblOpt4.Style["display"] = "none";
                txtOpt4.Style["display"] = "none";
                lblOpt5.Style["display"] = "none";
                txtOpt5.Style["display"] = "none";
            }
            else
            {
                rbRate.Checked = false;
                rbDesc.Checked = false;
                rbYesNo.Checked = true;
                lblOpt1.Style["display"] = "block";
                txtOpt1.Style["display"] = "block";
                lblOpt2.Style["display"] = "block";
                txtOpt2.Style["display"] = "block";
                lblOpt3.Style["display"] = "none";
                txtOpt3.Style["display"] = "none";
                lblOpt4.Style["display"] = "none";
                txtOpt4.Style["display"] = "none";
                lblOpt5.Style["display"] = "none";
                txtOpt5.Style["display"] = "none";
            }
            // Runs only when a row was found. With no row, the form and button text stay as they
            // were.
            btnSave.Text = "Update";
        }
        objNew = null;
        htGetData = null;
        dtBind = null;
    }
    /// <summary>
    /// Deletes the question with this ID. A positive return shows success and reloads the current
    /// grid page; anything else shows the not-deleted popup.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient objNew = new WebService.SmsServicesClient();
            Hashtable htDelete = new Hashtable();


            htDelete.Add("ID", ID);
            htDelete.Add("Identity", "Delete");
            int retval = objNew.GetExecuteQuery("USP_FeedBacks", htDelete);
            if (retval > 0)
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                grdShowEventDetails();

            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            objNew = null;
            htDelete = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Clearing here also puts the button back to "Save", so a reset during an edit makes the next
    /// save an insert.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        lblMsg.Text = string.Empty;
        Reset();
        btnSave.Text = "Save";
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Clears the form to its defaults: empty text, the first group item (the "Select" placeholder
    /// once bound) and the rate type. It does not change which option fields are visible.
    /// </summary>
    private void Reset()
    {
        txtQuestion.Text = string.Empty;
        txtOpt1.Text = string.Empty;
        txtOpt2.Text = string.Empty;
        txtOpt3.Text = string.Empty;
        txtOpt4.Text = string.Empty;
        txtOpt5.Text = string.Empty;
        txtOrder.Text = string.Empty;
        // The count check keeps this from selecting index 0 in a list that has no items yet.
        if (ddlGroup.Items.Count > 0)
        {
            ddlGroup.SelectedIndex = 0;
        }
        rbRate.Checked = true;
        rbDesc.Checked = false;
        rbYesNo.Checked = false;
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Jumps to the page typed in txtPageNo, assuming 10 rows per page. For example, a CountRecord
    /// of 23 gives ceiling(2.3) = 3 pages, so 3 loads and 4 does nothing.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double a = (Convert.ToDouble(ViewState["CountRecord"])) / 10;
                double Results = Math.Ceiling(a);

                // A page beyond the last one is ignored without a message, and the grid stays
                // where it was.
                if (Results >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblErrorMsg.Text = string.Empty;
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    grdShowEventDetails();
                }
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Hides the popup and clears both message labels; the form fields keep their values.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsg.Text = string.Empty;
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Goes back one page, stopping at page 1. For example, PageNumber 3 becomes 2 and the grid
    /// reloads.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            // The page box is cleared so grdShowEventDetails uses ViewState["PageNumber"] instead
            // of a stale typed number.
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {

                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                grdShowEventDetails();
            }

        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Goes forward one page. The box is cleared for the same reason as in imgPrev_Click.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // For example, CountRecord 45 on page 2 gives ceiling(22.5) = 23, which is above 10,
            // so PageNumber becomes 3 and the grid reloads.
            double a = (Convert.ToDouble(ViewState["CountRecord"])) / (Convert.ToDouble(ViewState["PageNumber"]));
            double Results = Math.Ceiling(a);

            if (Results > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                grdShowEventDetails();
            }

        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Shows msg in a browser alert after the page loads. The text is JavaScript-encoded so quotes
    /// cannot end the string. Script registration skips a second script with the same key, so only
    /// the first message in a request appears.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string strScript = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", strScript, true);
    }
    /// <summary>
    /// Fills ddlGroup from the FeedBackGroup table with a "Select"/"0" placeholder first. If the
    /// call fails, the list is left unbound and no message is shown.
    /// </summary>
    private void BindGroup()
    {
        try
        {
            WebService.SmsServicesClient objBind = new WebService.SmsServicesClient();
            Hashtable htBind = new Hashtable();
            DataTable dtBind = new DataTable();
            htBind.Add("Identity", "mstBindDD");
            htBind.Add("TableName", "FeedBackGroup");
            dtBind = objBind.GetTable("Usp_MasterBindData", htBind);

            // The placeholder has to be at index 0 because Reset selects index 0 to clear the
            // group choice.
            DataRow dtNewRow = dtBind.NewRow();
            dtNewRow["FullName"] = "Select";
            dtNewRow["ID"] = "0";
            dtBind.Rows.InsertAt(dtNewRow, 0);
            ddlGroup.DataSource = dtBind;
            ddlGroup.DataTextField = "FullName";
            ddlGroup.DataValueField = "ID";
            ddlGroup.DataBind();

            objBind = null;
            htBind = null;
            dtBind = null;
        }
        catch (Exception)
        {

        }
    }
    /// <summary>
    /// Changing the class only rebinds the section list. The grid is reloaded only when a section
    /// is then chosen.
    /// </summary>
    protected void ddlClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSection();
    }
    protected void ddlSection_SelectedIndexChanged(object sender, EventArgs e)
    {
        // A new section filter starts again at page 1, and the page box is cleared so an old typed
        // page number can't override that.
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        grdShowEventDetails();
    }
}
