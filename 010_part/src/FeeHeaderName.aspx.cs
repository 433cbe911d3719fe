/*
 * Runs a page that lists, searches, pages, adds, edits and deletes fee header records, sending
 * every request to the stored procedure USP_mstFeeHeader through SmsServicesClient with a
 * Hashtable whose Identity key picks the action (GridBind, Insert, GetData, Update, Delete).
 * bindGridHeaderFee is the one read path for the grid, and each successful write calls it again so
 * the list shows the change. State across postbacks lives in ViewState: PageNumber for the current
 * page, CountRecord for the total read by the last grid bind, and ID for the record loaded into
 * the form. The save button's caption doubles as the mode flag: GetData switches it to Update and
 * btnReset switches it back to Save.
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
using WebService;

public partial class Masters_FeeHeaderName : System.Web.UI.Page // System.Web.UI.Page
{
    /// <summary>
    /// Returns the request's profile cast to DefaultProfile, so Context.Profile must be of that
    /// type.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    /// <summary>
    /// The control fields below pair by name with the server controls declared in the page markup,
    /// so a field and its control must be renamed together.
    /// </summary>
    protected global::System.Web.UI.ScriptManager ScriptManager1;

    protected global::System.Web.UI.UpdateProgress UpdateProgress2;

    protected global::System.Web.UI.WebControls.Label lblPageName;

    protected global::System.Web.UI.WebControls.TextBox txtSearchHeaderName;

    protected global::System.Web.UI.WebControls.ImageButton btnSearch;

    protected global::System.Web.UI.WebControls.Label lblErrormsg;

    protected global::System.Web.UI.WebControls.Button hlinkbtnAddnew;

    protected global::System.Web.UI.WebControls.GridView grdshowHeaderFee;

    protected global::System.Web.UI.WebControls.Label lblRecordCount;

    protected global::System.Web.UI.WebControls.Button btnPrev;

    protected global::System.Web.UI.WebControls.Button btnNext;

    protected global::System.Web.UI.WebControls.TextBox txtPageNo;

    protected global::System.Web.UI.WebControls.Button btnGo;

    protected global::System.Web.UI.WebControls.Label lblShortCode;

    protected global::System.Web.UI.WebControls.TextBox txtShortCode;

    protected global::System.Web.UI.WebControls.Label lblName;

    protected global::System.Web.UI.WebControls.TextBox txtName;

    protected global::System.Web.UI.WebControls.Label lblAdmCharge;

    protected global::System.Web.UI.WebControls.DropDownList ddlAdmCharge;

    protected global::System.Web.UI.WebControls.Label lblOptional;

    protected global::System.Web.UI.WebControls.DropDownList ddlOptional;

    protected global::System.Web.UI.WebControls.Label lblOrder;

    protected global::System.Web.UI.WebControls.TextBox txtOrder;

    protected global::System.Web.UI.WebControls.Label lblShowInReceipt;

    protected global::System.Web.UI.WebControls.DropDownList ddlShowInReceipt;

    protected global::System.Web.UI.WebControls.Label lblShowMsg;

    protected global::System.Web.UI.WebControls.Button btnSave;

    protected global::System.Web.UI.WebControls.Button btnReset;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl fade;

    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    /// <summary>
    /// Gives the page direct access to the HttpApplication serving this request.
    /// </summary>
    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs only on the first request, so postbacks keep the page number and the dropdown
        // choices the user made. FindByText returns null when no item reads "No", so both
        // dropdowns must contain that item or the load throws.
        if (!IsPostBack)
        {
            ViewState["PageNumber"] = 1;
            bindGridHeaderFee();
            ddlOptional.Items.FindByText("No").Selected = true;
            ddlShowInReceipt.Items.FindByText("No").Selected = true;
        }
    }
    protected void hlinkbtnAddnew_Click(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Binds the grid for one page. The page comes from txtPageNo when it parses as an integer and
    /// is not the text "0", otherwise from ViewState["PageNumber"]. The search text is sent only
    /// when non-empty. Example: txtPageNo blank and ViewState page 3 sends PageNumber 3.
    /// </summary>
    private void bindGridHeaderFee()
    {
        SmsServicesClient DalObj = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        int typedPage;
        if (txtPageNo.Text != null && txtPageNo.Text != String.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            ht.Add("PageNumber", typedPage);
        }
        else
        {
            ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }
        if (txtSearchHeaderName.Text != null && txtSearchHeaderName.Text != String.Empty && txtSearchHeaderName.Text != "")
        {
            ht.Add("search", txtSearchHeaderName.Text.Trim());
        }
        ht.Add("Identity", "GridBind");
        dt = DalObj.GetTable("USP_mstFeeHeader", ht);
        if (dt.Rows.Count > 0)
        {
            grdshowHeaderFee.DataSource = dt;
            grdshowHeaderFee.DataBind();
            // The total is read from the first row's count column and kept in ViewState, where
            // btnNext and btnGo use it as their paging limit.
            lblRecordCount.Text = dt.Rows[0]["count"].ToString();
            ViewState["CountRecord"] = dt.Rows[0]["count"];

        }
        else
        {
            // An empty result is still bound so the grid drops rows from the previous bind, and
            // the stored total falls to 0.
            grdshowHeaderFee.DataSource = dt;
            grdshowHeaderFee.DataBind();
            lblRecordCount.Text = "0";
            ViewState["CountRecord"] = 0;
        }
        DalObj = null;
        ht = null;
        dt = null;
    }
    /// <summary>
    /// The button caption picks the branch: Save inserts a new record, Update hands off to
    /// UpdateGrid for the record in ViewState["ID"]. Any exception, including one thrown inside
    /// UpdateGrid, ends up as text in lblShowMsg.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            if (btnSave.Text == "Save")
            {
                SmsServicesClient DalObj = new SmsServicesClient();
                Hashtable ht = new Hashtable();
                ht.Add("FeeHeaderName", txtName.Text.Trim());
                ht.Add("FeeHeaderCode", txtShortCode.Text.Trim());
                ht.Add("FeeTakenFrom", ddlAdmCharge.SelectedItem.Text);
                ht.Add("IsOptional", ddlOptional.SelectedItem.Text);
                // Convert.ToInt32 throws on a blank or non-numeric order, and the catch below
                // turns that into the message shown.
                ht.Add("OrderID", Convert.ToInt32(txtOrder.Text.Trim()));
                ht.Add("ShowInReceipt", ddlShowInReceipt.SelectedItem.Value);
                ht.Add("Identity", "Insert");
                // A result above zero counts as success; zero or less is reported as an existing
                // record.
                int id = DalObj.GetExecuteQuery("USP_mstFeeHeader", ht);
                if (id > 0)
                {
                    lblShowMsg.ForeColor = System.Drawing.Color.Green;
                    lblShowMsg.Text = "Record Saved";
                    bindGridHeaderFee();
                }
                else
                {
                    lblShowMsg.ForeColor = System.Drawing.Color.Red;
                    lblShowMsg.Text = "Record Already Exists";
                }
                DalObj = null;
                ht = null;
            }
            else if (btnSave.Text == "Update")
            {
                UpdateGrid();
            }
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// CommandArgument carries the row's record ID. Edits loads that record into the form and
    /// remembers its ID for the next update; Deletes removes it at once.
    /// </summary>
    protected void grdshowHeaderFee_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            string ID = e.CommandArgument.ToString();
            // Kept in ViewState because the update runs on a later postback, after this request's
            // locals are gone.
            ViewState["ID"] = ID;
            GetData(Convert.ToInt32(ID));
            lblShowMsg.Text = string.Empty;
        }
        if (e.CommandName == "Deletes")
        {
            string ID = e.CommandArgument.ToString();
            Delete(Convert.ToInt32(ID));
        }
    }
    /// <summary>
    /// Sends the Delete action for one ID; the grid is rebound and a success message shown only
    /// when the call returns more than zero. Errors go to lblErrormsg, not to the form's message
    /// label.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            SmsServicesClient DalObj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("Identity", "Delete");
            ht.Add("ID", ID);
            int id = DalObj.GetExecuteQuery("USP_mstFeeHeader", ht);
            if (id > 0)
            {
                lblErrormsg.ForeColor = System.Drawing.Color.Green;
                lblErrormsg.Text = "Record Deleted Successfully";
                bindGridHeaderFee();
            }
            DalObj = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblErrormsg.ForeColor = System.Drawing.Color.Red;
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills the form from the GetData row and switches the save button into Update mode. Each
    /// dropdown is matched by item text against its stored column; when no item matches, that
    /// dropdown keeps its current selection.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            SmsServicesClient DalObj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("ID", ID);
            ht.Add("Identity", "GetData");
            dt = DalObj.GetTable("USP_mstFeeHeader", ht);
            if (dt.Rows.Count > 0)
            {
                txtName.Text = dt.Rows[0]["FeeHeaderName"].ToString();
                txtOrder.Text = dt.Rows[0]["OrderID"].ToString();
                txtShortCode.Text = dt.Rows[0]["FeeHeaderCode"].ToString();

                for (int i = 0; i < ddlAdmCharge.Items.Count; i++)
                {
                    if (ddlAdmCharge.Items[i].Text.ToString() == dt.Rows[0]["FeeTakenFrom"].ToString())
                    {
                        ddlAdmCharge.SelectedIndex = i;
                        break;
                    }
                }
                for (int i = 0; i < ddlOptional.Items.Count; i++)
                {
                    if (ddlOptional.Items[i].Text.ToString() == dt.Rows[0]["IsOptional"].ToString())
                    {
                        ddlOptional.SelectedIndex = i;
                        break;
                    }
                }
                for (int i = 0; i < ddlShowInReceipt.Items.Count; i++)
                {
                    if (ddlShowInReceipt.Items[i].Text.ToString() == dt.Rows[0]["ShowInReceipt"].ToString())
                    {
                        ddlShowInReceipt.SelectedIndex = i;
                        break;
                    }
                }
                // A record whose short code is TPTC has the code box disabled so the code cannot
                // be edited; any other record re-enables it, since the control's state persists
                // across postbacks.
                if (txtShortCode.Text == "TPTC")
                {
                    txtShortCode.Enabled = false;
                }
                else
                {
                    txtShortCode.Enabled = true;
                }
            }
            // Set even when no row came back, so the next save goes down the Update path with
            // ViewState["ID"].
            btnSave.Text = "Update";
            DalObj = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Sends the form values with the ID saved by the grid's Edits command. It has no catch of its
    /// own and relies on the one in btnSave_Click, so a bad order number surfaces in lblShowMsg.
    /// </summary>
    private void UpdateGrid()
    {
        SmsServicesClient DalObj = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        int ID = Convert.ToInt32(ViewState["ID"]);
        ht.Add("ID", ID);
        ht.Add("FeeHeaderName", txtName.Text.Trim());
        ht.Add("FeeHeaderCode", txtShortCode.Text.Trim());
        ht.Add("FeeTakenFrom", ddlAdmCharge.SelectedItem.Text.Trim());
        ht.Add("IsOptional", ddlOptional.SelectedItem.Text.Trim());
        ht.Add("OrderID", Convert.ToInt32(txtOrder.Text.Trim()));
        ht.Add("ShowInReceipt", ddlShowInReceipt.SelectedItem.Text);
        ht.Add("Identity", "Update");
        int id = DalObj.GetExecuteQuery("USP_mstFeeHeader", ht);
        if (id > 0)
        {
            lblShowMsg.ForeColor = System.Drawing.Color.Green;
            lblShowMsg.Text = "Record Update";
            bindGridHeaderFee();
        }
        else
        {
            lblShowMsg.ForeColor = System.Drawing.Color.Red;
            lblShowMsg.Text = "Record Not Update";
        }
        DalObj = null;
        ht = null;
    }
    /// <summary>
    /// Returns the form to insert mode: clears the message, restores the Save caption, clears the
    /// two dropdown selections and empties the text boxes through Reset. ViewState["ID"] is left as
    /// is; it is read only on the Update path, which GetData sets up.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        lblShowMsg.Text = string.Empty;
        btnSave.Text = "Save";
        ddlOptional.SelectedIndex = -1;
        ddlShowInReceipt.SelectedIndex = -1;
        Reset();
    }
    private void Reset()
    {
        txtShortCode.Text = string.Empty;
        txtOrder.Text = string.Empty;
        txtName.Text = string.Empty;
    }
    /// <summary>
    /// Clears the typed page so bindGridHeaderFee falls back to ViewState, then starts the search
    /// results at page 1.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        txtPageNo.Text = string.Empty;
        ViewState["PageNumber"] = 1;
        bindGridHeaderFee();
    }
    protected void btnPrev_Click(object sender, EventArgs e)
    {
        try
        {
            // Cleared first because bindGridHeaderFee would otherwise prefer the typed page over
            // the one set below; the page never steps below 1.
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = (Convert.ToInt32(ViewState["PageNumber"]) - 1);
                bindGridHeaderFee();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    protected void btnNext_Click(object sender, EventArgs e)
    {
        try
        {
            txtPageNo.Text = string.Empty;
            // Divides the stored total by the current page number and advances only when the
            // rounded-up result exceeds 10. Example: CountRecord 25 on page 2 gives 12.5, ceiling
            // 13, so the page becomes 3; on page 3 it gives about 8.33, ceiling 9, so nothing
            // changes.
            double pNumber = Convert.ToDouble(ViewState["CountRecord"]) / (Convert.ToDouble(ViewState["PageNumber"]));
            double Total = Math.Ceiling(pNumber);
            if (Total > 10)
            {
                ViewState["PageNumber"] = (Convert.ToInt32(ViewState["PageNumber"]) + 1);
                bindGridHeaderFee();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Jumps to a typed page when it lies within the page count, taken as the stored total divided
    /// by 10 and rounded up. Example: CountRecord 25 gives 2.5, so 3 pages; typing 3 rebinds,
    /// typing 4 does nothing. Non-numeric text throws in Convert.ToInt32 and the message lands in
    /// lblErrormsg.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != String.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double pNumber = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(10);
                double Total = Math.Ceiling(pNumber);
                if (Total >= Convert.ToInt32(txtPageNo.Text))
                {
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    bindGridHeaderFee();
                }
            }
            else
            {
                lblErrormsg.ForeColor = System.Drawing.Color.Red;
                lblErrormsg.Text = "Can't go by Zero(0) or blank text.";
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Hides the fade element through an inline display style and clears the message shown above
    /// the grid.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        fade.Style.Add("display", "none");
        lblErrormsg.Text = string.Empty;
    }
}
