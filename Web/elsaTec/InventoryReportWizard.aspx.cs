/*
 * Lets a signed-in user pick one inventory report with radio buttons, set its filters and open it
 * in ReportViewer.aspx, either on screen or as an Excel export. On the first request Page_Load
 * checks the session and stores five permission flags in ViewState, which later postbacks read.
 * Admins get every flag; users get theirs from the CheckPermission service call. It then fills the
 * dropdowns and the class and section grids through SmsServicesClient.GetTable, each call naming a
 * stored procedure and passing an "Identity" key. Each radio handler shows or hides the filter
 * controls its report uses, and the View and Export buttons turn the checked grid rows and
 * dropdown values into a query string and redirect.
 */
using AjaxControlToolkit;
using System;
using System.Data;
using System.Collections;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Code-behind for the wizard page; every filter value lives in a server control, so postbacks
/// carry the user's choices without extra state beyond the ViewState flags.
/// </summary>
public class elsaTec_InventoryReportWizard : System.Web.UI.Page
{
    /// <summary>
    /// Protected control fields whose names match the control IDs in the page markup, so ASP.NET
    /// assigns them before Page_Load runs.
    /// </summary>
    protected System.Web.UI.ScriptManager ScriptManager1;
    protected System.Web.UI.UpdateProgress UpdateProgress2;
    protected Label lblPageName;
    protected RadioButton rbItemList;
    protected Label lblItemList;
    protected RadioButton rbPurchaseList;
    protected Label lblPurchaseList;
    protected RadioButton rbSaleList;
    protected Label lblSaleList;
    protected RadioButton rbSaleListDetail;
    protected Label lblSaleListDetail;
    protected RadioButton rbSaleItemlist;
    protected Label lblsaleitemlist;
    protected RadioButton rbCncelList;
    protected Label lblCancelList;
    protected RadioButton rbCncelPurchase;
    protected Label lblCncelPurchase;
    protected RadioButton rbReturnList;
    protected Label lblReturnList;
    protected RadioButton rbReturnListDetail;
    protected Label lblReturnListDetail;
    protected RadioButton rbScrap;
    protected Label lblScrap;
    protected RadioButton rbDueList;
    protected Label lblDueList;
    protected RadioButton rbAdvList;
    protected Label lblAdvList;
    protected RadioButton rbBooksetdatails;
    protected Label lblbooksetdatail;
    protected Label lblBranch;
    protected DropDownList ddlBranch;
    protected Label lblSBranch;
    protected DropDownList ddlSaleBranch;
    protected Label lblFromDate;
    protected TextBox txtFromDate;
    protected CalendarExtender CalendarExtender1;
    protected Label lblToDate;
    protected TextBox txtToDate;
    protected CalendarExtender CalendarExtender2;
    protected Label lblItemCate;
    protected DropDownList ddlItemCate;
    protected Label lblStatus;
    protected DropDownList ddlStatus;
    protected Button btnView;
    protected Button btnExport;
    protected Label lblMessage;
    protected Label lblclass;
    protected GridView grdClass;
    protected Label Label1;
    protected GridView grdSection;
    protected HtmlGenericControl AllContent;
    protected Label lblContentMessage;
    protected System.Web.UI.UpdatePanel UpdatePanel1;

    /// <summary>
    /// Comma-separated data-key values of the checked class and section rows; a new page object is
    /// created per request, so both start empty on each postback before IsSelectedClassBind and
    /// IsSelectedSectionBind fill them.
    /// </summary>
    string IsCheckedClassesVal = string.Empty;
    string IsCheckedSectionVal = string.Empty;

    #region "Method"

