/*
 * Code-behind for a page that stores, lists, edits and deletes a per-student late-fee start day
 * through a web-service client that runs stored procedures. Page_Load runs once per session visit:
 * it loads view/add/edit/delete/print flags into ViewState, fills the day list and binds the first
 * grid page. The Save button's text ("Save" or "Update") picks insert or update, and an admission
 * search must fill a hidden admission ID before an insert is allowed. Paging state lives in
 * ViewState ("PageNumber", "CountRecord") and the page-number textbox, and every handler that
 * changes data or paging rebinds the grid through BindgrdFee.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;


public partial class Fees_StudentLateFeeDate : System.Web.UI.Page
{

    #region Properties  
    /// <summary>
    /// Filled only by GetInstututionType and read in the same first load. A new page object is
    /// built per request, so the value does not survive postbacks.
    /// </summary>
    private string Branchtype = string.Empty;
    #endregion


    #region Page Events
    /// <summary>
    /// Unauthenticated requests are redirected before anything else runs. Setup happens only on the
    /// first GET, because ViewState and the control contents carry the flags, list items and grid
    /// across postbacks.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                ViewState["PageNumber"] = 1;
                // Admins start with every flag "True". For a "College" branch type those flags are
                // then replaced by the per-menu lookup, so a college admin can end up restricted.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    GetInstututionType();
                    if (Branchtype == "College")
                    {
                        CheckPermission();
                    }

                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;


                        // Inserting at position i puts days 1 to 28 after the entry at index 0, so
                        // the first insert needs the list to hold one item already. Each of these
                        // days occurs in every month.
                        for (int i = 1; i <= 28; i++)
                        {
                            ddlDate.Items.Insert(i, new ListItem(i.ToString()));
                        }

                        BindgrdFee();

                    }
                    else
                    {
                        for (int i = 1; i <= 28; i++)
                        {
                            ddlDate.Items.Insert(i, new ListItem(i.ToString()));
                        }

                        BindgrdFee();

                        // Unlike the "USER" branch, this path still fills the list and binds the
                        // grid, but it leaves AllContent's visibility untouched.
                        lblContentMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...You can't see the Page! " +
                             " </h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }

                }

                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Ordinary users always get their flags from the permission lookup. Any other
                    // user type gets no flags here, so later handlers find no ViewState permission
                    // values.
                    CheckPermission();

                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;

                        for (int i = 1; i <= 28; i++)
                        {
                            ddlDate.Items.Insert(i, new ListItem(i.ToString()));
                        }
                        BindgrdFee();

                    }
                    else
                    {
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4>" +
                      "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }


            }

        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }


    }
    #endregion

    #region Function
    /// <summary>
    /// Reads the first row's BranchType column. With no rows the field stays empty, so the caller
    /// does not run the college permission check.
    /// </summary>
    protected void GetInstututionType()
    {
        Branchtype = string.Empty;
        WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
        Hashtable HshIn = new Hashtable();
        DataTable dt = new DataTable();
        HshIn.Add("Identity", "GetBranchType");
        dt = WebClient.GetTable("USP_masterBindData", HshIn);
        if (dt.Rows.Count > 0)
        {
            Branchtype = dt.Rows[0]["BranchType"].ToString();
        }

    }

    /// <summary>
    /// Sends the session's user name and password with the fixed menu name to the login procedure
    /// and copies the five flags as strings. Callers compare them with the exact text "True", so
    /// any other casing counts as denied.
    /// </summary>
    private void CheckPermission()
    {
        try
        {

            //Check CRUD Operation Permission
            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();
            HshIn.Add("Identity", "CheckPermission");
            HshIn.Add("UserName", Session["UserName"]);
            HshIn.Add("Password", Session["Password"]);
            HshIn.Add("MenuName", "Student Late Fee Date");
            dt = WebClient.GetTable("USP_login", HshIn);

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
                // No matching permission row denies everything instead of leaving earlier values
                // in place.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            WebClient = null; HshIn = null; dt = null;
        }
        catch (Exception ex)
        {
            // A failed lookup also denies everything, and the error text is shown as a browser
            // alert.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            ShowMessage(ex.Message);
        }
    }

    //Bind Student late Fees
    private void BindgrdFee()
    {
        // Builds the grid query from the session's financial year keys, a page number and an
        // optional search term. It takes the total from the first row's "count" column, which the
        // paging handlers later divide by 10.
        try
        {
            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("FY", Session["FY"]);
            HshIn.Add("FYID", Session["ID"]);
            HshIn.Add("Identity", "GridBind");
            // A typed page number wins over the ViewState one. This is why the Prev, Next and
            // search handlers clear the textbox before rebinding. Text that is not a number makes
            // Convert throw, and the catch shows it as an alert.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                HshIn.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                HshIn.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            // The "search" key is added only when the box has text, so an empty box sends no
            // filter at all.
            if (txtSearch.Text != null && txtSearch.Text != string.Empty && txtSearch.Text != "")
            {
                HshIn.Add("search", txtSearch.Text.Trim());
            }
            dt = WebClient.GetTable("USP_mstFeeStudentLateDate", HshIn);

            if (dt.Rows.Count > 0)
            {
                grdStudentLateFes.DataSource = dt;
                grdStudentLateFes.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // The empty table is still bound so that rows from an earlier page or search are
                // cleared from the grid.
                grdStudentLateFes.DataSource = dt;
                grdStudentLateFes.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;

            }

            WebClient = null; HshIn = null; dt = null;

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }


    #endregion

    #region Event
    protected void btnAddmissionSearch_Click(object sender, ImageClickEventArgs e)
    {

        try
        {
            // An empty admission number resets the labels to their placeholder texts and clears
            // the hidden ID, which btnSave_Click requires before it will insert.
            if (txtAdmissionNo.Text != null && txtAdmissionNo.Text != string.Empty && txtAdmissionNo.Text != "")
            {

                WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
                Hashtable HshIn = new Hashtable();
                DataTable dt = new DataTable();

                HshIn.Add("FY", Session["FY"]);
                HshIn.Add("FYID", Session["ID"]);
                HshIn.Add("AdmissionNO ", txtAdmissionNo.Text.Trim());
                HshIn.Add("Identity", "SearchAddmission");
                dt = WebClient.GetTable("USP_SearchAdmission", HshIn);

                // Only the first match is used. Its ID goes into lblAdmissionID, which is the
                // value saved as AdmissionID.
                if (dt.Rows.Count > 0)
                {
                    lblName.Text = dt.Rows[0]["StudentName"].ToString();
                    lblClass.Text = dt.Rows[0]["Class"].ToString();
                    lblSection.Text = dt.Rows[0]["Section"].ToString();
                    lblStream.Text = dt.Rows[0]["Stream"].ToString();
                    lblAdmissionID.Text = dt.Rows[0]["ID"].ToString();

                    lblMessage.Text = string.Empty;

                }
                else
                {
                    // Clearing the ID here keeps a student from an earlier successful search from
                    // being saved under a number that did not match.
                    lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Record Not Exists</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    lblAdmissionID.Text = string.Empty;
                }
                WebClient = null; HshIn = null; dt = null;
            }
            else
            {
                lblMessage.Text = string.Empty;
                lblAdmissionID.Text = string.Empty;
                lblName.Text = "Name";
                lblClass.Text = "Class";
                lblSection.Text = "Sec";
                lblStream.Text = "Stream";
            }


        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// The button text is the mode: "Save" inserts a new row, and "Update" changes the row whose ID
    /// grdStudentLateFes_RowCommand stored in ViewState["ID"]. Each mode also needs its own
    /// permission flag. The finally block rebinds the grid after success, failure, denial or an
    /// exception.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                // The name, class, section and stream labels hold placeholder text when empty, so
                // in practice this test hinges on lblAdmissionID, which only a successful
                // admission search sets.
                if (lblAdmissionID.Text != "" && lblName.Text != "" && lblClass.Text != "" && lblSection.Text != "" && lblStream.Text != "")
                {

                    WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
                    Hashtable HshIn = new Hashtable();

                    HshIn.Add("AdmissionID", lblAdmissionID.Text);
                    HshIn.Add("LateFeeStartDate", ddlDate.SelectedValue);
                    HshIn.Add("Identity", "Insert");
                    HshIn.Add("FYID", Session["ID"]);
                    // GetExecuteQuery returns an integer, and any value above zero is treated as
                    // success.
                    int i = WebClient.GetExecuteQuery("USP_mstFeeStudentLateDate", HshIn);

                    if (i > 0)
                    {
                        lblMessage.Text = "<div class='overlay2'><div id='fadeandscale' class='well'><h4>Fee Received Successfully</h4><button class='popupclose2 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    else
                    {
                        lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved..!</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    WebClient = null; HshIn = null;
                }
                else
                {
                    lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Admn No. Not Matched</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }

            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblMessage.Style.Add("display", "block");
                WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
                Hashtable HshIn = new Hashtable();

                // Only the day changes on update. The admission number shown in the form is not
                // sent, so a new search does not move the record to another student.
                HshIn.Add("ID", ViewState["ID"]);
                HshIn.Add("FYID", Session["ID"]);
                HshIn.Add("LateFeeStartDate", ddlDate.SelectedValue);
                HshIn.Add("Identity", "Update");
                int i = WebClient.GetExecuteQuery("USP_mstFeeStudentLateDate", HshIn);

                if (i > 0)
                {
                    lblMessage.Text = "<div class='overlay2'><div id='fadeandscale' class='well'><h4>Fee Received Successfully</h4><button class='popupclose2 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated..!</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                WebClient = null; HshIn = null;
            }
            else
            {
                lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
        finally
        {
            BindgrdFee();
        }
    }

    /// <summary>
    /// The command argument is the row's record ID. Convert.ToInt32 is outside any try block, so a
    /// non-numeric argument ends the postback with an exception. Editing needs no permission flag
    /// here; the flag is checked when Update is pressed.
    /// </summary>
    protected void grdStudentLateFes_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            lblMessage.Style.Add("display", "none");
            string Id = e.CommandArgument.ToString();
            ViewState["ID"] = Id;
            // GetData fills the form and switches the button to "Update" only when the record is
            // found.
            GetData(Convert.ToInt32(Id));
            lblMessage.Text = string.Empty;
        }
        if (e.CommandName == "Deletes")
        {
            lblMessage.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }

    /// <summary>
    /// The grid is rebound only after a successful delete. Errors are written straight into the
    /// label in red rather than sent through ShowMessage.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();

            HshIn.Add("ID", ID);
            HshIn.Add("Identity", "Delete");
            int i = WebClient.GetExecuteQuery("USP_mstFeeStudentLateDate", HshIn);

            if (i > 0)
            {
                lblMessage.Text = "<div class='overlay2'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose2 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindgrdFee();
            }
            else
            {
                lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted.</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

            WebClient = null; HshIn = null;

        }
        catch (Exception ex)
        {
            lblMessage.ForeColor = System.Drawing.Color.Red;
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Pages hold 10 rows, so the page count is the record total divided by 10, rounded up.
    /// Example: 35 records gives 3.5, rounded up to 4. Entering 4 rebinds, but entering 5 does
    /// nothing and shows no message.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {


        lblMessage.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double a = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                Double m = Math.Ceiling(a);

                // The number is compared as typed. BindgrdFee then reads the textbox again, so the
                // grid shows the page entered here.
                if (m >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblMessage.Text = string.Empty;
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindgrdFee();
                }

            }
            else
            {
                lblMessage.Style.Add("display", "block");
                lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4>" +
                "<button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }



        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Loads one record into the form for editing. lblAdmissionID is not set, since an update
    /// identifies the row by ViewState["ID"].
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient WebClient = new WebService.SmsServicesClient();
            Hashtable HshIn = new Hashtable();
            DataTable dt = new DataTable();

            HshIn.Add("ID", ID);
            HshIn.Add("FYID", Session["ID"]);
            HshIn.Add("Identity", "GetData");
            dt = WebClient.GetTable("USP_mstFeeStudentLateDate", HshIn);
            if (dt.Rows.Count > 0)
            {
                txtAdmissionNo.Text = dt.Rows[0]["AdmissionNo"].ToString();
                // Setting SelectedValue to a day that is not in the list throws, which the catch
                // turns into an alert. In that case the labels below are not filled and the button
                // stays in its current mode.
                ddlDate.SelectedValue = dt.Rows[0]["LateFeeStartDate"].ToString();
                lblName.Text = dt.Rows[0]["StudentName"].ToString();
                lblClass.Text = dt.Rows[0]["Class"].ToString();
                lblSection.Text = dt.Rows[0]["Section"].ToString();
                lblStream.Text = dt.Rows[0]["Stream"].ToString();

                btnSave.Text = "Update";
            }
            WebClient = null; HshIn = null; dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }


    /// <summary>
    /// Returns the form to insert mode. ViewState["ID"] is left in place, but "Save" mode never
    /// reads it.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        btnSave.Text = "Save";
        Clear();
        BindgrdFee();
        lblMessage.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
    }

    private void Clear()
    {
        txtAdmissionNo.Text = string.Empty;
        // An index of -1 clears the selection, and the list falls back to its first item.
        ddlDate.SelectedIndex = -1;
        lblAdmissionID.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        lblName.Text = "Name";
        lblClass.Text = "Class";
        lblSection.Text = "Sec";
        lblStream.Text = "Stream";
    }
    /// <summary>
    /// Starts a new search at page 1. The textbox is emptied so BindgrdFee uses the ViewState page,
    /// and it picks up txtSearch itself.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindgrdFee();
        lblMessage.Style.Add("display", "none");
    }

    /// <summary>
    /// The page never drops below 1. Clearing the textbox first makes BindgrdFee use the lowered
    /// ViewState page.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = (Convert.ToInt32(ViewState["PageNumber"])) - 1;
                BindgrdFee();
            }

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;

            // The record total is divided by the current page number, rounded up, and compared
            // with 10. Example: 25 records on page 1 gives 25, which is more than 10, so the page
            // moves to 2.
            double a = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);

            Double m = Math.Ceiling(a);
            if (m > 10)
            {
                ViewState["PageNumber"] = (Convert.ToInt32(ViewState["PageNumber"])) + 1;
                BindgrdFee();
            }
        }
        catch (Exception ex)
        {

            ShowMessage(ex.Message);
        }

    }
    /// <summary>
    /// Shows an error as a browser alert after the page loads and hides the message label.
    /// JavaScriptStringEncode escapes quotes and line breaks so the text cannot end the alert
    /// string early. Because the same type and key are used each time, only the first alert
    /// registered in one request is emitted.
    /// </summary>
    private void ShowMessage(string msg)
    {
        lblMessage.Style.Add("display", "none");
        string Script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", Script, true);
    }

    #endregion

    /// <summary>
    /// Only changes the display style of Div1 and fade. No data is loaded here.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        Div1.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        lblMessage.Style.Add("display", "none");

    }

    /// <summary>
    /// Reverses btnSearch_Click by hiding both elements and the message label.
    /// </summary>
    protected void ImgCloseDiv_Click(object sender, ImageClickEventArgs e)
    {
        fade.Style.Add("display", "none");
        Div1.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");

    }
}
