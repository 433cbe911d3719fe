/*
 * Runs a student promotion screen. A signed-in user picks a source branch, class and section, then
 * a target branch, class, section and fee group, and promotes or reverts the students checked in
 * grdPrmoteTo through SmsServicesClient. Page_Load checks the session and, on first load only,
 * sets the add/delete/edit/print/view flags in ViewState: all "True" for ADMIN, read from
 * USP_login for USER. It then binds the drop-downs. Each web service call passes a Hashtable whose
 * "Identity" entry picks the operation inside the named stored procedure. A promotion within one
 * branch keeps the admission numbers, while a promotion to another branch needs a new admission
 * number typed into each checked row.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class Student_StudentPermosition : System.Web.UI.Page
{
    /// <summary>
    /// i holds the row count returned by the latest GetExecuteQuery call, and j adds up the
    /// positive counts across all checked rows in one click. Page fields are created fresh for each
    /// request, so both start at zero on every postback.
    /// </summary>
    int i = 0, j = 0, count = 0;
    /// <summary>
    /// Comma-terminated lists of admission numbers for checked rows that were skipped, either for a
    /// blank new admission number or for an unselected fee group. They start null on each request,
    /// and the final check in btnPromote_Click uses that emptiness to decide whether to show the
    /// success overlay.
    /// </summary>
    string BlankAdm,NoFeeGroupAdm;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a Userid in session the request goes to the login page, and endResponse true
        // stops the rest of the page from running.
        if (Session["Userid"] != null)
        {
            // Binding happens only on the first load, because rebinding on a postback would wipe
            // the selections the user has made step by step.
            if (!IsPostBack)
            {
                // ToUpper makes the type check case-insensitive. A session type that is neither
                // ADMIN nor USER matches no branch here, so nothing is bound.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins skip the USP_login lookup and get every right. btnPromote_Click later
                    // reads UADD from here.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;
                    ddlBindBranch();
                    BindFromClass();
                    BindToClass();
                    ddlBindFY();

                    BindClassSection();
                    BindClassWiseSection();
                    BindFeeGroup();
                    // These run after BindClassSection, which enables ddlToFee. Running them in
                    // this order leaves all target lists and the source section disabled until the
                    // selection handlers open them one at a time.
                    ddlToBranch.Enabled = false;
                    ddlToClass.Enabled = false;
                    ddlToSec.Enabled = false;
                    ddlToFee.Enabled = false;
                    ddlFromSec.Enabled = false;
                    // ddlBindFY selects the current year in the from list and the item one
                    // position earlier in the to list. If the current year is item 0, that index
                    // becomes -1 and the DropDownList falls back to item 0. Both lists then show
                    // the same year, and the whole screen is hidden.
                    if (ddlFromSession.Text == ddlToSession.Text)
                    {
                        lblContentMessage.ForeColor = System.Drawing.Color.Red;
                        ShowMessage("Please Create New Financial Year");
                        AllContent.Visible = false;
                        lblContentMessage.Text = "Permission Denied !Please Create New Financial Year...!";
                        return;
                    }
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission always writes all five flags: from the database row, or
                    // "False" when there is no row or an error. That is why reading UVIEW on the
                    // next line cannot find it unset.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        ddlBindBranch();
                        BindFromClass();
                        BindToClass();
                        ddlBindFY();

                        BindClassSection();
                        BindClassWiseSection();
                        BindFeeGroup();
                        // This is the same year check as the admin path. A user with view rights
                        // is still blocked when no other year can be the target.
                        if (ddlFromSession.Text == ddlToSession.Text)
                        {                         
                            lblContentMessage.ForeColor = System.Drawing.Color.Red;
                            ShowMessage("Please Create New Financial Year");
                            AllContent.Visible = false;
                            lblContentMessage.Text = "Permission Denied !Please Create New Financial Year...!";
                            return;
                        }
                    }
                    else
                    {
                        // The denial is shown as overlay markup inside lblContentMessage rather
                        // than as an alert.
                        AllContent.Visible = false;
                        lblContentMessage.Text = "<div class='overlay1'>" +
                              "<div id='fadeandscale_Error' class='well'>" +
                              "<h4>Permission Denied...</h4>" +
                              "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                              "</div>" +
                              "</div>";
                        return;
                    }
                }
            }
        }
        else
        {
            Response.Redirect("~/Login.aspx", true);
        }
    }

    #region checkpermission

    /// <summary>
    /// Asks USP_login for this user's rights on the "Student Promotion" menu, using the name and
    /// password held in session. It copies the first row's five flag columns into ViewState as
    /// strings, which the rest of the page compares with "True".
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
            ht.Add("MenuName", "Student Promotion");
            dt = ws.GetTable("USP_login", ht);
            // No row means the user has no entry for this menu, so every right is denied.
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
        catch (Exception Ex)
        {
            // Any failure of the web call also denies every right, and the exception message is
            // shown in lblMsg.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblMsg.Text = Ex.Message;
        }
    }

    #endregion
    #region BindDropdown

    /// <summary>
    /// Fills both session lists from the second table (index 1) of the GetFY dataset, showing FY
    /// text with ID as the value.
    /// </summary>
    private void ddlBindFY()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataSet ds = new DataSet();
        ht.Add("Identity", "GetFY");
        ds = ws.GetDataset("USP_Login", ht);
        if (ds.Tables[1].Rows.Count > 0)
        {
            ddlFromSession.DataSource = ds.Tables[1];
            ddlFromSession.DataTextField = "FY";
            ddlFromSession.DataValueField = "ID";
            ddlFromSession.DataBind();
           
            ddlToSession.DataSource = ds.Tables[1];
            ddlToSession.DataTextField = "FY";
            ddlToSession.DataValueField = "ID";
            ddlToSession.DataBind();
            // Session FY must match an item's text exactly. Otherwise FindByText returns null and
            // this line throws.
            ddlFromSession.Items.FindByText(Session["FY"].ToString()).Selected = true;
            // The to list takes the item just before the current year. For example, with items [A,
            // B, C] and the current year C at index 2, the to list selects B at index 1.
            ddlToSession.SelectedIndex = ddlToSession.Items.IndexOf(ddlToSession.Items.FindByText(Session["FY"].ToString())) - 1;
        }
        ws = null;
        ht = null;
        ds = null;
    }

    /// <summary>
    /// Binds the branches returned for this user and year into both the from and to lists, so a
    /// same-branch promotion starts out selected. If no rows come back, neither list is bound.
    /// </summary>
    private void ddlBindBranch()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "BindBranch");
        ht.Add("UserID", Session["Userid"].ToString()); 
        ht.Add("FY", Session["FY"].ToString()); 
        dt = ws.GetTable("USP_masterBindData", ht);
        if (dt.Rows.Count > 0)
        {
            ddlFromBranch.DataSource = dt;
            ddlFromBranch.DataTextField = "ShortCode";
            ddlFromBranch.DataValueField = "ID";
            ddlFromBranch.DataBind();


            ddlToBranch.DataSource = dt;
            ddlToBranch.DataTextField = "ShortCode";
            ddlToBranch.DataValueField = "ID";
            ddlToBranch.DataBind();

            ws = null;
            ht = null;
            dt = null;
        }
    }

    /// <summary>
    /// Loads the classes of the selected source branch. On first load this is the first branch,
    /// because ddlBindBranch has just bound that list.
    /// </summary>
    private void BindFromClass()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "mstBindClass");
        ht.Add("BranchID", ddlFromBranch.SelectedValue);
        dt = ws.GetTable("USP_masterBindData", ht);

        // The "Class" row with ID 0 sits at index 0, so no real class is preselected and the first
        // real pick fires SelectedIndexChanged.
        DataRow Nwdr = dt.NewRow();
        Nwdr["Class"] = "Class";
        Nwdr["ID"] = "0";
        dt.Rows.InsertAt(Nwdr, 0);

        ddlFromClass.DataSource = dt;
        ddlFromClass.DataTextField = "Class";
        ddlFromClass.DataValueField = "ID";
        ddlFromClass.DataBind();
        ws = null;
        ht = null;
        dt = null;
    }

    /// <summary>
    /// Same as BindFromClass, but uses the mstBindClassPromote operation and is keyed by the target
    /// branch.
    /// </summary>
    private void BindToClass()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "mstBindClassPromote");
        ht.Add("BranchID", ddlToBranch.SelectedValue);
        dt = ws.GetTable("USP_masterBindData", ht);
        DataRow Nwdr = dt.NewRow();
        Nwdr["Class"] = "Class";
        Nwdr["ID"] = "0";
        dt.Rows.InsertAt(Nwdr, 0);
        ddlToClass.DataSource = dt;
        ddlToClass.DataTextField = "Class";
        ddlToClass.DataValueField = "ID";
        ddlToClass.DataBind();
        ws = null;
        ht = null;
        dt = null;
    }

    /// <summary>
    /// Loads the sections of the chosen source class for the session year. On first load the class
    /// is still the placeholder, so ClassID "0" is sent.
    /// </summary>
    private void BindClassWiseSection()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "SectionClassWise");
        ht.Add("ClassID", ddlFromClass.SelectedValue);
        ht.Add("FY", Session["FY"]);
        dt = ws.GetTable("Usp_MasterBindData", ht);
        DataRow Nwdr = dt.NewRow();
        Nwdr["Section"] = "Section";
        Nwdr["ID"] = "0";
        dt.Rows.InsertAt(Nwdr, 0);
        ddlFromSec.DataSource = dt;
        ddlFromSec.DataTextField = "Section";
        ddlFromSec.DataValueField = "ID";
        ddlFromSec.DataBind();
        ws = null;
        ht = null;
        dt = null;
    }

    /// <summary>
    /// Loads every section from the Section table for the target list, without filtering by class.
    /// It also enables ddlToFee, which is how choosing a target class unlocks the fee group.
    /// </summary>
    private void BindClassSection()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();

        ht.Add("Identity", "mstBindDD");
        ht.Add("TableName", "Section");
        dt = ws.GetTable("Usp_MasterBindData", ht);
        DataRow Nwdr = dt.NewRow();
        Nwdr["FullName"] = "Section";
        Nwdr["ID"] = "0";
        dt.Rows.InsertAt(Nwdr, 0);
        ddlToSec.DataSource = dt;
        ddlToSec.DataTextField = "FullName";
        ddlToSec.DataValueField = "ID";
        ddlToSec.DataBind();
        ddlToFee.Enabled = true;
        ws = null;
        ht = null;
        dt = null;
    }

    #endregion

    #region gridStudentLoad

    /// <summary>
    /// Loads the source class and section students into grdPrmoteTo. It sends both the from year
    /// (FY) and the to year (NFY) as item text, plus the sort key given in OrderBy. The total shown
    /// comes from the "count" column of the first row, not from the row count.
    /// </summary>
    private void GridStudentLoad(string OrderBy)
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        DataSet ds = new DataSet();
        ht.Add("Identity", "BindFromPromotionGrid");
        ht.Add("OrderBy", OrderBy);
        ht.Add("FY", ddlFromSession.SelectedItem.ToString());
        ht.Add("NFY", ddlToSession.SelectedItem.ToString());
        ht.Add("ClassID", ddlFromClass.SelectedValue);
        ht.Add("SectionID", ddlFromSec.SelectedValue);
        dt = ws.GetTable("USP_masterBindData", ht);
        // An empty result binds null to clear the old rows and shows zero.
        if (dt.Rows.Count > 0)
        {
            grdPrmoteTo.DataSource = dt;
            grdPrmoteTo.DataBind();
            lblRecordCount.Text = dt.Rows[0]["count"].ToString();
        }
        else
        {
            grdPrmoteTo.DataSource = null;
            grdPrmoteTo.DataBind();
            lblRecordCount.Text = "0";
        }

        ws = null;
        ht = null;
        dt = null;
    }

    /// <summary>
    /// Fee groups for the target year, with a "Select" placeholder at index 0.
    /// ddlToFee_SelectedIndexChanged treats index 0 as "nothing chosen".
    /// </summary>
    private void BindFeeGroup()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        DataRow Nwdr;
        ht.Add("Identity", "mstBindDD");
        ht.Add("FY", ddlToSession.SelectedItem.Text);
        ht.Add("TableName", "FeeGroup");
        dt = ws.GetTable("Usp_MasterBindData", ht);
        Nwdr = dt.NewRow();
        Nwdr["FullName"] = "Select";
        Nwdr["ID"] = 0;
        dt.Rows.InsertAt(Nwdr, 0);
        ddlToFee.DataSource = dt;
        ddlToFee.DataTextField = "FullName";
        ddlToFee.DataValueField = "ID";
        ddlToFee.DataBind();
        ws = null;
        ht = null;
        dt = null;
    }

    private void BindOldFeeGroup()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "OLDFEEGROUP");
        ht.Add("FY", Session["FY"]);
        ws.GetTable("USP_SearchAdmission", ht);        
        ws = null;
        ht = null;
        dt = null;
    }

    /// <summary>
    /// Loads the students already in the target class and section for the to year into the same
    /// grid, grdPrmoteTo. Whichever load runs last decides what the grid shows. The total comes
    /// from the "Count" column of the first row.
    /// </summary>
    private void GridToStudentLoad()
    {
        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        DataSet ds = new DataSet();
        ht.Add("Identity", "BindPromotionGrid");
        ht.Add("FY", ddlToSession.SelectedItem.Text);
        ht.Add("ClassID", ddlToClass.SelectedValue);
        ht.Add("SectionID", ddlToSec.SelectedValue);
        dt = ws.GetTable("USP_masterBindData", ht);
        if (dt.Rows.Count > 0)
        {
            grdPrmoteTo.DataSource = dt;
            grdPrmoteTo.DataBind();
            lblRecordCount.Text = dt.Rows[0]["Count"].ToString();
        }
        else
        {
            grdPrmoteTo.DataSource = null;
            grdPrmoteTo.DataBind();
            lblRecordCount.Text = "0";
        }

        ws = null;
        ht = null;
        dt = null;
    }

    #endregion

    #region Event

    /// <summary>
    /// Locks the target lists. Within the same branch it also locks each row's new admission number
    /// box. Across branches it clears and unlocks those boxes so the user must type new numbers.
    /// </summary>
    protected void btnMove_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        // DropDownList.Text returns the selected value, so this compares branch IDs.
        if (ddlFromBranch.Text == ddlToBranch.Text)// promote in same branch
        {
            foreach (GridViewRow grv in grdPrmoteTo.Rows)
            {
                TextBox lblNewAdmNoTo = (TextBox)grv.Cells[0].FindControl("lblNewAdmNoTo");
                lblNewAdmNoTo.Enabled = false;
            }
            ddlToBranch.Enabled = false;
            ddlToClass.Enabled = false;
            ddlToSec.Enabled = false;
            ddlToFee.Enabled = false;
        }
        else     //promote in different branch
        {
            foreach (GridViewRow grv in grdPrmoteTo.Rows)
            {
                TextBox lblNewAdmNoTo = (TextBox)grv.Cells[0].FindControl("lblNewAdmNoTo");
                lblNewAdmNoTo.Enabled = true;
                lblNewAdmNoTo.Text = string.Empty;
            }
            ddlToBranch.Enabled = false;
            ddlToClass.Enabled = false;
            ddlToSec.Enabled = false;
            ddlToFee.Enabled = false;
        }

    }

    ///Promotion...


    protected void btnPromote_Click(object sender, EventArgs e)
    {
        // Promotion needs the add right. The flag is a string, so only the exact text "True"
        // passes.
        if (ViewState["UADD"].ToString() == "True")
        {
            // This undoes the display:none that other handlers put on lblMsg, so the result
            // becomes visible.
            lblMsg.Style.Add("display", "Block");
            // Same-branch path. For each checked row, it sends a Promotion request with the target
            // year, branch, class, section, fee group, fee header and due flag. Rows left on the
            // "Select" fee group are not sent; they are listed in NoFeeGroupAdm instead.
            if (ddlFromBranch.Text == ddlToBranch.Text)
            {
                bool checkOne = false;
                foreach (GridViewRow grv in grdPrmoteTo.Rows)
                {
                    CheckBox cbSelctTo = (CheckBox)grv.FindControl("chkChildTo");
                    DropDownList ddlFeeGroupTo = (DropDownList)grv.FindControl("ddlFeeGroupTo");
                    if (cbSelctTo.Checked)
                    {
                        checkOne = true;
                        WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                        Hashtable ht = new Hashtable();
                        ht.Add("LastFY", ddlFromSession.SelectedItem.Text);
                        // lblIDTo carries the admission record ID that the stored procedure uses
                        // to find the student.
                        ht.Add("AdmissionID", ((Label)grv.FindControl("lblIDTo")).Text);

                        // "0" is the "Select" item that grdPrmoteTo_RowDataBound inserts at index
                        // 0.
                        if (ddlFeeGroupTo.SelectedValue != "0")
                        {
                            // Text on a DropDownList returns its selected value, so this sends the
                            // fee group ID, not its name.
                            ht.Add("FeeGroupId", ((DropDownList)grv.FindControl("ddlFeeGroupTo")).Text);
                            ht.Add("FYID", Session["ID"]);
                            ht.Add("FY", ddlToSession.SelectedItem.Text);
                            ht.Add("BranchID", Convert.ToInt32(ddlToBranch.SelectedValue));
                            ht.Add("ClassID", Convert.ToInt32(ddlToClass.SelectedValue));
                            ht.Add("SectionID", Convert.ToInt32(ddlToSec.SelectedValue));
                            // ddlfeeheader is bound only by BindFeeHeader, which runs when due
                            // transfer is chosen in the same branch. Otherwise it sends whatever
                            // that list currently holds.
                            ht.Add("HeaderID", ddlfeeheader.SelectedValue);
                            // Due is 1 when the user chose to carry forward outstanding dues, and
                            // 0 otherwise.
                            if (rbDue.Checked) { ht.Add("Due", 1); }
                            else { ht.Add("Due", 0); }
                            ht.Add("Identity", "Promotion");
                            // Only positive counts are added to j. For example, three checked rows
                            // returning 1, 0 and 1 give j = 2.
                            i = ws.GetExecuteQuery("USP_tblAdmission", ht);
                            if (i > 0)
                                j = j + i;
                            ws = null;
                            ht = null;
                            // j is cumulative, so once any earlier row succeeded the green total
                            // is shown even if this row returned 0. The source grid is reloaded
                            // after each successful row.
                            if (j > 0)
                            {
                                lblMsg.ForeColor = System.Drawing.Color.Green;
                                lblMsg.Text = "TOTAL=" + j + " STUDENT ARE PROMOTED ";
                                GridStudentLoad("rolllno");
                            }
                            else
                            {
                                lblMsg.Text = "<div class='overlay1'>" +
                                "<div id='fadeandscale_Error5' class='well'>" +
                                "<h4>Not Promoted Successful..!</h4>" +
                                "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                "</div>" +
                                "</div>";
                            }
                        }
                        else
                        {
                            // The admission number is appended with a trailing comma, so the
                            // message lists every row skipped so far, for example "A1,A2,".
                            Label lbladmno = ((Label)grv.FindControl("lblAdmNoTo"));
                            NoFeeGroupAdm = NoFeeGroupAdm + lbladmno.Text + ",";
                            lblMsg.Text = "Please Provide Fee Group To all Students" + NoFeeGroupAdm;
                            lblMsg.ForeColor = System.Drawing.Color.Red;

                        }
                    }
                }
                // The warning appears only when no row was checked at all, not when checked rows
                // were skipped.
                if (checkOne == false)
                {
                    ShowMessage("Atleast one Student must be selected");
                }
            }
            else
            {
                // Cross-branch path. Each checked row needs both a typed new admission number and
                // a fee group. It sends a PromotionOtherBranch request with Admissionno and
                // AdmitClassID/AdmitSectionID. No Due or HeaderID is sent, because due transfer is
                // only allowed within one branch.
                bool checkOne = false;
                foreach (GridViewRow grv in grdPrmoteTo.Rows)
                {
                    CheckBox cbSelctTo = (CheckBox)grv.FindControl("chkChildTo");
                    TextBox txtNewAdmNoTo = (TextBox)grv.FindControl("lblNewAdmNoTo");
                    DropDownList ddlFeeGroupTo = (DropDownList)grv.FindControl("ddlFeeGroupTo");
                    if (cbSelctTo.Checked)
                    {
                        checkOne = true;
                        // A blank box sends nothing for that row and puts its old admission number
                        // on the BlankAdm list.
                        if (txtNewAdmNoTo.Text != null && txtNewAdmNoTo.Text != "")
                        {
                            if (ddlFeeGroupTo.SelectedValue != "0")
                            {
                                WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                                Hashtable ht = new Hashtable();
                                ht.Add("LastFY", ddlFromSession.SelectedItem.Text);
                                ht.Add("AdmissionID", ((Label)grv.FindControl("lblIDTo")).Text);
                                ht.Add("Admissionno", ((TextBox)grv.FindControl("lblNewAdmNoTo")).Text);
                                ht.Add("FeeGroupId", ((DropDownList)grv.FindControl("ddlFeeGroupTo")).Text);
                                ht.Add("FY", ddlToSession.SelectedItem.Text);
                                ht.Add("BranchID", Convert.ToInt32(ddlToBranch.SelectedValue));
                                ht.Add("FYID", Session["ID"]);
                                ht.Add("AdmitClassID", Convert.ToInt32(ddlToClass.SelectedValue));
                                ht.Add("AdmitSectionID", Convert.ToInt32(ddlToSec.SelectedValue));
                                ht.Add("Identity", "PromotionOtherBranch");
                                i = ws.GetExecuteQuery("USP_tblAdmission", ht);
                                if (i > 0)
                                    j = j + i;
                                ws = null;
                                ht = null;
                                if (j > 0)
                                {
                                    lblMsg.Text = "<div class='overlay1'>" +
                                   "<div id='fadeandscale5' class='well'>" +
                                   "<h4>Promoted Successful..!</h4>" +
                                   "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                   "</div>" +
                                   "</div>";
                                    GridStudentLoad("rolllno");
                                }
                                else
                                {
                                    lblMsg.Text = "<div class='overlay1'>" +
                                   "<div id='fadeandscale_Error5' class='well'>" +
                                   "<h4>Not Promoted Successful..!</h4>" +
                                   "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                                   "</div>" +
                                   "</div>";
                                }
                            }
                            else
                            {
                                Label lbladmno = ((Label)grv.FindControl("lblAdmNoTo"));
                                NoFeeGroupAdm = NoFeeGroupAdm + lbladmno.Text + ",";
                                lblMsg.Text = "Please Provide Fee Group To all Students" + NoFeeGroupAdm;
                                lblMsg.ForeColor = System.Drawing.Color.Red;
                            }
                        }
                        else
                        {
                            Label lbladmno = ((Label)grv.FindControl("lblAdmNoTo"));
                            BlankAdm = BlankAdm + lbladmno.Text + ",";
                            // The message reports how many were promoted before this row, followed
                            // by every row still needing a number.
                            lblMsg.Text = j + " Student permoted ," + BlankAdm + " provide new Admission no";
                            lblMsg.ForeColor = System.Drawing.Color.Red;
                        }

                    }
                }
                if (checkOne == false)
                {
                    ShowMessage("Atleast one Student must be selected");
                }
            }
            // The final success overlay replaces the per-row messages only when something was
            // promoted and no row was skipped. For example, two promoted plus one row without a
            // fee group leaves NoFeeGroupAdm as "A1,", so the red list stays on screen.
            if (j > 0 && string.IsNullOrEmpty(NoFeeGroupAdm) && string.IsNullOrEmpty(BlankAdm))
            lblMsg.Text = "<div class='overlay1'>" +
                            "<div id='fadeandscale5' class='well'>" +
                            "<h4>Promoted Successful..!</h4>" +
                            "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                            "</div>" +
                            "</div>";
        }
        else
        {
            // Without the add right nothing is sent, and only the denial overlay is shown.
            lblMsg.Style.Add("Display", "block");
            lblMsg.Text = "<div class='overlay1'>" +
                              "<div id='fadeandscale_Error5' class='well'>" +
                              "<h4>Permission Denied....</h4>" +
                              "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                              "</div>" +
                              "</div>";
        }
    }

    /// <summary>
    /// A new source branch rebinds its classes and clears both grids, so students from the old
    /// branch cannot stay selected.
    /// </summary>
    protected void ddlFromBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindFromClass();
        lblMsg.Style.Add("display", "none");
        grdPrmoteTo.DataSource = null;
        grdPrmoteTo.DataBind();

        grdPrmoteFrom.DataSource = null;
        grdPrmoteFrom.DataBind();
    }

    /// <summary>
    /// Picking a source class loads its sections, then locks the branch and class and unlocks the
    /// section list. grdPrmoteTo is unbound after GridStudentLoad runs, so the grid is empty when
    /// this handler returns. Students appear once a section is picked.
    /// </summary>
    protected void ddlFromClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClassWiseSection();
        ddlFromBranch.Enabled = false;
        GridStudentLoad("rollno");
        lblMsg.Style.Add("display", "none");

        grdPrmoteTo.DataSource = null;
        grdPrmoteTo.DataBind();

        grdPrmoteFrom.DataSource = null;
        grdPrmoteFrom.DataBind();
        ddlFromSec.Enabled = true;
        ddlFromClass.Enabled = false;
    }

  

    /// <summary>
    /// Picking a source section loads its students and the classes of the current target branch. It
    /// then locks the whole source side and unlocks the target branch and class.
    /// </summary>
    protected void ddlFromSec_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindToClass();
        GridStudentLoad("rollno");
        ddlFromClass.Enabled = false;
        ddlFromBranch.Enabled = false;
        ddlToBranch.Enabled = true;
        ddlToClass.Enabled = true;
        ddlFromSec.Enabled = false;
        lblMsg.Style.Add("display", "none");

    }

    /// <summary>
    /// A new target branch wipes any typed new admission numbers, because numbers entered for
    /// another branch no longer apply. It also rebinds the target classes.
    /// </summary>
    protected void ddlToBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlToClass.Enabled = true;
        foreach (GridViewRow grv in grdPrmoteTo.Rows)
        {
            TextBox lblNewAdmNoTo = (TextBox)grv.Cells[0].FindControl("lblNewAdmNoTo");
            lblNewAdmNoTo.Enabled = true;
            lblNewAdmNoTo.Text = string.Empty;
        }
        BindToClass();
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// BindClassSection also enables ddlToFee, so after this step only the section and fee group
    /// remain open on the target side.
    /// </summary>
    protected void ddlToClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClassSection();       
        ddlToSec.Enabled = true;
        ddlToClass.Enabled = false;
        ddlToBranch.Enabled = false;
        lblMsg.Style.Add("display", "none");
    }

    /// <summary>
    /// For each checked row, sends a Revert request with the target year and branch. After a
    /// success it reloads the target list and then the source list. Both loads bind grdPrmoteTo, so
    /// the grid ends up showing the source students.
    /// </summary>
    protected void btnRevert_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "Block");
        bool checkOne = false;
        foreach (GridViewRow grv in grdPrmoteTo.Rows)
        {
            CheckBox cbSelctTo = (CheckBox)grv.FindControl("chkChildTo");
            if (cbSelctTo.Checked)
            {
                checkOne = true;
                WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();

                ht.Add("AdmissionID", ((Label)grv.FindControl("lblIDTo")).Text);

                ht.Add("FY", ddlToSession.SelectedItem.Text);
                ht.Add("BranchID", Convert.ToInt32(ddlToBranch.SelectedValue));
                ht.Add("Identity", "Revert");
                i = ws.GetExecuteQuery("USP_tblAdmission", ht);
                if (i > 0)
                    j = j + i;
                ws = null;
                ht = null;
                if (j > 0)
                {
                    lblMsg.Text = "<div class='overlay1'>" +
                              "<div id='fadeandscale_Error5' class='well'>" +
                              "<h4>Revert Successfully..</h4>" +
                              "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                              "</div>" +
                              "</div>";
                    GridToStudentLoad();
                    GridStudentLoad("rolllno");
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'>" +
                              "<div id='fadeandscale_Error5' class='well'>" +
                              "<h4>Revert Not Successfully..</h4>" +
                              "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" +
                              "</div>" +
                              "</div>";
                }
            }
        }
        if (checkOne == false)
        {
            ShowMessage("Atleast one Student must be selected");
        }
    }

   
    /// <summary>
    /// Shows the students already in the target class and section. Their new admission number boxes
    /// are locked, so that list is for viewing or reverting.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        GridToStudentLoad();
        lblMsg.Style.Add("display", "none");
        foreach (GridViewRow grv in grdPrmoteTo.Rows)
        {
            TextBox lblNewAdmNoTo = (TextBox)grv.Cells[0].FindControl("lblNewAdmNoTo");
            lblNewAdmNoTo.Enabled = false;
        }
    }

    /// <summary>
    /// Rebinds the target class and section lists to their placeholders. SelectedIndex -1 clears
    /// each selection, which makes a DropDownList render its first item. It then restores the
    /// enabled state that Page_Load sets on first load.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)//clear
    {
        BindToClass();
        BindClassSection();
        
        ddlToBranch.SelectedIndex = -1;
        ddlToClass.SelectedIndex = -1;
        ddlToSec.SelectedIndex = -1;

        ddlFromSec.SelectedIndex = -1;
        ddlFromClass.SelectedIndex = -1;
        ddlFromBranch.SelectedIndex = -1;

        grdPrmoteTo.DataSource = null;
        grdPrmoteTo.DataBind();

        grdPrmoteFrom.DataSource = null;
        grdPrmoteFrom.DataBind();

        ddlToFee.SelectedIndex = -1;
        ddlFromSec.Enabled = false;
        ddlToFee.Enabled = false;
        ddlToBranch.Enabled = false;
        ddlToClass.Enabled = false;
        ddlToSec.Enabled = false;
        ddlFromClass.Enabled = true;
        ddlFromBranch.Enabled = true;
        lblMsg.Style.Add("display", "none");
    }

    #endregion

    /// <summary>
    /// Registers an alert under the fixed key "Confirmation". With the same type and key, only the
    /// first message registered in a request is sent to the browser.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string sb = "alert('" + msg + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", sb, true);
    }

    /// <summary>
    /// For each data row of grdPrmoteFrom, fetches the session year's fee groups and binds them to
    /// that row's ddltoNewFeeGroup. This makes one web call per row.
    /// </summary>
    protected void grdPrmoteFrom_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("FY", Session["FY"]);
            ht.Add("TableName", "FeeGroup");
            dt = ws.GetTable("Usp_MasterBindData", ht);
            DataRow Nwdr;
            Nwdr = dt.NewRow();
            if (dt.Rows.Count > 0)
            {
                DropDownList ddltoNewFeeGroup = (DropDownList)e.Row.FindControl("ddltoNewFeeGroup");
                ddltoNewFeeGroup.DataSource = dt;
                ddltoNewFeeGroup.DataTextField = "FullName";
                ddltoNewFeeGroup.DataValueField = "ID";
                ddltoNewFeeGroup.DataBind();                
            }
        }
    }

   

    /// <summary>
    /// For each data row, binds the target year's fee groups, inserts "Select"/0 at the top, and
    /// preselects the group chosen in ddlToFee. For example, a ddlToFee value of 5 selects ID 5 in
    /// every row. If the value is not found, IndexOf(null) gives -1 and the row shows "Select".
    /// </summary>
    protected void grdPrmoteTo_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "mstBindDD");
            ht.Add("FY", ddlToSession.SelectedItem.Text);
            ht.Add("TableName", "FeeGroup");
            dt = ws.GetTable("Usp_MasterBindData", ht);
            DataRow Nwdr;
            Nwdr = dt.NewRow();
            if (dt.Rows.Count > 0)
            {
                DropDownList ddlFeeGroupTo = (DropDownList)e.Row.FindControl("ddlFeeGroupTo");
                ddlFeeGroupTo.DataSource = dt;
                ddlFeeGroupTo.DataTextField = "FullName";
                ddlFeeGroupTo.DataValueField = "ID";
                ddlFeeGroupTo.DataBind();
                ddlFeeGroupTo.Items.Insert(0, new ListItem("Select", "0"));
                ddlFeeGroupTo.SelectedIndex = ddlFeeGroupTo.Items.IndexOf(ddlFeeGroupTo.Items.FindByValue(ddlToFee.SelectedValue));
            }
        }
    }

    /// <summary>
    /// Locks every selection list and loads the source students. Their fee group drop-downs pick up
    /// this list's choice in grdPrmoteTo_RowDataBound. Across branches, the new admission number
    /// boxes are cleared and opened for typing.
    /// </summary>
    protected void ddlToFee_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlFromBranch.Enabled = false;
        ddlFromClass.Enabled = false;
        ddlFromSec.Enabled = false;

        ddlToBranch.Enabled = false;
        ddlToClass.Enabled = false;
        ddlToSec.Enabled = false;
       
        // This compares the branch ShortCode texts, while btnMove_Click compares the selected IDs.
        if (ddlToBranch.SelectedItem.Text == ddlFromBranch.SelectedItem.Text)//promote in same branch
        {
            GridStudentLoad("rollno");
        }
        else //promote in different branch
        {
            GridStudentLoad("rollno");
            foreach (GridViewRow grv in grdPrmoteTo.Rows)
            {
                TextBox lblNewAdmNoTo = (TextBox)grv.Cells[0].FindControl("lblNewAdmNoTo");
                lblNewAdmNoTo.Enabled = true;
                lblNewAdmNoTo.Text = string.Empty;
            }
        }
        // Index 0 is the "Select" placeholder. The grid has already been loaded, so each row's fee
        // group then falls back to "Select".
        if (ddlToFee.SelectedIndex == 0)
        {
            ShowMessage("please select fee group");
        }
    }

    /// <summary>
    /// Header sort handlers reload the source students with a different OrderBy key. The stored
    /// procedure turns the key into the ordering.
    /// </summary>
    protected void lblAdmNoFrom_Click(object sender, EventArgs e)
    {
        GridStudentLoad("AdmNo");
    }

    protected void lblStdNameFrom_Click(object sender, EventArgs e)
    {
        GridStudentLoad("StdName");
    }

    protected void lblRollNoFrom_Click(object sender, EventArgs e)
    {
        GridStudentLoad("rollno");
    }

    protected void lblAdmCatFrom_Click(object sender, EventArgs e)
    {
        GridStudentLoad("Category");
    }

    /// <summary>
    /// The "To" header handlers also reload the source list, using the same keys as the "From"
    /// handlers.
    /// </summary>
    protected void lblStdNameTO_Click(object sender, EventArgs e)
    {       
        GridStudentLoad("StdName");
    }

    protected void lblAdmCatTo_Click(object sender, EventArgs e)
    {
        GridStudentLoad("Category");
    }

    protected void lblAdmNoTo_Click(object sender, EventArgs e)
    {
        GridStudentLoad("AdmNo");
    }

    /// <summary>
    /// Carrying dues forward is allowed only when the source and target branch IDs match. In that
    /// case the fee header list is bound for the target branch. Otherwise the choice is switched
    /// back to "without due".
    /// </summary>
    protected void rbDue_CheckedChanged(object sender, EventArgs e)
    {
        if (rbDue.Checked == true)
        {
            string FromBranch = ddlFromBranch.SelectedValue;
            string ToBranch = ddlToBranch.SelectedValue;
            if (FromBranch == ToBranch)
            {
                ShowMessage("Before Transfer Due Amount please Genereate student outstanding report..");
                BindFeeHeader();
            }
            else
            {
                ShowMessage("Transfer Due Amount option Avaliable  only for Same Branch..");
                rbDue.Checked = false;
                rb_withoutDue.Checked = true;
            }
        }
    }

    /// <summary>
    /// Choosing "without due" shows the fee header list and its label, which btnPromote_Click reads
    /// as HeaderID.
    /// </summary>
    protected void rb_withoutDue_CheckedChanged(object sender, EventArgs e)
    {
        if (rb_withoutDue.Checked == true)
        {
            ddlfeeheader.Visible = true;
            lblHeader.Visible = true;
        }
    }

    /// <summary>
    /// Binds the fee headers of the target branch from USP_mstFeeConcession, with "select"/0 at
    /// index 0. Any exception is caught and ignored, so on failure the list keeps its previous
    /// items.
    /// </summary>
    private void BindFeeHeader()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "BindDdlHeader");
            ht.Add("Branchid", ddlToBranch.SelectedValue);
            dt = ws.GetTable("USP_mstFeeConcession", ht);
                DataRow Nwdr = dt.NewRow();
                Nwdr["FeeHeaderName"] = "select";
                Nwdr["ID"] = "0";
                dt.Rows.InsertAt(Nwdr, 0);
                ddlfeeheader.DataSource = dt;
                ddlfeeheader.DataTextField = "FeeHeaderName";
                ddlfeeheader.DataValueField = "ID";
                ddlfeeheader.DataBind();            
        }
        catch (Exception)
        {           
        }
    }
}
