/*
 * Lists cheque payments for the session's financial year and the chosen branch in a paged grid,
 * filtered by one search text and by Clear or Pending status, and lets permitted users record a
 * clearing amount and date for ticked rows. Page_Load checks the session, fills the permission
 * flags in ViewState, then binds the branch list before the grid, because the grid query sends the
 * selected branch. Paging state is shared through ViewState: "PageNumber" holds the current page
 * and "CountRecord" the total rows, written by each grid bind and read by the Go, Previous and
 * Next handlers. Every data call builds a Hashtable of named parameters for the web service
 * client, and its "Identity" entry selects what the stored procedure does.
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
using System.Data.SqlClient;

public partial class Fees_ChequeClear : System.Web.UI.Page
{
    /// <summary>
    /// Set only by GetInstututionType and kept in a page field, not ViewState, so it holds a value
    /// only during the request that filled it.
    /// </summary>
    string Branchtype = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {

        if ((Session["UserID"] == null))
        {
            // Passing true ends the request so that no postback handler runs without a user.
            // The explicit return is only a fallback; Response.End already stops the page load.
            Response.Redirect("~/Login.aspx", true);
            return;
        }
        if (!IsPostBack)
        {
            // Start on page 1; the grid bind falls back to this value whenever the page box is
            // empty or "0".
            ViewState["PageNumber"] = 1;

            if (Session["UserType"].ToString().ToUpper() == "ADMIN")
            {
                // Admins start with every flag "True"; UPDATE is set only here, and
                // CheckPermission never changes it.
                ViewState["UADD"] = "True";
                ViewState["UDELETE"] = "True";
                ViewState["UEDIT"] = "True";
                ViewState["UPRINT"] = "True";
                ViewState["UVIEW"] = "True";
                ViewState["UPDATE"] = "True";

                GetInstututionType();

                // Admin rights are narrowed by the menu's permission row only when the institution
                // type is "College"; for any other type all flags stay "True".
                if (Branchtype == "College")
                {
                    this.CheckPermission();
                }

                if (ViewState["UVIEW"].ToString() == "True")
                {

                    AllContent.Visible = true;
                    // The branch list must be bound first, since the grid query reads
                    // ddlSerachBranch.SelectedValue.
                    BindBranch();
                    txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                    BindGrdShowChequeBounceDetail();

                }

                else
                {
                    lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!  </h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                }

            }

            else if (Session["UserType"].ToString().ToUpper() == "USER")
            {
                // Users get no defaults, so every flag comes from CheckPermission; its catch path
                // also writes them, so UVIEW is set before the check below.
                CheckPermission();


                if (ViewState["UVIEW"].ToString() == "True")
                {

                    AllContent.Visible = true;
                    BindBranch();
                    BindGrdShowChequeBounceDetail();
                    txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy");

                }

                else
                {
                    lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                }

            }

        }
    }




    protected void GetInstututionType()
    {
        // Reset first so that an empty result leaves the type blank rather than a stale value;
        // only the first row is read.
        Branchtype = string.Empty;
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "GetBranchType");
        dt = ws.GetTable("USP_masterBindData", ht);
        if (dt.Rows.Count > 0)
        {
            Branchtype = dt.Rows[0]["BranchType"].ToString();
        }
    }
    /// <summary>
    /// Loads the add, delete, edit, print and view flags for the "ChequeClear" menu into ViewState
    /// as the strings "True" or "False". With no matching row, every flag is "False". If the call
    /// throws, every flag is "False" too, and the error text is shown.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "ChequeClear");
            dt = ws.GetTable("USP_login", ht);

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
            lblErrormsg.ForeColor = System.Drawing.Color.Red;
            lblErrormsg.Text = ex.Message;
        }
    }

    private void BindGrdShowChequeBounceDetail()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("FY", Session["FY"]);
            ht.Add("FYID", Session["ID"]);
            ht.Add("BranchId", ddlSerachBranch.SelectedValue);
            // A page typed in the box takes priority over ViewState; for example, "3" sends 3 even
            // while ViewState holds 1. Non-numeric text makes Convert.ToInt32 throw, and the catch
            // below shows the message.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            // The same trimmed search text is sent under three keys, search, ChequeNo and
            // AdmissionNo, and only when the box is not empty.
            if (txtSearchStudentName.Text != null && txtSearchStudentName.Text != string.Empty && txtSearchStudentName.Text != "")
            {
                ht.Add("search", txtSearchStudentName.Text.Trim());
            }

            if (txtSearchStudentName.Text != null && txtSearchStudentName.Text != string.Empty && txtSearchStudentName.Text != "")
            {
                ht.Add("ChequeNo", txtSearchStudentName.Text.Trim());
            }

            if (txtSearchStudentName.Text != null && txtSearchStudentName.Text != string.Empty && txtSearchStudentName.Text != "")
            {
                ht.Add("AdmissionNo", txtSearchStudentName.Text.Trim());
            }

            // With rbClear unchecked the status is "Pending", so if neither radio is checked the
            // grid shows pending cheques.
            if (rbClear.Checked)
            {
                ht.Add("Status", "Clear");
            }
            else
            {
                ht.Add("Status", "Pending");

            }

            ht.Add("Identity", "AllGridBind");
            dt = ws.GetTable("Usp_CheqClearDetails", ht);
            if (dt.Rows.Count > 0)
            {
                grdShowChequeBounceDetail.DataSource = dt;
                grdShowChequeBounceDetail.DataBind();
                // The total row count is read from the first row's "count" column and kept for the
                // paging handlers.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];

            }
            else
            {
                // An empty result is still bound so the grid clears; a count of 0 makes the Go
                // handler accept no page, since ceil(0/10) is 0.
                grdShowChequeBounceDetail.DataSource = dt;
                grdShowChequeBounceDetail.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;

            }
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }

    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        // Saving clearing details is gated by the edit flag, not the add flag.
        if (ViewState["UEDIT"].ToString() == "True")
        {
            update();
        }
        else
        {
            lblErrormsg.Style.Add("display", "block");
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                lblErrormsg.Style.Add("display", "none");
                // Pages hold 10 rows: with 35 records, 35/10 = 3.5 rounds up to 4, so pages 1 to 4
                // are accepted and a larger number does nothing and shows no message.
                double quo = (Convert.ToDouble(ViewState["CountRecord"])) / 10;
                double result = Math.Ceiling(quo);
                if (result >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblErrormsg.Text = string.Empty;
                    // The page is also stored in ViewState so that Previous and Next continue from
                    // it once the box is cleared.
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindGrdShowChequeBounceDetail();
                }
            }
            else
            {
                lblErrormsg.Style.Add("display", "block");
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    protected void imgbtnSearch_Click(object sender, ImageClickEventArgs e)
    {
        // A new search restarts at page 1; the box is cleared so the bind uses the ViewState page.
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblErrormsg.Style.Add("display", "none");
        BindGrdShowChequeBounceDetail();
    }
    private void Clear()
    {

        lblErrormsg.Style.Add("display", "none");

    }
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        try
        {
            // Clearing the box lets the ViewState page drive the bind; the decrement only runs
            // above page 1, so the page never drops below 1.
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindGrdShowChequeBounceDetail();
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
            txtPageNo.Text = string.Empty;
            // The total is divided by the current page, and the page advances while the rounded-up
            // result exceeds 10. With 35 records: page 1 gives 35, page 2 gives 18, page 3 gives
            // 12, so each of these advances; page 4 gives 9 and stops.
            double quo = (Convert.ToDouble(ViewState["CountRecord"])) / (Convert.ToDouble(ViewState["PageNumber"]));
            double result = Math.Ceiling(quo);
            if (result > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindGrdShowChequeBounceDetail();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }

    private void ShowMessage(string msg)
    {
        string Message = "alert('" + msg + "');";
        // The true argument makes ScriptManager add the script tags, and the alert runs when the
        // page or partial postback finishes loading.
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", Message, true);
    }

    public void update()
    {
        lblErrormsg.Style.Add("display", "Block");

        // c counts ticked rows; Result is reset for each row so one row's outcome does not carry
        // into the next.
        int c = 0;
        int Result = 0;
        foreach (GridViewRow gv in grdShowChequeBounceDetail.Rows)
        {
            Result = 0;
            // Each row's controls are found by their IDs in the row template.
            var chk = (CheckBox)gv.FindControl("chk");
            if (chk.Checked)
            {
                WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();
                DataTable dt = new DataTable();
                Label lblamount = (Label)gv.FindControl("lblamount");
                TextBox TxtClearAmount = (TextBox)gv.FindControl("TxtClearAmount");
                if (TxtClearAmount.Text != null || TxtClearAmount.Text != "")
                {
                    ht.Add("ChequeClearAmount", TxtClearAmount.Text);

                }
                ht.Add("ChequeAmount", lblamount.Text);
                ht.Add("ChequeClearDate", txtDate.Text.Trim());
                // The record key is the first DataKeys value of the row, parsed as an integer.
                ht.Add("ID", Convert.ToInt32(grdShowChequeBounceDetail.DataKeys[gv.RowIndex].Values[0].ToString()));
                ht.Add("Identity", "Update");
                ht.Add("FYID", Session["ID"]);


                // Each ticked row is saved with its own call, and each result overwrites the
                // label, so only the last row's outcome is shown.
                Result = ws.GetExecuteQuery("Usp_CheqClearDetails", ht);
                if (Result > 0)
                {
                    lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Update Successfully.!</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Not Updated..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                c++;
            }
        }
        if (c == 0)
        {
            // When no row was ticked, this message replaces the label text set above.
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Atlest 1 Receipt must be selected..!</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }

        // Rebinding with the current filters and page shows the stored values after the updates;
        // the ticks in the grid are not kept.
        BindGrdShowChequeBounceDetail();
    }

    protected void rbPending_CheckedChanged(object sender, EventArgs e)
    {
        // A status change rebinds with the current page number; unlike search and branch changes,
        // it does not reset to page 1.
        lblErrormsg.Style.Add("display", "none");
        BindGrdShowChequeBounceDetail();


    }
    protected void rbClear_CheckedChanged(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        BindGrdShowChequeBounceDetail();

    }


    private void BindBranch()
    {


        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindBranch");
            ht.Add("UserID", Session["Userid"].ToString());
            ht.Add("FY", Session["FY"].ToString());
            dt = ws.GetTable("Usp_MasterBindData", ht);

            // The list shows each branch's ShortCode, and its ID becomes the BranchId value sent
            // by the grid query.
            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dt;
            ddlSerachBranch.DataBind();

            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception)
        {
        }


    }
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        // A branch change restarts at page 1 and clears the box so the bind uses that page.
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblErrormsg.Style.Add("display", "none");
        BindGrdShowChequeBounceDetail();
    }
}
