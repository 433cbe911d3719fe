/*
 * Lists library fine records for the session's financial year in one of two grids, due fines or
 * advance fines, and lets the user open a record in a popup, record a payment or delete it. Every
 * read and write goes through SmsServicesClient to USP_libTblBookIssue, with the action picked by
 * an "Identity" entry in a Hashtable. Paging state is kept in ViewState: "Pagenumber" holds the
 * current page and "TotalCount" holds the match total from the last bind. The Prev, Next, Go and
 * Search handlers change the page and then rebind whichever grid rbDueFine selects. The chosen
 * record's ID is kept in Session, as "ID" for due fines and "AdvId" for advance fines, between the
 * row command that opens the popup and btnSave_Click.
 */
using System;
using WebService;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Library_DueAdvanceFine : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            // Setup runs only on the first request. Postbacks reuse the rights and page number
            // already kept in ViewState.
            if (!IsPostBack)
            {
                ViewState["Pagenumber"] = 1;
                // Admins get all five rights as the string "True" without a service call.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;
                    BindDueLibFineGrid();
                }
                else  if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // For users the due-fine grid is bound right after the rights are loaded, so
                    // it is the first view shown.
                    CheckPermission();

                    AllContent.Visible = true;
                    BindDueLibFineGrid();
                }
                else
                {
                    // A user type other than ADMIN or USER gets only the denied message, and
                    // AllContent is not made visible here.
                    lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }
        else
        {
            // Passing true ends the response here, so no postback handler runs without a session.
            Response.Redirect("~/Login.aspx", true);
        }
    }

    /// <summary>
    /// Loads the five rights for the "Due Advance" menu from the login procedure. If no row comes
    /// back or the call throws, every right becomes "False", and an exception's message goes to
    /// lblShowMsg.
    /// </summary>
    public void CheckPermission()
    {
        try
        {
            SmsServicesClient objService = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Due Advance");
            dt = objService.GetTable("USP_login", ht);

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
            objService = null;
            ht = null;
            dt = null;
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
    /// Binds one page of due fines for Session["FY"]. The "Count" column of the first row is the
    /// match total used by the paging handlers.
    /// </summary>
    private void BindDueLibFineGrid()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindLibDueFine");
            ht.Add("FY", Session["FY"]);
            if (txtSearch.Text == "" && txtSearch.Text == string.Empty && txtSearch.Text == null)
            {
                ht.Add("Search", "");
            }
            else
            {
                // The trimmed search text is sent, so an empty box sends an empty string.
                ht.Add("Search", txtSearch.Text.Trim());
            }
            // Pagenumber may hold an int, or the string stored by btnGo_Click, and it is passed on
            // as it is.
            ht.Add("PageNumber", ViewState["Pagenumber"]);
            dt = objService.GetTable("USP_libTblBookIssue", ht);
            if (dt.Rows.Count > 0)
            {
                grdLibDueFine.DataSource = dt;
                grdLibDueFine.DataBind();

                //Show TotalCount
                lblRecordCount.Text = dt.Rows[0]["Count"].ToString();
                // The total is kept as a string. btnNext_Click and btnGo_Click parse it back with
                // Convert.ToInt32.
                ViewState["TotalCount"] = dt.Rows[0]["Count"].ToString();
            }
            else
            {
                // When no rows come back, lblRecordCount and TotalCount keep the values set by the
                // previous bind.
                grdLibDueFine.DataSource = null;
                grdLibDueFine.DataBind();
            }
            objService = null;
            dt = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Works like BindDueLibFineGrid but asks for advance fines, sends the filter under the key
    /// "search" and fills grdLibAdvanceFine.
    /// </summary>
    private void BindLibAdvanceFine()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindLibAdvanceFine");
            ht.Add("FY", Session["FY"]);
            ht.Add("PageNumber", ViewState["Pagenumber"]);
            if (txtSearch.Text != "" && txtSearch.Text != null && txtSearch.Text != string.Empty)
            {
                ht.Add("search", txtSearch.Text.Trim());
            }
            else
            {
                ht.Add("search", "");
            }
            dt = objService.GetTable("USP_libTblBookIssue", ht);
            if (dt.Rows.Count > 0)
            {
                grdLibAdvanceFine.DataSource = dt;
                grdLibAdvanceFine.DataBind();

                //Show TotalCount
                lblRecordCount.Text = dt.Rows[0]["Count"].ToString();
                ViewState["TotalCount"] = dt.Rows[0]["Count"].ToString();
            }
            else
            {
                // Binding the empty table clears the grid's rows.
                grdLibAdvanceFine.DataSource = dt;
                grdLibAdvanceFine.DataBind();
            }
        }
        catch (Exception ex)
        {
            Page.Response.Write("<script>alert('" + ex.Message + "');</script>");
        }
    }

    /// <summary>
    /// Page 1 is the floor, so Prev on the first page does nothing. The Go box is cleared so it
    /// does not show a stale page.
    /// </summary>
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        try
        {
            txtPageNoGo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["Pagenumber"]) > 1)
            {
                ViewState["Pagenumber"] = Convert.ToInt32(ViewState["Pagenumber"]) - 1;
                // The checked radio button decides which of the two grids is paged.
                if (rbDueFine.Checked == true)
                {
                    BindDueLibFineGrid();
                }
                else
                {
                    BindLibAdvanceFine();
                }
            }
        }
        catch (Exception ex)
        {
            Page.Response.Write("<script>alert('" + ex.Message + "');</script>");
        }
    }

    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        try
        {
            txtPageNoGo.Text = string.Empty;
            // The total is divided by the current page number, not by a page size. For example, 45
            // records on page 3 give 15, which is more than 10, so the page advances. On page 5
            // they give 9, and nothing happens.
            double count = Convert.ToInt32(ViewState["TotalCount"]) / Convert.ToDouble(ViewState["Pagenumber"]);
            double newcount = Math.Ceiling(count);
            if (newcount > 10)
            {
                ViewState["Pagenumber"] = Convert.ToInt32(ViewState["Pagenumber"]) + 1;
                if (rbDueFine.Checked == true)
                {
                    BindDueLibFineGrid();
                }
                else
                {
                    BindLibAdvanceFine();
                }
            }
        }
        catch (Exception ex)
        {
            Page.Response.Write("<script>alert('" + ex.Message + "');</script>");
        }
    }

    protected void btnGo_Click(object sender, EventArgs e)
    {
        try
        {
            // Blank and "0" are skipped. Text that is not a number throws in Convert, and the
            // catch shows it as an alert.
            if (txtPageNoGo.Text != "" && txtPageNoGo.Text != null && txtPageNoGo.Text != string.Empty && txtPageNoGo.Text != "0")
            {
                // Assumes 10 rows per page. For example, 25 records give ceiling(2.5) = 3 pages,
                // so page 3 is accepted and page 4 is ignored.
                double count = Convert.ToInt32(ViewState["TotalCount"]) / Convert.ToDouble(10);
                double newcount = Math.Ceiling(count);
                if (newcount >= Convert.ToInt32(txtPageNoGo.Text.Trim()))
                {
                    // The trimmed text is stored as a string. Later Convert.ToInt32 calls in Prev
                    // and Next parse it back.
                    ViewState["Pagenumber"] = txtPageNoGo.Text.Trim();
                    if (rbDueFine.Checked == true)
                    {
                        BindDueLibFineGrid();
                    }
                    else
                    {
                        BindLibAdvanceFine();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Page.Response.Write("<script>alert('" + ex.Message + "');</script>");
        }
    }

    /// <summary>
    /// Switching to due fines restarts at page 1, swaps which grid is visible and zeroes the
    /// popup's amount boxes.
    /// </summary>
    protected void rbDueFine_CheckedChanged(object sender, EventArgs e)
    {
        lblMessage.Text = string.Empty;
        ViewState["Pagenumber"] = 1;
        BindDueLibFineGrid();

        grdLibAdvanceFine.Visible = false;
        grdLibDueFine.Visible = true;
        txtPaidFine.Text = "0";
        txtLibAdvFine.Text = "0";
        txtLibAdvPaidFine.Text = "0";
        txtFinallibFine.Text = "0";
    }

    /// <summary>
    /// Same as the due-fine switch, but it binds and shows the advance grid instead.
    /// </summary>
    protected void rbAdvanceFine_CheckedChanged(object sender, EventArgs e)
    {
        lblMessage.Text = string.Empty;
        ViewState["Pagenumber"] = 1;
        BindLibAdvanceFine();

        grdLibDueFine.Visible = false;
        grdLibAdvanceFine.Visible = true;
        txtPaidFine.Text = "0";
        txtLibAdvFine.Text = "0";
        txtFinallibFine.Text = "0";
    }

    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        // A new search always starts from the first page.
        ViewState["Pagenumber"] = 1;
        if (rbDueFine.Checked == true)
        {
            BindDueLibFineGrid();
        }
        else
        {
            BindLibAdvanceFine();
        }
    }

    protected void grdLibDueFine_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // "Edites" and "Deletes" must match the CommandName on the grid's row buttons, and
        // CommandArgument must be the record ID.
        if (e.CommandName == "Edites")
        {
            try
            {
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                string Id = e.CommandArgument.ToString();
                // The ID is kept in Session because GetDetails and btnSave_Click read it from
                // there, not from a parameter.
                Session["ID"] = Id;
                GetDetails(Convert.ToInt32(Id));
            }
            catch (Exception ex)
            {
                Page.Response.Write("<script>alert('" + ex.Message + "');</script>");
            }
        }
        else if (e.CommandName == "Deletes")
        {
            try
            {
                string Id = e.CommandArgument.ToString();
                WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                ht.Add("Identity", "LibDeleteDueFine");
                ht.Add("Id", Convert.ToInt32(Id));
                int result = objService.GetExecuteQuery("USP_libTblBookIssue", ht);
                if (result > 0)
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Data Deleted Successfully..!!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                // The grid is rebound whether or not a row was deleted. The success message
                // appears only when at least one row was affected.
                BindDueLibFineGrid();
            }
            catch (Exception ex)
            {
                Page.Response.Write("<script>alert('" + ex.Message + "');</script>");
            }
        }
    }

    /// <summary>
    /// Only hides the popup. Its fields keep their values until another record fills them.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
    }

    /// <summary>
    /// The lookup uses Session["ID"], not the id argument, so the row command must set
    /// Session["ID"] first. If no row is found, the popup keeps its earlier values.
    /// </summary>
    protected void GetDetails(int id)
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("@identity", "GetLibDueFineDetails");
            ht.Add("id", Session["ID"]);
            ht.Add("FY", Session["FY"]);
            dt = objService.GetTable("USP_libTblBookIssue", ht);
            if (dt.Rows.Count > 0)
            {
                lblAdmno.Text = dt.Rows[0]["AdmissionNo"].ToString();
                lblStudentName.Text = dt.Rows[0]["StudentName"].ToString();
                lblClass.Text = dt.Rows[0]["Class"].ToString();
                lblSection.Text = dt.Rows[0]["Section"].ToString();
                txtIssueDate.Text = dt.Rows[0]["IssueDate"].ToString();
                txtReturnDate.Text = dt.Rows[0]["ReturnDate"].ToString();
                txtDate.Text = dt.Rows[0]["BookReturnDate"].ToString();
                txtAccesnNo.Text = dt.Rows[0]["AccessNo"].ToString();
                txtbarcode.Text = dt.Rows[0]["BarCodeNo"].ToString();
                txtLibDueFine.Text = dt.Rows[0]["DueFine"].ToString();
                lblBookName.Text = dt.Rows[0]["Booktitle"].ToString();
            }
        }
        catch (Exception ex)
        {
            Page.Response.Write("<script>alert('" + ex.Message + "');</script>");
        }
    }

    protected void Reset()
    {
        lblAdmno.Text = string.Empty;
        lblStudentName.Text = string.Empty;
        lblClass.Text = string.Empty;
        lblSection.Text = string.Empty;
        txtIssueDate.Text = string.Empty;
        txtReturnDate.Text = string.Empty;
        txtDate.Text = string.Empty;
        txtAccesnNo.Text = string.Empty;
        txtbarcode.Text = string.Empty;
        txtLibDueFine.Text = string.Empty;
        lblBookName.Text = string.Empty;
    }

    /// <summary>
    /// The mode comes from txtLibDueFine. A positive decimal such as "12.50" takes the due-fine
    /// receipt path with Session["ID"]. Blank, "0" or non-numeric text takes the advance payment
    /// path with Session["AdvId"].
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        decimal dueFine;
        if (decimal.TryParse(txtLibDueFine.Text, out dueFine) && dueFine > 0)
        {
            try
            {
                WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                ht.Add("ID", Session["ID"]);
                ht.Add("Identity", "LibRecieveFine");
                // Both paths send the amount in txtFinallibFine, not the due fine shown in the
                // popup.
                ht.Add("Duefine", txtFinallibFine.Text);
                int result = objService.GetExecuteQuery("USP_libTblBookIssue", ht);
                if (result > 0)
                {
                    lblMessage.Visible = true;
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Due Fine Recieved!!</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                // The due grid is rebound even when no row was affected, so the list always
                // reflects the stored data.
                BindDueLibFineGrid();
            }
            catch (Exception ex)
            {
                Page.Response.Write("<script>alert('" + ex.Message + "');</script>");
            }
        }
        else
        {
            try
            {
                WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                ht.Add("ID", Session["AdvId"]);
                ht.Add("Identity", "LibPaidAdvanceFine");
                ht.Add("AdvanceFine", txtFinallibFine.Text);
                int result = objService.GetExecuteQuery("USP_libTblBookIssue", ht);
                if (result > 0)
                {
                    lblMessage.Visible = true;
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Paid Successfully!!..</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                BindLibAdvanceFine();
            }
            catch (Exception ex)
            {
                Page.Response.Write("<script>alert('" + ex.Message + "');</script>");
            }
        }
    }

    /// <summary>
    /// Handles "Edites" and "Deletes" for the advance-fine grid, the same way
    /// grdLibDueFine_RowCommand does for due fines.
    /// </summary>
    protected void grdLibAdvanceFine_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            lblShowMsg.Visible = false;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            txtLibAdvPaidFine.Text = "0";
            txtFinallibFine.Text = "0";
            // Setting the due fine to "0" makes a later btnSave_Click take the advance payment
            // path.
            txtLibDueFine.Text = "0";
            string Id = e.CommandArgument.ToString();
            // The advance record's ID goes in Session["AdvId"], the key that GetAdvanceFineDetails
            // and the advance path of btnSave_Click read.
            Session["AdvId"] = Id;
            GetAdvanceFineDetails(Convert.ToInt32(Id));
        }
        else if (e.CommandName == "Deletes")
        {
            try
            {
                string Id = e.CommandArgument.ToString();
                WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                ht.Add("Identity", "LibDeleteAdvFine");
                ht.Add("ID", Id);
                int result = objService.GetExecuteQuery("USP_libTblBookIssue", ht);
                if (result > 0)
                {
                    
                    lblMessage.Visible = true;
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Data Deleted Successfully!!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                BindLibAdvanceFine();
            }
            catch (Exception ex)
            {
                Page.Response.Write("<script>alert('" + ex.Message + "');</script>");
            }
        }
    }

    /// <summary>
    /// Like GetDetails, but it reads Session["AdvId"] and fills txtLibAdvFine instead of
    /// txtLibDueFine.
    /// </summary>
    protected void GetAdvanceFineDetails(int id)
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "GetLibAdvFineDetails");
            ht.Add("ID", Session["AdvId"]);
            ht.Add("FY", Session["FY"]);
            dt = objService.GetTable("USP_libTblBookIssue", ht);
            if (dt.Rows.Count > 0)
            {
                lblAdmno.Text = dt.Rows[0]["AdmissionNo"].ToString();
                lblStudentName.Text = dt.Rows[0]["StudentName"].ToString();
                lblClass.Text = dt.Rows[0]["Class"].ToString();
                lblSection.Text = dt.Rows[0]["Section"].ToString();
                txtIssueDate.Text = dt.Rows[0]["IssueDate"].ToString();
                txtReturnDate.Text = dt.Rows[0]["ReturnDate"].ToString();
                txtDate.Text = dt.Rows[0]["BookReturnDate"].ToString();
                txtAccesnNo.Text = dt.Rows[0]["AccessNo"].ToString();
                txtbarcode.Text = dt.Rows[0]["BarCodeNo"].ToString();
                txtLibAdvFine.Text = dt.Rows[0]["AdvanceFine"].ToString();
                lblBookName.Text = dt.Rows[0]["Booktitle"].ToString();
            }
        }
        catch (Exception ex)
        {
            Page.Response.Write("<script>alert('" + ex.Message + "');</script>");
        }
    }

    /// <summary>
    /// Sets the popup to the due-fine layout. It shows the shared record fields and the due and
    /// paid boxes, and it hides the advance boxes.
    /// </summary>
    protected void Imgbtn_Click(object sender, ImageClickEventArgs e)
    {
        lblAdmno.Visible = true;
        lblStudentName.Visible = true;
        lblClass.Visible = true;
        lblSection.Visible = true;
        txtIssueDate.Visible = true;
        txtReturnDate.Visible = true;
        txtDate.Visible = true;
        txtAccesnNo.Visible = true;
        txtbarcode.Visible = true;

        lblDueFine.Visible = true;
        lblLibDueFine.Visible = true;
        txtLibDueFine.Visible = true;
        lblLibPaidFine.Visible = true;
        txtPaidFine.Visible = true;
        lblBookName.Visible = true;

        lblLibAdvFine.Visible = false;
        txtLibAdvFine.Visible = false;
        txtLibAdvPaidFine.Visible = false;
        lblLibAdvpaidFine.Visible = false;

        // Zeroing txtLibDueFine means a save from this layout takes the advance path until a
        // positive due fine is loaded or typed.
        txtLibDueFine.Text = "0";
        txtPaidFine.Text = "0";
        txtFinallibFine.Text = "0";
        lblMessage.Visible = false;

    }

    /// <summary>
    /// Sets the popup to the advance-fine layout. It hides the due boxes and shows the advance and
    /// advance-paid boxes, and txtLibDueFine keeps its text while hidden.
    /// </summary>
    protected void Imgbtn_Click1(object sender, ImageClickEventArgs e)
    {
        lblAdmno.Visible = true;
        lblStudentName.Visible = true;
        lblClass.Visible = true;
        lblSection.Visible = true;
        txtIssueDate.Visible = true;
        txtReturnDate.Visible = true;
        txtDate.Visible = true;
        txtAccesnNo.Visible = true;
        txtbarcode.Visible = true;

        lblLibDueFine.Visible = false;
        txtLibDueFine.Visible = false;
        lblBookName.Visible = true;

        lblLibAdvFine.Visible = true;
        txtLibAdvFine.Visible = true;
        lblLibPaidFine.Visible = false;
        txtPaidFine.Visible = false;
        lblLibAdvpaidFine.Visible = true;
        txtLibAdvPaidFine.Visible = true;

        txtPaidFine.Text = "0";
        lblMessage.Visible = false;
    }

}
