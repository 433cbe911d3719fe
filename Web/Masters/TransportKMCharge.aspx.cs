/*
 * Maintains per-branch distance bands (From KM to To KM) with pick-up, drop and combined amounts,
 * stored through USP_mstFeeTransportKMCharge for each branch and financial year via the
 * SmsServicesClient web service. On first load it sets the user's add, edit, delete, print and
 * view rights in ViewState and fills both branch lists. Admins get every right, while USER rights
 * come from USP_login. It then binds the first grid page. One popup form handles both insert and
 * update: btnSave's text ("Save" or "Update") selects the mode, and ViewState["ID"] holds the row
 * being edited. From KM is not typed but computed by FillFromKM from the branch's stored To KM,
 * and paging keeps PageNumber and CountRecord in ViewState, with a typed page number taking
 * precedence.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Masters_TransportKMCharge : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a logged-in user the page redirects to login. Passing true ends the response
        // there, so the rest of the page lifecycle does not run.
        if (Session["UserID"] != null)
        {
            // Setup runs only on the first request; postbacks rely on the ViewState rights and
            // paging values set here and on the event handlers below.
            if (!IsPostBack)
            {
                //set pagenumber=1
                this.ViewState["PageNumber"] = 1;

                //check user type
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins get every right without a service call; the flags are the strings
                    // "True" and "False", compared by exact text in the handlers.
                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    BindBranch();
                    bindGridTransportFee();
                    // From KM is disabled because FillFromKM derives it; the user edits only To KM
                    // and the three amounts.
                    txtFromKm.Enabled = false;
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission leaves UVIEW set in every path, to the service value or
                    // "False", so the test below has a value. User types other than ADMIN and USER
                    // get no flags and no content.
                    CheckPermission();
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        bindGridTransportFee();
                        txtFromKm.Enabled = false;
                    }
                    else
                    {
                        // Messages are HTML markup placed in label text, which the page renders as
                        // an overlay popup with a close button.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4>" +
                             "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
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
    /// Asks USP_login for this user's rights on the "KM Charge" menu and copies the first row's
    /// UADD to UVIEW text into ViewState. No row, or any exception, denies all five rights, and the
    /// exception message goes to lblErrormsg.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            DataTable dt = new DataTable();
            htbl.Add("Identity", "CheckPermission");
            htbl.Add("UserName", Session["UserName"]);
            htbl.Add("Password", Session["Password"]);
            htbl.Add("MenuName", "KM Charge");
            dt = ws.GetTable("USP_login", htbl);

            #region Permission Check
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
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }
            #endregion
            ws = null;
            htbl = null;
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
    /// Binds one page of the grid for the branch picked in ddlSerachBranch and the session's
    /// financial year. A numeric, nonzero txtPageNo wins over ViewState["PageNumber"], which is why
    /// the page-moving handlers clear txtPageNo first. There is no try block here, so service
    /// errors reach the caller.
    /// </summary>
    private void bindGridTransportFee()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable htbl = new Hashtable();
        DataTable dt = new DataTable();
        htbl.Add("BranchID", ddlSerachBranch.SelectedValue);
        htbl.Add("FY", Session["FY"]);
        int typedPage;
        // For example, "3" sends page 3 whatever PageNumber holds, while "abc" or "0" falls back
        // to PageNumber.
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            htbl.Add("PageNumber", typedPage);
        }
        else
        {
            htbl.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
        }
        htbl.Add("Identity", "GridBind");
        dt = ws.GetTable("USP_mstFeeTransportKMCharge", htbl);
        if (dt.Rows.Count > 0)
        {
            grdshowTransportFee.DataSource = dt;
            grdshowTransportFee.DataBind();
            // The count column of the first row is kept as CountRecord, which btnGo_Click and
            // imgNext_Click use to limit paging.
            lblRecordCount.Text = dt.Rows[0]["count"].ToString();
            this.ViewState["CountRecord"] = dt.Rows[0]["count"];
        }
        else
        {
            // An empty result is still bound so the grid clears instead of keeping the previous
            // branch's rows.
            grdshowTransportFee.DataSource = dt;
            grdshowTransportFee.DataBind();
            lblRecordCount.Text = "0";
            this.ViewState["CountRecord"] = 0;
        }
        ws = null;
        htbl = null;
        dt = null;
    }
    /// <summary>
    /// Sets From KM to one past the To KM that the CheckKM query returns for the popup's branch, so
    /// ranges follow on: a returned To KM of 10 gives 11, and a null gives 0. With no rows the text
    /// is left as it was; errors show in lblShowMsg.
    /// </summary>
    private void FillFromKM()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            DataTable dt = new DataTable();
            htbl.Add("FY", Session["FY"]);
            htbl.Add("BranchID", ddlBranch.SelectedValue);
            htbl.Add("Identity", "CheckKM");
            dt = ws.GetTable("USP_mstFeeTransportKMCharge", htbl);
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["ToKM"] != null && dt.Rows[0]["ToKM"] != DBNull.Value)
                {
                    txtFromKm.Text = (Convert.ToInt32(dt.Rows[0]["ToKM"]) + 1).ToString();
                }
                else
                {
                    txtFromKm.Text = "0";
                }
            }
            ws = null;
            htbl = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Loads the user's branches for the financial year and binds the same table to the popup list
    /// and the search list, showing ShortCode and posting ID. Exceptions are swallowed, leaving
    /// both lists unbound.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            DataTable dt = new DataTable();
            htbl.Add("Identity", "BindBranch");
            htbl.Add("UserID", Session["Userid"].ToString());
            htbl.Add("FY", Session["FY"].ToString());
            dt = ws.GetTable("Usp_MasterBindData", htbl);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();
            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dt;
            ddlSerachBranch.DataBind();
            ws = null;
            htbl = null;
            dt = null;
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Opens the popup in insert mode. It clears the inputs, sets btnSave to "Save" so
    /// btnSave_Click inserts, and computes From KM for the branch currently selected in the popup.
    /// Without the add right, only the denial popup is shown.
    /// </summary>
    protected void btnAddnew_Click(object sender, EventArgs e)
    {
        if (this.ViewState["UADD"].ToString() == "True")
        {
            lblErrormsg.Style.Add("Display", "none");
            Reset();
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            lblShowMsg.Text = "";
            btnSave.Text = "Save";
            FillFromKM();
        }
        else
        {
            lblErrormsg.Style.Add("Display", "block");
            lblErrormsg.Text = "<div class='overlay1'>" +
                              "<div id='fadeandscale_Error' class='well'>" +
                              "<h4>Permission Denied...</h4>" +
                              "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                              "</div></div>";
        }
    }
    /// <summary>
    /// Only To KM and the three amounts are checked for blank text. All values are
    /// converted with Convert.ToInt32, which throws on non-numeric text.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "block");
        // The button text is the mode switch: btnAddnew_Click and btnReset_Click set "Save", and
        // GetData sets "Update".
        if (btnSave.Text == "Save")
        {

            if (txtToKm.Text != "" && txtBothAmount.Text != "" && txtPickAmount.Text != "" && txtDropAmount.Text != "")
            {
                if (this.ViewState["UADD"].ToString() == "True")
                {
                    WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                    Hashtable htbl = new Hashtable();
                    htbl.Add("BranchID", ddlBranch.SelectedValue);
                    htbl.Add("FY", Session["FY"]);
                    // From KM is parsed here as well, though it is not part of the blank check; it
                    // normally holds FillFromKM's value.
                    htbl.Add("FromKM", Convert.ToInt32(txtFromKm.Text.Trim()));
                    htbl.Add("ToKM", Convert.ToInt32(txtToKm.Text.Trim()));
                    htbl.Add("PickDropAmount", Convert.ToInt32(txtBothAmount.Text.Trim()));
                    htbl.Add("PickAmount", Convert.ToInt32(txtPickAmount.Text.Trim()));
                    htbl.Add("DropAmount", Convert.ToInt32(txtDropAmount.Text.Trim()));
                    htbl.Add("Identity", "Insert");
                    // The insert is sent only when To KM > From KM; otherwise the comparison below
                    // shows the correction message.
                    int result = Convert.ToInt32(txtToKm.Text) > Convert.ToInt32(txtFromKm.Text) ? ws.GetExecuteQuery("USP_mstFeeTransportKMCharge", htbl) : 1;

                    // A result of 0 or less from GetExecuteQuery means the insert did not take
                    // effect, and "Record Not Saved" is shown.
                    if (result > 0)
                    {
                        if (Convert.ToInt32(txtToKm.Text) > Convert.ToInt32(txtFromKm.Text))
                        {
                            lblShowMsg.Text = "<div class='overlay1'>" +
                                 "<div id='fadeandscale' class='well'>" +
                                 "<h4>Record Saved Successfully</h4>" +
                                 "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                 "</div></div>";
                            // After a successful insert, the grid is rebound and From KM is
                            // queried again, so the popup is ready for the next range.
                            bindGridTransportFee();
                            FillFromKM();
                        }
                        else
                        {
                            lblShowMsg.Text = "<div class='overlay1'>" +
                                 "<div id='fadeandscale_Error' class='well'>" +
                                 "<h4>Please Insert Correct Value</h4>" +
                                 "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                 "</div></div>";
                        }
                    }
                    else
                    {
                        lblShowMsg.Text = "<div class='overlay1'>" +
                                 "<div id='fadeandscale_Error' class='well'>" +
                                 "<h4>Record Not Saved</h4>" +
                                 "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                 "</div></div>";
                    }
                    ws = null;
                    htbl = null;
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'>" +
                                "<div id='fadeandscale_Error' class='well'>" +
                                "<h4>Permission Denied...</h4>" +
                                "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                "</div></div>";
                }
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'>" +
                                "<div id='fadeandscale_Error1' class='well'>" +
                                "<h4>Please Fill All Fields..!</h4>" +
                                "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                "</div></div>";
            }
        }
        else if (btnSave.Text == "Update")
        {
            lblShowMsg.Style.Add("display", "block");
            // Update mode runs the same blank check but needs the edit right; the range test and
            // service call are in UpdateGrid.
            if (txtToKm.Text != "" && txtBothAmount.Text != "" && txtPickAmount.Text != "" && txtDropAmount.Text != "")
            {
                if (this.ViewState["UEDIT"].ToString() == "True")
                {
                    UpdateGrid();
                }
                else
                {
                    lblShowMsg.Text = "<div class='overlay1'>" +
                               "<div id='fadeandscale_Error1' class='well'>" +
                               "<h4>Permission Denied...</h4>" +
                               "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                               "</div></div>";
                }
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'>" +
                                "<div id='fadeandscale_Error' class='well'>" +
                                "<h4>Please Fill All Fields..!</h4>" +
                                "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                "</div></div>";
            }
        }
    }
    /// <summary>
    /// CommandArgument carries the row ID. Edits opens the popup with the stored values and checks
    /// no right here, because the edit right is tested when Update is pressed. Deletes checks the
    /// delete right first.
    /// </summary>
    protected void grdshowTransportFee_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            string ID = e.CommandArgument.ToString();
            this.ViewState["ID"] = ID;
            GetData(Convert.ToInt32(ID));
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            lblErrormsg.Style.Add("display", "none");
            lblShowMsg.Text = "";
            // The branch list is locked while editing so the row keeps its branch; Reset enables
            // it again.
            ddlBranch.Enabled = false;
        }
        if (e.CommandName == "Deletes")
        {
            lblErrormsg.Style.Add("display", "none");
            if (this.ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblErrormsg.Style.Add("display", "block");
                lblErrormsg.Text = "<div class='overlay1'>" +
                              "<div id='fadeandscale_Error' class='well'>" +
                              "<h4>Permission Denied...</h4>" +
                              "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                              "</div></div>";
            }
        }
    }
    /// <summary>
    /// Loads one row by ID into the popup fields and switches btnSave to "Update". The switch
    /// happens even when no row comes back, leaving the fields as they were. An exception skips the
    /// switch and shows its message in lblShowMsg.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            DataTable dt = new DataTable();
            htbl.Add("ID", ID);
            htbl.Add("Identity", "GetData");
            htbl.Add("FY", Session["FY"]);
            dt = ws.GetTable("USP_mstFeeTransportKMCharge", htbl);
            if (dt.Rows.Count > 0)
            {
                ddlBranch.SelectedValue = dt.Rows[0]["BranchID"].ToString();
                txtFromKm.Text = dt.Rows[0]["FromKM"].ToString();
                txtToKm.Text = dt.Rows[0]["ToKM"].ToString();
                txtBothAmount.Text = dt.Rows[0]["PickDropAmount"].ToString();
                txtPickAmount.Text = dt.Rows[0]["PickAmount"].ToString();
                txtDropAmount.Text = dt.Rows[0]["DropAmount"].ToString();
            }
            btnSave.Text = "Update";
            ws = null;
            htbl = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Sends the edited values for the row stored in ViewState["ID"]. As with the insert, the
    /// service is called only when To KM is greater than From KM, and a result of 0 shows "Record
    /// Not Updated". Unlike the insert, From KM is not recomputed afterwards.
    /// </summary>
    private void UpdateGrid()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable htbl = new Hashtable();
        htbl.Add("BranchID", ddlBranch.SelectedValue);
        // ViewState["ID"] was set by the Edits command; Convert.ToInt32 of a missing value gives
        // 0.
        int ID = Convert.ToInt32(this.ViewState["ID"]);
        htbl.Add("ID", ID);
        htbl.Add("FromKM", Convert.ToInt32(txtFromKm.Text.Trim()));
        htbl.Add("ToKM", Convert.ToInt32(txtToKm.Text.Trim()));
        htbl.Add("PickDropAmount", Convert.ToInt32(txtBothAmount.Text.Trim()));
        htbl.Add("PickAmount", Convert.ToInt32(txtPickAmount.Text.Trim()));
        htbl.Add("DropAmount", Convert.ToInt32(txtDropAmount.Text.Trim()));
        htbl.Add("FY", Session["FY"]);
        htbl.Add("Identity", "Update");
        int result = Convert.ToInt32(txtToKm.Text) > Convert.ToInt32(txtFromKm.Text) ? ws.GetExecuteQuery("USP_mstFeeTransportKMCharge", htbl) : 1;

        if (result > 0)
        {
            // The update is applied only when this holds; otherwise the correction message
            // appears.
            if (Convert.ToInt32(txtToKm.Text) > Convert.ToInt32(txtFromKm.Text))
            {
                lblShowMsg.Text = "<div class='overlay1'>" +
                 "<div id='fadeandscale' class='well'>" +
                 "<h4>Record Updated Successfully</h4>" +
                 "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                 "</div></div>";
                bindGridTransportFee();
            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'>" +
                                 "<div id='fadeandscale_Error1' class='well'>" +
                                 "<h4>Please Insert Correct Value</h4>" +
                                 "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                 "</div></div>";
            }
        }
        else
        {
            lblShowMsg.Text = "<div class='overlay1'>" +
                                 "<div id='fadeandscale_Error1' class='well'>" +
                                 "<h4>Record Not Updated</h4>" +
                                 "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                 "</div></div>";
        }
        ws = null;
        htbl = null;
    }
    /// <summary>
    /// Deletes one row by ID without confirmation. Messages go to lblErrormsg because the popup is
    /// closed. A result of 0 shows nothing and leaves the grid unchanged.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            DataTable dt = new DataTable();
            htbl.Add("Identity", "Delete");
            htbl.Add("ID", ID);
            htbl.Add("FY", Session["FY"]);
            int result = ws.GetExecuteQuery("USP_mstFeeTransportKMCharge", htbl);
            if (result > 0)
            {
                lblErrormsg.Text = "<div class='overlay1'>" +
                                    "<div id='fadeandscale5' class='well'>" +
                                    "<h4>Record Deleted Successfully</h4>" +
                                    "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                    "</div></div>";
                bindGridTransportFee();
            }
            ws = null;
            htbl = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.ForeColor = System.Drawing.Color.Red;
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Clears the popup inputs and returns to insert mode; From KM keeps its current value and is
    /// not recomputed.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Reset();
        lblShowMsg.Text = "";
        btnSave.Text = "Save";
    }
    /// <summary>
    /// From KM and the branch selection are not cleared; the branch list is re-enabled after an
    /// edit locked it.
    /// </summary>
    private void Reset()
    {
        txtBothAmount.Text = "";
        txtDropAmount.Text = "";
        txtPickAmount.Text = "";
        txtToKm.Text = "";
        ddlBranch.Enabled = true;
        lblErrormsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Jumps to the typed page if it lies within ceiling(CountRecord / 10). With 35 records, pages
    /// 1 to 4 are accepted, and 5 is ignored without a message. Non-numeric text makes
    /// Convert.ToInt32 throw, and the catch shows the message.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // The page count divides the record total by 10 rows per page, so 35 gives 3.5,
                // which rounds up to 4.
                Double count = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
                Double PageCount = Math.Ceiling(count);

                if (PageCount >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblErrormsg.Text = "";
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    bindGridTransportFee();
                }
            }
            else
            {
                lblErrormsg.Style.Add("display", "block");
                lblErrormsg.Text = "<div class='overlay1'>" +
                                   "<div id='fadeandscale_Error1' class='well'>" +
                                   "<h4>Can't go by Zero(0) or blank text.</h4>" +
                                   "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                   "</div></div>";
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Hides the popup and clears the selection in both branch lists; the grid is not rebound.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblErrormsg.Text = "";
        ddlBranch.SelectedIndex = -1;
        ddlSerachBranch.SelectedIndex = -1;
    }
    /// <summary>
    /// A new search branch restarts at page 1. Clearing txtPageNo is needed because a typed page
    /// would otherwise override PageNumber in bindGridTransportFee.
    /// </summary>
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblErrormsg.Style.Add("display", "none");
        bindGridTransportFee();
    }
    /// <summary>
    /// Moves back one page but never below 1; txtPageNo is cleared so that the ViewState page is
    /// the one used.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblErrormsg.Text = string.Empty;
        lblErrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = "";
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                bindGridTransportFee();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = "";
            // The page advances while ceiling(CountRecord / PageNumber) is above 10. With 35
            // records, page 1 gives 35, page 2 gives 18 and page 3 gives 12, each moving on. Page
            // 4 gives 9, so the page stays at 4.
            Double count = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            Double PageCount = Math.Ceiling(count);

            if (PageCount > 10)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
                bindGridTransportFee();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Changing the popup branch recomputes From KM from that branch's stored ranges.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        FillFromKM();
    }
}
