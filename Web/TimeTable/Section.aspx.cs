/*
 * Lists, searches, adds, edits and deletes sections on one page, with every call going to the
 * USP_TTmstSection procedure and an Identity key choosing the action. SectionGridBind fetches one
 * page of rows and stores the total from the first row's count column in ViewState["CountRecord"],
 * which the next and go-to-page handlers read. The current page lives in ViewState["PageNumber"],
 * but a valid number typed in txtPageNo overrides it. Edit mode is held in btnSave's text: an
 * Edits command loads the row into txtSection and lblID and switches the button to Update, and
 * btnReset switches it back to Save.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Data;


public partial class TimeTable_Section : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Page 1 is seeded only on first load; later requests keep whatever the paging
            // handlers stored.
            ViewState["PageNumber"] = 1;
            SectionGridBind();
        }
    }
    #region GridBind
    private void SectionGridBind()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "SectionGridBind");
        int typedPage;
        // A number typed in txtPageNo wins over ViewState, which is why the previous and next
        // handlers empty that box before rebinding. Blank, "0" and non-numeric text fall back to
        // the stored page.
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            ht.Add("PageNumber", typedPage);
        }
        else
        {
            ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }
        
        // Search is only added when the box has text, so an empty box sends no Search key at all.
        if (txtSearch.Text != null && txtSearch.Text != "")
        {
            ht.Add("Search", txtSearch.Text);
        }
        dt = ws.GetTable("USP_TTmstSection", ht);
        // An empty result clears the grid and sets the count label and CountRecord to zero.
        if (dt.Rows.Count > 0)
        {
            grdMainQuick.DataSource = dt;
            grdMainQuick.DataBind();
            // Only row 0 is read for the total; through CountRecord it decides whether
            // btnNext_Click and btnGrdGO_Click may move to another page.
            lblRecordCount.Text = dt.Rows[0]["count"].ToString();
            ViewState["CountRecord"] = dt.Rows[0]["count"];
        }
        else
        {
            grdMainQuick.DataSource = dt;
            grdMainQuick.DataBind();
            lblRecordCount.Text = "0";
            ViewState["CountRecord"] = 0;
        }
    }
    #endregion

    #region GridView RowCommand
    protected void grdMainQuick_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // The command argument is converted to the record ID that GetData and Delete send to the
        // procedure.
        if (e.CommandName == "Edits")
        {
            // The message label is hidden while editing so an earlier popup does not reappear over
            // the form.
            lblmsg.Style.Add("display", "none");
            String RowNumber = e.CommandArgument.ToString();
            GetData(Convert.ToInt32(RowNumber));
            btnSave.Text = "Update";
        }
        if (e.CommandName == "Deletes")
        {
            lblmsg.Style.Add("display", "block");
            String RowNumber = e.CommandArgument.ToString();
            Delete(Convert.ToInt32(RowNumber));
            // Rebinding after the delete refreshes the grid and CountRecord on the same page
            // number, whether or not a row was removed.
            SectionGridBind();
        }
    }
    /// <summary>
    /// Fills the form from the SelectSection row. When no row comes back the form is left as it
    /// was, yet the caller still switches the button to Update.
    /// </summary>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        ht.Add("ID", ID);
        ht.Add("Identity", "SelectSection");
        DataTable dt = ws.GetTable("USP_TTmstSection", ht);
        if (dt.Rows.Count > 0)
        {
            txtSection.Text = dt.Rows[0]["Section"].ToString();
            lblID.Text = dt.Rows[0]["ID"].ToString();
            btnSave.Text = "Update";
        }
    }
    private void Delete(int ID)
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        ht.Add("Identity", "DeleteSection");
        ht.Add("ID", ID);
        int result = ws.GetExecuteQuery("USP_TTmstSection", ht);
        // A positive count from the procedure is taken as success; zero or less shows the
        // not-deleted popup.
        if (result > 0)
        {
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    #endregion
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "block");
        try
        {
            // The button text is the mode switch: "Save" inserts, and any other text updates the
            // record whose ID sits in lblID.
            if (btnSave.Text == "Save")
            {
                // Only the insert path checks for an empty name, and this message is plain text
                // rather than the popup markup.
                if (txtSection.Text == "")
                {
                    lblmsg.Text = "Please Enter Section Name!";
                    return;
                }
                WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                ht.Add("Section", txtSection.Text);
                ht.Add("Identity", "InsertSection");
                int result = ws.GetExecuteQuery("USP_TTmstSection", ht);
                lblmsg.Text = "";
                // Zero affected rows is reported as a duplicate, and the grid is rebound only on
                // success.
                if (result > 0)
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    SectionGridBind();
                }
                else
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Already Exist !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                lblmsg.Text = "";
                updatesection();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Sends the edited name with lblID's text as the ID and refreshes the grid only when the
    /// procedure reports a positive count. Its own try block turns failures into an alert before
    /// they reach btnSave_Click's handler.
    /// </summary>
    private void updatesection()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("Section", txtSection.Text);
            ht.Add("ID", lblID.Text);
            ht.Add("Identity", "UpdateSection");
            int rslt = ws.GetExecuteQuery("USP_TTmstSection", ht);
            lblmsg.Text = "";
            if (rslt > 0)
            {
                lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                SectionGridBind();
            }
            else
            {
                lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Returns the form to insert mode. lblID keeps its old value, but it is not read while the
    /// button says Save.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        txtSection.Text = string.Empty;
        btnSave.Text = "Save";
        lblmsg.Text = "";
        txtSearch.Text = "";
    }
    private void ShowMessage(string msg)
    {
        // JavaScriptStringEncode escapes quotes and line breaks so the exception text cannot end
        // the single-quoted alert string early.
        string strMsg = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        // With the fixed key "Confirmation", a second registration with the same type and key in
        // one request is ignored.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", strMsg, true);
    }
    /// <summary>
    /// Rebinds with the current search text and stored page; PageNumber is not reset, so a search
    /// runs against whichever page is current.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        SectionGridBind();
        lblmsg.Style.Add("display", "none");
    }
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblmsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // Page 1 is the floor; clicking previous there does nothing.
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                SectionGridBind();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        lblmsg.Style.Add("display", "none");
        txtPageNo.Text = string.Empty;
        // Divides the total by the current page and advances while the rounded-up result exceeds
        // 10. For 25 records on page 2, 25 / 2 = 12.5 rounds to 13, so page 3 is loaded; with 0
        // records nothing happens.
        double recordsPerPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
        double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);
        if (roundedRecordsPerPage > 10)
        {
            ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
            SectionGridBind();
        }
    }
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "block");
        int goPage;
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out goPage))
        {
            // Page count is the total over 10, rounded up: 25 records give 2.5, so 3, and pages 1
            // to 3 are accepted. A larger number leaves the page unchanged and shows no message.
            double pages = Convert.ToDouble(ViewState["CountRecord"]) / 10;
            double pageCount = Math.Ceiling(pages);
            if (pageCount >= goPage)
            {
                ViewState["PageNumber"] = goPage;
                SectionGridBind();
            }
        }
        else
        {
            // Reached for blank, "0" or non-numeric text.
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
}
