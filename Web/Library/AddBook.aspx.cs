/*
 * Runs a library book catalogue screen: a paged, filterable grid of book records plus a popup form
 * for adding, editing and deleting a record. Every read and write goes through a web service
 * client, passing a procedure name and a hashtable of named values. Page_Load checks the session,
 * then decides the add, edit, delete, print and view flags and keeps them in ViewState. Only on
 * the first request does it fill the dropdowns, bind the grid and apply the branch type. The Save
 * button's caption holds the form's mode: grid Edit sets it to "Update", while Add New and Reset
 * set it back to "Save".
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections;
using System.Web.UI.WebControls.Expressions;
using System.Web.Configuration;
using System.Collections.Generic;

/// <summary>
/// Page class for the book screen. It implements IRequiresSessionState so Session can be read;
/// Page_Load relies on Session for the login check, the user type and the permission lookup. Page
/// state that must survive postbacks is kept in ViewState: the five permission flags, the current
/// page number, the total record count and the ID of the record being edited. The instance fields
/// are rebuilt on every request, so anything they hold is lost at the next postback.
/// </summary>
public class Library_AddBook : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.ScriptManager ScriptManager1;
    protected System.Web.UI.WebControls.Label lblPageName;
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.DropDownList ddltypesearch;
    protected System.Web.UI.WebControls.TextBox txtSearch;
    protected System.Web.UI.WebControls.TextBox txtSearchAuth;
    protected System.Web.UI.WebControls.ImageButton ImgSearch;
    protected System.Web.UI.WebControls.RadioButton rbAll;
    protected System.Web.UI.WebControls.Label lblAll;
    protected System.Web.UI.WebControls.RadioButton rbAvail;
    protected System.Web.UI.WebControls.Label lblAvail;
    protected System.Web.UI.WebControls.RadioButton rbIssue;
    protected System.Web.UI.WebControls.Label lblIssue;
    protected System.Web.UI.WebControls.RadioButton rbScrap;
    protected System.Web.UI.WebControls.Label lblScrap;
    protected System.Web.UI.WebControls.RadioButton rbLost;
    protected System.Web.UI.WebControls.Label lbLost;
    protected System.Web.UI.WebControls.Label lblGridMsg;
    protected System.Web.UI.WebControls.Button btnAddNew;
    protected System.Web.UI.WebControls.Label lblShowMsg;
    protected System.Web.UI.WebControls.GridView grdAddBook;
    protected System.Web.UI.WebControls.Label lblRecordCount;
    protected System.Web.UI.WebControls.ImageButton btnPrev;
    protected System.Web.UI.WebControls.ImageButton btnNext;
    protected System.Web.UI.WebControls.TextBox txtPageNoGo;
    protected System.Web.UI.WebControls.Button btnGo;
    protected System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected System.Web.UI.WebControls.Label lblContentMessage;
    protected System.Web.UI.WebControls.ImageButton imgClose;
    protected System.Web.UI.WebControls.Label Label2;
    protected System.Web.UI.WebControls.DropDownList ddlcourse;
    protected System.Web.UI.WebControls.Label Label3;
    protected System.Web.UI.WebControls.DropDownList ddlStream;
    protected System.Web.UI.WebControls.Label lblBookCode;
    protected System.Web.UI.WebControls.TextBox txtBookCode;
    protected System.Web.UI.WebControls.Label lblAccessNo;
    protected System.Web.UI.WebControls.TextBox txtAccessNo;
    protected System.Web.UI.WebControls.Label lblNo;
    protected System.Web.UI.WebControls.TextBox txtno;
    protected System.Web.UI.WebControls.Label lblAuthor;
    protected System.Web.UI.WebControls.DropDownList DDLAuthor;
    protected System.Web.UI.WebControls.Label lblTitle;
    protected System.Web.UI.WebControls.DropDownList DDLTitle;
    protected System.Web.UI.WebControls.Label lblEdition;
    protected System.Web.UI.WebControls.DropDownList DDLEdition;
    protected System.Web.UI.WebControls.Label lblVolume;
    protected System.Web.UI.WebControls.DropDownList DDLVolume;
    protected System.Web.UI.WebControls.Label LblSource;
    protected System.Web.UI.WebControls.DropDownList DDLSource;
    protected System.Web.UI.WebControls.Label lblPublisher;
    protected System.Web.UI.WebControls.DropDownList DDLPublisher;
    protected System.Web.UI.WebControls.Label lblPublished;
    protected System.Web.UI.WebControls.TextBox txtpublished;
    protected System.Web.UI.WebControls.Label lblPageno;
    protected System.Web.UI.WebControls.TextBox txtPageno;
    protected System.Web.UI.WebControls.Label lblBookYear;
    protected System.Web.UI.WebControls.TextBox txtBookYear;
    protected System.Web.UI.WebControls.Label lblClassNo;
    protected System.Web.UI.WebControls.TextBox txtClassNo;
    protected System.Web.UI.WebControls.Label lblStatus;
    protected System.Web.UI.WebControls.DropDownList DDLStatus;
    protected System.Web.UI.WebControls.Label lblScrapdate;
    protected System.Web.UI.WebControls.TextBox txtScrapDate;
    protected AjaxControlToolkit.CalendarExtender CalendarScrap;
    protected System.Web.UI.WebControls.Label lblBillNo;
    protected System.Web.UI.WebControls.TextBox txtBillNo;
    protected System.Web.UI.WebControls.Label lblBarCode;
    protected System.Web.UI.WebControls.TextBox txtBarCode;
    protected System.Web.UI.WebControls.Label lblRefernce;
    protected System.Web.UI.WebControls.DropDownList DDLReference;
    protected System.Web.UI.WebControls.Label lblCoAuthors;
    protected System.Web.UI.WebControls.TextBox txtCoAuthors;
    protected System.Web.UI.WebControls.Label lblRack;
    protected System.Web.UI.WebControls.DropDownList DDLRack;
    protected System.Web.UI.WebControls.Label lblCategory;
    protected System.Web.UI.WebControls.DropDownList DDLCategory;
    protected System.Web.UI.WebControls.Label lblLanguage;
    protected System.Web.UI.WebControls.DropDownList DDLLanguage;
    protected System.Web.UI.WebControls.Label lblSubject;
    protected System.Web.UI.WebControls.DropDownList DDLSubject;
    protected System.Web.UI.WebControls.Label lblType;
    protected System.Web.UI.WebControls.DropDownList DDLType;
    protected System.Web.UI.WebControls.Label lblISBNNo;
    protected System.Web.UI.WebControls.TextBox txtISBNNo;
    protected System.Web.UI.WebControls.Label lblIssuable;
    protected System.Web.UI.WebControls.DropDownList DDLIssuable;
    protected System.Web.UI.WebControls.Label lblWithCd;
    protected System.Web.UI.WebControls.DropDownList DDLWithCd;
    protected System.Web.UI.WebControls.Label lblPurchaseRate;
    protected System.Web.UI.WebControls.TextBox txtPurchaseRate;
    protected System.Web.UI.WebControls.Label lblPurchaseDate;
    protected System.Web.UI.WebControls.TextBox txtPurchaseDate;
    protected AjaxControlToolkit.CalendarExtender CalIssueDate;
    protected System.Web.UI.WebControls.Label lblLost;
    protected System.Web.UI.WebControls.TextBox txtLost;
    protected System.Web.UI.WebControls.Label lblRemarks;
    protected System.Web.UI.WebControls.TextBox txtRemarks;
    protected System.Web.UI.WebControls.Label lblgetName;
    protected System.Web.UI.WebControls.Label lblMessage;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Panel Panel1;
    protected System.Web.UI.WebControls.Button btnReset;
    /// <summary>
    /// The popup form is shown or hidden by setting the CSS display style on this element and on
    /// fade. Opening it means "block" on both, as in grid Edit and Add New; imgClose_Click sets
    /// "none" on both.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    /// <summary>
    /// Despite the label-style name, this is a hidden field. GetInstututionType writes the branch
    /// type string into it, so the value also reaches the rendered page.
    /// </summary>
    protected System.Web.UI.WebControls.HiddenField lblInstututeType;

    /// <summary>
    /// Rows per grid page. BindgrdAddBook sends it to the procedure as PageSize, and btnGo_Click
    /// divides the total record count by it to get the page count. For example, 45 records give
    /// 4.5, which rounds up to 5 pages.
    /// </summary>
    int pageSize = 10;    
    /// <summary>
    /// Typed access to the request's profile, made by casting Context.Profile to DefaultProfile.
    /// The cast throws if profiles are configured with a different type.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    /// <summary>
    /// Returns the HttpApplication that is serving the current request, taken from Context.
    /// </summary>
    protected global::System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
        }
    }
    string TableName;
    double count;

    //------------------------Even Handeling-----------------------------------------------------------------------------------------

    protected void Page_Load(object sender, EventArgs e)
    {
        // Both UserID and FY must be in Session for the page to do anything. If either is missing
        // the user goes to the login page, and passing true ends the response at that point.
        if (Session["UserID"] != null)
        {
            if (Session["FY"] != null)
            {
                // Permissions, dropdowns and the first grid page are set only on the first GET.
                // Postbacks keep them through ViewState and control state, so re-binding here
                // would throw away the user's current selections.
                if (!IsPostBack)
                {
                    // The grid starts on page 1. The paging handlers and the search handlers
                    // change this value later, and BindgrdAddBook reads it on every bind.
                    this.ViewState["PageNumber"] = 1;
                    // The user type is compared case-insensitively through ToUpper. An "ADMIN"
                    // user gets every flag set to the string "True" with no lookup. Checks
                    // elsewhere compare against that exact string, so "True" is the only value
                    // that grants access.
                    if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                    {
                        this.ViewState["UADD"] = "True";
                        this.ViewState["UDELETE"] = "True";
                        this.ViewState["UEDIT"] = "True";
                        this.ViewState["UPRINT"] = "True";
                        this.ViewState["UVIEW"] = "True";
                    
                        // The admin branch and the user branch make the same bind calls in the
                        // same order. The grid is bound while ddltypesearch is still empty, and
                        // its SelectedValue is then an empty string. SearchGridNBind binds the
                        // grid a second time after the type filter has been filled.
                        AllContent.Visible = true;
                        BindgrdAddBook();
                        BindDDLBookTitle();
                        BindDDLAuthor();
                        BindAllDDL();
                        BindDDLTypeSearch();
                        BindCourse();
                        BindStream();
                        SearchGridNBind();
                        GetInstututionType();
                    }
                    else if (Session["UserType"].ToString().ToUpper() == "USER")
                    {
                        // CheckPermission must run before the UVIEW test, because the test reads
                        // the ViewState flag that it writes. If it fails or finds no row, every
                        // flag becomes "False" and the denial message is shown.
                        CheckPermission();
                        if (this.ViewState["UVIEW"].ToString() == "True")
                        {
                            AllContent.Visible = true;
                            BindgrdAddBook();
                            BindDDLBookTitle();
                            BindDDLAuthor();
                            BindAllDDL();
                            BindDDLTypeSearch();
                            BindCourse();
                            BindStream();
                            SearchGridNBind();
                            GetInstututionType();
                        }
                        else
                        {
                            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                    }
                }
                // Focus goes to the search box on every request that passes the session checks,
                // postbacks included.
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

   
    /// <summary>
    /// Looks up this user's rights for the "Add Books" menu through the login procedure, using the
    /// user name and password from Session. The first returned row's UADD, UDELETE, UEDIT, UPRINT
    /// and UVIEW columns are saved as strings. Callers compare them to "True", so any other text
    /// such as "true" or "1" counts as no permission.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable _ht = new System.Collections.Hashtable();
            DataTable _dt = new DataTable();
            _ht.Add("Identity", "CheckPermission");
            _ht.Add("UserName", Session["UserName"]);
            _ht.Add("Password", Session["Password"]);
            _ht.Add("MenuName", "Add Books");
            _dt = _wsSmsServicesClient.GetTable("USP_login", _ht);
            if (_dt.Rows.Count > 0)
            {
                this.ViewState["UADD"] = _dt.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = _dt.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = _dt.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = _dt.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = _dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }
            _wsSmsServicesClient = null;
            _ht = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills nine dropdowns from one dataset in a single service call. Each table is matched to its
    /// dropdown by position: 0 Volume, 1 Publisher, 2 Category, 3 Language, 4 Subject, 5 Edition, 6
    /// Rack, 7 Type, 8 Source. If the procedure returns the tables in a different order, the lists
    /// are filled with the wrong data.
    /// </summary>
    private void BindAllDDL()
    {
        try
        {
            WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable _ht = new System.Collections.Hashtable();
            DataSet _ds = new DataSet();
            _ht.Add("Identity", "BindAllDDL");
            _ds = _wsSmsServicesClient.GetDataset("USP_libMstDDLBinds", _ht);

            DDLVolume.DataSource = _ds.Tables[0];
            DDLVolume.DataTextField = "FullName";
            DDLVolume.DataValueField = "ID";
            DDLVolume.DataBind();

            // A "Select" row with ID "0" goes in at position 0 only for the Publisher, Category
            // and Subject tables. The other six lists start at their first real entry. Reset's
            // SelectedIndex = 0 therefore means "Select" for these three and the first real value
            // for Edition, Rack, Type and Language.
            DataRow dr1 = _ds.Tables[1].NewRow();
            dr1["FullName"] = "Select";
            dr1["ID"] = "0";
            _ds.Tables[1].Rows.InsertAt(dr1, 0);
            DDLPublisher.DataSource = _ds.Tables[1];
            DDLPublisher.DataTextField = "FullName";
            DDLPublisher.DataValueField = "ID";
            DDLPublisher.DataBind();


            DataRow dr2 = _ds.Tables[2].NewRow();
            dr2["FullName"] = "Select";
            dr2["ID"] = "0";
            _ds.Tables[2].Rows.InsertAt(dr2, 0);
            DDLCategory.DataSource = _ds.Tables[2];
            DDLCategory.DataTextField = "FullName";
            DDLCategory.DataValueField = "ID";
            DDLCategory.DataBind();


            DDLLanguage.DataSource = _ds.Tables[3];
            DDLLanguage.DataTextField = "FullName";
            DDLLanguage.DataValueField = "ID";
            DDLLanguage.DataBind();


            DataRow dr4 = _ds.Tables[4].NewRow();
            dr4["FullName"] = "Select";
            dr4["ID"] = "0";
            _ds.Tables[4].Rows.InsertAt(dr4, 0);
            DDLSubject.DataSource = _ds.Tables[4];
            DDLSubject.DataTextField = "FullName";
            DDLSubject.DataValueField = "ID";
            DDLSubject.DataBind();


            DDLEdition.DataSource = _ds.Tables[5];
            DDLEdition.DataTextField = "FullName";
            DDLEdition.DataValueField = "ID";
            DDLEdition.DataBind();

            DDLRack.DataSource = _ds.Tables[6];
            DDLRack.DataTextField = "FullName";
            DDLRack.DataValueField = "ID";
            DDLRack.DataBind();


            DDLType.DataSource = _ds.Tables[7];
            DDLType.DataTextField = "FullName";
            DDLType.DataValueField = "ID";
            DDLType.DataBind();


            DDLSource.DataSource = _ds.Tables[8];
            DDLSource.DataTextField = "FullName";
            DDLSource.DataValueField = "ID";
            DDLSource.DataBind();


            _wsSmsServicesClient = null;
            _ht = null;
            _ds = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills the title dropdown with a leading "Select"/"0" row. This is the only master-list call
    /// here that also passes the session's BranchID, so the title list is requested per branch.
    /// </summary>
    private void BindDDLBookTitle()
    {
        try
        {
            WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable _ht = new System.Collections.Hashtable();
            DataTable _dt = new DataTable();
            _ht.Add("Identity", "mstDDLBind");
            _ht.Add("BranchID", Session["BranchID"]);
            _ht.Add("TableName", "Title");
            _dt = _wsSmsServicesClient.GetTable("USP_libMstDDLBinds", _ht);
            // NewRow copies the returned table's schema, so the table must contain FullName and ID
            // columns. Inserting at index 0 makes "Select" the default item. Its value "0" is what
            // gets saved if the user picks nothing.
            DataRow dr = _dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            _dt.Rows.InsertAt(dr, 0);
            DDLTitle.DataSource = _dt;
            DDLTitle.DataTextField = "FullName";
            DDLTitle.DataValueField = "ID";
            DDLTitle.DataBind();

            _wsSmsServicesClient = null;
            _ht = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Rebuilds only the publisher list, with a "Select" row on top. BindAllDDL also fills
    /// DDLPublisher from a different call and procedure mode; whichever binds last decides the
    /// items.
    /// </summary>
    private void BindDDLPublisher()
    {
        try
        {
            WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable _ht = new System.Collections.Hashtable();
            DataTable _dt = new DataTable();
            _ht.Add("Identity", "mstDDLBind");
            _ht.Add("TableName", "Publisher");
            _dt = _wsSmsServicesClient.GetTable("USP_libMstDDLBinds", _ht);
            DataRow dr = _dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            _dt.Rows.InsertAt(dr, 0);
            DDLPublisher.DataSource = _dt;
            DDLPublisher.DataTextField = "FullName";
            DDLPublisher.DataValueField = "ID";
            DDLPublisher.DataBind();

            _wsSmsServicesClient = null;
            _ht = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills the author list with a leading "Select"/"0" row. GetData later sets SelectedValue from
    /// the record's AuthorID, so that ID must be in this list.
    /// </summary>
    private void BindDDLAuthor()
    {
        try
        {
            WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable _ht = new System.Collections.Hashtable();
            DataTable _dt = new DataTable();
            _ht.Add("Identity", "mstDDLBind");
            _ht.Add("TableName", "Author");
            _dt = _wsSmsServicesClient.GetTable("USP_libMstDDLBinds", _ht);
            DataRow dr = _dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            _dt.Rows.InsertAt(dr, 0);
            DDLAuthor.DataSource = _dt;
            DDLAuthor.DataTextField = "FullName";
            DDLAuthor.DataValueField = "ID";
            DDLAuthor.DataBind();


            _wsSmsServicesClient = null;
            _ht = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Same pattern as the other single-list binders: the master table named "Category" is bound to
    /// DDLCategory with "Select"/"0" placed first.
    /// </summary>
    private void BindDDLCategory()
    {
        try
        {
            WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable _ht = new System.Collections.Hashtable();
            DataTable _dt = new DataTable();
            _ht.Add("Identity", "mstDDLBind");
            _ht.Add("TableName", "Category");
            _dt = _wsSmsServicesClient.GetTable("USP_libMstDDLBinds", _ht);
            DataRow dr = _dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            _dt.Rows.InsertAt(dr, 0);
            DDLCategory.DataSource = _dt;
            DDLCategory.DataTextField = "FullName";
            DDLCategory.DataValueField = "ID";
            DDLCategory.DataBind();

            _wsSmsServicesClient = null;
            _ht = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Binds the language master list with a "Select" placeholder first. In BindAllDDL the same
    /// dropdown gets no placeholder.
    /// </summary>
    private void BindDDLLanguage()
    {
        try
        {
            WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable _ht = new System.Collections.Hashtable();
            DataTable _dt = new DataTable();
            _ht.Add("Identity", "mstDDLBind");
            _ht.Add("TableName", "Language");
            _dt = _wsSmsServicesClient.GetTable("USP_libMstDDLBinds", _ht);
            DataRow dr = _dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            _dt.Rows.InsertAt(dr, 0);
            DDLLanguage.DataSource = _dt;
            DDLLanguage.DataTextField = "FullName";
            DDLLanguage.DataValueField = "ID";
            DDLLanguage.DataBind();

            _wsSmsServicesClient = null;
            _ht = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Binds the subject master list to DDLSubject. The saved field for it is named SubjectD in
    /// GetData, Update and Insert.
    /// </summary>
    private void BindDDLSubject()
    {
        try
        {
            WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable _ht = new System.Collections.Hashtable();
            DataTable _dt = new DataTable();
            _ht.Add("Identity", "mstDDLBind");
            _ht.Add("TableName", "Subject");
            _dt = _wsSmsServicesClient.GetTable("USP_libMstDDLBinds", _ht);
            DataRow dr = _dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            _dt.Rows.InsertAt(dr, 0);
            DDLSubject.DataSource = _dt;
            DDLSubject.DataTextField = "FullName";
            DDLSubject.DataValueField = "ID";
            DDLSubject.DataBind();

            _wsSmsServicesClient = null;
            _ht = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Binds the edition master list with "Select"/"0" at index 0.
    /// </summary>
    private void BindDDLEdition()
    {
        try
        {
            WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable _ht = new System.Collections.Hashtable();
            DataTable _dt = new DataTable();
            _ht.Add("Identity", "mstDDLBind");
            _ht.Add("TableName", "Edition");
            _dt = _wsSmsServicesClient.GetTable("USP_libMstDDLBinds", _ht);
            DataRow dr = _dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            _dt.Rows.InsertAt(dr, 0);
            DDLEdition.DataSource = _dt;
            DDLEdition.DataTextField = "FullName";
            DDLEdition.DataValueField = "ID";
            DDLEdition.DataBind();

            _wsSmsServicesClient = null;
            _ht = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Binds the rack master list with "Select"/"0" at index 0.
    /// </summary>
    private void BindDDLRack()
    {
        try
        {
            WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable _ht = new System.Collections.Hashtable();
            DataTable _dt = new DataTable();
            _ht.Add("Identity", "mstDDLBind");
            _ht.Add("TableName", "Rack");
            _dt = _wsSmsServicesClient.GetTable("USP_libMstDDLBinds", _ht);
            DataRow dr = _dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            _dt.Rows.InsertAt(dr, 0);
            DDLRack.DataSource = _dt;
            DDLRack.DataTextField = "FullName";
            DDLRack.DataValueField = "ID";
            DDLRack.DataBind();

            _wsSmsServicesClient = null;
            _ht = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Binds the book type list for the form's DDLType. BindDDLTypeSearch asks for the same "Type"
    /// table but binds it to the grid filter.
    /// </summary>
    private void BindDDLType()
    {
        try
        {
            WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable _ht = new System.Collections.Hashtable();
            DataTable _dt = new DataTable();
            _ht.Add("Identity", "mstDDLBind");
            _ht.Add("TableName", "Type");
            _dt = _wsSmsServicesClient.GetTable("USP_libMstDDLBinds", _ht);
            DataRow dr = _dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            _dt.Rows.InsertAt(dr, 0);
            DDLType.DataSource = _dt;
            DDLType.DataTextField = "FullName";
            DDLType.DataValueField = "ID";
            DDLType.DataBind();

            _wsSmsServicesClient = null;
            _ht = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills the type filter above the grid. Its "0" placeholder value is sent as TypeID by
    /// BindgrdAddBook whenever no type is chosen.
    /// </summary>
    private void BindDDLTypeSearch()
    {
        try
        {
            WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable _ht = new System.Collections.Hashtable();
            DataTable _dt = new DataTable();
            _ht.Add("Identity", "mstDDLBind");
            _ht.Add("TableName", "Type");
            _dt = _wsSmsServicesClient.GetTable("USP_libMstDDLBinds", _ht);
            DataRow dr = _dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            _dt.Rows.InsertAt(dr, 0);
            ddltypesearch.DataSource = _dt;
            ddltypesearch.DataTextField = "FullName";
            ddltypesearch.DataValueField = "ID";
            ddltypesearch.DataBind();

            _wsSmsServicesClient = null;
            _ht = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Binds the source master list to DDLSource with a "Select" row first.
    /// </summary>
    private void BindDDLSource()
    {
        try
        {
            WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable _ht = new System.Collections.Hashtable();
            DataTable _dt = new DataTable();
            _ht.Add("Identity", "mstDDLBind");
            _ht.Add("TableName", "Source");
            _dt = _wsSmsServicesClient.GetTable("USP_libMstDDLBinds", _ht);
            DataRow dr = _dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            _dt.Rows.InsertAt(dr, 0);
            DDLSource.DataSource = _dt;
            DDLSource.DataTextField = "FullName";
            DDLSource.DataValueField = "ID";
            DDLSource.DataBind();

            _wsSmsServicesClient = null;
            _ht = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Binds the volume master list to DDLVolume with a "Select" row first.
    /// </summary>
    private void BindVolume()
    {
        try
        {
            WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable _ht = new System.Collections.Hashtable();
            DataTable _dt = new DataTable();
            _ht.Add("Identity", "mstDDLBind");
            _ht.Add("TableName", "Volume");
            _dt = _wsSmsServicesClient.GetTable("USP_libMstDDLBinds", _ht);
            DataRow dr = _dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            _dt.Rows.InsertAt(dr, 0);
            DDLVolume.DataSource = _dt;
            DDLVolume.DataTextField = "FullName";
            DDLVolume.DataValueField = "ID";
            DDLVolume.DataBind();

            _wsSmsServicesClient = null;
            _ht = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads one page of the grid. It sends the free-text search, the co-author search, the type
    /// filter, the page number from ViewState and the page size. The total match count is read from
    /// the "count" column of the first returned row, so every row must carry that column. The total
    /// lands in lblRecordCount and in ViewState["CountRecord"], which btnNext_Click and btnGo_Click
    /// use for paging.
    /// </summary>
    private void BindgrdAddBook()
    {       
        try
        {
            WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable _ht = new System.Collections.Hashtable();
            DataTable _dt = new DataTable();
            _ht.Add("Identity", "GridBind");
            _ht.Add("search", txtSearch.Text.Trim());
            _ht.Add("CoAuthors", txtSearchAuth.Text.Trim());
            _ht.Add("TypeID", ddltypesearch.SelectedValue);
            _ht.Add("PageNumber", this.ViewState["PageNumber"]);
            _ht.Add("PageSize", pageSize);
            // The status filter is taken from the first checked radio button in this order:
            // Issued, Lost, Scrap, Available. If none of them is checked, as when "All" is
            // selected, an empty Status is sent.
            if (rbIssue.Checked == true)
            {
                _ht.Add("Status", "Issued");
            }
            else if (rbLost.Checked == true)
            {
                _ht.Add("Status", "Lost");
            }
            else if (rbScrap.Checked == true)
            {
                _ht.Add("Status", "Scrap");
            }
            else if (rbAvail.Checked == true)
            {
                _ht.Add("Status", "Available");
            }
            else
            {
                _ht.Add("Status", "");
            }
            _dt = _wsSmsServicesClient.GetTable("USP_libMstBook", _ht);
            if (_dt.Rows.Count > 0)
            {
                grdAddBook.DataSource = _dt;
                grdAddBook.DataBind();
                lblRecordCount.Text = _dt.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = _dt.Rows[0]["count"];
            }
            else
            {
                grdAddBook.DataSource = _dt;
                grdAddBook.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
            _wsSmsServicesClient = null;
            _ht = null;
            _dt = null;

        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Suggests the next book code and access number for a new record from a two-table dataset.
    /// Table 0 supplies BookCode and table 1 supplies AccessNO. A DBNull value, as for an empty
    /// catalogue, becomes "1". If a table has no rows, its text box keeps whatever it held before.
    /// </summary>
    private void FillBookCode()
    {
        try
        {
            WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable _ht = new System.Collections.Hashtable();
            DataSet _ds = new DataSet();
            _ht.Add("Identity", "BookCodeIncreament");
            _ds = _wsSmsServicesClient.GetDataset("USP_libMstBook", _ht);
            if (_ds.Tables[0].Rows.Count > 0)
            {
                if (_ds.Tables[0].Rows[0]["BookCode"] != null && _ds.Tables[0].Rows[0]["BookCode"] != DBNull.Value)
                {
                    txtBookCode.Text = _ds.Tables[0].Rows[0]["BookCode"].ToString();
                }
                else if (_ds.Tables[0].Rows[0]["BookCode"] == DBNull.Value)
                {
                    txtBookCode.Text = "1";
                }
                else if (txtBookCode.Text == null)
                {
                    txtBookCode.Text = "1";
                }
            }
            if (_ds.Tables[1].Rows.Count > 0)
            {
                if (_ds.Tables[1].Rows[0]["AccessNO"] != null && _ds.Tables[1].Rows[0]["AccessNO"] != DBNull.Value)
                {
                    txtAccessNo.Text = _ds.Tables[1].Rows[0]["AccessNO"].ToString();
                }
                else if (_ds.Tables[1].Rows[0]["AccessNO"] == DBNull.Value)
                {
                    txtAccessNo.Text = "1";
                }
                else if (txtAccessNo.Text == null)
                {
                    txtAccessNo.Text = "1";
                }
            }
            _wsSmsServicesClient = null;
            _ht = null;
            _ds = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    //---------------------------Grid RowCommand---------------------------------------------------------------------------

    protected void grdAddBook_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // "Edites" opens the popup for the clicked row. The row's command argument is the record
        // ID, saved in ViewState["ID"] for Update to use after the next postback. Convert.ToInt32
        // throws if the argument is not an integer.
        if (e.CommandName == "Edites")
        {
            lblGridMsg.Style.Add("display", "none");
            lblMessage.Style.Add("display", "none");

            string strArg = e.CommandArgument.ToString();
            this.ViewState["ID"] = strArg;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            GetData(Convert.ToInt32(strArg));
        }
        // "Deletes" acts only when the UDELETE flag is exactly "True"; otherwise a denial popup is
        // written into lblGridMsg. After Delete this handler binds the grid again.
        if (e.CommandName == "Deletes")
        {
            if (this.ViewState["UDELETE"].ToString() == "True")
            {
                lblGridMsg.Style.Add("display", "block");
                string strArg = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(strArg));
                BindgrdAddBook();
            }
            else
            {
                lblGridMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }

    //------------------------GRID RowCommand for Edit and Delete Option--------------------------------------------------------------------

    private void GetData(int id)
    {
        try
        {
            WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable _ht = new System.Collections.Hashtable();
            DataTable _dt = new DataTable();
            _ht.Add("ID", id);
            _ht.Add("Identity", "GetData");
            _dt = _wsSmsServicesClient.GetTable("USP_libMstBook", _ht);
            if (_dt.Rows.Count > 0)
            {
                if (_dt.Rows[0]["BookCode"].ToString() != null && _dt.Rows[0]["BookCode"].ToString() != "")
                {
                    txtBookCode.Text = _dt.Rows[0]["BookCode"].ToString();
                }
                if (_dt.Rows[0]["AccessNO"].ToString() != null && _dt.Rows[0]["AccessNO"].ToString() != "")
                {
                    txtAccessNo.Text = _dt.Rows[0]["AccessNO"].ToString();
                }
                if (_dt.Rows[0]["BarCodeNo"].ToString() != null && _dt.Rows[0]["BarCodeNo"].ToString() != "")
                {
                    txtBarCode.Text = _dt.Rows[0]["BarCodeNo"].ToString();
                }
                if (_dt.Rows[0]["BookTitleID"].ToString() != null && _dt.Rows[0]["BookTitleID"].ToString() != "")
                {
                    DDLTitle.SelectedValue = _dt.Rows[0]["BookTitleID"].ToString();
                }
                if (_dt.Rows[0]["TypeID"].ToString() != null && _dt.Rows[0]["TypeID"].ToString() != "")
                {
                    DDLType.SelectedValue = _dt.Rows[0]["TypeID"].ToString();
                }
                if (_dt.Rows[0]["CategoryID"].ToString() != null && _dt.Rows[0]["CategoryID"].ToString() != "")
                {
                    DDLCategory.SelectedValue = _dt.Rows[0]["CategoryID"].ToString();
                }
                if (_dt.Rows[0]["SubjectD"].ToString() != null && _dt.Rows[0]["SubjectD"].ToString() != "")
                {
                    DDLSubject.SelectedValue = _dt.Rows[0]["SubjectD"].ToString();
                }
                if (_dt.Rows[0]["LanguageID"].ToString() != null && _dt.Rows[0]["LanguageID"].ToString() != "")
                {
                    DDLLanguage.SelectedValue = _dt.Rows[0]["LanguageID"].ToString();
                }
                if (_dt.Rows[0]["PublisherID"].ToString() != null && _dt.Rows[0]["PublisherID"].ToString() != "")
                {
                    DDLPublisher.SelectedValue = _dt.Rows[0]["PublisherID"].ToString();
                }
                if (_dt.Rows[0]["EditionID"].ToString() != null && _dt.Rows[0]["EditionID"].ToString() != "")
                {
                    DDLEdition.SelectedValue = _dt.Rows[0]["EditionID"].ToString();
                }
                if (_dt.Rows[0]["AuthorID"].ToString() != null && _dt.Rows[0]["AuthorID"].ToString() != "")
                {
                    DDLAuthor.SelectedValue = _dt.Rows[0]["AuthorID"].ToString();
                }
                if (_dt.Rows[0]["CoAuthors"].ToString() != null && _dt.Rows[0]["CoAuthors"].ToString() != "")
                {
                    txtCoAuthors.Text = _dt.Rows[0]["CoAuthors"].ToString();
                }
                if (_dt.Rows[0]["ISBN"].ToString() != null && _dt.Rows[0]["ISBN"].ToString() != "")
                {
                    txtISBNNo.Text = _dt.Rows[0]["ISBN"].ToString();
                }
                if (_dt.Rows[0]["PublishYear"].ToString() != null && _dt.Rows[0]["PublishYear"].ToString() != "")
                {
                    txtpublished.Text = _dt.Rows[0]["PublishYear"].ToString();
                }
                if (_dt.Rows[0]["NoOfPages"].ToString() != null && _dt.Rows[0]["NoOfPages"].ToString() != "")
                {
                    txtPageno.Text = _dt.Rows[0]["NoOfPages"].ToString();
                }
                if (_dt.Rows[0]["RackID"].ToString() != null && _dt.Rows[0]["RackID"].ToString() != "")
                {
                    DDLRack.SelectedValue = _dt.Rows[0]["RackID"].ToString();
                }
                if (_dt.Rows[0]["PurchaseDate"].ToString() != null && _dt.Rows[0]["PurchaseDate"].ToString() != "")
                {
                    txtPurchaseDate.Text = _dt.Rows[0]["PurchaseDate"].ToString();
                }
                if (_dt.Rows[0]["PurchaseRate"].ToString() != null && _dt.Rows[0]["PurchaseRate"].ToString() != "")
                {
                    txtPurchaseRate.Text = _dt.Rows[0]["PurchaseRate"].ToString();
                }
                if (_dt.Rows[0]["Issuable"].ToString() != null && _dt.Rows[0]["Issuable"].ToString() != "")
                {
                    DDLIssuable.SelectedValue = _dt.Rows[0]["Issuable"].ToString();
                }
                if (_dt.Rows[0]["RecdCDWithBook"].ToString() != null && _dt.Rows[0]["RecdCDWithBook"].ToString() != "")
                {
                    DDLWithCd.SelectedValue = _dt.Rows[0]["RecdCDWithBook"].ToString();
                }
                if (_dt.Rows[0]["Reference"].ToString() != null && _dt.Rows[0]["Reference"].ToString() != "")
                {
                    DDLReference.SelectedValue = _dt.Rows[0]["Reference"].ToString();
                }
                if (_dt.Rows[0]["SourceID"].ToString() != null && _dt.Rows[0]["SourceID"].ToString() != "")
                {
                    DDLSource.SelectedValue = _dt.Rows[0]["SourceID"].ToString();
                }
                if (_dt.Rows[0]["Volume"].ToString() != null && _dt.Rows[0]["Volume"].ToString() != "")
                {
                    DDLVolume.SelectedValue = _dt.Rows[0]["Volume"].ToString();
                }
                if (_dt.Rows[0]["BookYear"].ToString() != null && _dt.Rows[0]["BookYear"].ToString() != "")
                {
                    txtBookYear.Text = _dt.Rows[0]["BookYear"].ToString();
                }
                if (_dt.Rows[0]["BillNo"].ToString() != null && _dt.Rows[0]["BillNo"].ToString() != "")
                {
                    txtBillNo.Text = _dt.Rows[0]["BillNo"].ToString();
                }
                if (_dt.Rows[0]["Remarks"].ToString() != null && _dt.Rows[0]["Remarks"].ToString() != "")
                {
                    txtRemarks.Text = _dt.Rows[0]["Remarks"].ToString();
                }
                if (_dt.Rows[0]["ClassNo"].ToString() != null && _dt.Rows[0]["ClassNo"].ToString() != "")
                {
                    txtClassNo.Text = _dt.Rows[0]["ClassNo"].ToString();
                }
                if (_dt.Rows[0]["Status"].ToString() != null && _dt.Rows[0]["Status"].ToString() != "")
                {
                    DDLStatus.SelectedValue = _dt.Rows[0]["Status"].ToString();
                }
                if (_dt.Rows[0]["LostBy"].ToString() != null && _dt.Rows[0]["LostBy"].ToString() != "")
                {
                    txtLost.Text = _dt.Rows[0]["LostBy"].ToString();
                }
                if (_dt.Rows[0]["ScrapDate"].ToString() != null && _dt.Rows[0]["ScrapDate"].ToString() != "")
                {
                    txtScrapDate.Text = _dt.Rows[0]["ScrapDate"].ToString();
                }
                if (_dt.Rows[0]["CourseID"].ToString() != null && _dt.Rows[0]["CourseID"].ToString() != "")
                {
                    ddlcourse.SelectedValue = _dt.Rows[0]["CourseID"].ToString();
                }
                if (_dt.Rows[0]["StreamID"].ToString() != null && _dt.Rows[0]["StreamID"].ToString() != "")
                {
                    ddlStream.SelectedValue = _dt.Rows[0]["StreamID"].ToString();
                }

                // Status, scrap date, lost-by and remarks are shown only in edit mode; Add New and
                // Reset hide them. The "Update" caption is what btnSave_Click and Update test to
                // choose the update path.
                lblStatus.Visible = true;
                DDLStatus.Visible = true;
                lblScrapdate.Visible = true;
                txtScrapDate.Visible = true;
                lblLost.Visible = true;
                txtLost.Visible = true;
                lblRemarks.Visible = true;
                txtRemarks.Visible = true;
                btnSave.Text = "Update";
            }
            _wsSmsServicesClient = null;
            _ht = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.ToString();

        }
    }
    /// <summary>
    /// Deletes a record by ID and writes a success or failure popup into lblGridMsg. A result above
    /// 0 counts as success. This method has no catch, so a service exception goes straight to the
    /// page.
    /// </summary>
    private void Delete(int id)
    {
        WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
        System.Collections.Hashtable _ht = new System.Collections.Hashtable();
        DataTable _dt = new DataTable();
        _ht.Add("ID", id);
        _ht.Add("Identity", "Delete");
        int success = _wsSmsServicesClient.GetExecuteQuery("USP_libMstBook", _ht);
        if (success > 0)
        {
            lblGridMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            BindgrdAddBook();
        }
        else
        {
            lblGridMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        BindgrdAddBook();
        _wsSmsServicesClient = null;
        _ht = null;
    }

    //-------------------------------Update Record-----------------------------------------------------------------------------------

    private void Update()
    {
        if (btnSave.Text == "Update" && this.ViewState["UEDIT"].ToString() == "True")
        {
            lblMessage.Style.Add("display", "block");
            // The ID comes from ViewState set by grdAddBook_RowCommand. If no record was opened
            // for edit, Convert.ToInt32 on null gives 0, and that is sent as the ID.
            int id = Convert.ToInt32(this.ViewState["ID"]);
            WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable _ht = new System.Collections.Hashtable();
            //-------------- WEB Service properties----------------
            _ht.Add("Identity", "Update");
            _ht.Add("ID", id);
            _ht.Add("BookCode", txtBookCode.Text.Trim());
            _ht.Add("TypeID",this.DDLType.SelectedValue);
            _ht.Add("AccessNO", txtAccessNo.Text.Trim());
            _ht.Add("BarCodeNo", txtBarCode.Text.Trim());
            _ht.Add("BookTitleID", this.DDLTitle.SelectedValue);
            _ht.Add("CategoryID", this.DDLCategory.SelectedValue);
            _ht.Add("SubjectD", this.DDLSubject.SelectedValue);
            _ht.Add("LanguageID", this.DDLLanguage.SelectedValue);
            _ht.Add("PublisherID",this.DDLPublisher.SelectedValue);
            _ht.Add("EditionID", this.DDLEdition.SelectedValue);
            _ht.Add("AuthorID", this.DDLAuthor.SelectedValue);
            _ht.Add("CoAuthors", txtCoAuthors.Text.Trim());
            _ht.Add("ISBN", txtISBNNo.Text.Trim());
            _ht.Add("PublishYear", txtpublished.Text.Trim());
            _ht.Add("NoOfPages", txtPageno.Text.Trim());
            _ht.Add("RackID", this.DDLRack.SelectedValue);
            _ht.Add("PurchaseDate", txtPurchaseDate.Text.Trim());
            _ht.Add("PurchaseRate", txtPurchaseRate.Text.Trim());
            _ht.Add("Issuable", this.DDLIssuable.SelectedValue);
            _ht.Add("RecdCDWithBook", this.DDLWithCd.SelectedValue);
            // Status is sent as the selected item's display text. The insert path sends
            // DDLStatus.SelectedValue instead, so the two paths match only when each status item's
            // text equals its value.
            _ht.Add("Status", DDLStatus.SelectedItem.Text);
            _ht.Add("Reference", this.DDLReference.SelectedValue);
            _ht.Add("SourceID", this.DDLSource.SelectedValue);
            _ht.Add("Volume", this.DDLVolume.SelectedValue);
            _ht.Add("BookYear", txtBookYear.Text.Trim());
            _ht.Add("BillNo", txtBillNo.Text.Trim());
            _ht.Add("Remarks", txtRemarks.Text.Trim());
            _ht.Add("LostBy", txtLost.Text.Trim());
            _ht.Add("ClassNo", txtClassNo.Text.Trim());
            _ht.Add("ScrapDate", txtScrapDate.Text.Trim());
            _ht.Add("CourseID", ddlcourse.SelectedValue);
            _ht.Add("StreamID", ddlStream.SelectedValue);

            int success = _wsSmsServicesClient.GetExecuteQuery("USP_libMstBook", _ht);
            // A result above 0 is reported as updated; otherwise the failure popup appears.
            // Numeric fields are sent here as trimmed text, not converted, so a bad number reaches
            // the procedure rather than throwing on the page.
            if (success > 0)
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindgrdAddBook();
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

            _wsSmsServicesClient = null;
            _ht = null;
        }
        else
        {
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Opens an empty form in add mode when UADD is "True". Reset clears the fields and suggests
    /// the next codes. The purchase date then defaults to today in dd/MM/yyyy form: day 5 of month
    /// 3 gives "05/03/" followed by the four-digit year. FillBookCode runs a second time after
    /// Reset.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        if (this.ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            Reset();
            btnSave.Text = "Save";
            txtPurchaseDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
            FillBookCode();

            // Status, scrap date, lost-by and remarks are hidden because a new record takes its
            // status from DDLStatus as it stands after Reset.
            lblStatus.Visible = false;
            DDLStatus.Visible = false;
            lblScrapdate.Visible = false;
            txtScrapDate.Visible = false;
            lblLost.Visible = false;
            txtLost.Visible = false;
            lblRemarks.Visible = false;
            txtRemarks.Visible = false;
        }
        else
        {
            lblGridMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Closes the popup by hiding the light and fade elements, and clears the messages so none are
    /// left over when the form next opens.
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
    /// Chooses the action from the button caption and the permission flags. "Save" with UADD
    /// inserts, "Update" with UEDIT calls Update, and any other combination shows the denial popup.
    /// Any exception, including number parsing, is shown in red in lblMessage.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "block");
        try
        {
            // Insert path. Only the page count and the purchase rate are converted on the page,
            // with Convert.ToInt32. A blank value or one such as "12.5" throws FormatException
            // before the service is called, and that message is what the user sees.
            if (btnSave.Text == "Save" && this.ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
                System.Collections.Hashtable _ht = new System.Collections.Hashtable();
                //-------------- WEB Service properties----------------
                _ht.Add("Identity", "Insert");
                _ht.Add("TypeID", this.DDLType.SelectedValue);
                _ht.Add("BookCode", txtBookCode.Text.Trim());
                _ht.Add("AccessNO", txtAccessNo.Text.Trim());
                // Number is read from txtno, which Reset sets to "1" before each new entry; it is
                // sent only on insert.
                _ht.Add("Number", txtno.Text.Trim());
                _ht.Add("BarCodeNo", txtBarCode.Text.Trim());
                _ht.Add("BookTitleID", this.DDLTitle.SelectedValue);
                _ht.Add("CategoryID", this.DDLCategory.SelectedValue);
                _ht.Add("SubjectD", this.DDLSubject.SelectedValue);
                _ht.Add("LanguageID", this.DDLLanguage.SelectedValue);
                _ht.Add("PublisherID", this.DDLPublisher.SelectedValue);
                _ht.Add("EditionID", this.DDLEdition.SelectedValue);
                _ht.Add("AuthorID", this.DDLAuthor.SelectedValue);
                _ht.Add("CoAuthors", txtCoAuthors.Text.Trim());
                _ht.Add("ISBN", txtISBNNo.Text.Trim());
                _ht.Add("PublishYear", txtpublished.Text.Trim());
                _ht.Add("NoOfPages", Convert.ToInt32(txtPageno.Text));
                _ht.Add("RackID", this.DDLRack.SelectedValue);
                _ht.Add("PurchaseDate", txtPurchaseDate.Text.Trim());
                _ht.Add("PurchaseRate", Convert.ToInt32(txtPurchaseRate.Text));
                _ht.Add("Issuable", this.DDLIssuable.SelectedValue);
                _ht.Add("RecdCDWithBook", this.DDLWithCd.SelectedValue);
                _ht.Add("Reference", this.DDLReference.SelectedValue);
                _ht.Add("SourceID", this.DDLSource.SelectedValue);
                _ht.Add("Volume", this.DDLVolume.SelectedValue);
                _ht.Add("BookYear", txtBookYear.Text.Trim());
                _ht.Add("BillNo", txtBillNo.Text.Trim());
                _ht.Add("Remarks", txtRemarks.Text.Trim());
                _ht.Add("ClassNo", txtClassNo.Text.Trim());
                _ht.Add("Status", DDLStatus.SelectedValue);
                _ht.Add("LostBy", txtLost.Text.Trim());
                _ht.Add("ScrapDate", txtScrapDate.Text.Trim());
                _ht.Add("CourseID", this.ddlcourse.SelectedValue);
                _ht.Add("StreamID", this.ddlStream.SelectedValue);

                
                //-----------------Call Function------------------------
                int success = _wsSmsServicesClient.GetExecuteQuery("USP_libMstBook", _ht);
                //------------- Check Success and display message---------
                if (success > 0)
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindgrdAddBook();
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Duplicate Record !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                _wsSmsServicesClient = null;
                _ht = null;
            }
            else if (btnSave.Text == "Update" && this.ViewState["UEDIT"].ToString() == "True")
            {
                // Clears any old message before Update writes its own result. Update already
                // rebinds the grid on success, and this path binds it once more after the call.
                lblMessage.Style.Add("display", "block");
                lblMessage.Text = string.Empty;
                Update();
                BindgrdAddBook();
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMessage.ForeColor = System.Drawing.Color.Red;
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Clears the form through Reset, which also returns it to "Save" mode, and then hides all
    /// three message labels.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Reset();
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }
    /// <summary>
    /// Returns the form to add mode: it hides the edit-only controls, sets the caption to "Save"
    /// and clears the text fields. Dropdowns with a "Select" row go to index 0. Volume, Status and
    /// Source use -1, which clears their selection. The course and stream dropdowns and the
    /// purchase date are left as they are. FillBookCode runs last so the cleared code boxes get
    /// fresh suggestions.
    /// </summary>
    private void Reset()
    {
        lblStatus.Visible = false;
        DDLStatus.Visible = false;
        lblScrapdate.Visible = false;
        txtScrapDate.Visible = false;
        lblLost.Visible = false;
        txtLost.Visible = false;
        lblRemarks.Visible = false;
        txtRemarks.Visible = false;
        btnSave.Text = "Save";
        lblMessage.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
        txtBookCode.Text = string.Empty;
        txtAccessNo.Text = string.Empty;
        txtBarCode.Text = string.Empty;
        DDLTitle.SelectedIndex = 0;
        DDLCategory.SelectedIndex = 0;
        DDLSubject.SelectedIndex = 0;
        DDLLanguage.SelectedIndex = 0;
        DDLPublisher.SelectedIndex = 0;
        DDLEdition.SelectedIndex = 0;
        DDLType.SelectedIndex = 0;
        txtCoAuthors.Text = string.Empty;
        txtISBNNo.Text = string.Empty;
        txtpublished.Text = string.Empty;
        txtPageno.Text = string.Empty;
        DDLRack.SelectedIndex = 0;
        txtPurchaseRate.Text = string.Empty;
        DDLIssuable.SelectedIndex = 0;
        DDLWithCd.SelectedIndex = 0;
        DDLReference.SelectedIndex = 0;
        DDLVolume.SelectedIndex = -1;
        DDLStatus.SelectedIndex = -1;
        DDLSource.SelectedIndex = -1;
        txtScrapDate.Text = string.Empty;
        txtBookYear.Text = string.Empty;
        txtBillNo.Text = string.Empty;
        txtRemarks.Text = string.Empty;
        txtClassNo.Text = string.Empty;
        txtLost.Text = string.Empty;
        txtno.Text = "1";
        FillBookCode();
    }
    /// <summary>
    /// Entry point used by the search and filter handlers; it binds the grid with the current
    /// filter controls and page number.
    /// </summary>
    private void SearchGridNBind()
    {
        BindgrdAddBook();
    }
    /// <summary>
    /// Moves back one page if the stored page number is above 1; on page 1 nothing happens.
    /// </summary>
    protected void btnPrev_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        try
        {
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                BindgrdAddBook();
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Clears the go-to box and moves forward one page when the ceiling of CountRecord divided by
    /// the current page number is above 10. A count or page number in ViewState that cannot be
    /// converted throws, and the error text is shown in lblShowMsg.
    /// </summary>
    protected void btnNext_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        try
        {
            txtPageNoGo.Text = string.Empty;
            double pageDouble = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            double j = Math.Ceiling(pageDouble);
            if (j > 10)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
                BindgrdAddBook();
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Jumps to the page number typed into txtPageNoGo. Blank or "0" shows an error popup instead.
    /// The page count is the ceiling of CountRecord divided by pageSize. With 45 records that is 5,
    /// so entering 5 binds page 5 and entering 6 does nothing. Non-numeric text throws in
    /// Convert.ToInt32, and the exception text is written into lblGridMsg.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        try
        {
            lblGridMsg.Text = string.Empty;
            lblGridMsg.Style.Add("display", "block");
            if (txtPageNoGo.Text != null && txtPageNoGo.Text != string.Empty && txtPageNoGo.Text != "" && txtPageNoGo.Text != "0")
            {
                double pageDouble = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(pageSize);
                double j = Math.Ceiling(pageDouble);
                if (j >= Convert.ToInt32(txtPageNoGo.Text))
                {
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNoGo.Text);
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
    /// <summary>
    /// Runs the search with the current text, type and status filters, sets the stored page number
    /// to 1, then hides the message labels.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        SearchGridNBind();
        this.ViewState["PageNumber"] = 1;
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }

    //---------------------------------------------Autocompleated----------------------------------------------        
    [System.Web.Services.WebMethod(EnableSession = true)]
    public static BookTitle[] BindDatatoDropdown()
    {
        List<BookTitle> lstusers = new List<BookTitle>();
        //-----------WEB Service-------
        WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
        DataTable _dt = new DataTable();
        System.Collections.Hashtable _ht = new System.Collections.Hashtable();
        _ht.Add("Identity", "mstDDLBind");
        _ht.Add("TableName", "Title");
        _dt = _wsSmsServicesClient.GetTable("USP_libMstDDLBinds", _ht);
        if (_dt.Rows.Count > 0)
        {
            foreach (DataRow _drr in _dt.Rows)
            {
                BookTitle lst = new BookTitle();
                lst.ID = Convert.ToInt32(_drr["ID"].ToString());
                lst.FullName = _drr["FullName"].ToString();
                lstusers.Add(lst);
            }
        }
        return lstusers.ToArray();
    }

    /// <summary>
    /// Shape of one title entry returned by BindDatatoDropdown, so each entry carries an ID and a
    /// FullName.
    /// </summary>
    public class BookTitle
    {
        public int ID { get; set; }
        public string FullName { get; set; }
    }


    //----------------------------Search Gridview-------------------------------------------------------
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
    /// <summary>
    /// Changing the author only hides the message labels; it does not reload anything.
    /// </summary>
    protected void DDLAuthor_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblGridMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }
    /// <summary>
    /// The page number always goes back to 1, but the search runs only when the text is longer than
    /// 5 characters. "abcde" does not search and "abcdef" does. Shorter text waits for the search
    /// button.
    /// </summary>
    protected void txtSearch_TextChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        if (txtSearch.Text.Length > 5)
        {
            SearchGridNBind();
            lblContentMessage.Style.Add("display", "none");
            lblGridMsg.Style.Add("display", "none");
            lblMessage.Style.Add("display", "none");
            lblMessage.Style.Add("display", "none");
        }
    }
    /// <summary>
    /// A new type filter starts from page 1 and rebinds straight away. lblShowMsg is hidden through
    /// its style, so later errors written to its text are not seen until that style is changed.
    /// </summary>
    protected void ddltypesearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        lblShowMsg.Style.Add("display", "none");
        SearchGridNBind();
    }

    /// <summary>
    /// Fills the course dropdown from the ClassGroup master table with a "Select"/"0" row first.
    /// GetInstututionType shows this dropdown only for a College branch type.
    /// </summary>
    private void BindCourse()
    {
        try
        {
            WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable _ht = new System.Collections.Hashtable();
            DataTable _dt = new DataTable();
            _ht.Add("Identity", "mstBindDD");
            _ht.Add("TableName", "ClassGroup");
            _dt = _wsSmsServicesClient.GetTable("Usp_MasterBindData", _ht);
            DataRow dr = _dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            _dt.Rows.InsertAt(dr, 0);
            ddlcourse.DataSource = _dt;
            ddlcourse.DataTextField = "FullName";
            ddlcourse.DataValueField = "ID";
            ddlcourse.DataBind();
            _wsSmsServicesClient = null;
            _ht = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills the stream dropdown from the Stream master table with a "Select"/"0" row first. It is
    /// shown or hidden together with the course dropdown.
    /// </summary>
    private void BindStream()
    {
        try
        {
            WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
            System.Collections.Hashtable _ht = new System.Collections.Hashtable();
            DataTable _dt = new DataTable();
            _ht.Add("Identity", "mstBindDD");
            _ht.Add("TableName", "Stream");
            _dt = _wsSmsServicesClient.GetTable("Usp_MasterBindData", _ht);
            DataRow dr = _dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            _dt.Rows.InsertAt(dr, 0);
            ddlStream.DataSource = _dt;
            ddlStream.DataTextField = "FullName";
            ddlStream.DataValueField = "ID";
            ddlStream.DataBind();
            _wsSmsServicesClient = null;
            _ht = null;
            _dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Branch type from the last GetInstututionType call. As an instance field it is empty again on
    /// every postback; the same value also sits in the lblInstututeType hidden field.
    /// </summary>
    string Branchtype = string.Empty;
    /// <summary>
    /// Reads the branch type from the first returned row and puts it in the field and the hidden
    /// field. "School" hides the course and stream controls with their labels and "College" shows
    /// them. Any other value leaves their visibility as it was. No catch here, so a service failure
    /// escapes to Page_Load.
    /// </summary>
    protected void GetInstututionType()
    {
        Branchtype = string.Empty;
        WebService.SmsServicesClient _wsSmsServicesClient = new WebService.SmsServicesClient();
        System.Collections.Hashtable _ht = new System.Collections.Hashtable();
        DataTable _dt = new DataTable();
        _ht.Add("Identity", "GetBranchType");
        _dt = _wsSmsServicesClient.GetTable("USP_masterBindData", _ht);
        if (_dt.Rows.Count > 0)
        {
            Branchtype = _dt.Rows[0]["BranchType"].ToString();
            lblInstututeType.Value = _dt.Rows[0]["BranchType"].ToString();

            if (_dt.Rows[0]["BranchType"].ToString() == "School")
            {
                Label2.Visible = false;
                ddlcourse.Visible = false;
                Label3.Visible = false;
                ddlStream.Visible = false;
            }
            else if (_dt.Rows[0]["BranchType"].ToString() == "College")
            {
                Label2.Visible = true;
                ddlcourse.Visible = true;
                Label3.Visible = true;
                ddlStream.Visible = true;
            }
        }
    }
}
