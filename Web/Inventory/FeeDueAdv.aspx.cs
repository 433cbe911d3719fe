/*
 * Runs a page for recording and listing a student's fee due or advance amount, with every read and
 * write going through a SOAP-style service client that calls named stored procedures with a
 * Hashtable of parameters. On first load it checks the session and sets the user's rights, then
 * fills the branch list and the paged grid. Rights are held in ViewState as the strings "True" or
 * "False" and checked by the add, save and delete handlers. The current page lives in
 * ViewState["PageNumber"] and the total row count in ViewState["CountRecord"], and the paging
 * handlers read both before calling BindgrdFee again. A student is picked by admission number,
 * directly or through a popup search grid, and the resulting ID is kept in lblAdmissionID for the
 * save.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

public partial class Inventory_FeeDueAdv : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        // Any request without a UserID in session, postback or not, is sent to the login page; the
        // true argument ends the response there.
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {

                // Paging starts at page 1, and BindgrdFee falls back to this value whenever the
                // page-number box is blank or "0".
                ViewState["PageNumber"] = 1;

                // Admins get every right without a service call; this must happen before
                // BindgrdFee, because the later handlers read these ViewState keys with ToString
                // and expect them to be set.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;
                    BindBranch();
                    BindgrdFee();

                }
                else
                {
                    // Only the types ADMIN and USER are handled, compared in upper case; for any
                    // other type no rights are set and nothing is bound.
                    if (Session["UserType"].ToString().ToUpper() == "USER")
                    {
                        CheckPermission();
                        if (ViewState["UVIEW"].ToString() == "True")
                        {
                            AllContent.Visible = true;
                            BindBranch();
                            BindgrdFee();
                        }
                        else
                        {
                            // The message is raw HTML for an overlay popup, so the label must
                            // render it without encoding.
                            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                    }
                }
            }
        }

        else { Response.Redirect("~/Login.aspx", true); }
    }

    #region CheckPermission
    /// <summary>
    /// Loads this user's rights for the "IDue/Advance" menu by sending the session user name and
    /// password to USP_login. The first returned row supplies the five flags as strings. With no
    /// row, or if the call throws, all five are set to "False", so later checks deny rather than
    /// fail on a missing key.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            System.Collections.Hashtable htcolumn = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();

            htcolumn.Add("Identity", "CheckPermission");
            htcolumn.Add("UserName", Session["UserName"]);
            htcolumn.Add("Password", Session["Password"]);
            htcolumn.Add("MenuName", "IDue/Advance");

            dt = ws.GetTable("USP_login", htcolumn);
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
            ws = null;
            htcolumn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMsgSearch.Text = ex.Message;
        }
    }
    #endregion
    #region Function and Procedure
    #region BindBranch
    /// <summary>
    /// Fills the branch drop-down, showing ShortCode and posting back ID. BindgrdFee sends this
    /// list's SelectedValue as BranchID, so this has to run first on a fresh load. Any exception is
    /// ignored and the list stays empty.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            System.Collections.Hashtable htcolumn = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();

            htcolumn.Add("Identity", "BindBranch");
            htcolumn.Add("UserID", Session["Userid"].ToString());
            htcolumn.Add("FY", Session["FY"].ToString());
            dt = ws.GetTable("Usp_MasterBindData", htcolumn);
            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dt;
            ddlSerachBranch.DataBind();
            ws = null;
            htcolumn = null;
            dt = null;
        }
        catch (Exception)
        {
        }
    }
    #endregion
    #region BindgrdFee
    /// <summary>
    /// Loads one page of saved due and advance rows for the financial year and selected branch into
    /// the grid, and the totals into the footer labels. The stored procedure returns two tables:
    /// the first holds the page rows plus a "count" column repeated on each row, and the second
    /// holds the summed dueamount and AdvAmount. Failures, such as a non-numeric page box, are
    /// shown as the exception message in lblMsgSearch.
    /// </summary>
    private void BindgrdFee()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            System.Collections.Hashtable htcolumn = new System.Collections.Hashtable();
            System.Data.DataSet ds = new DataSet();

            htcolumn.Add("Idintity", "GridBind");
            htcolumn.Add("FY", Session["FY"]);

            htcolumn.Add("BranchID", ddlSerachBranch.SelectedValue);
            // A typed page number wins over the stored one; for example, "3" in txtPageNo asks for
            // page 3 even if ViewState still holds 1. Non-numeric text throws here and ends up in
            // the catch.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htcolumn.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htcolumn.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }

            // The name search is sent only when the box has text, so an empty box lists every row
            // for the branch.
            if (txtSearchStuName.Text != null && txtSearchStuName.Text != string.Empty && txtSearchStuName.Text != "")
            {
                htcolumn.Add("search", txtSearchStuName.Text.Trim());
            }

            ds = ws.GetDataset("USP_stkFeeDueAdv", htcolumn);
            if (ds.Tables[0].Rows.Count > 0)
            {
                grdshowConcessionFee.DataSource = ds.Tables[0];
                grdshowConcessionFee.DataBind();
                // "count" is read from the first row and stored for btnGo_Click and imgNext_Click,
                // which use it to work out the number of pages.
                lblRecordCount.Text = ds.Tables[0].Rows[0]["count"].ToString();
                ViewState["CountRecord"] = ds.Tables[0].Rows[0]["count"];

            }
            else
            {
                // The empty table is still bound so the grid clears instead of keeping the
                // previous page.
                grdshowConcessionFee.DataSource = ds.Tables[0];
                grdshowConcessionFee.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>No Record Found</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }

            // If the totals table is empty, the two total labels keep whatever they showed before.
            if (ds.Tables[1].Rows.Count > 0)
            {
                lbltotalgrdDue.Text = ds.Tables[1].Rows[0]["dueamount"].ToString();
                lbltotalgrdAdv.Text = ds.Tables[1].Rows[0]["AdvAmount"].ToString();
            }
            ws = null;
            htcolumn = null;
            ds = null;
        }


        catch (Exception ex)
        { lblMsgSearch.Text = ex.Message; }
    }



    #endregion
    #region Events

    #region btnAddNewClick
    /// <summary>
    /// Clears the entry form for a new record, but only when the add right is "True".
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            Reset();
        }
        else
        {
            lblMsgSearch.Style.Add("Display", "block");
            lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    #endregion

    #region btnAddmissionSearch
    /// <summary>
    /// Looks up the typed admission number and shows "Name (Class - Section)". The student's ID is
    /// stored in lblAdmissionID, which btnSave_Click needs. A blank box does nothing.
    /// </summary>
    protected void btnAddmissionSearch_Click(object sender, EventArgs e)
    {
        lblMsgSearch.Style.Add("Display", "none");
        try
        {

            if (txtAdmissionNo.Text != null && txtAdmissionNo.Text != string.Empty && txtAdmissionNo.Text != "")
            {
                WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                System.Collections.Hashtable htcolumn = new System.Collections.Hashtable();
                System.Data.DataTable dt = new System.Data.DataTable();

                htcolumn.Add("FY", Session["FY"]);
                htcolumn.Add("AdmissionNo ", txtAdmissionNo.Text.Trim());
                htcolumn.Add("Identity", "SearchAddmission");
                dt = ws.GetTable("USP_SearchAdmission", htcolumn);
                if (dt.Rows.Count > 0)
                {
                    // The student fields are HTML-encoded because this label, like the message
                    // labels, renders its text as markup.
                    lblName.Text = HttpUtility.HtmlEncode(dt.Rows[0]["StudentName"].ToString() + " (" + dt.Rows[0]["Class"].ToString() + " - " + dt.Rows[0]["Section"].ToString() + ")");
                    lblAdmissionID.Text = dt.Rows[0]["ID"].ToString();
                    lblShowMsg.Style.Add("display", "none");

                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Exists</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                ws = null;
                htcolumn = null;
                dt = null;

            }
        }
        catch (Exception ex)
        { lblShowMsg.Text = ex.Message; }
    }
    #endregion
    #region btnSave
    /// <summary>
    /// Inserts one due-or-advance record for the selected student. It requires the add right, the
    /// button caption "Save" and a looked-up admission ID; without an ID it returns silently.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "block");
        try
        {
            // If the caption is not "Save" or the add right is missing, the user sees the same
            // "Permission Denied" message.
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {

                if (lblAdmissionID.Text != "" && btnSave.Text == "Save")
                {

                    // Exactly one of the two amounts may be positive. Adv 0 and Due 0 is rejected,
                    // as is Adv 200 and Due 150; Adv 0 and Due 500 is accepted. Non-numeric text
                    // throws, and the exception message is shown.
                    if ((Convert.ToInt32(txtAdv.Text) == 0 && Convert.ToInt32(txtDue.Text) == 0) || (Convert.ToInt32(txtAdv.Text) > 0 && Convert.ToInt32(txtDue.Text) > 0))
                    {
                        lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Due or Adv Can't be >0 and Both Amount > 0</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    else
                    {
                        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                        System.Collections.Hashtable htcolumn = new System.Collections.Hashtable();
                        htcolumn.Add("FY", Session["FY"]);
                        htcolumn.Add("DueAmount", Convert.ToInt32(txtDue.Text.Trim()));
                        htcolumn.Add("AdmissionID", Convert.ToInt32(lblAdmissionID.Text.Trim()));
                        htcolumn.Add("AdvAmount", Convert.ToInt32(txtAdv.Text.Trim()));
                        htcolumn.Add("UserID", Session["UserID"]);
                        // The date goes to the service as text in whatever format the box holds;
                        // Reset fills it as dd/MM/yyyy.
                        htcolumn.Add("SaleDate", txtDateSelect.Text.Trim());
                        htcolumn.Add("SaleNo", txtBillNo.Text.Trim());
                        htcolumn.Add("Idintity", "Insert");

                        int res = ws.GetExecuteQuery("USP_stkFeeDueAdv", htcolumn);
                        // A positive affected-row count means success and refreshes the grid; zero
                        // is reported as the record already being in use.
                        if (res > 0)
                        {
                             lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                            BindgrdFee();
                        }
                        else
                        {
                             lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Record already in use. Try other one!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        }
                        ws = null;
                        htcolumn = null;
                    }

                }
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        { lblShowMsg.Text = ex.Message; }
    }
    #endregion

    #region grdshowConcessionFee
    /// <summary>
    /// Only the "Deletes" command is handled. Its CommandArgument carries the row ID, which is
    /// passed on only when the delete right is "True".
    /// </summary>
    protected void grdshowConcessionFee_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Deletes")
        {
            lblMsgSearch.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = (e.CommandArgument).ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }

    }
    #endregion

    #region Delete
    /// <summary>
    /// Deletes one record by ID through the same stored procedure with the "Delete" action; a
    /// positive affected-row count reloads the grid on the current page.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            System.Collections.Hashtable htcolumn = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();

            htcolumn.Add("FY", Session["FY"]);
            htcolumn.Add("Idintity", "Delete");
            htcolumn.Add("ID",ID);
            
            int res = ws.GetExecuteQuery("USP_stkFeeDueAdv", htcolumn);

            if (res > 0)
            {
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Data Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindgrdFee();
            }
            else
            {
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Data  not Deleted </h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            ws = null;
            htcolumn = null;

        }
        catch (Exception ex) { lblMsgSearch.Text = ex.Message; }
    }
    #endregion
    #endregion

    #region btnReset

    /// <summary>
    /// Besides clearing the form, this puts the save button's caption back to "Save", which
    /// btnSave_Click requires.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Reset();
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        btnSave.Text = "Save";

    }
    #region Reset
    /// <summary>
    /// Clears the student selection and the inputs. The date is set to today as dd/MM/yyyy, and
    /// both amounts are set to "0" so they parse as numbers when saved.
    /// </summary>
    private void Reset()
    {
        txtAdmissionNo.Text = string.Empty;
        txtSearchStuName.Text = string.Empty;
        txtDateSelect.Text = DateTime.Now.ToString("dd/MM/yyyy");
        txtBillNo.Text = string.Empty;
        lblAdmissionID.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        lblName.Text = string.Empty;
        lblSection.Text = string.Empty;
        lblClass.Text = string.Empty;
        lblStream.Text = string.Empty;
        lblMsgSearch.Style.Add("display", "none");
        txtAdv.Text = "0";
        txtDue.Text = "0";
    }
    #endregion
    #endregion

    #region Footer
    #region btnGo_Click
    /// <summary>
    /// Jumps to the page typed in txtPageNo. It assumes ten rows per page: with CountRecord 23,
    /// 23/10 = 2.3 rounds up to 3, so pages 1 to 3 load and page 4 is ignored with no message.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double quotient = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double totalPage = Math.Ceiling(quotient);
                if (totalPage >= Convert.ToInt32(txtPageNo.Text))
                {
                    // The page number is also saved to ViewState, so Prev and Next move on from
                    // this page after they clear the box.
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindgrdFee();
                }
            }
            else
            {
                lblMsgSearch.Style.Add("display", "block");
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex) { lblMsgSearch.Text = ex.Message; }
    }
    #endregion

    #region imgClose_Click
    /// <summary>
    /// Hides the entry popup (light), its backdrop (fade) and both message labels.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }
    #endregion

    #region Button1_Click
    /// <summary>
    /// Opens the student-search popup over the backdrop with an empty result grid and empty
    /// filters.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        Div1.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
        txtSearchAdmnNo.Text = string.Empty;
        txtSarchFatherName.Text = string.Empty;
    }
    #endregion
    #endregion

    #region Footer
    #region imgPrev_Click
    /// <summary>
    /// Clears the page box first so BindgrdFee uses the ViewState page, then steps back one page;
    /// page 1 is the floor.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindgrdFee();
            }
        }
        catch (Exception ex) { lblMsgSearch.Text = ex.Message; }
    }
    #endregion
    #region imgNext_Click
    /// <summary>
    /// Clears the page box so the incremented ViewState page is the one BindgrdFee requests.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double quotient = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double totalPage = Math.Ceiling(quotient);
            if (totalPage > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindgrdFee();
            }

        }
        catch (Exception ex) { lblMsgSearch.Text = ex.Message; }
    }
    #endregion
    #endregion

    #region ddlSerachBranch_SelectedIndexChanged
    /// <summary>
    /// Rebinds for the new branch, keeping the current page number.
    /// </summary>
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindgrdFee();
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }
    #endregion
    #region btnSearch_Click
    /// <summary>
    /// A new search always starts at page 1 and clears the typed page so the ViewState value is
    /// used.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        lblMsgSearch.Style.Add("Display", "none");
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindgrdFee();
        Div1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }
    #endregion
    #region ImgCloseDiv_Click
    /// <summary>
    /// Closes the student-search popup and shows the entry popup again, keeping the backdrop
    /// visible.
    /// </summary>
    protected void ImgCloseDiv_Click(object sender, ImageClickEventArgs e)
    {
        fade.Style.Add("display", "block");
        Div1.Style.Add("display", "none");
        light.Style.Add("display", "block");
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }
    #endregion
    #region Find Admission
    #region Button1_Click1

    /// <summary>
    /// Opens the student-search popup the same way Button1_Click does.
    /// </summary>
    protected void Button1_Click1(object sender, EventArgs e)
    {
        Div1.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
        txtSearchAdmnNo.Text = string.Empty;
        txtSarchFatherName.Text = string.Empty;


    }
    #endregion
    #region BindgrdShowAllStudent

    /// <summary>
    /// Searches students for the financial year. The admission-number filter is sent as "Search"
    /// and the second box as "SearchMob", each only when it has text, and the result is bound even
    /// when empty so old rows are cleared.
    /// </summary>
    private void BindgrdShowAllStudent()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            System.Collections.Hashtable htcolumn = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();

            htcolumn.Add("Identity", "SearchAllStudent");
            htcolumn.Add("FY", Session["FY"]);
            if (txtSearchAdmnNo.Text != null && txtSearchAdmnNo.Text != string.Empty && txtSearchAdmnNo.Text != "")
            {
                htcolumn.Add("Search", txtSearchAdmnNo.Text);

            }
            if (txtSarchFatherName.Text != null && txtSarchFatherName.Text != string.Empty && txtSarchFatherName.Text != "")
            {
                htcolumn.Add("SearchMob", txtSarchFatherName.Text);

            }
            dt = ws.GetTable("USP_masterBindData", htcolumn);
            if (dt.Rows.Count > 0)
            {
                grdShowAllStudent.DataSource = dt;
                grdShowAllStudent.DataBind();
            }
            else
            {
                grdShowAllStudent.DataSource = dt;
                grdShowAllStudent.DataBind();
            }
            ws = null;
            htcolumn = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    #endregion
    #region imgbtnSearchAdmnoNo_Click
    /// <summary>
    /// Runs the popup student search with the current filter boxes.
    /// </summary>
    protected void imgbtnSearchAdmnoNo_Click(object sender, ImageClickEventArgs e)
    {
        BindgrdShowAllStudent();
    }
    #endregion
    #region chk_CheckedChanged
    /// <summary>
    /// Takes the admission number from the checked row in the popup grid, closes the popup and
    /// loads that student. If several rows are checked, the last one wins; if none are, the number
    /// already in txtAdmissionNo is used.
    /// </summary>
    protected void chk_CheckedChanged(object sender, EventArgs e)
    {
        fade.Style.Add("display", "none");
        Div1.Style.Add("display", "none");
        foreach (GridViewRow grvrow in grdShowAllStudent.Rows)

        {
            CheckBox chk = (CheckBox)grdShowAllStudent.Rows[grvrow.RowIndex].Cells[0].FindControl("chk");
            Label lblAdmissionNo = (Label)grdShowAllStudent.Rows[grvrow.RowIndex].Cells[0].FindControl("lblAdmissionNo");


            if (chk.Checked)
            {

                txtAdmissionNo.Text = lblAdmissionNo.Text;

            }




        }
        // The grid is cleared after the lookup, because lblAdmissionNo is read from its rows
        // above.
        BindStudentInfo(txtAdmissionNo.Text);
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
        txtSearchAdmnNo.Text = string.Empty;
    }
    /// <summary>
    /// Loads the student for an admission number, as btnAddmissionSearch_Click does, using the
    /// "SearchStudent" action and a DataSet. With no match the labels are left unchanged, and any
    /// exception is ignored.
    /// </summary>
    private void BindStudentInfo(string ADMNO)
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            System.Collections.Hashtable htcolumn = new System.Collections.Hashtable();
            System.Data.DataSet ds = new DataSet();

            htcolumn.Add("FY", Session["FY"]);
            htcolumn.Add("AdmissionNo ", ADMNO);
            htcolumn.Add("Identity", "SearchStudent");

            ds = ws.GetDataset("USP_SearchAdmission", htcolumn);
            if (ds.Tables[0].Rows.Count > 0)
            {
                lblName.Text = HttpUtility.HtmlEncode(ds.Tables[0].Rows[0]["StudentName"].ToString() + " ( " + ds.Tables[0].Rows[0]["Class"].ToString() + " - " + ds.Tables[0].Rows[0]["Section"].ToString() + ")");
                lblAdmissionID.Text = ds.Tables[0].Rows[0]["ID"].ToString();
            }

            ws = null;
            htcolumn = null;
            ds = null;
        }
        catch (Exception)
        {
        }
    }
    #endregion
    #endregion
    #endregion

}
