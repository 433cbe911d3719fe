/*
 * Backs a page for listing, viewing, deleting and uploading notes for a branch, class, section and
 * subject, with each read and write going through WebService.SmsServicesClient calls that pass a
 * Hashtable of named values. Page_Load first settles the five permission flags in ViewState (UADD,
 * UDELETE, UEDIT, UPRINT, UVIEW), and later handlers read them as the strings "True" or "False".
 * The paged grid is filled by grdShowEventDetails, and the ViewState keys PageNumber and
 * CountRecord it shares with the Go, Prev and Next handlers hold the paging state. Editing a row
 * fills the popup form and locks it, reset unlocks it again, and saving sends the uploaded file
 * paths to Usp_mstUploadNotes as a DataTable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections;
using System.Text;
using System.Security.Cryptography;
using System.Net;
using System.IO;
using System.Configuration;

public partial class CreateNotes : System.Web.UI.Page
{
  
    /// <summary>
    /// Runs on every request, but the permission and binding work runs only on the first GET, so
    /// later postbacks rely on the ViewState flags and control state set here.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
     
        // A missing UserID in the session means the user is not signed in, so the user is sent to
        // the login page and the request ends.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {

                ViewState["PageNumber"] = 1;
                // Admin users get every flag set to "True" without a service call. A UserType that
                // is neither ADMIN nor USER gets no flags and no bound content.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    lblErrorMsg.Text = string.Empty;
                    BindBranch();
                    // BindBranch has just bound ddlBranch, so its selected value (the first
                    // branch) sets which classes are listed.
                    BindClass(Convert.ToInt32(ddlBranch.SelectedValue));
                    grdShowEventDetails();

                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission always writes all five flags, so UVIEW can be read right
                    // after it.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        lblErrorMsg.Text = string.Empty;
                        BindBranch();
                        BindClass(Convert.ToInt32(ddlBranch.SelectedValue));
                        grdShowEventDetails();
                    }
                    else
                    {
                        // Without view rights the form and grid are not bound, and only this
                        // denial popup is shown.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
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
    /// Reads the signed-in user's rights for the "Create Notes" menu from USP_login and copies the
    /// first row's columns into the ViewState flags. When no row comes back, or the call throws,
    /// every flag is set to "False", so a failure denies access rather than granting it.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable hash = new Hashtable();
            DataTable dt = new DataTable();
            hash.Add("Identity", "CheckPermission");
            hash.Add("UserName", Session["UserName"]);
            hash.Add("Password", Session["Password"]);
            hash.Add("MenuName", "Create Notes");
            dt = obj.GetTable("USP_login", hash);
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
            hash = null;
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
    /// <summary>
    /// Fills ddlBranch with the user's branches for the session's financial year, showing ShortCode
    /// and using ID as the value. This list has no "Select" entry, so the first branch is selected
    /// by default.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable hash = new Hashtable();
            DataTable dt = new DataTable();
            hash.Add("Identity", "BindBranch");
            hash.Add("UserID", Session["Userid"].ToString());
            hash.Add("FY", Session["FY"].ToString());
            dt = obj.GetTable("Usp_MasterBindData", hash);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();
            obj = null;
            hash = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Lists classes for the branch currently selected in ddlBranch and puts a "Select" item with
    /// value "0" at the top. Any exception is swallowed, which leaves the dropdown as it was.
    /// </summary>
    private void BindClass(int BranchID)
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable hash = new Hashtable();
            DataTable dt = new DataTable();
            hash.Add("Identity", "mstBindClass");
            hash.Add("BranchID", ddlBranch.SelectedValue);
            dt = obj.GetTable("USP_masterBindData", hash);
            // The placeholder row is added to the returned table before binding, so index 0 is
            // always "Select"/0 and the real classes start at index 1.
            DataRow nrow = dt.NewRow();
            nrow["Class"] = "Select";
            nrow["ID"] = "0";
            dt.Rows.InsertAt(nrow, 0);
            ddlClass.DataSource = dt;
            ddlClass.DataTextField = "Class";
            ddlClass.DataValueField = "ID";
            ddlClass.DataBind();
            obj = null;
            hash = null;
            dt = null;
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Lists sections for the selected class and financial year, with the same "Select"/0 first
    /// entry and the same silent handling of errors as BindClass.
    /// </summary>
    private void BindSectionClassWise()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable hash = new Hashtable();
            DataTable dt = new DataTable();
            hash.Add("Identity", "SectionClassWise");
            hash.Add("ClassID", ddlClass.SelectedValue);
            hash.Add("FY", Session["FY"]);
            dt = obj.GetTable("Usp_MasterBindData", hash);
            DataRow nrow = dt.NewRow();
            nrow["Section"] = "Select";
            nrow["ID"] = "0";
            dt.Rows.InsertAt(nrow, 0);
            ddlSection.DataSource = dt;
            ddlSection.DataTextField = "Section";
            ddlSection.DataValueField = "ID";
            ddlSection.DataBind();
            obj = null;
            hash = null;
            dt = null;
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Lists subjects for the selected class and section. Because it reads both dropdowns, it has
    /// to run after those two hold their final values.
    /// </summary>
    private void BindSubjects()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable hash = new Hashtable();
            DataTable dt = new DataTable();
            hash.Add("Identity", "BindSubjectCS");
            hash.Add("ClassID", ddlClass.SelectedValue);
            hash.Add("SectionID", ddlSection.SelectedValue);
            hash.Add("FY", Session["FY"]);
            dt = obj.GetTable("Usp_MasterBindData", hash);
            DataRow nrow = dt.NewRow();
            nrow["SubjectName"] = "Select";
            nrow["ID"] = "0";
            dt.Rows.InsertAt(nrow, 0);
            ddlSubject.DataSource = dt;
            ddlSubject.DataTextField = "SubjectName";
            ddlSubject.DataValueField = "ID";
            ddlSubject.DataBind();
            obj = null;
            hash = null;
            dt = null;
        }
        catch (Exception)
        {
        }
    }
    
   

    /// <summary>
    /// Opens the popup form empty for a new upload, but only if the user has add rights. The light
    /// and fade elements are shown and hidden through their inline display style.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            reset();
            this.light.Style.Add("display", "block");
            this.fade.Style.Add("display", "block");
        }
        else
        {
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Handles the grid's row buttons, whose CommandArgument is the notes record ID. "Edites" loads
    /// the record into the popup, and "Deletes" removes it if UDELETE is "True".
    /// </summary>
    protected void grdEventShow_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            string ID = e.CommandArgument.ToString();
            ViewState["ID"] = ID;
            // Hides any message left from an earlier action before the popup opens over the grid.
            lblErrorMsg.Style.Add("display", "none");
            lblMsg.Style.Add("display", "none");
            this.light.Style.Add("display", "block");
            this.fade.Style.Add("display", "block");
            GetData(Convert.ToInt32(ID));
        }
        if (e.CommandName == "Deletes")
        {
            lblErrorMsg.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Loads one notes record into the popup in read-only form. Table 0 holds the header fields and
    /// table 1 holds the attached files listed in GridViewFiles.
    /// </summary>
    private void GetData(int ID)
    {
        // ddlBranch is rebound first so that the stored BranchID can be selected from its items.
        BindBranch();
        
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable hash = new Hashtable();
        DataSet ds = new DataSet();

        hash.Add("NotedID", ID);
        hash.Add("Identity", "GetData");
        ds = obj.GetDataset("Usp_mstUploadNotes", hash);
        if (ds.Tables[0].Rows.Count > 0)
        {
            // The order matters. Each Bind call reads the selection made just before it (branch,
            // then class, then section), so setting a value before its parent list is bound would
            // leave it unmatched.
            ddlBranch.SelectedValue = ds.Tables[0].Rows[0]["BranchID"].ToString();
            BindClass(0);
            ddlClass.SelectedValue = ds.Tables[0].Rows[0]["ClassID"].ToString();
            BindSectionClassWise();
            ddlSection.SelectedValue = ds.Tables[0].Rows[0]["SectionID"].ToString();
            BindSubjects();
            ddlSubject.SelectedValue = ds.Tables[0].Rows[0]["SubjectID"].ToString();
            txtTitle.Text = ds.Tables[0].Rows[0]["Titile"].ToString();
            txtUrl.Text = ds.Tables[0].Rows[0]["FileUrl"].ToString();
            GridViewFiles.DataSource = ds.Tables[1];
            GridViewFiles.DataBind();
        }
        btnUploadDocuments.Visible = false;
        // Locks the form with the HTML disabled attribute and ReadOnly, and hides the upload
        // button, so the record can only be viewed. reset removes these settings again.
        ddlBranch.Attributes.Add("disabled", "disabled");
        ddlClass.Attributes.Add("disabled", "disabled");
        ddlSection.Attributes.Add("disabled", "disabled");
        ddlSubject.Attributes.Add("disabled", "disabled");
        txtTitle.ReadOnly = true;
        obj = null;
        hash = null;
        ds = null;
    }

    /// <summary>
    /// Opens the file path stored in the clicked button's CommandArgument in a new browser tab by
    /// registering a startup script. JavaScriptStringEncode escapes the path so that quotes in it
    /// cannot end the string literal.
    /// </summary>
    protected void btnOpen_Click(object sender, EventArgs e)
    {
        // Get the button that raised the event
        Button btn = (Button)sender;

        // Get the CommandArgument (URL)
        string url = btn.CommandArgument;

        // Open the URL in a new tab using JavaScript
        string script = "window.open('" + HttpUtility.JavaScriptStringEncode(url) + "', '_blank');";

        // Register the script
        ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenNewTab", script, true);
    }


    /// <summary>
    /// Copies each row's NotesPath into its Open button's CommandArgument, which btnOpen_Click
    /// later reads. Header and footer rows are skipped because they have no data item.
    /// </summary>
    protected void GridViewFiles_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Button btn = (Button)e.Row.FindControl("btnOpen");
            if (btn != null)
            {
                // Bind NotesPath to CommandArgument
                btn.CommandArgument = DataBinder.Eval(e.Row.DataItem, "NotesPath").ToString();
            }
        }
    }










    /// <summary>
    /// Deletes a notes record through Usp_mstUploadNotes with the DeleteNotes identity, passing the
    /// current user ID along. A result above zero counts as success, and only then is the grid
    /// reloaded.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable hash = new Hashtable();
            hash.Add("NotedID", ID);
            hash.Add("Userid", Session["UserID"].ToString());
            hash.Add("Identity", "DeleteNotes");
            int res = obj.GetExecuteQuery("Usp_mstUploadNotes", hash);
            if (res > 0)
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                grdShowEventDetails();
            }
            else
            {
                lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            obj = null;
            hash = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Jumps to the page typed in txtPageNo. Blank and "0" are rejected with a message, and
    /// non-numeric text ends up in the catch block, whose exception message is shown.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // The page count assumes 10 rows per page. For example, CountRecord 23 gives 2.3,
                // rounded up to 3 pages, so page 3 is stored in PageNumber and page 4 is not.
                double PageSize = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double GetPageSize = Math.Ceiling(PageSize);
                if (GetPageSize >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblErrorMsg.Text = string.Empty;
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                }
                // grdShowEventDetails reads txtPageNo itself whenever it holds a value, so the
                // page it requests is the typed number whether or not PageNumber was updated
                // above.
                grdShowEventDetails();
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
    /// <summary>
    /// Hides the popup and clears both message labels so that nothing carries over to the next time
    /// it opens.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        this.light.Style.Add("display", "none");
        this.fade.Style.Add("display", "none");
        lblMsg.Text = string.Empty;
        lblErrorMsg.Text = string.Empty;
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Steps back one page but never below page 1.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            // txtPageNo is cleared so that grdShowEventDetails uses PageNumber from ViewState
            // instead of the typed value.
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
            grdShowEventDetails();
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Binds the main grid with one page of notes for the session's financial year. The page number
    /// comes from txtPageNo when it is filled, and from ViewState PageNumber otherwise.
    /// </summary>
    private void grdShowEventDetails()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable hash = new Hashtable();
            DataTable dt = new DataTable();
            hash.Add("FY", Session["FY"]);
            hash.Add("Identity", "GridBind");
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
                hash.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));      
            else
                hash.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            dt = obj.GetTable("Usp_mstUploadNotes", hash);
            if (dt.Rows.Count > 0)
            {
                grdEventShow.DataSource = dt;
                grdEventShow.DataBind();
                // The Count column of the first row holds the total number of records. It is shown
                // and kept in CountRecord for the Go and Next handlers.
                lblRecordCount.Text = dt.Rows[0]["Count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["Count"];
            }
            else
            {
                // An empty result is still bound so that the grid clears, and the total is reset
                // to 0.
                grdEventShow.DataSource = dt;
                grdEventShow.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            obj = null;
            hash = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Moves forward one page when CountRecord divided by the current page number, rounded up, is
    /// above 10. For example, 35 records on page 1 gives 35, so the page becomes 2. With 35 records
    /// on page 4 it gives 8.75, rounded up to 9, so the page stays 4.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblErrorMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double PageSize;
            PageSize = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double GetPageSize = Math.Ceiling(PageSize);
            if (GetPageSize > 10)
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
            grdShowEventDetails();
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Starts a search from page 1, clearing the typed page so that grdShowEventDetails uses that
    /// page.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        grdShowEventDetails();
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {

    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        reset();
    }

    /// <summary>
    /// Rebinds classes for the new branch, then subjects. The subject query uses whatever class and
    /// section are selected at that moment.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClass(Convert.ToInt32(ddlBranch.SelectedValue));
        BindSubjects();
    }

    /// <summary>
    /// A new class needs its own sections, and then subjects for the new class and the current
    /// section selection.
    /// </summary>
    protected void ddlClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSectionClassWise();
        BindSubjects();
    }

    protected void ddlSection_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSubjects();
    }

    protected void ddlSubject_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Saves a new notes record. It first checks add rights, then uploads any chosen files by FTP,
    /// then sends the form fields and the list of file paths to Usp_mstUploadNotes with the
    /// Set_Notes identity.
    /// </summary>
    protected void btnUploadDocuments_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"] == null || ViewState["UADD"].ToString() != "True")
        {
            lblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            return;
        }
        // Each row holds one uploaded file. Url is its FTP folder path with the random prefix, and
        // FileName is the last part of that path.
        DataTable myDataTable = new DataTable();
        myDataTable.TableName = "UDT_UploadNotes";
        myDataTable.Columns.Add("Url", typeof(string));
        myDataTable.Columns.Add("FileName", typeof(string));

        string myUrl = Request.Url.AbsoluteUri;
        Uri myUri = new Uri(myUrl);
        string myHost = myUri.Host;
        string myResult = myHost.Split('.')[0];

        //------------------From FTP-----------------
        List<HttpPostedFile> files = new List<HttpPostedFile>();

        // Files are only collected when the control has at least one file, so a record can be
        // saved with an empty file table and just a URL.
        if (FileUpload5.HasFile)
        {
            foreach (HttpPostedFile uploadedFile in FileUpload5.PostedFiles)
            {
                files.Add(uploadedFile);
            }
            List<string> lstFtp = FTPUpload("Phototype", files);
            foreach (string name in lstFtp)
            {
                myDataTable.Rows.Add(name, Path.GetFileName(name));
            }
        }
        //------------------------------------------

        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable hash = new Hashtable();
        hash.Add("Identity", "Set_Notes");
        hash.Add("UserID", Session["UserID"].ToString());
        hash.Add("ClassID", ddlClass.SelectedValue);
        hash.Add("SectionID", ddlSection.SelectedValue);
        hash.Add("SubjectID", ddlSubject.SelectedValue);
        hash.Add("FileUrl", txtUrl.Text);
        hash.Add("Title", txtTitle.Text);
        hash.Add("UDT_UploadNotes", myDataTable);
        hash.Add("FY", Session["FY"].ToString());
        int res = obj.GetExecuteQuery("Usp_mstUploadNotes", hash);
        // A result of zero or less is reported as an existing record. The popup and the grid stay
        // as they are either way.
        if (res > 0)
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Already Exists !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        obj = null;
        hash = null;
    }

    /// <summary>
    /// Uploads each posted file to the FTP server set by the FtpUrl, FtpUser and FtpPass settings.
    /// It returns the folder path plus the stored file name of each upload, in posting order,
    /// without the host part.
    /// </summary>
    protected List<string> FTPUpload(string Phototype, List<HttpPostedFile> files)
    {
        string myUrl = Request.Url.AbsoluteUri;
        Uri myUri = new Uri(myUrl);
        string myHost = myUri.Host;
        // The first dot-separated label of the request host names a subfolder. A host whose first
        // label is "abc" makes the folder FtpFolderDocOther + "/abc/".
        string myResult = myHost.Split('.')[0];

        var ftpHostUrl = System.Configuration.ConfigurationManager.AppSettings["FtpUrl"];
        var ftpUsername = System.Configuration.ConfigurationManager.AppSettings["FtpUser"];
        var ftpPassword = System.Configuration.ConfigurationManager.AppSettings["FtpPass"];
        var folder = System.Configuration.ConfigurationManager.AppSettings["FtpFolderDocOther"] + "/" + myResult + "/";

        string ftpHostName = ftpHostUrl;
        string ftpFolderPath = folder;
        List<string> lstimage = new List<string>();
        try
        {
            foreach (HttpPostedFile file in files)
            {
                // A 50-character random prefix is added to the original file name, so two uploads
                // with the same name get different stored names.
                string randomFilename = GetRandomAlphanumericString(50);
                string file_name = Path.GetFileName(file.FileName);
                using (Stream sourceStream = file.InputStream)
                {
                    FtpWebRequest fileReq = (FtpWebRequest)WebRequest.Create(ftpHostName + ftpFolderPath + randomFilename + file_name);

                    fileReq.Method = WebRequestMethods.Ftp.UploadFile;
                    fileReq.Credentials = new NetworkCredential(ftpUsername, ftpPassword);
                    fileReq.UsePassive = true;
                    fileReq.UseBinary = true;
                    fileReq.ServicePoint.ConnectionLimit = 5;

                    // The file bytes are written through the request stream, and the path is added
                    // to the list only after GetResponse returns with no error.
                    using (Stream targetStream = fileReq.GetRequestStream())
                    {
                        sourceStream.CopyTo(targetStream);
                    }

                    using (FtpWebResponse fileResp = (FtpWebResponse)fileReq.GetResponse())
                    {
                        lstimage.Add(ftpFolderPath + randomFilename + file_name);
                    }
                }
            }
            return lstimage;
        }
        catch (WebException ex)
        {
            FtpWebResponse errorResponse = ex.Response as FtpWebResponse;
            throw new Exception(errorResponse != null ? errorResponse.StatusDescription : ex.Message);
        }
    }

    /// <summary>
    /// Copies input to output in chunks the size of the caller's buffer until Read returns 0. The
    /// buffer is only used as scratch space, and its starting contents do not matter.
    /// </summary>
    public static void CopyStream(Stream input, Stream output, byte[] filelenght)
    {
        byte[] buffer = filelenght;
        int read;
        while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
        {
            output.Write(buffer, 0, read);
        }
    }

    /// <summary>
    /// Builds a random string of the given length from the 62 ASCII letters and digits.
    /// </summary>
    public static string GetRandomAlphanumericString(int length)
    {
        const string alphanumericCharacters =
            "ABCDEFGHIJKLMNOPQRSTUVWXYZ" +
            "abcdefghijklmnopqrstuvwxyz" +
            "0123456789";
        return GetRandomString(length, alphanumericCharacters);
    }

    /// <summary>
    /// Makes a random string from the distinct characters of characterSet, using a cryptographic
    /// random source. Duplicate characters are removed first, so each one has the same weight.
    /// </summary>
    public static string GetRandomString(int length, IEnumerable<char> characterSet)
    {
        if (length < 0)
            throw new ArgumentException("length must not be negative", "length");
        // Each character needs 8 random bytes, so this limit keeps length * 8 inside the range of
        // an int.
        if (length > int.MaxValue / 8) // 250 million chars ought to be enough for anybody
            throw new ArgumentException("length is too big", "length");
        if (characterSet == null)
            throw new ArgumentNullException("characterSet");
        char[] characterArray = characterSet.Distinct().ToArray();
        if (characterArray.Length == 0)
            throw new ArgumentException("characterSet must not be empty", "characterSet");

        byte[] bytes = new byte[length * 8];
        using (RNGCryptoServiceProvider engine = new RNGCryptoServiceProvider())
        {
            engine.GetBytes(bytes);
        }

        char[] result = new char[length];
        for (int i = 0; i < length; i++)
        {
            // Each character comes from 8 random bytes read as a ulong and reduced modulo the set
            // size. With 62 characters, a value of 125 picks index 125 % 62 = 1.
            ulong value = BitConverter.ToUInt64(bytes, i * 8);
            result[i] = characterArray[value % (uint)characterArray.Length];
        }
        return new string(result);
    }
    
    /// <summary>
    /// Returns the popup form to its editable, empty state. It reverses the locking done in
    /// GetData, clears all selections and text, and empties the file list.
    /// </summary>
    public void reset()
    {
        btnUploadDocuments.Visible = true;
        ddlBranch.Attributes.Remove("disabled");
        ddlClass.Attributes.Remove("disabled");
        ddlSection.Attributes.Remove("disabled");
        ddlSubject.Attributes.Remove("disabled");
        txtTitle.ReadOnly = false;
        // SelectedIndex -1 clears the selection, so each list falls back to its first item, which
        // is the "Select" entry for class, section and subject.
        ddlBranch.SelectedIndex = -1;
        ddlClass.SelectedIndex = -1;
        ddlSection.SelectedIndex = -1;
        ddlSubject.SelectedIndex = -1;
        txtTitle.Text = string.Empty;
        txtUrl.Text = string.Empty;
        GridViewFiles.DataSource = null;
        GridViewFiles.DataBind();
        btnUploadDocuments.Text = "Save";
    }
}
