/*
 * Maintains term weightage records, each tying a class group and an exam term to a weightage value
 * for the session's financial year. All data moves through the web service client's GetTable and
 * GetExecuteQuery calls, which take a stored procedure name and a Hashtable of named parameters;
 * the "Identity" entry picks the operation inside that procedure. Page_Load loads rights into
 * ViewState and then fills the branch lists, the two class group lists, the term list and the grid
 * in that order, because each later bind reads a selection made by an earlier one. One popup
 * serves both add and edit, and the text of btnSave ("Save" or "Update") is the shared state that
 * decides whether saving inserts or updates. The grid pages through ViewState["PageNumber"] and
 * ViewState["CountRecord"], and a number typed into txtPageNo can override the stored page.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public class TERM_WEIGHTAGE : System.Web.UI.Page
{
    protected ScriptManager ScriptManager1;
    protected UpdateProgress UpdateProgress2;
    protected Label lblPageName;
    /// <summary>
    /// Branch list that filters the main grid; its selected value is the BranchID sent by
    /// BindMainGrid and BindExamClassgroup.
    /// </summary>
    protected DropDownList ddlBran;
    /// <summary>
    /// Class group filter for the grid, filled by BindExamClassgroup; index 0 is the "Select" row,
    /// which means no class group filter.
    /// </summary>
    protected DropDownList ddlClassGroupIDs;
    protected Label LblErrorMsg;
    protected Button btnADD;
    protected GridView GridTermWeightage;
    protected Label lblRecordCount;
    protected ImageButton btnPrev;
    protected ImageButton btnNext;
    protected TextBox txtPageNo;
    protected Button btnGrdGO;
    protected HtmlGenericControl AllContent;
    protected ImageButton imgClose;
    protected Label lblBranch;
    /// <summary>
    /// Branch list inside the popup; its value chooses which class groups BindExamClassGroupID
    /// loads into ddlClassGroupID.
    /// </summary>
    protected DropDownList ddlBranch;
    protected Label LblClassGroupID;
    protected DropDownList ddlClassGroupID;
    protected Label lblTerm;
    protected DropDownList ddlTerm;
    protected Label LblWeightage;
    protected TextBox txtWeightage;
    protected Label lblmsg;
    /// <summary>
    /// Holds the ID of the record loaded by GetData; Update sends it as the key of the row to
    /// change.
    /// </summary>
    protected Label lblID;
    /// <summary>
    /// The caption doubles as the mode flag: btnSave_Click inserts when it reads "Save" and calls
    /// Update otherwise; GetData and the edit command set "Update", Clear sets "Save".
    /// </summary>
    protected Button btnSave;
    protected Button btnReset;
    /// <summary>
    /// light and fade are the popup and its backdrop, shown and hidden only by changing their CSS
    /// display style.
    /// </summary>
    protected HtmlGenericControl light;
    protected Label lblContentMessage;
    protected HtmlGenericControl fade;
    protected UpdatePanel UpdatePanel;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Userid"] != null)
        {
            // First load only; on postbacks the lists, grid and rights come back from ViewState
            // instead of being fetched again.
            if (!IsPostBack)
            {
                // Paging starts at page 1; the Prev, Next and Go handlers later change this value.
                ViewState["PageNumber"] = 1;   
                // ToUpper makes the comparison case-insensitive, so "admin" and "Admin" both take
                // this branch.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Rights are kept as the strings "True" or "False", and every handler checks
                    // them with an exact comparison against "True".
                    ViewState["UADD"] = "True"; ViewState["UDELETE"] = "True"; ViewState["UEDIT"] = "True"; ViewState["UPRINT"] = "True"; ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // Branches must be bound first, because the two class group binds and
                    // BindMainGrid read the branch selections that this call sets.
                    ddlBindBranch();
                    BindExamClassgroup();
                    BindExamClassGroupID();
                    GridTermList();
                    BindMainGrid();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Fills the five ViewState rights from the database; the line after reads
                    // UVIEW, so this call has to come first.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString()=="True")
                    {
                        AllContent.Visible = true;
                        ddlBindBranch();
                        BindExamClassgroup();
                        BindExamClassGroupID();
                        GridTermList();
                        BindMainGrid();
                    }
                    else
                    {
                        // Without the view right nothing is bound and AllContent stays as the
                        // markup leaves it; only the denial overlay is rendered.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // Passing true ends the request so that no postback handler runs without a user.
            Response.Redirect("~/Login.aspx", true);
        }
    }

   
    /// <summary>
    /// Reads the current user's rights for the "Term Weightage" menu from USP_login and copies the
    /// first returned row into ViewState, one key per right.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htIn = new Hashtable();
            DataTable dtbl = new DataTable();

            htIn.Add("Identity", "CheckPermission");
            htIn.Add("UserName", Session["UserName"]);
            htIn.Add("Password", Session["Password"]);
            htIn.Add("MenuName", "Term Weightage");

            // The stored username and password are sent with each check, so rights are looked up
            // again for every first load of the page.
            dtbl = ws.GetTable("USP_login", htIn);

            if (dtbl.Rows.Count > 0)
            {
                this.ViewState["UADD"] = dtbl.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = dtbl.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = dtbl.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = dtbl.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = dtbl.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                // No row means the user has no entry for this menu, so every right is denied.
                ViewState["UADD"] = "False"; ViewState["UDELETE"] = "False"; ViewState["UEDIT"] = "False"; ViewState["UPRINT"] = "False"; ViewState["UVIEW"] = "False";
            }

            ws = null;
            htIn = null;
            dtbl = null;

        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
           // If the permission call throws, every right is set to "False", so the user sees
           // Permission Denied.
           lblContentMessage.Text = ex.Message;
        }
    }


    /// <summary>
    /// Handles the grid's row buttons; CommandArgument carries the record ID and must parse as an
    /// integer, or Convert.ToInt32 throws.
    /// </summary>
    protected void GridTermWeightage_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            lblContentMessage.Style.Add("display", "none");
            // Each action checks its own right again on the server, so a user without edit rights
            // gets the denial message even when the button is shown.
            if (ViewState["UEDIT"].ToString() == "True")
            {
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                string id = e.CommandArgument.ToString();
                // Loads the record into the popup fields, which also locks the branch and class
                // group lists.
                GetData(Convert.ToInt32(id));
                btnSave.Text = "Update";
            }
            else
            {
                lblContentMessage.Style.Add("display", "block");
                lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        if (e.CommandName == "Deletes")
        {
            lblContentMessage.Style.Add("display", "none");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                // Delete writes its outcome into LblErrorMsg, so that label is made visible before
                // the call.
                LblErrorMsg.Style.Add("display", "block");
                string id = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(id));
                // Rebinds the grid at the current page so the deleted row disappears.
                BindMainGrid();
            }
            else
            {
                lblContentMessage.Style.Add("display", "block");
                lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }

    /// <summary>
    /// Opens the popup for a new record; it unlocks the lists that GetData disables and refills
    /// branches and class groups so the popup starts from the first branch's groups.
    /// </summary>
    protected void btnADD_Click(object sender, EventArgs e )
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            ddlBranch.Enabled = true;
            ddlClassGroupID.Enabled = true;
            ddlBindBranch();
            BindExamClassGroupID();
            lblContentMessage.Style.Add("display", "none");
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            LblErrorMsg.Style.Add("display", "none");
        }
        else
        {
            lblContentMessage.Style.Add("display", "block");
            lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }


    /// <summary>
    /// Hides the popup and calls Clear, which puts btnSave back to "Save" so the next opening
    /// starts in insert mode.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        Clear();
    }

    /// <summary>
    /// Loads one page of weightage rows for the filter branch and financial year, with an optional
    /// class group filter, and refreshes the record count that the paging handlers use.
    /// </summary>
    private void BindMainGrid()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable htIn = new Hashtable();
        DataTable dtbl = new DataTable();

        htIn.Add("BranchID", ddlBran.SelectedValue);
        htIn.Add("Identity", "GridBind");
        htIn.Add("FY", Session["FY"]);
        htIn.Add("FYID", Session["ID"]);
        // A typed page number wins over the stored one. Prev and Next clear the box first so that
        // ViewState["PageNumber"] is used; Go stores the typed value and also leaves it in the
        // box. A non-numeric entry falls back to ViewState.
        int typedPage;
        if (txtPageNo.Text != null &&  txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text!="0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            htIn.Add("PageNumber", typedPage);
        }
        else
        {
            htIn.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }
        // Index 0 is the "Select" placeholder, so ClassGroupID is sent only for a real choice and
        // is left out otherwise.
        if (ddlClassGroupIDs.SelectedIndex > 0)
        {
            htIn.Add("ClassGroupID", ddlClassGroupIDs.SelectedValue);
        }

        dtbl = ws.GetTable("USP_mstExamTermWeightage", htIn);

        if (dtbl.Rows.Count > 0)
        {
            GridTermWeightage.DataSource = dtbl;
            GridTermWeightage.DataBind();
            // Every returned row carries the total matching count in a "count" column; the first
            // row's value is stored as CountRecord for Next and Go.
            lblRecordCount.Text = dtbl.Rows[0]["count"].ToString();
            ViewState["CountRecord"] = dtbl.Rows[0]["count"];

        }
        else
        {
            // On an empty result the grid is cleared and the label shows "#", while CountRecord
            // keeps whatever value it held before.
            GridTermWeightage.DataSource = null;
            GridTermWeightage.DataBind();
            lblRecordCount.Text = "#";
        }

    }



    /// <summary>
    /// Fills the term list from USP_mstExamTerm with a "Select" row of ID 0 on top; if no terms
    /// come back, ddlTerm is not bound at all.
    /// </summary>
    private void GridTermList()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htIn = new Hashtable();
            DataTable dtbl = new DataTable();


            htIn.Add("Identity", "BindTerm");


            dtbl = ws.GetTable("USP_mstExamTerm", htIn);

            if (dtbl.Rows.Count > 0)
            {
                DataRow myRow;
                myRow = dtbl.NewRow();
                myRow["TermName"] = "Select";
                myRow["ID"] = 0;
                dtbl.Rows.InsertAt(myRow, 0);

                ddlTerm.DataSource = dtbl;
                ddlTerm.DataTextField = "TermName";
                ddlTerm.DataValueField = "ID";
                ddlTerm.DataBind();
            }

            ws = null;
            htIn = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Fills the popup's class group list for the branch chosen in ddlBranch, with a "Select" row
    /// of ID "0" on top; the placeholder is added even when the service returns no rows.
    /// </summary>
    private void BindExamClassGroupID()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htIn = new Hashtable();
            DataTable dtbl = new DataTable();


            htIn.Add("Identity", "BindExamClassGroup");
            htIn.Add("TableName", "ExamClassGroup");
            htIn.Add("BranchID", ddlBranch.SelectedValue);
            htIn.Add("FY", Session["FY"]);
            htIn.Add("FYID", Session["ID"]);


            dtbl = ws.GetTable("USP_mstExamAssesment", htIn);


            DataRow myRow;
            myRow = dtbl.NewRow();
            myRow["FullName"] = "Select";
            myRow["ID"] = "0";
            dtbl.Rows.InsertAt(myRow, 0);

            ddlClassGroupID.DataTextField = "FullName";
            ddlClassGroupID.DataValueField = "ID";
            ddlClassGroupID.DataSource = dtbl;
            ddlClassGroupID.DataBind();

            ws = null;
            htIn = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Same query as BindExamClassGroupID, but it reads ddlBran and fills the grid filter
    /// ddlClassGroupIDs, so the filter and the popup can show different branches' groups.
    /// </summary>
    private void BindExamClassgroup()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htIn = new Hashtable();
            DataTable dtbl = new DataTable();


            htIn.Add("Identity", "BindExamClassGroup");
            htIn.Add("TableName", "ExamClassGroup");
            htIn.Add("BranchID", ddlBran.SelectedValue);
            htIn.Add("FY", Session["FY"]);
            htIn.Add("FYID", Session["ID"]);


            dtbl = ws.GetTable("USP_mstExamAssesment", htIn);


            DataRow myRow;
            myRow = dtbl.NewRow();
            myRow["FullName"] = "Select";
            myRow["ID"] = "0";
            dtbl.Rows.InsertAt(myRow, 0);

            ddlClassGroupIDs.DataTextField = "FullName";
            ddlClassGroupIDs.DataValueField = "ID";
            ddlClassGroupIDs.DataSource = dtbl;
            ddlClassGroupIDs.DataBind();

            ws = null;
            htIn = null;
            dtbl = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }




    /// <summary>
    /// Shows msg in a browser alert after the partial or full postback; JavaScriptStringEncode
    /// escapes quotes and line breaks so the text stays inside the single-quoted script string.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        // The same type and key are used on every call, so only the first message registered in a
        // request is shown.
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", script, true);
    }

    /// <summary>
    /// Saves the popup: in "Save" mode it inserts here, otherwise Update runs; exceptions from
    /// either path, such as a missing FY session value, end up in the alert.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblmsg.Style.Add("display", "block");

        try
        {
            if (btnSave.Text == "Save")
            {

                WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                Hashtable htIn = new Hashtable();

                htIn.Add("FY", Session["FY"].ToString());
                htIn.Add("FYID", Session["ID"]);
                // Text on a DropDownList returns the selected value, so the class group and term
                // IDs are sent, not their display names.
                htIn.Add("ClassGroupID", ddlClassGroupID.Text);
                htIn.Add("TermID", ddlTerm.Text);
                htIn.Add("Weightage", txtWeightage.Text);
                htIn.Add("Identity", "Insert");
                
                // A result of zero or less is reported as a duplicate; the grid is reloaded only
                // after a successful insert.
                int i = ws.GetExecuteQuery("USP_mstExamTermWeightage", htIn);
                if (i > 0)
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindMainGrid();                  
                }
                else
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Already exists!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                Update();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Updates the record named by lblID with the popup's current class group, term and weightage;
    /// no branch is sent, so the record's branch is not changed here.
    /// </summary>
    private void Update()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable htIn = new Hashtable();

        htIn.Add("ID", lblID.Text);
        htIn.Add("FY", Session["FY"].ToString());
        htIn.Add("FYID", Session["ID"]);
        htIn.Add("ClassGroupID", ddlClassGroupID.Text);
        htIn.Add("TermID", ddlTerm.Text);
        htIn.Add("Weightage", txtWeightage.Text);
        htIn.Add("Identity", "Update");

        int i = ws.GetExecuteQuery("USP_mstExamTermWeightage", htIn);
        if (i > 0)
        {
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            BindMainGrid();
        }
        else
        {
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated Successfully</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Loads one record by ID into the popup; if no row comes back the fields keep their previous
    /// values and the mode is not changed.
    /// </summary>
    private void GetData(Int32 ID)
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable htIn = new Hashtable();

        htIn.Add("ID", ID);
        htIn.Add("Identity", "GetData");

        DataTable dtbl = ws.GetTable("USP_mstExamTermWeightage", htIn);

        if (dtbl.Rows.Count > 0)
        {
            ddlBranch.SelectedValue = dtbl.Rows[0]["BranchID"].ToString();
            // The branch is set first and the class group list is rebound for it, because the
            // record's class group value may not be in the list until that branch's groups are
            // loaded.
            BindExamClassGroupID();
            ddlClassGroupID.SelectedValue = dtbl.Rows[0]["ClassGroupID"].ToString();
            ddlTerm.SelectedValue = dtbl.Rows[0]["TermID"].ToString();
            txtWeightage.Text = dtbl.Rows[0]["Weightage"].ToString();
            lblID.Text = dtbl.Rows[0]["ID"].ToString();
            // Locking branch and class group leaves term and weightage as the only fields that can
            // be edited; btnADD_Click unlocks them again.
            ddlBranch.Enabled = false;
            ddlClassGroupID.Enabled = false;
            btnSave.Text = "Update";
        }
    }

    /// <summary>
    /// Deletes a record by ID and reports the result in LblErrorMsg; the caller rebinds the grid
    /// afterwards.
    /// </summary>
    private void Delete(Int32 ID)
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable htIn = new Hashtable();

        htIn.Add("Identity", "Delete");
        htIn.Add("ID", ID);

        int i = ws.GetExecuteQuery("USP_mstExamTermWeightage", htIn);
        if (i > 0)
        {
            LblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            LblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Can Not Be Deleted!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }


    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
    }

    /// <summary>
    /// Resets the popup's entry fields and hides both message labels; ddlBranch and lblID are left
    /// unchanged.
    /// </summary>
    private void Clear()
    {

        // SelectedIndex -1 clears the selection, so the list falls back to its first item, the
        // "Select" row.
        ddlClassGroupID.SelectedIndex = -1;
        ddlTerm.SelectedIndex = -1;
        txtWeightage.Text = string.Empty;
        lblmsg.Style.Add("display", "none");
        LblErrorMsg.Style.Add("display", "none");
        // Switches btnSave_Click back to insert mode.
        btnSave.Text = "Save";

    }

    /// <summary>
    /// A new filter starts from page 1; the page box is emptied so BindMainGrid does not reuse a
    /// typed page number.
    /// </summary>
    protected void ddlClassGroupIDs_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblContentMessage.Style.Add("display", "none");
        BindMainGrid();
        LblErrorMsg.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Moves back one page and stops at page 1; nothing is reloaded when the current page is
    /// already 1.
    /// </summary>
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        LblErrorMsg.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
        try
        {
            // The box is emptied so BindMainGrid uses ViewState["PageNumber"] and not a stale
            // typed number.
            txtPageNo.Text = string.Empty;
         
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindMainGrid();
                LblErrorMsg.Style.Add("display", "none");
            }
          
        }
        catch (Exception ex)
        {
            LblErrorMsg.Text = ex.Message;
        }
    }
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        LblErrorMsg.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            
            // Dividing the count by the current page and checking ceil(result) > 10 gives the same
            // answer as checking count > 10 × page, so the page moves on only while rows remain
            // past it. For 35 rows: page 3 gives 35/3 = 11.67, ceiling 12, so it moves to 4; page
            // 4 gives 8.75, ceiling 9, so it stays. A missing CountRecord converts to 0 and never
            // moves.
            Double TotalPageCount = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            Double cc = Math.Ceiling(TotalPageCount);

            if (cc > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindMainGrid();
                LblErrorMsg.Style.Add("display", "none");
            }
        }
        catch (Exception ex)
        {
            LblErrorMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Jumps to a typed page if it is within the page count, with 10 rows per page; a page number
    /// past the end is ignored without a message.
    /// </summary>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
        LblErrorMsg.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {

                // For example 35 records give 3.5, rounded up to 4 pages, so typing 5 does
                // nothing.
                Double TotalPageCount = Convert.ToDouble(ViewState["CountRecord"]) / 10; //Rows Per Page Currently 10 Record Showing on per page
                Double cc = Math.Ceiling(TotalPageCount);

                // A value that is not a number makes Convert.ToInt32 throw, and the catch puts the
                // message into LblErrorMsg.
                if (Convert.ToInt32(cc) >= Convert.ToInt32(txtPageNo.Text))
                {
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindMainGrid();
                  
                   
                }
            }
            else
            {
                LblErrorMsg.Style.Add("display", "block");
                LblErrorMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            LblErrorMsg.Text = ex.Message;
        }
    }
    
    /// <summary>
    /// Reloads the popup's class groups whenever its branch changes, so the class group choice
    /// always belongs to the selected branch.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        BindExamClassGroupID();
    }

    /// <summary>
    /// Fills both branch lists from the same result without a placeholder row, so the first branch
    /// starts out selected and feeds the class group and grid binds; if no branches come back,
    /// neither list is rebound.
    /// </summary>
    private void ddlBindBranch()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable htIn = new Hashtable();
            DataTable dtbl = new DataTable();


            htIn.Add("Identity", "BindBranch");
            htIn.Add("FY", Session["FY"]);
            htIn.Add("FYID", Session["ID"]);

            dtbl = ws.GetTable("USP_mstExamClassGroup", htIn);
            if (dtbl.Rows.Count > 0)
            {
                DataRow myRow;
                myRow = dtbl.NewRow();

                ddlBranch.DataSource = dtbl;
                ddlBranch.DataTextField = "ShortCode";
                ddlBranch.DataValueField = "ID";
                ddlBranch.DataBind();

                ddlBran.DataSource = dtbl;
                ddlBran.DataTextField = "ShortCode";
                ddlBran.DataValueField = "ID";
                ddlBran.DataBind();

                ws = null;
                htIn = null;
                dtbl = null;
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// A new filter branch resets paging, then reloads its class groups before the grid, since
    /// BindMainGrid reads both the branch and the class group filter.
    /// </summary>
    protected void ddlBran_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblContentMessage.Style.Add("display", "none");
        BindExamClassgroup();
        BindMainGrid();
    }

  
}
