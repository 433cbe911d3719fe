/*
 * Manages message templates on one page: a paged grid lists them and a popup form, shown by
 * setting the light and fade elements to display block, adds or edits one. Every data call builds
 * a Hashtable of parameters, adds an Identity value (GridBind, Insert, Update, GetData or Delete)
 * to pick the action, and passes it with the USP_mstMessageTemplate name to a new
 * SmsServicesClient. The save button's text selects insert or update. ViewState carries the page
 * number, the total record count and the ID being edited across postbacks, and each successful
 * change rebinds the grid.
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
public partial class Masters_Template : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        // The page number starts at 1 only on the first request; later postbacks keep whatever the
        // paging handlers stored.
        if (!IsPostBack)
        {
            ViewState["PageNumber"] = 1;
            bindGrdTemplate();
        }

        // A hidden field posted with the value doubleclicked makes this load append the list box's
        // selected text, wrapped in square brackets, to the message box; with item text Name the
        // box gains [Name]. This runs on any postback carrying that value, whatever control caused
        // it.
        if (Request.Params["ListBox1Hidden"] != null && Request.Params["ListBox1Hidden"] == "doubleclicked")
        {
            txtMessage.Text = txtMessage.Text + "[" + lstBox.SelectedItem.Text + "]";
        }
    }
    /// <summary>
    /// Loads one page of templates into the grid and records the total count. A page number typed
    /// in txtPageNo takes priority over ViewState, and a blank or "0" entry falls back to the
    /// stored number. The total is read from the count column of the first returned row. With no
    /// rows the grid is bound to the empty table and the count becomes 0. Errors are shown in
    /// lblMsgSearch instead of being thrown.
    /// </summary>
    private void bindGrdTemplate()
    {
        try
        {
            WebService.SmsServicesClient rpt = new WebService.SmsServicesClient();
            System.Collections.Hashtable cmd = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            // A non-numeric value here makes Convert.ToInt32 throw, which the catch below turns
            // into a message.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                cmd.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                cmd.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }

            cmd.Add("Identity", "GridBind");
            dt = rpt.GetTable("USP_mstMessageTemplate", cmd);
            if (dt.Rows.Count > 0)
            {
                grdshowTemplate.DataSource = dt;
                grdshowTemplate.DataBind();
                // ViewState keeps the raw count object; btnGo_Click and btnNext_Click convert it
                // to double when working out pages.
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
            rpt = null;
            cmd = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }
    /// <summary>
    /// The button's text is the mode switch: Save inserts a new template from the trimmed form
    /// fields, Update hands off to Update, and any other text does nothing. A non-positive row
    /// count from the insert is reported as an existing record. Exceptions from either branch,
    /// including those raised inside Update, end up in lblShowMsg.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            if (btnSave.Text == "Save")
            {

                WebService.SmsServicesClient rpt = new WebService.SmsServicesClient();
                System.Collections.Hashtable cmd = new System.Collections.Hashtable();
                cmd.Add("ShortCode", txtCode.Text.Trim());
                cmd.Add("MessageMatter", txtMessage.Text.Trim());
                cmd.Add("MessageName", txtTemplate.Text.Trim());
                cmd.Add("Identity", "Insert");

                int i = rpt.GetExecuteQuery("USP_mstMessageTemplate", cmd);
                if (i > 0)
                {
                    lblShowMsg.ForeColor = System.Drawing.Color.Green;
                    lblShowMsg.Text = "Record Saved";
                    bindGrdTemplate();
                }
                else
                {
                    lblShowMsg.ForeColor = System.Drawing.Color.Red;
                    lblShowMsg.Text = "Record Already Saved";
                }
                rpt = null;
                cmd = null;
            }
            else if (btnSave.Text == "Update")
            {
                Update();
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Writes the form back to the template whose ID the grid's edit command stored in ViewState; a
    /// missing ID converts to 0. Field values are sent as typed, without the trimming the insert
    /// applies. It has no catch of its own, so failures surface through btnSave_Click's handler.
    /// </summary>
    private void Update()
    {
        WebService.SmsServicesClient rpt = new WebService.SmsServicesClient();
        System.Collections.Hashtable cmd = new System.Collections.Hashtable();
        int ID = Convert.ToInt32(ViewState["ID"]);
        cmd.Add("ID", ID);
        cmd.Add("ShortCode", txtCode.Text);
        cmd.Add("MessageMatter", txtMessage.Text);
        cmd.Add("MessageName", txtTemplate.Text);
        cmd.Add("Identity", "Update");

        int i = rpt.GetExecuteQuery("USP_mstMessageTemplate", cmd);
        if (i > 0)
        {
            lblShowMsg.ForeColor = System.Drawing.Color.Green;
            lblShowMsg.Text = "Record Updated";
            bindGrdTemplate();
        }
        else
        {
            lblShowMsg.ForeColor = System.Drawing.Color.Red;
            lblShowMsg.Text = "Record Not Updated";
        }
        rpt = null;
        cmd = null;
    }
    /// <summary>
    /// Opens the popup in insert mode, clearing the fields and resetting the button text so the
    /// next save inserts instead of updating.
    /// </summary>
    protected void hlinkbtnAddnew_Click(object sender, EventArgs e)
    {
        light.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        Reset();
        lblShowMsg.Text = string.Empty;
        btnSave.Text = "Save";
    }
    /// <summary>
    /// Command names come from the grid markup and the argument carries the row's ID. Edites stores
    /// the ID as a string for Update, opens the popup and loads the row; Deletes removes the row at
    /// once.
    /// </summary>
    protected void grdshowTemplate_RowCommand(object sender, GridViewCommandEventArgs e)
    {

        if (e.CommandName == "Edites")
        {
            string args = e.CommandArgument.ToString();
            ViewState["ID"] = args;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            GetData(Convert.ToInt32(args));
            txtCountCharacter.Text = "0";
            lblShowMsg.Text = string.Empty;
        }

        if (e.CommandName == "Deletes")
        {
            string args = e.CommandArgument.ToString();
            Delete(Convert.ToInt32(args));
        }
    }

    /// <summary>
    /// Fills the form from one template. The button switches to Update even when no row comes back,
    /// in which case the fields keep their previous content.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient rpt = new WebService.SmsServicesClient();
            System.Collections.Hashtable cmd = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            cmd.Add("ID", ID);
            cmd.Add("Identity", "GetData");
            dt = rpt.GetTable("USP_mstMessageTemplate", cmd);
            if (dt.Rows.Count > 0)
            {
                txtCode.Text = dt.Rows[0]["ShortCode"].ToString();
                txtMessage.Text = dt.Rows[0]["MessageMatter"].ToString();
                txtTemplate.Text = dt.Rows[0]["MessageName"].ToString();
            }
            btnSave.Text = "Update";

            rpt = null;
            cmd = null;
            dt = null;

        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Deletes by ID and rebinds on success. When the service reports no affected rows, nothing is
    /// shown and the grid is left as it was.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient rpt = new WebService.SmsServicesClient();
            System.Collections.Hashtable cmd = new System.Collections.Hashtable();
            cmd.Add("Identity", "Delete");
            cmd.Add("ID", ID);

            int i = rpt.GetExecuteQuery("USP_mstMessageTemplate", cmd);
            if (i > 0)
            {
                lblMsgSearch.ForeColor = System.Drawing.Color.Green;
                lblMsgSearch.Text = "Record Deleted Successfully";
                bindGrdTemplate();
            }
            rpt = null;
            cmd = null;
        }
        catch (Exception ex)
        {
            lblMsgSearch.ForeColor = System.Drawing.Color.Red;
            lblMsgSearch.Text = ex.Message;
        }
    }
    /// <summary>
    /// Clears the form fields and sets both counter boxes back to 0; it leaves the button text
    /// alone, so callers set that themselves.
    /// </summary>
    private void Reset()
    {
        txtCode.Text = string.Empty;
        txtMessage.Text = string.Empty;
        txtTemplate.Text = string.Empty;
        txtCountCharacter.Text = "0";
        txtshowMessage.Text = "0";
    }
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Reset();
        lblShowMsg.Text = string.Empty;
        btnSave.Text = "Save";
    }
    /// <summary>
    /// Clearing txtPageNo makes bindGrdTemplate use the ViewState page number instead of a typed
    /// one. The number never goes below 1: on page 1 nothing is rebound.
    /// </summary>
    protected void btnPrev_Click(object sender, EventArgs e)
    {
        try
        {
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
    /// <summary>
    /// As with the previous button, the page box is cleared first so the stored page number drives
    /// the rebind.
    /// </summary>
    protected void btnNext_Click(object sender, EventArgs e)
    {
        try
        {
            txtPageNo.Text = string.Empty;
            double totalpage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double TotalPage1 = Math.Ceiling(totalpage);
            if (TotalPage1 > 10)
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
    /// <summary>
    /// Jumps to the typed page when it lies within the total page count, taken as the record count
    /// over 10 rounded up. With 35 records that is 4 pages, so 4 is accepted and 5 is silently
    /// ignored. A blank or 0 entry gets an error message, and non-numeric text throws inside the
    /// try, where its message is shown.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double totalpage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(10);
                double TotalPage = Math.Ceiling(totalpage);
                if (TotalPage >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblMsgSearch.Text = string.Empty;
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    bindGrdTemplate();
                }
            }
            else
            {
                lblMsgSearch.ForeColor = System.Drawing.Color.Red;
                lblMsgSearch.Text = "Can't go by Zero(0) or blank text.";
            }
        }
        catch (Exception ex)
        {
            lblMsgSearch.Text = ex.Message;
        }
    }

    /// <summary>
    /// Hides the popup by setting display none on both elements and clears its message; the field
    /// contents stay.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblShowMsg.Text = string.Empty;
    }
}
