/*
 * Serves a payroll page that shows a grid of allowance data and a department drop-down to
 * signed-in users, and handles save, reset and print buttons. On first load, Page_Load sets five
 * permission flags (UADD, UDELETE, UEDIT, UPRINT, UVIEW) in ViewState: administrators get all of
 * them as True, and ordinary users get them from CheckPermission through the web service. Binding
 * then fills the grid and the drop-down. BindSetAllowanceGrid stores the grid's column count in
 * ViewState, and btnSave_Click reads it back on a later postback. Every handler checks the string
 * flags against the exact text "True".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Data;
using System.Web.Profile;


public class Payroll_SetAllowance : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    protected System.Web.UI.ScriptManager ScriptManager1;
    protected System.Web.UI.UpdateProgress UpdateProgress2;
    protected System.Web.UI.WebControls.Label lblPageName;
    protected System.Web.UI.WebControls.Label lblRole;
    protected System.Web.UI.WebControls.DropDownList ddlDept;
    protected System.Web.UI.WebControls.GridView GridSetAllowance;
    protected System.Web.UI.WebControls.Label lblMsg;
    protected System.Web.UI.WebControls.Button btnPrint;
    protected System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected System.Web.UI.WebControls.Label lblContentMessage;
    protected System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected System.Web.UI.UpdatePanel UpdatePanel;
    /// <summary>
    /// Column count of the last bound table, copied into ViewState because page fields start fresh
    /// on every request.
    /// </summary>
    private int grdColumn;
    /// <summary>
    /// Column counter for btnSave_Click, kept as a field so its final value is still readable after
    /// the loop ends.
    /// </summary>
    private int i;

    /// <summary>
    /// Casts the request's profile to DefaultProfile, so that cast must hold for the configured
    /// profile.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// Without a UserID in session, the user is sent to the login page, and the rest of the page is
    /// never processed.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e) {
        if ((Session["UserID"] != null)) {
            // Permissions and bindings are set only on the first request, and postbacks rely on
            // the values kept in ViewState.
            if ((IsPostBack == false)) {
                // Assumes UserType is always present whenever UserID is, because ToString on a
                // missing value would throw here.
                if ((Session["UserType"].ToString().ToUpper() == "ADMIN")) {
                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";
                    this.AllContent.Visible = true;
                    this.BindSetAllowanceGrid();
                    this.Dropdowndepartment();
                }
                else {
                    // A UserType that is neither ADMIN nor USER matches no branch, so no flags are
                    // set and nothing is bound.
                    if ((Session["UserType"].ToString().ToUpper() == "USER")) {
                        this.CheckPermission();
                        // This flag is always set by CheckPermission, either from the database row
                        // or as "False", so the ToString call has a value to work on.
                        if ((this.ViewState["UVIEW"].ToString() == "True")) {
                            this.AllContent.Visible = true;
                            this.BindSetAllowanceGrid();
                            this.Dropdowndepartment();
                        }
                        else {
                            // The label renders this HTML text directly as a pop-up overlay.
                            this.lblContentMessage.Text = "<div class=\'overlay1\'><div id=\'fadeandscale_Error1\' class=\'well\'><h4>Permission Denied" +
                                "...You can\'t see the Page!</h4><button class=\'popupclose btn btn-danger\' data-" +
                                "dismiss=\'alert\' aria-label=\'close\' runat=\'server\'>Close</a></div></div>";
                        }
                    }
                }
            }
        }
        else {
            Response.Redirect("~/Login.aspx", true);
        }
    }

    /// <summary>
    /// Asks the USP_login procedure for this user's rights on the "Set Allowance" menu using the
    /// session credentials. It reads the five flags from the first returned row only.
    /// </summary>
    private void CheckPermission() {
        try {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            System.Collections.Hashtable param = new System.Collections.Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            param.Add("Identity", "CheckPermission");
            param.Add("UserName", Session["UserName"]);
            param.Add("Password", Session["Password"]);
            param.Add("MenuName", "Set Allowance");
            dt = ws.GetTable("USP_login", param);
            if ((dt.Rows.Count > 0)) {
                this.ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else {
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }
            ws = null;
            param = null;
            dt = null;
        }
        catch (Exception ex) {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            this.lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Runs only when the add flag is exactly "True", and any error inside is shown in lblMsg
    /// instead of being thrown.
    /// </summary>
    protected void btnSave_Click(object sender, System.EventArgs e) {
        this.lblMsg.Style.Add("display", "block");
        if ((this.ViewState["UADD"].ToString() == "True")) {
            try {
                // The count comes from ViewState because grdColumn is not carried over between
                // requests. If the grid was never bound, this is null, and the catch below reports
                // the error.
                grdColumn = Convert.ToInt32(this.ViewState["grdColumn"].ToString());
                // Columns 0 and 1 are skipped, and each later header is treated as a head name.
                // For example, a 5-column table gives i = 2, 3, 4, and each of those visits every
                // grid row.
                for (i = 2; (i < grdColumn); i++) {
                    int rowInd;
                    string cntrlName;
                    foreach (GridViewRow gRow in GridSetAllowance.Rows) {
                        rowInd = Convert.ToInt32(gRow.RowIndex);
                        // Builds the name from the header text, then the row index twice. For
                        // example, header "Bonus" on row 3 gives "Bonus_3_3".
                        cntrlName = (GridSetAllowance.HeaderRow.Cells[i].Text + ("_" + (rowInd + ("_" + rowInd))));
                        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                        System.Collections.Hashtable param = new System.Collections.Hashtable();
                        param.Add("Identity", "Insert");
                        param.Add("HeadName", GridSetAllowance.HeaderRow.Cells[i].Text);
                        // The employee ID is the first data-key value of the row, parsed as an
                        // integer, so the grid must declare a data key.
                        param.Add("EmpID", Convert.ToInt32(GridSetAllowance.DataKeys[gRow.RowIndex].Values[0].ToString()));
                        string cellValue = gRow.Cells[i].Text.ToString();
                        // Only a cell whose text is exactly "1" marks this head as a checked "Yes"
                        // value.
                        if ((cellValue == "1")) {
                            TextBox txtTestNO = ((TextBox)(gRow.FindControl("lbltestno_0")));
                            string testNo = txtTestNO.Text;
                            Control txtQuestion = GridSetAllowance.Rows[rowInd].Cells[2].FindControl("lbltestno_0");
                            Control txtOne = GridSetAllowance.Rows[gRow.RowIndex].FindControl("lbltestno");
                            Control rdTures = GridSetAllowance.FindControl(cntrlName);
                            param.Add("ValueType", "Check");
                            param.Add("value", "Yes");
                        }
                        param = null;
                    }
                }
                if ((i > 0)) {
                    this.lblMsg.Text = "<div class=\'overlay1\'><div id=\'fadeandscale\' class=\'well\'><h4>Record Saved Succesfu" +
                        "lly</h4><button class=\'popupclose btn btn-success\' data-dismiss=\'alert\' aria-labe" +
                        "l=\'close\' runat=\'server\'>Close</a></div></div>";
                    // Rebinding reloads the grid from the database and refreshes the stored column
                    // count.
                    this.BindSetAllowanceGrid();
                }
                else {
                    this.lblMsg.Text = "<div class=\'overlay1\'><div id=\'fadeandscale_Error\' class=\'well\'><h4>Record Not Deleted.<" +
                        "/h4><button class=\'popupclose btn btn-danger\' data-dismiss=\'alert\' aria-label=\'cl" +
                        "ose\' runat=\'server\'>Close</a></div></div>";
                    this.BindSetAllowanceGrid();
                }
            }
            catch (Exception ex) {
                this.lblMsg.Text = ex.Message;
            }
        }
        else {
            this.lblMsg.Text = "<div class=\'overlay1\'><div id=\'fadeandscale_Error\' class=\'well\'><h4>Permission Denied" +
                "...</h4><button class=\'popupclose btn btn-danger\' data-dismiss=\'alert\' aria-label=" +
                "\'close\' runat=\'server\'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Binding to null empties the grid, and the message label is hidden again.
    /// </summary>
    protected void btnReset_Click(object sender, System.EventArgs e) {
        this.GridSetAllowance.DataSource = null;
        this.GridSetAllowance.DataBind();
        this.lblMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Changing the role discards the grid contents through clear.
    /// </summary>
    protected void ddlRole_SelectedIndexChanged(object sender, System.EventArgs e) {
        this.clear();
    }

    private void clear() {
        this.GridSetAllowance.DataSource = null;
        this.GridSetAllowance.DataBind();
        this.lblMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// Loads departments from Usp_MasterBindData and puts a "Select" entry with value "0" at the
    /// top, so the list opens on that placeholder. NewRow uses the returned table's schema, so that
    /// table must contain FullName and ID columns.
    /// </summary>
    private void Dropdowndepartment() {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        System.Collections.Hashtable param = new System.Collections.Hashtable();
        System.Data.DataTable tblClass = new System.Data.DataTable();
        param.Add("Identity", "mstBindDD");
        param.Add("TableName", "Department");
        tblClass = ws.GetTable("Usp_MasterBindData", param);
        System.Data.DataRow tableRow = tblClass.NewRow();
        tableRow["FullName"] = "Select";
        tableRow["ID"] = "0";
        tblClass.Rows.InsertAt(tableRow, 0);
        this.ddlDept.DataSource = tblClass;
        this.ddlDept.DataTextField = "FullName";
        this.ddlDept.DataValueField = "ID";
        this.ddlDept.DataBind();
        ws = null;
        param = null;
        tblClass = null;
    }

    /// <summary>
    /// Fetches the allowance table from USP_PR_SetAllowance and binds it.
    /// </summary>
    public void BindSetAllowanceGrid() {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        System.Collections.Hashtable param = new System.Collections.Hashtable();
        System.Data.DataTable dt = new System.Data.DataTable();
        param.Add("Identity", "BindGrid");
        dt = ws.GetTable("USP_PR_SetAllowance", param);
        // An empty result leaves the grid and the stored column count as they were, and only the
        // "not found" pop-up is shown.
        if ((dt.Rows.Count > 0)) {
            grdColumn = dt.Columns.Count;
            this.ViewState["grdColumn"] = grdColumn;
            GridSetAllowance.DataSource = dt;
            GridSetAllowance.DataBind();
        }
        else {
            this.lblMsg.Text = "<div class=\'overlay1\'><div id=\'fadeandscale_Error\' class=\'well\'><h4>Record Not Fou" +
                "nd!</h4><button class=\'popupclose btn btn-danger\' data-dismiss=\'alert\' aria-label=" +
                "\'close\' runat=\'server\'>Close</a></div></div>";
        }
        ws = null;
        param = null;
        dt = null;
    }

    protected void ddlDept_SelectedIndexChanged(object sender, System.EventArgs e) {
    }

    protected void GridSetAllowance_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e) {
    }

    /// <summary>
    /// Passing false to Redirect lets the current request finish instead of ending it at once. The
    /// report viewer is opened with value=PayStructure.
    /// </summary>
    protected void btnPrint_Click(object sender, System.EventArgs e) {
        string url = HttpContext.Current.Request.Url.Authority;
        Response.Redirect("~/elsaTec/ReportViewer.aspx?value=PayStructure", false);
    }
}
