/*
 * Serves a page for setting up an exam plan: for each unit of an exam class group in a branch and
 * financial year, it stores the subjects with their entry mode, add-in-total flag, theory and
 * practical maximum marks and weightages. Every read and write goes through SmsServicesClient,
 * passing a Hashtable of parameters whose "Identity" entry selects the operation inside a named
 * stored procedure. The lists cascade branch → class group → unit, each bound from the selection
 * in the list before it, and picking a unit fills GridExamPlan and checks whether marks are
 * already entered. Permission flags kept in ViewState are set on the first load and gate each add,
 * edit, delete and copy action. A separate popup copies the whole plan from the previous financial
 * year into the current one.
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
using System.Web.Services;
using System.Security.Cryptography;

public partial class Exam_Plan : System.Web.UI.Page
{
    /// <summary>
    /// Holds the result of the last update call made by btnSave_Click. It is not carried between
    /// requests, so it starts at 0 on each postback.
    /// </summary>
    int i;
    protected void Page_Load(object sender, EventArgs e)
    {
        // A postback without a session is redirected. The true argument ends the response
        // immediately, so the rest of the page lifecycle does not run.
        if (Session["UserID"] != null)
        {
            // Everything below runs only on the first GET. Postback handlers rely on the ViewState
            // flags and list contents set here being posted back.
            if (!IsPostBack)
            {
                // The comparison is case-insensitive because of ToUpper(). A user type that is
                // neither ADMIN nor USER gets no flags and no bound lists.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins get every flag as the literal string "True" without asking the
                    // service. Handlers compare against exactly that text.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // The order matters: class groups are read for ddlBranch.SelectedValue, while
                    // units and copy sources are read for ddlClassGroup.SelectedValue. Each call
                    // must therefore follow the one whose selection it depends on.
                    ddlBindBranch();
                    ddlBindClassGroup();
                    ddlBindUnit();
                    ddlBindCopyExamPlan();
                    BindData();
                    BindData1();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {

                    // This fills the permission flags from the service before UVIEW is read. If
                    // the call throws, every flag is set to "False".
                    CheckPermission();
                    // UVIEW is read straight from ViewState here. It relies on CheckPermission
                    // having written a value on every path.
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
                        lblContentMessage.Style.Add("display", "block");
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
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
    /// Loads the current user's rights for the "Set Exam Plan" menu from USP_login, using the user
    /// name and password held in Session. It writes all five flags into ViewState.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient objstudent = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Set Exam Plan");
            // The stored procedure is expected to return one row with the columns UADD, UDELETE,
            // UEDIT, UPRINT and UVIEW. Only the first row is read.
            dt = objstudent.GetTable("USP_login", ht);
            // No row means the user has no entry for this menu, so every right is denied.
            if (dt.Rows.Count > 0)
            {
                // Values are stored as their ToString() text. Because the page tests for the exact
                // string "True", any other spelling from the service acts as no permission.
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

            objstudent = null;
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
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills ddlClassGroup with the exam class groups for the selected branch and the session's
    /// financial year.
    /// </summary>
    private void ddlBindClassGroup()
    {
        try
        {
            SmsServicesClient objteacher = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("FY", Session["FY"]);
            ht.Add("FYID", Session["ID"]);
            ht.Add("BranchID", ddlBranch.SelectedValue);
            ht.Add("Identity", "BindExamClassGroup");
            dt = objteacher.GetTable("USP_mstExamPlan_New", ht);
            // A "Select" row with ID "0" is put at index 0. It becomes the default selection, so
            // the unit binding that follows sees class group 0.
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);

            ddlClassGroup.DataTextField = "FullName";
            ddlClassGroup.DataValueField = "ID";
            ddlClassGroup.DataSource = dt;
            ddlClassGroup.DataBind();

            objteacher = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Fills ddlUnit with the units that have a plan for the selected class group.
    /// </summary>
    private void ddlBindUnit()
    {
        try
        {
            SmsServicesClient objteacher = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            // Convert.ToInt32 runs on the selected value, so the list must hold numeric IDs. The
            // "Select" row supplies 0 when nothing is chosen.
            ht.Add("ExamClassGroupID", Convert.ToInt32(ddlClassGroup.SelectedValue));
            ht.Add("FY", Session["FY"]);
            ht.Add("FYID", Session["ID"]);
            ht.Add("Identity", "BindUnitEP");
          
   
            dt = objteacher.GetTable("USP_mstExamUnit_New", ht);
            // Both branches bind the same way. The list always begins with a "Select"/0 row, even
            // when the service returns no units.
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
                DataRow dr = dt.NewRow();
                dr["UnitName"] = "Select";
                dr["ID"] = "0";
                dt.Rows.InsertAt(dr, 0);

                ddlUnit.DataTextField = "UnitName";
                ddlUnit.DataValueField = "ID";
                ddlUnit.DataSource = dt;
                ddlUnit.DataBind();
            }


            objteacher = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Shows the subjects planned for the chosen unit. It then locks the editing buttons if marks
    /// have already been entered for this branch, class group and unit.
    /// </summary>
    protected void ddlUnit_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        try
        {
            SmsServicesClient ObjCore = new SmsServicesClient();
            Hashtable ht1 = new Hashtable();
            DataTable dt = new DataTable();

            // Picking the "Select" row sends UnitID 0 to the service.
            ht1.Add("UnitID", Convert.ToInt32(ddlUnit.SelectedValue));
            ht1.Add("FY", Session["FY"]);
            ht1.Add("FYID", Session["ID"]);
            ht1.Add("ExamClassGroupID", Convert.ToInt32(ddlClassGroup.SelectedValue));
            ht1.Add("Identity", "BindSubByUnit");

            dt = ObjCore.GetTable("USP_mstExamPlan_New", ht1);

            if (dt.Rows.Count > 0)
            {
                GridExamPlan.DataSource = dt;
                GridExamPlan.DataBind();
                // The record count comes from a "count" column on the first row, not from
                // dt.Rows.Count. Each returned row therefore carries the total.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();

            }
            else
            {
                GridExamPlan.DataSource = null;
                GridExamPlan.DataBind();
                lblRecordCount.Text = "0";
            }

            // CheckValidation reads Tables[0].Rows[0]. If it returns no row it throws, and the
            // catch below turns that into an alert.
            int cnt = CheckValidation();
            // A count above zero means mark entry exists. Save, delete, add and all three copy
            // buttons are hidden, so the plan cannot be changed from this page.
            if (cnt > 0)
            {
                btnSave.Visible = false;
                btnDelete.Visible = false;
                AddSubject.Visible = false;
                btnCOPY.Visible = false;
                btnCOPY1.Visible = false;
                btnCopyExamPlan.Visible = false;
                lblMsg.Style.Add("display", "block");
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Mark Entry Done Can't Modify!!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            else
            {
                // These buttons are shown again when another unit with no marks is chosen. This
                // undoes the hiding done for an earlier unit.
                btnSave.Visible = true;
                btnDelete.Visible = true;
                AddSubject.Visible = true;
                btnCOPY.Visible = true;
                btnCOPY1.Visible = true;
                btnCopyExamPlan.Visible = true;
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// A new class group invalidates the unit and copy-source lists, so both are rebound. The grid
    /// is emptied until a unit is picked again.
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
    /// Rebinds GridExamPlan for the current class group and unit after a change. Unlike
    /// ddlUnit_SelectedIndexChanged, it does not re-run the mark-entry check.
    /// </summary>
    private void BindGrid()
    {
        try
        {
            SmsServicesClient ObjCore = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("UnitID", Convert.ToInt32(ddlUnit.SelectedValue));
            ht.Add("ExamClassGroupID", Convert.ToInt32(ddlClassGroup.SelectedValue));
            ht.Add("FY", Session["FY"]);
            ht.Add("FYID", Session["ID"]);
            ht.Add("Identity", "BindSubByUnit");

            dt = ObjCore.GetTable("USP_mstExamPlan_New", ht);

            GridExamPlan.DataSource = dt;
            GridExamPlan.DataBind();
            // The count label is set to "0" here, whatever number of rows was bound.
            lblRecordCount.Text = "0";
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Fills ddlCopyExamPlan with the units of the selected class group that can serve as a source
    /// to copy a plan from.
    /// </summary>
    private void ddlBindCopyExamPlan()
    {
        try
        {
            SmsServicesClient ObjCore = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("ExamClassGroupID", Convert.ToInt32(ddlClassGroup.SelectedValue));
            ht.Add("Identity", "CopySubject");
            ht.Add("FY", Session["FY"]);
            ht.Add("FYID", Session["ID"]);

            dt = ObjCore.GetTable("USP_mstExamPlan_New", ht);
            // As in ddlBindUnit, both branches add a "Select"/0 row at index 0.
            // btnCopyExamPlan_Click relies on index 0 to mean that no source was chosen.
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
                DataRow dr = dt.NewRow();
                dr["UnitName"] = "Select";
                dr["ID"] = "0";
                dt.Rows.InsertAt(dr, 0);

                ddlCopyExamPlan.DataTextField = "UnitName";
                ddlCopyExamPlan.DataValueField = "ID";
                ddlCopyExamPlan.DataSource = dt;
                ddlCopyExamPlan.DataBind();
            }

            ObjCore = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Asks the service to insert plan rows for the selected class group and unit, then rebinds the
    /// grid to show them.
    /// </summary>
    protected void AddSubject_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        // Unlike the other handlers, this call has no try/catch. A failing service call or a
        // non-numeric selection raises an unhandled exception.
        if (ViewState["UADD"].ToString() == "True")
        {
            SmsServicesClient ObjCore = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "Insert");
            ht.Add("FY", Session["FY"]);
            ht.Add("FYID", Session["ID"]);
           
            ht.Add("ExamClassGroupID", Convert.ToInt32(ddlClassGroup.SelectedValue));
            ht.Add("UnitID", Convert.ToInt32(ddlUnit.SelectedValue));
        


            ObjCore.GetExecuteQuery("USP_mstExamPlan_New", ht);
            // The grid is refreshed from the service instead of being patched locally, so it shows
            // whatever the insert produced.
            BindGrid();

            ObjCore = null;
            ht = null;
        }
        else
        {
            lblMsg.Style.Add("display", "block");
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Sends one "Update" call per grid row with the values typed into that row's text boxes. It
    /// then reports success based on the last call's result.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "block");
        try
        {
            if (ViewState["UEDIT"].ToString() == "True")
            {
                // Each row gets its own service client and parameter table. A failure partway
                // through leaves earlier rows updated and jumps to the catch.
                foreach (GridViewRow GR in GridExamPlan.Rows)
                {


                    SmsServicesClient ObjCore = new SmsServicesClient();
                    Hashtable ht = new Hashtable();

                    ht.Add("Identity", "Update");
                    ht.Add("FYID", Convert.ToInt64(Session["ID"]));

                    // The row's record ID is the first DataKeys value. The grid's DataKeyNames
                    // must list the ID column first.
                    ht.Add("ID", Convert.ToInt32(GridExamPlan.DataKeys[GR.RowIndex].Values[0].ToString()));



                    // Each FindControl cast assumes the grid's template defines a TextBox with
                    // this exact ID. If one is missing, the .Text access throws.
                    TextBox txtmsg = (TextBox)GR.FindControl("txtEnterMode");
                    if (txtmsg.Text != null)
                    {
                        ht.Add("EnterMode", txtmsg.Text);
                    }
                    else
                    {
                        ht.Add("EnterMode", 'M');
                    }

                    TextBox txtAddInTotal = (TextBox)GR.FindControl("txtAddInTotal");
                    if (txtAddInTotal.Text != null)
                    {
                        ht.Add("AddInTotal", txtAddInTotal.Text);
                    }
                    else
                    {
                        ht.Add("AddInTotal", 'Y');
                    }

                    TextBox txtConductedTheory = (TextBox)GR.FindControl("txtConductedTheory");
                    if (txtConductedTheory.Text != null)
                    {
                        ht.Add("CTheoryMaxMarks", txtConductedTheory.Text);
                    }
                    else
                    {
                        ht.Add("CTheoryMaxMarks", 0);
                    }

                    TextBox txtTheoryWeightage = (TextBox)GR.FindControl("txtTheoryWeightage");
                    if (txtTheoryWeightage.Text != null)
                    {
                        ht.Add("WTheoryPercent", txtTheoryWeightage.Text);
                    }
                    else
                    {
                        ht.Add("WTheoryPercent", 0);
                    }

                    TextBox txtPracticalConducted = (TextBox)GR.FindControl("txtPracticalConducted");
                    if (txtPracticalConducted.Text != null)
                    {
                        ht.Add("CPracticalMaxMarks", txtPracticalConducted.Text);
                    }
                    else
                    {
                        ht.Add("WTheoryPercent", 0);
                    }

                    TextBox txtPracticalWeightage = (TextBox)GR.FindControl("txtPracticalWeightage");
                    if (txtPracticalWeightage.Text != null)
                    {
                        ht.Add("WPracticalPercent", txtPracticalWeightage.Text);
                    }
                    else
                    {
                        ht.Add("WPracticalPercent", 0);
                    }



                    TextBox txtTFinalWeightage = (TextBox)GR.FindControl("txtTFinalWeightage");
                    if (txtTFinalWeightage.Text != null)
                    {
                        ht.Add("TFinalWeightage", txtTFinalWeightage.Text);
                    }
                    else
                    {
                        ht.Add("TFinalWeightage", 0);
                    }

                    TextBox txtPFinalWeightage = (TextBox)GR.FindControl("txtPFinalWeightage");
                    if (txtPFinalWeightage.Text != null)
                    {
                        ht.Add("PFinalWeightage", txtPFinalWeightage.Text);
                    }
                    else
                    {
                        ht.Add("PFinalWeightage", 0);
                    }

                    // Only the last row's return value is kept in i. For example, if three rows
                    // return 1, 1 and 0, the page reports "Record Not Updated".
                    i = ObjCore.GetExecuteQuery("USP_mstExamPlan_New", ht);
                    ObjCore = null;
                    ht = null;
                }
                // With an empty grid the loop never runs, and i keeps its starting value of 0.
                if (i > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindGrid();
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Deletes every grid row whose chkChild box is ticked, sending one "Delete" call per row.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {



        try
        {
            if (ViewState["UDELETE"].ToString() == "True")
            {
                lblMsg.Style.Add("display", "block");
                int deleted = 0;
                // flag records whether any box was ticked. deleted holds only the most recent
                // call's return value.
                bool flag = false;
                foreach (GridViewRow GR in GridExamPlan.Rows)
                {
                    CheckBox chkfees = (CheckBox)GR.FindControl("chkChild");
                    if (chkfees.Checked == true)
                    {
                        flag = true;
                        SmsServicesClient ObjCore = new SmsServicesClient();
                        Hashtable ht = new Hashtable();

                        ht.Add("Identity", "Delete");

                        // The row ID again comes from DataKeys. Here UnitID is passed as the raw
                        // selected string, not converted to an integer.
                        ht.Add("ID", Convert.ToInt32(GridExamPlan.DataKeys[GR.RowIndex].Values[0].ToString()));
                        ht.Add("UnitID", ddlUnit.SelectedValue);

                        deleted = ObjCore.GetExecuteQuery("USP_mstExamPlan_New", ht);
                        ObjCore = null;
                        ht = null;
                    }
                }
                // When nothing is ticked, deleted stays 0. The user then sees "Record Not Deleted"
                // and also the alert below.
                if (deleted > 0)
                {
                    lblMsg.Style.Add("display", "block");
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindGrid();
                    // The copy-source list is rebound along with the grid so that it reflects the
                    // deletion.
                    ddlBindCopyExamPlan();
                }
                else
                {
                    lblMsg.Style.Add("display", "block");
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                if (flag == false)
                {
                    ShowMessage("Atleast one subject must be selected");
                }
            }
            else
            {
                lblMsg.Style.Add("display", "block");
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Copies the plan of the unit chosen in ddlCopyExamPlan onto the currently selected unit
    /// within the same class group.
    /// </summary>
    protected void btnCopyExamPlan_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "block");
        // Index 0 is the "Select" row, so a real source must be at index 1 or later.
        if (ddlCopyExamPlan.SelectedIndex > 0)
        {
            if (ViewState["UADD"].ToString() == "True")
            {
                SmsServicesClient ObjCore = new SmsServicesClient();
                Hashtable ht = new Hashtable();
                DataTable dt = new DataTable();

                ht.Add("Identity", "CopyToUnit");
                ht.Add("FY", Session["FY"]);
                ht.Add("FYID", Session["ID"]);
               
                
                ht.Add("ExamClassGroupID", ddlClassGroup.SelectedValue);
                ht.Add("UnitID", Convert.ToInt32(ddlUnit.SelectedValue));
                // CopyUnitID is the source and UnitID is the target. If the target is still
                // "Select", the target ID sent is 0.
                ht.Add("CopyUnitID", Convert.ToInt32(ddlCopyExamPlan.SelectedValue));

                int result = ObjCore.GetExecuteQuery("USP_mstExamPlan_New", ht);
                if (result > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Copied...!!</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Copied...!!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                // The grid and copy-source list are rebound whether or not the copy reported rows
                // changed.
                BindGrid();
                ddlBindCopyExamPlan();
                ObjCore = null;
                ht = null;
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        else
        {
            ShowMessage("Please select a Exam Plan");
        }
    }

    /// <summary>
    /// Returns the page to its empty state and shows all action buttons again. It does not touch
    /// the branch list or the copy-source list.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        // A SelectedIndex of -1 clears the selection, so each list falls back to showing its first
        // item, the "Select" row.
        ddlClassGroup.SelectedIndex = -1;
        ddlUnit.SelectedIndex = -1;

        GridExamPlan.DataSource = null;
        GridExamPlan.DataBind();
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        lblRecordCount.Text = "0";
        // These lines restore the buttons that the mark-entry check in
        // ddlUnit_SelectedIndexChanged may have hidden.
        btnSave.Visible = true;
        btnDelete.Visible = true;
        AddSubject.Visible = true;
        btnCOPY.Visible = true;
        btnCOPY1.Visible = true;
        btnCopyExamPlan.Visible = true;
    }

    /// <summary>
    /// Resets the selections, grid, message and count, and also clears the copy-source selection.
    /// Unlike btnReset_Click, it leaves button visibility as it is.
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
    /// Shows msg in a browser alert once the page finishes loading. Errors from binding methods and
    /// selection checks use this path.
    /// </summary>
    private void ShowMessage(string msg)
    {

        // JavaScriptStringEncode escapes quotes, backslashes and line breaks. This lets any
        // message text, including exception messages, sit inside the single-quoted alert literal.
        string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", script, true);
    }

    /// <summary>
    /// Changing the branch reruns the whole cascade in dependency order: class groups for the new
    /// branch, then units and copy sources for the class group that is now selected.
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
    /// Fills ddlBranch from USP_mstExamClassGroup for the session's financial year.
    /// </summary>
    private void ddlBindBranch()
    {
        try
        {
            SmsServicesClient objteacher = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "BindBranch");
            ht.Add("FY", Session["FY"]);
            ht.Add("FYID", Session["ID"]);
            dt = objteacher.GetTable("USP_mstExamClassGroup", ht);

            // With no rows, the list is left unbound and stays empty. ddlBindClassGroup then sends
            // an empty BranchID.
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.NewRow();

                ddlBranch.DataSource = dt;
                // No "Select" row is added, so the first branch is selected by default.
                // ddlBindClassGroup therefore binds for a real branch on first load.
                ddlBranch.DataTextField = "ShortCode";
                ddlBranch.DataValueField = "ID";
                ddlBranch.DataBind();

                objteacher = null;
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
    /// Opens the year-copy popup by making the light1 panel and the fade backdrop visible. It then
    /// resets the popup's buttons through referesh().
    /// </summary>
    protected void btnCOPY_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("Display", "none");

        if (ViewState["UADD"].ToString() == "True")
        {
            SmsServicesClient ObjCore = new SmsServicesClient();
            Hashtable ht = new Hashtable();

            ht.Add("FY", Session["FY"]);

            int cnt = ObjCore.GetExecuteQuery("USP_mstExamPlan_New", ht);

            if (cnt > 0)
            {
                lblMsg.Style.Add("Display", "none");

            }

            lblContentMessage.Text = "";
            // The popup is shown through inline styles on server controls. imgClose_Click1 hides
            // it again the same way.
            light1.Style.Add("Display", "Block");
            fade.Style.Add("display", "block");
            referesh();
        }
        else
        {
            lblMsg.Style.Add("Display", "block");
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Puts the popup back in its starting state. Setting both buttons' text to "Copy" is what
    /// btnCOPY1_Click checks before it acts.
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
    /// Copies the exam plan from the previous financial year (lblfy) into the current one (lblfy1).
    /// </summary>
    protected void btnCOPY1_Click(object sender, EventArgs e)
    {
        lblContentMessage.Text = "";
        lblMsg.Style.Add("display", "block");
        try
        {
            // Both conditions must hold. If the button text differs from "Copy" or UADD is not
            // "True", nothing happens and no message is set.
            if (btnCOPY1.Text == "Copy" && ViewState["UADD"].ToString() == "True")
            {
                
                    SmsServicesClient ObjCore = new SmsServicesClient();
                    Hashtable ht = new Hashtable();

                    // The year strings come from labels filled on first load by BindData and
                    // BindData1. The copy therefore works on whatever years those labels show.
                    ht.Add("FY12", lblfy1.Text);
                    ht.Add("FY", lblfy.Text);
                    ht.Add("Identity", "ExamPlanCopy");

                    int cnt = ObjCore.GetExecuteQuery("USP_mstExamPlan_New", ht);

                    if (cnt > 0)
                    {
                        lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Copy Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                    else
                    {
                        lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Not Copy </h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                
               
            }
        }

        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Hides the copy popup, its backdrop and any message overlay.
    /// </summary>
    protected void imgClose_Click1(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Text = "";
        light1.Style.Add("Display", "none");
        lblMsg.Style.Add("display", "none");
        fade.Style.Add("display", "none");
    }


    /// <summary>
    /// Derives the previous financial year from Session["FY"], assumed to be two numbers joined by
    /// a hyphen, and shows it in lblfy.
    /// </summary>
    private void BindData()
    {
        try
        {
            string str = Session["FY"].ToString();
            // A value without a hyphen makes ch[1] throw. The empty catch then leaves lblfy
            // unchanged.
            string[] ch = str.Split('-');
            string FY = ch[0];
            string FY2 = ch[1];

            // Parsing to int drops leading zeros. For example, "09-10" becomes 9 and 10, then 8
            // and 9.
            int lastYear = Convert.ToInt32(FY2);
            int firstYear = Convert.ToInt32(FY);
            int previousFirstYear = firstYear - 1;
            int previousLastYear = lastYear - 1;
            // For the example above this gives "8-9", not "08-09". Both parts are decremented by
            // one independently.
            string previousFY = previousFirstYear + "-" + previousLastYear;

            lblfy.Text = previousFY;
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Shows the current financial year in lblfy1 as the target of the year copy. Any error is
    /// swallowed and the label keeps its old text.
    /// </summary>
    private void BindData1()
    {
        try
        {
            lblfy1.Text = Session["FY"].ToString();
        }
        catch (Exception)
        {

        }
    }
    /// <summary>
    /// Returns how many mark-entry records exist for the selected branch, class group and unit in
    /// the session's financial year.
    /// </summary>
    public int CheckValidation()
    {
        SmsServicesClient ObjCore = new SmsServicesClient();
        Hashtable ht1 = new Hashtable();



        ht1.Add("Identity", "CheckMarksEntry");
        ht1.Add("FY", Session["FY"]);
        ht1.Add("BranchID", ddlBranch.SelectedValue);
        ht1.Add("UnitID", ddlUnit.SelectedValue);
        ht1.Add("ExamClassGroupID", ddlClassGroup.SelectedValue);


        // The result is read as a DataSet, and the count is taken from the "Count" column of the
        // first table's first row.
        DataSet ds = ObjCore.GetDataset("USP_mstExamPlan_New", ht1);
        // There is no try/catch here. A missing table, a missing row or a non-numeric value throws
        // to the caller, whose catch shows it as an alert.
        int count = Convert.ToInt32(ds.Tables[0].Rows[0]["Count"].ToString());

        return count;
    }
}
