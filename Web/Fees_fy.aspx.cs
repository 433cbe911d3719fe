/*
 * Lets a signed-in user send the session's financial year for a chosen branch to a web service,
 * with each action gated by per-user rights. Page_Load redirects when there is no session user.
 * Otherwise, on the first request, it gives admins every right or loads a user's rights through
 * CheckPermission, then fills the branch list and queries class, section and teacher data. The
 * rights are kept in view state as "True"/"False" strings and read again by btnSave_Click and the
 * grid row command on later postbacks. The save button's caption picks the action: GetData sets it
 * to "Update" and locks the branch list, and a successful update or a reset sets it back to
 * "Assign".
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections;
using WebService;
using System.Drawing;
using System.Data.SqlClient;


public partial class Fees_fy : System.Web.UI.Page
{
    protected System.Web.UI.WebControls.Label lblPageName;
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.DropDownList DropDownList1;
    protected System.Web.UI.WebControls.Label lblBranchID;
    protected System.Web.UI.WebControls.DropDownList ddlBranchID;
    /// <summary>
    /// Receives HTML popup markup as its text; the label writes it out as markup rather than
    /// showing it as plain text.
    /// </summary>
    protected System.Web.UI.WebControls.Label lblMessage;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Label Label2;
    protected System.Web.UI.WebControls.TextBox TextBox1;
    protected System.Web.UI.WebControls.Label lblEventTitle;
    protected System.Web.UI.WebControls.TextBox txtEventTitle;
    protected System.Web.UI.WebControls.Panel panelShowFee;
    /// <summary>
    /// Wrapper for the page body; Page_Load sets it visible only for admins or for users who hold
    /// the view right.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlGenericControl AllContent;
    protected System.Web.UI.WebControls.Label lblContentMessage;


    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing UserID means no user is signed in, and the else branch sends the browser to
        // the login page.
        if (Session["UserID"] != null)
        {
            // Rights and lists are loaded only on the first request; postbacks rely on view state
            // and the controls' own state to keep them.
            if (!IsPostBack)
            {

                ViewState["PageNumber"] = 1;
                // UserType must be present whenever UserID is, and it is compared in upper case;
                // any type other than ADMIN or USER leaves the rights unset and the content
                // untouched.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {

                     // Admins get every right without a call to the service.
                     ViewState["UADD"] = "True";
                   
                     ViewState["UDELETE"] = "True";
                     ViewState["UEDIT"] = "True";
                     ViewState["UPRINT"] = "True";
                     ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // BindBranch runs first so the later queries read the branch list's
                    // SelectedValue, which after DataBind is the first branch's ID.
                    BindBranch();
                    BindClass();
                    BindSection();
                    BindTeacher();


                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission always sets UVIEW, either from the service or as "False"
                    // when there is no row or the call fails, so the check below finds a value.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindClass();
                        BindBranch();
                        BindSection();
                        BindTeacher();
                    }
                    else
                    {
                        // Without the view right, only the denial popup is shown and none of the
                        // lists are filled.
                        lblContentMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // Passing true ends the request here so no postback handlers run without a user.
            Response.Redirect("~/Login.aspx", true);
        }
    }

    /// <summary>
    /// Asks the shared procedure for the classes of the selected branch and puts a "Select"
    /// placeholder with ID 0 at the top of the returned table.
    /// </summary>
    private void BindClass()
    {
        try
        {
            SmsServicesClient service = new SmsServicesClient();
            Hashtable ht = new Hashtable();

            System.Data.DataTable dt = new System.Data.DataTable();


            // Identity picks the operation inside the stored procedure; every query on this page
            // except Delete uses this same procedure name.
            ht.Add("Identity", "mstBindClassReg");
            ht.Add("BranchID", ddlBranchID.SelectedValue);
            dt = service.GetTable("USP_mstAssignClassTeacher", ht);

            // NewRow takes the returned table's schema, so the result must have Class and ID
            // columns or these assignments throw into the catch.
            DataRow dr = dt.NewRow();
            dr["Class"] = "Select";
            dr["ID"] = "0";
            // Inserting at index 0 puts the placeholder ahead of the service rows, so row 0 always
            // reads "Select" with ID "0".
            dt.Rows.InsertAt(dr, 0);
          
            service = null;
            ht = null;
            dt = null;
        }

        catch (Exception ex)
        {
            // A failure only puts its message in lblMessage; page loading carries on.
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Same pattern as BindClass for sections, but it also passes TableName and puts the
    /// placeholder text in FullName.
    /// </summary>
    private void BindSection()
    {
        try
        {
            SmsServicesClient service = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "mstBindSection");
            ht.Add("TableName", "Section");
            ht.Add("BranchID", ddlBranchID.SelectedValue);
         

            dt = service.GetTable("USP_mstAssignClassTeacher", ht);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
          
            service = null;
            ht = null;
            dt = null;
        }

        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Same pattern for teachers; the placeholder goes in EmpFullName, so the result must carry
    /// that column.
    /// </summary>
    private void BindTeacher()
    {
        try
        {
            SmsServicesClient service = new SmsServicesClient();
            Hashtable ht = new Hashtable();

            System.Data.DataTable dt = new System.Data.DataTable();


             ht.Add("Identity", "BindTeacher");
            ht.Add("BranchID", ddlBranchID.SelectedValue);
           
            dt = service.GetTable("USP_mstAssignClassTeacher", ht);

            DataRow dr = dt.NewRow();
            dr["EmpFullName"] = "Select";
            dr["ID"] = "0";
            dt.Rows.InsertAt(dr, 0);
           
            service = null;
            ht = null;
            dt = null;
        }

        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
  


    /// <summary>
    /// Looks up the current user's rights for the menu "Late Fee Month" by passing the session
    /// UserName and Password to the login procedure, then copies the five flags into view state as
    /// strings.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient service = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();

            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Late Fee Month");
            dt = service.GetTable("USP_login", ht);

            // Only the first row is read; no row means the user has no entry for this menu and so
            // gets no rights.
            if (dt.Rows.Count > 0)
            {
                // Flags are stored through ToString, and callers compare them with the exact text
                // "True"; a bit column gives "True" or "False", while a value such as "1" counts
                // as denied.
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
            service = null;
            ht = null;
            dt = null;
        }
        catch (Exception e)
        {
            // On a failure every right is set to "False" so the UVIEW check in Page_Load still
            // finds a value.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            ShowMessage(e.Message);
        }
    }
    /// <summary>
    /// Fills the branch drop-down, showing FullName and posting ID. Unlike the other binds it adds
    /// no placeholder, so a real branch is selected by default.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            SmsServicesClient service = new SmsServicesClient();
            Hashtable ht = new Hashtable();

            System.Data.DataTable dt = new System.Data.DataTable();
           
            ht.Add("Identity", "BindBranch");
            dt = service.GetTable("USP_mstAssignClassTeacher", ht);

            ddlBranchID.DataSource = dt;
            ddlBranchID.DataTextField = "FullName";
            ddlBranchID.DataValueField = "ID";
            ddlBranchID.DataBind();
            service = null;
            ht = null;
            dt = null;
        }

        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
 
    /// <summary>
    /// Runs on postback when the branch changes and re-queries sections, teachers and classes for
    /// the new SelectedValue.
    /// </summary>
    protected void ddlBranchID_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindSection();
        BindTeacher();
        BindClass();
    }

    /// <summary>
    /// Sends the session financial year and the selected branch to the procedure's Update
    /// operation, then shows a success or failure popup based on the affected-row count.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Shown first because Clear and the Edites command hide the label.
        lblMessage.Style.Add("display", "block");
        try
        {

            // The action is chosen by the button caption, and each one also needs its own right.
            // Any other caption falls through to the permission denied message.
            if (btnSave.Text == "Assign" && ViewState["UADD"].ToString() == "True")
            {
             
                SmsServicesClient service = new SmsServicesClient();
                Hashtable ht = new Hashtable();

                // FY comes from the session, not from any control on this page.
                ht.Add("FY", Session["FY"]);
              
                ht.Add("BranchID",ddlBranchID.SelectedValue );
                ht.Add("Identity", "Update");

                // Any result above 0 counts as success; 0 or a negative value shows the failure
                // popup.
                int result = service.GetExecuteQuery("USP_mstAssignClassTeacher", ht);

                if (result > 0)
                {
                    lblMessage.Text = "<div class='overlay2'><div id='fadeandscale' class='well'><h4>Assign Class Successfully</h4><button class='popupclose2 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                }
                else
                {
                    lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Assign Class Not Successfully</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                service = null;
                ht = null;
              
            }
            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                lblMessage.Style.Add("display", "block");
                SmsServicesClient service = new SmsServicesClient();
                Hashtable ht = new Hashtable();

                ht.Add("FY", Session["FY"]);
               
                ht.Add("BranchID",  ddlBranchID.SelectedValue);
                ht.Add("Identity", "Update");

                int result = service.GetExecuteQuery("USP_mstAssignClassTeacher", ht);

                if (result > 0)
                {
                    lblMessage.Text = "<div class='overlay2'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose2 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    // After a successful update the caption returns to "Assign".
                    btnSave.Text = "Assign";
                    // Re-enables the branch list that GetData locked for editing.
                    ddlBranchID.Enabled = true;

                }
                else
                {
                    lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated Successfully</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                service = null;
                ht = null;
                
            }
            else
            {
                // Reached when the caption is unexpected or the user lacks the right that goes
                // with it.
                lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            // Service exceptions appear as a browser alert instead of in the label.
            ShowMessage(ex.Message);
        }
    }



    /// <summary>
    /// Handles grid commands: "Edites" loads a record into the form, and "Deletes" removes one if
    /// the user has the delete right. The argument must parse as an int, or Convert.ToInt32 throws
    /// here, outside any catch.
    /// </summary>
    protected void grdLateFesMonth_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edites")
        {
            string id = e.CommandArgument.ToString();
            ViewState["ID"] = id;
            GetData(Convert.ToInt32(id));
            // Any earlier message is cleared and hidden while a record is being edited.
            lblMessage.Text = string.Empty;
            lblMessage.Style.Add("display", "none");
        }
        if (e.CommandName == "Deletes")
        {
            lblMessage.Style.Add("display", "block");
            // Only delete is checked here; Edites has no check of its own, and the later save
            // checks UEDIT instead.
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
    /// Loads one record by ID, selects its branch and switches the form to update mode; if no row
    /// comes back, the form stays unchanged.
    /// </summary>
    public void GetData(int ID)
    {
        try
        {
            SmsServicesClient service = new SmsServicesClient();
            Hashtable ht = new Hashtable();

            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("ID", ID);
            ht.Add("Identity", "GetData");
            dt = service.GetTable("USP_mstAssignClassTeacher", ht);

            if (dt.Rows.Count > 0)
            {
                // If the branch is not among the list's items, setting SelectedValue throws and
                // the catch shows the message instead.
                ddlBranchID.SelectedValue = dt.Rows[0]["BranchID"].ToString();

                // The "Update" caption routes the next save through the UEDIT branch of
                // btnSave_Click.
                btnSave.Text = "Update";
                ddlBranchID.Enabled = false;


            }
            service = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {

            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Deletes by ID through USP_mstFeeLateChargeMonth, not the procedure used elsewhere, and
    /// reports success when at least one row is affected.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {

            SmsServicesClient service = new SmsServicesClient();
            Hashtable ht = new Hashtable();

            ht.Add("ID", ID);
            ht.Add("Identity", "Delete");

            int result = service.GetExecuteQuery("USP_mstFeeLateChargeMonth", ht);

            if (result > 0)
            {
                lblMessage.Text = "<div class='overlay2'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose2 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
            else
            {
                lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted.</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }

            service = null;
            ht = null;

        }
        catch (Exception ex)
        {
            // Only this catch colors the label red; the popup messages carry their own styling.
            lblMessage.ForeColor = Color.Red;
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Empties and hides the message label; callers must set display back to block before writing a
    /// new message.
    /// </summary>
    private void Clear()
    {
        lblMessage.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
    }
    /// <summary>
    /// Clears the message and returns the caption to "Assign"; it leaves the branch list enabled or
    /// disabled as GetData left it.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
        lblMessage.Style.Add("display", "none");
        // The caption returns to "Assign", the add branch in btnSave_Click.
        btnSave.Text = "Assign";
    }


    /// <summary>
    /// Shows msg as a browser alert once the page renders. JavaScriptStringEncode escapes quotes
    /// and line breaks so the message cannot break out of the string literal. Because the key
    /// "Confirmation" is fixed, only the first such script registered in a response runs.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string script = @"alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", script, true);
    }
}
