/*
 * Maintains message templates made of a short code, a name, message text, PID and TID, all stored
 * through the USP_mstMessageTemplate procedure. A searchable, paged grid lists the templates, and
 * a popup built from the light and fade elements adds or edits one. Page_Load sets the same
 * ViewState permission flags as other pages, and every action handler later reads them. btnSave's
 * text doubles as the mode switch: "Save" inserts, and "Update" edits the record whose ID the
 * grid's Edites command left in ViewState. Paging state lives in ViewState PageNumber and
 * CountRecord. A non-empty txtPageNo overrides the stored page when the grid is rebound, which is
 * why the navigation handlers clear it first.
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

public class Masters_Template : System.Web.UI.Page
{
    protected ScriptManager ScriptManager1;
    protected UpdateProgress UpdateProgress2;
    protected Label lblPageName;
    protected Label lblPopup;
    protected HtmlGenericControl alertDiv;
    protected Panel Panel1;
    protected TextBox txtSearch;
    protected ImageButton ImgSearch;
    protected Label lblMsgSearch;
    protected Button btnAddNew;
    protected GridView grdshowTemplate;
    protected Label lblRecordCount;
    protected ImageButton imgPrev;
    protected ImageButton imgNext;
    protected TextBox txtPageNo;
    protected Button btnGo;
    protected HtmlGenericControl AllContent;
    protected Label lblContentMessage;
    protected ImageButton imgClose;
    protected Label lblCode;
    protected TextBox txtCode;
    protected Label lblTemplate;
    protected TextBox txtTemplate;
    protected Label lblPID;
    protected TextBox txtPID;
    protected Label lblTID;
    protected TextBox txtTID;
    protected Label lblMessage;
    protected TextBox txtMessage;
    /// <summary>
    /// Its items are inserted into the message text as bracketed placeholders by Page_Load when the
    /// list posts back after a double-click.
    /// </summary>
    protected ListBox lstBox;
    protected Label lblCharacter;
    protected TextBox txtCountCharacter;
    protected Label lblshowMessage;
    protected TextBox txtshowMessage;
    protected Label lblShowMsg;
    protected Button btnSave;
    protected Button btnReset;
    /// <summary>
    /// light is the popup panel and fade its backdrop; both are shown and hidden by setting their
    /// inline display style.
    /// </summary>
    protected HtmlGenericControl light;
    protected HtmlGenericControl fade;
    protected UpdatePanel UpdatePanel1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a UserID in session the user is sent to the login page and the response ends.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                ViewState["PageNumber"] = 1;
                // UserType must be present. ADMIN gets every flag, USER gets the stored
                // permissions, and any other type gets no flags and no grid.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    bindGrdTemplate();

                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        bindGrdTemplate();

                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4>" +
                                         "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                    }
                }


            }
            // Runs on every request, not only on postback. When the hidden field ListBox1Hidden
            // posts "doubleclicked", the selected item's text is appended in square brackets, so
            // an item "Name" adds "[Name]" to the message. A postback with that value and no
            // selected item throws here.
            if (Request.Params["ListBox1Hidden"] != null && Request.Params["ListBox1Hidden"] == "doubleclicked")
            {
                txtMessage.Text += "[" + lstBox.SelectedItem.Text + "]";
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    private void CheckPermission()
    {
        try
        {
            // Reads the first permission row for this user and the Template menu from USP_login.
            // No row, or any exception, sets every flag to "False", and an exception's text goes
            // to lblMsgSearch.
            WebService.SmsServicesClient SMSServices = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Template");
            dt = SMSServices.GetTable("USP_login", ht);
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
            SMSServices = null;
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
            lblMsgSearch.Text = ex.Message;
        }
    }
    private void bindGrdTemplate()
    {
        try
        {
            WebService.SmsServicesClient SMSServices = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            // A page number typed into txtPageNo takes precedence over the stored page. Text that
            // is not a number throws FormatException, which the catch writes to lblMsgSearch.
            if (txtPageNo.Text != null && txtPageNo.Text != String.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }

            // Search is sent only when the box is not empty. The check uses the untrimmed text, so
            // a box holding only spaces sends an empty trimmed value.
            if (txtSearch.Text != null && txtSearch.Text != "")
            {
                ht.Add("Search", txtSearch.Text.Trim());
            }
            ht.Add("Identity", "GridBind");
            dt = SMSServices.GetTable("USP_mstMessageTemplate", ht);
            if (dt.Rows.Count > 0)
            {
                grdshowTemplate.DataSource = dt;
                grdshowTemplate.DataBind();
                // The count column of the first row is kept as the total record count that
                // btnGo_Click divides into pages; an empty result stores 0.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdshowTemplate.DataSource = dt;
                grdshowTemplate.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            SMSServices = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The popup message is made visible before branching, so every outcome, including an
        // exception, shows in lblShowMsg.
        lblShowMsg.Style.Add("display", "block");

        try
        {
            // The button text chooses the operation, and each operation needs its own flag: Save
            // needs UADD and Update needs UEDIT. Any other combination falls through to Permission
            // Denied.
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient SMSServices = new WebService.SmsServicesClient();

                Hashtable ht = new Hashtable();
                // Insert sends trimmed field values. A zero affected count is reported as the
                // record already existing, and only a success rebinds the grid.
                ht.Add("ShortCode", txtCode.Text.Trim());
                ht.Add("MessageMatter", txtMessage.Text.Trim());
                ht.Add("MessageName", txtTemplate.Text.Trim());
                ht.Add("PID", txtPID.Text.Trim());
                ht.Add("TID", txtTID.Text.Trim());
                ht.Add("Identity", "Insert");
                int count = SMSServices.GetExecuteQuery("USP_mstMessageTemplate", ht);

                if (count > 0)
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4>" +
                                      "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    bindGrdTemplate();

                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Already Saved !!</h4>" +
                                      "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";


                }
                SMSServices = null;
                ht = null;

            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblShowMsg.Style.Add("display", "block");
                Update();
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" +
                                  "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";


            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Sends the popup's fields as an Update for the stored ID and rebinds the grid only when a row
    /// was changed.
    /// </summary>
    private void Update()
    {

        WebService.SmsServicesClient SMSServices = new WebService.SmsServicesClient();

        Hashtable ht = new Hashtable();
        // ViewState ID comes from the grid's Edites command, and Convert.ToInt32 turns a missing
        // value into 0. Exceptions are not caught here and reach btnSave_Click's catch.
        int IDCODE = Convert.ToInt32(ViewState["ID"]);
        ht.Add("ID", IDCODE);
        ht.Add("ShortCode", txtCode.Text);
        ht.Add("MessageMatter", txtMessage.Text);
        ht.Add("MessageName", txtTemplate.Text);
        ht.Add("PID", txtPID.Text);
        ht.Add("TID", txtTID.Text);
        ht.Add("Identity", "Update");
        int count = SMSServices.GetExecuteQuery("USP_mstMessageTemplate", ht);

        if (count > 0)
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4>" +
                              "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            bindGrdTemplate();

        }
        else
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated !!</h4>" +
                              "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";


        }
        SMSServices = null;
        ht = null;
    }


    protected void btnAddNew_Click(object sender, EventArgs e)
    {

        // Opening the popup for a new record needs UADD. Reset empties the fields, and Save mode
        // re-enables the code box that editing disables.
        if (ViewState["UADD"].ToString() == "True")
        {

            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            Reset();
            lblShowMsg.Style.Add("display", "none");
            txtCode.Enabled = true;

            btnSave.Text = "Save";
        }
        else
        {
            lblMsgSearch.Style.Add("Display", "block");
            lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" +
                                "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";


        }
    }
    protected void grdshowTemplate_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Edites opens the popup and loads the record without checking UEDIT; that flag is checked
        // only when the form is submitted in btnSave_Click. The short code box stays locked while
        // editing.
        if (e.CommandName == "Edites")
        {
            string ID = e.CommandArgument.ToString();
            ViewState["ID"] = ID;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            GetData(Convert.ToInt32(ID));
            txtCode.Enabled = false;
            txtCountCharacter.Text = "0";
            lblMsgSearch.Style.Add("display", "none");
            lblShowMsg.Style.Add("display", "none");
        }

        // Deletes requires UDELETE. The argument must parse as an int, or Convert throws, and this
        // handler has no catch.
        if (e.CommandName == "Deletes")
        {
            lblMsgSearch.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));


            }
            else
            {
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" +
                                    "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";


            }

        }
    }
    /// <summary>
    /// Fills the popup from the first row returned for the ID. For six fixed template names the
    /// name and code boxes are locked; any other name enables the name, code, PID and TID boxes.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient SMSServices = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("ID", ID);
            ht.Add("Identity", "GetData");
            dt = SMSServices.GetTable("USP_mstMessageTemplate", ht);
            if (dt.Rows.Count > 0)
            {
                txtCode.Text = dt.Rows[0]["ShortCode"].ToString();
                txtMessage.Text = dt.Rows[0]["MessageMatter"].ToString();
                txtTemplate.Text = dt.Rows[0]["MessageName"].ToString();
                txtPID.Text = dt.Rows[0]["PID"].ToString();
                txtTID.Text = dt.Rows[0]["TID"].ToString();
                if (txtTemplate.Text == "EmpBirthday" || txtTemplate.Text == "Anniversary" || txtTemplate.Text == "Absent SMS" || txtTemplate.Text == "Defaulter" || txtTemplate.Text == "LateSMS" || txtTemplate.Text == "SBirthday")
                {
                    txtTemplate.Enabled = false;
                    txtCode.Enabled = false;
                }
                else
                {
                    txtTemplate.Enabled = true;
                    txtCode.Enabled = true;
                    txtPID.Enabled = true;
                    txtTID.Enabled = true;
                }


            }
            // Update mode is set even when no row came back, so the next save targets the stored
            // ID with whatever the boxes hold.
            btnSave.Text = "Update";
            SMSServices = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Deletes through the service and rebinds the grid only when the affected count is positive. A
    /// zero count sets no message text, leaving lblMsgSearch as it was.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient SMSServices = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "Delete");
            ht.Add("ID", ID);

            int count = SMSServices.GetExecuteQuery("USP_mstMessageTemplate", ht);

            if (count > 0)
            {
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4>" +
                                    "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                bindGrdTemplate();

            }


            SMSServices = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblMsgSearch.ForeColor = System.Drawing.Color.Red;
            lblMsgSearch.Text = ex.Message;
        }
    }

    /// <summary>
    /// Clears the popup's inputs, sets both character counters to "0" and hides both message
    /// labels; which boxes are enabled is left to the callers.
    /// </summary>
    private void Reset()
    {
        txtCode.Text = string.Empty;
        txtMessage.Text = string.Empty;
        txtTemplate.Text = string.Empty;
        txtPID.Text = string.Empty;
        txtTID.Text = string.Empty;
        txtCountCharacter.Text = "0";
        txtshowMessage.Text = "0";
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Besides calling Reset, this re-enables the code, PID and TID boxes and returns to Save mode,
    /// so a reset during an edit turns the next save into an insert.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Reset();
        txtCode.Enabled = true;
        txtPID.Enabled = true;
        txtTID.Enabled = true;
        btnSave.Text = "Save";
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");

    }
    protected void btnGo_Click(object sender, EventArgs e)
    {
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != String.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Pages are counted at 10 records each. A CountRecord of 25 gives 2.5, rounded up
                // to 3, so pages 1 to 3 are accepted and any larger number is ignored without a
                // message. Non-numeric text throws in the comparison, and the catch shows the
                // error.
                double qut = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double cal = Math.Ceiling(qut);
                if (cal >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblMsgSearch.Text = string.Empty;
                    lblMsgSearch.Style.Add("display", "block");
                    // The page is stored in ViewState, but bindGrdTemplate still reads txtPageNo
                    // first, which holds the same value here.
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    bindGrdTemplate();
                }

            }
            else
            {
                lblMsgSearch.Style.Add("display", "block");
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4>" +
                                    "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        // Hides the popup and both message labels. Field values stay until Reset or GetData
        // replaces them.
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblShowMsg.Text = string.Empty;
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        try
        {
            // Clearing txtPageNo makes bindGrdTemplate use the ViewState page rather than one
            // typed earlier. The stored page never goes below 1.
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                bindGrdTemplate();
            }
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        try
        {
            // Clears the typed page so that an incremented ViewState page is the one that gets
            // bound.
            txtPageNo.Text = string.Empty;
            double qut = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double cal = Math.Ceiling(qut);
            if (cal > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                bindGrdTemplate();
            }
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        // A new search starts from page 1, and the typed page is cleared so it cannot override
        // that.
        txtPageNo.Text = string.Empty;
        ViewState["PageNumber"] = 1;
        bindGrdTemplate();
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }
}
