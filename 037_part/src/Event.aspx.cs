/*
 * Runs a page for managing feedback questions: each has text, a group, up to five options, an
 * order and a type code R, D or T. Every read and write goes through a new
 * WebService.SmsServicesClient per call, which sends a Hashtable to a stored procedure; its
 * "Identity" entry picks the operation. Page_Load fills the five permission flags in ViewState on
 * the first request, and later postback handlers read those "True"/"False" strings before adding,
 * editing or deleting. Grid paging keeps the current page in ViewState["PageNumber"] and the total
 * in ViewState["CountRecord"]. A page number typed into txtPageNo takes priority over the stored
 * one.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Masters_Event : System.Web.UI.Page
{
    /// <summary>
    /// Anyone without a UserID in session is redirected to the login page. Flags, grid and group
    /// list are set up only on the first GET, because ViewState carries them across postbacks. An
    /// ADMIN gets every permission without a service call. A USER gets flags from CheckPermission
    /// and sees the content only when UVIEW is "True".
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Page 1 is the fallback whenever txtPageNo is blank or "0".
                ViewState["PageNumber"] = 1; //Default
                // The comparison upper-cases the type first, so "admin" and "Admin" both match.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    grdShowEventDetails();
                     BindGroup();
                    lblErrorMsg.Text = string.Empty;
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        grdShowEventDetails();
                         BindGroup();
                        lblErrorMsg.Text = string.Empty;
                    }
                    else
                    {
                        // Without view rights AllContent stays as the markup leaves it, and only
                        // this popup is written.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // The second argument ends the response, so nothing below runs after the redirect.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Asks USP_login for the current user's rights on the "FeedBack" menu, using the session's
    /// user name and password. The first returned row's UADD..UVIEW columns are copied as strings
    /// into ViewState. When no row comes back or the call throws, every flag is set to "False", so
    /// any failure means no access; the exception text goes to lblErrorMsg.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable htable = new Hashtable();
            DataTable dt = new DataTable();
            htable.Add("Identity", "CheckPermission");
            htable.Add("UserName", Session["UserName"]);
            htable.Add("Password", Session["Password"]);
            htable.Add("MenuName", "FeedBack");
            // Only row 0 is read; any extra rows are ignored.
            dt = proxy.GetTable("USP_login", htable);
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
            proxy = null;
            htable = null;
            dt = null;
        }
        catch (Exception Ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblErrorMsg.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Inserts or updates one question, choosing the path by the button caption ("Save" or
    /// "Update") together with the matching flag. Any other pairing, for example "Update" without
    /// UEDIT, shows Permission Denied. Exceptions from the service are shown as raw text in lblMsg.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Makes the message label visible. Reset and the close handlers hide it by setting display
        // to none.
        lblMsg.Style.Add("display", "block");
        try
        {
            // "Save" is the caption set by btnAddNew_Click, btnReset_Click and Reset's callers.
            // GetData switches it to "Update".
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
                Hashtable htable = new Hashtable();
                htable.Add("Question", txtQuestion.Text.ToString().Trim());
                htable.Add("GroupID", ddlGroup.SelectedValue.ToString().Trim());
                htable.Add("Option1", txtOpt1.Text.ToString().Trim());
                htable.Add("Option2", txtOpt2.Text.ToString().Trim());
                htable.Add("Option3", txtOpt3.Text.ToString().Trim());
                htable.Add("Option4", txtOpt4.Text.ToString().Trim());
                htable.Add("Option5", txtOpt5.Text.ToString().Trim());
                htable.Add("Order", txtOrder.Text.ToString().Trim());
                // Type code: R when rbRate is checked, D when rbDesc is checked, and T in every
                // other case, including when neither of those two is checked.
                if (rbRate.Checked == true)
                {
                    htable.Add("Type", "R");
                }
                else if (rbDesc.Checked == true)
                {
                    htable.Add("Type", "D");
                }
                else
                {
                    htable.Add("Type", "T");
                }
                htable.Add("UserID", Session["UserID"].ToString());
                htable.Add("Identity", "Insert");
                // GetExecuteQuery returns a count; only a value above 0 counts as success.
                int status = proxy.GetExecuteQuery("USP_FeedBacks", htable);
                if (status > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    // Rebinds the grid so the new row appears, using the same search text and page
                    // as before.
                    grdShowEventDetails();
                }
                else
                {
                    // An insert that affects no rows is reported to the user as a duplicate.
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Already Exists !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                proxy = null;
                htable = null;
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblMsg.Style.Add("display", "block");
                WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
                Hashtable htable = new Hashtable();
                // ViewState["ID"] is set by the "Edites" row command before the dialog opens.
                // Convert.ToInt32 turns a missing value into 0.
                int ID = Convert.ToInt32(ViewState["ID"]);
                htable.Add("ID", ID);
                htable.Add("Question", txtQuestion.Text.ToString());
                htable.Add("GroupID", ddlGroup.SelectedValue.ToString().Trim());
                htable.Add("Option1", txtOpt1.Text.ToString().Trim());
                htable.Add("Option2", txtOpt2.Text.ToString().Trim());
                htable.Add("Option3", txtOpt3.Text.ToString().Trim());
                htable.Add("Option4", txtOpt4.Text.ToString().Trim());
                htable.Add("Option5", txtOpt5.Text.ToString().Trim());
                htable.Add("Order", txtOrder.Text.ToString().Trim());
                if (rbRate.Checked == true)
                {
                    htable.Add("Type", "R");
                }
                else if (rbDesc.Checked == true)
                {
                    htable.Add("Type", "D");
                }
                else
                {
                    htable.Add("Type", "T");
                }
                // The Update call adds ID but not UserID, unlike the insert.
                htable.Add("Identity", "Update");
                int Status = proxy.GetExecuteQuery("USP_FeedBacks", htable);
                if (Status > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    grdShowEventDetails();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                proxy = null;
                htable = null;
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch
         (Exception Ex)
        {
            lblMsg.Text = Ex.Message;
        }
        // Runs after every save attempt, including a denied or failed one, so the client
        // re-selects the tab named in txtTabHidden. The tab text is JavaScript-encoded before it
        // is placed inside the quoted argument.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }
    /// <summary>
    /// Opens the light/fade dialog with empty fields and the caption set to "Save", so the next
    /// btnSave_Click takes the insert path.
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
    /// Loads one page of questions with "GridBind", filtered by the trimmed search box. The total
    /// record count is read from the "count" column of the first row and stored in CountRecord,
    /// which the paging handlers use. An empty result still binds the empty table, so the grid
    /// clears and the count becomes 0.
    /// </summary>
    private void grdShowEventDetails()
    {
        try
        {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable htable = new Hashtable();
            DataTable dt = new DataTable();
            htable.Add("Identity", "GridBind");
            htable.Add("Search", txtSearch.Text.ToString().Trim());
            // A typed page number wins over ViewState. A non-numeric entry makes Convert.ToInt32
            // throw; the catch below shows the message and leaves the grid as it was.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htable.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htable.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"])); //Default
            }
            dt = proxy.GetTable("USP_FeedBacks", htable);
            if (dt.Rows.Count > 0)
            {
                grdEventShow.DataSource = dt;
                grdEventShow.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdEventShow.DataSource = dt;
                grdEventShow.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            proxy = null;
            htable = null;
            dt = null;
        }
        catch (Exception Ex)
        {
            lblErrorMsg.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Handles the two row buttons, whose CommandArgument holds the record ID. "Edites" loads the
    /// record into the dialog and rebinds the grid. "Deletes" runs only when UDELETE is "True".
    /// </summary>
    protected void grdEventShow_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            lblErrorMsg.Style.Add("display", "none");
            lblMsg.Style.Add("display", "none");
            string UserID = e.CommandArgument.ToString();
            // Kept for the Update path of btnSave_Click, which runs on a later postback.
            ViewState["ID"] = UserID;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            GetData(Convert.ToInt32(UserID));
            grdShowEventDetails();
        }
        if (e.CommandName == "Deletes")
        {
            lblErrorMsg.Style.Add("display", "block");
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
    }
    /// <summary>
    /// Fetches one record with "GetData" and copies it into the dialog controls. It then sets the
    /// radio buttons and option field visibility to match the type. R shows all five options, D
    /// hides all five, and any other code shows options 1 and 2 only. When no row comes back, the
    /// fields keep their values and the caption is not changed. There is no try/catch here, so
    /// service errors propagate to the caller.
    /// </summary>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
        Hashtable htable = new Hashtable();
        DataTable dt = new DataTable();
        htable.Add("ID", ID);
        htable.Add("Identity", "GetData");
        dt = proxy.GetTable("USP_FeedBacks", htable);
        if (dt.Rows.Count > 0)
        {
            txtQuestion.Text = dt.Rows[0]["FeedbackQuestion"].ToString();
            txtOpt1.Text = dt.Rows[0]["Option1"].ToString();
            txtOpt2.Text = dt.Rows[0]["Option2"].ToString();
            txtOpt3.Text = dt.Rows[0]["Option3"].ToString();
            txtOpt4.Text = dt.Rows[0]["Option4"].ToString();
            txtOpt5.Text = dt.Rows[0]["Option5"].ToString();
            // Setting SelectedValue needs GroupID to exist among ddlGroup's items, which BindGroup
            // loads on the first request.
            ddlGroup.SelectedValue = dt.Rows[0]["GroupID"].ToString();
            txtOrder.Text = dt.Rows[0]["QuesOrder"].ToString();
            if (dt.Rows[0]["QuestionType"].ToString() == "R")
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
            else if (dt.Rows[0]["QuestionType"].ToString() == "D")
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
            // Switching the caption sends the next save down the Update path.
            btnSave.Text = "Update";
        }
        proxy = null;
        htable = null;
        dt = null;
    }
    /// <summary>
    /// Deletes by ID with "Delete" and reports the outcome in lblErrorMsg. It rebinds the grid only
    /// on success, so a failed delete leaves the current rows showing.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable htable = new Hashtable();
            htable.Add("ID", ID);
            htable.Add("Identity", "Delete");
            int status = proxy.GetExecuteQuery("USP_FeedBacks", htable); //Delete Query
            if (status > 0)
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                grdShowEventDetails();
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            proxy = null;
            htable = null;
        }
        catch (Exception Ex)
        {
            lblErrorMsg.Text = Ex.Message;
        }
    }
    
    /// <summary>
    /// Clears the form, returns to insert mode and hides both message labels.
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
    /// Empties every input and selects index 0, the "Select" placeholder BindGroup inserts. The
    /// item-count guard avoids an out-of-range index when the list never bound. Rate becomes the
    /// default type. Option field visibility is left as GetData last set it.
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
    /// Jumps to the page typed in txtPageNo, but only when it does not pass the last page, which is
    /// found by dividing the total by 10 and rounding up. Example: CountRecord 23 gives 2.3,
    /// rounded to 3, so page 3 loads while page 4 does nothing and shows no message. A blank or "0"
    /// entry shows an error popup instead.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double a = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(10);
                double roundValue = Math.Ceiling(a);
                if (roundValue >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblErrorMsg.Text = string.Empty;
                    // Storing the page here keeps it after txtPageNo is cleared by the Prev or
                    // Next handlers.
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    grdShowEventDetails();
                }
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception Ex)
        {
            lblErrorMsg.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Hides the dialog and clears and hides both message labels. The form fields keep their
    /// values.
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
    /// Steps back one page, never below 1. The page box is cleared first so the rebind uses
    /// ViewState["PageNumber"] rather than the typed value.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                // A null sender tells btnSearch_Click1 to keep the current page instead of
                // resetting to 1.
                btnSearch_Click1(null, null);
            }
        }
        catch (Exception Ex)
        {
            lblErrorMsg.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Clears the page box, then compares a value derived from CountRecord and PageNumber with 10.
    /// When that test passes, it moves one page forward and rebinds through btnSearch_Click1 with a
    /// null sender.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double a = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double roundValue = Math.Ceiling(a);
            if (roundValue > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                btnSearch_Click1(null, null);
            }
        }
        catch (Exception Ex)
        {
            lblErrorMsg.Text = Ex.Message;
        }
    }
    /// <summary>
    /// Shows msg in a browser alert at page startup. JavaScriptStringEncode keeps quotes in msg
    /// from ending the string literal.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string message = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", message, true);
    }
    /// <summary>
    /// Runs the same GridBind query as grdShowEventDetails. A real button click (non-null sender)
    /// starts again at page 1 and clears the page box. Calls from the Prev and Next handlers pass
    /// null and keep the page they have just set.
    /// </summary>
    protected void btnSearch_Click1(object sender, EventArgs e)
    {
        if (sender != null)
        {
            ViewState["PageNumber"] = 1;
            txtPageNo.Text = string.Empty;
        }
        try
        {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable htable = new Hashtable();
            DataTable dt = new DataTable();
            htable.Add("Identity", "GridBind");
            htable.Add("Search", txtSearch.Text.ToString().Trim());
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htable.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htable.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"])); //Default
            }
            dt = proxy.GetTable("USP_FeedBacks", htable);
            if (dt.Rows.Count > 0)
            {
                grdEventShow.DataSource = dt;
                grdEventShow.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdEventShow.DataSource = dt;
                grdEventShow.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            proxy = null;
            htable = null;
            dt = null;
        }
        catch (Exception Ex)
        {
            lblErrorMsg.Text = Ex.Message;
        }

    }


    /// <summary>
    /// Fills ddlGroup from Usp_MasterBindData for the FeedBackGroup table. A "Select" row with ID
    /// "0" is inserted at position 0 before binding, so index 0 is always the placeholder. Any
    /// exception is swallowed, which leaves the list as it was.
    /// </summary>
    private void BindGroup()
    {
        try
        {
            WebService.SmsServicesClient proxy = new WebService.SmsServicesClient();
            Hashtable htable = new Hashtable();
            DataTable dt = new DataTable();
            htable.Add("Identity", "mstBindDD"); //Select Query
            htable.Add("TableName", "FeedBackGroup");
            dt = proxy.GetTable("Usp_MasterBindData", htable);
            // NewRow takes its columns from the returned table, so FullName and ID must be among
            // them for these assignments to work.
            DataRow row = dt.NewRow();
            row["FullName"] = "Select";
            row["ID"] = "0";
            dt.Rows.InsertAt(row, 0);
            ddlGroup.DataSource = dt;
            ddlGroup.DataTextField = "FullName";
            ddlGroup.DataValueField = "ID";
            ddlGroup.DataBind();
            proxy = null;
            htable = null;
            dt = null;
        }
        catch (Exception)
        {

        }
    }
}
