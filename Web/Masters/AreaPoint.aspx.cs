/*
 * Lists and edits distance-band point records (a from distance, a to distance and points) for each
 * branch. The grid is filtered by the search branch and paged, and a popup form adds or edits one
 * record. Every read and write goes through WebService.SmsServicesClient to USP_mstAreaPoints,
 * with the "Identity" entry choosing the operation. Permission flags UADD, UDELETE, UEDIT, UPRINT
 * and UVIEW are kept in ViewState as "True"/"False" strings, set on the first load and checked by
 * later handlers. Paging state lives in ViewState PageNumber and CountRecord, and btnSave.Text
 * switches the form between insert and update.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Configuration;
using System.Security.Cryptography;

public partial class Masters_AreaPoint : System.Web.UI.Page
{
    /// <summary>
    /// Sends a request without a session UserID to the login page. Setup runs only on the first
    /// GET; on postbacks the ViewState flags and page number carry over.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {


        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                ViewState["PageNumber"] = 1;
                // The user type is compared in upper case, so "admin" and "Admin" both match and
                // get every right without a permission lookup.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    BindBranch();
                    bindGridAreaPoint();
                    // The from distance is always computed by FillFromDistance, so the user cannot
                    // type it.
                    txtFromDistance.Enabled = false;
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission fills all five flags, so UVIEW is set before it is read on
                    // the next line.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        bindGridAreaPoint();
                        txtFromDistance.Enabled = false;
                    }
                    else
                    {
                        // Without view rights the grid and dropdowns are never bound, and only
                        // this overlay message is rendered.
                        lblContentMessage.Text = ("<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>");
                    }
                }
            }
        }
        else
        {
            // Passing true ends the response here, so no later code runs for an unauthenticated
            // request.
            Response.Redirect("~/Login.aspx", true);
        }

    }
    /// <summary>
    /// Calls USP_login with the session credentials and a menu name, and copies the first row's
    /// rights columns as strings. Handlers later compare against exactly "True", so any other
    /// stored value counts as no right. When there is no row or the call throws, every flag becomes
    /// "False" and the user is denied everything.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htUserRights = new Hashtable();
            DataTable dt = new DataTable();
            htUserRights.Add("Identity", "CheckPermission");
            htUserRights.Add("UserName", Session["UserName"]);
            htUserRights.Add("Password", Session["Password"]);
            htUserRights.Add("MenuName", "Master 1 & 2");
            dt = objSms.GetTable("USP_login", htUserRights);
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
            objSms = null;
            htUserRights = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblErrormsg.Text = ex.Message;

        }

    }
    /// <summary>
    /// Binds one result table to both the form branch list and the search branch list, showing
    /// ShortCode and using ID as the value. Exceptions are swallowed, which leaves both lists
    /// empty.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable htBindBranch = new Hashtable();
            DataTable dt = new DataTable();
            htBindBranch.Add("Identity", "BindBranch");
            htBindBranch.Add("UserID", Session["Userid"].ToString());
            htBindBranch.Add("FY", Session["FY"].ToString());
            dt = objSMS.GetTable("Usp_MasterBindData", htBindBranch);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();

            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dt;
            ddlSerachBranch.DataBind();
            objSMS = null;
            htBindBranch = null;
            dt = null;
        }
        catch (Exception)
        {

        }
    }
    /// <summary>
    /// Loads one page of records for the branch chosen in the search list and stores the total
    /// count. There is no try/catch here, so a service error propagates to the caller; Save and
    /// Delete catch it and show the message.
    /// </summary>
    private void bindGridAreaPoint()
    {
        WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
        Hashtable htServicelocCode = new Hashtable();
        DataTable dt = new DataTable();
        htServicelocCode.Add("BranchID", ddlSerachBranch.SelectedValue);
        htServicelocCode.Add("FY", Session["FY"]);
        htServicelocCode.Add("Identity", "GridBind");
        int typedPage;
        // A typed page number wins over ViewState only when it parses to an integer and is not
        // "0". For example, "3" asks for page 3, while "abc" or blank falls back to ViewState
        // PageNumber.
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            htServicelocCode.Add("PageNumber", typedPage);
        }
        else
        {
            htServicelocCode.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }
        dt = objSMS.GetTable("USP_mstAreaPoints", htServicelocCode);
        if (dt.Rows.Count > 0)
        {
            grdshowDistancePoint.DataSource = dt;
            grdshowDistancePoint.DataBind();
            // Each returned row carries the total record count, so the first row's "count" becomes
            // CountRecord, which Next and Go use to limit paging.
            lblRecordCount.Text = dt.Rows[0]["count"].ToString();
            ViewState["CountRecord"] = dt.Rows[0]["count"];
        }
        else
        {
            grdshowDistancePoint.DataSource = dt;
            grdshowDistancePoint.DataBind();
            lblRecordCount.Text = "0";
            ViewState["CountRecord"] = 0;
        }
        objSMS = null;
        htServicelocCode = null;
        dt = null;
    }

    /// <summary>
    /// Proposes the next band start for the form's branch: the last ToDistance plus one. For
    /// example, a stored ToDistance of 50 gives "51", and a null or DBNull value gives "0". When no
    /// row comes back, the text is left as it was.
    /// </summary>
    private void FillFromDistance()
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable htServicelocCode = new Hashtable();
            DataTable dt = new DataTable();
            htServicelocCode.Add("FY", Session["FY"]);
            htServicelocCode.Add("BranchID", ddlBranch.SelectedValue);
            htServicelocCode.Add("Identity", "CheckDistance");
            dt = objSMS.GetTable("USP_mstAreaPoints", htServicelocCode);
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["ToDistance"] != null && dt.Rows[0]["ToDistance"] != DBNull.Value)
                {
                    txtFromDistance.Text = (Convert.ToInt32(dt.Rows[0]["ToDistance"]) + 1).ToString();
                }
                else
                {
                    // Both branches set "0", so the current text has no effect on the result.
                    if (txtFromDistance.Text == "")
                    {
                        txtFromDistance.Text = "0";
                    }
                    else
                    {
                        txtFromDistance.Text = "0";
                    }
                }
            }
            objSMS = null;
            htServicelocCode = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// With add rights, opens the popup, blanks the text boxes, computes the from distance and puts
    /// the form into insert mode.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            Clear();
            FillFromDistance();
            btnSave.Text = "Save";
            lblShowMsg.Style.Add("display", "none");
        }


        else
        {
            lblErrormsg.Style.Add("Display", "block");
            lblErrormsg.Text = ("<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>");
        }
    }

    /// <summary>
    /// The button text together with the matching flag chooses insert or update. Any other
    /// combination shows a denial message.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
                Hashtable htservice = new Hashtable();
                // Both values are parsed as integers, so non-numeric text throws a FormatException
                // and the catch shows its message. For example, From 51 and To 100 inserts the
                // record, while To 51 is rejected because it is not greater.
                if (Convert.ToInt32(txtToDistance.Text) > Convert.ToInt32(txtFromDistance.Text))
                {
                    htservice.Add("FY", Session["FY"]);
                    htservice.Add("BranchID", ddlBranch.SelectedValue);
                    htservice.Add("FromDistance", txtFromDistance.Text.Trim());
                    htservice.Add("ToDistance", txtToDistance.Text.Trim());
                    htservice.Add("Points", txtPoint.Text.Trim());
                    htservice.Add("Identity", "Insert");

                    // GetExecuteQuery returns an affected-row count, and anything above zero is
                    // treated as success.
                    int i = objSMS.GetExecuteQuery("USP_mstAreaPoints", htservice);
                    if (i > 0)
                    {
                        lblShowMsg.Text = ("<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>");
                        bindGridAreaPoint();
                    }
                    else
                    {
                        lblShowMsg.Text = ("<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record not Saved Successfully</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>");
                    }
                }
                else
                {
                    lblShowMsg.Text = ("<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Enter correct values</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>");
                }
                objSMS = null;
                htservice = null;
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblShowMsg.Style.Add("display", "block");
                WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
                Hashtable htservice = new Hashtable();
                htservice.Add("BranchID", ddlBranch.SelectedValue);
                // The record ID comes from ViewState, which is set by the Edits row command before
                // the popup opened.
                Int32 ID = Convert.ToInt32(ViewState["ID"]);
                htservice.Add("ID", ID);
                htservice.Add("FromDistance", txtFromDistance.Text.Trim());
                htservice.Add("ToDistance", txtToDistance.Text.Trim());
                htservice.Add("Points", txtPoint.Text.Trim());
                htservice.Add("Identity", "Update");
                int i = objSMS.GetExecuteQuery("USP_mstAreaPoints", htservice);
                if (i > 0)
                {
                    lblShowMsg.Text = ("<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>");
                    bindGridAreaPoint();
                    // After a successful update the form returns to insert mode. A failed update
                    // leaves it in Update mode so the user can retry.
                    btnSave.Text = "Save";
                }
                else
                {
                    lblShowMsg.Text = ("<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Update SuccessFully</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>");
                }
                objSMS = null;
                htservice = null;
            }
            else
            {
                lblShowMsg.Text = ("<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>");
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Hides the popup and its backdrop and clears any error text.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblErrormsg.Text = string.Empty;
    }

    /// <summary>
    /// CommandArgument carries the record ID. Edits does not check UEDIT here; that check happens
    /// when Update is saved.
    /// </summary>
    protected void grdshowDistancePoint_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            lblErrormsg.Style.Add("display", "none");
            lblShowMsg.Style.Add("display", "none");
            string ID = e.CommandArgument.ToString();
            ViewState["ID"] = ID;
            GetData(Convert.ToInt32(ID));
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            lblShowMsg.Text = string.Empty;
            // The branch is locked while editing; Clear re-enables it when the form next goes to
            // add or reset.
            ddlBranch.Enabled = false;
        }
        if (e.CommandName == "Deletes")
        {
            lblErrormsg.Style.Add("display", "block");
            lblShowMsg.Style.Add("display", "block");

            // Deleting requires UDELETE, and the result is shown in lblErrormsg because the popup
            // is not open.
            if (ViewState["UDELETE"].ToString() == "True")
            {


                string ID = e.CommandArgument.ToString();
                ViewState["ID"] = ID;
                Delete(Convert.ToInt32(ID));
            }

            else
            {
                lblErrormsg.Text = ("<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>");
            }
        }
    }
    /// <summary>
    /// Fills the form from the record with the given ID; assigning ddlBranch.Text selects the
    /// matching list value. The form switches to Update mode even when no row is found.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable htRateList = new Hashtable();
            DataTable dt = new DataTable();
            htRateList.Add("ID", ID);
            htRateList.Add("Identity", "GetData");
            dt = objSMS.GetTable("USP_mstAreaPoints", htRateList);
            if (dt.Rows.Count > 0)
            {
                ddlBranch.Text = dt.Rows[0]["BranchID"].ToString();
                txtFromDistance.Text = dt.Rows[0]["FromDistance"].ToString();
                txtToDistance.Text = dt.Rows[0]["ToDistance"].ToString();
                txtPoint.Text = dt.Rows[0]["Points"].ToString();
            }
            btnSave.Text = "Update";

            objSMS = null;
            htRateList = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// The ID argument is replaced with ViewState ID, which the Deletes command has just set to the
    /// same value. On success the grid is rebound so the removed row disappears.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient objSMS = new WebService.SmsServicesClient();
            Hashtable htRateList = new Hashtable();
            DataTable dt = new DataTable();
            ID = Convert.ToInt32(ViewState["ID"]);
            htRateList.Add("ID", ID);
            htRateList.Add("Identity", "Delete");
            int i = objSMS.GetExecuteQuery("USP_mstAreaPoints", htRateList);
            if (i > 0)
            {
                lblErrormsg.Text = ("<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>");
                bindGridAreaPoint();
            }
            else
            {
                lblErrormsg.Text = ("<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>");
            }

            objSMS = null;
            htRateList = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Blanks every TextBox whose posted form key Page.FindControl can resolve, which is not
    /// limited to the popup fields. It then re-enables the branch list after an edit.
    /// </summary>
    private void Clear()
    {
        foreach (string i in Request.Form.AllKeys)
        {
            Control c = this.Page.FindControl(i);
            if (c is TextBox)
            {
                TextBox cb = (TextBox)c;
                cb.Text = string.Empty;
            }
        }
        ddlBranch.Enabled = true;
    }
    /// <summary>
    /// Does the same as Add New but keeps the popup open, returning the form to insert mode and
    /// hiding both message labels.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
        FillFromDistance();
        btnSave.Text = "Save";
        lblShowMsg.Text = string.Empty;
        lblErrormsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Clearing the page box makes bindGridAreaPoint use ViewState PageNumber. The page never goes
    /// below 1.
    /// </summary>
    protected void btnPrev_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                bindGridAreaPoint();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Advances while ceiling(CountRecord / PageNumber) is greater than 10. For example, with 35
    /// records: page 1 gives 35, page 2 gives 18 and page 3 gives 12, so each advances, while page
    /// 4 gives 9 and stays put.
    /// </summary>
    protected void btnNext_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double a = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double b = Math.Ceiling(a);
            if (b > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                bindGridAreaPoint();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Accepts a typed page only up to ceiling(CountRecord / 10). For example, 35 records allow
    /// pages 1 to 4; a larger number is ignored without a message, and non-numeric text throws and
    /// is shown by the catch.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double a = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double b = Math.Ceiling(a);
                if (b >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblErrormsg.Text = string.Empty;
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    bindGridAreaPoint();
                }
            }
            else
            {
                lblErrormsg.Text = ("<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>");
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// A new search branch starts again at page 1, and clearing the box stops an old typed page
    /// from overriding that.
    /// </summary>
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        bindGridAreaPoint();
    }
    /// <summary>
    /// Changing the form's branch recomputes the from distance from that branch's last band.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        FillFromDistance();
    }
}
