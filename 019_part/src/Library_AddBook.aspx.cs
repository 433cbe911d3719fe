/*
 * Code-behind for a library page that lists books in a paged, searchable grid and lets a permitted
 * user open one book in a popup or delete it. Every data call goes through
 * WebService.SmsServicesClient, which is given a stored procedure name and a Hashtable of named
 * values; most calls use USP_libMstBook, with the Identity entry choosing the action. Page_Load
 * requires UserID and FY in session. On the first request it sets the UADD, UDELETE, UEDIT, UPRINT
 * and UVIEW flags in ViewState (all True for ADMIN, from CheckPermission for USER), then binds the
 * grid and the type filter. ViewState also holds PageNumber, which the Prev, Next, Go and search
 * handlers change, and CountRecord, which each grid bind rewrites and Next and Go read.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
public partial class Library_AddBook : System.Web.UI.Page
{
    private String TableName;

    /// <summary>
    /// Entry point for every request: it checks the session, sets permissions and binds the data on
    /// the first load, and puts the cursor in the search box.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        // If UserID or FY is missing, the user is sent to the login page; Response.Redirect with
        // true ends the request, so nothing below runs.
        if (Session["UserID"] != null)
        {
            if (Session["FY"] != null)
            {
                // Permissions and bindings are set up only on the first request; on postbacks they
                // come back from ViewState and the controls' own state.
                if (!IsPostBack)
                {
                    // Paging starts at page 1, and BindgrdAddBook sends this value to the
                    // procedure.
                    ViewState["PageNumber"] = 1;
                    // UserType is upper-cased before the compare, so "admin" and "Admin" both
                    // match. A type that is neither ADMIN nor USER sets no flags and binds
                    // nothing.
                    if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                    {
                        // Flags are stored as the strings "True" and "False", and later checks
                        // compare those strings exactly.
                        this.ViewState["UADD"] = "True";
                        this.ViewState["UDELETE"] = "True";
                        this.ViewState["UEDIT"] = "True";
                        this.ViewState["UPRINT"] = "True";
                        this.ViewState["UVIEW"] = "True";

                        AllContent.Visible = true;
                        // The grid is bound before ddltypesearch is filled, so this first query
                        // sends the TypeID that the still-empty dropdown reports.
                        BindgrdAddBook();
                        BindDDLTypeSearch();
                        SearchGridNBind();
                    }
                    else if (Session["UserType"].ToString().ToUpper() == "USER")
                    {
                        // CheckPermission must run before UVIEW is read, because for USER it is
                        // the only code that writes that key; it writes all five flags on every
                        // path.
                        CheckPermission();
                        if (this.ViewState["UVIEW"].ToString() == "True")
                        {
                            AllContent.Visible = true;
                            BindgrdAddBook();
                            BindDDLTypeSearch();
                            SearchGridNBind();
                        }
                        else
                        {
                            // Without view rights, only the denial popup is written; the grid and
                            // the filters stay unbound.
                            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                    }
                }
                // Runs on every request that passes the session checks, including postbacks.
                txtSearch.Focus();
            }
            else
            {
                Response.Redirect("~/Login.aspx", true);
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }
    // Check user's Permission for Particular page
    private void CheckPermission()
    {
        // Reads this user's rights for the "Add Books" menu from USP_login, using the user name
        // and password held in session, and copies the first returned row's five flags into
        // ViewState.
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Add Books");
            dt = objService.GetTable("USP_login", ht);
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
                // No row means there is no permission entry for this menu, so every right is
                // denied.
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }
            objService = null; ht = null; dt = null;
        }
        catch (Exception ex)
        {
            // If the call fails, every right is denied and the error text goes to lblShowMsg, so a
            // USER then sees the denial message.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblShowMsg.Text = (ex.Message);
        }
    }
    #region########## View ##########
    /// <summary>
    /// Fetches one page of books that match the search text, co-author text and selected type,
    /// binds it to grdAddBook, and records the total match count.
    /// </summary>
    private void BindgrdAddBook()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "GridBind");
            // Filter text is trimmed. PageNumber and PageSize let the procedure return only the
            // rows of the current page.
            ht.Add("search", txtSearch.Text.Trim());

            ht.Add("CoAuthors", txtSearchAuth.Text.Trim());
            ht.Add("TypeID", ddltypesearch.SelectedValue);
            ht.Add("PageNumber", ViewState["PageNumber"]);
            ht.Add("PageSize", pageSize);
            // Status is always sent as an empty string.
            ht.Add("Status", "");
            dt = objService.GetTable("USP_libMstBook", ht);
            if (dt.Rows.Count > 0)
            {
                grdAddBook.DataSource = dt;
                grdAddBook.DataBind();
                // The first row's count column holds the total number of matches across all pages,
                // not the rows on this page. For example, 25 matches with pageSize 10 means 3
                // pages. btnNext and btnGo read it from CountRecord.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // The empty table is still bound, so the grid drops the rows from the previous
                // query, and the count becomes 0.
                grdAddBook.DataSource = dt;
                grdAddBook.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }

            objService = null; ht = null; dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = (ex.Message);
        }
    }
    /// <summary>
    /// Pre-fills txtBookCode and txtAccessNo with the values the BookCodeIncreament action returns
    /// for a new book.
    /// </summary>
    private void FillBookCode()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();
            ht.Add("Identity", "BookCodeIncreament");

            // The dataset must hold at least two tables: the first with BookCode and the second
            // with AccessNO. If there are fewer, indexing throws, and the catch below shows the
            // message in lblMessage.
            ds = objService.GetDataset("USP_libMstBook", ht);

            if (ds.Tables[0].Rows.Count > 0)
            {
                // A DBNull code is replaced with "1".
                if (ds.Tables[0].Rows[0]["BookCode"] != null && ds.Tables[0].Rows[0]["BookCode"] != DBNull.Value)
                {
                    txtBookCode.Text = ds.Tables[0].Rows[0]["BookCode"].ToString();
                }
                else if (ds.Tables[0].Rows[0]["BookCode"] == DBNull.Value)
                {
                    txtBookCode.Text = "1";
                }
                else if (txtBookCode.Text == null)
                {
                    txtBookCode.Text = "1";
                }
            }
            // The access number follows the same rule as the book code, read from the second
            // table.
            if (ds.Tables[1].Rows.Count > 0)
            {
                if (ds.Tables[1].Rows[0]["AccessNO"] != null && ds.Tables[1].Rows[0]["AccessNO"] != DBNull.Value)
                {
                    txtAccessNo.Text = ds.Tables[1].Rows[0]["AccessNO"].ToString();
                }
                else if (ds.Tables[1].Rows[0]["AccessNO"] == DBNull.Value)
                {
                    txtAccessNo.Text = "1";
                }
                else if (txtAccessNo.Text == null)
                {
                    txtAccessNo.Text = "1";
                }
            }
            objService = null; ht = null; ds = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Handles the grid's row buttons; CommandArgument carries the row's book ID, and
    /// Convert.ToInt32 throws if it is not numeric.
    /// </summary>
    protected void grdAddBook_RowCommand(object sender, GridViewCommandEventArgs e)
    {

        // "Edites" hides leftover messages, keeps the ID in ViewState["ID"], opens the popup by
        // showing the light and fade panels, and loads the record into it.
        if (e.CommandName == "Edites")
        {
            lblGridMsg.Style.Add("display", "none");

            lblMessage.Style.Add("display", "none");
            string edit = e.CommandArgument.ToString();
            ViewState["ID"] = edit;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            GetData(Convert.ToInt32(edit));
        }

        // "Deletes" runs only when UDELETE is exactly "True", as set on the first request.
        // Otherwise a denial popup is written into lblGridMsg.
        if (e.CommandName == "Deletes")
        {
            if (this.ViewState["UDELETE"].ToString() == "True")
            {
                lblGridMsg.Style.Add("display", "block");
                string del = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(del));
                BindgrdAddBook();
            }
            else
            {
                lblGridMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Loads one book by ID into the popup's fields and reveals the fields that only appear when
    /// editing.
    /// </summary>
    private void GetData(int id)
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("ID", id);
            ht.Add("Identity", "GetData");

            dt = objService.GetTable("USP_libMstBook", ht);

            if (dt.Rows.Count > 0)
            {
                // Each line copies a column only when its text is non-empty. DBNull.ToString()
                // returns an empty string, so a null column leaves whatever text the control
                // already had.
                if (dt.Rows[0]["BookCode"].ToString() != null && dt.Rows[0]["BookCode"].ToString() != "") { txtBookCode.Text = dt.Rows[0]["BookCode"].ToString(); }
                if (dt.Rows[0]["AccessNO"].ToString() != null && dt.Rows[0]["AccessNO"].ToString() != "") { txtAccessNo.Text = dt.Rows[0]["AccessNO"].ToString(); }
                if (dt.Rows[0]["BarCodeNo"].ToString() != null && dt.Rows[0]["BarCodeNo"].ToString() != "") { txtBarCode.Text = dt.Rows[0]["BarCodeNo"].ToString(); }
                // For lookup fields, the ID column decides whether to fill the control, but the
                // control gets the matching name column. For example, a non-empty BookTitleID puts
                // BookTitle into DDLTitle.
                if (dt.Rows[0]["BookTitleID"].ToString() != null && dt.Rows[0]["BookTitleID"].ToString() != "") { DDLTitle.Text = dt.Rows[0]["BookTitle"].ToString(); }
                if (dt.Rows[0]["TypeID"].ToString() != null && dt.Rows[0]["TypeID"].ToString() != "") { DDLType.Text = dt.Rows[0]["TypeName"].ToString(); }
                if (dt.Rows[0]["CategoryID"].ToString() != null && dt.Rows[0]["CategoryID"].ToString() != "") { DDLCategory.Text = dt.Rows[0]["CategoryName"].ToString(); }
                if (dt.Rows[0]["SubjectD"].ToString() != null && dt.Rows[0]["SubjectD"].ToString() != "") { DDLSubject.Text = dt.Rows[0]["SubjectName"].ToString(); }
                if (dt.Rows[0]["LanguageID"].ToString() != null && dt.Rows[0]["LanguageID"].ToString() != "") { DDLLanguage.Text = dt.Rows[0]["LanguageName"].ToString(); }
                if (dt.Rows[0]["PublisherID"].ToString() != null && dt.Rows[0]["PublisherID"].ToString() != "") { DDLPublisher.Text = dt.Rows[0]["PublisherName"].ToString(); }
                if (dt.Rows[0]["EditionID"].ToString() != null && dt.Rows[0]["EditionID"].ToString() != "") { DDLEdition.Text = dt.Rows[0]["Edition"].ToString(); }
                if (dt.Rows[0]["AuthorID"].ToString() != null && dt.Rows[0]["AuthorID"].ToString() != "") { DDLAuthor.Text = dt.Rows[0]["AuthorName"].ToString(); }
                if (dt.Rows[0]["CoAuthors"].ToString() != null && dt.Rows[0]["CoAuthors"].ToString() != "") { txtCoAuthors.Text = dt.Rows[0]["CoAuthors"].ToString(); }
                if (dt.Rows[0]["ISBN"].ToString() != null && dt.Rows[0]["ISBN"].ToString() != "") { txtISBNNo.Text = dt.Rows[0]["ISBN"].ToString(); }
                if (dt.Rows[0]["PublishYear"].ToString() != null && dt.Rows[0]["PublishYear"].ToString() != "") { txtpublished.Text = dt.Rows[0]["PublishYear"].ToString(); }
                if (dt.Rows[0]["NoOfPages"].ToString() != null && dt.Rows[0]["NoOfPages"].ToString() != "") { txtPageno.Text = dt.Rows[0]["NoOfPages"].ToString(); }
                if (dt.Rows[0]["RackID"].ToString() != null && dt.Rows[0]["RackID"].ToString() != "") { DDLRack.Text = dt.Rows[0]["RackName"].ToString(); }
                if (dt.Rows[0]["PurchaseDate"].ToString() != null && dt.Rows[0]["PurchaseDate"].ToString() != "") { txtPurchaseDate.Text = dt.Rows[0]["PurchaseDate"].ToString(); }
                if (dt.Rows[0]["PurchaseRate"].ToString() != null && dt.Rows[0]["PurchaseRate"].ToString() != "") { txtPurchaseRate.Text = dt.Rows[0]["PurchaseRate"].ToString(); }
                if (dt.Rows[0]["Issuable"].ToString() != null && dt.Rows[0]["Issuable"].ToString() != "") { DDLIssuable.Text = dt.Rows[0]["Issuable"].ToString(); }
                if (dt.Rows[0]["RecdCDWithBook"].ToString() != null && dt.Rows[0]["RecdCDWithBook"].ToString() != "") { DDLWithCd.Text = dt.Rows[0]["RecdCDWithBook"].ToString(); }
                if (dt.Rows[0]["Reference"].ToString() != null && dt.Rows[0]["Reference"].ToString() != "") { DDLReference.Text = dt.Rows[0]["Reference"].ToString(); }
                if (dt.Rows[0]["SourceID"].ToString() != null && dt.Rows[0]["SourceID"].ToString() != "") { DDLSource.Text = dt.Rows[0]["SourceName"].ToString(); }
                if (dt.Rows[0]["Volume"].ToString() != null && dt.Rows[0]["Volume"].ToString() != "") { DDLVolume.Text = dt.Rows[0]["VolumeName"].ToString(); }
                if (dt.Rows[0]["BookYear"].ToString() != null && dt.Rows[0]["BookYear"].ToString() != "") { txtBookYear.Text = dt.Rows[0]["BookYear"].ToString(); }
                if (dt.Rows[0]["BillNo"].ToString() != null && dt.Rows[0]["BillNo"].ToString() != "") { txtBillNo.Text = dt.Rows[0]["BillNo"].ToString(); }
                if (dt.Rows[0]["Remarks"].ToString() != null && dt.Rows[0]["Remarks"].ToString() != "") { txtRemarks.Text = dt.Rows[0]["Remarks"].ToString(); }
                if (dt.Rows[0]["ClassNo"].ToString() != null && dt.Rows[0]["ClassNo"].ToString() != "") { txtClassNo.Text = dt.Rows[0]["ClassNo"].ToString(); }

                if (dt.Rows[0]["Status"].ToString() != null && dt.Rows[0]["Status"].ToString() != "") { DDLStatus.Text = dt.Rows[0]["Status"].ToString(); }
                if (dt.Rows[0]["LostBy"].ToString() != null && dt.Rows[0]["LostBy"].ToString() != "") { txtLost.Text = dt.Rows[0]["LostBy"].ToString(); }
                if (dt.Rows[0]["ScrapDate"].ToString() != null && dt.Rows[0]["ScrapDate"].ToString() != "") { txtScrapDate.Text = dt.Rows[0]["ScrapDate"].ToString(); }

                // Status, scrap date, lost-by and remarks are shown here; Reset hides them again.
                lblStatus.Visible = true; DDLStatus.Visible = true;
                lblScrapdate.Visible = true; txtScrapDate.Visible = true;
                lblLost.Visible = true; txtLost.Visible = true;
                lblRemarks.Visible = true; txtRemarks.Visible = true;
            }


            objService = null; ht = null; dt = null;
        }
        catch (Exception ex)
        {
            // Shows the full exception text, including the stack trace, not just the message.
            lblShowMsg.Text = (ex.ToString());
        }
    }
    /// <summary>
    /// Deletes one book by ID through USP_libMstBook and writes a success or failure popup into
    /// lblGridMsg. This method has no try/catch, so a service error propagates to the caller.
    /// </summary>
    private void Delete(int id)
    {
        WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();

        ht.Add("ID", id);
        ht.Add("Identity", "Delete");

        int r;

        // GetExecuteQuery returns a count; any value above zero counts as a successful delete.
        r = objService.GetExecuteQuery("USP_libMstBook", ht);
        if (r > 0)
        {
            lblGridMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            // Rebinding removes the deleted row from the grid and refreshes CountRecord.
            BindgrdAddBook();
        }
        else
        {
            lblGridMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        BindgrdAddBook();
        objService = null; ht = null;
    }
    #endregion

    /// <summary>
    /// Closes the edit popup by hiding the light and fade panels, and clears and hides the message
    /// labels.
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
    /// <summary>
    /// Clears the form for a new entry and hides any message popups.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Reset();
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }
    #region ########## Reset ##########
    /// <summary>
    /// Returns the form to its new-book state: it hides the edit-only fields, blanks every input,
    /// sets txtno to "1", and fetches fresh codes.
    /// </summary>
    private void Reset()
    {
        // Hides the fields that GetData revealed.
        lblStatus.Visible = false; DDLStatus.Visible = false;
        lblScrapdate.Visible = false; txtScrapDate.Visible = false;
        lblLost.Visible = false; txtLost.Visible = false;
        lblRemarks.Visible = false; txtRemarks.Visible = false;

        lblMessage.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        txtBookCode.Text = string.Empty;
        txtAccessNo.Text = string.Empty;
        txtBarCode.Text = string.Empty;
        DDLTitle.Text = string.Empty;
        DDLCategory.Text = string.Empty;
        DDLSubject.Text = string.Empty;
        DDLLanguage.Text = string.Empty;
        DDLPublisher.Text = string.Empty;
        DDLEdition.Text = string.Empty;
        DDLType.Text = string.Empty;
        txtCoAuthors.Text = string.Empty;
        txtISBNNo.Text = string.Empty;
        txtpublished.Text = string.Empty;
        txtPageno.Text = string.Empty;
        DDLRack.Text = string.Empty;
        txtPurchaseRate.Text = string.Empty;
        DDLIssuable.Text = string.Empty;
        DDLWithCd.Text = string.Empty;
        DDLReference.Text = string.Empty;
        DDLVolume.Text = string.Empty;
        DDLStatus.Text = string.Empty;
        DDLSource.Text = string.Empty;
        txtScrapDate.Text = string.Empty;
        txtBookYear.Text = string.Empty;
        txtBillNo.Text = string.Empty;
        txtRemarks.Text = string.Empty;
        txtClassNo.Text = string.Empty;
        txtLost.Text = string.Empty;
        txtno.Text = "1";
        // Runs after the inputs are cleared, so the book code and access number end up pre-filled
        // instead of blank.
        FillBookCode();
    }
    #endregion

    #region ########## Search and Pagination ##########

    /// <summary>
    /// Just rebinds the grid. The search handlers call this after setting PageNumber to 1.
    /// </summary>
    private void SearchGridNBind()
    {
        BindgrdAddBook();
    }
    //------------------ Previous -------------------------
    protected void btnPrev_Click(object sender, EventArgs e)
    {
        // Moves back one page after hiding the message labels.
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        try
        {
            // Bind Gride
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                // Decrements only when the page is above 1, so the page number never drops below
                // 1.
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindgrdAddBook();

            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = (ex.Message);
        }
    }

    //--------------- Next----------------------------
    protected void btnNext_Click(object sender, EventArgs e)
    {
        // Moves forward one page after clearing the Go box and hiding the message labels.
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        try
        {
            // Bind Gride
            txtPageNoGo.Text = String.Empty;
            // Divides the total count by the current page number and rounds up. With CountRecord
            // 25: page 1 gives 25 and page 2 gives 12.5, which rounds to 13, so both advance; page
            // 3 gives 8.33, which rounds to 9, so it stays.
            double d = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double d1 = Math.Ceiling(d);
            // The page advances only while the rounded quotient is above 10.
            if (d1 > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindgrdAddBook();

            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = (ex.Message);
        }
    }
    /// <summary>
    /// Rows per page; it is sent as PageSize and used by btnGo to compute the last page.
    /// </summary>
    private int pageSize = 10;
    // go Button
    protected void btnGo_Click(object sender, EventArgs e)
    {
        // Jumps to the page number typed in txtPageNoGo, within the number of pages.
        try
        {
            lblGridMsg.Text = string.Empty;
            lblGridMsg.Style.Add("display", "block");
            // Blank and "0" get an error popup. Non-numeric text makes Convert.ToInt32 throw, and
            // the catch shows that message in lblGridMsg.
            if (txtPageNoGo.Text != null && txtPageNoGo.Text != string.Empty && txtPageNoGo.Text != "" && txtPageNoGo.Text != "0")
            {
                // The last page is CountRecord divided by pageSize, rounded up. For example, 25
                // rows give 2.5, which rounds to 3.
                double d = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(pageSize);
                double d1 = Math.Ceiling(d);
                // A page beyond the last one, such as 4 when there are 3 pages, is ignored with no
                // message.
                if (d1 >= Convert.ToInt32(txtPageNoGo.Text))
                {
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNoGo.Text);
                    BindgrdAddBook();
                }
            }
            else
            {
                lblGridMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblGridMsg.Text = ex.Message;
        }
    }
    #endregion

    /// <summary>
    /// Runs a search from page 1 with the current filters, then hides the message labels.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {

        {
            // The page resets to 1 so the new filter results start from the first page.
            ViewState["PageNumber"] = 1;
            SearchGridNBind();

            lblContentMessage.Style.Add("display", "none");
            lblGridMsg.Style.Add("display", "none");
            lblMessage.Style.Add("display", "none");
            lblMessage.Style.Add("display", "none");
        }
    }
    /// <summary>
    /// A static page method that browser script can call. EnableSession gives it session access; it
    /// returns the book titles as an array of BookTitle for the client to fill its title list.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public static BookTitle[] BindDatatoDropdown()
    {

        List<BookTitle> list = new List<BookTitle>();
        WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
        DataTable dt = new DataTable();
        Hashtable ht = new Hashtable();
        ht.Add("Identity", "mstDDLBind");
        ht.Add("TableName", "Title");
        // TableName "Title" selects the title list from the shared dropdown procedure.
        dt = objService.GetTable("USP_libMstDDLBinds", ht);
        if (dt.Rows.Count > 0)
        {
            BookTitle b;
            foreach (DataRow dr in dt.Rows)
            {
                b = new BookTitle();
                // The ID column is parsed as an integer; a non-numeric value throws out of this
                // method.
                b.ID = Convert.ToInt32(dr["ID"].ToString());
                b.FullName = dr["FullName"].ToString();
                list.Add(b);
            }
        }
        // With no rows, an empty array is returned rather than null.
        return list.ToArray();

    }
    /// <summary>
    /// Carries one dropdown entry, holding a numeric ID and a display name, for BindDatatoDropdown.
    /// </summary>
    public class BookTitle
    {
        public int ID { get; set; }
        public string FullName { get; set; }
    }
    /// <summary>
    /// Each status radio button rebinds the grid with the current search fields and page number,
    /// then hides the message labels.
    /// </summary>
    protected void rbIssue_CheckedChanged(object sender, EventArgs e)
    {
        BindgrdAddBook();

        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }
    protected void rbScrap_CheckedChanged(object sender, EventArgs e)
    {
        BindgrdAddBook();

        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }
    protected void rbLost_CheckedChanged(object sender, EventArgs e)
    {
        BindgrdAddBook();

        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }

    /// <summary>
    /// Rebinds the grid in the same way as the other radio handlers.
    /// </summary>
    protected void rbAll_CheckedChanged(object sender, EventArgs e)
    {
        BindgrdAddBook();
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }
    protected void rbAvail_CheckedChanged(object sender, EventArgs e)
    {
        BindgrdAddBook();

        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }
    private double count;
    /// <summary>
    /// Changing the author only hides the message labels; it does not rebind the grid.
    /// </summary>
    protected void DDLAuthor_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }
    /// <summary>
    /// Searches as the user types in the search box, once the text is long enough.
    /// </summary>
    protected void txtSearch_TextChanged(object sender, EventArgs e)
    {
        // The page returns to 1 even when the text is too short to trigger a search.
        ViewState["PageNumber"] = 1;
        // Length is measured on the untrimmed text, so at least six characters are needed. For
        // example, "novel" (5) does nothing and "novels" (6) searches.
        if (txtSearch.Text.ToString().Length > 5)
        {
            SearchGridNBind();
            lblContentMessage.Style.Add("display", "none");
            lblGridMsg.Style.Add("display", "none");
            lblMessage.Style.Add("display", "none");
            lblMessage.Style.Add("display", "none");
        }
    }
    #region ########## TYPE ##########
    /// <summary>
    /// Fills the type filter from USP_libMstDDLBinds, using FullName as the text and ID as the
    /// value, with a leading "Select" entry.
    /// </summary>
    private void BindDDLTypeSearch()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstDDLBind");
            ht.Add("TableName", "Type");
            dt = objService.GetTable("USP_libMstDDLBinds", ht);

            // The new row takes the returned table's columns, so the result must include FullName
            // and ID. It is inserted at index 0, so "Select" with value "0" is the default choice.
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);

            ddltypesearch.DataSource = dt;
            ddltypesearch.DataTextField = "FullName";
            ddltypesearch.DataValueField = "ID";
            ddltypesearch.DataBind();

            objService = null; ht = null; dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = (ex.Message);
        }
    }
    #endregion
    /// <summary>
    /// A new type selection starts from page 1, hides lblShowMsg, and rebinds the grid with the
    /// chosen type as TypeID.
    /// </summary>
    protected void ddltypesearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        lblShowMsg.Style.Add("display", "none");
        SearchGridNBind();
    }
}
