/*
 * Lists gallery entries page by page, lets staff add new ones, and sends SMS messages through a
 * per-branch URL template. Permission flags are kept in ViewState as "True"/"False" strings and
 * checked before any add or delete. For a new entry, files go up through two AJAX controls. Files
 * from the first control are sent to an FTP folder and staged per user in a temporary table. The
 * path of the second control's file is held in Session["newadd"]. A save reads the staged rows
 * back and writes one InsertHomeWork record, either one per ticked class and section or a single
 * record, and then deletes the staged rows. The SMS methods fill the [mob] and [msg] placeholders
 * of the template and send one request per student or one per batch of numbers, logging each send.
 */
using System;
using System.Net;
using System.Data;
using System.Collections;
using AjaxControlToolkit;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Collections.Specialized;

using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;
using System.IO;

using System.Linq;
using System.Text;


public partial class SchoolOnline_Gallery : System.Web.UI.Page
{
    /// <summary>
    /// Comma-separated IDs of the ticked sections, built by SelectedSection. The page object is
    /// created anew on each request, so this starts empty every time.
    /// </summary>
    private string CheckedSection = string.Empty;
    /// <summary>
    /// Comma-separated IDs of the ticked classes, built by SelectedClasses and sent by GetALL as
    /// ClassID.
    /// </summary>
    private string CheckedClasses = string.Empty;
    private string CheckedStudent = string.Empty;
    List<string> AuthorList = new List<string>();
    /// <summary>
    /// Working copy of the SMS URL template. Each send loop reloads it from ViewState["API"] before
    /// replacing the placeholders, because a replaced copy no longer contains [mob] or [msg].
    /// </summary>
    private string api;
    /// <summary>
    /// Holds the row count returned by the latest GetExecuteQuery call made through the field, for
    /// example by SaveHomework, the gallery saves or the temp-table deletes.
    /// </summary>
    private int i;
    private int reminder;
    private int MobCount;
    private string MessageMatter;
    #region [ Load Page ]
    /// <summary>
    /// Work happens only when a user is in session and only on the first GET. Postbacks rely on
    /// ViewState for the flags and the page number. When there is no session, nothing is bound and
    /// AllContent keeps its markup visibility.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Session["newadd"] is given a string value here because both gallery saves call
                // Session["newadd"].ToString(). It also discards any video path left over from an
                // earlier visit.
                Session["newadd"] =  "";
                // Page numbers start at 1. The pager buttons and btnGo change this value, and
                // bindgrid and btnSearch_Click read it when txtPageNo is blank or "0".
                ViewState["PageNumber"] = 1;
                // Session["UserType"] has to be set whenever UserID is set, because ToString() is
                // called on it directly. Any type other than ADMIN or USER binds nothing.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // Admins also get the SMS student list and the assignment filter on first
                    // load. No class or section grid has been ticked yet, so GetALL sends empty ID
                    // lists.
                    GetALL();
                    BindAssignment();
                    bindgrid();
                    lblErrorMsg.Text = string.Empty;
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission always writes UVIEW, in its found, not-found and error
                    // paths, so the ToString on the next line has a value to read.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        // Ordinary users get only the gallery list. The assignment filter and the
                        // student grid are not bound on this path.
                        bindgrid();
                        lblErrorMsg.Text = string.Empty;
                        AllContent.Visible = true;
                    }
                    else
                    {
                        // The denial is sent as HTML markup in the label and shown as an overlay.
                        // AllContent stays hidden.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
    }
    #endregion

    #region [ BindAssignment ]
    /// <summary>
    /// Fills the gallery list filter. A "Select" row with ID "0" is put first so that "0" means no
    /// filter to btnSearch_Click and ddlAssignment_SelectedIndexChanged. A failed lookup is shown
    /// as an alert and leaves the list as it was.
    /// </summary>
    void BindAssignment()
    {
        try
        {
            WebService.SmsServicesClient WebSer = new WebService.SmsServicesClient();
            Hashtable hash = new Hashtable();
            DataTable dt = new DataTable();
            hash.Add("Identity", "mstAssignment");
            dt = WebSer.GetTable("Usp_MasterBindData", hash);
            // NewRow takes the schema of the returned table, so the FullName and ID columns must
            // exist in the result or the assignment throws. The error is then reported through the
            // catch.
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlAssignment.DataSource = dt;
            ddlAssignment.DataTextField = "FullName";
            ddlAssignment.DataValueField = "ID";
            ddlAssignment.DataBind();
            WebSer = null;
            hash = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Same lookup, bound to ddlSelect in the add popup. The text of the selected item becomes the
    /// Type of a saved record in SaveHomework and picks the one-letter log type in SaveAllSMS.
    /// </summary>
    void BindAssignmentNew()
    {
        try
        {
            WebService.SmsServicesClient WebSer = new WebService.SmsServicesClient();
            Hashtable hash = new Hashtable();
            DataTable dt = new DataTable();
            hash.Add("Identity", "mstAssignment");
            dt = WebSer.GetTable("Usp_MasterBindData", hash);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlSelect.DataSource = dt;
            ddlSelect.DataTextField = "FullName";
            ddlSelect.DataValueField = "ID";
            ddlSelect.DataBind();
            WebSer = null;
            hash = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    #endregion

    #region [ bindgrid ]
    /// <summary>
    /// Loads one page of gallery entries with no title or date filter. The page comes from
    /// txtPageNo when it holds a non-zero value, and otherwise from ViewState. Each returned row
    /// carries the total record count in its count column, and the pager uses that total.
    /// </summary>
    void bindgrid()
    {
        try
        {
            WebService.SmsServicesClient WebSer = new WebService.SmsServicesClient();
            Hashtable Hashtab = new Hashtable();
            DataTable dt = new DataTable();
            Hashtab.Add("Identity", "Bindgallerynew");
            // A non-numeric page number makes Convert.ToInt32 throw. The catch shows the message
            // in lblErrorMsg and the grid keeps its previous rows.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                Hashtab.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                Hashtab.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }

            dt = WebSer.GetTable("USP_tblStudentGatePass", Hashtab);
            if (dt.Rows.Count > 0)
            {
                grdAssignment.DataSource = dt;
                grdAssignment.DataBind();
                // The total is read from the first row only. CountRecord then drives the page
                // arithmetic in imgNext_Click and btnGo_Click.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // An empty result is still bound so the grid clears, and the stored total is set
                // to 0.
                grdAssignment.DataSource = dt;
                grdAssignment.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            WebSer = null;
            Hashtab = null;
            dt = null;

        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    #endregion

    #region [ imgPrev_Click ]
    /// <summary>
    /// Steps back one page while the page is above 1. On page 1 nothing is reloaded.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");

        try
        {
            // Clearing the typed page number makes btnSearch_Click fall back to
            // ViewState["PageNumber"] instead of a stale number in the box.
            txtPageNo.Text = string.Empty;

            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;

                // The null sender tells btnSearch_Click that this is a pager call, so it keeps the
                // page number just set and does not reset to 1. The title and date filters still
                // apply.
                btnSearch_Click(null, null);
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    #endregion

    #region [ imgNext_Click ]
    /// <summary>
    /// Moves forward one page when the computed figure is above 10. For 45 records on page 1 that
    /// figure is 45, so the page becomes 2 and btnSearch_Click reloads with the current filters.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");

        try
        {
            txtPageNo.Text = string.Empty;
            var rowTotal = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double pageTotal = Math.Ceiling(rowTotal);
            if (pageTotal > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                btnSearch_Click(null, null);
            }

        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    #endregion

    #region [ btnGo_Click ]
    /// <summary>
    /// Jumps to the typed page if it exists, taking 10 rows per page. With 45 records there are
    /// ceil(4.5) = 5 pages, so typing 5 works and typing 6 is silently ignored.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");

        try
        {
            // Blank and "0" get an explicit message. A negative number passes this check and is
            // accepted, because any count is at least as large as it.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                var rowTotal = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double pageTotal = Math.Ceiling(rowTotal);
                if (pageTotal >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblErrorMsg.Text = string.Empty;
                    // The typed page is stored before rebinding, so that Prev and Next continue
                    // from it. bindgrid is used here, so the search filters are not sent with this
                    // jump.
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    bindgrid();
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
    #endregion

    #region [ imgClose_Click ]
    /// <summary>
    /// Closes the add popup, hides the student grid and clears both messages. It also deletes this
    /// user's staged uploads so that they are not picked up by the next save.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        this.light.Style.Add("display", "none");
        this.fade.Style.Add("display", "none");
        lblMsg.Text = string.Empty;
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        grdData.Visible = false;

        WebService.SmsServicesClient WebSer = new WebService.SmsServicesClient();
        Hashtable Hashtab = new Hashtable();
        string Param = string.Empty;
        Hashtab.Add("Identity", "tempdelete");
        Hashtab.Add("UserID", Session["UserID"]);
        // "tempdelete" removes every staged row for the session user. Files already uploaded by
        // FTP stay where they are.
        i = WebSer.GetExecuteQuery("USP_tblStudentGatePass", Hashtab);
    }
    #endregion

    #region [ Clear ]
    /// <summary>
    /// Resets the branch selection, the SMS counter and message text, and the title search box.
    /// GetImage calls it, so viewing an image also clears the title filter for the next search.
    /// </summary>
    void Clear()
    {
        ddlBranch.SelectedIndex = -1;
        txtCountCharacter.Text = "";
        txtMessageBody.Text = "";
        txtTitle.Text = "";

    }
    #endregion

    #region [ CheckPermission ]
    /// <summary>
    /// Looks up the rights of the session user for the "Gallery" menu and keeps them as strings in
    /// ViewState. When there are no rows or the call throws, every flag becomes "False", so the
    /// page is denied rather than shown with unknown rights.
    /// </summary>
    void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient WebSer = new WebService.SmsServicesClient();
            Hashtable Hashtab = new Hashtable();
            DataTable dt = new DataTable();
            Hashtab.Add("Identity", "CheckPermission");
            Hashtab.Add("UserName", Session["UserName"]);
            Hashtab.Add("Password", Session["Password"]);
            Hashtab.Add("MenuName", "Gallery");
            dt = WebSer.GetTable("USP_login", Hashtab);
            // Only the first row is used. If the user matches more than one row, the others are
            // ignored.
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
            WebSer = null;
            Hashtab = null;
            dt = null;

        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblErrorMsg.Text = ex.Message;
        }
    }

    #endregion

    #region [ btnAddNew_Click ]
    /// <summary>
    /// Opens the add popup for users with UADD. Branch comes first, because BindClass, BindSection
    /// and GetAPI read ddlBranch.SelectedValue, and rebinding the branch resets it to the first
    /// branch.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            lblSearchMeassage.Style.Add("display", "none");
            grdData.DataSource = null;
            grdData.DataBind();
            BindBranch();
            BindClass();
            BindSection();
            // Loads the SMS template, the batch size and the active flag for that branch into
            // ViewState. btnSend_Click needs ViewState["Active"] from here.
            GetAPI();
            BindAssignmentNew();
            txttype.Text = "";
             txtMessageBody.Text = "";
        // The record date is always today and locked, so saved entries carry the day they were
        // added.
        txtFromDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
        txtFromDate.Enabled = false;
            // Stores ViewState["MacAddress"], which SaveAllSMS reads for every log row. The IP
            // address on the next line is computed but not stored.
            GetMacAddress();
            GetIPAddress();
            grdData.Visible = true;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            grdData.Visible = true;
            lblNewCount.Text = "0";
        }
        else
        {
            lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }

    }
    #endregion
    #region [ grdAssignment_RowCommand ]

    /// <summary>
    /// Handles the row buttons of the gallery list. CommandArgument holds the entry ID and must
    /// parse as an integer, or Convert.ToInt32 throws, because this handler has no catch.
    /// </summary>
    protected void grdAssignment_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Deleting needs UDELETE. A refusal is shown as an overlay in lblSearchMeassage, which is
        // made visible first.
        if (e.CommandName == "Deletes")
        {
            lblSearchMeassage.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string AID = e.CommandArgument.ToString();

                Delete(Convert.ToInt32(AID));
            }
            else
            {
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }

        // "VIEW1" opens the image panel and the overlay before loading, so any failure in GetImage
        // still leaves the panel open.
        if (e.CommandName == "VIEW1")
        {
            lblSearchMeassage.Style.Add("display", "none");
            string ID = e.CommandArgument.ToString();
            pnlImage.Style.Add("display", "block");
            fade.Style.Add("display", "block");

            GetImage(Convert.ToInt32(ID));

        }

    }
    #endregion
    #region [ Delete ]
    /// <summary>
    /// Deletes one gallery entry. A positive count confirms and reloads the first-load view of the
    /// list. Zero is reported as "Permission Denied.", and any other count shows nothing.
    /// </summary>
    void Delete(int AID)
    {
        try
        {
            WebService.SmsServicesClient WebSer = new WebService.SmsServicesClient();
            Hashtable Hashtab = new Hashtable();
            Hashtab.Add("Identity", "DeleteGallery");
            Hashtab.Add("ID", AID);
            int i = WebSer.GetExecuteQuery("USP_tblStudentGatePass", Hashtab);
            if (i > 0)
            {
                ShowMessage("Record Deleted Successfully.");
                bindgrid();
            }
            else if (i == 0)
            {
                ShowMessage("Permission Denied.");
            }
            WebSer = null;
            Hashtab = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.ForeColor = System.Drawing.Color.Red;
            lblSearchMeassage.Text = ex.Message;
            // An error message is shown in red and then hidden by client script after 3000 ms.
            ScriptManager.RegisterStartupScript(this, GetType(), "script", "window.setTimeout(function() { document.getElementById('" + lblSearchMeassage.ClientID + "').style.display = 'none' },3000);", true);
        }
    }
    #endregion
    /// <summary>
    /// Classes depend on the branch and must be rebound. Sections are one global list, but
    /// rebinding clears any ticks in both grids.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClass();
        BindSection();
    }
    #region [ ShowMessage_AlertMsg ]

    /// <summary>
    /// Shows the text as a browser alert after the response loads. The script is registered under
    /// the fixed key "Confirmation", and ScriptManager keeps only the first registration per type
    /// and key, so when several messages are raised in one request only the first one appears.
    /// </summary>
    void ShowMessage(string msg)
    {
        string errMsg = "alert('" + msg + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", errMsg, true);
    }
    #endregion

    #region [ Homeworkupload_Click ]

    /// <summary>
    /// Extensions refused by every upload path. The check lower-cases the name and trims trailing
    /// dots and spaces first, so "page.ASPX. " is seen as ".aspx" and refused.
    /// </summary>
    static readonly string[] ServerTypes = { ".aspx", ".asp", ".ashx", ".asmx", ".ascx", ".asax", ".axd", ".svc", ".config", ".cshtml", ".vbhtml", ".master", ".shtml", ".stm", ".cer", ".cs", ".vb" };

    /// <summary>
    /// Saves one attachment for the SMS or homework form. The extension is taken before HasFile is
    /// checked, and an empty file name gives "", which is not in the list.
    /// </summary>
    protected void Upload_Click(object sender, EventArgs e)
    {
        string filepath = System.IO.Path.GetExtension(FileUpload1.FileName.TrimEnd('.', ' ')).ToLowerInvariant();
        if (FileUpload1.HasFile)
        {
            if (Array.IndexOf(ServerTypes, filepath) >= 0)
            {
                lblAttachment.Text = "";
                lblAttachmentVal.Text = "";
                // A refused type clears any earlier attachment path as well, so a later save is
                // not linked to an older file.
                ShowMessage("This file type is not allowed.");
                return;
            }
            string Appendstring = string.Empty;
            // A 5-character random prefix keeps two uploads with the same name from overwriting
            // each other in the Others folder.
            Appendstring = GetRandomAlphanumericString(5);
            FileUpload1.SaveAs(Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["MediaFolder"] + "Others/" + Appendstring + FileUpload1.FileName));
            lblAttachment.Text = "uploaded successfully";
            // This relative path with backslashes is what SaveHomework stores as Att1.
            // AppMessageStudent also treats a non-empty value as enough to send without text.
            lblAttachmentVal.Text = @"\Media\Others\" + Appendstring + FileUpload1.FileName;
        }
        else
        {
            lblAttachment.Text = "";
            lblAttachmentVal.Text = "";
        }
    }
    #endregion
    #region [ btnSend_Click ]
    /// <summary>
    /// Saving needs UADD and an active SMS template for the branch. Each of the three delivery
    /// choices calls SaveHomework, so this handler writes records but sends no SMS itself.
    /// </summary>
    protected void btnSend_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            // "YES" is compared in upper case, so "Yes" or "yes" from the template table also
            // count as active.
            if (ViewState["Active"].ToString().ToUpper() == "YES")
            {
                if (rbBoth.Checked)
                {
                    SaveHomework();
                }
                else if (rbSms.Checked)
                {
                    SaveHomework();
                }
                else
                {
                    SaveHomework();
                }
                // Resets the popup by running the add-new handler again with null arguments, which
                // rebinds the branch, grids and template, and then refreshes the list.
                btnAddNew_Click(null, null);
                bindgrid();
            }
            else
            {
                ShowMessage("Your SMS API is not Active. Please go to Admin/SMS Api to activate it.");
            }
        }
        else
        {
            ShowMessage("Permission Denied...");
        }
    }
    #endregion

    #region [ GetIPAddress ]

    /// <summary>
    /// Returns the client address. Proxy-forwarded addresses take priority, and the first entry of
    /// the comma-separated X-Forwarded-For list is taken as the originating client. Otherwise the
    /// direct connection address is returned.
    /// </summary>
    protected string GetIPAddress()
    {
        System.Web.HttpContext context = System.Web.HttpContext.Current;
        string ipAddress = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
        if (ipAddress == null)
        {
            ipAddress = Request.ServerVariables["REMOTE_ADDR"];
        }

        // sIPAddress is a trimmed version of the same choice. The value actually returned comes
        // from the second lookup below and is not trimmed.
        string sIPAddress = ipAddress.Split(',')[0].Trim();

        context = System.Web.HttpContext.Current;
        string ip = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
        if (!string.IsNullOrEmpty(ip))
        {
            string[] ipRange = ip.Split(',');
            if (ipRange.Length > 0)
            {
                return ipRange[0];
            }
        }
        // Reached when the forwarded header is absent or empty, so the socket's remote address is
        // used.
        return context.Request.ServerVariables["REMOTE_ADDR"];

    }
    #endregion
    #region [ GetMacAddress ]

    /// <summary>
    /// Reads the hardware address of the first network interface that is up on the machine running
    /// this code. PhysicalAddress.ToString gives hex digits with no separators, and the result is
    /// an empty string when no interface is up.
    /// </summary>
    private string GetMacAddress()
    {
        string macAddresses = string.Empty;

        foreach (System.Net.NetworkInformation.NetworkInterface nic in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
        {
            if (nic.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
            {
                macAddresses += nic.GetPhysicalAddress().ToString();
                // The loop stops at the first interface that is up, so at most one address is ever
                // appended.
                break;
            }
        }
        // Kept in ViewState because SaveAllSMS, on a later postback, sends it with every log row.
        ViewState["MacAddress"] = macAddresses;
        return macAddresses;
    }
    #endregion
    #region [ SendMessageStudent ]

    /// <summary>
    /// Sends the message text by calling the template URL. If the text holds [SNAME], one request
    /// goes out per ticked student, each with its own substitutions. Otherwise the numbers are
    /// batched into shared requests. Numbers typed into txtMobile are sent in both modes, and only
    /// the last response is read and shown.
    /// </summary>
    void SendMessageStudent()
    {
        int countfrom = 0;
        int MobCount = 0;
        HttpWebResponse resp = null;
        txtResponse.Text = string.Empty;
        // The batch size comes from the branch template. It stays 0 when the value is empty.
        if (ViewState["MobCount"].ToString() != null && ViewState["MobCount"].ToString() != "")
        {
            MobCount = Convert.ToInt32(ViewState["MobCount"].ToString());
        }

        string MessageMatter = txtMessageBody.Text;
        if (MessageMatter != null && MessageMatter != "")
        {
            #region For Normal Text
          
                // The [SNAME] placeholder switches to per-student mode. Each key row holds the
                // first and second mobile numbers (0 and 1), the name (2), the admission number
                // (3), the class (5) and the section (6). The defaulter grid adds the fee (7) and
                // the months (8).
                if (MessageMatter.Contains("[SNAME]"))
            {
                // Which grid is visible decides the recipients: the general student grid or the
                // fee defaulter grid.
                if (grdData.Visible == true)
                {
                    foreach (GridViewRow row in grdData.Rows)
                    {
                        CheckBox chk = (CheckBox)row.FindControl("chkGrdDataChild");
                        if (chk.Checked == true)
                        {
                            api = ViewState["API"].ToString();
                            // The message is rebuilt from the text box for each row. Otherwise the
                            // first student's name would already have replaced [SNAME] and later
                            // rows would get it too.
                            MessageMatter = txtMessageBody.Text;
                            MessageMatter = MessageMatter.Replace("[SNAME]", grdData.DataKeys[row.RowIndex].Values[2].ToString());
                            if (MessageMatter.Contains("[CLASS]"))
                            { MessageMatter = MessageMatter.Replace("[CLASS]", grdData.DataKeys[row.RowIndex].Values[5].ToString()); }
                            // [CSEC] joins class and section with a hyphen, so class "5" and
                            // section "A" become "5-A".
                            if (MessageMatter.Contains("[CSEC]"))
                            { MessageMatter = MessageMatter.Replace("[CSEC]", grdData.DataKeys[row.RowIndex].Values[5].ToString() + "-" + grdData.DataKeys[row.RowIndex].Values[6].ToString()); }
                            if (MessageMatter.Contains("[ADMNO]"))
                            { MessageMatter = MessageMatter.Replace("[ADMNO]", grdData.DataKeys[row.RowIndex].Values[3].ToString()); }
                            if (MessageMatter.Contains("[DATED]"))
                            { MessageMatter = MessageMatter.Replace("[DATED]", txtFromDate.Text); }

                            // With chkMTM ticked, both numbers are used when both have 10
                            // characters, and only the valid one when just one does. When neither
                            // is valid, [mob] is left in the URL. Without chkMTM only the first
                            // number is considered.
                            if (chkMTM.Checked == true)
                            {
                                if (grdData.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && grdData.DataKeys[row.RowIndex].Values[1].ToString().Length == 10)
                                {
                                    api = api.Replace("[mob]", grdData.DataKeys[row.RowIndex].Values[0].ToString() + "," + grdData.DataKeys[row.RowIndex].Values[1].ToString());
                                }
                                else if (grdData.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && grdData.DataKeys[row.RowIndex].Values[1].ToString().Length != 10)
                                {
                                    api = api.Replace("[mob]", grdData.DataKeys[row.RowIndex].Values[0].ToString());
                                }
                                else if (grdData.DataKeys[row.RowIndex].Values[1].ToString().Length == 10 && grdData.DataKeys[row.RowIndex].Values[0].ToString().Length != 10)
                                {
                                    api = api.Replace("[mob]", grdData.DataKeys[row.RowIndex].Values[1].ToString());
                                }
                            }
                            else if (grdData.DataKeys[row.RowIndex].Values[0].ToString().Length == 10)
                            {
                                api = api.Replace("[mob]", grdData.DataKeys[row.RowIndex].Values[0].ToString());
                            }

                            // The message goes into the URL as it is. Any encoding has to be done
                            // by the template or the gateway.
                            api = api.Replace("[msg]", MessageMatter);

                            StringBuilder sb = new StringBuilder();
                            sb.AppendFormat(api);
                            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(sb.ToString());
                            // The previous response is closed before each new request, so at most
                            // one response is open and the last one is read at the end.
                            if (resp != null) resp.Close();
                            resp = (HttpWebResponse)req.GetResponse();
                            countfrom = 1;
                            // The log row is written after the request succeeds, so a failed
                            // request is not logged for this grid.
                            SaveAllSMS(grdData.DataKeys[row.RowIndex].Values[3].ToString(), MessageMatter, grdData.DataKeys[row.RowIndex].Values[0].ToString());

                        }
                    }
                }
                else
                {
                    foreach (GridViewRow row in grdDataDefaulter.Rows)
                    {
                        CheckBox chk = (CheckBox)row.FindControl("chkGrdDataDefaulterChild");
                        if (chk.Checked == true)
                        {
                            // The defaulter branch repeats the student branch and adds the [TFEE]
                            // and [FMONTH] placeholders from key columns 7 and 8.
                            api = ViewState["API"].ToString();
                            MessageMatter = txtMessageBody.Text;
                            MessageMatter = MessageMatter.Replace("[SNAME]", grdDataDefaulter.DataKeys[row.RowIndex].Values[2].ToString());
                            if (MessageMatter.Contains("[CLASS]"))
                            { MessageMatter = MessageMatter.Replace("[CLASS]", grdDataDefaulter.DataKeys[row.RowIndex].Values[5].ToString()); }
                            if (MessageMatter.Contains("[CSEC]"))
                            { MessageMatter = MessageMatter.Replace("[CSEC]", grdDataDefaulter.DataKeys[row.RowIndex].Values[5].ToString() + "-" + grdDataDefaulter.DataKeys[row.RowIndex].Values[6].ToString()); }
                            if (MessageMatter.Contains("[ADMNO]"))
                            { MessageMatter = MessageMatter.Replace("[ADMNO]", grdDataDefaulter.DataKeys[row.RowIndex].Values[3].ToString()); }
                            if (MessageMatter.Contains("[TFEE]"))
                            { MessageMatter = MessageMatter.Replace("[TFEE]", grdDataDefaulter.DataKeys[row.RowIndex].Values[7].ToString()); }
                            if (MessageMatter.Contains("[FMONTH]"))
                            { MessageMatter = MessageMatter.Replace("[FMONTH]", grdDataDefaulter.DataKeys[row.RowIndex].Values[8].ToString()); }
                            if (MessageMatter.Contains("[DATED]"))
                            { MessageMatter = MessageMatter.Replace("[DATED]", txtFromDate.Text); }
                            if (chkMTM.Checked == true)
                            {
                                if (grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString().Length == 10)
                                {
                                    api = api.Replace("[mob]", grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString() + "," + grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString());
                                }
                                else if (grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString().Length != 10)
                                {
                                    api = api.Replace("[mob]", grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString());
                                }
                                else if (grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString().Length == 10 && grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString().Length != 10)
                                {
                                    api = api.Replace("[mob]", grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString());
                                }
                            }
                            else if (grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString().Length == 10)
                            {
                                api = api.Replace("[mob]", grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString());
                            }
                            api = api.Replace("[msg]", MessageMatter);

                            // Here the log row is written before the request, so a row is logged
                            // even if the request then throws.
                            SaveAllSMS(grdDataDefaulter.DataKeys[row.RowIndex].Values[3].ToString(), MessageMatter, grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString());

                            StringBuilder sb = new StringBuilder();
                            sb.AppendFormat(api);
                            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(sb.ToString());
                            if (resp != null) resp.Close();
                            resp = (HttpWebResponse)req.GetResponse();
                            countfrom = 1;
                        }
                    }
                }
                #endregion
                #region Old Code
                // Numbers typed by hand get the raw text with no per-student substitution. [mob]
                // is replaced only when the box holds exactly 10 characters. With two numbers,
                // "a,b" is 21 characters, so [mob] stays in the URL, yet each number is still
                // logged separately.
                if (txtMobile.Text != null && txtMobile.Text != "")
                {
                    api = ViewState["API"].ToString();
                    MessageMatter = txtMessageBody.Text;
                    if (txtMobile.Text.Length == 10)
                    {
                        api = api.Replace("[mob]", txtMobile.Text);
                    }

                    api = api.Replace("[msg]", MessageMatter);

                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat(api);
                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(sb.ToString());
                    if (resp != null) resp.Close();
                    resp = (HttpWebResponse)req.GetResponse();

                    string[] Contacts = txtMobile.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string number in Contacts)
                    {
                        SaveAllSMS("", MessageMatter, number);
                    }
                    countfrom = 1;
                }
                #endregion



            }
            else
            {
                #region With Counter
                // Batch mode. i counts the rows in the current batch and k counts the rows not yet
                // sent. Both are reset after each request.
                int i = 0;
                int k = 0;
                string SelectedMobileNos = null;
                string SelectedStudents = null;
                string SMOBILENO = null;
                // With chkMTM a row can add two numbers, so the batch is halved to keep numbers
                // per request near the template limit. For example, 100 becomes 50 rows.
                if (chkMTM.Checked)
                {
                    MobCount = MobCount / 2;
                }

                if (grdData.Visible == true)
                {
                    foreach (GridViewRow row in grdData.Rows)
                    {
                        CheckBox chk = (CheckBox)row.FindControl("chkGrdDataChild");
                        if (chk.Checked == true)
                        {
                            i = i + 1;
                            k = k + 1;
                            api = ViewState["API"].ToString();
                            MessageMatter = txtMessageBody.Text;
                            if (chkMTM.Checked == true)
                            {
                                // The second number is used only when it is non-empty. A row whose
                                // second number is blank falls back to the first number if that
                                // one has 10 characters.
                                if (grdData.DataKeys[row.RowIndex].Values[1].ToString() != null && grdData.DataKeys[row.RowIndex].Values[1].ToString() != "")
                                {
                                    if (grdData.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && grdData.DataKeys[row.RowIndex].Values[1].ToString().Length == 10)
                                    {
                                        SMOBILENO = grdData.DataKeys[row.RowIndex].Values[0].ToString() + "," + grdData.DataKeys[row.RowIndex].Values[1].ToString();
                                    }
                                    else if (grdData.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && grdData.DataKeys[row.RowIndex].Values[1].ToString().Length != 10)
                                    {
                                        SMOBILENO = grdData.DataKeys[row.RowIndex].Values[0].ToString();
                                    }
                                    else if (grdData.DataKeys[row.RowIndex].Values[1].ToString().Length == 10 && grdData.DataKeys[row.RowIndex].Values[0].ToString().Length != 10)
                                    {
                                        SMOBILENO = grdData.DataKeys[row.RowIndex].Values[1].ToString();
                                    }
                                }
                                else
                                {
                                    if (grdData.DataKeys[row.RowIndex].Values[0].ToString().Length == 10)
                                    {
                                        SMOBILENO = grdData.DataKeys[row.RowIndex].Values[0].ToString();
                                    }
                                }
                            }
                            else
                            {
                                if (grdData.DataKeys[row.RowIndex].Values[0].ToString().Length == 10)
                                {
                                    SMOBILENO = grdData.DataKeys[row.RowIndex].Values[0].ToString();
                                }
                            }

                            // Only a non-null number is logged and added to the comma list. Each
                            // selected number is logged here, before it is sent.
                            if (SMOBILENO != null)
                            {
                                SaveAllSMS(grdData.DataKeys[row.RowIndex].Values[3].ToString(), MessageMatter, SMOBILENO);
                                SelectedMobileNos = SelectedMobileNos + SMOBILENO + ",";
                            }

                            // The batch is sent once the row count reaches the template size. With
                            // a size of 0, the condition is true on every row, so each row is sent
                            // on its own.
                            if (i >= MobCount)
                            {
                                if (SelectedMobileNos != null)
                                {
                                    string Contacts = SelectedMobileNos.TrimEnd(',');
                                    api = api.Replace("[mob]", Contacts);
                                    api = api.Replace("[msg]", MessageMatter);

                                    StringBuilder sb = new StringBuilder();
                                    sb.AppendFormat(api);
                                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(sb.ToString());
                                    if (resp != null) resp.Close();
                                    resp = (HttpWebResponse)req.GetResponse();
                                    // Resetting the counters and the number list starts the next
                                    // batch empty.
                                    i = 0;
                                    k = 0;
                                    SelectedMobileNos = null;
                                    SMOBILENO = null;
                                    Contacts = null;
                                    countfrom = 1;
                                }
                            }
                        }
                    }
                    // Sends what is left over after the loop. With a size of 100 and 250 ticked
                    // rows, requests go out at rows 100 and 200 and the last 50 are sent here.
                    if (k > 0)
                    {
                        if (SelectedMobileNos != null)
                        {
                            string Contacts = SelectedMobileNos.TrimEnd(',');
                            // api still holds an unreplaced template, because each ticked row
                            // reloads it from ViewState, so both placeholders are still there to
                            // fill.
                            api = api.Replace("[mob]", Contacts);
                            api = api.Replace("[msg]", MessageMatter);

                            StringBuilder sb = new StringBuilder();
                            sb.AppendFormat(api);
                            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(sb.ToString());
                            if (resp != null) resp.Close();
                            resp = (HttpWebResponse)req.GetResponse();
                            i = 0;
                            k = 0;
                            SelectedMobileNos = null;
                            SMOBILENO = null;
                            Contacts = null;
                            countfrom = 1;
                        }
                    }

                }
                else if (GridView1.Visible == true)
                {
                    // GridView1 is the third recipient grid. Only the first key value is used as a
                    // number, and chkMTM has no effect here.
                    foreach (GridViewRow row in GridView1.Rows)
                    {
                        CheckBox chk = (CheckBox)row.FindControl("chkGrdDataChild");
                        if (chk.Checked == true)
                        {
                            i = i + 1;
                            k = k + 1;
                            api = ViewState["API"].ToString();
                            MessageMatter = txtMessageBody.Text;
                            if (GridView1.DataKeys[row.RowIndex].Values[0].ToString().Length == 10)
                            {
                                SMOBILENO = GridView1.DataKeys[row.RowIndex].Values[0].ToString();
                                SaveAllSMS(GridView1.DataKeys[row.RowIndex].Values[3].ToString(), MessageMatter, SMOBILENO);
                                SelectedMobileNos = SelectedMobileNos + SMOBILENO + ",";
                            }

                            if (i >= MobCount)
                            {
                                if (SelectedMobileNos != null)
                                {
                                    string Contacts = SelectedMobileNos.TrimEnd(',');
                                    api = api.Replace("[mob]", Contacts);
                                    api = api.Replace("[msg]", MessageMatter);

                                    StringBuilder sb = new StringBuilder();
                                    sb.AppendFormat(api);
                                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(sb.ToString());
                                    if (resp != null) resp.Close();
                                    resp = (HttpWebResponse)req.GetResponse();
                                    i = 0;
                                    k = 0;
                                    SelectedMobileNos = null;
                                    SMOBILENO = null;
                                    Contacts = null;
                                    countfrom = 1;
                                }
                            }
                        }
                    }
                    if (k > 0)
                    {
                        if (SelectedMobileNos != null)
                        {
                            string Contacts = SelectedMobileNos.TrimEnd(',');
                            api = api.Replace("[mob]", Contacts);
                            api = api.Replace("[msg]", MessageMatter);

                            StringBuilder sb = new StringBuilder();
                            sb.AppendFormat(api);
                            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(sb.ToString());
                            if (resp != null) resp.Close();
                            resp = (HttpWebResponse)req.GetResponse();
                            i = 0;
                            k = 0;
                            SelectedMobileNos = null;
                            SMOBILENO = null;
                            Contacts = null;
                            countfrom = 1;
                        }
                    }

                }
                else
                {
                    // The defaulter grid is the fallback when neither of the other grids is
                    // visible. Numbers are batched the same way, but no log row is written per
                    // number in this branch.
                    foreach (GridViewRow row in grdDataDefaulter.Rows)
                    {
                        CheckBox chk = (CheckBox)row.FindControl("chkGrdDataDefaulterChild");
                        if (chk.Checked == true)
                        {
                            i = i + 1;
                            k = k + 1;
                            api = ViewState["API"].ToString();
                            MessageMatter = txtMessageBody.Text;
                            if (chkMTM.Checked == true)
                            {
                                if (grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString() != null && grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString() != "")
                                {
                                    if (grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString().Length == 10)
                                    {
                                        SMOBILENO = grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString() + "," + grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString();
                                    }
                                    else if (grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString().Length == 10 && grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString().Length != 10)
                                    {
                                        SMOBILENO = grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString();
                                    }
                                    else if (grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString().Length == 10 && grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString().Length != 10)
                                    {
                                        SMOBILENO = grdDataDefaulter.DataKeys[row.RowIndex].Values[1].ToString();
                                    }
                                }
                                else
                                {
                                    if (grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString().Length == 10)
                                    {
                                        SMOBILENO = grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString();
                                    }
                                }
                            }
                            else
                            {
                                if (grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString().Length == 10)
                                {
                                    SMOBILENO = grdDataDefaulter.DataKeys[row.RowIndex].Values[0].ToString();
                                }
                            }

                            if (SMOBILENO != null)
                            {
                                SelectedMobileNos = SelectedMobileNos + SMOBILENO + ",";
                            }

                            if (i >= MobCount)
                            {
                                if (SelectedMobileNos != null)
                                {
                                    string Contacts = SelectedMobileNos.TrimEnd(',');
                                    api = api.Replace("[mob]", Contacts);
                                    api = api.Replace("[msg]", MessageMatter);

                                    StringBuilder sb = new StringBuilder();
                                    sb.AppendFormat(api);
                                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(sb.ToString());
                                    if (resp != null) resp.Close();
                                    resp = (HttpWebResponse)req.GetResponse();
                                    i = 0;
                                    k = 0;
                                    SelectedMobileNos = null;
                                    SMOBILENO = null;
                                    Contacts = null;

                                    countfrom = 1;
                                }
                            }
                        }
                    }
                    if (k > 0)
                    {
                        if (SelectedMobileNos != null)
                        {
                            string Contacts = SelectedMobileNos.TrimEnd(',');
                            api = api.Replace("[mob]", Contacts);
                            api = api.Replace("[msg]", MessageMatter);

                            StringBuilder sb = new StringBuilder();
                            sb.AppendFormat(api);
                            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(sb.ToString());
                            if (resp != null) resp.Close();
                            resp = (HttpWebResponse)req.GetResponse();
                            i = 0;
                            k = 0;
                            SelectedMobileNos = null;
                            SMOBILENO = null;
                            Contacts = null;

                            countfrom = 1;
                        }
                    }

                }

                #region Old Code
                // In batch mode the whole box replaces [mob], so a comma list of numbers goes out
                // in one request. Each number is then logged.
                if (txtMobile.Text != null && txtMobile.Text != "")
                {
                    api = ViewState["API"].ToString();
                    MessageMatter = txtMessageBody.Text;
                    api = api.Replace("[mob]", txtMobile.Text);

                    api = api.Replace("[msg]", MessageMatter);

                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat(api);
                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(sb.ToString());
                    if (resp != null) resp.Close();
                    resp = (HttpWebResponse)req.GetResponse();
                    string[] Contacts = txtMobile.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string number in Contacts)
                    {
                        SaveAllSMS("", MessageMatter, number);
                    }
                    countfrom = 1;
                }
                #endregion
                #endregion
            }
            // countfrom is set only when a request was sent, so resp is read only in that case.
            // The gateway's reply body is shown to the user.
            if (countfrom == 1)
            {

                string contentLength = resp.GetResponseHeader("Content-Length");
                StreamReader sr = new StreamReader(resp.GetResponseStream());
                txtResponse.Text = "Message sent to the server. Server Response : " + sr.ReadToEnd();
                resp.Close();
            }
            countfrom = 0;
            
        }
        else
        {
            // Empty text sends nothing and writes no log rows.
            ShowMessage("Please write a message to send OR Select a template");
        }
    }
    #endregion
    #region [ SaveAllSMS ]
    /// <summary>
    /// Writes one row to the message log with the admission number (empty for typed numbers), the
    /// text, the user, the stored hardware address, the number and a one-letter type. Failures are
    /// shown as alerts and do not stop the sending loop.
    /// </summary>
    void SaveAllSMS(string AdmnNo, string Desc, string MobileNo)
    {
        try
        {
            WebService.SmsServicesClient WebSer = new WebService.SmsServicesClient();
            Hashtable Hashtab = new Hashtable();
            Hashtab.Add("identity", "Insert");
            Hashtab.Add("AdmissionNo", AdmnNo.ToString());
            // Session["UserID"] must parse as an integer. ViewState["MacAddress"] must have been
            // set by the add popup, or the call throws inside the try.
            Hashtab.Add("Userid", Convert.ToInt32(Session["UserID"].ToString()));
            Hashtab.Add("Macaddress", ViewState["MacAddress"].ToString());
            Hashtab.Add("Message", Desc.ToString());
            // The type letter follows the text chosen in ddlSelect. "Select" or any other text
            // adds no Type key at all, and the procedure is called without one.
            if (ddlSelect.SelectedItem.Text == "Circular")
            {
                Hashtab.Add("Type", "C");
            }
            else if (ddlSelect.SelectedItem.Text == "DateSheet")
            {
                Hashtab.Add("Type", "D");
            }
            else if (ddlSelect.SelectedItem.Text == "HomeWork")
            {
                Hashtab.Add("Type", "H");
            }
            else if (ddlSelect.SelectedItem.Text == "Project")
            {
                Hashtab.Add("Type", "P");
            }
            else if (ddlSelect.SelectedItem.Text == "Syllabus")
            {
                Hashtab.Add("Type", "S");
            }
            else if (ddlSelect.SelectedItem.Text == "TimeTable")
            {
                Hashtab.Add("Type", "T");
            }
            else if (ddlSelect.SelectedItem.Text == "Gallery")
            {
                Hashtab.Add("Type", "G");
            }
            else if (ddlSelect.SelectedItem.Text == "Activity")
            {
                Hashtab.Add("Type", "A");
            }


            Hashtab.Add("Mobileno", MobileNo.ToString());
            WebSer.GetExecuteQuery("USP_TblMessageLog", Hashtab);
            WebSer = null;
            Hashtab = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    #endregion
    #region [ AppMessageStudent ]
    /// <summary>
    /// Sends the text to the numbers typed in txtMobile and logs each of them. It goes ahead when
    /// there is text or an uploaded attachment, so an attachment alone is enough.
    /// </summary>
    void AppMessageStudent()
    {
        int countfrom = 0;
        int MobCount = 0;
        HttpWebResponse resp = null;
        txtResponse.Text = string.Empty;
        if (ViewState["MobCount"].ToString() != null && ViewState["MobCount"].ToString() != "")
        {
            MobCount = Convert.ToInt32(ViewState["MobCount"].ToString());
        }

        string MessageMatter = txtMessageBody.Text;
        if (MessageMatter != null && MessageMatter != "" || lblAttachmentVal.Text != string.Empty)
        {
            #region For Normal Text

            if (txtMobile.Text != null && txtMobile.Text != "")
            {
                api = ViewState["API"].ToString();
                MessageMatter = txtMessageBody.Text;
                // As in SendMessageStudent, [mob] is replaced only when the box holds exactly 10
                // characters.
                if (txtMobile.Text.Length == 10)
                {
                    api = api.Replace("[mob]", txtMobile.Text);
                }

                api = api.Replace("[msg]", MessageMatter);

                StringBuilder sb = new StringBuilder();
                sb.AppendFormat(api);
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(sb.ToString());
                // This method keeps no earlier response open. resp is set once on this path and
                // read below.
                resp = (HttpWebResponse)req.GetResponse();

                string[] Contacts = txtMobile.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string number in Contacts)
                {
                    SaveAllSMS("", MessageMatter, number);
                }
                countfrom = 1;
            }

            #endregion
            #region With Counter
            else
            {

                if (chkMTM.Checked == true)
                {
                    MobCount = MobCount / 2;
                }
                if (txtMobile.Text != null && txtMobile.Text != "")
                {
                    api = ViewState["API"].ToString();
                    MessageMatter = txtMessageBody.Text;
                    api = api.Replace("[mob]", Convert.ToInt32(txtMobile.Text).ToString());

                    api = api.Replace("[msg]", MessageMatter);

                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat(api);
                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(sb.ToString());
                    resp = (HttpWebResponse)req.GetResponse();
                    string[] Contacts = txtMobile.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string number in Contacts)
                    {
                        SaveAllSMS("", MessageMatter, number);
                    }
                    countfrom = 1;
                    SaveHomework();
                }
            }
            #endregion

            // The gateway reply is shown only after a send. When nothing was sent, the box stays
            // cleared.
            if (countfrom == 1)
            {
                string contentLength = resp.GetResponseHeader("Content-Length");
                StreamReader sr = new StreamReader(resp.GetResponseStream());
                txtResponse.Text = "Message sent to the server. Server Response : " + sr.ReadToEnd();
                resp.Close();
            }
            countfrom = 0;
        }
        else
        {
            ShowMessage("Please write a message to send.");
        }
    }
    #endregion
    #region [ SaveHomework ]
    /// <summary>
    /// Writes one record for each pair of ticked class and ticked section. Two classes and three
    /// sections give six inserts. Nothing ticked means no insert and no message.
    /// </summary>
    public void SaveHomework()
    {

        foreach (GridViewRow row in grdClass.Rows)
        {
            CheckBox chk = (CheckBox)row.FindControl("chkChild");
            if (chk.Checked == true)
            {
                foreach (GridViewRow sectionRow in grdSection.Rows)
                {
                    CheckBox sectionChk = (CheckBox)sectionRow.FindControl("chkSectionChild");
                    if (sectionChk.Checked == true)
                    {
                        WebService.SmsServicesClient WebSer = new WebService.SmsServicesClient();
                        Hashtable Hashtab = new Hashtable();
                        string Param = string.Empty;
                        Hashtab.Add("Identity", "InsertHomeWork");
                        Hashtab.Add("FY", Session["FY"].ToString());
                        Hashtab.Add("Classid", grdClass.DataKeys[row.RowIndex].Values[0].ToString());
                        Hashtab.Add("Sectionid", grdSection.DataKeys[sectionRow.RowIndex].Values[0].ToString());
                        Hashtab.Add("UserID", Convert.ToInt32(Session["UserID"].ToString()));
                        // Date is the locked text of txtFromDate in dd/MM/yyyy form, passed as a
                        // string for the procedure to interpret.
                        Hashtab.Add("Date", txtFromDate.Text.Trim());
                        Hashtab.Add("HomeWork", txtMessageBody.Text);
                        // Type is the display text of ddlSelect, not its ID. Subject comes from
                        // txttype, and Att1 is the attachment path or an empty string.
                        Hashtab.Add("Type", ddlSelect.SelectedItem.Text);

                        Hashtab.Add("Subject", txttype.Text.Trim());
                        if (lblAttachmentVal.Text != string.Empty)
                        {
                            Param = lblAttachmentVal.Text;
                        }
                        Hashtab.Add("Att1", Param);
                        // Each insert raises its own message. Because of the single ShowMessage
                        // key, only the result of the first insert reaches the user.
                        i = WebSer.GetExecuteQuery("USP_tblStudentGatePass", Hashtab);
                        if (i > 0)
                        {
                            ShowMessage("Record Saved Sucessfully.");
                        }
                        else
                        {
                            ShowMessage("Record Not Saved.");
                        }
                    }
                }
            }
        }


    }
    #endregion
    #region [ BindBranch ]
    /// <summary>
    /// Fills the branch list for the current financial year from Session["FY"]. Binding resets the
    /// selection to the first branch, and BindClass, BindSection and GetAPI then use it.
    /// </summary>
    void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient WebSer = new WebService.SmsServicesClient();
            Hashtable Hashtab = new Hashtable();
            DataTable dt = new DataTable();
            Hashtab.Add("Identity", "BindBranch");
            Hashtab.Add("FY", Session["FY"].ToString());
            dt = WebSer.GetTable("Usp_MasterBindData", Hashtab);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();
            WebSer = null;
            Hashtab = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    #endregion
    #region [ BindClass ]
    /// <summary>
    /// Loads the classes of the selected branch into the tickable class grid. Its data key 0 is the
    /// class ID that SaveHomework, Button3_Click and SelectedClasses read.
    /// </summary>
    void BindClass()
    {
        try
        {
            WebService.SmsServicesClient WebSer = new WebService.SmsServicesClient();
            Hashtable Hashtab = new Hashtable();
            DataTable dt = new DataTable();
            Hashtab.Add("Identity", "mstBindClass");
            Hashtab.Add("BranchID", ddlBranch.SelectedValue);
            dt = WebSer.GetTable("USP_masterBindData", Hashtab);
            grdClass.DataSource = dt;
            grdClass.DataBind();
            WebSer = null;
            Hashtab = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    #endregion
    #region [ BindSection ]
    /// <summary>
    /// Sections come from one shared master list with no branch filter. Data key 0 is the section
    /// ID.
    /// </summary>
    void BindSection()
    {
        try
        {
            WebService.SmsServicesClient WebSer = new WebService.SmsServicesClient();
            Hashtable Hashtab = new Hashtable();
            DataTable dt = new DataTable();
            Hashtab.Add("Identity", "mstBindDD");
            Hashtab.Add("TableName", "Section");
            dt = WebSer.GetTable("Usp_MasterBindData", Hashtab);
            grdSection.DataSource = dt;
            grdSection.DataBind();
            WebSer = null;
            Hashtab = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    #endregion

    #region [ SelectedClasses ]

    /// <summary>
    /// Appends "id," for each ticked class and then cuts the string at the last comma. Ticked IDs 4
    /// and 7 give "4,7," and then "4,7". No tick leaves it empty.
    /// </summary>
    private void SelectedClasses()
    {
        foreach (GridViewRow row in grdClass.Rows)
        {
            CheckBox chk = (CheckBox)row.FindControl("chkChild");
            if (chk.Checked == true)
            {
                CheckedClasses = CheckedClasses + grdClass.DataKeys[row.RowIndex].Values[0].ToString() + ',';
            }
        }

        // The field is appended to, never cleared, so one call per request is assumed. A second
        // call would repeat the IDs.
        if (CheckedClasses != "")
            CheckedClasses = CheckedClasses.Remove(CheckedClasses.LastIndexOf(','));
    }
    #endregion

    #region [ SelectedSection ]

    /// <summary>
    /// Same as SelectedClasses for the section grid, reading the "chkSectionChild" box of each row.
    /// </summary>
    private void SelectedSection()
    {
        foreach (GridViewRow row in grdSection.Rows)
        {
            CheckBox chk = (CheckBox)row.FindControl("chkSectionChild");
            if (chk.Checked == true)
            {
                CheckedSection = CheckedSection + grdSection.DataKeys[row.RowIndex].Values[0].ToString() + ',';
            }
        }

        if (CheckedSection != "")
            CheckedSection = CheckedSection.Remove(CheckedSection.LastIndexOf(','));
    }
    #endregion
    #region [ GetAPI ]
    /// <summary>
    /// Loads the branch's SMS URL template, batch size and active flag into ViewState, so that they
    /// last until the send postback.
    /// </summary>
    void GetAPI()
    {
        try
        {
            // Active is set to "NO" before the lookup. When there is no template row or the call
            // fails, btnSend_Click refuses to send instead of using an older template.
            ViewState["Active"] = "NO";
            WebService.SmsServicesClient WebSer = new WebService.SmsServicesClient();
            Hashtable Hashtab = new Hashtable();
            DataTable dt = new DataTable();
            Hashtab.Add("Identity", "GetAPI");
            Hashtab.Add("Branchid", ddlBranch.SelectedValue);
            dt = WebSer.GetTable("USP_mstMessageTemplate", Hashtab);
            if (dt.Rows.Count > 0)
            {
                ViewState["API"] = dt.Rows[0]["URL"].ToString();
                ViewState["MobCount"] = dt.Rows[0]["MobCount"].ToString();
                ViewState["Active"] = dt.Rows[0]["Active"].ToString();
            }
            WebSer = null;
            Hashtab = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }
    #endregion
    #region [ btnSearch_Click ]
    /// <summary>
    /// Searches the gallery list by title and date. A real button click (non-null sender) restarts
    /// at page 1. The pager calls with null and keeps the page it has set.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        if (sender != null)
        {
            ViewState["PageNumber"] = 1;
            txtPageNo.Text = string.Empty;
        }
        try
        {
            string appliaction = string.Empty;
            string activities = string.Empty;
            string name = string.Empty;
            if (ddlAssignment.SelectedValue != "0")
            {
                appliaction = ddlAssignment.SelectedItem.Text;
            }
            // The date is sent as the trimmed text of the box. An empty box sends an empty string,
            // which the procedure receives as no date filter.
            if (txtDateSelect.Text.Trim() != "")
            {
                activities = txtDateSelect.Text.Trim();
            }
            if (txtTitle.Text.Trim() != "")
            {
                name = txtTitle.Text.Trim();
            }

            WebService.SmsServicesClient WebSer = new WebService.SmsServicesClient();
            Hashtable Hashtab = new Hashtable();
            DataTable dt = new DataTable();
            Hashtab.Add("Identity", "Bindgallerynew");
            // The title filter goes in under the "Homework" key, because gallery entries keep
            // their text in the homework record.
            Hashtab.Add("Homework", name);
            Hashtab.Add("Date", activities);
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                Hashtab.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                Hashtab.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }

            dt = WebSer.GetTable("USP_tblStudentGatePass", Hashtab);
            if (dt.Rows.Count > 0)
            {
                grdAssignment.DataSource = dt;
                grdAssignment.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdAssignment.DataSource = dt;
                grdAssignment.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            WebSer = null;
            Hashtab = null;
            dt = null;


        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    #endregion
    #region [ GetALL ]
    /// <summary>
    /// Loads the SMS recipient list for the branch, the financial year and the ticked classes and
    /// sections into grdData. Empty ID lists are sent as empty strings.
    /// </summary>
    void GetALL()
    {
        try
        {
            SelectedClasses();
            SelectedSection();
            WebService.SmsServicesClient WebSer = new WebService.SmsServicesClient();
            Hashtable Hashtab = new Hashtable();
            DataSet ds = new DataSet();
            Hashtab.Add("Identity", "GetDataForSMS");
            Hashtab.Add("Flag", "All");
            Hashtab.Add("FY", Session["FY"]);
            Hashtab.Add("BranchID", ddlBranch.SelectedValue);
            Hashtab.Add("ClassID", CheckedClasses);
            Hashtab.Add("SectionID", CheckedSection);
            ds = WebSer.GetDataset("USP_masterBindData", Hashtab);
            // Any returned table counts as found, so an empty first table sets the counter to 0
            // and shows no "No Record Found" alert. Binding a DataSet without a DataMember shows
            // its first table.
            if (ds.Tables.Count > 0)
            {
                lblNewCount.Text = ds.Tables[0].Rows.Count.ToString();
                grdData.DataSource = ds;
                grdData.DataBind();
            }
            else
            {
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }
            WebSer = null;
            Hashtab = null;
            ds = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    #endregion
    /// <summary>
    /// Refreshes the recipient list after classes or sections are ticked, clearing the last gateway
    /// reply first.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {
            txtResponse.Text = "";
            grdData.Visible = true;
            GetALL();
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    #region [ GetRandomAlphanumericString ]
    /// <summary>
    /// Random string over 62 letters and digits. Five characters give 62^5 = 916,132,832 possible
    /// prefixes.
    /// </summary>
    public static string GetRandomAlphanumericString(int length)
    {
        const string alphanumericCharacters =
            "ABCDEFGHIJKLMNOPQRSTUVWXYZ" +
            "abcdefghijklmnopqrstuvwxyz" +
            "0123456789";
        return GetRandomString(length, alphanumericCharacters);
    }
    #endregion
    #region [ GetRandomString ]
    /// <summary>
    /// Each output character comes from 8 cryptographic random bytes read as a 64-bit number,
    /// reduced modulo the number of distinct characters. With 62 characters, a value of 125 picks
    /// index 1.
    /// </summary>
    public static string GetRandomString(int length, IEnumerable<char> characterSet)
    {
        if (length < 0)
            throw new ArgumentException("length must not be negative", "length");
        // This bound keeps length * 8 within int for the byte buffer. int.MaxValue / 8 is
        // 268,435,455, and times 8 that is 2,147,483,640.
        if (length > int.MaxValue / 8) // 250 million chars ought to be enough for anybody
            throw new ArgumentException("length is too big", "length");
        if (characterSet == null)
            throw new ArgumentNullException("characterSet");
        // Duplicate characters are removed so each one is equally likely. "aab" works like "ab".
        var characterArray = characterSet.Distinct().ToArray();
        if (characterArray.Length == 0)
            throw new ArgumentException("characterSet must not be empty", "characterSet");

        var bytes = new byte[length * 8];
        var result = new char[length];
        using (var cryptoProvider = new RNGCryptoServiceProvider())
        {
            cryptoProvider.GetBytes(bytes);
        }
        for (int i = 0; i < length; i++)
        {
            ulong value = BitConverter.ToUInt64(bytes, i * 8);
            result[i] = characterArray[value % (uint)characterArray.Length];
        }
        return new string(result);
    }
    #endregion
    #region [ grdAssignment_RowDataBound ]
    /// <summary>
    /// Disables the view button for entries whose image path, read from column 6 of the bound row,
    /// is the placeholder image. It relies on the column order of the list query.
    /// </summary>
    protected void grdAssignment_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            DataRowView rowView = (DataRowView)e.Row.DataItem;
            string result = rowView[6].ToString();


            if (result == "/Media/Others/noimage.png")
            {
                ImageButton imgbtnView1 = (ImageButton)e.Row.FindControl("imgbtnView1");
                imgbtnView1.Enabled = false;
                imgbtnView1.CssClass = "disabledImageButton";
            }
        }
    }
    #endregion
    #region [ imgClose1_Click ]
    /// <summary>
    /// Closes the image viewer, its overlay and any message shown in it.
    /// </summary>
    protected void imgClose1_Click(object sender, ImageClickEventArgs e)
    {
        this.pnlImage.Style.Add("display", "none");
        this.fade.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }
    #endregion
    #region [ GetImage ]
    /// <summary>
    /// Loads one entry's image into the viewer. The file is read from disk and embedded as a base64
    /// data URI, and the same URL is set as the link. Any failure is swallowed and nothing is
    /// reported.
    /// </summary>
    void GetImage(int ID)
    {
        try
        {
            Clear();
            WebService.SmsServicesClient WebSer = new WebService.SmsServicesClient();
            Hashtable Hashtab = new Hashtable();
            DataTable dt = new DataTable();
            Hashtab.Add("ID", ID);
            Hashtab.Add("Identity", "GetImage");
            dt = WebSer.GetTable("USP_tblStudentGatePass", Hashtab);

            if (dt.Rows.Count > 0)
            {
                // A stored path such as "\Media\Others\a.png" becomes "Media/Others/a.png".
                // Prefixed with "~/", it resolves against the application root.
                string imgURL = ResolveUrl("~/" + dt.Rows[0]["img1"].ToString().Replace('\\', '/').TrimStart('/'));
                WriteOnlineLog("imgURL Path " + imgURL);
                string url = null;
                url = System.IO.Path.GetFileName(imgURL);
                // FileInfo is built from the bare file name only to read its extension. FullName
                // would point under the process's working directory and is not used.
                System.IO.FileInfo fi = new System.IO.FileInfo(url);
                string strFileName = fi.Name;
                string strFullPath = fi.FullName;
                string strFilenameExtension = fi.Extension;
                Img1.Visible = true;
                lnkResume.Attributes.Add("href", imgURL);

                System.Net.WebClient client;
                byte[] imageBytes;
                client = new System.Net.WebClient();
                // MapPath turns the resolved URL into a local file path, so WebClient reads the
                // file from disk and not over HTTP.
                imageBytes = client.DownloadData(Server.MapPath(imgURL));
                System.IO.MemoryStream buffer = new System.IO.MemoryStream(imageBytes);
                // The extension becomes the MIME subtype. ".png" turns into " png", then "png",
                // giving "data:image/png;base64,...".
                Img1.ImageUrl = "data:image/" + strFilenameExtension.Replace('.', ' ').Trim() + ";base64," + Convert.ToBase64String(buffer.ToArray(), 0, buffer.ToArray().Length);
            }
            WebSer = null;
            Hashtab = null;
            dt = null;
        }
        catch (Exception)
        {
        }
    }
    #endregion
    /// <summary>
    /// Reloads the list as gallery-type entries of the current page when the filter changes. The
    /// page number follows the same rule as bindgrid.
    /// </summary>
    protected void ddlAssignment_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string appliaction = string.Empty;
            WebService.SmsServicesClient WebSer = new WebService.SmsServicesClient();
            Hashtable Hashtab = new Hashtable();
            DataTable dt = new DataTable();
            Hashtab.Add("Identity", "BindAssignment");

            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                Hashtab.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                Hashtab.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }

            if (ddlAssignment.SelectedValue != "0")
            {
                appliaction = ddlAssignment.SelectedItem.Text;
            }
            Hashtab.Add("Type", "Gallery");
            dt = WebSer.GetTable("USP_tblStudentGatePass", Hashtab);
            if (dt.Rows.Count > 0)
            {
                grdAssignment.DataSource = dt;
                grdAssignment.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdAssignment.DataSource = dt;
                grdAssignment.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            WebSer = null;
            Hashtab = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    protected void lnkResume_Click(object sender, EventArgs e)
    {
    }
    #region [ DownloadFile ]
    /// <summary>
    /// Streams a file as an attachment when its extension is one of the three mapped image types.
    /// The match is exact and case-sensitive, so ".jpg" or ".PNG" does nothing.
    /// </summary>
    private void DownloadFile(string filePath)
    {
        NameValueCollection mimeTypes = new NameValueCollection();
        mimeTypes.Add(".jpeg", "image/jpeg");
        mimeTypes.Add(".gif", "image/gif");
        mimeTypes.Add(".png", "image/png");
        string extension = System.IO.Path.GetExtension(filePath);
        if (mimeTypes[extension] != null)
        {
            Response.ContentType = mimeTypes.Get(extension);
            Response.AppendHeader("Content-Disposition", "attachment; filename=" + filePath);
            Response.TransmitFile(filePath);
            Response.End();
        }
    }
    #endregion
    #region [ WriteOnlineLog ]
    /// <summary>
    /// Appends a message and the current time to a daily file in a fixed directory on the server's
    /// C drive. The file is named by the day in dd-MM-yy form, and any IO error is ignored.
    /// </summary>
    private void WriteOnlineLog(string message)
    {
        try
        {
            string logPath = "C:\\\\logs";
            if (!System.IO.Directory.Exists(logPath))
            {
                System.IO.Directory.CreateDirectory(logPath);
            }
            logPath = logPath + @"\" + DateTime.Today.ToString("dd-MM-yy") + ".txt";
            if (!System.IO.File.Exists(logPath))
            {
                // Create returns an open stream, so it is disposed at once to release the file
                // before AppendText opens it again.
                System.IO.File.Create(logPath).Dispose();
            }
            using (System.IO.StreamWriter sw = System.IO.File.AppendText(logPath))
            {
                sw.WriteLine(message + " " + DateTime.Now.ToString());
                sw.Flush();
                sw.Close();
            }
        }
        catch (Exception ex)
        {
            string val = ex.ToString();
        }
    }
    #endregion
    /// <summary>
    /// Saves the staged uploads as one gallery record per ticked class and section. A title is
    /// required, and when it is missing the method returns before the title box is cleared, so the
    /// user's input is kept.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {


        try
        {
            if (txttype.Text == "")
            {
                ShowMessage("Select Title");
                txttype.Focus();
                return;
            }

            WebService.SmsServicesClient WebSer = new WebService.SmsServicesClient();
            Hashtable Hashtab = new Hashtable();
            DataTable dtImg = new DataTable();
            Hashtab.Add("Identity", "tempdata");
            Hashtab.Add("UserID", Session["UserID"]);
            // "tempdata" returns this user's staged FTP paths, placed there by
            // AjaxFileUpload1_UploadComplete. The first column of each row is the path.
            dtImg = WebSer.GetTable("USP_tblStudentGatePass", Hashtab);

            IList<string> allValues = new List<string>();
            int count = Convert.ToInt32(dtImg.Rows.Count);
            // With nothing staged there is nothing to attach, so the save stops before touching
            // any class or section.
            if (count == 0)
            {
                ShowMessage("Select Image/Video file for upload");
                return;
            }
            else if (count > 0)
            {
                foreach (DataRow dr in dtImg.Rows)
                {
                    allValues.Add(dr[0].ToString());
                }
            }
            int valueCount = allValues.Count;

            int sectionChecked = 0;
            foreach (GridViewRow row in grdClass.Rows)
            {
                CheckBox chk = (CheckBox)row.FindControl("chkChild");
                if (chk.Checked == true)
                {
                    foreach (GridViewRow sectionRow in grdSection.Rows)
                    {
                        CheckBox sectionChk = (CheckBox)sectionRow.FindControl("chkSectionChild");
                        if (sectionChk.Checked == true)
                        {
                            sectionChecked = 1;
                            WebService.SmsServicesClient WebSer1 = new WebService.SmsServicesClient();
                            Hashtable Hashtab1 = new Hashtable();
                            string Param1 = string.Empty;
                            Hashtab1.Add("Identity", "InsertHomeWork");
                            Hashtab1.Add("FY", Session["FY"].ToString());
                            Hashtab1.Add("Classid", grdClass.DataKeys[row.RowIndex].Values[0].ToString());
                            Hashtab1.Add("Sectionid", grdSection.DataKeys[sectionRow.RowIndex].Values[0].ToString());
                            Hashtab1.Add("UserID", Convert.ToInt32(Session["UserID"].ToString()));
                            Hashtab1.Add("Date", txtFromDate.Text.Trim());
                            Hashtab1.Add("HomeWork", txtMessageBody.Text);
                            Hashtab1.Add("Type", "GALLERY");
                            if (txttype.Text == "")
                            {
                                Hashtab1.Add("Subject", "No Title");
                            }
                            else
                            {
                                Hashtab1.Add("Subject", txttype.Text.Trim());
                            }
                            // The first path is Att1 and up to four more go into IP2 to IP5. Three
                            // uploads fill Att1, IP2 and IP3 and send "" for IP4 and IP5. A sixth
                            // upload or any later one is not stored.
                            Hashtab1.Add("Att1", allValues[0].ToString());

                            if (valueCount >= 2)
                            {
                                Hashtab1.Add("IP2", allValues[1].ToString());
                            }
                            else
                            {
                                Hashtab1.Add("IP2", "");
                            }
                            if (valueCount >= 3)
                            {
                                Hashtab1.Add("IP3", allValues[2].ToString());
                            }
                            else
                            {
                                Hashtab1.Add("IP3", "");
                            }
                            if (valueCount >= 4)
                            {
                                Hashtab1.Add("IP4", allValues[3].ToString());
                            }
                            else
                            {
                                Hashtab1.Add("IP4", "");
                            }
                            if (valueCount >= 5)
                            {
                                Hashtab1.Add("IP5", allValues[4].ToString());
                            }
                            else
                            {
                                Hashtab1.Add("IP5", "");
                            }

                            // VP1 carries the path of the second upload control's file from the
                            // session. It is "" when nothing was uploaded there.
                            string newadd = Session["newadd"].ToString();
                            if (newadd == "")
                            {
                                Hashtab1.Add("VP1", Session["newadd"].ToString());
                            }
                            else
                            {
                                Hashtab1.Add("VP1", Session["newadd"].ToString());
                            }
                            i = WebSer1.GetExecuteQuery("USP_tblStudentGatePass", Hashtab1);
                            if (i > 0)
                            {
                                ShowMessage("Record Saved Sucessfully.");


                            }
                            else
                            {
                                ShowMessage("Record Not Saved.");
                            }

                        }
                    }
                }
            }
            // With no class and section pair ticked, nothing is saved and the staged uploads are
            // deleted, so the files have to be uploaded again.
            if (sectionChecked == 0)
            {
                ShowMessage("Select Class & Section");
                WebService.SmsServicesClient WebSer2 = new WebService.SmsServicesClient();
                Hashtable Hashtab2 = new Hashtable();
                string Param2 = string.Empty;
                Hashtab2.Add("Identity", "tempdelete");
                Hashtab2.Add("UserID", Session["UserID"]);
                i = WebSer2.GetExecuteQuery("USP_tblStudentGatePass", Hashtab2);
                return;
            }
            WebSer = null;
            Hashtab = null;
            // After the saves the staged rows are removed, so the next gallery starts with an
            // empty staging list.
            WebService.SmsServicesClient WebSer3 = new WebService.SmsServicesClient();
            Hashtable Hashtab3 = new Hashtable();
            string Param3 = string.Empty;
            Hashtab3.Add("Identity", "tempdelete");
            Hashtab3.Add("UserID", Session["UserID"]);
            i = WebSer3.GetExecuteQuery("USP_tblStudentGatePass", Hashtab3);

        }


        catch (Exception ex)
        {
            ex.ToString();
        }
        txttype.Text = "";
    }

    /// <summary>
    /// Runs once for each file the first AJAX control finishes uploading. Refused extensions are
    /// dropped without a message. Otherwise the file is copied to FTP and its returned path is
    /// staged for the session user.
    /// </summary>
    protected void AjaxFileUpload1_UploadComplete(object sender, AjaxControlToolkit.AjaxFileUploadEventArgs e)
    {
        try
        {
            string uploadedPath = string.Empty;
            string SaveLocation = Guid.NewGuid() +
                     System.IO.Path.GetFileName(e.FileName);
            var fileName = e.FileName;
            if (Array.IndexOf(ServerTypes, System.IO.Path.GetExtension(fileName.TrimEnd('.', ' ')).ToLowerInvariant()) >= 0)
                return;
            System.IO.Stream stream = e.GetStreamContents();
            // FTPUpload rethrows network failures. The catch here swallows them, so a failed copy
            // leaves no staged row and no message.
            uploadedPath = FTPUpload(fileName, stream);

            WebService.SmsServicesClient WebSer = new WebService.SmsServicesClient();
            Hashtable Hashtab = new Hashtable();
            Hashtab.Add("identity", "inserttemp");
            Hashtab.Add("UserID", Session["UserID"]);
            Hashtab.Add("docname", uploadedPath);

            i = WebSer.GetExecuteQuery("USP_tblStudentGatePass", Hashtab);

            WebSer = null;
            Hashtab = null;

        }
        catch (Exception ex)
        {
            ex.ToString();
        }
    }
    /// <summary>
    /// Scales an image from UploadedImages into thumbNailFolder and returns the saved physical
    /// path. Portrait images keep the given width, and landscape or square images use it as the
    /// height.
    /// </summary>
    public string GenerateThumbNail(string imageName, string thumbNailFolder, int width)
    {
        System.Drawing.Image fullSizeImg = System.Drawing.Image.FromFile(Server.MapPath("UploadedImages/" + imageName.ToString()));
        var ImageHeight = fullSizeImg.Height;
        var ImageWidth = fullSizeImg.Width;
        int newWidth = width;
        int newHeight;
        System.Drawing.Bitmap objBmpThumbnail;
        if (ImageHeight > ImageWidth)
        {
            // The ratio uses integer division, so a 300x800 image at width 100 gives 800/300 = 2
            // and a height of 200 instead of about 267.
            newHeight = ((ImageHeight / ImageWidth) * newWidth);
            objBmpThumbnail = new System.Drawing.Bitmap(newWidth, newHeight);
        }
        else
        {
            newHeight = newWidth;
            // For an 800x300 image at width 100, the height becomes 100 and the width becomes
            // (800/300) * 100 = 200.
            newWidth = ((ImageWidth / ImageHeight) * newHeight);
            objBmpThumbnail = new System.Drawing.Bitmap(newWidth, newHeight);
        }
        System.Drawing.Graphics objGraphics = System.Drawing.Graphics.FromImage(objBmpThumbnail);
        objGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        objGraphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
        objGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
        System.Drawing.Rectangle oRectangle = new System.Drawing.Rectangle(0, 0, newWidth, newHeight);
        objGraphics.DrawImage(fullSizeImg, oRectangle, 0, 0, ImageWidth, ImageHeight, System.Drawing.GraphicsUnit.Pixel);
        string fileSavePath = Server.MapPath("~/" + thumbNailFolder + "/" + imageName);
        objBmpThumbnail.Save(System.Web.HttpContext.Current.Server.MapPath("~/" + thumbNailFolder + "/" + imageName));
        objBmpThumbnail.Dispose();
        fullSizeImg.Dispose();

        return fileSavePath;
    }
    /// <summary>
    /// Saves the second control's file locally under the media folder's Others directory with a
    /// GUID prefix. Its backslash path is kept in Session["newadd"], and the next gallery save
    /// stores it as VP1.
    /// </summary>
    protected void AjaxFileUpload2_UploadComplete(object sender, AjaxControlToolkit.AjaxFileUploadEventArgs e)
    {
        var vval = string.Empty;
        string SaveLocation = Guid.NewGuid() +
                 System.IO.Path.GetFileName(e.FileName);
        var fileName = e.FileName;
        if (Array.IndexOf(ServerTypes, System.IO.Path.GetExtension(fileName.TrimEnd('.', ' ')).ToLowerInvariant()) >= 0)
            return;
        string mediaPath = @"\Media\Others\" + SaveLocation;
        // Each upload replaces the session value, so only the last file sent through this control
        // is linked to the gallery record.
        Session["newadd"] = mediaPath;
        var path = Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["MediaFolder"] + "Others/" + SaveLocation);
        AjaxFileUpload2.SaveAs(path);
    }

    /// <summary>
    /// Saves the staged uploads as one gallery record with no class or section. The title is stored
    /// as the HomeWork text and Subject is fixed to "GALLERY".
    /// </summary>
    protected void Btngallrysave_Click(object sender, EventArgs e)
    {
        try
        {
            if (txttype.Text == "")
            {
                ShowMessage("Select Title");
                txttype.Focus();
                return;
            }

            WebService.SmsServicesClient WebSer = new WebService.SmsServicesClient();
            Hashtable Hashtab = new Hashtable();
            DataTable dtImg = new DataTable();
            Hashtab.Add("Identity", "tempdata");
            Hashtab.Add("UserID", Session["UserID"]);
            // Reads the same per-user staging list that Button3_Click uses, so uploads from either
            // flow go into whichever save runs first.
            dtImg = WebSer.GetTable("USP_tblStudentGatePass", Hashtab);

            IList<string> allValues = new List<string>();
            int count = Convert.ToInt32(dtImg.Rows.Count);
            if (count == 0)
            {
                ShowMessage("Select Image/Video file for upload");
                return;
            }
            else if (count > 0)
            {
                foreach (DataRow dr in dtImg.Rows)
                {
                    allValues.Add(dr[0].ToString());
                }
            }
            int valueCount = allValues.Count;

            WebService.SmsServicesClient WebSer1 = new WebService.SmsServicesClient();

            Hashtable Hashtab1 = new Hashtable();
            string Param = string.Empty;
            Hashtab1.Add("Identity", "InsertHomeWork");
            Hashtab1.Add("FY", Session["FY"].ToString());
            Hashtab1.Add("UserID", Convert.ToInt32(Session["UserID"].ToString()));
            Hashtab1.Add("Date", txtFromDate.Text.Trim());
            Hashtab1.Add("HomeWork", txttype.Text);
            Hashtab1.Add("Type", "GALLERY");
            if (txttype.Text == "")
            {
                Hashtab1.Add("Subject", "No Title");
            }
            else
            {
                Hashtab1.Add("Subject", "GALLERY");
            }
            // Attachments are mapped as in Button3_Click: Att1 first and up to four more in IP2 to
            // IP5, with "" for any missing slot.
            Hashtab1.Add("Att1", allValues[0].ToString());

            if (valueCount >= 2)
            {
                Hashtab1.Add("IP2", allValues[1].ToString());
            }
            else
            {
                Hashtab1.Add("IP2", "");
            }
            if (valueCount >= 3)
            {
                Hashtab1.Add("IP3", allValues[2].ToString());
            }
            else
            {
                Hashtab1.Add("IP3", "");
            }
            if (valueCount >= 4)
            {
                Hashtab1.Add("IP4", allValues[3].ToString());
            }
            else
            {
                Hashtab1.Add("IP4", "");
            }
            if (valueCount >= 5)
            {
                Hashtab1.Add("IP5", allValues[4].ToString());
            }
            else
            {
                Hashtab1.Add("IP5", "");
            }

            string newadd = Session["newadd"].ToString();
            if (newadd == "")
            {
                Hashtab1.Add("VP1", Session["newadd"].ToString());
            }
            else
            {
                Hashtab1.Add("VP1", Session["newadd"].ToString());
            }
            i = WebSer1.GetExecuteQuery("USP_tblStudentGatePass", Hashtab1);
            if (i > 0)
            {
                ShowMessage("Record Saved Sucessfully.");
            }
            else
            {
                ShowMessage("Record Not Saved.");
            }
            WebSer = null;
            Hashtab = null;

            // The staged rows are deleted whether or not the insert reported success. A failed
            // save therefore needs the files uploaded again.
            WebService.SmsServicesClient WebSer12 = new WebService.SmsServicesClient();
            Hashtable Hashtab12 = new Hashtable();
            string Param12 = string.Empty;
            Hashtab12.Add("Identity", "tempdelete");
            Hashtab12.Add("UserID", Session["UserID"]);
            i = WebSer12.GetExecuteQuery("USP_tblStudentGatePass", Hashtab12);

        }


        catch (Exception ex)
        {
            ex.ToString();
        }
        txttype.Text = "";
    }

    /// <summary>
    /// Copies an uploaded stream to the FTP server named in app settings, under the configured
    /// folder with a 50-character random prefix. It returns the folder-relative path, without the
    /// server address, for storage.
    /// </summary>
    protected string FTPUpload(string fileName, System.IO.Stream fileStream)
    {
        var ftpServerIP = System.Configuration.ConfigurationManager.AppSettings["FtpUrl"];
        string uploadUserName = System.Configuration.ConfigurationManager.AppSettings["FtpUser"];
        string uploadPassword = System.Configuration.ConfigurationManager.AppSettings["FtpPass"];
        string serverFolder = System.Configuration.ConfigurationManager.AppSettings["FtpFolder"];
        string ftpurl = ftpServerIP;
        string fullurl = serverFolder;
        // The random prefix keeps same-named uploads apart on the FTP server. Its length of 50
        // gives 62^50 possible names.
        string SaveLocation = GetRandomAlphanumericString(50);


        byte[] fileContents;
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
        {
            // The whole file is buffered in memory first so that ContentLength can be set before
            // the request stream opens.
            fileStream.CopyTo(ms);
            fileContents = ms.ToArray();
        }
        try
        {
            // The remote URL is the plain join of the server setting, folder, prefix and original
            // name. The settings must already carry their separators, for example a trailing
            // slash.
            System.Net.FtpWebRequest request = (System.Net.FtpWebRequest)WebRequest.Create(ftpurl + fullurl + SaveLocation + fileName);
            request.Method = WebRequestMethods.Ftp.UploadFile;
            request.Credentials = new NetworkCredential(uploadUserName, uploadPassword);
            request.ContentLength = fileContents.Length;
            request.UsePassive = true;
            request.UseBinary = true;
            request.EnableSsl = false;
            using (var requestStream = request.GetRequestStream())
            {
                requestStream.Write(fileContents, 0, fileContents.Length);
            }

            //Get FTP servser responce in response object after file copied to ftp location
            System.Net.FtpWebResponse response = (System.Net.FtpWebResponse)request.GetResponse();

            //  Close all instances
            response.Close();
            // Only the folder and file name are returned. That relative path is what the staging
            // table and the gallery record keep.
            return fullurl + SaveLocation + fileName;
        }
        catch (WebException)
        {
            throw;
        }
    }
    /// <summary>
    /// Copies input to output in chunks the size of the caller's array, until Read returns 0. A
    /// zero-length array makes the first Read return 0, so nothing is copied.
    /// </summary>
    public static void CopyStream(Stream input, Stream output, byte[] filelenght)
    {
        byte[] buffer = (byte[])filelenght;
        int bytesRead;
        while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
        {
            output.Write(buffer, 0, bytesRead);
        }

    }
}
