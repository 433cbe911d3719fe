/*
 * Runs a cash deposit page: a paged grid of deposits filtered by financial year, branch and search
 * text, plus a popup form that inserts a new deposit or updates an existing one. Page_Load stores
 * the user's rights in ViewState as the strings "True" or "False": an admin gets all of them, and
 * any other user gets them from CheckPermission. The handlers then read these flags on postbacks.
 * BindGridShowAll shares paging state with the paging handlers through ViewState["PageNumber"] and
 * ViewState["CountRecord"], and a typed page number in txtPageNo overrides the stored page. Every
 * data call goes through the same web service client, passing a Hashtable whose "Identity" entry
 * picks the action inside a stored procedure. The Save button's caption decides the save action:
 * an Edits row command stores the record ID and switches the caption to Update, while Add New and
 * Reset switch it back to Save.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Windows;
using System.IO;
using Ionic.Zlib;
using System.Drawing;
using CrystalDecisions.CrystalReports.Engine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;



public partial class Fees_CashDeposit : System.Web.UI.Page
{
    /// <summary>
    /// UADD and UEDIT start as "True" on every first load. For a USER, CheckPermission then
    /// overwrites them. For any other user type they stay "True", but no view flag is set and the
    /// content panel is not made visible.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a session user the page redirects. Passing true ends the request there, so no
        // event handler runs.
        if (Session["UserID"] != null)
        {
            // Rights, the first page number and the dropdown bindings are set only on the first
            // request. Postbacks rely on ViewState and control state kept from that request.
            if (!IsPostBack)
            {
                this.ViewState["UADD"] = "True";
                this.ViewState["UEDIT"] = "True";
                // BindGridShowAll falls back to this page number when txtPageNo is blank or "0".
                this.ViewState["PageNumber"] = 1;

                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;
                    txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                    BindBranch();
                    BindGridShowAll();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission sets all five flags on every path: from the returned row, or
                    // "False" when there is no row or the call throws. So UVIEW is never null on
                    // the next line.
                    CheckPermission();
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                        BindBranch();
                        BindGridShowAll();
                    }
                    else
                    {
                        lblContentMessage.ForeColor = System.Drawing.Color.Red;
                        lblContentMessage.Text = "Permission Denied...You can't see the Page!";
                        // This assignment replaces the plain text set just before it, so the label
                        // renders this markup as an error overlay.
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


    #region Method : CheckPermission()




    /// <summary>
    /// Asks USP_login for the rights of the session's user name and password on the "Cash Deposit"
    /// menu, and copies the flag columns of the first row as strings. The page compares each flag
    /// with "True" exactly, so any other stored value counts as denied.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objws = new WebService.SmsServicesClient();
            Hashtable parameters = new Hashtable();
            DataTable dt = new DataTable();
            string strPageName = Path.GetFileNameWithoutExtension(Request.Path);

            parameters.Add("Identity", "CheckPermission");
            parameters.Add("UserName", Session["UserName"]);
            parameters.Add("Password", Session["Password"]);
            parameters.Add("MenuName", "Cash Deposit");

            dt = objws.GetTable("USP_login", parameters);

            if (dt.Rows.Count > 0)
            {
                this.ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                // When no row is returned, the user has no rights on this menu.
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }

            objws = null;
            parameters = null;
            dt = null;
        }
        catch (Exception Ex)
        {
            // On failure every right is denied.
            this.ViewState["UADD"] = "False";
            this.ViewState["UDELETE"] = "False";
            this.ViewState["UEDIT"] = "False";
            this.ViewState["UPRINT"] = "False";
            this.ViewState["UVIEW"] = "False";
            lblErrormsg.Text = Ex.Message;
        }
    }
    #endregion

    #region BinDGrid
    /// <summary>
    /// Binds the grid for the current financial year, page, search text and search-branch filter,
    /// and records the total row count for the paging handlers. Exceptions are swallowed, so on
    /// failure the grid keeps its previous rows and CountRecord keeps its old value.
    /// </summary>
    private void BindGridShowAll()
    {
        try
        {
            WebService.SmsServicesClient objws = new WebService.SmsServicesClient();
            Hashtable parameters = new Hashtable();
            DataTable dt = new DataTable();

            parameters.Add("FY", Session["FY"]);

            // A typed page number wins over ViewState. For example, txtPageNo "3" requests page 3
            // even while ViewState holds 1. This is why the paging and search handlers clear
            // txtPageNo before rebinding. Non-numeric text throws and is swallowed below.
            if (!string.IsNullOrEmpty(txtPageNo.Text) && txtPageNo.Text != "0")
            {
                parameters.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                // The ?? 1 covers a missing ViewState entry; Convert.ToInt32 then turns the boxed
                // value into the page number.
                parameters.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"] ?? 1));
            }

            // The search key is sent only when there is search text, so the procedure gets no
            // "search" entry otherwise.
            if (!string.IsNullOrEmpty(txtSearch.Text))
            {
                parameters.Add("search", txtSearch.Text.Trim());
            }
            // The filter comes from the search dropdown, not from the form's branch dropdown.
            parameters.Add("BranchID", ddlSerachBranch.SelectedValue);
            parameters.Add("Identity", "GridBind");
            dt = objws.GetTable("USP_CashDeposit", parameters);


            grdShowAll.DataSource = dt;
            grdShowAll.DataBind();

            if (dt.Rows.Count > 0)
            {
                // Each returned row carries the total count, so the first row's value is enough.
                // An empty result stores 0, which stops btnGo and imgNext from advancing.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
        }
        catch (Exception)
        {
        }
    }
    #endregion

    #region Button Event : btnSave_Click
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "block");
        try
        {
            DateTime parsedDate;
            // The date must match dd/MM/yyyy exactly with two-digit day and month, so a
            // single-digit day without a leading zero is rejected. The raw text, not parsedDate,
            // is what gets sent below.
            if (!DateTime.TryParseExact(txtDate.Text.Trim(), "dd/MM/yyyy",
                System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.None, out parsedDate))
            {
                ShowError("Please enter a valid date in dd/MM/yyyy format.");
                return;
            }

            WebService.SmsServicesClient objws = new WebService.SmsServicesClient();
            Hashtable parameters = new Hashtable();
            int resultCount = 0;

            // The caption selects the action and the matching right must be exactly "True". The
            // null checks keep a missing flag from throwing and send it to the Permission Denied
            // branch instead.
            if (btnSave.Text == "Save" && this.ViewState["UADD"] != null && this.ViewState["UADD"].ToString() == "True")
            {
                // Insert Logic
                parameters.Add("Identity", "Insert");
                parameters.Add("FY", Session["FY"].ToString());
                parameters.Add("Date", txtDate.Text);
                parameters.Add("DepositAmount", txtDepositAmount.Text);
                parameters.Add("DepositBy", txtDepositBY.Text);
                parameters.Add("Remarks", txtRemarks.Text);
                parameters.Add("UserID", Session["UserID"].ToString());
                parameters.Add("BranchID", ddlBranchIDs.SelectedValue);

                // GetExecuteQuery's count decides the outcome: above zero counts as saved. The
                // form is not cleared after saving, so its values stay in the popup.
                resultCount = objws.GetExecuteQuery("USP_CashDeposit", parameters);

                if (resultCount > 0)
                {
                    lblShowMsg.ForeColor = System.Drawing.Color.Green;
                    lblShowMsg.Text = "Record Saved Successfully";
                    BindGridShowAll();
                }
                else
                {
                    lblShowMsg.ForeColor = System.Drawing.Color.Red;
                    lblShowMsg.Text = "Record Not Saved!";
                }
            }
            else if (btnSave.Text == "Update" && this.ViewState["UEDIT"] != null && this.ViewState["UEDIT"].ToString() == "True")
            {
                // Update Logic
                parameters.Add("ID", Convert.ToInt32(this.ViewState["ID"]));
                parameters.Add("Identity", "Update");
                parameters.Add("FY", Session["FY"].ToString());
                parameters.Add("Date", txtDate.Text);
                parameters.Add("DepositAmount", txtDepositAmount.Text);
                parameters.Add("DepositBy", txtDepositBY.Text);
                parameters.Add("Remarks", txtRemarks.Text);
                parameters.Add("UserID", Session["UserID"].ToString());
                parameters.Add("BranchID", ddlBranchIDs.SelectedValue);

                resultCount = objws.GetExecuteQuery("UPS_Cashdeposite", parameters);

                if (resultCount > 0)
                {
                    ShowSuccess("Record Updated Successfully");
                    BindGridShowAll();
                }
                else
                {
                    ShowError("Record Not Updated!");
                }
            }
            else
            {
                // Reached when the caption is neither Save nor Update, or when the right for that
                // caption is not "True".
                ShowError("Permission Denied...");
            }

            // Ensure proper cleanup
            objws = null;
            parameters = null;
        }
        catch (Exception ex)
        {
            // Any exception, such as a null FY or UserID session entry, is shown as text in the
            // same message label.
            ShowError("Error: " + ex.Message);
        }
    }

    // Helper method to show error messages
    private void ShowError(string msg)
    {
        lblShowMsg.ForeColor = System.Drawing.Color.Red;
        lblShowMsg.Text = msg;
        lblShowMsg.Style.Add("display", "block");
    }

    // Helper method to show success messages
    private void ShowSuccess(string msg)
    {
        lblShowMsg.ForeColor = System.Drawing.Color.Green;
        lblShowMsg.Text = msg;
        lblShowMsg.Style.Add("display", "block");
    }

    // Helper method to clear controls
    private void ClearControls()
    {
        txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy"); // Default to current date
        txtDepositAmount.Text = "";
        txtRemarks.Text = "";
    }
    #endregion

    #region GridView Event : grdShowAllGatePassStudent_RowCommand
    /// <summary>
    /// CommandArgument carries the record ID for both the Edits and Deletes commands.
    /// </summary>
    protected void grdShowAllGatePassStudent_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            lblShowMsg.Style.Add("display", "none");
            lblErrormsg.Style.Add("display", "none");
            string strArg = e.CommandArgument.ToString();
            // The ID stays in ViewState, where btnSave_Click uses it for the update and
            // btnPrint_Click uses it for the report.
            this.ViewState["ID"] = strArg;
            // The record is loaded into the popup and the caption turns to Update, so Save updates it.
            WebService.SmsServicesClient objws = new WebService.SmsServicesClient();
            Hashtable parameters = new Hashtable();
            parameters.Add("ID", strArg);
            parameters.Add("Identity", "GetData");
            DataTable dt = objws.GetTable("USP_CashDeposit", parameters);
            // With no row, the fields keep their current values, but the caption below still
            // switches to Update.
            if (dt.Rows.Count > 0)
            {
                ddlBranchIDs.SelectedValue = dt.Rows[0]["BranchID"].ToString();
                // The stored date text goes straight into the textbox. Saving it back succeeds
                // only if that text is already in dd/MM/yyyy form.
                txtDate.Text = dt.Rows[0]["DepositDate"].ToString();
                txtDepositAmount.Text = dt.Rows[0]["DepositAmount"].ToString();
                txtDepositBY.Text = dt.Rows[0]["DepositBy"].ToString();
                txtRemarks.Text = dt.Rows[0]["Remarks"].ToString();
            }
            btnSave.Text = "Update";
            lblShowMsg.Text = string.Empty;
            lblShowMsg.Style.Add("display", "none");
            // light is the popup panel and fade its backdrop; both are shown together and hidden
            // together in imgClose_Click.
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");

        }
        if (e.CommandName == "Deletes")
        {
            // The error label is made visible first so that the permission markup set below can
            // appear.
            lblErrormsg.Style.Add("display", "Block");
            if (this.ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
            }
            else
            {
                lblErrormsg.ForeColor = System.Drawing.Color.Red;
                lblErrormsg.Text = "Permission Denied...";
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    #endregion

    #region Clear
    /// <summary>
    /// Empties the popup's fields and puts the amount boxes back to "0". The date ends up as today,
    /// because the last line overrides the earlier blanking. The branch selection and the Save
    /// caption are left as they are.
    /// </summary>
    private void Clear()
    {
        txtDate.Text = string.Empty;
        txtDepositAmount.Text = "0";
        txtRemarks.Text = string.Empty;
        txtDepositBY.Text = string.Empty;
        txtExpenseAmount.Text = "0";
        lblShowMsg.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
    }

    /// <summary>
    /// Returns the popup to insert mode by clearing the fields and restoring the Save caption.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
        btnSave.Text = "Save";
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    #endregion

    #region Button btnGo_Click
    /// <summary>
    /// Jumps to a typed page only when it lies within the page count. With CountRecord 25, 25 / 10
    /// = 2.5 rounds up to 3 pages, so "3" is accepted and "4" is silently ignored. Because the page
    /// number stays in txtPageNo, BindGridShowAll reads it from there as well.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double RecordCount = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;

                double CalculatePage = Math.Ceiling(RecordCount);

                if (CalculatePage >= Convert.ToInt32(txtPageNo.Text))
                {
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindGridShowAll();
                }
            }
            else
            {
                lblErrormsg.Style.Add("display", "block");
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    #endregion

    #region Search Button Event : imgbtnSearch_Click
    /// <summary>
    /// A new search starts on page 1. Clearing txtPageNo lets the stored page, not a previously
    /// typed one, drive the rebind.
    /// </summary>
    protected void imgbtnSearch_Click(object sender, ImageClickEventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGridShowAll();
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    #endregion

    #region btnAddnew_Click
    /// <summary>
    /// Opens the popup in insert mode only when UADD is "True". Clear resets the fields left over
    /// from any earlier edit.
    /// </summary>
    protected void btnAddnew_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        if (this.ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            Clear();
            btnSave.Text = "Save";
        }
        else
        {
            lblErrormsg.ForeColor = System.Drawing.Color.Red;
            lblErrormsg.Text = "Permission Denied...";
            lblErrormsg.Style.Add("display", "block");
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Hiding the popup leaves its field values and the Save caption unchanged, so reopening it
    /// through an edit or Add New resets them.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }

    #endregion

    #region Previous and Next Button click

    #region Previous Button Click
    /// <summary>
    /// Clearing txtPageNo first matters because BindGridShowAll would otherwise use the typed page
    /// instead of the decremented ViewState page. On page 1 nothing happens.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (System.Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = System.Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                BindGridShowAll();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    #endregion

    #region Next Button Click
    /// <summary>
    /// The condition divides the total count by the current page number and rounds up. With
    /// CountRecord 25, page 1 gives 25 and page 2 gives 13 (from 12.5), so both advance. Page 3
    /// gives 9, so it stops there.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double RecordCount = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            double CalculatePage = Math.Ceiling(RecordCount);
            if (CalculatePage > 10)
            {
                this.ViewState["PageNumber"] = System.Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
                BindGridShowAll();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    #endregion

    #endregion

    #region ConvertHexToBytes


    private static byte[] ConvertHexToBytes(string hex)
    {
        byte[] bytes = new byte[hex.Length / 2];
        for (int i = 0; i < hex.Length; i += 2)
        {
        }
        return bytes;
    }
    #endregion

    #region uploadimg
    /// <summary>
    /// Static, so it reaches the session through HttpContext.Current. The captured image value is
    /// read once and its session entry is cleared afterwards.
    /// </summary>
    public static string GetCapturedImage()
    {
        string ImageURL = HttpContext.Current.Session["CapturedImage"].ToString();
        HttpContext.Current.Session["CapturedImage"] = null;
        return ImageURL;
    }
    #endregion

    #region GetMacAddress

    /// <summary>
    /// Takes the physical address of the first network interface that is up on the machine running
    /// the page, as PhysicalAddress.ToString's hex digits without separators. The result is an
    /// empty string when no interface is up. It is also kept in ViewState.
    /// </summary>
    private string GetMacAddress()
    {
        string macAddresses = string.Empty;

        foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
        {
            if (nic.OperationalStatus == OperationalStatus.Up)
            {
                macAddresses += nic.GetPhysicalAddress().ToString();
                break;
            }
        }

        this.ViewState["MacAddress"] = macAddresses;
        return macAddresses;
    }
    #endregion

    #region ShowMessage
    /// <summary>
    /// Shows a browser alert through a startup script. Registering under the same type and
    /// "Confirmation" key means only one such alert is emitted per response.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string script = $"alert('{msg}');";
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", script, true);
    }
    #endregion



    #region btnPrint_Click

    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // Printing needs UPRINT. The report ID is the one stored by the last Edits command, and
        // passing false to Redirect lets the current request finish its lifecycle.
        if (this.ViewState["UPRINT"].ToString() == "True")
        {
            var server = HttpContext.Current.Request.Url.Authority;

            // Redirect to the report viewer with parameters
            Response.Redirect("~/elsaTec/ReportViewer.aspx?value=EnquiryForm&ID=" + this.ViewState["ID"].ToString(), false);
        }
        else
        {
            lblShowMsg.ForeColor = System.Drawing.Color.Red;
            lblShowMsg.Text = "Permission Denied...";
            lblShowMsg.Style.Add("Display", "block");
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    #endregion

    #region BindBranch
    /// <summary>
    /// Loads the branches allowed for the session user and year, and binds the same table to both
    /// the search filter and the form dropdown, showing ShortCode with ID as the value.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient objws = new WebService.SmsServicesClient();
            Hashtable parameters = new Hashtable();
            DataTable dt = new DataTable();


            parameters.Add("Identity", "BindBranch");
            parameters.Add("FY", Session["FY"]);
            parameters.Add("UserID", Session["Userid"].ToString());

            dt = objws.GetTable("Usp_MasterBindData", parameters);

            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dt;
            ddlSerachBranch.DataBind();

            ddlBranchIDs.DataTextField = "ShortCode";
            ddlBranchIDs.DataValueField = "ID";
            ddlBranchIDs.DataSource = dt;
            ddlBranchIDs.DataBind();
        }
        catch (Exception ex)
        {
            lblContentMessage.Text = ex.Message;
        }
    }
    #endregion
    /// <summary>
    /// Looks up the amount already received for the form's branch and date, and shows the first
    /// row's PaidAmount. An empty result throws on Rows[0], and the error text goes to
    /// lblContentMessage.
    /// </summary>
    private void CashRecived()
    {
        try
        {
            WebService.SmsServicesClient objws = new WebService.SmsServicesClient();
            Hashtable parameters = new Hashtable();
            DataTable dt = new DataTable();


            parameters.Add("Identity", "CashRecived");
            parameters.Add("FY", Session["FY"]);
            parameters.Add("BranchID", ddlBranchIDs.SelectedValue);
            parameters.Add("Date", txtDate.Text);

            dt = objws.GetTable("USP_CashDeposit", parameters);
            lblCashRecived.Text = dt.Rows[0]["PaidAmount"].ToString();
        }
        catch (Exception ex)
        {
            lblContentMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// A change of the branch filter rebinds the grid from page 1 with the current search text and
    /// branch.
    /// </summary>
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGridShowAll();
    }

    /// <summary>
    /// Changing either the branch or the date, the two inputs of that lookup, refreshes the
    /// received amount.
    /// </summary>
    protected void ddlBranchIDs_SelectedIndexChanged(object sender, EventArgs e)
    {
        CashRecived();
    }

    protected void txtDate_TextChanged(object sender, EventArgs e)
    {
        CashRecived();
    }
}
