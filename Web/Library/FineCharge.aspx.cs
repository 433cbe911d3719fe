/*
 * Manages a library's fine-charge settings, each a number of days and a late fine per day for
 * either students or employees within the financial year held in session. Every data operation
 * calls the stored procedure Usp_libMstFineCharge through the web service client, and the
 * "identity" entry in a Hashtable picks the operation: Check, Insert, Update, GridBind, GetData or
 * Delete. One popup, made visible by showing the light and fade elements, serves both adding and
 * editing. The text of btnSave, "Save" or "Update", is the state that tells btnSave_Click which
 * path to take. The id of the row being edited is carried across postbacks in ViewState["ID"], and
 * results and errors are written as HTML into lblMessage.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;
using System.Collections;
public class Library_FineCharge : System.Web.UI.Page
{
    protected ScriptManager ScriptManager1;
    protected Label lblPageName;
    protected DropDownList ddlForwhom;
    protected Label lblGridMsg;
    protected Button btnAddNew;
    protected Label lblShowMsg;
    protected GridView grdAddFineCharg;
    protected Label lblRecordCount;
    protected ImageButton btnPrev;
    protected ImageButton btnNext;
    protected TextBox txtPageNoGo;
    protected Button btnGo;
    protected System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected Label lblContentMessage;
    protected ImageButton imgClose;
    protected Label lblDays;
    protected TextBox txtDays;
    protected Label lblLateFinePerDay;
    protected TextBox txtLateFinePerDay;
    protected RadioButton RbStudent;
    protected RadioButton RbEmployee;
    protected Label lblMessage;
    protected Button btnSave;
    protected Panel Panel1;
    protected Button btnReset;
    protected System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected UpdatePanel UpdatePanel1;

    /// <summary>
    /// Only the first request shows the content, puts the popup into Save mode and fills the grid;
    /// postbacks leave these steps to the event handlers.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AllContent.Visible = true;
            btnSave.Text = "Save";
            BindGridviewFine();
        }
    }
//Button Addnew Code
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        // Hides messages from earlier actions so the popup opens without stale text.
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        // Showing light and fade together opens the popup over the page.
        light.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        // Editing disables the group choice, so it is enabled again here because a new record
        // needs a group.
        RbStudent.Enabled = true;
        RbEmployee.Enabled = true;
        // Resets the mode, so a popup that was closed during an edit does not leave btnSave
        // updating the old row.
        btnSave.Text = "Save";
        txtDays.Text = string.Empty;
        txtLateFinePerDay.Text = string.Empty;
    }
//Button Close Code
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        // Closing hides the popup and clears both message labels, but leaves the button caption
        // and ViewState["ID"] as they were.
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMessage.Text = string.Empty;
        lblShowMsg.Text = string.Empty;
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
      }
//button Save Code
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Made visible first because each branch below ends by writing a result or an error into
        // this label.
        lblMessage.Style.Add("display", "block");
        // The caption is the only mode switch; a caption other than "Save" or "Update" makes the
        // click do nothing.
        if (btnSave.Text == "Save")
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            // "Check" asks the procedure for existing rows of this year and group; any row
            // returned is treated as a duplicate and the insert is skipped.
            ht.Add("identity", "Check");
            ht.Add("Fy", Session["fy"]);
            // Any state other than RbStudent checked, including neither button checked, is sent as
            // Employee.
            if (RbStudent.Checked)
            {
                ht.Add("Forwhom","Student");
            }
            else
            {
                ht.Add("Forwhom","Employee");
            }
            dt = ws.GetTable("Usp_libMstFineCharge", ht);
            if (dt.Rows.Count > 0)
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>You Can not Add Duplicate Record!!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                // Even on refusal the grid is rebound and the inputs are cleared, so the user
                // starts the entry again.
                BindGridviewFine();
                txtDays.Text = string.Empty;
                txtLateFinePerDay.Text = string.Empty;
                return;

            }
            else
            {                
                // fnSave writes its own success or failure message, so this branch only refreshes
                // the grid and clears the inputs.
                fnSave();
                BindGridviewFine();
                txtDays.Text = string.Empty;
                txtLateFinePerDay.Text = string.Empty;
                return;
            }
        }
        else if (btnSave.Text == "Update")
        {
            // DataUpdate takes the row id from ViewState["ID"], which grdAddFineCharg_RowCommand
            // stored when the edit began.
            DataUpdate();
            BindGridviewFine();
        }
    }
//function write for save
    public void fnSave()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("identity", "Insert");
            // Days and fine are sent as trimmed text; this page parses neither value, so any
            // conversion happens past the service call.
            ht.Add("Days", txtDays.Text.Trim());
            ht.Add("LateFinePerDay", txtLateFinePerDay.Text.Trim());
            if (RbStudent.Checked)
            {
                ht.Add("ForWhom", "Student");
            }
            else
            {
                ht.Add("ForWhom", "Employee");
            }
            ht.Add("FY", Session["FY"]);
            // A return above zero is read as success; zero or less shows the failure popup
            // instead.
            int i = ws.GetExecuteQuery("Usp_libMstFineCharge", ht);
            if (i > 0)
            {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else
            {
                                   lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved!!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            ws = null;
            ht = null;
        }         
        catch (Exception ex)
         {
            // An exception replaces the popup HTML with the bare exception text.
            lblMessage.Text = ex.Message;
         }
     }
//function write for update
    public void DataUpdate()
    {
        try
         {
            lblMessage.Style.Add("display", "block");
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            // Only the days, the fine and the id are sent, so an update never changes a record's
            // group or year; the disabled radio buttons match this.
            ht.Add("Identity", "Update");
         
            ht.Add("Days", txtDays.Text.Trim());
            ht.Add("LateFinePerDay", txtLateFinePerDay.Text.Trim());
            // The id is the string stored from the grid's CommandArgument.
            ht.Add("id", ViewState["ID"]);
            int i = ws.GetExecuteQuery("Usp_libMstFineCharge", ht);
            if (i > 0)
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Update Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated!!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            ws = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
//function write for griedbind
    public void BindGridviewFine()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            // Always asks for page 1 with a page size of 10, filtered by the group chosen in
            // ddlForwhom.
            ht.Add("Identity", "GridBind");
            ht.Add("@search", ddlForwhom.SelectedValue);
            ht.Add("PageNumber","1");
            ht.Add("Pagesize","10");
            ht.Add("Fy",Session["Fy"]);
            dt = ws.GetTable("Usp_libMstFineCharge", ht);
            if (dt.Rows.Count > 0)
                {
                    grdAddFineCharg.DataSource = dt;
                    grdAddFineCharg.DataBind();
                }
            else
            {
              // Binding a null source empties the grid, so rows from the earlier bind do not stay
              // after, for example, the last record is deleted.
              grdAddFineCharg.DataSource = null;
            grdAddFineCharg.DataBind();
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Reruns the GridBind query for the newly selected group, starting again at page 1.
    /// </summary>
    protected void ddlEntity_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "GridBind");
            ht.Add("search", ddlForwhom.SelectedValue);
            ht.Add("PageNumber", "1");
            ht.Add("Pagesize", "10");
            ht.Add("Fy", Session["fy"]);
            dt = ws.GetTable("Usp_libMstFineCharge", ht);
            // Like BindGridviewFine, an empty result empties the grid.
            if (dt.Rows.Count > 0)
                {
                grdAddFineCharg.DataSource = dt;
                grdAddFineCharg.DataBind();
                }
            else
            {
                grdAddFineCharg.DataSource = dt;
                grdAddFineCharg.DataBind();
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }


    protected void grdAddFineCharg_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // "Edites" opens the popup in Update mode for the row whose id comes in CommandArgument.
        if (e.CommandName == "Edites")
        {
            try
            {
                txtDays.Style.Add("display", "block");
                txtLateFinePerDay.Style.Add("display", "block");
                string id = e.CommandArgument.ToString();
                // Stored in ViewState so that the later Save click, which is a separate postback,
                // still knows which row to update.
                ViewState["ID"] = id.ToString();
                light.Style.Add("display", "Block");
                fade.Style.Add("display", "Block");
                // The group cannot be changed during an edit because DataUpdate does not send it.
                RbStudent.Enabled = false;
                RbEmployee.Enabled = false;
                btnSave.Text = "Update";
                // Convert.ToInt32 throws on a non-numeric argument; the catch below then shows the
                // exception text.
                GetDataForUpdate(Convert.ToInt32(id));
            }
            catch (Exception ex)
            {
                lblMessage.Text = ex.Message;
            }
       
        }
        // Delete runs at once with no confirmation on this side; DataDelete refreshes the grid
        // itself when it succeeds.
        if (e.CommandName == "Deletes")
        {
            lblGridMsg.Style.Add("display", "block");
            string StrID = e.CommandArgument.ToString();
            DataDelete(Convert.ToInt32(StrID));
        }
    }
    protected void btnReset_Click(object sender, EventArgs e)
     {
        // Only the text boxes are cleared; the mode and ViewState["ID"] remain, so in Update mode
        // a following Save still updates the same row.
        txtDays.Text = string.Empty;
        txtLateFinePerDay.Text = string.Empty;
    }
//function write for getdataForupdate
    public void GetDataForUpdate(int id)
    {
        try
        {
            
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            // GetData looks a row up by id alone, without the year or group.
            ht.Add("ID", id);
            ht.Add("Identity", "GetData");
            dt = ws.GetTable("Usp_libMstFineCharge", ht);
            // If no row comes back, the text boxes keep whatever they already held.
            if (dt.Rows.Count > 0)
            {
                // Only the first returned row is read.
                txtDays.Text = dt.Rows[0]["Days"].ToString();
                txtLateFinePerDay.Text = dt.Rows[0]["LateFinePerDay"].ToString();
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
 //function write for Deleteing
    public void DataDelete(int id)
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("Identity", "Delete");
            ht.Add("ID", id);
            // As with insert and update, a return above zero counts as a successful delete.
            int i = ws.GetExecuteQuery("Usp_libMstFineCharge", ht);
            if (i > 0)
            {
                              lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                // The grid is rebound only after a successful delete; on failure the rows shown
                // stay as they were.
                BindGridviewFine();
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Not Deleted </h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            ws = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
}
