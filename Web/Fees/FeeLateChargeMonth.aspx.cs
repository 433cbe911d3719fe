/*
 * Code-behind for a web page that lists, adds, edits and deletes late-fee month settings per
 * branch, with every read and write going through the SmsServicesClient web service. Each call
 * passes a Hashtable of parameters whose "Identity" entry selects the operation inside the named
 * stored procedure. The first load of the page decides permissions and stores them as
 * "True"/"False" strings in ViewState. Later postbacks for saving, deleting and paging read those
 * flags back. The grid is fetched one page at a time, and the page number is kept in ViewState or
 * typed into txtPageNo.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections;

public partial class Fees_FeeLateChargeMonth : System.Web.UI.Page
{
    /// <summary>
    /// Filled only by GetInstututionType during the first load of the page; it is a plain instance
    /// field, so it starts empty again on every request.
    /// </summary>
    string Branchtype = string.Empty;
    /// <summary>
    /// Setup runs only on the first GET, not on postbacks; later handlers depend on the permission
    /// flags and PageNumber written to ViewState here. A session without UserID is sent to the
    /// login page.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                ViewState["PageNumber"] = 1;
                // An ADMIN starts with every flag set to "True", but for a "College" branch type
                // CheckPermission then overwrites them with the values stored for the menu. A user
                // type other than ADMIN or USER gets no flags and no data binding.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    GetInstututionType();
                    if (Branchtype == "College")
                    {
                        CheckPermission();
                    }
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        // BindBranch must run before BindgrdFee, because the grid query reads
                        // ddlBranch.SelectedValue, which is set by binding the branch list.
                        BindBranch();
                        BindgrdFee();
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page! </h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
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
                        lblContentMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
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
    /// Reads the branch type from the first row of the "GetBranchType" result; if no rows come
    /// back, Branchtype stays empty and the College check in Page_Load does not match.
    /// </summary>
    protected void GetInstututionType()
    {
        Branchtype = string.Empty;
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable htbl = new Hashtable();
        DataTable dt = new DataTable();
        htbl.Add("Identity", "GetBranchType");
        dt = obj.GetTable("USP_masterBindData", htbl);
        if (dt.Rows.Count > 0)
        {
            Branchtype = dt.Rows[0]["BranchType"].ToString();
        }
    }
    /// <summary>
    /// Loads one page of rows for the selected branch and financial year. A non-empty, non-"0"
    /// txtPageNo takes priority over ViewState["PageNumber"]; the Prev and Next handlers clear that
    /// box so that the ViewState value is used.
    /// </summary>
    private void BindgrdFee()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            DataTable dt = new DataTable();
            htbl.Add("FY", Session["FY"]);
            htbl.Add("FYID", Session["ID"]);
            htbl.Add("BranchID", ddlBranch.SelectedValue);
            htbl.Add("Identity", "GridBind");
            // Text that is not a number makes Convert.ToInt32 throw, and the catch below reports
            // the error through an alert.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htbl.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htbl.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }

            dt = obj.GetTable("USP_mstFeeLateChargeMonth", htbl);
            if (dt.Rows.Count > 0)
            {
                grdLateFesMonth.DataSource = dt;
                grdLateFesMonth.DataBind();
                // The "count" column of the first row is kept in ViewState, and btnGo_Click and
                // imgNext_Click use it as the record total when working out page limits.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                grdLateFesMonth.DataSource = dt;
                grdLateFesMonth.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            obj = null;
            htbl = null;
            dt = null;

        }
        catch (Exception err)
        {
            ShowMessage(err.Message);
        }
    }
    /// <summary>
    /// Looks up the "Late Fee Month" menu rights using the session user name and password. No row
    /// or any exception sets all five flags to "False", so the page then shows the
    /// permission-denied message instead of its content.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            DataTable dt = new DataTable();
            htbl.Add("Identity", "CheckPermission");
            htbl.Add("UserName", Session["UserName"]);
            htbl.Add("Password", Session["Password"]);
            htbl.Add("MenuName", "Late Fee Month");
            dt = obj.GetTable("USP_login", htbl);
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
            htbl = null;
            dt = null;
        }
        catch (Exception err)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            ShowMessage(err.Message);
        }
    }
    /// <summary>
    /// Fills the branch dropdown with ShortCode as the text and ID as the value, filtered by
    /// session user and financial year.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            DataTable dt = new DataTable();
            htbl.Add("Identity", "BindBranch");
            htbl.Add("UserID", Session["Userid"].ToString());
            htbl.Add("FY", Session["FY"].ToString());
            dt = obj.GetTable("Usp_MasterBindData", htbl);
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();
            obj = null;
            htbl = null;
            dt = null;
        }
        catch (Exception err)
        {
            ShowMessage(err.Message);
        }
    }
    /// <summary>
    /// The button caption chooses the mode: "Save" inserts a row and "Update" changes the row whose
    /// ID was stored by the Edites command. Each mode also needs its own ViewState flag, and every
    /// other case falls through to the permission-denied message.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                Hashtable htbl = new Hashtable();
                htbl.Add("FY", Session["FY"]);
                htbl.Add("FYID", Session["ID"]);
                htbl.Add("BranchID", ddlBranch.SelectedValue);
                htbl.Add("LateFeeinSameMonth", txtLateFeeinSameMonths.Text);
                htbl.Add("LateFeeinAfterMonths", txtLateFeeinAfterMonths.Text);
                htbl.Add("Identity", "Insert");
                // A positive return value from GetExecuteQuery is treated as success. After
                // success the inputs and the "Update" caption are left as they are; only Reset
                // returns the form to insert mode.
                int ret = obj.GetExecuteQuery("dbo.USP_mstFeeLateChargeMonth", htbl);
                if (ret > 0)
                {
                    lblMessage.Text = "<div class='overlay2'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose2 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindgrdFee();
                }
                else
                {
                    lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved Successfully</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                obj = null;
                htbl = null;
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblMessage.Style.Add("display", "block");
                WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                Hashtable htbl = new Hashtable();
                // An update sends no BranchID. ddlBranch is disabled while editing, so the
                // record's branch cannot be changed through this path.
                htbl.Add("ID", ViewState["ID"]);
                htbl.Add("FYID", Session["ID"]);
                htbl.Add("LateFeeinSameMonth", txtLateFeeinSameMonths.Text);
                htbl.Add("LateFeeinAfterMonths", txtLateFeeinAfterMonths.Text);
                htbl.Add("Identity", "Update");
                int ret = obj.GetExecuteQuery("dbo.USP_mstFeeLateChargeMonth", htbl);
                if (ret > 0)
                {
                    lblMessage.Text = "<div class='overlay2'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose2 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindgrdFee();
                }
                else
                {
                    lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated Successfully</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                obj = null;
                htbl = null;
            }
            else
            {
                lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
        }
        catch (Exception err)
        {
            ShowMessage(err.Message);
        }
    }
    /// <summary>
    /// "Edites" loads the row into the form with no permission check here; the UEDIT check happens
    /// when the update is saved. "Deletes" checks UDELETE before calling Delete. CommandArgument
    /// must be the numeric row ID, or Convert.ToInt32 throws, and nothing in this handler catches
    /// that.
    /// </summary>
    protected void grdLateFesMonth_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            string id = e.CommandArgument.ToString();
            ViewState["ID"] = id;
            GetData(Convert.ToInt32(id));
            lblMessage.Text = string.Empty;
            lblMessage.Style.Add("display", "none");
            // Disabling the dropdown keeps the branch fixed to the loaded record until Clear turns
            // it back on.
            ddlBranch.Enabled = false;
        }
        if (e.CommandName == "Deletes")
        {
            lblMessage.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string id = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(id));
            }
            else
            {
                lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }

    }

    /// <summary>
    /// Fills the form from the stored row and switches the button caption to "Update", which
    /// btnSave_Click reads to pick update mode. If no row matches, the form and caption stay
    /// unchanged.
    /// </summary>
    public void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            DataTable dt = new DataTable();
            htbl.Add("ID", ID);
            htbl.Add("FYID", Session["ID"]);
            htbl.Add("Identity", "GetData");
            dt = obj.GetTable("USP_mstFeeLateChargeMonth", htbl);

            if (dt.Rows.Count > 0)
            {
                ddlBranch.Text = dt.Rows[0]["BranchID"].ToString();
                txtLateFeeinSameMonths.Text = dt.Rows[0]["LateFeeinSameMonth"].ToString();
                txtLateFeeinAfterMonths.Text = dt.Rows[0]["LateFeeinAfterMonths"].ToString();
                btnSave.Text = "Update";
            }
            obj = null;
            htbl = null;
            dt = null;
        }
        catch (Exception err)
        {
            // Errors here appear as raw text in lblMessage rather than as an alert.
            lblMessage.Text = err.Message;
        }
    }

    /// <summary>
    /// Deletes by ID alone, and reloads the grid on the same page number only if the procedure
    /// reports affected rows.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable htbl = new Hashtable();
            htbl.Add("ID", ID);
            htbl.Add("Identity", "Delete");
            int ret = obj.GetExecuteQuery("USP_mstFeeLateChargeMonth", htbl);
            if (ret > 0)
            {
                lblMessage.Text = "<div class='overlay2'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose2 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindgrdFee();
            }
            else
            {
                lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted.</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            obj = null;
            htbl = null;
        }
        catch (Exception err)
        {
            lblMessage.ForeColor = System.Drawing.Color.Red;
            lblMessage.Text = err.Message;
        }
    }
    /// <summary>
    /// Works on pages of 10 records. For example, CountRecord 25 gives 25 / 10 = 2.5, which rounds
    /// up to 3, so pages 1 to 3 are accepted. A larger number does nothing and shows no message.
    /// Blank or "0" input shows a warning instead.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double record = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double RoundUof = Math.Ceiling(record);
                if (RoundUof >= Convert.ToInt32(txtPageNo.Text))
                {
                    // BindgrdFee takes the page number from txtPageNo first, so the value stored
                    // here mainly matters once the box is cleared by Prev or Next.
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindgrdFee();
                }
            }
            else
            {
                lblMessage.Style.Add("display", "block");
                lblMessage.Text = "<div class='overlay'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception err)
        {
            ShowMessage(err.Message);
        }

    }
    /// <summary>
    /// Clear does not reset btnSave's caption, so btnReset_Click sets it back to "Save" on its own.
    /// </summary>
    private void Clear()
    {
        txtLateFeeinAfterMonths.Text = string.Empty;
        txtLateFeeinSameMonths.Text = string.Empty;
        
        ddlBranch.Enabled = true;
        lblMessage.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
    }
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
        lblMessage.Style.Add("display", "none");
        btnSave.Text = "Save";
    }
    /// <summary>
    /// Reloads the grid for the new branch using the current page number, which is not reset to 1.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindgrdFee();
    }
    /// <summary>
    /// Steps back one page but never goes below page 1. Clearing txtPageNo first makes BindgrdFee
    /// use the ViewState page number.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindgrdFee();
            }
        }
        catch (Exception err)
        {
            ShowMessage(err.Message);
        }
    }
    /// <summary>
    /// Moves forward while ceiling(CountRecord / PageNumber) is above 10. For example, with 25
    /// records: page 1 gives 25, so it moves to 2; page 2 gives 12.5, which rounds to 13, so it
    /// moves to 3; page 3 gives 8.33, which rounds to 9, so it stays on page 3.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double record = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double RoundUof = Math.Ceiling(record);
            if (RoundUof > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindgrdFee();
            }
        }
        catch (Exception err)
        {
            ShowMessage(err.Message);
        }
    }
    /// <summary>
    /// JavaScriptStringEncode escapes quotes and control characters so the message cannot break out
    /// of the single-quoted alert literal. Because the key "Confirmation" is fixed for this page
    /// type, a second registration in the same request is ignored, so only the first error of that
    /// request is shown.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string showmessage = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", showmessage, true);
    }
}
