/*
 * Drives a page for maintaining custom report records, where each record has a branch, a short
 * name, a report name and a report file name, all sent to stored procedures through
 * SmsServicesClient using a Hashtable of named parameters. On first load it checks the session,
 * sets the add, edit, delete, print and view flags in ViewState, then fills the branch lists and
 * the paged grid. Later handlers read those flags before saving or deleting, and they share the
 * PageNumber, CountRecord and ID values kept in ViewState. The grid is rebound through
 * BindMainGrid after every search, save, delete and page change, so the record count and the
 * current page stay in step with the last query.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using WebService;
using System.Collections;
using System.Drawing;

public partial class Masters_CustomReport : System.Web.UI.Page
{
    #region PageLoad

    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing UserID in the session means no login, so the request ends with a redirect and
        // none of the binding below runs.
        if (Session["UserID"] != null)
        {
            // Binding and permission setup happen only on the first request; postbacks rely on
            // view state to keep the flags, the dropdown items and the grid rows.
            if (!IsPostBack)
            {
                ViewState["PageNumber"] = 1;
                // Admins get every flag set to "True" without a lookup. A user type that is
                // neither ADMIN nor USER gets no flags and no binding.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    BindBranch();
                    BindMainGrid();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    
                    // CheckPermission must run before the UVIEW test, because it is what writes
                    // the UVIEW entry that the test reads.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        BindMainGrid();
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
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
    /// Looks up this user's rights for the CustomReport menu and stores each right as a string flag
    /// in ViewState. Every caller compares those strings with "True" exactly.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable hshin = new Hashtable();
            DataTable dt = new DataTable();

            hshin.Add("Identity", "CheckPermission");
            hshin.Add("UserName", Session["UserName"]);
            hshin.Add("Password", Session["Password"]);
            hshin.Add("MenuName", "CustomReport");
            dt = obj.GetTable("USP_login", hshin);
            // Only the first returned row is used. When no row comes back, every right is denied.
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
            obj = null;
            hshin = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // Any failure in the lookup denies every right, so a service error never leaves a flag
            // unset or granted.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Binds the same branch table to both the form's branch list and the search branch list,
    /// showing ShortCode and using ID as the value.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable hshin = new Hashtable();
            DataTable dt = new DataTable();
            hshin.Add("Identity", "BindBranch");            
            hshin.Add("UserID", Session["Userid"].ToString());
            hshin.Add("FY", Session["FY"].ToString());
            dt = obj.GetTable("Usp_MasterBindData", hshin);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();

            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dt;
            ddlSerachBranch.DataBind();
            obj = null;
            hshin = null;
            dt = null;            
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Loads one page of grid rows for the branch picked in the search list and the search text. It
    /// reads the total row count from the "count" column of the first returned row and keeps it in
    /// CountRecord, which the paging handlers use.
    /// </summary>
    private void BindMainGrid()
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable hshin = new Hashtable();
            DataTable dt = new DataTable();
            hshin.Add("Identity", "GridBind");
            hshin.Add("BranchID", ddlSerachBranch.SelectedValue);
            // A page number typed in txtPageNo takes priority over the stored PageNumber. That is
            // why the prev, next and search handlers clear the box before rebinding. Text that is
            // not a number makes Convert.ToInt32 throw, and the catch below shows the message.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                hshin.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                hshin.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            hshin.Add("SeachItem", SerachtxtRcptChqNo.Text.Trim());
            dt = obj.GetTable("USP_mstCustomReports", hshin);
            
            if (dt.Rows.Count > 0)
            {
                grdMain.DataSource = dt;
                grdMain.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdMain.DataSource = dt;
                grdMain.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            obj = null;
            hshin = null;
            dt = null; 
        }
        catch(Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    #endregion

    /// <summary>
    /// Opens the popup form in add mode. Clear resets the fields and sets the save button back to
    /// "Save".
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            lblSearchMeassage.Style.Add("display", "none");
            Clear();
        }
        else
        {
            lblSearchMeassage.Style.Add("display", "block");           
            lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// The button text chooses the action: "Save" inserts and needs UADD, and "Update" updates and
    /// needs UEDIT. The text is set to "Update" by GetData and back to "Save" by Clear. Any other
    /// mix of text and rights shows the permission denied message.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblShowMessage.Style.Add("display", "block");

        if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable hshin = new Hashtable();

            hshin.Add("BranchID", ddlBranch.SelectedValue);
            hshin.Add("ShortName", txtCode.Text);
            hshin.Add("ReportName", txtName.Text);
            hshin.Add("CRPName", txtRptName.Text);
            hshin.Add("Identity", "Insert");

            int save = obj.GetExecuteQuery("USP_mstCustomReports", hshin);
            if (save > 0)
            {
                lblShowMessage.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Save Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindMainGrid();
            }
            else
            {
                lblShowMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            obj = null;
            hshin = null;
        }
        else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
        {
            lblShowMessage.Style.Add("display", "block");
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable hshin = new Hashtable();

            // ViewState["ID"] holds the row chosen by the grid's Edits command.
            int id = Convert.ToInt32(ViewState["ID"]);
            hshin.Add("ID", id);
            hshin.Add("BranchID", ddlBranch.SelectedValue);
            // For the FR code, the report file comes from whichever format box is checked instead
            // of from txtRptName. The CheckedChanged handlers keep at most one box checked, so
            // Hashtable.Add is called at most once for CRPName. If no box is checked, no CRPName
            // entry is sent.
            if (txtCode.Text == "FR")
            {
                if (Format1.Checked == true)
                {
                    hshin.Add("CRPName", "FeeReceiptSingle.rpt");
                }
                if (Format2.Checked == true)
                {
                    hshin.Add("CRPName", "FeeReceiptDouble.rpt");
                }
                if (Format3.Checked == true)
                {
                    hshin.Add("CRPName", "FeeReceiptDouble2L.rpt");
                }
            }
            else
	        {
                 hshin.Add("CRPName", txtRptName.Text);
	        }
           
            hshin.Add("ShortName", txtCode.Text);
            hshin.Add("ReportName", txtName.Text);
            hshin.Add("Identity", "Update");

            int save = obj.GetExecuteQuery("USP_mstCustomReports", hshin);
            if (save > 0)
            {
                lblShowMessage.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindMainGrid();
            }
            else
            {
                lblShowMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Not Updated Successfully</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            obj = null;
            hshin = null;

            // The format choices are cleared after each update attempt so the next edit starts
            // with none selected.
            Format1.Checked = false;
            Format2.Checked = false;
            Format3.Checked = false;
        }
        else
        {
            lblShowMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// A new search starts at page 1, and the typed page number is cleared so BindMainGrid uses the
    /// stored one.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindMainGrid();
        lblSearchMeassage.Style.Add("display", "none");
        lblShowMessage.Style.Add("display", "none");
    }

    protected void grdMain_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            // Edit opens the form without checking UEDIT here; that right is checked when Update
            // is pressed in btnSave_Click. The branch list is disabled so an edit cannot move a
            // record to another branch, and Clear enables it again.
            if (e.CommandName == "Edits")
            {
                lblSearchMeassage.Style.Add("display", "none");
                lblShowMessage.Style.Add("display", "none");

                string Edit = e.CommandArgument.ToString();
                ViewState["ID"] = Edit;
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");

                GetData(Convert.ToInt32(Edit));
                ddlBranch.Enabled = false;
            }
            // Delete checks UDELETE before calling Delete with the row ID passed in the command
            // argument.
            if (e.CommandName == "Deletes")
            {
                lblSearchMeassage.Style.Add("display", "block");

                if (ViewState["UDELETE"].ToString() == "True")
                {
                    string form_id_to_delete = e.CommandArgument.ToString();

                    Delete(Convert.ToInt32(form_id_to_delete));
                }
                else
                {
                    lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }

        }
        catch (Exception ex)
        {
            lblShowMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills the form from the record with the given ID and switches the save button to "Update".
    /// For the FR code the short name is locked and the file name box is replaced by the three
    /// format choices. Every other code gets the plain file name box back.
    /// </summary>
    private void GetData(int AID)
    {
        lblShowMessage.Style.Add("display", "none");

        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable hshin = new Hashtable();
            DataTable dt = new DataTable();

            hshin.Add("ID", AID);
            hshin.Add("Identity", "GetData");
            dt = obj.GetTable("dbo.USP_mstCustomReports", hshin);

            if (dt.Rows.Count > 0)
            {
                ddlBranch.SelectedValue = dt.Rows[0]["BranchID"].ToString();
                txtCode.Text = dt.Rows[0]["ShortName"].ToString();
                txtName.Text = dt.Rows[0]["ReportName"].ToString();
                txtRptName.Text = dt.Rows[0]["CRPName"].ToString();

                if (txtCode.Text == "FR")
                {
                    txtCode.Enabled = false;
                    txtRptName.Visible = false;
                    Format1.Visible = true;
                    Format2.Visible = true;
                    Format3.Visible = true;
                }
                else
                {
                    txtCode.Enabled = true ;
                    txtRptName.Visible = true;
                    Format1.Visible = false;
                    Format2.Visible = false;
                    Format3.Visible = false;
                }
            }
            // The button is set to "Update" even when no row comes back, so saving then sends an
            // update with the stored ID and whatever the fields hold.
            btnSave.Text = "Update";

            obj = null;
            hshin = null;
            dt = null; 
        }
        catch (Exception ex)
        {
            lblShowMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Deletes the record with the given ID and refreshes the grid only when the procedure reports
    /// one or more affected rows.
    /// </summary>
    private void Delete(int AID)
    {
        try
        {
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable hshin = new Hashtable();
                        
            hshin.Add("Identity", "Delete");
            hshin.Add("ID", AID);
            int del = obj.GetExecuteQuery("USP_mstCustomReports", hshin);
            if (del > 0)
            {
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindMainGrid(); ;
            }
            else
            {
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Not Deleted !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            obj = null;
            hshin = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.ForeColor = System.Drawing.Color.Red;
            lblSearchMeassage.Text = ex.Message;
        }
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
        lblShowMessage.Text = string.Empty;
        lblSearchMeassage.Text = string.Empty;
        lblShowMessage.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
    }

    /// <summary>
    /// Walks every posted form key, looks up a control with that name, and empties it if it is a
    /// TextBox or a DropDownList. Setting SelectedIndex to -1 clears the list's selection.
    /// Afterwards it puts the form back into add mode.
    /// </summary>
    private void Clear()
    {
        Control ctrl;
        foreach (string ctl in Request.Form.AllKeys)
        {
            #region NEW
            ctrl = Page.FindControl(ctl);
            if (ctrl is TextBox)
            {
                TextBox txtInput = (TextBox)ctrl;
                txtInput.Text = string.Empty;
            }
            else if (ctrl is DropDownList)
            {
                DropDownList ddlList = (DropDownList)ctrl;
                ddlList.SelectedIndex = -1;
            }
            #endregion
        }
        ddlBranch.Enabled = true;
        btnSave.Text = "Save";
    }

    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        lblShowMessage.Style.Add("display", "none");
    }

    /// <summary>
    /// Jumps to the typed page, checking it against the page count worked out as ten rows per page.
    /// For example, a CountRecord of 25 gives 2.5, which rounds up to 3, so pages 1 to 3 load.
    /// Typing 4 does nothing and shows no message.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double pages = (Convert.ToDouble(ViewState["CountRecord"]) / 10);
                double page = (Math.Ceiling(pages));

                if (page >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblSearchMeassage.Text = string.Empty;
                    lblSearchMeassage.Style.Add("display", "none");
                    lblShowMessage.Style.Add("display", "none");
                    // The typed page is also stored in PageNumber, so the prev and next handlers
                    // continue from it after they clear the box.
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindMainGrid();
                }
            }
            else
            {
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    private void ShowMessage(string msg)
    {
        string script = "alert('" + msg + "');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", script, true);
    }

    protected void ImgCloseDiv_Click(object sender, ImageClickEventArgs e)
    {
        fade.Style.Add("display", "block");
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");

    }

    /// <summary>
    /// Changing the search branch restarts at page 1 in the same way as a new search.
    /// </summary>
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindMainGrid();
        lblSearchMeassage.Style.Add("display", "none");
        lblShowMessage.Style.Add("display", "none");
    }

    int i;
    /// <summary>
    /// Moves back one page, never below 1. The typed page box is cleared first because BindMainGrid
    /// would otherwise use it instead of the stored page.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        lblShowMessage.Style.Add("display", "none");

        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindMainGrid();
            }
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Advances one page when the stored count divided by the current page number, rounded up, is
    /// more than 10. For example, with a CountRecord of 35 and page 1, 35 is more than 10, so page
    /// 2 loads. With a CountRecord of 35 and page 4, 8.75 rounds up to 9, so the page stays at 4.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        lblShowMessage.Style.Add("display", "none");

        try
        {
            txtPageNo.Text = string.Empty;
            double pages = (Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]));
            double page = (Math.Ceiling(pages));

            if (page > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindMainGrid();
            }
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Each format handler unchecks the other two boxes, so the three boxes act as a single choice
    /// for the FR report file.
    /// </summary>
    protected void Format1_CheckedChanged(object sender, EventArgs e)
    {
        Format2.Checked = false;
        Format3.Checked = false;
    }
    protected void Format2_CheckedChanged(object sender, EventArgs e)
    {
        Format1.Checked = false;
        Format3.Checked = false;
    }
    protected void Format3_CheckedChanged(object sender, EventArgs e)
    {
        Format1.Checked = false;
        Format2.Checked = false;
    }
}