    /// <summary>
    /// Entry point for every request: non-logged-in users are sent away, and only the first GET
    /// sets permissions and fills the lists, since postbacks reuse ViewState and the controls'
    /// posted state.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing UserID in session means the user is not signed in.
        if (Session["UserID"] != null)
        {
            // Binding runs only once; rebinding on postback would reset the user's dropdown
            // selections and grid checkboxes before the click handlers read them.
            if (!IsPostBack)
            {
                ////////// for authentication not applicable for admin
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ////////// for authentication not applicable for admin
                    ViewState["UADD"] = "True";
                    // Admins skip the permission lookup, so every flag is the literal text "True",
                    // matching the string comparisons made later in the button handlers.
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // Order matters: BindBranch must fill ddlBranch before BindClass, because
                    // BindClass filters classes by ddlBranch.SelectedValue, which is empty until
                    // the branch list is bound.
                    BindItemCategory();
                    BindSaleBranch();
                    BindBranch();
                    BindClass();
                    BindSection();
                    // Both dates default to today; in the "dd/MM/yyyy" custom pattern the slash is
                    // replaced by the current culture's date separator, and the text is sent to
                    // the report as typed.
                    txtFromDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                    txtToDate.Text = DateTime.Now.ToString("dd/MM/yyyy");

                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission sets all five flags on every path (data row, no row or
                    // exception), so the UVIEW read below always finds a value for USER accounts.
                    CheckPermission();
                    // Only the exact text "True" grants access; any other stored value leaves the
                    // content hidden and shows the denial message.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        txtFromDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                        txtToDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                        BindSaleBranch();
                        BindItemCategory();
                        BindBranch();
                        BindClass();
                        BindSection();
                    }

                    else
                    {
                        // No lists are bound on this path, so the dropdowns and grids stay empty
                        // for the denied user.
                        lblContentMessage.ForeColor = System.Drawing.Color.Red;
                        lblContentMessage.Text = "Permission Denied...You can't see the Page!";
                    }

                }

            }
        }
        else
        {
            // Passing true ends the response right after the redirect, so nothing later in the
            // page lifecycle runs for an unsigned request.
            Response.Redirect("~/Login.aspx", true);

        }
    }
    #region "Check Permission Method"
    /// <summary>
    /// Reads this user's rights for the "Inventory Report Wizard" menu through the USP_login
    /// procedure, using the user name and password kept in session. The first returned row's UADD,
    /// UDELETE, UEDIT, UPRINT and UVIEW columns are copied into ViewState as strings; an empty
    /// result or any exception sets all five to "False", and an exception's text is also shown in
    /// lblMessage.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objDAl = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            DataTable dt = new DataTable();

            // The "Identity" entry tells the shared stored procedure which operation to perform;
            // the other entries are its parameters.
            htbl.Add("Identity", "CheckPermission");
            htbl.Add("UserName", Session["UserName"]);
            htbl.Add("Password", Session["Password"]);
            htbl.Add("MenuName", "Inventory Report Wizard");

            dt = objDAl.GetTable("USP_login", htbl);
            // Only row 0 is used; additional rows are ignored.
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

            objDAl = null;
            htbl = null;
            dt = null;
        }
        catch (Exception Ex)
        {
            // Denying everything on error keeps later "True" checks from passing when the lookup
            // failed partway through copying columns.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMessage.Text = Ex.Message.ToString();
        }
    }
    #endregion
    #region "Bind Item Category"

    /// <summary>
    /// Fills the item category dropdown from USP_stkMstItem and puts a "Select" row with ID 0 at
    /// the top, so with no choice made the reports receive ItemC=0 and ItemWords=Select. The
    /// returned table must have BookSetName and ID columns, or setting the new row's fields throws
    /// and the error text goes to lblMessage.
    /// </summary>
    private void BindItemCategory()
    {
        try
        {
            WebService.SmsServicesClient objDAl = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            DataTable dt = new DataTable();
            htbl.Add("Identity", "BindCategory");
            dt = objDAl.GetTable("USP_stkMstItem", htbl);
            DataRow dr = dt.NewRow();
            dr["BookSetName"] = "Select";
            dr["ID"] = 0;
            // InsertAt index 0 makes the placeholder the first and default item rather than the
            // last.
            dt.Rows.InsertAt(dr, 0);
            ddlItemCate.DataSource = dt;
            ddlItemCate.DataTextField = "BookSetName";
            ddlItemCate.DataValueField = "ID";
            ddlItemCate.DataBind();

            objDAl = null;
            htbl = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message.ToString();
        }
    }
    #endregion
    /// <summary>
    /// Collects the first DataKeys value of each grdClass row whose "chkChild" checkbox is ticked.
    /// For example, if the rows keyed 4 and 7 are checked, the loop builds "4,7," and the trailing
    /// comma is cut, giving "4,7". With nothing checked the field stays empty and ClassID is sent
    /// blank.
    /// </summary>
    private void IsSelectedClassBind()
    {
        CheckBox chkChild;
        foreach (GridViewRow gvrow in this.grdClass.Rows)
        {
            chkChild = (CheckBox)gvrow.FindControl("chkChild");
            if (chkChild.Checked)
            {
                IsCheckedClassesVal += grdClass.DataKeys[gvrow.RowIndex].Values[0].ToString() + ',';
            }
        }
        // The emptiness check is needed because LastIndexOf returns -1 on an empty string, and
        // Remove(-1) would throw.
        if (IsCheckedClassesVal != "")
        {
            IsCheckedClassesVal = IsCheckedClassesVal.Remove(IsCheckedClassesVal.LastIndexOf(','));
        }
    }
    /// <summary>
    /// Same as IsSelectedClassBind but for grdSection, whose row checkbox ID is "chkSectionChild";
    /// the result goes to IsCheckedSectionVal and is sent as SectionID.
    /// </summary>
    private void IsSelectedSectionBind()
    {
        CheckBox chkChild;
        foreach (GridViewRow gvrow in this.grdSection.Rows)
        {
            chkChild = (CheckBox)gvrow.FindControl("chkSectionChild");
            if (chkChild.Checked)
            {
                IsCheckedSectionVal += grdSection.DataKeys[gvrow.RowIndex].Values[0].ToString() + ',';
            }
        }
        if (IsCheckedSectionVal != "")
        {
            IsCheckedSectionVal = IsCheckedSectionVal.Remove(IsCheckedSectionVal.LastIndexOf(','));
        }
    }
    /// <summary>
    /// Loads the class grid for the branch currently selected in ddlBranch through the
    /// "mstBindClass" operation of USP_stkSale. It runs at first load and again when the branch
    /// changes; errors are shown as a browser alert through ShowMessage.
    /// </summary>
    private void BindClass()
    {
        try
        {
            WebService.SmsServicesClient objDAl = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            DataTable dt = new DataTable();
            htbl.Add("Identity", "mstBindClass");
            htbl.Add("BranchID", ddlBranch.SelectedValue);
            dt = objDAl.GetTable("USP_stkSale", htbl);

            grdClass.DataSource = dt;
            grdClass.DataBind();
            objDAl = null;
            htbl = null;
            dt = null;
            
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Loads the section grid for the session's financial year value "FY"; unlike BindClass it does
    /// not pass the branch, so the list does not depend on ddlBranch.
    /// </summary>
    private void BindSection()
    {
        try
        {
            WebService.SmsServicesClient objDAl = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            DataTable dt = new DataTable();
            htbl.Add("Identity", "mstBindSection");
            htbl.Add("FY", Session["FY"]);
            dt = objDAl.GetTable("USP_stkSale", htbl);

            grdSection.DataSource = dt;
            grdSection.DataBind();
            objDAl = null;
            htbl = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    #endregion

   

    /// <summary>
    /// Resets both dates to today and shows the date range and item category while hiding Status,
    /// matching the SaleList URL, which sends dates and category but no status.
    /// </summary>
    protected void rbSaleList_CheckedChanged(object sender, EventArgs e)
    {
        txtFromDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
        txtToDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
        this.txtFromDate.Visible = true;
        this.lblFromDate.Visible = true;
        this.txtToDate.Visible = true;
        this.lblToDate.Visible = true;
        this.ddlItemCate.Visible = true;
        this.lblItemCate.Visible = true;
        this.ddlStatus.Visible = false;
        this.lblStatus.Visible = false;
        this.ddlItemCate.Visible = true;
        this.lblItemCate.Visible = true;
    }
    /// <summary>
    /// Same layout as the sale list; the PurchaseList URL sends dates and category but no class,
    /// section or branch values.
    /// </summary>
    protected void rbPurchaseList_CheckedChanged(object sender, EventArgs e)
    {
        txtFromDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
        txtToDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");

        this.txtFromDate.Visible = true;
        this.lblFromDate.Visible = true;
        this.txtToDate.Visible = true;
        this.lblToDate.Visible = true;
        this.ddlItemCate.Visible = true;
        this.lblItemCate.Visible = true;
        this.ddlStatus.Visible = false;
        this.lblStatus.Visible = false;

    }
    /// <summary>
    /// Item List takes only a category, so the date fields are hidden; their text is left unchanged
    /// and is not sent for this report.
    /// </summary>
    protected void rbItemList_CheckedChanged(object sender, EventArgs e)
    {
        this.txtFromDate.Visible = false;
        this.lblFromDate.Visible = false;
        this.txtToDate.Visible = false;
        this.lblToDate.Visible = false;
        this.ddlItemCate.Visible = true;
        this.lblItemCate.Visible = true;
        this.ddlStatus.Visible = false;
        this.lblStatus.Visible = false;

    }
    /// <summary>
    /// Sale cancel list uses the same filters as the sale list, so it shows the same controls.
    /// </summary>
    protected void rbCncelList_CheckedChanged(object sender, EventArgs e)
    {
        txtFromDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
        txtToDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
        this.txtFromDate.Visible = true;
        this.lblFromDate.Visible = true;
        this.txtToDate.Visible = true;
        this.lblToDate.Visible = true;
        this.ddlItemCate.Visible = true;
        this.lblItemCate.Visible = true;
        this.ddlStatus.Visible = false;
        this.lblStatus.Visible = false;
        this.ddlItemCate.Visible = true;
        this.lblItemCate.Visible = true;
    }
    /// <summary>
    /// Purchase cancel list shows dates and category, matching what its URL sends.
    /// </summary>
    protected void rbCncelPurchase_CheckedChanged(object sender, EventArgs e)
    {
        txtFromDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
        txtToDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
        this.txtFromDate.Visible = true;
        this.lblFromDate.Visible = true;
        this.txtToDate.Visible = true;
        this.lblToDate.Visible = true;
        this.ddlItemCate.Visible = true;
        this.lblItemCate.Visible = true;
        this.ddlStatus.Visible = false;
        this.lblStatus.Visible = false;

    }
    /// <summary>
    /// Return reports send only the date range, so category and status are hidden.
    /// </summary>
    protected void rbReturnList_CheckedChanged(object sender, EventArgs e)
    {
        txtFromDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
        txtToDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
        this.txtFromDate.Visible = true;
        this.lblFromDate.Visible = true;
        this.txtToDate.Visible = true;
        this.lblToDate.Visible = true;
        this.ddlItemCate.Visible = false;
        this.lblItemCate.Visible = false;
        this.ddlStatus.Visible = false;
        this.lblStatus.Visible = false;

    }
    /// <summary>
    /// Same filters as the return list: dates only.
    /// </summary>
    protected void rbReturnListDetail_CheckedChanged(object sender, EventArgs e)
    {
        txtFromDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
        txtToDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");

        this.txtFromDate.Visible = true;
        this.lblFromDate.Visible = true;
        this.txtToDate.Visible = true;
        this.lblToDate.Visible = true;
        this.ddlItemCate.Visible = false;
        this.lblItemCate.Visible = false;
        this.ddlStatus.Visible = false;
        this.lblStatus.Visible = false;
    }
    /// <summary>
    /// Scrap is the only handler that shows ddlStatus, whose value is sent as Status in the
    /// ScrapList URL.
    /// </summary>
    protected void rbScrap_CheckedChanged(object sender, EventArgs e)
    {
        txtFromDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
        txtToDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
        this.txtFromDate.Visible = true;
        this.lblFromDate.Visible = true;
        this.txtToDate.Visible = true;
        this.lblToDate.Visible = true;
        this.ddlItemCate.Visible = false;
        this.lblItemCate.Visible = false;
        this.ddlStatus.Visible = true;
        this.lblStatus.Visible = true;
    }
    /// <summary>
    /// Hides the item category, but the InventoryDueList URL still sends ItemC and ItemWords from
    /// the hidden dropdown's current selection.
    /// </summary>
    protected void rbDueList_CheckedChanged(object sender, EventArgs e)
    {
        txtFromDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
        txtToDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
        this.lblFromDate.Visible = true;
        this.txtFromDate.Visible = true;
        this.lblToDate.Visible = true;
        this.txtToDate.Visible = true;
        this.ddlStatus.Visible = false;
        this.lblStatus.Visible = false;
        this.ddlItemCate.Visible = false;
        this.lblItemCate.Visible = false;
    }

    /// <summary>
    /// Opens the checked report for viewing (Excel=FALSE) when UPRINT is "True". It first fills the
    /// class and section ID lists, then builds a ReportViewer.aspx URL whose "value" key names the
    /// report, with only the parameters that report uses. If no radio button is checked, no branch
    /// matches and the page simply re-renders.
    /// </summary>
    protected void btnView_Click(object sender, EventArgs e)
    {
        // UPRINT, not UVIEW, gates report output, so a user who may see the page can still be
        // refused here.
        if (ViewState["UPRINT"].ToString() == "True")
        {
            // These must run before the URLs are built, since the ClassID and SectionID parameters
            // read the fields they fill.
            IsSelectedClassBind();
            IsSelectedSectionBind();
            string Excel = "FALSE";
            if (rbSaleList.Checked == true)
            {
                // Redirect with false does not end the request, so the remaining checks and the
                // page lifecycle still run after the redirect location is set.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SaleList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Excel=" + Excel + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&ItemC=" + ddlItemCate.SelectedValue + "&ItemWords=" + ddlItemCate.SelectedItem.Text + "&BranchID=" + ddlBranch.SelectedValue + "&InventoryBranch=" + ddlSaleBranch.SelectedValue + "", false);
            }
            if (rbSaleListDetail.Checked == true)
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SaleListDetail&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Excel=" + Excel + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&ItemC=" + ddlItemCate.SelectedValue + "&ItemWords=" + ddlItemCate.SelectedItem.Text + "&BranchID=" + ddlBranch.SelectedValue + "&InventoryBranch=" + ddlSaleBranch.SelectedValue + "", false);
            }
            if (rbSaleItemlist.Checked == true)
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SaleItemsList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Excel=" + Excel + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&ItemC=" + ddlItemCate.SelectedValue + "&ItemWords=" + ddlItemCate.SelectedItem.Text + "&BranchID=" + ddlBranch.SelectedValue + "&InventoryBranch=" + ddlSaleBranch.SelectedValue + "", false);
            }
            if (rbCncelList.Checked)
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SaleCnacelList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Excel=" + Excel + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&ItemC=" + ddlItemCate.SelectedValue + "&ItemWords=" + ddlItemCate.SelectedItem.Text + "&BranchID=" + ddlBranch.SelectedValue + "&InventoryBranch=" + ddlSaleBranch.SelectedValue + "", false);
            }
            if (rbItemList.Checked)
            {
                // Item List needs only the category and the Excel flag.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ItemList&ItemC=" + ddlItemCate.SelectedValue + "&Excel=" + Excel + "", false);
            }
            if (rbPurchaseList.Checked)
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=PurchaseList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&ItemC=" + ddlItemCate.SelectedValue + "&ItemWords=" + ddlItemCate.SelectedItem.Text + "&Excel=" + Excel + "", false);
            }
            if (rbCncelPurchase.Checked)
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=PurchaseCnacelList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Excel=" + Excel + "&ItemC=" + ddlItemCate.SelectedValue + "&ItemWords=" + ddlItemCate.SelectedItem.Text + "", false);
            }
            if (rbReturnList.Checked)
            {
                // Return lists send only dates and the Excel flag; category, class, section and
                // branch are not used.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ReturnList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Excel=" + Excel + "", false);
            }
            if (rbReturnListDetail.Checked)
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ReturnListDetail&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Excel=" + Excel + "", false);
            }
            if (rbScrap.Checked)
            {
                // Status comes from ddlStatus, which only the scrap handler makes visible.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ScrapList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Excel=" + Excel + "&Status=" + ddlStatus.SelectedValue + "", false);
            }
            if (rbDueList.Checked)
            {
                // Due and advance lists carry class, section and branch filters like the sale
                // reports, but not InventoryBranch.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=InventoryDueList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Excel=" + Excel + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&ItemC=" + ddlItemCate.SelectedValue + "&ItemWords=" + ddlItemCate.SelectedItem.Text + "&BranchID=" + ddlBranch.SelectedValue + "", false);
            }
            if (rbAdvList.Checked)
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=InventoryAdvList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Excel=" + Excel + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&ItemC=" + ddlItemCate.SelectedValue + "&ItemWords=" + ddlItemCate.SelectedItem.Text + "&BranchID=" + ddlBranch.SelectedValue + "", false);
            }
            if (rbBooksetdatails.Checked == true)
            {
                // Book set details take the category and branch, with no date range.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=BookSetDetails&ItemC=" + ddlItemCate.SelectedValue + "&BranchID=" + ddlBranch.SelectedValue + "&Excel=" + Excel + "", false);
            }

        }

        else
        {
            lblMessage.ForeColor = System.Drawing.Color.Red;
            lblMessage.Text = "Permission Denied...";
        }
    }
    #region "Message show "
    /// <summary>
    /// Shows msg in a browser alert on the next render. JavaScriptStringEncode escapes quotes and
    /// backslashes so the text stays inside the single-quoted JavaScript string.
    /// ScriptManager.RegisterStartupScript also works during UpdatePanel partial postbacks, and the
    /// final true makes it add the script tags. Because the key "Confirmation" and the page type
    /// are fixed, a second call in the same request with the same key is ignored, so only the first
    /// message appears.
    /// </summary>
    public void ShowMessage(string msg)
    {
        String csname1 = "Confirmation";
        string s = "alert('" + System.Web.HttpUtility.JavaScriptStringEncode(msg) + "');";
        System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), csname1, s, true);
    }
    #endregion

    /// <summary>
    /// Same dispatch as btnView_Click but with Excel=TRUE so the viewer exports instead of
    /// displaying. The two handlers send identical parameter sets per report, so a new report or
    /// parameter must be added to both.
    /// </summary>
    protected void btnExport_Click(object sender, EventArgs e)
    {
        if (ViewState["UPRINT"].ToString() == "True")
        {
            IsSelectedClassBind();
            IsSelectedSectionBind();
            string Excel = "TRUE";
            if (rbSaleList.Checked == true)
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SaleList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Excel=" + Excel + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&ItemC=" + ddlItemCate.SelectedValue + "&ItemWords=" + ddlItemCate.SelectedItem.Text + "&BranchID=" + ddlBranch.SelectedValue + "&InventoryBranch=" + ddlSaleBranch.SelectedValue + "", false);
            }
            if (rbSaleListDetail.Checked == true)
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SaleListDetail&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Excel=" + Excel + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&ItemC=" + ddlItemCate.SelectedValue + "&ItemWords=" + ddlItemCate.SelectedItem.Text + "&BranchID=" + ddlBranch.SelectedValue + "&InventoryBranch=" + ddlSaleBranch.SelectedValue + "", false);
            }
            if (rbSaleItemlist.Checked == true)
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SaleItemsList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Excel=" + Excel + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&ItemC=" + ddlItemCate.SelectedValue + "&ItemWords=" + ddlItemCate.SelectedItem.Text + "&BranchID=" + ddlBranch.SelectedValue + "&InventoryBranch=" + ddlSaleBranch.SelectedValue + "", false);

            }

            if (rbCncelList.Checked)
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=SaleCnacelList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Excel=" + Excel + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&ItemC=" + ddlItemCate.SelectedValue + "&ItemWords=" + ddlItemCate.SelectedItem.Text + "&BranchID=" + ddlBranch.SelectedValue + "&InventoryBranch=" + ddlSaleBranch.SelectedValue + "", false);
            }
            if (rbItemList.Checked)
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ItemList&ItemC=" + ddlItemCate.SelectedValue + "&Excel=" + Excel + "", false);
            }

            if (rbPurchaseList.Checked)
            {
                // The parameters are in a different order than in the view handler, but the set is
                // the same.
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=PurchaseList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Excel=" + Excel + "&ItemC=" + ddlItemCate.SelectedValue + "&ItemWords=" + ddlItemCate.SelectedItem.Text + "", false);
               
            }
            if (rbCncelPurchase.Checked)
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=PurchaseCnacelList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Excel=" + Excel + "&ItemC=" + ddlItemCate.SelectedValue + "&ItemWords=" + ddlItemCate.SelectedItem.Text + "", false);
            }
            if (rbReturnList.Checked)
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ReturnList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Excel=" + Excel + "", false);
            }
            if (rbReturnListDetail.Checked)
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ReturnListDetail&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Excel=" + Excel + "", false);
            }
            if (rbScrap.Checked)
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=ScrapList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Excel=" + Excel + "&Status=" + ddlStatus.SelectedValue + "", false);
            }
            if (rbDueList.Checked)
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=InventoryDueList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Excel=" + Excel + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&ItemC=" + ddlItemCate.SelectedValue + "&ItemWords=" + ddlItemCate.SelectedItem.Text + "&BranchID=" + ddlBranch.SelectedValue + "", false);
            }
            if (rbAdvList.Checked)
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=InventoryAdvList&FD=" + txtFromDate.Text + "&TD=" + txtToDate.Text + "&Excel=" + Excel + "&ClassID=" + IsCheckedClassesVal + "&SectionID=" + IsCheckedSectionVal + "&ItemC=" + ddlItemCate.SelectedValue + "&ItemWords=" + ddlItemCate.SelectedItem.Text + "&BranchID=" + ddlBranch.SelectedValue + "", false);
            }
            if (rbBooksetdatails.Checked == true)
            {
                Response.Redirect("~/elsaTec/ReportViewer.aspx?value=BookSetDetails&ItemC=" + ddlItemCate.SelectedValue + "&BranchID=" + ddlBranch.SelectedValue + "&Excel=" + Excel + "", false);
            }

        }

        else
        {
            lblMessage.ForeColor = System.Drawing.Color.Red;
            lblMessage.Text = "Permission Denied...";
        }
    }
    #region "Bind Function"
    /// <summary>
    /// Fills ddlBranch with ShortCode text and ID values for the session's FY through the
    /// "BindBranch" operation of USP_stkSale. Any exception, including a missing FY in session, is
    /// swallowed with no message, leaving the list unbound and BindClass filtering by an empty
    /// branch value.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient objDAl = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            DataTable dt = new DataTable();
            htbl.Add("Identity", "BindBranch");
            htbl.Add("FY", Session["FY"].ToString());
            dt = objDAl.GetTable("USP_stkSale", htbl);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();
            objDAl = null;
            htbl = null;
            dt = null;
        }
        catch (Exception)
        {

        }
    }
    #endregion

    /// <summary>
    /// Changing the branch reloads the class grid for the new branch and rebinds the section grid,
    /// so earlier checkbox choices in both grids are rebuilt from fresh data.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClass();
        BindSection();
    }


    /// <summary>
    /// Sale list detail uses the same filters as the sale list.
    /// </summary>
    protected void rbSaleListDetail_CheckedChanged(object sender, EventArgs e)
    {
        txtFromDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
        txtToDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
        this.txtFromDate.Visible = true;
        this.lblFromDate.Visible = true;
        this.txtToDate.Visible = true;
        this.lblToDate.Visible = true;
        this.ddlItemCate.Visible = true;
        this.lblItemCate.Visible = true;
        this.ddlStatus.Visible = false;
        this.lblStatus.Visible = false;
        this.ddlItemCate.Visible = true;
        this.lblItemCate.Visible = true;
    }

    /// <summary>
    /// Sale items list uses the same filters as the sale list.
    /// </summary>
    protected void rbSaleItemlist_CheckedChanged(object sender, EventArgs e)
    {
        txtFromDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
        txtToDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
        this.txtFromDate.Visible = true;
        this.lblFromDate.Visible = true;
        this.txtToDate.Visible = true;
        this.lblToDate.Visible = true;
        this.ddlItemCate.Visible = true;
        this.lblItemCate.Visible = true;
        this.ddlStatus.Visible = false;
        this.lblStatus.Visible = false;
        this.ddlItemCate.Visible = true;
        this.lblItemCate.Visible = true;
    }
    #region "Bind Item sale Category"
    /// <summary>
    /// Fills ddlSaleBranch from Usp_MasterBindData's "mstBindDD" operation for the "InvBranc"
    /// table, showing FullName with ID as the value, which is sent as InventoryBranch in the sale
    /// reports. Unlike BindItemCategory it adds no placeholder row, so the first returned branch is
    /// selected by default; errors are swallowed.
    /// </summary>
    private void BindSaleBranch()
    {
        try
        {
            WebService.SmsServicesClient objDAl = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            DataTable dt = new DataTable();
            htbl.Add("Identity", "mstBindDD");
            htbl.Add("TableName", "InvBranc");
            dt = objDAl.GetTable("Usp_MasterBindData", htbl);
                dt.NewRow();
           
            ddlSaleBranch.DataSource = dt;
            ddlSaleBranch.DataTextField = "FullName";
            ddlSaleBranch.DataValueField = "ID";
            ddlSaleBranch.DataBind();

            objDAl = null;
            htbl = null;
            dt = null;
        }
        catch (Exception)
        {
        }
    }
    #endregion

    /// <summary>
    /// Book set details shows only the item category; the dates are hidden and not sent, while the
    /// branch from ddlBranch is still included.
    /// </summary>
    protected void rbBooksetdatails_CheckedChanged(object sender, EventArgs e)
    {
        this.txtFromDate.Visible = false;
        this.lblFromDate.Visible = false;
        this.txtToDate.Visible = false;
        this.lblToDate.Visible = false;
        this.ddlItemCate.Visible = true;
        this.lblItemCate.Visible = true;
        this.ddlStatus.Visible = false;
        this.lblStatus.Visible = false;
    }
    /// <summary>
    /// No action on change; the selected value is read only when the View or Export handler builds
    /// the report URL.
    /// </summary>
    protected void ddlSaleBranch_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
