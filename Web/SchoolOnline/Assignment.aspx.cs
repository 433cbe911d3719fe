/*
 * Lists assignment records in a paged grid and lets permitted users create new entries for the
 * checked class and section rows, optionally sending them as SMS through a per-branch HTTP URL
 * template and as app push notifications. Page_Load checks Session["UserID"], then sets five
 * permission flags in ViewState: all "True" for admins, or copied from CheckPermission for users.
 * Every data call goes through WebService.SmsServicesClient, which runs a named stored procedure
 * with a Hashtable of parameters whose "Identity" entry selects the operation. Paging state lives
 * in ViewState "PageNumber" and "CountRecord", and sending state lives in "API", "MobCount" and
 * "MacAddress". btnAddNew_Click fills the sending keys through GetAPI and GetMacAddress, and
 * btnSend_Click, SendMessageStudent and SaveAllSMS read them afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Net;
using System.IO;
using System.Text;
using System.Net.NetworkInformation;
using System.Drawing;
using System.IO.Compression;
public partial class Assignment : System.Web.UI.Page
{
    #region Variable Declaration

    /// <summary>
    /// Comma-separated IDs of the checked section rows, built by SelectedSection. Page fields exist
    /// only for one request, because ASP.NET creates a new page instance for each request, so
    /// values that must survive a postback are kept in ViewState instead.
    /// </summary>
    string CheckedSection = string.Empty;
    /// <summary>
    /// Comma-separated IDs of the checked class rows, built by SelectedClasses and sent as ClassID
    /// by GetALL. It starts empty on every request, so the list holds only the current checks.
    /// </summary>
    string CheckedClasses = string.Empty;
    string CheckedStudent = string.Empty;
    /// <summary>
    /// Working copy of the SMS URL template read from ViewState["API"]. Its [mob] and [msg]
    /// placeholders are replaced in place, so it is reloaded from ViewState before each request; a
    /// second Replace on an already filled copy would find no placeholders.
    /// </summary>
    string api;
    int i;
    int reminder;
    int MobCount;
    /// <summary>
    /// Message text after any [SNAME], [CLASS] or similar placeholders are replaced. The same value
    /// is escaped into the URL and passed to SaveAllSMS, so the log records what was sent.
    /// </summary>
    string MessageMatter;
    /// <summary>
    /// Set by GetInstututionType from the BranchType column of the first returned row, and reset to
    /// empty on each call.
    /// </summary>
    string Branchtype = string.Empty;
    #endregion

    #region Page Load
    /// <summary>
    /// Binding happens only on the first GET. On postbacks, grids, dropdowns and the ViewState
    /// flags come back from ViewState. With no Session["UserID"], nothing is bound. A UserType
    /// other than ADMIN or USER also leaves the flags unset.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //If Session is not expired.
        if (Session["UserID"] != null)
        {
            // Every time, page is loaded, check for sesssion.
            if (!IsPostBack)
            {
                // Makes app-only sending the default channel. btnSend_Click takes the SMS path
                // only when rbBoth or rbSms is checked.
                rbApp.Checked = true;
                // Paging starts at page 1. imgPrev_Click, imgNext_Click and btnGo_Click change
                // this value, and bindgrid and btnSearch_Click send it when txtPageNo is blank or
                // "0".
                this.ViewState["PageNumber"] = 1;
                //If User type is 'Admin' then I will allow all the permissions asked for. 
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Flags are stored as the exact string "True", because every handler compares
                    // ViewState values with that string rather than parsing a bool.
                    this.ViewState["UADD"] = "True";//1
                    this.ViewState["UDELETE"] = "True";//2
                    this.ViewState["UEDIT"] = "True";//3
                    this.ViewState["UPRINT"] = "True";//4
                    this.ViewState["UVIEW"] = "True";//5


                    // The main content container is shown only after the permission flags are
                    // known.
                    AllContent.Visible = true;

                    // GetALL runs before BindBranch has ever been called on this page. It
                    // therefore reads whatever ddlBranch and the class and section grids hold at
                    // this point, and it leaves the student grid filled for the first send.
                    GetALL();
                    BindAssignment();
                    BindTeacher();
                    bindgrid();
                    Bindgrsubject();
                    GetInstututionType();
                    //--------Clears Error Meassage Label Text.    ------
                    lblErrorMsg.Text = string.Empty;
                }
                //If User type is 'USER' then I will check for the permissions and will allow till granted.
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    //[CheckPermission] This method checks for given user and given form is permitted or not for certain rights.It return the flag in Viewstate.
                    CheckPermission();

                    //If the user is allowed to view the page, then only records will be populated else error message will be shown.
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        // Same binding sequence as the admin branch. It runs only when
                        // CheckPermission returned "True" for UVIEW.
                        GetALL();
                        BindAssignment();
                        BindTeacher();
                        bindgrid();
                        Bindgrsubject();
                        GetInstututionType();
                        //--------Clears Error Meassage Label Text.    ------
                        lblErrorMsg.Text = string.Empty;
                        AllContent.Visible = true;

                    }
                    else
                    {
                        //---------- Shows Access Denied Message, If the user has no permission to open the page's contents.
                        lblContentMessage.Text =
                                  "<div class='overlay1'>" +
                                  "<div id='fadeandscale_Error' class='well'>" +
                                  "<h4>Permission Denied...You can't see the Page!</h4>" +
                                    "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                    "</div>" +
                                    "</div>";
                    }
                }
            }
        }
    }
    #endregion

    #region Functions

    /// <summary>
    /// Fills the assignment-type filter from Usp_MasterBindData with identity mstAssignment. A
    /// "Select" row with ID "0" goes on top; btnSearch_Click and ddlAssignment_SelectedIndexChanged
    /// treat value "0" as no filter and otherwise send the item's text as Type. Any failure becomes
    /// a browser alert through ShowMessage.
    /// </summary>
    private void BindAssignment()
    {
        try
        {
            //Create Webservice object
            WebService.SmsServicesClient objWebservice = new WebService.SmsServicesClient();
            Hashtable htProcedureParams = new Hashtable();

            //Create DataTable Object
            DataTable dtbl = new DataTable();

            htProcedureParams.Add("Identity", "mstAssignment");

            dtbl = objWebservice.GetTable("Usp_MasterBindData", htProcedureParams);
            // NewRow follows the schema of the returned table, so the result must contain FullName
            // and ID columns. If it does not, the assignment throws and the catch shows the
            // message.
            DataRow dr = dtbl.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            // InsertAt position 0 puts the placeholder first, so it is the item selected by
            // default after DataBind.
            dtbl.Rows.InsertAt(dr, 0);

            ddlAssignment.DataSource = dtbl;
            ddlAssignment.DataTextField = "FullName";
            ddlAssignment.DataValueField = "ID";
            ddlAssignment.DataBind();

            objWebservice = null;
            htProcedureParams = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Runs the same query as BindAssignment but binds ddlSelect, the type picker in the new-entry
    /// popup. Its selected text later picks the Type letter in SaveAllSMS, the Type sent by
    /// SaveHomework, and the visibility rule in ddlSelect_SelectedIndexChanged.
    /// </summary>
    private void BindAssignmentNew()
    {
        try
        {
            //Create Webservice object
            WebService.SmsServicesClient objWebservice = new WebService.SmsServicesClient();
            Hashtable htProcedureParams = new Hashtable();

            //Create DataTable Object
            DataTable dtbl = new DataTable();

            htProcedureParams.Add("Identity", "mstAssignment");

            dtbl = objWebservice.GetTable("Usp_MasterBindData", htProcedureParams);
            DataRow dr = dtbl.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dtbl.Rows.InsertAt(dr, 0);

            ddlSelect.DataSource = dtbl;
            ddlSelect.DataTextField = "FullName";
            ddlSelect.DataValueField = "ID";
            ddlSelect.DataBind();

            objWebservice = null;
            htProcedureParams = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Fills ddlSubject from USP_tblStudentGatePass with identity grdsubject, filtered by the
    /// session FY and user. Both text and value fields are SubjectName, so the selected value is
    /// the subject name itself, and the placeholder row's value is "Select", not "0".
    /// </summary>
    private void Bindgrsubject()
    {
        try
        {
            //Create Webservice object
            WebService.SmsServicesClient objWebservice = new WebService.SmsServicesClient();
            Hashtable htProcedureParams = new Hashtable();

            //Create DataTable Object
            DataTable dtbl = new DataTable();

            htProcedureParams.Add("Identity", "grdsubject");
            htProcedureParams.Add("Fy", Session["FY"].ToString());
            // Convert.ToInt32 throws FormatException when the session user ID is not numeric. The
            // catch below turns that into an alert.
            htProcedureParams.Add("Userid", Convert.ToInt32(Session["UserID"].ToString()));

            dtbl = objWebservice.GetTable("USP_tblStudentGatePass", htProcedureParams);
            DataRow dr = dtbl.NewRow();
            dr["SubjectName"] = "Select";
            dr["ID"] = "0";
            dtbl.Rows.InsertAt(dr, 0);

            ddlSubject.DataSource = dtbl;
            ddlSubject.DataTextField = "SubjectName";
            ddlSubject.DataValueField = "SubjectName";
            ddlSubject.DataBind();

            objWebservice = null;
            htProcedureParams = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Loads one page of the unfiltered assignment list for the current user. The page number comes
    /// from txtPageNo when it holds non-zero text, and from ViewState otherwise. The procedure
    /// repeats the total record count in a "count" column on each row, and the first row's value
    /// feeds lblRecordCount and ViewState["CountRecord"], which the paging handlers use.
    /// </summary>
    private void bindgrid()
    {
        try
        {
            //Create Webservice object
            WebService.SmsServicesClient objWebservice = new WebService.SmsServicesClient();
            Hashtable htProcedureParams = new Hashtable();

            //Create DataTable Object
            DataTable dtbl = new DataTable();

            htProcedureParams.Add("Identity", "BindAssignment");
            // Blank text and "0" both fall back to the stored page. For example, txtPageNo "3"
            // sends page 3 whatever ViewState holds. Non-numeric text makes Convert.ToInt32 throw,
            // and the catch writes the message to lblErrorMsg.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && (txtPageNo.Text != "") && (txtPageNo.Text != "0"))
            {
                htProcedureParams.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htProcedureParams.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            htProcedureParams.Add("UserID", Session["Userid"].ToString());
            dtbl = objWebservice.GetTable("USP_tblStudentGatePass", htProcedureParams);
            if (dtbl.Rows.Count > 0)
            {
                grdAssignment.DataSource = dtbl;
                grdAssignment.DataBind();

                // The total comes from the first row only. Every later row is expected to carry
                // the same count.
                this.lblRecordCount.Text = dtbl.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dtbl.Rows[0]["count"];
            }
            else
            {
                // The empty table is still bound so the grid clears instead of keeping the
                // previous page's rows.
                grdAssignment.DataSource = dtbl;
                grdAssignment.DataBind();

                this.lblRecordCount.Text = "0";
                // A zero count stops imgNext_Click from advancing, because 0 divided by the page
                // is never above 10. It also makes btnGo_Click's page limit 0, so it accepts no
                // page number.
                this.ViewState["CountRecord"] = 0;
            }

            objWebservice = null;
            htProcedureParams = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            // Errors from this method go to lblErrorMsg instead of an alert, unlike the dropdown
            // binders.
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Moves back one page. txtPageNo is cleared first so that btnSearch_Click uses the ViewState
    /// page instead of typed text. Page 1 is the floor, so a click on page 1 does nothing.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        //-----------Hide all Message lable.
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {

            //------------Clear GO Page TextBox.
            this.txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = (Convert.ToInt32(this.ViewState["PageNumber"]) - 1);

                // Passing a null sender tells btnSearch_Click to keep the page number; a real
                // button click resets it to 1. The current type, title and date filters are
                // applied again on the new page.
                btnSearch_Click(null, null);

            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }

    }
    /// <summary>
    /// Moves forward one page when CountRecord divided by the current page, rounded up, is above
    /// 10. For example, with 35 records: page 1 gives 35, page 2 gives 18 and page 3 gives 12, so
    /// each moves on; page 4 gives 9 (35/4 = 8.75, rounded up), so it stops. Page 4 then shows
    /// records 31 to 35 at the ten records per page that btnGo_Click assumes.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        //-----------Hide all Message lable.
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {

            //------------Clear GO Page TextBox.
            this.txtPageNo.Text = string.Empty;
            double quoteint = (Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]));
            double roundquotint = Math.Ceiling(quoteint);
            if (roundquotint > 10)
            {
                this.ViewState["PageNumber"] = (Convert.ToInt32(this.ViewState["PageNumber"]) + 1);

                btnSearch_Click(null, null);
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }

    }
    /// <summary>
    /// Jumps to a typed page number. The page count is the record total divided by 10 and rounded
    /// up, so 35 records give 4 pages: "4" is accepted and "5" is silently ignored. Blank or "0"
    /// shows the overlay message. The jump calls bindgrid, which does not send the search filters.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        //-----------Hide all Message lable.
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            if (this.txtPageNo.Text != null && this.txtPageNo.Text != string.Empty && (this.txtPageNo.Text != "") && (this.txtPageNo.Text != "0"))
            {
                double quoteint = (Convert.ToDouble(this.ViewState["CountRecord"]) / 10);
                double roundquotint = Math.Ceiling(quoteint);
                // Convert.ToInt32 on non-numeric text throws FormatException here, and the catch
                // below writes the message to lblErrorMsg.
                if (roundquotint >= Convert.ToInt32(this.txtPageNo.Text))
                {
                    this.lblErrorMsg.Text = string.Empty;
                    this.ViewState["PageNumber"] = Convert.ToInt32(this.txtPageNo.Text);
                    bindgrid();
                }
            }
            else
            {
                this.lblErrorMsg.Text = "<div class='overlay1'>" +
                                    "<div id='fadeandscale_Error' class='well'>" +
                                    "<h4>Can't go by Zero(0) or blank text.</h4>" +
                                    "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                    "</div>" +
                                    "</div>";
            }
        }
        catch (Exception ex)
        {

            this.lblErrorMsg.Text = ex.Message;
        }
    }

    //------------------------------Close button code  ------------------------------------
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        //----------Close Button calls this method to make the popup invisible.
        light.Style.Add("display", "none");
        // Hides the dimming layer that btnAddNew_Click shows together with the light popup.
        fade.Style.Add("display", "none");
        lblMsg.Text = string.Empty;
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        // Hiding grdData changes which grid SendMessageStudent reads, because it branches on
        // grdData.Visible. btnAddNew_Click and Button1_Click make the grid visible again.
        grdData.Visible = false;
    }

    //------------Procedure Clear to clear all the textbox & other text field after all operations done-------------
    private void Clear()
    {
        // A SelectedIndex of -1 clears the branch selection. This method is called only from
        // GetImage, before the image panel is filled.
        ddlBranch.SelectedIndex = -1;
        txtCountCharacter.Text = "";
        txtMessageBody.Text = "";
        txtTitle.Text = "";
        txtmaxmarks.Text = "";
    }


    //---------------------------- CheckPermission ---------------------------------------
    private void CheckPermission()
    {
        // Asks USP_login (identity CheckPermission) whether the session user may use the
        // "Assignment" menu, and copies the five flags from the first returned row as strings. A
        // bool column's ToString gives "True" or "False", which matches the string comparisons
        // used elsewhere. No returned row, or any exception, sets all flags to "False", so a
        // failed lookup denies access.
        try
        {
            //Create Webservice object
            WebService.SmsServicesClient objWebservice = new WebService.SmsServicesClient();
            Hashtable htProcedureParams = new Hashtable();

            //Create DataTable Object
            DataTable dtbl = new DataTable();

            htProcedureParams.Add("Identity", "CheckPermission");
            // The session user name and password are sent as looked-up values, so both session
            // keys must be set before this page loads for a USER account.
            htProcedureParams.Add("UserName", Session["UserName"]);
            htProcedureParams.Add("Password", Session["Password"]);
            htProcedureParams.Add("MenuName", "Assignment");
            dtbl = objWebservice.GetTable("USP_login", htProcedureParams);
            if (dtbl.Rows.Count > 0)
            {
                this.ViewState["UADD"] = dtbl.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = dtbl.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = dtbl.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = dtbl.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = dtbl.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }

            objWebservice = null;
            htProcedureParams = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            this.ViewState["UADD"] = "False";
            this.ViewState["UDELETE"] = "False";
            this.ViewState["UEDIT"] = "False";
            this.ViewState["UPRINT"] = "False";
            this.ViewState["UVIEW"] = "False";
            // The flags are written before the message so that Page_Load's UVIEW check can still
            // read a value when the call fails.
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Opens and resets the new-entry popup. BindBranch runs first because BindClass, BindSection
    /// and GetAPI all read ddlBranch.SelectedValue; GetAPI then stores the branch's SMS template
    /// and batch size for sending. The student grid is emptied and lblNewCount set to "0" until
    /// Button1_Click loads recipients. btnSend_Click also calls this method after each send to
    /// reset the form.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (this.ViewState["UADD"].ToString() == "True")
        {
            lblSearchMeassage.Style.Add("display", "none");
            // Binding a null source leaves grdData with no rows, so an SMS send right after
            // opening the popup finds no checked students.
            grdData.DataSource = null;
            grdData.DataBind();
            BindBranch();
            BindClass();
            BindSection();
            GetAPI();
            BindAssignmentNew();
            BindTeacher();
            Bindgrsubject();
            txttype.Text = "";
            txtmaxmarks.Text = "";
            txtMessageBody.Text = "";
            // Both dates default to today in dd/MM/yyyy form. The from-date box is then disabled,
            // so it keeps today's value, and that value is what SaveHomework saves and what
            // [DATED] inserts.
            txtFromDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
            txtSubmissionDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
            txtFromDate.Enabled = false ;
            // Stores the server adapter address in ViewState["MacAddress"], which SaveAllSMS reads
            // for every logged message.
            GetMacAddress();
            GetIPAddress();
            grdData.Visible = true ;


            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            grdData.Visible = true;
            lblNewCount.Text = "0";
        }
        else
        {
            lblSearchMeassage.Text =
                 "<div class='overlay1'>" +
                 "<div id='fadeandscale_Error' class='well'>" +
                 "<h4>Permission Denied...</h4>" +
                   "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                   "</div>" +
                 "</div>";
        }
    }

    /// <summary>
    /// Fills ddlTeacher from USP_tblStudentGatePass with identity BindTeacher, putting a "Select"
    /// row with ID "0" on top, the same pattern as BindAssignment.
    /// </summary>
    private void BindTeacher()
    {
        try
        {
            //Create Webservice object
            WebService.SmsServicesClient objWebservice = new WebService.SmsServicesClient();
            Hashtable htProcedureParams = new Hashtable();

            //Create DataTable Object
            DataTable dtbl = new DataTable();
            //This procedure will get the data according to parameters passed.
            htProcedureParams.Add("Identity", "BindTeacher");
            dtbl = objWebservice.GetTable("USP_tblStudentGatePass", htProcedureParams);
            DataRow dr = dtbl.NewRow();
            dr["EmpFullName"] = "Select";
            dr["ID"] = "0";
            // The placeholder is inserted after the query, so it exists only in the bound list and
            // is never saved back to the service.
            dtbl.Rows.InsertAt(dr, 0);

            ddlTeacher.DataSource = dtbl;
            ddlTeacher.DataTextField = "EmpFullName";
            ddlTeacher.DataValueField = "ID";
            ddlTeacher.DataBind();

            objWebservice = null;
            htProcedureParams = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }

    //---------------Row Command----------------
    protected void grdAssignment_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        //---------Delete Link
        if (e.CommandName == "Deletes")
        {

            // Deletion requires the UDELETE flag, which is set by Page_Load or CheckPermission.
            // The row's CommandArgument must be the numeric record ID, or Convert.ToInt32 throws.
            if (this.ViewState["UDELETE"].ToString() == "True")
            {
                // Shows the message label so that Delete's error text, if any, is visible until
                // the timed script hides it.
                lblSearchMeassage.Style.Add("display", "block");
                string id = e.CommandArgument.ToString();
                //-------This section will delete the record for the primary key supplied to this method.
                Delete(Convert.ToInt32(id));
            }
            else
            {
                //---------- Shows Access Denied Message, If the user has no permission to open the page's contents.
                lblSearchMeassage.Text =
                    "<div class='overlay1'>" +
                    "<div id='fadeandscale_Error' class='well'>" +
                    "<h4>Permission Denied...</h4>" +
                      "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                      "</div>" +
                    "</div>";
            }

        }
        // "VIEW1" opens the image panel and dimming layer before loading the record's image into
        // Img1 through GetImage.
        if (e.CommandName == "VIEW1")
        {
            string id = e.CommandArgument.ToString();
            pnlImage.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            GetImage(Convert.ToInt32(id));
        }

    }


    //------------Procedure Delete to delete a record which is primary key is supplied to method.---------------
    private void Delete(int AID)
    {

        // Runs DeleteAssignment for the given ID and user and acts on the affected-row count
        // returned by GetExecuteQuery. A positive count reports success and reloads the list
        // through bindgrid. A count of 0 reports "Permission Denied." A negative count shows
        // nothing.
        try
        {
            //Create Webservice object
            WebService.SmsServicesClient objWebservice = new WebService.SmsServicesClient();
            Hashtable htProcedureParams = new Hashtable();

            htProcedureParams.Add("Identity", "DeleteAssignment");
            htProcedureParams.Add("ID", AID);
            htProcedureParams.Add("UserID", Session["Userid"].ToString());
            int k = objWebservice.GetExecuteQuery("USP_tblStudentGatePass", htProcedureParams);
            if (k > 0)
            {
                ShowMessage("Record Deleted Successfully.");
                // bindgrid reloads the unfiltered list on the current page, so any search filters
                // are dropped after a delete.
                bindgrid();
            }
            else
            {

                if (k == 0)
                {
                    ShowMessage("Permission Denied.");
                }
            }
            objWebservice = null;
            htProcedureParams = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.ForeColor = System.Drawing.Color.Red;
            lblSearchMeassage.Text = ex.Message;

            // An error text in lblSearchMeassage is hidden again by a client script after 3000 ms.
            // ClientID is used because the rendered element id can differ from the server ID.
            ScriptManager.RegisterStartupScript(this, this.GetType(),
                "script", "window.setTimeout(function() { document.getElementById('"
                    + lblSearchMeassage.ClientID + "').style.display = 'none' },3000);", true);

        }
    }

    /// <summary>
    /// Rebinding the class and section grids for the newly selected branch drops any checks already
    /// made. GetAPI is not run here, so the SMS template in ViewState stays the one loaded when the
    /// popup opened.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClass();
        BindSection();
    }

    /// <summary>
    /// Shows msg in a browser alert once the page loads. JavaScriptStringEncode escapes quotes,
    /// backslashes and line breaks, so text such as an exception message cannot end the
    /// single-quoted literal early.
    /// </summary>
    private void ShowMessage(string msg)
    {

        string str = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";


        // Every call registers under the same type and key "Confirmation". ScriptManager keeps
        // only the first script for a given type and key in a request, so when several messages
        // are raised in one postback only the first alert appears.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", str, true);
    }
    /// <summary>
    /// Uploads the chosen file over FTP and keeps the returned relative path in lblAttachmentVal.
    /// SaveHomework saves that path as Att1, and a non-empty value also lets an app-only send go
    /// ahead with an empty message body. FTPUpload's exceptions are not caught here.
    /// </summary>
    protected void Upload_Click(object sender, EventArgs e)
    {

        if (FileUpload1.HasFile)
        {
            string FileSavePath = string.Empty;
            FileSavePath = FTPUpload("Student");
            lblAttachment.Text = "uploaded successfully";
            lblAttachmentVal.Text = FileSavePath;
        }
        else
        {
            // With no file chosen, the stored attachment path is cleared, so a later send carries
            // no attachment.
            lblAttachment.Text = "";
            lblAttachmentVal.Text = "";
        }
    }

    /// <summary>
    /// Sends the entry through the selected channel, then saves it. The SMS path (rbBoth or rbSms)
    /// refreshes the adapter address, calls SendMessageStudent and then SaveHomework, whatever the
    /// SMS step did. The app path requires a message body or an attachment. Afterwards the popup is
    /// reset and the list is reloaded.
    /// </summary>
    protected void btnSend_Click(object sender, EventArgs e)
    {
        if (this.ViewState["UADD"].ToString() == "True")
        {
            if (rbBoth.Checked == true || rbSms.Checked == true)
            {
                // ViewState["MacAddress"] must be set before SendMessageStudent, because each
                // SaveAllSMS call reads it.
                GetMacAddress();
                GetIPAddress();
                SendMessageStudent();
                SaveHomework();
            }
            else
            {
                string MessageBody = txtMessageBody.Text;
                if ((MessageBody != null && MessageBody != "") || lblAttachmentVal.Text != string.Empty)
                {
                    AppMessageStudent();
                    SaveHomework();
                }
                else
                {
                    ShowMessage("Please write a message to send.");
                }
            }
            // btnAddNew_Click rebinds the class and section grids, which clears their checks, so
            // each send starts from an empty selection.
            btnAddNew_Click(null, null);
            bindgrid();

        }
        else
        {
            ShowMessage("Permission Denied...");
        }
    }
    /// <summary>
    /// Returns the client address: the first entry of the X-Forwarded-For header when it is present
    /// and non-empty, otherwise REMOTE_ADDR. For a header holding two comma-separated addresses,
    /// the first one is returned exactly as it appears before the comma.
    /// </summary>
    protected string GetIPAddress()
    {
        string ipAddress = Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
        if (ipAddress == null)
        {
            ipAddress = Request.ServerVariables["REMOTE_ADDR"];
        }

        var ipAddress1 = ipAddress.Split(',')[0].Trim();

        var context = System.Web.HttpContext.Current;
        var ipList = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];

        // The header is read again through HttpContext.Current, and only this second read decides
        // the return value.
        if (!string.IsNullOrEmpty(ipList))
        {
            var addresses = ipList.Split(',');
            if (addresses.Length != 0)
            {
                return addresses[0];
            }
        }

        return context.Request.ServerVariables["REMOTE_ADDR"];


    }
    /// <summary>
    /// Returns the physical address of the first network adapter whose status is Up.
    /// NetworkInterface lists adapters of the machine running this code, which is the web server,
    /// not the browser's client. PhysicalAddress.ToString gives uppercase hex digits with no
    /// separators. If no adapter is up, the result is an empty string.
    /// </summary>
    private string GetMacAddress()
    {
        string macAddresses = string.Empty;

        foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
        {
            if (nic.OperationalStatus == OperationalStatus.Up)
            {
                macAddresses += nic.GetPhysicalAddress().ToString();
                // The break keeps only the first adapter that is up, so the string never joins
                // several addresses.
                break;
            }
        }
        // Stored for SaveAllSMS, which reads ViewState["MacAddress"] for every logged message.
        this.ViewState["MacAddress"] = macAddresses;
        return macAddresses;
    }
    /// <summary>
    /// Sends SMS by filling the branch template's [mob] and [msg] placeholders and issuing one HTTP
    /// GET per request. When the body contains [SNAME], each checked row gets its own personalised
    /// request. Otherwise the same text goes in batches of up to MobCount comma-joined numbers.
    /// Numbers typed in txtMobile are sent separately, and only the last response's body ends up in
    /// txtResponse.
    /// </summary>
    private void SendMessageStudent()
    {
        int UseFlag = 0;
        int count = 0;
        HttpWebResponse wr = null;
        txtResponse.Text = string.Empty;
        // count is the batch size stored by GetAPI. It stays 0 when GetAPI stored nothing, and the
        // batch check below then sends each checked row alone.
        if (this.ViewState["MobCount"] != null && !string.IsNullOrEmpty(this.ViewState["MobCount"].ToString()))
        {
            count = Convert.ToInt32(this.ViewState["MobCount"].ToString());
        }

        string MessageBody = txtMessageBody.Text;
        if (MessageBody != null && MessageBody != "")
        {
            // Code for Message

            #region Message
            #region Grid
            if (MessageBody.Contains("[SNAME]"))
            {
                #region Student
                // The visible grid decides the recipient source: grdData holds the loaded
                // students, otherwise the defaulter grid is used.
                if (grdData.Visible)
                {
                    foreach (GridViewRow GDR in grdData.Rows)
                    {
                        CheckBox chk = (CheckBox)GDR.FindControl("chkGrdDataChild");
                        if (chk.Checked)
                        {
                            // The template is reloaded for each row because the previous row's
                            // copy no longer contains [mob] or [msg].
                            api = this.ViewState["API"].ToString();

                            MessageMatter = txtMessageBody.Text;
                            // As used here, the row's DataKeys hold the first and second mobile
                            // numbers at positions 0 and 1, the name at 2 and the admission number
                            // at 3; [CLASS] and [CSEC] below read positions 5 and 6.
                            MessageMatter = MessageMatter.Replace("[SNAME]", grdData.DataKeys[GDR.RowIndex].Values[2].ToString());
                            if (MessageBody.Contains("[CLASS]"))
                            {
                                MessageMatter = MessageMatter.Replace("[CLASS]", grdData.DataKeys[GDR.RowIndex].Values[5].ToString());
                            }
                            if (MessageBody.Contains("[CSEC]"))
                            {
                                // [CSEC] becomes class and section joined by a hyphen, for example
                                // "5" and "A" give "5-A".
                                MessageMatter = MessageMatter.Replace("[CSEC]", grdData.DataKeys[GDR.RowIndex].Values[5].ToString() + "-" + grdData.DataKeys[GDR.RowIndex].Values[6].ToString());
                            }
                            if (MessageBody.Contains("[ADMNO]"))
                            {
                                MessageMatter = MessageMatter.Replace("[ADMNO]", grdData.DataKeys[GDR.RowIndex].Values[3].ToString());
                            }
                            if (MessageBody.Contains("[DATED]"))
                            {
                                MessageMatter = MessageMatter.Replace("[DATED]", txtFromDate.Text);
                            }
                            // With chkMTM checked, both numbers go when each is exactly 10
                            // characters, joined by a comma; otherwise whichever one is 10
                            // characters goes. If neither is 10 characters, [mob] is left in the
                            // URL unchanged. With chkMTM unchecked, only the first number is used.
                            if (chkMTM.Checked)
                            {
                                if (grdData.DataKeys[GDR.RowIndex].Values[0].ToString().Length == 10 && grdData.DataKeys[GDR.RowIndex].Values[1].ToString().Length == 10)
                                {
                                    api = api.Replace("[mob]", grdData.DataKeys[GDR.RowIndex].Values[0].ToString() + "," + grdData.DataKeys[GDR.RowIndex].Values[1].ToString());
                                }
                                else if (grdData.DataKeys[GDR.RowIndex].Values[0].ToString().Length == 10 && grdData.DataKeys[GDR.RowIndex].Values[1].ToString().Length != 10)
                                {
                                    api = api.Replace("[mob]", grdData.DataKeys[GDR.RowIndex].Values[0].ToString());
                                }
                                else if (grdData.DataKeys[GDR.RowIndex].Values[1].ToString().Length == 10 && grdData.DataKeys[GDR.RowIndex].Values[0].ToString().Length != 10)
                                {
                                    api = api.Replace("[mob]", grdData.DataKeys[GDR.RowIndex].Values[1].ToString());
                                }
                            }
                            else
                            {
                                if (grdData.DataKeys[GDR.RowIndex].Values[0].ToString().Length == 10)
                                {
                                    api = api.Replace("[mob]", grdData.DataKeys[GDR.RowIndex].Values[0].ToString());
                                }
                            }
                            // EscapeDataString percent-encodes the message so spaces and & cannot
                            // break the query string; "Hi & bye" becomes "Hi%20%26%20bye". The
                            // numbers go into [mob] unescaped, so the comma stays literal.
                            api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                            StringBuilder sb = new StringBuilder();
                            // AppendFormat with no arguments still parses api as a format string.
                            // A brace left in the template or the numbers throws FormatException;
                            // braces inside the message are already escaped to %7B and %7D.
                            sb.AppendFormat(api);
                            HttpWebRequest obj = (HttpWebRequest)WebRequest.Create(sb.ToString());
                            // The previous response is closed before the next request so its
                            // connection is released. The last response stays open for the read
                            // after the loops.
                            if (wr != null) wr.Close();
                            // GetResponse throws WebException for a failed request. Nothing in
                            // this method catches it, so the loop stops at that row and later rows
                            // are not sent.
                            wr = (HttpWebResponse)obj.GetResponse();
                            UseFlag = 1;
                            // The log always records the first number column, even when chkMTM
                            // sent the message to both numbers.
                            SaveAllSMS(grdData.DataKeys[GDR.RowIndex].Values[3].ToString(), MessageMatter, grdData.DataKeys[GDR.RowIndex].Values[0].ToString());

                        }
                    }
                }
                #endregion
                #region Defaulter
                else
                {
                    // Uses the same row layout as the student grid, plus fee and month values at
                    // DataKeys positions 7 and 8 for [TFEE] and [FMONTH].
                    foreach (GridViewRow GDR in grdDataDefaulter.Rows)
                    {
                        CheckBox chk = (CheckBox)GDR.FindControl("chkGrdDataDefaulterChild");
                        if (chk.Checked)
                        {
                            api = this.ViewState["API"].ToString();

                            MessageMatter = txtMessageBody.Text;
                            MessageMatter = MessageMatter.Replace("[SNAME]", grdDataDefaulter.DataKeys[GDR.RowIndex].Values[2].ToString());
                            if (MessageBody.Contains("[CLASS]"))
                            {
                                MessageMatter = MessageMatter.Replace("[CLASS]", grdDataDefaulter.DataKeys[GDR.RowIndex].Values[5].ToString());
                            }
                            if (MessageBody.Contains("[CSEC]"))
                            {
                                MessageMatter = MessageMatter.Replace("[CSEC]", grdDataDefaulter.DataKeys[GDR.RowIndex].Values[5].ToString() + "-" + grdDataDefaulter.DataKeys[GDR.RowIndex].Values[6].ToString());
                            }
                            if (MessageBody.Contains("[ADMNO]"))
                            {
                                MessageMatter = MessageMatter.Replace("[ADMNO]", grdDataDefaulter.DataKeys[GDR.RowIndex].Values[3].ToString());
                            }
                            if (MessageBody.Contains("[TFEE]"))
                            {
                                MessageMatter = MessageMatter.Replace("[TFEE]", grdDataDefaulter.DataKeys[GDR.RowIndex].Values[7].ToString());
                            }
                            if (MessageBody.Contains("[FMONTH]"))
                            {
                                MessageMatter = MessageMatter.Replace("[FMONTH]", grdDataDefaulter.DataKeys[GDR.RowIndex].Values[8].ToString());
                            }
                            if (MessageBody.Contains("[DATED]"))
                            {
                                MessageMatter = MessageMatter.Replace("[DATED]", txtFromDate.Text);
                            }
                            if (chkMTM.Checked)
                            {
                                if (grdDataDefaulter.DataKeys[GDR.RowIndex].Values[0].ToString().Length == 10 && grdDataDefaulter.DataKeys[GDR.RowIndex].Values[1].ToString().Length == 10)
                                {
                                    api = api.Replace("[mob]", grdDataDefaulter.DataKeys[GDR.RowIndex].Values[0].ToString() + "," + grdDataDefaulter.DataKeys[GDR.RowIndex].Values[1].ToString());
                                }
                                else if (grdDataDefaulter.DataKeys[GDR.RowIndex].Values[0].ToString().Length == 10 && grdDataDefaulter.DataKeys[GDR.RowIndex].Values[1].ToString().Length != 10)
                                {
                                    api = api.Replace("[mob]", grdDataDefaulter.DataKeys[GDR.RowIndex].Values[0].ToString());
                                }
                                else if (grdDataDefaulter.DataKeys[GDR.RowIndex].Values[1].ToString().Length == 10 && grdDataDefaulter.DataKeys[GDR.RowIndex].Values[0].ToString().Length != 10)
                                {
                                    api = api.Replace("[mob]", grdDataDefaulter.DataKeys[GDR.RowIndex].Values[1].ToString());
                                }
                            }
                            else
                            {
                                if (grdDataDefaulter.DataKeys[GDR.RowIndex].Values[0].ToString().Length == 10)
                                {
                                    api = api.Replace("[mob]", grdDataDefaulter.DataKeys[GDR.RowIndex].Values[0].ToString());
                                }
                            }
                            api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                            // Here the message is logged before the request is made, so a row is
                            // recorded even if GetResponse then throws.
                            SaveAllSMS(grdDataDefaulter.DataKeys[GDR.RowIndex].Values[3].ToString(), MessageMatter, grdDataDefaulter.DataKeys[GDR.RowIndex].Values[0].ToString());
                            StringBuilder sb = new StringBuilder();
                            sb.AppendFormat(api);
                            HttpWebRequest obj = (HttpWebRequest)WebRequest.Create(sb.ToString());
                            if (wr != null) wr.Close();
                            wr = (HttpWebResponse)obj.GetResponse();
                            UseFlag = 1;

                        }
                    }
                }
                #endregion
                #region Additional Message Send
                // Typed extra numbers get one request carrying the raw body, so placeholders such
                // as [SNAME] stay as literal text. [mob] is replaced only when the text is exactly
                // 10 characters. Two comma-separated 10-digit numbers make 21 characters and leave
                // [mob] untouched, although both entries are still logged below.
                if (txtMobile.Text != null && txtMobile.Text != "")
                {
                    api = this.ViewState["API"].ToString();

                    MessageMatter = txtMessageBody.Text;
                    if (txtMobile.Text.Length == 10)
                    {
                        api = api.Replace("[mob]", Uri.EscapeDataString(txtMobile.Text));

                    }

                    api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat(api);
                    HttpWebRequest obj = (HttpWebRequest)WebRequest.Create(sb.ToString());
                    if (wr != null) wr.Close();
                    wr = (HttpWebResponse)obj.GetResponse();
                    // Each comma-separated entry is logged with an empty admission number, and
                    // RemoveEmptyEntries skips a trailing comma.
                    string[] valuesplitted = txtMobile.Text.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string newVal in valuesplitted)
                    {
                        SaveAllSMS("", MessageMatter, newVal);
                    }
                    UseFlag = 1;
                }
                #endregion
                #endregion
            }
            else
            {
                // n counts checked rows in the open batch, flaginsert marks that the batch holds
                // rows, and RefMob collects the batch's numbers, each followed by a comma.
                int n = 0;
                int flaginsert = 0;
                string mob = null;
                string RefMob = null;
                #region Message Otherwise
                if (chkMTM.Checked)
                {
                    // With chkMTM checked, a row can add two numbers, so the batch size is halved
                    // by integer division: a MobCount of 100 gives 50 rows, and 5 gives 2.
                    count = count / 2;
                }
                #region Grid
                if (grdData.Visible)
                {
                    #region Student

                    foreach (GridViewRow GDR in grdData.Rows)
                    {
                        CheckBox chk = (CheckBox)GDR.FindControl("chkGrdDataChild");
                        if (chk.Checked)
                        {
                            flaginsert = 1;
                            n = n + 1;
                            mob = null;
                            api = this.ViewState["API"].ToString();

                            MessageMatter = txtMessageBody.Text;
                            if (chkMTM.Checked)
                            {
                                // When the second number is empty, only the first number is
                                // considered, as if chkMTM were off.
                                if (grdData.DataKeys[GDR.RowIndex].Values[1].ToString() != null && grdData.DataKeys[GDR.RowIndex].Values[1].ToString() != "")
                                {
                                    if (grdData.DataKeys[GDR.RowIndex].Values[0].ToString().Length == 10 && grdData.DataKeys[GDR.RowIndex].Values[1].ToString().Length == 10)
                                    {
                                        mob = grdData.DataKeys[GDR.RowIndex].Values[0].ToString() + "," + grdData.DataKeys[GDR.RowIndex].Values[1].ToString();
                                    }
                                    else if (grdData.DataKeys[GDR.RowIndex].Values[0].ToString().Length == 10 && grdData.DataKeys[GDR.RowIndex].Values[1].ToString().Length != 10)
                                    {
                                        mob = grdData.DataKeys[GDR.RowIndex].Values[0].ToString();
                                    }
                                    else if (grdData.DataKeys[GDR.RowIndex].Values[1].ToString().Length == 10 && grdData.DataKeys[GDR.RowIndex].Values[0].ToString().Length != 10)
                                    {
                                        mob = grdData.DataKeys[GDR.RowIndex].Values[1].ToString();
                                    }
                                }
                                else
                                {
                                    if (grdData.DataKeys[GDR.RowIndex].Values[0].ToString().Length == 10)
                                    {
                                        mob = grdData.DataKeys[GDR.RowIndex].Values[0].ToString();
                                    }
                                }
                            }
                            else
                            {
                                if (grdData.DataKeys[GDR.RowIndex].Values[0].ToString().Length == 10)
                                {
                                    mob = grdData.DataKeys[GDR.RowIndex].Values[0].ToString();
                                }
                            }

                            // A row with no usable number still counts toward n but adds nothing
                            // to the batch or the log.
                            if (mob != null)
                            {
                                SaveAllSMS(grdData.DataKeys[GDR.RowIndex].Values[3].ToString(), MessageMatter, mob);
                                RefMob = RefMob + mob + ",";



                            }


                            // The batch is sent once n reaches count. With count 50 and 120
                            // checked rows, rows 1 to 50 and 51 to 100 go from here, and the last
                            // 20 go after the loop. With count 0 the check passes on every row, so
                            // each row is sent alone.
                            if (n >= count && RefMob != null)
                            {
                                // TrimEnd drops the trailing comma left by the accumulation, so
                                // "a,b," becomes "a,b".
                                string mobs = RefMob.TrimEnd(',');
                                api = api.Replace("[mob]", mobs);
                                api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                                StringBuilder sb = new StringBuilder();
                                sb.AppendFormat(api);
                                HttpWebRequest obj = (HttpWebRequest)WebRequest.Create(sb.ToString());
                                if (wr != null) wr.Close();
                                wr = (HttpWebResponse)obj.GetResponse();
                                n = 0;
                                flaginsert = 0;
                                RefMob = null;
                                mob = null;
                                mobs = null;
                                UseFlag = 1;
                            }

                        }
                    }

                    // Sends the partial batch left after the loop. The reset in the batch branch
                    // clears flaginsert and RefMob, so a batch that was just sent is not sent
                    // again.
                    if (flaginsert > 0 && RefMob != null)
                    {
                        string mobs = RefMob.TrimEnd(',');
                        api = api.Replace("[mob]", mobs);
                        api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat(api);
                        HttpWebRequest obj = (HttpWebRequest)WebRequest.Create(sb.ToString());
                        if (wr != null) wr.Close();
                        wr = (HttpWebResponse)obj.GetResponse();
                        n = 0;
                        flaginsert = 0;
                        RefMob = null;
                        mob = null;
                        mobs = null;
                        UseFlag = 1;

                    }
                    #endregion
                }
                else if (GridView1.Visible)
                {
                    // GridView1 rows use only the first number and ignore chkMTM. Their checkbox
                    // has the same control ID as in grdData.
                    foreach (GridViewRow GDR in GridView1.Rows)
                    {
                        CheckBox chk = (CheckBox)GDR.FindControl("chkGrdDataChild");
                        if (chk.Checked)
                        {
                            flaginsert = 1;
                            n = n + 1;
                            api = this.ViewState["API"].ToString();
                            MessageMatter = txtMessageBody.Text;
                            if (GridView1.DataKeys[GDR.RowIndex].Values[0].ToString().Length == 10)
                            {
                                mob = GridView1.DataKeys[GDR.RowIndex].Values[0].ToString();
                                // Only rows whose first number is exactly 10 characters are logged
                                // and added to the batch.
                                SaveAllSMS(GridView1.DataKeys[GDR.RowIndex].Values[3].ToString(), MessageMatter, mob);
                                RefMob = RefMob + mob + ",";

                            }

                            if (n >= count && RefMob != null)
                            {
                                string mobs = RefMob.TrimEnd(',');

                                api = api.Replace("[mob]", mobs);
                                api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                                StringBuilder sb = new StringBuilder();
                                sb.AppendFormat(api);
                                HttpWebRequest obj = (HttpWebRequest)WebRequest.Create(sb.ToString());
                                if (wr != null) wr.Close();
                                wr = (HttpWebResponse)obj.GetResponse();
                                n = 0;
                                flaginsert = 0;
                                RefMob = null;
                                mob = null;
                                mobs = null;
                                UseFlag = 1;
                            }

                        }
                    }
                    if (flaginsert > 0 && RefMob != null)
                    {
                        string mobs = RefMob.TrimEnd(',');

                        api = api.Replace("[mob]", mobs);
                        api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat(api);
                        HttpWebRequest obj = (HttpWebRequest)WebRequest.Create(sb.ToString());
                        if (wr != null) wr.Close();
                        wr = (HttpWebResponse)obj.GetResponse();
                        n = 0;
                        flaginsert = 0;
                        RefMob = null;
                        mob = null;
                        mobs = null;
                        UseFlag = 1;

                    }
                    #endregion
                }

                else
                {
                    #region Defaulter

                    // The defaulter batching follows the student logic, but rows in this branch
                    // are not passed to SaveAllSMS.
                    foreach (GridViewRow GDR in grdDataDefaulter.Rows)
                    {
                        CheckBox chk = (CheckBox)GDR.FindControl("chkGrdDataDefaulterChild");
                        if (chk.Checked)
                        {
                            flaginsert = 1;
                            n = n + 1;
                            mob = null;
                            api = this.ViewState["API"].ToString();
                            MessageMatter = txtMessageBody.Text;
                            if (chkMTM.Checked)
                            {
                                if (grdDataDefaulter.DataKeys[GDR.RowIndex].Values[1].ToString() != null && grdDataDefaulter.DataKeys[GDR.RowIndex].Values[1].ToString() != "")
                                {
                                    if (grdDataDefaulter.DataKeys[GDR.RowIndex].Values[0].ToString().Length == 10 && grdDataDefaulter.DataKeys[GDR.RowIndex].Values[1].ToString().Length == 10)
                                    {
                                        mob = grdDataDefaulter.DataKeys[GDR.RowIndex].Values[0].ToString() + "," + grdDataDefaulter.DataKeys[GDR.RowIndex].Values[1].ToString();
                                    }
                                    else if (grdDataDefaulter.DataKeys[GDR.RowIndex].Values[0].ToString().Length == 10 && grdDataDefaulter.DataKeys[GDR.RowIndex].Values[1].ToString().Length != 10)
                                    {
                                        mob = grdDataDefaulter.DataKeys[GDR.RowIndex].Values[0].ToString();
                                    }
                                    else if (grdDataDefaulter.DataKeys[GDR.RowIndex].Values[1].ToString().Length == 10 && grdDataDefaulter.DataKeys[GDR.RowIndex].Values[0].ToString().Length != 10)
                                    {
                                        mob = grdDataDefaulter.DataKeys[GDR.RowIndex].Values[1].ToString();
                                    }
                                }
                                else
                                {
                                    if (grdDataDefaulter.DataKeys[GDR.RowIndex].Values[0].ToString().Length == 10)
                                    {
                                        mob = grdDataDefaulter.DataKeys[GDR.RowIndex].Values[0].ToString();
                                    }
                                }
                            }
                            else
                            {
                                if (grdDataDefaulter.DataKeys[GDR.RowIndex].Values[0].ToString().Length == 10)
                                {
                                    mob = grdDataDefaulter.DataKeys[GDR.RowIndex].Values[0].ToString();
                                }
                            }

                            if (mob != null)
                            {
                                RefMob = RefMob + mob + ",";
                            }

                            // Same flush rule as the student grid: n reaches count, then the
                            // request goes and the counters reset.
                            if (n >= count && RefMob != null)
                            {
                                string mobs = RefMob.TrimEnd(',');

                                api = api.Replace("[mob]", mobs);
                                api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                                StringBuilder sb = new StringBuilder();
                                sb.AppendFormat(api);
                                HttpWebRequest obj = (HttpWebRequest)WebRequest.Create(sb.ToString());
                                if (wr != null) wr.Close();
                                wr = (HttpWebResponse)obj.GetResponse();

                                n = 0;
                                flaginsert = 0;
                                RefMob = null;
                                mob = null;
                                mobs = null;
                                UseFlag = 1;
                            }

                        }
                    }

                    // Sends whatever defaulter numbers remain after the last full batch.
                    if (flaginsert > 0 && RefMob != null)
                    {
                        string mobs = RefMob.TrimEnd(',');

                        api = api.Replace("[mob]", mobs);
                        api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat(api);
                        HttpWebRequest obj = (HttpWebRequest)WebRequest.Create(sb.ToString());
                        if (wr != null) wr.Close();
                        wr = (HttpWebResponse)obj.GetResponse();

                        n = 0;
                        flaginsert = 0;
                        RefMob = null;
                        mob = null;
                        mobs = null;
                        UseFlag = 1;
                    }

                    #endregion
                }
                #endregion
                #region Additional Message Send
                // In this mode the whole txtMobile text is escaped into [mob] whatever its length,
                // so the commas between typed numbers are sent as %2C.
                if (txtMobile.Text != null && txtMobile.Text != "")
                {
                    api = this.ViewState["API"].ToString();

                    MessageMatter = txtMessageBody.Text;

                    api = api.Replace("[mob]", Uri.EscapeDataString(txtMobile.Text));

                    api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat(api);
                    HttpWebRequest obj = (HttpWebRequest)WebRequest.Create(sb.ToString());
                    if (wr != null) wr.Close();
                    wr = (HttpWebResponse)obj.GetResponse();
                    string[] valuesplitted = txtMobile.Text.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string newVal in valuesplitted)
                    {
                        SaveAllSMS("", MessageMatter, newVal);
                    }
                    UseFlag = 1;
                }
                #endregion
                #endregion
            }

            // UseFlag is 1 only after at least one request, so wr is set. Only the last response's
            // body is read; earlier responses were closed unread.
            if (UseFlag == 1)
            {
                wr.GetResponseHeader("Content-Length");
                System.IO.StreamReader sr
                   = new System.IO.StreamReader(wr.GetResponseStream());

                 txtResponse.Text = "Message sent to the server. Server Response : " + sr.ReadToEnd();
                wr.Close();
            }
            UseFlag = 0;
        }
        else
        {
            // Reached when the message body is empty. No request is made and txtResponse stays
            // cleared.
            ShowMessage("Please write a message to send OR Select a template");
        }
    }


    //-------------------Save all sms
    private void SaveAllSMS(string AdmnNo, string Desc, string MobileNo)
    {

        // Logs one sent message through USP_TblMessageLog with the admission number, user, stored
        // adapter address, text and number. The Type letter is taken from ddlSelect's text; text
        // with no match adds no Type parameter. A missing ViewState["MacAddress"] throws, and the
        // catch shows it as an alert.
        try
        {

            //Create Webservice object
            WebService.SmsServicesClient objWebservice = new WebService.SmsServicesClient();
            Hashtable htProcedureParams = new Hashtable();

            htProcedureParams.Add("identity", "Insert");
            htProcedureParams.Add("AdmissionNo", AdmnNo.ToString());

            htProcedureParams.Add("Userid", Convert.ToInt32(Session["UserID"].ToString()));
            htProcedureParams.Add("Macaddress", this.ViewState["MacAddress"].ToString());
            htProcedureParams.Add("Message", Desc.ToString());
            // The mapping compares the display text exactly. Games maps to E, while Gallery holds
            // G.
            if (ddlSelect.SelectedItem.Text == "Circular")
            {
                htProcedureParams.Add("Type", "C");
            }
            else if (ddlSelect.SelectedItem.Text == "DateSheet")
            {
                htProcedureParams.Add("Type", "D");
            }
            else if (ddlSelect.SelectedItem.Text == "HomeWork")
            {
                htProcedureParams.Add("Type", "H");
            }
            else if (ddlSelect.SelectedItem.Text == "Project")
            {
                htProcedureParams.Add("Type", "P");
            }
            else if (ddlSelect.SelectedItem.Text == "Syllabus")
            {
                htProcedureParams.Add("Type", "S");
            }
            else if (ddlSelect.SelectedItem.Text == "TimeTable")
            {
                htProcedureParams.Add("Type", "T");
            }
            else if (ddlSelect.SelectedItem.Text == "Gallery")
            {
                htProcedureParams.Add("Type", "G");
            }
            else if (ddlSelect.SelectedItem.Text == "Activity")
            {
                htProcedureParams.Add("Type", "A");
            }
            else if (ddlSelect.SelectedItem.Text == "Games")
            {
                htProcedureParams.Add("Type", "E");
            }

            // MobileNo can be one number or, for a chkMTM batch entry, two numbers joined by a
            // comma.
            htProcedureParams.Add("Mobileno", MobileNo.ToString());


            objWebservice.GetExecuteQuery("USP_TblMessageLog", htProcedureParams);

            objWebservice = null;
            htProcedureParams = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// App-channel sender. When txtMobile has text, one SMS goes to the typed numbers ([mob] is
    /// replaced only when the text is exactly 10 characters) and each entry is logged. When
    /// txtMobile is empty, no request is made, UseFlag stays 0 and txtResponse stays empty, leaving
    /// delivery to SaveHomework, which btnSend_Click calls afterwards.
    /// </summary>
    private void AppMessageStudent()
    {
        int UseFlag = 0;
        int count = 0;
        HttpWebResponse wr = null;
        txtResponse.Text = string.Empty;
        if (this.ViewState["MobCount"] != null && !string.IsNullOrEmpty(this.ViewState["MobCount"].ToString()))
        {
            count = Convert.ToInt32(this.ViewState["MobCount"].ToString());
        }

        string MessageBody = txtMessageBody.Text;

        // An attachment alone is enough to proceed, matching the check in btnSend_Click.
        if ((MessageBody != null && MessageBody != "") || lblAttachmentVal.Text != string.Empty)
        {
            if (txtMobile.Text != null && txtMobile.Text != "")
            {
                api = this.ViewState["API"].ToString();

                MessageMatter = txtMessageBody.Text;
                if (txtMobile.Text.Length == 10)
                {
                    api = api.Replace("[mob]", Uri.EscapeDataString(txtMobile.Text));

                }

                api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat(api);
                HttpWebRequest obj = (HttpWebRequest)WebRequest.Create(sb.ToString());
                // At most one request is made on this path, so there is no earlier response to
                // close first.
                wr = (HttpWebResponse)obj.GetResponse();
                string[] valuesplitted = txtMobile.Text.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string newVal in valuesplitted)
                {
                    SaveAllSMS("", MessageMatter, newVal);
                }
                UseFlag = 1;

            }
            else
            {
                if (chkMTM.Checked)
                {
                    count = count / 2;
                }
                #region Additional Message Send
                if (txtMobile.Text != null && txtMobile.Text != "")
                {
                    api = this.ViewState["API"].ToString();
                    MessageMatter = txtMessageBody.Text;

                    api = api.Replace("[mob]", Uri.EscapeDataString(txtMobile.Text));

                    api = api.Replace("[msg]", Uri.EscapeDataString(MessageMatter));
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat(api);
                    HttpWebRequest obj = (HttpWebRequest)WebRequest.Create(sb.ToString());
                    wr = (HttpWebResponse)obj.GetResponse();
                    string[] valuesplitted = txtMobile.Text.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string newVal in valuesplitted)
                    {
                        SaveAllSMS("", MessageMatter, newVal);
                    }
                    UseFlag = 1;
                    SaveHomework();
                }
                #endregion

            }

            // The response body is read only when a request was actually sent.
            if (UseFlag == 1)
            {
                wr.GetResponseHeader("Content-Length");
                StreamReader sr
                   = new StreamReader(wr.GetResponseStream());

                txtResponse.Text = "Message sent to the server. Server Response : " + sr.ReadToEnd();
                wr.Close();
            }
            UseFlag = 0;
        }
        else
        {
            ShowMessage("Please write a message to send.");
        }
    }


    /// <summary>
    /// Saves one InsertHomeWork record for every checked class row paired with every checked
    /// section row: 2 classes and 3 sections give 6 records. Each call returns rows with TokenID,
    /// Tittle and Message, and every non-empty token gets a push through FcmService. No exception
    /// is caught here, so failures reach btnSend_Click.
    /// </summary>
    public void SaveHomework()
    {
        FcmService objNoti = new FcmService();


        foreach (GridViewRow GDR in grdClass.Rows)
        {
            //check whether row is checked
            CheckBox chk = (CheckBox)GDR.FindControl("chkChild");
            if (chk.Checked)
            {
                foreach (GridViewRow GDR1 in grdSection.Rows)
                {
                    //check whether row is checked
                    CheckBox chk1 = (CheckBox)GDR1.FindControl("chkSectionChild");
                    if (chk1.Checked)
                    {

                        WebService.SmsServicesClient objWebservice = new WebService.SmsServicesClient();
                        Hashtable htProcedureParams = new Hashtable();
                        string Attachment = string.Empty;

                        htProcedureParams.Add("Identity", "InsertHomeWork");
                        // Class and section IDs come from the first DataKeys value of each grid,
                        // as bound by BindClass and BindSection.
                        htProcedureParams.Add("FY", Session["FY"].ToString());
                        htProcedureParams.Add("Classid", grdClass.DataKeys[GDR.RowIndex].Values[0].ToString());
                        htProcedureParams.Add("Sectionid", grdSection.DataKeys[GDR1.RowIndex].Values[0].ToString());
                        htProcedureParams.Add("UserID", Convert.ToInt32(Session["UserID"].ToString()));
                        htProcedureParams.Add("Date", txtFromDate.Text.Trim());
                        htProcedureParams.Add("HomeWork", txtMessageBody.Text);
                        htProcedureParams.Add("Type", ddlSelect.SelectedItem.Text);
                        htProcedureParams.Add("Mode", ddlmode.SelectedItem.Text);
                        // Subject is taken from the txttype box, not from ddlSubject.
                        htProcedureParams.Add("Subject", txttype.Text.Trim());
                        htProcedureParams.Add("MaxMarks", txtmaxmarks.Text.Trim());

                        // Mode and submission date are sent even when
                        // ddlSelect_SelectedIndexChanged has hidden their fields.
                        htProcedureParams.Add("Submissiondate", txtSubmissionDate.Text.Trim());

                        if (lblAttachmentVal.Text != string.Empty)
                        {
                            Attachment = lblAttachmentVal.Text;
                        }
                        htProcedureParams.Add("Att1", Attachment);

                        DataSet ds = objWebservice.GetDataset("USP_tblStudentGatePass", htProcedureParams);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            DataTable dt = ds.Tables[0];
                            foreach (DataRow row in dt.Rows)
                            {
                                if (row["TokenID"].ToString() != "")
                                {
                                    // .Result blocks the request thread until each push finishes,
                                    // and the returned bool is not checked.
                                    bool result = objNoti.SendFcmNotificationAsync(row["TokenID"].ToString(), row["Tittle"].ToString(), row["Message"].ToString()).Result;

                                }
                            }
                            // Each saved pair raises its own message, but with the shared
                            // ShowMessage key only the first alert of the request appears.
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
    /// <summary>
    /// Binds ddlBranch with no placeholder row, so the first branch is selected by default and
    /// drives BindClass, BindSection and GetAPI.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            //Create Webservice object
            WebService.SmsServicesClient objWebservice = new WebService.SmsServicesClient();
            Hashtable htProcedureParams = new Hashtable();

            //Create DataTable Object
            DataTable dtbl = new DataTable();
            //This procedure will get the data according to parameters passed.
            htProcedureParams.Add("Identity", "BindBranch");
            htProcedureParams.Add("FY", Session["FY"].ToString());
            dtbl = objWebservice.GetTable("Usp_MasterBindData", htProcedureParams);


            //Description Text and Value field is set in DropDownlist and then the datasource is assigned.
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dtbl;
            ddlBranch.DataBind();


            objWebservice = null;
            htProcedureParams = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }

    /// <summary>
    /// Binds the class checkbox grid for the selected branch, session FY and user. The first
    /// DataKeys value of each row is the class ID that SelectedClasses and SaveHomework read.
    /// </summary>
    private void BindClass()
    {
        try
        {
            //Create Webservice object
            WebService.SmsServicesClient objWebservice = new WebService.SmsServicesClient();
            Hashtable htProcedureParams = new Hashtable();

            //Create DataTable Object
            DataTable dtbl = new DataTable();
            //This procedure will get the data according to parameters passed.
            htProcedureParams.Add("Identity", "mstBindClassAssigner");

            htProcedureParams.Add("BranchID", ddlBranch.SelectedValue);
            htProcedureParams.Add("FY", Session["FY"].ToString());
            htProcedureParams.Add("UserID", Convert.ToInt32(Session["UserID"].ToString()));
            dtbl = objWebservice.GetTable("USP_masterBindData", htProcedureParams);

            grdClass.DataSource = dtbl;
            grdClass.DataBind();

            objWebservice = null;
            htProcedureParams = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }

    /// <summary>
    /// Binds the section checkbox grid for the selected branch, FY and user. The first DataKeys
    /// value of each row is the section ID.
    /// </summary>
    private void BindSection()
    {
        try
        {
            //Create Webservice object
            WebService.SmsServicesClient objWebservice = new WebService.SmsServicesClient();
            Hashtable htProcedureParams = new Hashtable();

            //Create DataTable Object
            DataTable dtbl = new DataTable();
            //This procedure will get the data according to parameters passed.
            htProcedureParams.Add("Identity", "mstBindDDAssigner");
            htProcedureParams.Add("TableName", "Section");

            htProcedureParams.Add("BranchID", ddlBranch.SelectedValue);
            htProcedureParams.Add("FY", Session["FY"].ToString());
            htProcedureParams.Add("UserID", Convert.ToInt32(Session["UserID"].ToString()));


            dtbl = objWebservice.GetTable("Usp_MasterBindData", htProcedureParams);

            grdSection.DataSource = dtbl;
            grdSection.DataBind();

            objWebservice = null;
            htProcedureParams = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Appends the ID of each checked class row followed by a comma, then cuts at the last comma.
    /// Checking the rows with IDs 4 and 9 gives "4,9". No checked rows leave the string empty.
    /// </summary>
    private void SelectedClasses()
    {
        //check all the gridview rows
        foreach (GridViewRow GDR in grdClass.Rows)
        {
            //check whether row is checked
            CheckBox chk = (CheckBox)GDR.FindControl("chkChild");
            if (chk.Checked)
            {

                CheckedClasses = CheckedClasses + grdClass.DataKeys[GDR.RowIndex].Values[0].ToString() + ',';
            }
        }

        if (CheckedClasses != "")
        {
            //remove the last comma from string that contains CheckedCost values
            CheckedClasses = CheckedClasses.Remove(CheckedClasses.LastIndexOf(','));
        }
    }

    /// <summary>
    /// Builds the comma-separated list of checked section IDs in the same way as SelectedClasses,
    /// for example "2,3".
    /// </summary>
    private void SelectedSection()
    {
        //check all the gridview rows
        foreach (GridViewRow GDR in grdSection.Rows)
        {
            //check whether row is checked
            CheckBox chk = (CheckBox)GDR.FindControl("chkSectionChild");
            if (chk.Checked)
            {

                CheckedSection = CheckedSection + grdSection.DataKeys[GDR.RowIndex].Values[0].ToString() + ',';
            }
        }

        if (CheckedSection != "")
        {
            //remove the last comma from string that contains CheckedCost values
            CheckedSection = CheckedSection.Remove(CheckedSection.LastIndexOf(','));
        }
    }

    /// <summary>
    /// Loads the selected branch's SMS settings from USP_mstMessageTemplate. "Active" is set to
    /// "NO" first, so it keeps that value when nothing is returned or the call fails. API and
    /// MobCount are overwritten only when a row comes back, so otherwise the values from an earlier
    /// call stay in ViewState.
    /// </summary>
    private void GetAPI()
    {
        try
        {
            this.ViewState["Active"] = "NO";
            //Create Webservice object
            WebService.SmsServicesClient objWebservice = new WebService.SmsServicesClient();
            Hashtable htProcedureParams = new Hashtable();

            //Create DataTable Object
            DataTable dtbl = new DataTable();

            //This procedure will get the data according to parameters passed.
            htProcedureParams.Add("Identity", "GetAPI");
            htProcedureParams.Add("Branchid", ddlBranch.SelectedValue);

            dtbl = objWebservice.GetTable("USP_mstMessageTemplate", htProcedureParams);
            if (dtbl.Rows.Count > 0)
            {
                // The URL template must contain [mob] and [msg], which SendMessageStudent and
                // AppMessageStudent replace.
                this.ViewState["API"] = dtbl.Rows[0]["URL"].ToString();
                this.ViewState["MobCount"] = dtbl.Rows[0]["MobCount"].ToString();
                this.ViewState["Active"] = dtbl.Rows[0]["Active"].ToString();
            }

            objWebservice = null;
            htProcedureParams = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }

    /// <summary>
    /// Runs the filtered list query. A real click (non-null sender) resets to page 1 and clears
    /// txtPageNo. The paging handlers pass null so their page number is kept. Unset filters are
    /// sent as empty strings, and the count handling matches bindgrid.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        if (sender != null)
        {
            this.ViewState["PageNumber"] = 1;
            txtPageNo.Text = string.Empty;
        }
        try
        {

            string Assignment = string.Empty;
            string Date = string.Empty;
            string Title = string.Empty;

            // Value "0" is the placeholder row added by BindAssignment, so it means no type
            // filter. Otherwise the item's display text is sent, not its ID.
            if (ddlAssignment.SelectedValue != "0")
            {
                Assignment = ddlAssignment.SelectedItem.Text;
            }
            if (txtDateSelect.Text.Trim() != "")
            {
                Date = txtDateSelect.Text.Trim();
            }
            if (txtTitle.Text.Trim() != "")
            {
                Title = txtTitle.Text.Trim();
            }
            //Create Webservice object
            WebService.SmsServicesClient objWebservice = new WebService.SmsServicesClient();
            Hashtable htProcedureParams = new Hashtable();

            //Create DataTable Object
            DataTable dtbl = new DataTable();

            //This procedure will get the data according to parameters passed.

            htProcedureParams.Add("Identity", "BindAssignment");
            htProcedureParams.Add("Type", Assignment);
            // The title box is sent as the Subject parameter.
            htProcedureParams.Add("Subject", Title);
            htProcedureParams.Add("Date", Date);
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && (txtPageNo.Text != "") && (txtPageNo.Text != "0"))
            {
                htProcedureParams.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htProcedureParams.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            htProcedureParams.Add("Userid", Session["Userid"].ToString());

            dtbl = objWebservice.GetTable("USP_tblStudentGatePass", htProcedureParams);
            if (dtbl.Rows.Count > 0)
            {
                grdAssignment.DataSource = dtbl;
                grdAssignment.DataBind();
                lblRecordCount.Text = dtbl.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dtbl.Rows[0]["count"];

            }
            else
            {
                grdAssignment.DataSource = dtbl;
                grdAssignment.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }

            objWebservice = null;
            htProcedureParams = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads candidate recipients into grdData through GetDataForSMS with Flag "All", using the
    /// branch and the comma-separated class and section IDs of the checked rows. It is called at
    /// first load and by Button1_Click. lblNewCount shows the row count of the first table.
    /// </summary>
    private void GetALL()
    {
        try
        {

            SelectedClasses();
            SelectedSection();
            //Create Webservice object
            WebService.SmsServicesClient objWebservice = new WebService.SmsServicesClient();
            Hashtable htProcedureParams = new Hashtable();

            //Create DataTable Object
            DataSet dtbl = new DataSet();
            //This procedure will get the data according to parameters passed.

            htProcedureParams.Add("Identity", "GetDataForSMS");
            htProcedureParams.Add("Flag", "All");

            htProcedureParams.Add("FY", Session["FY"]);

            htProcedureParams.Add("BranchID", ddlBranch.SelectedValue);

            htProcedureParams.Add("ClassID", CheckedClasses);
            htProcedureParams.Add("SectionID", CheckedSection);

            htProcedureParams.Add("UserID", Session["Userid"].ToString());


            // Binding a DataSet with no DataMember makes the GridView use the first table.
            dtbl = objWebservice.GetDataset("USP_masterBindData", htProcedureParams);


            if (dtbl.Tables.Count > 0)
            {
                lblNewCount.Text = dtbl.Tables[0].Rows.Count.ToString();

                grdData.DataSource = dtbl;
                grdData.DataBind();

            }
            else
            {
                // The alert appears only when no table comes back at all. An empty table binds
                // with a count of 0 and no alert.
                ShowMessage("No Record Found !");
                grdData.DataSource = null;
                grdData.DataBind();
            }

            objWebservice = null;
            htProcedureParams = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }

    #endregion
    /// <summary>
    /// Makes grdData the visible grid, so SendMessageStudent reads student rows, then reloads
    /// recipients for the current branch, class and section checks.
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

    #region Save Paths in User//
    /// <summary>
    /// Returns length characters drawn from the 62 letters and digits. FTPUpload uses 50 of them as
    /// a file name prefix.
    /// </summary>
    public static string GetRandomAlphanumericString(int length)
    {
        const string alphanumericCharacters =
            "ABCDEFGHIJKLMNOPQRSTUVWXYZ" +
            "abcdefghijklmnopqrstuvwxyz" +
            "0123456789";
        return GetRandomString(length, alphanumericCharacters);
    }

    public static string GetRandomString(int length, IEnumerable<char> characterSet)
    {
        // The upper limit exists because the byte buffer below holds length times 8 bytes:
        // 268,435,456 times 8 is 2^31, which does not fit in an int. Distinct removes repeated
        // characters so that none gets extra weight, and an empty set after that is rejected.
        if (length < 0)
            throw new ArgumentException("length must not be negative", "length"); if (length > int.MaxValue / 8) // 268,435,455
            throw new ArgumentException("length is too big", "length"); if (characterSet == null)
            throw new ArgumentNullException("characterSet"); var characterArray = characterSet.Distinct().ToArray(); if (characterArray.Length == 0)
            throw new ArgumentException("characterSet must not be empty", "characterSet");

        // Eight cryptographically random bytes are drawn for each output character.
        var bytes = new byte[length * 8]; var result = new char[length]; using (var cryptoProvider = new System.Security.Cryptography.RNGCryptoServiceProvider())
        {
            cryptoProvider.GetBytes(bytes);
        } for (int i = 0; i < length; i++)
        {
            // Each 8-byte slice becomes one unsigned 64-bit value. The remainder after dividing by
            // the set size picks the character: with 62 characters, a value of 125 gives 1, which
            // is 'B'.
            ulong value = BitConverter.ToUInt64(bytes, i * 8);
            result[i] = characterArray[value % (uint)characterArray.Length];
        }

        return new string(result);
    }
    #endregion

    /// <summary>
    /// For data rows only, hides the download anchor when its href is exactly the no-image
    /// placeholder path. Header and footer rows have no such anchor.
    /// </summary>
    protected void grdAssignment_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView rowData = (DataRowView)e.Row.DataItem;

            HtmlAnchor lnk = (HtmlAnchor)e.Row.FindControl("lnkDownload1");
            if (!object.Equals(lnk, null) && lnk.HRef == "/Media/Others/noimage.png")
            {
                lnk.Visible = false;
            }
        }
    }
    /// <summary>
    /// Closes the image panel opened by the "VIEW1" row command, together with its dimming layer
    /// and message label.
    /// </summary>
    protected void imgClose1_Click(object sender, ImageClickEventArgs e)
    {
        pnlImage.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Shows the image stored for one record. The saved path has backslashes turned into slashes
    /// and leading slashes trimmed, then is resolved against the application root for the link;
    /// "Media\Others\a.png" becomes "~/Media/Others/a.png". The displayed bytes are read from the
    /// MediaFolder setting plus "Others/" and the bare file name, then embedded as a base64 data
    /// URI.
    /// </summary>
    private void GetImage(int ID)
    {
        try
        {
            Clear();
            //Create Webservice object
            WebService.SmsServicesClient objWebservice = new WebService.SmsServicesClient();
            Hashtable htProcedureParams = new Hashtable();

            //Create DataTable Object
            DataTable dtbl = new DataTable();


            htProcedureParams.Add("ID", ID);
            htProcedureParams.Add("Identity", "GetImage");
            dtbl = objWebservice.GetTable("USP_tblStudentGatePass", htProcedureParams);
            if (dtbl.Rows.Count > 0)
            {

                string imgURL = ResolveUrl("~/" + dtbl.Rows[0]["img1"].ToString().Replace('\\', '/').TrimStart('/'));
                WriteOnlineLog("imgURL Path " + imgURL);
                string SourcePath = null;
                // Only the file name is kept, so the stored path's folders do not decide where the
                // bytes are read from.
                SourcePath = Path.GetFileName(imgURL);


                FileInfo file = new FileInfo(SourcePath);
                string name = file.Name;
                string fullName = file.FullName;
                string extension2 = file.Extension;
                Img1.Visible = true;
                lnkResume.Attributes.Add("href", imgURL);
                System.Net.WebClient webClient;
                webClient = new System.Net.WebClient();
                byte[] imageBinaryData = webClient.DownloadData(Server.MapPath(ConfigurationManager.AppSettings["MediaFolder"] + "Others/" + SourcePath));
                System.IO.MemoryStream ms = new System.IO.MemoryStream(imageBinaryData);
                // The data URI subtype comes from the extension: ".png" becomes " png" after the
                // dot is replaced by a space, then "png" after Trim.
                Img1.ImageUrl = "data:image/" + (extension2.Replace('.', ' ')).Trim() + ";base64," + Convert.ToBase64String(ms.ToArray(), 0, ms.ToArray().Length);


            }

            objWebservice = null;
            htProcedureParams = null;
            dtbl = null;
        }
        catch (Exception)
        {

        }


    }
    /// <summary>
    /// Reloads the list filtered by assignment type only, with no user, title or date parameter. It
    /// keeps the current page number instead of resetting to page 1, and the count handling matches
    /// bindgrid.
    /// </summary>
    protected void ddlAssignment_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string Assignment = string.Empty;
            //Create Webservice object
            WebService.SmsServicesClient objWebservice = new WebService.SmsServicesClient();
            Hashtable htProcedureParams = new Hashtable();

            //Create DataTable Object
            DataTable dtbl = new DataTable();

            //This procedure will get the data according to parameters passed.

            htProcedureParams.Add("Identity", "BindAssignment");
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && (txtPageNo.Text != "") && (txtPageNo.Text != "0"))
            {
                htProcedureParams.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htProcedureParams.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            if (ddlAssignment.SelectedValue != "0")
            {
                Assignment = ddlAssignment.SelectedItem.Text;
            }
            htProcedureParams.Add("Type", Assignment);
            dtbl = objWebservice.GetTable("USP_tblStudentGatePass", htProcedureParams);
            if (dtbl.Rows.Count > 0)
            {
                grdAssignment.DataSource = dtbl;
                grdAssignment.DataBind();
                lblRecordCount.Text = dtbl.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dtbl.Rows[0]["count"];
            }
            else
            {
                grdAssignment.DataSource = dtbl;
                grdAssignment.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }

            objWebservice = null;
            htProcedureParams = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    protected void lnkResume_Click(object sender, EventArgs e)
    {


    } private void DownloadFile(string filePath)
    {

        // Only .jpeg, .gif and .png are sent; any other extension does nothing.
        // NameValueCollection compares keys case-insensitively by default, so ".PNG" also matches.
        // Response.End stops the page by throwing ThreadAbortException after the file is queued.
        System.Collections.Specialized.NameValueCollection mimeTypes = new System.Collections.Specialized.NameValueCollection();
        mimeTypes.Add(".jpeg", "image/jpeg");
        mimeTypes.Add(".gif", "image/gif");
        mimeTypes.Add(".png", "image/png");



        string extension = Path.GetExtension(filePath);
        if (mimeTypes[extension] != null)
        {
            Response.ContentType = mimeTypes.Get(extension);
            // The same filePath is used both as the download name in the header and as the file to
            // send.
            Response.AppendHeader("Content-Disposition", "attachment; filename=" + filePath);
            Response.TransmitFile(filePath);
            Response.End();
        }

    }
    /// <summary>
    /// Appends a message and the current time to a daily text file named by the date in dd-MM-yy
    /// form, creating the folder and the file when missing. Any error is absorbed, so logging never
    /// interrupts the caller.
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

            logPath = logPath + "\\" + System.DateTime.Today.ToString("dd-MM-yy") + ".txt";
            if (!System.IO.File.Exists(logPath))
            {
                // File.Create returns an open stream. Disposing it at once releases the handle
                // before AppendText opens the same file.
                System.IO.File.Create(logPath).Dispose();
            }

            using (var logFile = System.IO.File.AppendText(logPath))
            {
                logFile.WriteLine(message + " " + System.DateTime.Now.ToString());
                logFile.Flush();
                logFile.Close();
            }
        }
        catch (Exception ex)
        {
            ex.ToString();
        }
    }
    /// <summary>
    /// Uploads the posted file to FtpUrl plus FtpFolder plus a 50-character random prefix plus the
    /// original name, and returns the path without FtpUrl. With FtpFolder "uploads/" and a file
    /// "notes.pdf", it returns "uploads/" followed by 50 random characters and "notes.pdf". The
    /// prefix keeps two uploads of the same name from overwriting each other.
    /// </summary>
    protected string FTPUpload(string Phototype)
    {
        var ftpUrl = ConfigurationManager.AppSettings["FtpUrl"];
        var ftpUser = ConfigurationManager.AppSettings["FtpUser"];
        var ftpPass = ConfigurationManager.AppSettings["FtpPass"];
        var ftpFolder = ConfigurationManager.AppSettings["FtpFolder"];
        var FolderName = ftpUrl;
        var DirectoryName = ftpFolder;
        string generateUniqueName = GetRandomAlphanumericString(50);
        string fileName = string.Empty;
        var fileStream = (Stream)null;
        var fileContents = (byte[])null;

        // GetFileName strips any client folder path that the browser sends with the name.
        fileName = Path.GetFileName(FileUpload1.FileName);

        var postedFile = FileUpload1;
        fileStream = postedFile.PostedFile.InputStream;
        fileContents = FileUpload1.FileBytes;

        try
        {
            var request = (FtpWebRequest)WebRequest.Create(FolderName + DirectoryName + generateUniqueName + fileName);
            request.Method = WebRequestMethods.Ftp.UploadFile;
            request.Credentials = new NetworkCredential(ftpUser, ftpPass);
            request.ContentLength = fileContents.Length;
            request.UsePassive = true;
            // Binary mode transfers the bytes unchanged, so documents and images are not altered
            // in transit.
            request.UseBinary = true;
            request.ServicePoint.ConnectionLimit = fileContents.Length;
            request.EnableSsl = false;
            using (var requestStream = request.GetRequestStream())
            {
                CopyStream(fileStream, requestStream, fileContents);
            }

            var response = (FtpWebResponse)request.GetResponse();

            response.Close();
            return DirectoryName + generateUniqueName + fileName;
        }
        catch (WebException ex)
        {
            // An FTP failure is rethrown as a plain Exception carrying the server's status text,
            // which Upload_Click does not catch.
            throw new Exception((ex.Response as FtpWebResponse).StatusDescription);
        }
    }
    /// <summary>
    /// Rewinds input and copies it to output, using the passed array as the read buffer. Because
    /// that array is the file's full byte content, one pass normally moves the whole file. The
    /// input must be seekable for the Position reset.
    /// </summary>
    public static void CopyStream(Stream input, Stream output, byte[] filelenght)
    {
        input.Position = 0;
        byte[] buffer = filelenght;
        int bytesRead;
        while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
        {
            output.Write(buffer, 0, bytesRead);
        }
    }
    /// <summary>
    /// Reads the branch type from the first returned row. "School" hides ddlSubject and shows
    /// txttype, "College" shows both, and any other value leaves visibility as set in markup. No
    /// try block surrounds the call, so a service failure reaches Page_Load.
    /// </summary>
    protected void GetInstututionType()
    {
        Branchtype = string.Empty;

        WebService.SmsServicesClient objWebservice = new WebService.SmsServicesClient();
        Hashtable htProcedureParams = new Hashtable();

        //Create DataTable Object
        DataTable dtbl = new DataTable();

        //This procedure will get the data according to parameters passed.
        htProcedureParams.Add("Identity", "GetBranchType");

        dtbl = objWebservice.GetTable("USP_masterBindData", htProcedureParams);
        if (dtbl.Rows.Count > 0)
        {
            Branchtype = dtbl.Rows[0]["BranchType"].ToString();
            if (dtbl.Rows[0]["BranchType"].ToString() == "School")
            {
                ddlSubject.Visible = false;
                txttype.Visible = true;
            }

            if (dtbl.Rows[0]["BranchType"].ToString() == "College")
            {
                ddlSubject.Visible = true;
                txttype.Visible = true;
            }
        }
    }
    protected void ddlSubject_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Reloads the subject list from the service with the same FY and user filter as at first
        // load.
        Bindgrsubject();
    }
    protected void ddlSelect_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The comparison ignores case, so "Assignment" and "ASSIGNMENT" both show the mode and
        // submission-date fields.
        if (ddlSelect.SelectedItem.Text.ToUpper() == "ASSIGNMENT")
        {
            divMode.Visible = true;
            divSubDate.Visible = true;
        }
        else
        {
            divMode.Visible = false;
            divSubDate.Visible = false;
        }

    }
}
