/*
 * Code-behind for a page that lists reserved library books in a paged grid and lets a user edit a
 * reservation or delete a book record through a popup. Every data access goes through
 * SmsServicesClient, passing a Hashtable whose "Identity" entry selects the branch of a stored
 * procedure (mostly USP_libMstBook). Page_Load gates the page on session values and fills the
 * permission flags UADD, UDELETE, UEDIT, UPRINT and UVIEW in ViewState as the strings "True" or
 * "False"; later handlers read those flags. Paging state lives in ViewState: "PageNumber" is the
 * current page and "CountRecord" is the total count from the last bind, which the Next and Go
 * handlers read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using WebService;

public partial class Library_ReserveBook : System.Web.UI.Page
{
    private string TableName;
    /// <summary>
    /// Rows requested per page; it is sent as PageSize when binding and is the divisor when
    /// btnGo_Click works out the last page.
    /// </summary>
    private int pageSize = 10;
    private double count;

    /// <summary>
    /// Typed access to the profile of the current request, cast to the default profile class.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    /// <summary>
    /// Returns the HttpApplication that is handling the current request.
    /// </summary>
    protected global::System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Both UserID and FY must be in session; if either is missing the user goes back to the
        // login page. Redirect with endResponse true ends the request, so the return statements
        // after it are not reached in practice.
        if (Session["UserID"] != null)
        {
            if (Session["FY"] != null)
            {
                // Flags and the first page are set only on the first load; on postbacks they come
                // back from ViewState.
                if (!IsPostBack)
                {
                    ViewState["PageNumber"] = 1;

                    // Assumes UserType is set whenever UserID is, since ToString is called on it
                    // directly. Any type other than ADMIN or USER gets no flags and no data bound.
                    if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                    {
                        ViewState["UADD"] = "True";
                        ViewState["UDELETE"] = "True";
                        ViewState["UEDIT"] = "True";
                        ViewState["UPRINT"] = "True";
                        ViewState["UVIEW"] = "True";
                        AllContent.Visible = true;
                        // Both binds write to the same grid and to CountRecord, so the later call
                        // decides what is shown. For admins that is the paged search bind; for
                        // users below it is the unpaged GridViewBookReserved.
                        GridViewBookReserved();
                        SearchGridNBind();

                    }
                    else if (Session["UserType"].ToString().ToUpper() == "USER")
                    {
                        // Users get their flags from the service; the grid is bound only if the
                        // view flag comes back as "True".
                        CheckPermission();
                        if (ViewState["UVIEW"].ToString() == "True")
                        {
                            AllContent.Visible = true;
                            SearchGridNBind();
                            GridViewBookReserved();
                        }
                        else
                        {
                            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                    }


                }
                // Runs on every request that passes the session checks, so the search box keeps
                // focus after each postback.
                txtSearch.Focus();

            }
            else
            {
                Response.Redirect("~/Login.aspx", true);
                return;
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
            return;
        }
    }

    //--check UserPermission
    private void CheckPermission()
    {
        // Asks USP_login for this user's rights on the "Add Books" menu, sending the session
        // credentials. The first returned row supplies all five flags as strings; later checks
        // compare them with "True".
        try
        {
            WebService.SmsServicesClient objservice = new WebService.SmsServicesClient();
            System.Collections.Hashtable hst = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            hst.Add("Identity", "CheckPermission");
            hst.Add("UserName", Session["UserName"]);
            hst.Add("Password", Session["Password"]);
            hst.Add("MenuName", "Add Books");
            dt = objservice.GetTable("USP_login", hst);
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
                // No matching row means no rights: every flag is "False", so the page content
                // stays hidden for a USER.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            objservice = null;
            hst = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // A service failure also denies everything, and the message is shown in lblShowMsg.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblShowMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Binds one page of reserved books filtered by the title and co-author search boxes. The
    /// stored procedure is expected to put the total match count in a "count" column on each row;
    /// the first row's value becomes CountRecord, which drives the Next and Go paging checks. An
    /// empty result binds the empty table and sets the count to 0.
    /// </summary>
    private void BindgrdAddBook()
    {
        try
        {
            WebService.SmsServicesClient objservice = new WebService.SmsServicesClient();
            System.Collections.Hashtable hst = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            hst.Add("Identity", "GridBindReserved");
            hst.Add("search", txtSearch.Text.Trim());
            hst.Add("CoAuthors", txtSearchAuth.Text.Trim());
            hst.Add("PageNumber", ViewState["PageNumber"]);
            hst.Add("PageSize", pageSize);
            hst.Add("Status", "");
            dt = objservice.GetTable("USP_libMstBook", hst);
            if (dt.Rows.Count > 0)
            {
                GridViewBookReserve.DataSource = dt;
                GridViewBookReserve.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                GridViewBookReserve.DataSource = dt;
                GridViewBookReserve.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            objservice = null;
            hst = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }

    protected void grdAddBook_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // "Edites" opens the popup (light and fade layers) and loads the chosen record; no
        // permission is checked here, since btnSave_Click checks add/edit rights when saving. The
        // record id is also kept in ViewState["ID"].
        if (e.CommandName == "Edites")
        {
            lblGridMsg.Style.Add("display", "none");
            lblMessage.Style.Add("display", "none");

            string ID = (e.CommandArgument).ToString();
            ViewState["ID"] = ID;


            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            // CommandArgument must hold an integer id, or Convert.ToInt32 throws; nothing in this
            // handler catches that.
            GetData(Convert.ToInt32(ID));



        }
        if (e.CommandName == "Deletes")
        {
            // Delete runs only when the UDELETE flag is exactly "True"; otherwise a denial popup
            // is shown in the grid message label.
            if (ViewState["UDELETE"].ToString() == "True")
            {
                lblGridMsg.Style.Add("display", "block");
                string ID = (e.CommandArgument).ToString();

                Delete(Convert.ToInt32(ID));
            }
            else {
                lblGridMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>"
           + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }

    }
    /// <summary>
    /// Asks USP_libMstBook to delete the book with the given id and reports the outcome through
    /// lblGridMsg. A result greater than 0 counts as success. The grid is not rebound here, so it
    /// keeps its current rows until a later bind. Service exceptions are not caught in this method.
    /// </summary>
    private void Delete(int id)
    {
        WebService.SmsServicesClient objservice = new WebService.SmsServicesClient();
        System.Collections.Hashtable hst = new System.Collections.Hashtable();
        DataTable dt = new DataTable();
        hst.Add("ID", id);
        hst.Add("Identity", "Delete");
        int Result = objservice.GetExecuteQuery("USP_libMstBook", hst);
        if (Result > 0)
        {
            lblGridMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4>"
           + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

        }
        else
        {
            lblGridMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted !!</h4>"
           + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        objservice = null;
        hst = null;
    }
    /// <summary>
    /// Hides the popup layers and clears and hides every message label.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMessage.Text = string.Empty;
        lblShowMsg.Text = string.Empty;
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }

    //popup close
    protected void btnReset_Click(object sender, EventArgs e)
    {
        // Hides the message labels only; the grid and popup fields are left as they are.
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }
    private void SearchGridNBind()
    {
        // Thin wrapper so search and first-load code share one entry point into the paged bind.
        this.BindgrdAddBook();
    }

    //--------------Pagination code----------------------------
    protected void btnPrev_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        try
        {
            // Moves back only while past page 1, so the page number never drops below 1.
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                this.BindgrdAddBook();
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }

    protected void btnNext_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        try
        {
            // Clears the Go-to-page box so a stale page number is not reused after moving forward.
            txtPageNoGo.Text = string.Empty;

            // Divides the total count by the current page number and moves on only while the
            // rounded result is above the literal 10. Example: with 35 records, page 1 gives 35
            // and page 3 gives 11.67 rounded to 12, both moving forward; page 4 gives 8.75 rounded
            // to 9, so the page stays at 4.
            double recordsPerPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);
            if (roundedRecordsPerPage > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                this.BindgrdAddBook();
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    protected void btnGo_Click(object sender, EventArgs e)
    {
        try
        {
            lblGridMsg.Text = string.Empty;
            lblGridMsg.Style.Add("display", "block");
            // Blank text and a literal "0" are rejected with a message. Text that is not a number
            // makes Convert.ToInt32 throw, and the catch shows the exception message in
            // lblGridMsg.
            if (txtPageNoGo.Text != null && txtPageNoGo.Text != string.Empty && txtPageNoGo.Text != "" && txtPageNoGo.Text != "0")
            {
                // Last page is the total count divided by pageSize, rounded up: 35 records give
                // 3.5, so 4 pages. Asking for page 5 then does nothing, with no message.
                double pages = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(pageSize);
                double count = Math.Ceiling(pages);
                if (count >= Convert.ToInt32(txtPageNoGo.Text))
                {
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNoGo.Text);
                    this.BindgrdAddBook();
                }
            }
            else
            {
                lblGridMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4>"
           + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
        }
        catch (Exception ex)
        {
            lblGridMsg.Text = ex.Message;
        }
    }
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        // A new search starts again at page 1, so a filter with fewer pages cannot leave the grid
        // on a page past its end.
        ViewState["PageNumber"] = 1;
        SearchGridNBind();
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }

    //bind Dataset to dropdown
    [System.Web.Services.WebMethod(EnableSession = true)]
    public static BookTitle[] BindDatatoDropdown()
    {
        // Page method called from client script; it returns every row of the "Title" list from
        // USP_libMstDDLBinds as ID and FullName pairs. An empty result gives an empty array. The
        // ID column must hold an integer, since its string form is parsed with Convert.ToInt32.
        List<BookTitle> data = new List<BookTitle>();
        WebService.SmsServicesClient objservice = new WebService.SmsServicesClient();
        DataTable dt = new DataTable();
        System.Collections.Hashtable hst = new System.Collections.Hashtable();
        hst.Add("Identity", "mstDDLBind");
        hst.Add("TableName", "Title");
        dt = objservice.GetTable("USP_libMstDDLBinds", hst);

        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                BookTitle fltn = new BookTitle();

                fltn.ID = Convert.ToInt32(dt.Rows[i]["ID"].ToString());

                fltn.FullName = dt.Rows[i]["FullName"].ToString();
                data.Add(fltn);
            }
        }
        return data.ToArray();
    }
    /// <summary>
    /// Plain carrier for one dropdown entry, returned by BindDatatoDropdown.
    /// </summary>
    public class BookTitle
    {
        public int ID { get; set; }

        public string FullName { get; set; }
    }

    protected void rbIssue_CheckedChanged(object sender, EventArgs e)
    {
        // This handler and the radio and author-dropdown handlers after it only hide the message
        // labels; none of them rebinds the grid.
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }
    protected void rbScrap_CheckedChanged(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }
    protected void rbLost_CheckedChanged(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }
    protected void rbAll_CheckedChanged(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }
    protected void rbAvail_CheckedChanged(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }
    protected void DDLAuthor_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }
    protected void txtSearch_TextChanged(object sender, EventArgs e)
    {
        // The page is reset to 1 on every text change, but the grid is rebound only when the
        // untrimmed text has at least 6 characters; shorter text leaves the old rows shown until
        // the search button is used.
        ViewState["PageNumber"] = 1;
        if (txtSearch.Text.Length > 5)
        {
            SearchGridNBind();
            lblContentMessage.Style.Add("display", "none");
            lblGridMsg.Style.Add("display", "none");
            lblMessage.Style.Add("display", "none");
            lblMessage.Style.Add("display", "none");
        }
    }

    //save popup form
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The message label is made visible first so that the denial, result and error messages
        // all show.
        lblMessage.Style.Add("display", "block");

        try
        {
            // Passes when either the add or the edit flag is "True". The save then runs only if
            // the button reads "Save"; with any other text the handler does nothing further.
            if (Convert.ToString(ViewState["UADD"]) != "True" && Convert.ToString(ViewState["UEDIT"]) != "True")
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>"
           + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else if (btnSave.Text == "Save")
            {
                WebService.SmsServicesClient objservice = new WebService.SmsServicesClient();
                System.Collections.Hashtable hst = new System.Collections.Hashtable();
                // Sends the "TeacherReserve" action for the record whose id GetData placed in
                // txtID, with the date, remarks and the availability dropdown value in "Cancel".
                hst.Add("Identity", "TeacherReserve");
                hst.Add("AvailableDate", txtAvailableDate.Text.Trim());
                hst.Add("Remarks", txtRemarks1.Text.Trim());
                hst.Add("Cancel", ddlAvailable.SelectedValue);
                hst.Add("ID", txtID.Text.Trim());
                int Result = objservice.GetExecuteQuery("USP_libMstBook", hst);
                // A positive row count means success and the paged grid is rebound. Zero is
                // reported as the book already being reserved.
                if (Result > 0)
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4>"
            + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                    BindgrdAddBook();
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Book Already Reserved !!</h4>"
           + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                objservice = null;
                hst = null;

            }
        }
        catch (Exception ex)
        {
            lblMessage.ForeColor = System.Drawing.Color.Red;
            lblMessage.Text = ex.Message;
        }
    }
    protected void ddlAvailable_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        // A value of 0 shows the available-date field and its label; any other value hides both.
        // The dropdown values must be integers, since the conversion here is not guarded.
        if (Convert.ToInt32(ddlAvailable.SelectedValue) == 0)
        {
            txtAvailableDate.Visible = true;
            lblAvailableDate.Visible = true;
            ddlAvailable.SelectedValue = "0";
        }
        else
        {
            txtAvailableDate.Visible = false;
            lblAvailableDate.Visible = false;
        }
    }

    /// <summary>
    /// Binds the grid from the "GridViewBookShow" branch, which takes no search text or paging
    /// parameters, and stores the first row's "count" as CountRecord. An empty result binds null
    /// and sets the count to 0. Exceptions are caught and ignored, so a failure leaves the grid and
    /// count as they were, with no message.
    /// </summary>
    private void GridViewBookReserved()
    {
        try
        {
            WebService.SmsServicesClient objservice = new WebService.SmsServicesClient();
            System.Collections.Hashtable hst = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
           
            hst.Add("Identity", "GridViewBookShow");
            dt = objservice.GetTable("USP_libMstBook", hst);
            if (dt.Rows.Count > 0)
            {
                GridViewBookReserve.DataSource = dt;
                GridViewBookReserve.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                GridViewBookReserve.DataSource = null;
                GridViewBookReserve.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            objservice = null;
            hst = null;
            dt = null;
        }
        catch (Exception)
        {
            
        }
    }
    //for pageload popup form
    private void GetData(int id)
    {
        // Loads one book record into the popup for the given id.
        try
        {
            WebService.SmsServicesClient objservice = new WebService.SmsServicesClient();
            System.Collections.Hashtable hst = new System.Collections.Hashtable();
            DataTable dt = new DataTable();
            hst.Add("ID", id);
            hst.Add("Identity", "GetDataBookRecord");
            dt = objservice.GetTable("USP_libMstBook", hst);
            // Popup fields are cleared before filling, so values from a previously opened record
            // do not carry over when the new record is missing or has empty columns.
            txtBookname.Text = string.Empty;
            txtAuthor.Text = string.Empty;
            txtPublisher.Text = string.Empty;
            txtID.Text = string.Empty;
            txtAvailableDate.Text = string.Empty;
            txtRemarks1.Text = string.Empty;
            if (dt.Rows.Count > 0)
            {
                // DataRow values that are DBNull turn into an empty string through ToString, so
                // null columns leave the matching field blank. A missing column name throws, and
                // the catch reports it.
                if (dt.Rows[0]["BookName"].ToString() != null && dt.Rows[0]["BookName"].ToString() != "")
                {
                    txtBookname.Text = dt.Rows[0]["BookName"].ToString();
                }
                if (dt.Rows[0]["AuthorName"].ToString() != null && dt.Rows[0]["AuthorName"].ToString() != "")
                {
                    txtAuthor.Text = dt.Rows[0]["AuthorName"].ToString();
                }
                if (dt.Rows[0]["PublisherName"].ToString() != null && dt.Rows[0]["PublisherName"].ToString() != "")
                {
                    txtPublisher.Text = dt.Rows[0]["PublisherName"].ToString();
                }
                if (dt.Rows[0]["id"].ToString() != null && dt.Rows[0]["id"].ToString() != "")
                {
                    // The id placed here is what btnSave_Click later sends as "ID".
                    txtID.Text = dt.Rows[0]["id"].ToString();
                }
                if (dt.Rows[0]["AvailableDate"].ToString() != null && dt.Rows[0]["AvailableDate"].ToString() != "")
                {
                    txtAvailableDate.Text = dt.Rows[0]["AvailableDate"].ToString();
                }
                if (dt.Rows[0]["Remarks"].ToString() != null && dt.Rows[0]["Remarks"].ToString() != "")
                {
                    txtRemarks1.Text = dt.Rows[0]["Remarks"].ToString();
                }
            }
            objservice = null;
            hst = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // Shows the full exception text, including the stack trace, rather than only the
            // message used elsewhere on this page.
            lblShowMsg.Text = ex.ToString();
        }
    }
}
