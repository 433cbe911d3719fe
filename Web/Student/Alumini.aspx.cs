/*
 * Runs one ASP.NET page that lists, searches, adds, edits and deletes alumni records, with state,
 * city and alumni data loaded from the `SmsServicesClient` web service. Rights come from the
 * session user type or a permission lookup on first load, and are held as "True"/"False" strings
 * in ViewState. Every later handler reads those flags. Edit mode is told apart from add mode only
 * by the text on btnSave ("Save" or "Update"). The current grid page lives in
 * ViewState["PageNumber"], and the total row count lives in ViewState["CountRecord"]. Photos pass
 * an image check and are sent over FTP, and the returned relative path is saved with the record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WebService;

public partial class Student_Alumini : System.Web.UI.Page
{
    #region Page Init

    /// <summary>
    /// Sends any request without `Session["UserID"]` to the login page. On the first request it
    /// sets the permission flags and binds the dropdowns and grid. Postbacks rely on the ViewState
    /// written here, so nothing is rebound on them.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            // Everything below runs only once per page visit. ViewState carries the page number
            // and the permission flags across later postbacks.
            if (!IsPostBack)
            {
                ViewState["PageNumber"] = 1;
                // An ADMIN user type gets all five flags set to "True" without a database lookup.
                // The USER type has its flags filled by CheckPermission instead.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    //-------------- for admin all in css div  -----------------//

                    AllContent.Visible = true;
                    light.Style.Add("display", "none");
                    light1.Style.Add("display", "none");
                    //----- bind method call ------//
                    BindState();
                    BindCity();
                    BindGridShowDetail();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission must run before the UVIEW test, because that test reads the
                    // flag CheckPermission writes into ViewState.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        light.Style.Add("display", "none");
                        light1.Style.Add("Display", "none");
                        //----- bind method call ------//
                        BindState();
                        BindCity();
                        BindGridShowDetail();
                    }
                    else
                    {
                        // The page content stays unbound when view is denied. Only this overlay
                        // message is shown.
                        lblContentMessage.Style.Add("display", "block");
                        lblContentMessage.Text = "<div class='overlay'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // Passing true ends the response at once, so none of the page's remaining processing
            // runs for a signed-out visitor.
            Response.Redirect("~/Login.aspx", true);
        }
    }

    #endregion

    #region Method

    #region BindCity

    /// <summary>
    /// Fills ddlCity from the master-data procedure, with an extra "Select" item at the top.
    /// GetData and the admission search set SelectedValue on this list, so it has to be bound
    /// before they run.
    /// </summary>
    private void BindCity()
    {
        try
        {
            SmsServicesClient Proxy = new SmsServicesClient();
            System.Collections.Hashtable HT = new System.Collections.Hashtable();
            System.Data.DataTable dt = new DataTable();

            HT.Add("Identity", "mstBindDD");
            HT.Add("TableName", "City");
            dt = Proxy.GetTable("Usp_MasterBindData", HT);
            // The placeholder row has ID "0" and goes in at index 0. An untouched dropdown
            // therefore posts "0", and `Convert.ToInt32` in btnSave_Click turns that into 0 rather
            // than failing.
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlCity.DataSource = dt;
            ddlCity.DataTextField = "FullName";
            ddlCity.DataValueField = "ID";
            ddlCity.DataBind();
            Proxy = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    #endregion BindCity

    #region BindState

    /// <summary>
    /// Same pattern as BindCity, applied to the State table and ddlState. It also gets a
    /// "Select"/"0" row at the top.
    /// </summary>
    private void BindState()
    {
        try
        {
            SmsServicesClient Proxy = new SmsServicesClient();
            System.Collections.Hashtable HT = new System.Collections.Hashtable();
            System.Data.DataTable dt = new DataTable();

            HT.Add("Identity", "mstBindDD");
            HT.Add("TableName", "State");
            dt = Proxy.GetTable("Usp_MasterBindData", HT);
            // The "Select" row with value "0" is the default choice. It is what an untouched state
            // dropdown submits.
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
            ddlState.DataSource = dt;
            ddlState.DataTextField = "FullName";
            ddlState.DataValueField = "ID";
            ddlState.DataBind();
            Proxy = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    #endregion BindState

    #region GetData

    /// <summary>
    /// Loads one alumni record by ID into the popup form and switches btnSave to "Update".
    /// btnSave_Click uses that text to choose the update branch. The record's key goes into
    /// HiddenID, which the update branch sends back as "ID".
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            SmsServicesClient Proxy = new SmsServicesClient();
            System.Collections.Hashtable HT = new System.Collections.Hashtable();
            System.Data.DataSet ds = new DataSet();

            HT.Add("ID", ID);
            HT.Add("Identity", "GetData");
            ds = Proxy.GetDataset("USP_mstAlumini", HT);
            // When no row is found, the form keeps its current values and btnSave keeps its
            // current text.
            if (ds.Tables[0].Rows.Count > 0)
            {
                txtAdmissionNo.Text = ds.Tables[0].Rows[0]["AdmissionNo"].ToString();
                txtFirstName.Text = ds.Tables[0].Rows[0]["SFirstName"].ToString();
                txtLastName.Text = ds.Tables[0].Rows[0]["SLastName"].ToString();
                txtFatherName.Text = ds.Tables[0].Rows[0]["FatherName"].ToString();
                HiddenID.Value = ds.Tables[0].Rows[0]["ID"].ToString();
                txtDateOfBirth.Text = ds.Tables[0].Rows[0]["DOB"].ToString();
                txtContactNo.Text = ds.Tables[0].Rows[0]["ContactNo"].ToString();
                txtMob.Text = ds.Tables[0].Rows[0]["MobileNo"].ToString();
                txtEmail.Text = ds.Tables[0].Rows[0]["SEmailAddreses"].ToString();
                txtPresentaddress.Text = ds.Tables[0].Rows[0]["CurrentAddress"].ToString();
                // Setting SelectedValue after the dropdowns are bound throws if the stored ID is
                // not in the list. The catch below then shows that message in lblMessage, and the
                // fields after this line stay unset.
                ddlCity.SelectedValue = ds.Tables[0].Rows[0]["City"].ToString();
                ddlState.SelectedValue = ds.Tables[0].Rows[0]["State"].ToString();
                txtPincode.Text = ds.Tables[0].Rows[0]["PinCode"].ToString();
                txtQualification.Text = ds.Tables[0].Rows[0]["Qualification"].ToString();
                txtInstitutionName.Text = ds.Tables[0].Rows[0]["InstitutionName"].ToString();
                txtInstitutionCountry.Text = ds.Tables[0].Rows[0]["InstitutionCountry"].ToString();
                txtCompanyName.Text = ds.Tables[0].Rows[0]["CompanyName"].ToString();
                txtDesignation.Text = ds.Tables[0].Rows[0]["Designation"].ToString();
                txtSpecialization.Text = ds.Tables[0].Rows[0]["Specialization"].ToString();
                txtAnyOtherInformation.Text = ds.Tables[0].Rows[0]["AnyOtherInformation"].ToString();
                txContributionCanGive.Text = ds.Tables[0].Rows[0]["ContributionCanGive"].ToString();
                // The other columns use ToString, which turns a DBNull into an empty string. Photo
                // is tested separately so a missing photo leaves the current ImageUrl in place.
                // The stored value is the relative path returned by FTPUpload.
                if (ds.Tables[0].Rows[0]["Photo"] != DBNull.Value)
                {
                    imgStudent.ImageUrl = ds.Tables[0].Rows[0]["Photo"].ToString();
                }

                // Switching the caption to "Update" is what sends the next btnSave_Click to the
                // Update branch, which uses HiddenID.
                btnSave.Text = "Update";
            }
            Proxy = null;
            HT = null;
            ds = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    #endregion GetData

    #region Reset Value

    /// <summary>
    /// Puts the form back into add mode. It blanks the posted inputs, sets the caption back to
    /// "Save", and shows btnSave again, which a successful insert hides.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        clear();
        btnSave.Text = "Save";
        btnSave.Visible = true;
        lblMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        lblMessage.Text = string.Empty;
    }

    #endregion Reset Value

    #region clear value in textboxbox and dropdown list

    /// <summary>
    /// Blanks every posted TextBox and clears the selection of every posted DropDownList. It finds
    /// each control by its posted form key. Only controls whose posted name matches a control found
    /// by FindControl on the page are affected.
    /// </summary>
    private void clear()
    {
        string[] keys = Request.Form.AllKeys;

        for (int i = 0; i <= keys.Length - 1; i++)
        {
            // Posted keys also include non-control entries such as hidden state fields. For those
            // FindControl returns null, and both type tests below skip them.
            Control ctrl = this.Page.FindControl(keys[i]);
            if (ctrl is TextBox)
            {
                TextBox txbxClear = (TextBox)ctrl;
                txbxClear.Text = string.Empty;
            }
            else if (ctrl is DropDownList)
            {
                DropDownList dbllstClear = (DropDownList)ctrl;
                // An index of -1 clears the selection, so the first item, the "Select"
                // placeholder, is shown again.
                dbllstClear.SelectedIndex = -1;
            }
        }
    }

    #endregion clear value in textboxbox and dropdown list

    #region Account master gridview event

    /// <summary>
    /// Handles the grid's row buttons. CommandArgument carries the record ID as text, and it is
    /// converted with `Convert.ToInt32` before use.
    /// </summary>
    protected void grdshowAccount_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        lblShowMsg.Style.Add("Display", "none");
        lblMsgSearch.Style.Add("display", "none");
        // "Edits" opens the popup panels and then loads the record. GetData also switches the save
        // button into Update mode.
        if (e.CommandName == "Edits")
        {
            lblShowMsg.Style.Add("display", "none");
            string ID = e.CommandArgument.ToString();
            fade.Style.Add("display", "block");
            light.Style.Add("display", "Block");
            light1.Style.Add("Display", "Block");
            fade.Style.Add("Display", "block");
            GetData(Convert.ToInt32(ID));

            btnSave.Visible = true;
            btnReset.Visible = true;
        }
        // "Deletes" is allowed only when the UDELETE flag is the exact string "True". Any other
        // value shows the denial overlay.
        if (e.CommandName == "Deletes")
        {
            lblMsgSearch.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblMsgSearch.Style.Add("display", "block");
                lblMsgSearch.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }

    #endregion Account master gridview event

    #region Delete record

    /// <summary>
    /// Deletes one record through the stored procedure, then shows a success or failure overlay in
    /// lblShowMsg. A service exception goes to lblMessage in red instead.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            lblShowMsg.Style.Add("Display", "block");
            SmsServicesClient Proxy = new SmsServicesClient();
            System.Collections.Hashtable HT = new System.Collections.Hashtable();

            HT.Add("ID", ID);
            HT.Add("Identity", "Delete");
            // GetExecuteQuery returns a count, and any value above zero is taken as a successful
            // delete.
            int Result = Proxy.GetExecuteQuery("USP_mstAlumini", HT);
            if (Result > 0)
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record deleted successfully.</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                // The grid is rebound at the same page number, so the deleted row drops out of the
                // current page.
                BindGridShowDetail();
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record not deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            Proxy = null;
            HT = null;
        }
        catch (Exception ex)
        {
            lblMessage.ForeColor = Color.Red;
            lblMessage.Text = ex.Message;
        }
    }

    #endregion Delete record

    #region Bind Gridview in edit mode

    /// <summary>
    /// Loads one page of the alumni grid. It filters by the search box text and reads the total
    /// from the result. The total is stored in ViewState["CountRecord"], which btnGo_Click and
    /// imgNext_Click use to decide whether to move.
    /// </summary>
    private void BindGridShowDetail()
    {
        try
        {
            SmsServicesClient Proxy = new SmsServicesClient();
            System.Collections.Hashtable HT = new System.Collections.Hashtable();
            System.Data.DataTable dt = new DataTable();
            System.Data.DataSet ds = new DataSet();

            // The search text is always sent, even when empty.
            HT.Add("identity", "GridBind");
            HT.Add("Search", txtSearchStuName.Text.Trim());

            // A typed page number takes priority over the ViewState page. That is why the paging
            // handlers clear txtPageNo before rebinding. Text that is not a number makes
            // `Convert.ToInt32` throw, and the catch shows that message in lblShowMsg.
            if ((txtPageNo.Text != null) && (txtPageNo.Text != string.Empty) && (txtPageNo.Text != "") && (txtPageNo.Text != "0"))
            {
                HT.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                HT.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            // Each row carries a "count" column. The first row's value is read as the total number
            // of matching records, not just those on this page.
            dt = Proxy.GetTable("USP_mstAlumini", HT);
            if (dt.Rows.Count > 0)
            {
                grdshowAccount.DataSource = dt;
                grdshowAccount.DataBind();
                // On an empty result the else branch records 0. This keeps CountRecord numeric for
                // the paging arithmetic.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdshowAccount.DataSource = dt;
                grdshowAccount.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            Proxy = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }

    #endregion Bind Gridview in edit mode

    #region Forward,Backward,GO,Delete and Next page wise record

    #region Backward

    /// <summary>
    /// Moves back one page and stops at page 1. Nothing happens when the stored page is already 1
    /// or less.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        lblMsgSearch.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        try
        {
            // The flag is read from ViewState, which Page_Load set to 1 on first load.
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                // Clearing the typed page number lets BindGridShowDetail use the decreased
                // ViewState page instead of the old typed value.
                txtPageNo.Text = string.Empty;
                BindGridShowDetail();
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }

    #endregion Backward

    #region GO

    /// <summary>
    /// Jumps to the page typed into txtPageNo, but only if it does not exceed the page count. Blank
    /// or "0" input shows an error overlay instead.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        try
        {
            if ((txtPageNo.Text != null) && (txtPageNo.Text != string.Empty) && (txtPageNo.Text != "") && (txtPageNo.Text != "0"))
            {
                double CountPage;
                double RecordPage;

                // The page count assumes 10 rows per page. For example, CountRecord 23 gives 2.3,
                // which rounds up to 3 pages, so "3" is accepted and "4" is silently ignored.
                CountPage = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                RecordPage = Math.Ceiling(CountPage);

                // Text that is not a number throws here, and the catch puts the message in
                // lblShowMsg.
                if (RecordPage >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblShowMsg.Text = string.Empty;
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindGridShowDetail();
                }
            }
            else
            {
                lblShowMsg.Style.Add("display", "block");
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }

    #endregion GO

    #region MyRegion  search by Addimission No

    /// <summary>
    /// Looks up one student by the typed admission number and fills the personal fields from the
    /// result. It also stores the admission ID in Addmissiondet, which the Insert branch of
    /// btnSave_Click needs. No try/catch wraps this handler, so a service error is not caught here.
    /// </summary>
    protected void btnAddmissionSearch_Click(object sender, ImageClickEventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Text = "";
        SmsServicesClient Proxy = new SmsServicesClient();
        System.Collections.Hashtable HT = new System.Collections.Hashtable();
        System.Data.DataTable dt = new DataTable();

        // The trimmed admission number is the only search input. Identity "AdmissionSearch"
        // selects the matching query in the shared procedure.
        HT.Add("AdmissionNo", txtAdmissionNo.Text.Trim());
        HT.Add("Identity", "AdmissionSearch");
        dt = Proxy.GetTable("USP_mstAlumini", HT);

        // Only the first matching row is used.
        if (dt.Rows.Count > 0)
        {
            txtFirstName.Text = dt.Rows[0]["SFirstName"].ToString();
            txtLastName.Text = dt.Rows[0]["SLastName"].ToString();
            txtFatherName.Text = dt.Rows[0]["FatherName"].ToString();
            txtDateOfBirth.Text = dt.Rows[0]["DOB"].ToString();
            txtAdmissionNo.Text = dt.Rows[0]["AdmissionNo"].ToString();
            txtPresentaddress.Text = dt.Rows[0]["Address"].ToString();
            ddlCity.SelectedValue = dt.Rows[0]["CityID"].ToString();
            ddlState.SelectedValue = dt.Rows[0]["StateID"].ToString();
            txtPincode.Text = dt.Rows[0]["PinCode"].ToString();
            // Addmissiondet must hold a numeric admission ID before saving a new record. The
            // Insert branch converts it with `Convert.ToInt32`, and an empty value makes the save
            // fail into lblMessage.
            Addmissiondet.Text = dt.Rows[0]["AdmissionID"].ToString();
        }
        else
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Student Not Exists..</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    #endregion MyRegion  search by Addimission No

    #region  Close Search div

    /// <summary>
    /// Hides the search panel Div1 and brings back the main popup with the dim layer still shown.
    /// It then blanks the posted inputs.
    /// </summary>
    protected void ImgCloseDiv_Click(object sender, ImageClickEventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        fade.Style.Add("display", "block");
        Div1.Style.Add("display", "none");
        light.Style.Add("display", "block");
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        clear();
    }

    #endregion  Close Search div

    #region search btn to open Div2 which is used for search all student in student Admission for biograph

    /// <summary>
    /// Opens the Div2 student picker with empty search boxes. Its grid is emptied so results from
    /// an earlier search are not shown again.
    /// </summary>
    protected void btnSearchAllStudent_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Text = "";
        Div2.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        txtAdmno.Text = "";
        txtMF.Text = "";
        // Binding to a null source renders the grid with no rows.
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
    }

    #endregion search btn to open Div2 which is used for search all student in student Admission for biograph

    #region using in div2 check box is used in search Div2 bind data to form

    /// <summary>
    /// Runs when a checkbox in the picker grid changes. It copies the label values of the checked
    /// row into the main form and then closes and empties the picker.
    /// </summary>
    protected void chk_CheckedChanged(object sender, EventArgs e)
    {
        lblShowMsg.Text = "";
        txtFirstName.Text = "";
        Div2.Style.Add("display", "none");
        fade.Style.Add("display", "block");

        // Every row is scanned. If more than one row is checked, the last checked row's values are
        // the ones left in the form.
        foreach (GridViewRow chckbox in grdShowAllStudent.Rows)
        {
            CheckBox chk = (CheckBox)grdShowAllStudent.Rows[chckbox.RowIndex].Cells[0].FindControl("chk");
            Label lblAdmissionNo = (Label)grdShowAllStudent.Rows[chckbox.RowIndex].Cells[0].FindControl("lblAdmissionNo");
            Label txtFirstName1 = (Label)grdShowAllStudent.Rows[chckbox.RowIndex].Cells[0].FindControl("lblFirsttName");
            Label txtLastName1 = (Label)grdShowAllStudent.Rows[chckbox.RowIndex].Cells[0].FindControl("lblLastName");
            Label txtFatherName1 = (Label)grdShowAllStudent.Rows[chckbox.RowIndex].Cells[0].FindControl("lblFatherName");
            Label txtDateOfBirth1 = (Label)grdShowAllStudent.Rows[chckbox.RowIndex].Cells[0].FindControl("lblDateOfBirth");
            Label txtPresentaddress1 = (Label)grdShowAllStudent.Rows[chckbox.RowIndex].Cells[0].FindControl("lblPresentaddress");
            Label ddlCity1 = (Label)grdShowAllStudent.Rows[chckbox.RowIndex].Cells[0].FindControl("lblCity");
            Label ddlState1 = (Label)grdShowAllStudent.Rows[chckbox.RowIndex].Cells[0].FindControl("lblState");
            Label txtPincode1 = (Label)grdShowAllStudent.Rows[chckbox.RowIndex].Cells[0].FindControl("lblPinCode");
            Label AddmissionID = (Label)grdShowAllStudent.Rows[chckbox.RowIndex].Cells[0].FindControl("lblAdmissionID");

            // When no row is checked, only txtFirstName has been blanked above, and the other
            // fields keep their values.
            if (chk.Checked == true)
            {
                txtFirstName.Text = txtFirstName1.Text;
                txtLastName.Text = txtLastName1.Text;
                txtFatherName.Text = txtFatherName1.Text;
                txtDateOfBirth.Text = txtDateOfBirth1.Text;
                txtPresentaddress.Text = txtPresentaddress1.Text;
                ddlCity.Text = ddlCity1.Text;
                ddlState.Text = ddlState1.Text;
                txtPincode.Text = txtPincode1.Text;
                txtAdmissionNo.Text = lblAdmissionNo.Text;
                Addmissiondet.Text = AddmissionID.Text;
            }
        }
        // The picker grid is emptied after the copy, so the next opening of the picker starts
        // clean.
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
    }

    #endregion using in div2 check box is used in search Div2 bind data to form

    #region btn search call BindGridshowDeatil

    /// <summary>
    /// Runs a fresh grid search from page 1, then closes the search panel and blanks the posted
    /// inputs.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // The page is reset and the typed page number is cleared first. Otherwise
        // BindGridShowDetail would fetch the old page of the new search.
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        // The grid is bound before clear() runs, because clear() also blanks txtSearchStuName,
        // whose text this bind sends as the filter.
        BindGridShowDetail();
        Div1.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsgSearch.Style.Add("display", "block");
        lblShowMsg.Style.Add("display", "none");
        // The search box is blank after this, but the grid still shows the filtered results. Later
        // paging calls send the blank text.
        clear();
    }

    #endregion btn search call BindGridshowDeatil

    #region search all student in student Admission for biograph close button

    /// <summary>
    /// Hides any message and runs the picker search against the text in txtAdmno and txtMF.
    /// </summary>
    protected void ImagebtnSearchAlladmissionNo_Click(object sender, ImageClickEventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        lblShowMsg.Text = "";
        BindgrdShowAllStudent();
    }

    #endregion search all student in student Admission for biograph close button

    #region Bind All student gridview

    #region bind all student in div2

    /// <summary>
    /// Fills the Div2 picker grid with students matching the typed text. The search text is sent
    /// only when it is non-empty, and the mobile text is sent as SearchMob only when it is
    /// non-empty.
    /// </summary>
    private void BindgrdShowAllStudent()
    {
        // Fewer than 3 characters in txtAdmno stops the search with a browser alert. For example,
        // "AB" is refused and "ABC" is searched.
        if (txtAdmno.Text.Length < 3)
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "alertMessage", "alert('Please Type At Least 3 Character For Search');", true);
        }
        else
        {
            try
            {
                SmsServicesClient Proxy = new SmsServicesClient();
                System.Collections.Hashtable HT = new System.Collections.Hashtable();
                System.Data.DataTable dt = new DataTable();

                HT.Add("Identity", "SearchAllStudent");

                // This check always passes here, because the length test above already needs at
                // least 3 characters.
                if ((txtAdmno.Text != null) && (txtAdmno.Text != string.Empty) && (txtAdmno.Text != ""))
                {
                    HT.Add("Search", txtAdmno.Text);
                }
                // SearchMob is added only when the mobile box has text, so the procedure gets the
                // parameter only when it is used.
                if ((txtMF.Text != null) && (txtMF.Text != string.Empty) && (txtMF.Text != ""))
                {
                    HT.Add("SearchMob", txtMF.Text);
                }
                dt = Proxy.GetTable("USP_mstAlumini", HT);
                if (dt.Rows.Count > 0)
                {
                    grdShowAllStudent.DataSource = dt;
                    grdShowAllStudent.DataBind();
                }
                else
                {
                    grdShowAllStudent.DataSource = null;
                    grdShowAllStudent.DataBind();
                }
            }
            catch (Exception)
            {
            }
        }
    }

    #endregion bind all student in div2

    /// <summary>
    /// Hides the Div2 picker without changing the form fields.
    /// </summary>
    protected void Imagebtnclose_Click(object sender, ImageClickEventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        Div2.Style.Add("display", "none");
    }

    #endregion Bind All student gridview

    #region Next

    /// <summary>
    /// Moves forward one page when the ratio below is over 10. Clearing txtPageNo makes
    /// BindGridShowDetail use the increased ViewState page.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        try
        {
            double CountPage;
            double RecordPage;

            CountPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            RecordPage = Math.Ceiling(CountPage);
            if (RecordPage > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                txtPageNo.Text = string.Empty;
                BindGridShowDetail();
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }

    #endregion Next

    #endregion Forward,Backward,GO,Delete and Next page wise record

    #region Check Permission for admin or user and show controls according

    /// <summary>
    /// Reads the current user's rights for the "Alumni" menu from the login procedure and stores
    /// them as strings in ViewState. Other handlers compare those strings with the exact text
    /// "True".
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient Proxy = new SmsServicesClient();
            System.Collections.Hashtable HT = new System.Collections.Hashtable();
            DataTable dt = new DataTable();

            HT.Add("Identity", "CheckPermission");
            // The lookup key is the user name and password held in the session, together with the
            // fixed menu name.
            HT.Add("UserName", Session["UserName"]);
            HT.Add("Password", Session["Password"]);
            HT.Add("MenuName", "Alumni");

            dt = Proxy.GetTable("USP_login", HT);
            // Only the first returned row is used. The flags hold whatever text the columns turn
            // into through ToString.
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
                // When no row comes back, every right is set to "False", so the page treats the
                // user as having no access.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            //  --------------disposing variables ---------------------// 
            Proxy = null;
            HT = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // A failed lookup also sets every flag to "False", so later checks deny rather than
            // fail. The error text goes to lblShowMsg.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblShowMsg.Text = ex.Message;
        }
    }

    #endregion Check Permission for admin or user and show controls according

    #region Account master save button

    /// <summary>
    /// Saves the popup form. The caption "Save" inserts and "Update" updates, and each needs its
    /// own flag (UADD or UEDIT). Any other combination shows a denial alert.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("Display", "none");
        lblMessage.Style.Add("display", "none");
        try
        {
            // The caption is set to "Save" by btnReset_Click and the add-new handlers, and to
            // "Update" by GetData.
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                SmsServicesClient Proxy = new SmsServicesClient();
                System.Collections.Hashtable HT = new System.Collections.Hashtable();
                HT.Add("Identity", "Insert");
                // Addmissiondet is filled by the admission search or by the picker. If it is empty
                // or not a number, Convert throws before anything is sent, and the catch shows the
                // message in lblMessage.
                HT.Add("AdmissionID", Convert.ToInt32(Addmissiondet.Text));
                HT.Add("ContactNo", txtContactNo.Text.Trim());
                HT.Add("MobileNo", txtMob.Text.Trim());
                HT.Add("SEmailAddreses", txtEmail.Text.Trim());
                HT.Add("CurrentAddress", txtPresentaddress.Text.Trim());
                // The "Select" placeholder posts "0", so an unchosen city or state is sent as 0.
                HT.Add("City", Convert.ToInt32(ddlCity.SelectedValue));
                HT.Add("State", Convert.ToInt32(ddlState.SelectedValue));
                HT.Add("PinCode", txtPincode.Text.Trim());
                HT.Add("Qualification", txtQualification.Text.Trim());
                HT.Add("InstitutionName", txtInstitutionName.Text.Trim());
                HT.Add("InstitutionCountry", txtInstitutionCountry.Text.Trim());
                HT.Add("CompanyName", txtCompanyName.Text.Trim());
                HT.Add("Designation", txtDesignation.Text.Trim());
                HT.Add("Specialization", txtSpecialization.Text.Trim());
                HT.Add("AnyOtherInformation", txtAnyOtherInformation.Text.Trim());
                HT.Add("ContributionCanGive", txContributionCanGive.Text.Trim());

                // A photo is optional. Without a file, the insert is sent with no Photo parameter
                // at all.
                if (file_upload.HasFile && file_upload.PostedFile != null)
                {
                    //Get the Length in bytes
                    int fileSize = file_upload.PostedFile.ContentLength;
                    //Calculate the size in KB
                    decimal imageSize = Math.Round((decimal)file_upload.PostedFile.ContentLength / 1024, 2);
                    //if image size is greater than 250 KB then show message 
                    if (imageSize > 250)
                    {
                        // The size in KB is rounded to two places before the comparison. 256,000
                        // bytes gives 250.00 and passes, while 256,100 bytes gives 250.10 and is
                        // rejected.
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>File size must not exceed 250 KB.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        // Returning here skips the insert, so nothing is saved when the photo is
                        // too large.
                        return;
                    }

                    string extension = string.Empty;
                    string Varchar = GetRandomAlphanumericString(5);
                    string FilePath = string.Empty;
                    // FTPUpload throws on a file that is not an image or on an FTP failure. The
                    // catch below then reports it in lblMessage and the record is not saved.
                    FilePath = FTPUpload("Student");

                    HT.Add("Photo", FilePath);
                }
                // Any count above zero counts as saved. The button is then hidden so the same form
                // cannot be inserted twice until Reset or Add New shows it again.
                int Result = Proxy.GetExecuteQuery("USP_mstAlumini", HT);
                if (Result > 0)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "alertMessage", "alert('Saved Successfully');", true);

                    // The grid is rebound so the new record shows at the current page.
                    btnSave.Visible = false;
                    btnReset.Visible = true;
                    BindGridShowDetail();
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "alertMessage", "alert('Saved not Successfully');", true);
                }
                Proxy = null;
                HT = null;
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                // Update branch: the record key comes from HiddenID, which GetData set when the
                // row was opened for editing.
                lblMessage.Style.Add("display", "block");
                SmsServicesClient Proxy = new SmsServicesClient();
                System.Collections.Hashtable HT = new System.Collections.Hashtable();
                HT.Add("Identity", "Update");
                // HiddenID.Value is sent as a string, while the insert branch converts its IDs to
                // int.
                HT.Add("ID", HiddenID.Value);
                HT.Add("ContactNo", txtContactNo.Text.Trim());
                HT.Add("MobileNo", txtMob.Text.Trim());
                HT.Add("SEmailAddreses", txtEmail.Text.Trim());
                HT.Add("CurrentAddress", txtPresentaddress.Text.Trim());
                HT.Add("City", Convert.ToInt32(ddlCity.SelectedValue));
                HT.Add("State", Convert.ToInt32(ddlState.SelectedValue));
                HT.Add("PinCode", txtPincode.Text.Trim());
                HT.Add("Qualification", txtQualification.Text.Trim());
                HT.Add("InstitutionName", txtInstitutionName.Text.Trim());
                HT.Add("InstitutionCountry", txtInstitutionCountry.Text.Trim());
                HT.Add("CompanyName", txtCompanyName.Text.Trim());
                HT.Add("Designation", txtDesignation.Text.Trim());
                HT.Add("Specialization", txtSpecialization.Text.Trim());
                HT.Add("AnyOtherInformation", txtAnyOtherInformation.Text.Trim());
                HT.Add("ContributionCanGive", txContributionCanGive.Text.Trim());
                // A photo is replaced only when a new file is posted. Without one, no Photo
                // parameter is sent.
                if (file_upload.HasFile && file_upload.PostedFile != null)
                {
                    //Get the Length in bytes
                    int fileSize = file_upload.PostedFile.ContentLength;
                    //Calculate the size in KB
                    decimal imageSize = Math.Round((decimal)file_upload.PostedFile.ContentLength / 1024, 2);
                    //if image size is greater than 250 KB then show message 
                    if (imageSize > 250)
                    {
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>File size must not exceed 250 KB.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        return;
                    }

                    string extension = string.Empty;
                    string Varchar = GetRandomAlphanumericString(5);
                    string FilePath = string.Empty;
                    FilePath = FTPUpload("Student");
                    HT.Add("Photo", FilePath);
                }
                // Unlike the insert branch, the buttons stay visible after an update, so the
                // record can be edited and saved again.
                int Result = Proxy.GetExecuteQuery("USP_mstAlumini", HT);
                if (Result > 0)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "alertMessage", "alert('updated  Successful ');", true);
                    BindGridShowDetail();
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "alertMessage", "alert(' Not updated  Successful');", true);
                }
            }
            else
            {
                // Reached when the caption and the matching flag do not agree, for example "Save"
                // without UADD or "Update" without UEDIT.
                ScriptManager.RegisterStartupScript(this, GetType(), "alertMessage", "alert('Permission Denied...');", true);
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    #endregion Account master save button

    #region Random Sring Generation

    /// <summary>
    /// Draws a random string of the given length from the 62 ASCII letters and digits.
    /// </summary>
    public static string GetRandomAlphanumericString(int length) // length is the number of characters
    {
        const string alphanumericCharacters =
            "ABCDEFGHIJKLMNOPQRSTUVWXYZ" +
            "abcdefghijklmnopqrstuvwxyz" +
            "0123456789";
        return GetRandomString(length, alphanumericCharacters);
    }

    /// <summary>
    /// Builds each character from its own 8 random bytes taken from the cryptographic random
    /// generator. The 64-bit number from those bytes, taken modulo the number of distinct
    /// characters, picks the character.
    /// </summary>
    public static string GetRandomString(int length, IEnumerable<char> characterSet)
    {
        // A length of 0 returns an empty string. Negative lengths are refused.
        if (length < 0)
            throw new ArgumentException("length must not be negative", "length");
        // This bound keeps `length * 8` within int range. int.MaxValue / 8 is 268,435,455, and one
        // more than that times 8 would overflow.
        if (length > int.MaxValue / 8)
            throw new ArgumentException("length is too big", "length");
        if (characterSet == null)
            throw new ArgumentNullException("characterSet");
        // Distinct removes duplicate characters so that each one has equal weight. For example,
        // "aab" becomes the two-character set "ab".
        var characterArray = characterSet.Distinct().ToArray();
        if (characterArray.Length == 0)
            throw new ArgumentException("characterSet must not be empty", "characterSet");

        // 8 bytes are needed per output character, because each character is read from one UInt64.
        var bytes = new byte[length * 8];

        using (var rng = new RNGCryptoServiceProvider())
        {
            // The generator is created and disposed for each call, and all the bytes are filled in
            // one GetBytes call.
            rng.GetBytes(bytes);
        }
        var result = new char[length];

        for (int i = 0; i < length; i++)
        {
            // Character i uses bytes i*8 through i*8+7.
            ulong value = BitConverter.ToUInt64(bytes, i * 8);
            // Example with the 62-character set: a value of 125 gives 125 % 62 = 1, which picks
            // 'B'.
            result[i] = characterArray[value % (uint)characterArray.Length];
        }
        return new string(result);
    }

    #endregion Random Sring Generation

    #region Search div

    /// <summary>
    /// Closes the popup panels and the dim layer, then blanks the posted inputs so the next opening
    /// starts empty.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        light1.Style.Add("Display", "none");
        fade.Style.Add("display", "none");
        lblMsgSearch.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        clear();
    }

    #endregion Search div

    #region Add New Div

    /// <summary>
    /// Opens the popup in add mode when UADD is "True". It blanks the inputs and sets the caption
    /// to "Save" so that btnSave_Click takes the Insert branch.
    /// </summary>
    protected void btnAddNew_Click1(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "Block");
            light1.Style.Add("Display", "Block");
            fade.Style.Add("Display", "Block");
            clear();
            btnSave.Text = "Save";
            btnSave.Visible = true;
            btnReset.Visible = true;
        }
        else
        {
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    //This method is used for open asstdetails Div

    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        // Same as btnAddNew_Click1, but it also rebinds the grid, and on denial it makes
        // lblShowMsg visible before setting the message.
        lblShowMsg.Style.Add("display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "Block");
            light1.Style.Add("Display", "Block");
            fade.Style.Add("Display", "Block");
            clear();
            btnSave.Text = "Save";
            btnSave.Visible = true;
            btnReset.Visible = true;
            //--------------- bind method --------------------//
            BindGridShowDetail();
        }
        else
        {
            lblShowMsg.Style.Add("Display", "block");
            lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    #endregion Add New Div

    #region Close Div

    /// <summary>
    /// Only hides lblShowMsg.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
    }

    //This method is used for close asstdetails Div

    protected void imgClose_Click1(object sender, ImageClickEventArgs e)
    {
        // Hides the popup panels and the dim layer without clearing the form, so reopening shows
        // the same values.
        light.Style.Add("display", "none");
        light1.Style.Add("Display", "None");
        fade.Style.Add("Display", "none");
    }

    #endregion Close Div

    #region ftp file uplode

    /// <summary>
    /// Sends the posted photo to the FTP location named in appSettings and returns the path stored
    /// with the record. That path is the folder, a 50-character random prefix, and the original
    /// file name, without the FTP base URL. The random prefix keeps uploads with the same name from
    /// overwriting each other.
    /// </summary>
    protected string FTPUpload(string Phototype)
    {
        // All four values come from the appSettings section of the config file. The base URL and
        // folder are joined by plain concatenation, so any separators must already be part of the
        // configured values.
        string source_dir = System.Configuration.ConfigurationManager.AppSettings["FtpUrl"];
        string user = System.Configuration.ConfigurationManager.AppSettings["FtpUser"];
        string pass = System.Configuration.ConfigurationManager.AppSettings["FtpPass"];
        string folder = System.Configuration.ConfigurationManager.AppSettings["FtpFolder"];
        string ftpurl = source_dir;
        string FolderName = folder;
        // Example of the result: folder "photos/" and file "a.jpg" become "photos/" + 50 random
        // letters and digits + "a.jpg".
        string RandowString = GetRandomAlphanumericString(50);
        string FileName = string.Empty;
        Stream FileStreem = null;
        byte[] fileLength = null;

        if (Phototype == "Student")
        {
            // Path.GetFileName keeps only the name part of what the browser sent.
            FileName = Path.GetFileName(file_upload.FileName);

            FileUpload uploadedFile = file_upload;
            FileStreem = uploadedFile.PostedFile.InputStream;
            fileLength = file_upload.FileBytes;

            // The bytes must decode as an image whose format matches the file's extension.
            // Otherwise an exception is thrown before any FTP connection is opened.
            if (!IsImageWithMatchingExtension(fileLength, FileName))
            {
                throw new Exception("Only image files can be uploaded.");
            }
        }

        try
        {
            // Create a WebRequest
            FtpWebRequest reqFTP = (FtpWebRequest)WebRequest.Create(ftpurl + FolderName + RandowString + FileName);
            // The request uploads one file in passive, binary mode, using the credentials from
            // configuration.
            reqFTP.Method = WebRequestMethods.Ftp.UploadFile;
            // Properties
            reqFTP.Credentials = new NetworkCredential(user, pass);
            // The content length is the size of the posted file in bytes.
            reqFTP.ContentLength = fileLength.Length;
            reqFTP.UsePassive = true;
            reqFTP.UseBinary = true;
            reqFTP.ServicePoint.ConnectionLimit = fileLength.Length;
            reqFTP.EnableSsl = false;

            // Open a Request Stream
            using (Stream rs = reqFTP.GetRequestStream())
            {
                // Write the File Contents into the Request Stream
                CopyStream(FileStreem, rs, fileLength);
            }

            // Getting the response completes the upload. A failure here or while writing shows up
            // as a WebException, and the catch rethrows it with the server's status description.
            FtpWebResponse ftpResponse = (FtpWebResponse)reqFTP.GetResponse();
            ftpResponse.Close();

            // The returned path leaves out the FTP base URL. GetData puts this value straight into
            // the image URL.
            return FolderName + RandowString + FileName;
        }
        catch (WebException ex)
        {
            throw new Exception((ex.Response as FtpWebResponse).StatusDescription);
        }
    }

    /// <summary>
    /// Returns true only when the bytes decode as an image and the file extension is one listed by
    /// that format's decoder. Empty content or a name without an extension returns false at once.
    /// </summary>
    private static bool IsImageWithMatchingExtension(byte[] content, string fileName)
    {
        string extension = Path.GetExtension(fileName);
        // Path.GetExtension includes the dot, for example ".jpg". The codec patterns below are
        // trimmed of '*' so they compare in the same form.
        if (content == null || content.Length == 0 || string.IsNullOrEmpty(extension))
            return false;
        try
        {
            // Both the stream and the decoded image are disposed when the check ends.
            using (MemoryStream ms = new MemoryStream(content))
            using (System.Drawing.Image img = System.Drawing.Image.FromStream(ms))
            {
                // Finds the installed GDI+ decoder whose format ID equals the one detected from
                // the bytes. When none matches, codec is null and the result is false.
                System.Drawing.Imaging.ImageCodecInfo codec = System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders()
                    .FirstOrDefault(c => c.FormatID == img.RawFormat.Guid);
                // FilenameExtension holds patterns such as "*.JPG;*.JPEG". Each is split on ';'
                // and stripped of '*' to give ".JPG", which is compared without regard to case. So
                // "photo.jpg" holding PNG data fails, because the PNG decoder lists only "*.PNG".
                return codec != null && codec.FilenameExtension.Split(';')
                    .Any(p => string.Equals(p.Trim().TrimStart('*'), extension, StringComparison.OrdinalIgnoreCase));
            }
        }
        catch (ArgumentException)
        {
            // Image.FromStream throws ArgumentException when the bytes are not a recognized image,
            // and that is reported as a non-image.
            return false;
        }
    }

    /// <summary>
    /// Copies the input stream to the output, starting from the beginning of the input. The given
    /// array serves as the copy buffer.
    /// </summary>
    public static void CopyStream(Stream input, Stream output, byte[] filelenght)
    {
        // Rewinding is needed because the input may already have been read to the end, for example
        // when FileBytes was read from the same upload.
        input.Position = 0;
        byte[] buffer = filelenght;
        int read;
        // The loop stops when Read returns 0 at the end of the input. Each chunk writes only the
        // number of bytes actually read.
        while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
            output.Write(buffer, 0, read);
    }

    #endregion ftp file uplode

    #endregion Method
}
