/*
 * Runs a Web Forms page for editing exam plans. For a chosen branch, class group and unit, it
 * lists subject rows and lets the user add, save, delete or copy them. Each action is a
 * SmsServicesClient call to a stored procedure, with the action picked by an Identity parameter.
 * On the first request Page_Load checks the session, sets five permission flags in ViewState and
 * binds the dependent dropdowns in order; postback handlers read those flags before acting. Change
 * handlers rebind the lists beneath the changed one, and a popup copies a plan between the year
 * pair held in lblfy and lblfy1.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebService;

public partial class Exam_Plan : System.Web.UI.Page
{
    /// <summary>
    /// Holds the count returned by the last per-row update in btnSave_Click. Several other methods
    /// declare a local i that hides it. A new page instance serves each request, so its value never
    /// carries over between postbacks.
    /// </summary>
    int i;
    /// <summary>
    /// Without a UserID in session, the user is sent to the login page and the response is ended.
    /// Binding happens only on the first request; postbacks keep the control state and the
    /// permission flags through ViewState, which the action handlers read. A UserType other than
    /// ADMIN or USER binds nothing and sets no flags.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Admins get every flag set to True without a call to the service.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // The order matters: class groups are queried with the selected branch, and
                    // units and copy plans with the selected class group. At this point that class
                    // group is the inserted "Select" row, with value 0.
                    ddlBindBranch();
                    ddlBindClassGroup();
                    ddlBindUnit();
                    ddlBindCopyExamPlan();
                    // BindData fills lblfy with the year before Session["FY"], and BindData1 fills
                    // lblfy1 with Session["FY"] itself; btnCOPY1_Click sends both.
                    BindData();
                    BindData1();

                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // Fills the five ViewState flags from USP_login for this user and the "Set
                    // Exam Plan" menu.
                    CheckPermission();
                    // If CheckPermission threw, UVIEW was set to "False" and the denial message is
                    // shown.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        ddlBindBranch();
                        ddlBindClassGroup();
                        ddlBindUnit();
                        ddlBindCopyExamPlan();
                        BindData();
                        BindData1();
                    }
                    else
                    {
                        // AllContent is not made visible on this path, and no lists are bound.
                        lblContentMessage.Style.Add("display", "block");
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'>" +
                                                 "<h4>Permission Denied...You can't see the Page!</h4>" +
                                                 "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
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
    /// <summary>
    /// Asks USP_login, with Identity CheckPermission and the session's user name and password, for
    /// the rights on the "Set Exam Plan" menu. Only the first returned row is used, and its UADD,
    /// UDELETE, UEDIT, UPRINT and UVIEW columns are copied as strings that the handlers compare
    /// with "True". No rows, or any exception, sets all five to "False", so the later checks find a
    /// value.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable htParam = new Hashtable();
            DataTable dtCheck = new DataTable();
            htParam.Add("Identity", "CheckPermission");
            htParam.Add("UserName", Session["UserName"]);
            htParam.Add("Password", Session["Password"]);
            htParam.Add("MenuName", "Set Exam Plan");
            dtCheck = objService.GetTable("USP_login", htParam);
            if (dtCheck.Rows.Count > 0)
            {
                ViewState["UADD"] = dtCheck.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dtCheck.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dtCheck.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dtCheck.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dtCheck.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            objService = null;
            htParam = null;
            dtCheck = null;



        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            // The error text goes to lblMsg, while Page_Load then shows the denial message in
            // lblContentMessage.
            lblMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills ddlClassGroup for the selected branch and financial year from USP_mstExamPlan
    /// (Identity BindExamClassGroup), then puts a "Select" row with ID 0 at the top. That row gives
    /// the list a value that Convert.ToInt32 can read in ddlBindUnit and the other handlers. Any
    /// exception is shown as a browser alert through ShowMessage.
    /// </summary>
    private void ddlBindClassGroup()
    {
        try
        {
            SmsServicesClient objservice = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("FY", Session["FY"]);
            ht.Add("FYID", Session["ID"]);
            // Reads ddlBranch, so ddlBindBranch must have bound it first.
            ht.Add("BranchID", ddlBranch.SelectedValue);
            ht.Add("Identity", "BindExamClassGroup");
            dt = objservice.GetTable("USP_mstExamPlan", ht);

            // NewRow takes the returned table's schema, so the result must carry FullName and ID
            // columns for these assignments to succeed.
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";

            dt.Rows.InsertAt(dr, 0);
            ddlClassGroup.DataTextField = "FullName";
            ddlClassGroup.DataValueField = "ID";
            ddlClassGroup.DataSource = dt;
            ddlClassGroup.DataBind();

            objservice = null;
            ht = null;
            dt = null;

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Fills ddlUnit with the units of the selected class group from USP_mstExamUnit (Identity
    /// BindUnitEP). Both branches of the row-count check do the same thing: a "Select" row with ID
    /// 0 goes first, so an empty result still yields a one-item list whose value is 0.
    /// </summary>
    private void ddlBindUnit()
    {
        try
        {
            SmsServicesClient objservice = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            // If ddlClassGroup.SelectedValue is not numeric, Convert.ToInt32 throws before
            // DataBind and the catch shows the alert, leaving ddlUnit as it was.
            ht.Add("ExamClassGroupID", Convert.ToInt32(ddlClassGroup.SelectedValue.ToString()));
            ht.Add("FY", Session["FY"]);
            ht.Add("FYID", Session["ID"]);
            ht.Add("Identity", "BindUnitEP");
            dt = objservice.GetTable("USP_mstExamUnit", ht);

            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.NewRow();
                dr["UnitName"] = "Select";
                dr["ID"] = "0";

                dt.Rows.InsertAt(dr, 0);
                ddlUnit.DataTextField = "UnitName";
                ddlUnit.DataValueField = "ID";
                ddlUnit.DataSource = dt;
                ddlUnit.DataBind();
            }
            else
            {
                DataRow dr2 = dt.NewRow();
                dr2["UnitName"] = "Select";
                dr2["ID"] = "0";
                dt.Rows.InsertAt(dr2, 0);
                ddlUnit.DataTextField = "UnitName";
                ddlUnit.DataValueField = "ID";
                ddlUnit.DataSource = dt;
                ddlUnit.DataBind();
            }
            objservice = null;
            ht = null;
            dt = null;

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Loads the subject rows of the chosen unit and class group (Identity BindSubByUnit) into the
    /// grid. The record count is read from the count column of the first returned row rather than
    /// from dt.Rows.Count. An empty result clears the grid and shows 0.
    /// </summary>
    protected void ddlUnit_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Hides any popup left over from an earlier action.
        lblMsg.Style.Add("display", "none");
        try
        {
            SmsServicesClient objservice = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("UnitID", Convert.ToInt32(ddlUnit.SelectedValue.ToString()));
            ht.Add("FY", Session["FY"]);
            ht.Add("FYID", Session["ID"]);
            ht.Add("ExamClassGroupID", Convert.ToInt32(ddlClassGroup.SelectedValue.ToString()));
            ht.Add("Identity", "BindSubByUnit");
            dt = objservice.GetTable("USP_mstExamPlan", ht);

            if (dt.Rows.Count > 0)
            {
                GridExamPlan.DataSource = dt;
                GridExamPlan.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString(); ;
            }
            else
            {
                GridExamPlan.DataSource = null;
                GridExamPlan.DataBind();
                lblRecordCount.Text = "0";
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Units and copy plans both depend on the class group, so both are rebound. The grid is
    /// cleared because its rows belonged to the previous unit. The unit list falls back to its
    /// "Select" row, so the user must pick a unit again to see subjects.
    /// </summary>
    protected void ddlClassGroup_SelectedIndexChanged(object sender, EventArgs e)
    {        
         ddlBindUnit();        
         ddlBindCopyExamPlan();
        GridExamPlan.DataSource = null;
        GridExamPlan.DataBind();
        lblMsg.Style.Add("display", "none");
    }
    
    /// <summary>
    /// Reloads the grid with the same BindSubByUnit query as ddlUnit_SelectedIndexChanged, after an
    /// add, save, delete or copy. Unlike that handler, it binds the table whatever its row count
    /// and sets lblRecordCount to "0" instead of reading the count column.
    /// </summary>
    private void BindGrid()
    {
        try
        {
            SmsServicesClient objservice = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("UnitID", Convert.ToInt32(ddlUnit.SelectedValue.ToString()));
            ht.Add("ExamClassGroupID", Convert.ToInt32(ddlClassGroup.SelectedValue.ToString()));
            ht.Add("FY", Session["FY"]);
            ht.Add("FYID", Session["ID"]);
            ht.Add("Identity", "BindSubByUnit");
            dt = objservice.GetTable("USP_mstExamPlan", ht);
            GridExamPlan.DataSource = dt;
            GridExamPlan.DataBind();
            lblRecordCount.Text = "0";
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Fills ddlCopyExamPlan from Identity CopySubject for the selected class group, with UnitName
    /// as text and ID as value. btnCopyExamPlan_Click sends the chosen value as CopyUnitID. As with
    /// the unit list, a "Select" row with ID 0 sits at index 0.
    /// </summary>
    private void ddlBindCopyExamPlan()
    {
        try
        {
            SmsServicesClient objservice = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();


            ht.Add("ExamClassGroupID", Convert.ToInt32(ddlClassGroup.SelectedValue.ToString()));
            ht.Add("Identity", "CopySubject");
            ht.Add("FY", Session["FY"]);
            ht.Add("FYID", Session["ID"]);
            dt = objservice.GetTable("USP_mstExamPlan", ht);


            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.NewRow();
                dr["UnitName"] = "Select";
                dr["ID"] = "0";

                dt.Rows.InsertAt(dr, 0);
                ddlCopyExamPlan.DataTextField = "UnitName";
                ddlCopyExamPlan.DataValueField = "ID";
                ddlCopyExamPlan.DataSource = dt;
                ddlCopyExamPlan.DataBind();
            }
            else
            {
                DataRow dr2 = dt.NewRow();
                dr2["UnitName"] = "Select";
                dr2["ID"] = "0";
                dt.Rows.InsertAt(dr2, 0);
                ddlCopyExamPlan.DataTextField = "UnitName";
                ddlCopyExamPlan.DataValueField = "ID";
                // When the class group has no other unit plans, the list holds only the "Select"
                // row. btnCopyExamPlan_Click then sees an index of 0 and asks the user to pick a
                // plan.
                ddlCopyExamPlan.DataSource = dt;
                ddlCopyExamPlan.DataBind();
            }
            objservice = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// With the add right, runs Identity Insert for the chosen class group and unit, then reloads
    /// the grid. The return value of GetExecuteQuery is not checked, so no success or failure popup
    /// is shown. Without the right, lblMsg shows the denial popup.
    /// </summary>
    protected void AddSubject_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
            SmsServicesClient objservice = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "Insert");
            ht.Add("FY", Session["FY"]);
            ht.Add("FYID", Session["ID"]);
            ht.Add("ExamClassGroupID", Convert.ToInt32(ddlClassGroup.SelectedValue.ToString()));
            ht.Add("UnitID", Convert.ToInt32(ddlUnit.SelectedValue.ToString()));
            objservice.GetExecuteQuery("USP_mstExamPlan", ht);
            BindGrid();
            objservice = null;
            ht = null;
        }
        else
        {
            lblMsg.Style.Add("display", "block");
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                          "<h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            return;
        }
    }

    /// <summary>
    /// Sends one Update call per grid row, each with a new client, the row's key from DataKeys and
    /// the six text box values. Every row in the grid is sent, whether or not it was edited.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // lblMsg is made visible up front because every path below writes to it.
        lblMsg.Style.Add("display", "block");
        try
        {
            // Saving is gated on the edit permission.
            if (ViewState["UEDIT"].ToString() == "True")
            {
                foreach (GridViewRow gvrow in GridExamPlan.Rows)
                {
                    SmsServicesClient objService = new SmsServicesClient();
                    Hashtable htParam = new Hashtable();

                    htParam.Add("Identity", "Update");
                    htParam.Add("FYID", Convert.ToInt64(Session["ID"]));
                    // Values[0] is sent as ID, so the grid's first DataKeyNames entry must
                    // identify the plan row for the update to reach it.
                    htParam.Add("ID", Convert.ToInt32(GridExamPlan.DataKeys[gvrow.RowIndex].Values[0].ToString()));
                    // FindControl returns null if the row lacks a control with this ID; reading
                    // Text would then throw into the catch, which shows the exception text.
                    TextBox txtEnterMode = (TextBox)gvrow.FindControl("txtEnterMode");
                    if (txtEnterMode.Text != null)
                    {
                        // The typed text is passed unchanged, so a blank box sends an empty
                        // string. The M fallback is used only when Text is null, and the same
                        // holds for the Y and 0 fallbacks below.
                        htParam.Add("EnterMode", txtEnterMode.Text);
                    }
                    else
                    {
                        htParam.Add("EnterMode", 'M');
                    }
                    TextBox txtAddInTotal = (TextBox)gvrow.FindControl("txtAddInTotal");
                    if (txtAddInTotal.Text != null)
                    {
                        htParam.Add("AddInTotal", txtAddInTotal.Text);
                    }
                    else
                    {
                        htParam.Add("AddInTotal", 'Y');
                    }

                    TextBox txtConductedTheory = (TextBox)gvrow.FindControl("txtConductedTheory");
                    if (txtConductedTheory.Text != null)
                    {
                        htParam.Add("CTheoryMaxMarks", txtConductedTheory.Text);
                    }
                    else
                    {
                        htParam.Add("CTheoryMaxMarks", 0);
                    }
                    TextBox txtTheoryWeightage = (TextBox)gvrow.FindControl("txtTheoryWeightage");
                    if (txtTheoryWeightage.Text != null)
                    {
                        htParam.Add("WTheoryPercent", txtTheoryWeightage.Text);
                    }
                    else
                    {
                        htParam.Add("WTheoryPercent", 0);
                    }
                    TextBox txtPracticalConducted = (TextBox)gvrow.FindControl("txtPracticalConducted");
                    if (txtPracticalConducted.Text != null)
                    {
                        htParam.Add("CPracticalMaxMarks", txtPracticalConducted.Text);
                    }
                    else
                    {
                        htParam.Add("WTheoryPercent", 0);
                    }
                    TextBox txtPracticalWeightage = (TextBox)gvrow.FindControl("txtPracticalWeightage");
                    if (txtPracticalWeightage.Text != null)
                    {
                        htParam.Add("WPracticalPercent", txtPracticalWeightage.Text);
                    }
                    else
                    {
                        htParam.Add("WPracticalPercent", 0);
                    }
                    // Each call overwrites the field i, so after the loop it holds only the last
                    // row's result.
                    i = objService.GetExecuteQuery("USP_mstExamPlan", htParam);
                    objService = null;
                    htParam = null;
                }
                // Success is judged from i alone. With an empty grid the loop never runs, i stays
                // 0 and the "Record Not Updated" popup appears.
                if (i > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>" +
                                  "<h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                    BindGrid();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                                  "<h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                              "<h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                return;
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }


    /// <summary>
    /// Deletes every row whose chkChild box is checked, with one Delete call per row carrying the
    /// row's key and the selected unit. The local i hides the field and keeps only the last call's
    /// result, which picks the message; flag records whether any box was checked at all.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        try
        {
            if (ViewState["UDELETE"].ToString() == "True")
            {
                lblMsg.Style.Add("display", "block");
                int i = 0;
                bool flag = false;
                foreach (GridViewRow grow in GridExamPlan.Rows)
                {
                    CheckBox cb = (CheckBox)grow.FindControl("chkChild");
                    if (cb.Checked)
                    {
                        flag = true;
                        SmsServicesClient objService = new SmsServicesClient();
                        Hashtable htParam = new Hashtable();

                        htParam.Add("Identity", "Delete");
                        htParam.Add("ID", Convert.ToInt32(GridExamPlan.DataKeys[grow.RowIndex].Values[0].ToString()));
                        htParam.Add("UnitID", ddlUnit.SelectedValue.ToString());
                        i = objService.GetExecuteQuery("USP_mstExamPlan", htParam);
                        objService = null;
                        htParam = null;
                    }
                }
                // With nothing checked, i stays 0, so the "Record Not Deleted." popup is set and
                // the alert below is also registered.
                if (i > 0)
                {
                    lblMsg.Style.Add("display", "block");
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>" +
                                  "<h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindGrid();
                    // The copy list is rebound along with the grid, so its choices are read again
                    // after the delete.
                    ddlBindCopyExamPlan();
                }
                else
                {
                    lblMsg.Style.Add("display", "block");
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                                  "<h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                }
                if (!flag)
                {
                    ShowMessage("Atleast one subject must be selected");
                }
            }
            else
            {
                lblMsg.Style.Add("display", "block");
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                              "<h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                return;
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }

    }

    /// <summary>
    /// Copies the plan of the unit chosen in ddlCopyExamPlan onto the selected unit with Identity
    /// CopyToUnit. Index 0 is the inserted "Select" row, so the selection is checked before the
    /// permission and an alert is sent instead. After the call, whatever its result, the grid and
    /// the copy list are rebound.
    /// </summary>
    protected void btnCopyExamPlan_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "block");
        if (ddlCopyExamPlan.SelectedIndex > 0)
        {
            if (ViewState["UADD"].ToString() == "True")
            {
                SmsServicesClient objservice = new SmsServicesClient();
                Hashtable ht = new Hashtable();
                DataTable dt = new DataTable();
                ht.Add("Identity", "CopyToUnit");
                ht.Add("FY", Session["FY"]);
                ht.Add("FYID", Session["ID"]);
                ht.Add("ExamClassGroupID", ddlClassGroup.SelectedValue.ToString());
                ht.Add("UnitID", Convert.ToInt32(ddlUnit.SelectedValue.ToString()));
                ht.Add("CopyUnitID", Convert.ToInt32(ddlCopyExamPlan.SelectedValue.ToString()));
                int i = objservice.GetExecuteQuery("USP_mstExamPlan", ht);
                if (i > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>" +
                                  "<h4>Record Copied...!!</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                                  "<h4>Record Not Copied...!!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                BindGrid();
                ddlBindCopyExamPlan();
                objservice = null;
                ht = null;
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                              "<h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                return;
            }
        }
        else
        {
            ShowMessage("Please select a Exam Plan");
        }
    }
    /// <summary>
    /// Setting SelectedIndex to -1 clears the selection, so each list shows its first item, the
    /// "Select" row, on the next render. ddlBranch and ddlCopyExamPlan keep their selections here.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        ddlClassGroup.SelectedIndex = -1;
        ddlUnit.SelectedIndex = -1;
        GridExamPlan.DataSource = null;
        GridExamPlan.DataBind();
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        lblRecordCount.Text = "0";
    }
    /// <summary>
    /// Does the same as btnReset_Click and also clears the ddlCopyExamPlan selection.
    /// </summary>
    private void clear()
    {
        ddlClassGroup.SelectedIndex = -1;
        ddlUnit.SelectedIndex = -1;
        GridExamPlan.DataSource = null;
        GridExamPlan.DataBind();
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        ddlCopyExamPlan.SelectedIndex = -1;
        lblRecordCount.Text = "0";
    }

    /// <summary>
    /// Shows msg as a browser alert once the response loads, for full or partial postbacks.
    /// JavaScriptStringEncode escapes quotes and line breaks, so an exception message cannot end
    /// the single-quoted literal early. The final true makes ScriptManager add the script tags.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string message = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", message, true);
    }

    /// <summary>
    /// Changing the branch cascades: class groups are reloaded for it, which resets the class group
    /// to "Select" (0). Units and copy plans are then reloaded for that 0, and the grid is emptied.
    /// </summary>
    protected void ddlbranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");        
        ddlBindClassGroup();
        ddlBindUnit();        
        ddlBindCopyExamPlan();
        GridExamPlan.DataSource = null;
        GridExamPlan.DataBind();
    }
    /// <summary>
    /// Fills ddlBranch from USP_mstExamClassGroup (Identity BindBranch), showing ShortCode with ID
    /// as the value. No "Select" row is added, so the first branch is selected by default and the
    /// class groups are built for it. If no rows come back, the list is not bound.
    /// </summary>
    private void ddlBindBranch()
    {
        try
        {
            SmsServicesClient objservice = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            
            ht.Add("Identity", "BindBranch");
            ht.Add("FY", Session["FY"]);
            ht.Add("FYID", Session["ID"]);
            dt = objservice.GetTable("USP_mstExamClassGroup", ht);
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.NewRow();
                ddlBranch.DataSource = dt;

                ddlBranch.DataTextField = "ShortCode";
                ddlBranch.DataValueField = "ID";
                ddlBranch.DataBind();
                objservice = null;
                ht = null;
                dt = null;
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// With the add right, calls USP_mstExamPlan with only FY in the table, then opens the
    /// year-copy popup by showing light1 and fade. referesh sets both copy buttons' text to "Copy",
    /// which btnCOPY1_Click requires before it copies.
    /// </summary>
    protected void btnCOPY_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("Display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
            SmsServicesClient objservice = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("FY", Session["FY"]);
            int j = objservice.GetExecuteQuery("USP_mstExamPlan", ht);
            if (j > 0)
            {
                lblMsg.Style.Add("Display", "none");
            }
            lblContentMessage.Text = "";
            light1.Style.Add("Display", "Block");
            fade.Style.Add("display", "block");
            referesh();
        }
        else
        {
            lblMsg.Style.Add("Display", "block");
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'>" +
                          "<h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            return;
        }
    }
    /// <summary>
    /// Restores the popup's starting state: message hidden and cleared, both copy buttons labelled
    /// "Copy", branch list enabled.
    /// </summary>
    private void referesh()
    {
        lblMsg.Style.Add("Display", "none");
        lblContentMessage.Text = "";
        btnCOPY1.Text = "Copy";
        btnCOPY.Text = "Copy";
        ddlBranch.Enabled = true;
    }
    /// <summary>
    /// Copies exam plans between years with Identity ExamPlanCopy, sending lblfy1 (the session
    /// year) as FY12 and lblfy (the year before it) as FY. It runs only when btnCOPY1 reads "Copy"
    /// and the add right is set. Otherwise lblMsg is shown with whatever text it already had, and
    /// exceptions are discarded without a message.
    /// </summary>
    protected void btnCOPY1_Click(object sender, EventArgs e)
    {
        lblContentMessage.Text = "";
        lblMsg.Style.Add("display", "block");
        try
        {
            if (btnCOPY1.Text == "Copy" && ViewState["UADD"].ToString() == "True")
            {
                SmsServicesClient objformat = new SmsServicesClient();
                Hashtable ht = new Hashtable();
                ht.Add("FY12", lblfy1.Text.ToString());
                ht.Add("FY", lblfy.Text.ToString());
                ht.Add("Identity", "ExamPlanCopy");
                int i = objformat.GetExecuteQuery("USP_mstExamPlan", ht);
                if (i > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>" +
                                  "<h4>Record Copy Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'>" +
                                  "<h4>Record Not Copy </h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }

            



        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Closes the year-copy popup by hiding light1, fade and lblMsg, reversing what btnCOPY_Click
    /// shows.
    /// </summary>
    protected void imgClose_Click1(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Text = "";
        light1.Style.Add("Display", "none");
        lblMsg.Style.Add("display", "none");
        fade.Style.Add("display", "none");
    }

    /// <summary>
    /// Derives the previous financial year from Session["FY"], which must be two integers joined by
    /// '-'. Each part is reduced by one: "5-6" becomes "4-5", and "09-10" becomes "8-9" because the
    /// parsed numbers lose their leading zeros. A value without '-' or with a non-numeric part
    /// throws inside the try, and lblfy keeps its earlier text.
    /// </summary>
    private void BindData()
    {
        try
        {


            String fy = Session["FY"].ToString();
            String[] Array;
            String FirstField, SecondField;
            int NumberSum, NumberSum1;
            Array = fy.Split('-');
            FirstField = Array[0].ToString();
            SecondField = Array[1].ToString();
            int i = Convert.ToInt32(SecondField);

            NumberSum = Convert.ToInt32(FirstField) - 1;
            NumberSum1 = Convert.ToInt32(SecondField) - 1;

            string feildsum = NumberSum + "-" + NumberSum1;
            lblfy.Text = feildsum.ToString();

        }
        catch (Exception)
        {

        }
    }
    private void BindData1()
    {
        try
        {


            // Shows the session year as is; btnCOPY1_Click sends this label as FY12.
            lblfy1.Text = Session["FY"].ToString();




        }
        catch (Exception)
        {

        }
    }
}
