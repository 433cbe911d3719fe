/*
 * Runs a payroll pay-structure page where signed-in users list, add, edit and delete pay-head
 * equations per employee. Every data access goes through a new SmsServicesClient call: a Hashtable
 * of parameters, with an "Identity" key choosing the operation, is passed to a named stored
 * procedure, and the returned table or dataset is bound to a dropdown or grid. Permission flags,
 * the current page number, the record count and the record being edited live in ViewState as
 * strings, so they survive postbacks between the list, the popup form and the paging buttons. The
 * Save button's text ("Save" or "Update") is the only thing that decides whether a save inserts or
 * updates. Before each save, SetBrackets turns the typed equation into a bracketed copy that is
 * stored next to it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebService;
using System.Collections;
using System.Data;

public partial class Payroll_PayHead : System.Web.UI.Page
{
    #region "Variables"
    /// <summary>
    /// One-character operator and bracket strings; SetBrackets compares each equation character,
    /// turned into a string, against this array to find where to split the terms.
    /// </summary>
    private string[] Bsymbols = { "/", "*", "-", "+", ")", "(" };
    private string txforequation = "0";
    /// <summary>
    /// Filled by GetHeadType from the selected pay head and read by
    /// DDLPayCode_SelectedIndexChanged; as an instance field it starts empty on every request and
    /// is never kept across postbacks.
    /// </summary>
    private string HeadType = string.Empty;
    #endregion
    #region "Page Event"
    protected void Page_Load(object sender, EventArgs e)
    {
        // Requests without a UserID in session go to the login page; the true argument ends the
        // response there, so nothing below runs.
        if (Session["UserID"] != null)   //if session is not null 
        {
            if (!this.IsPostBack)
            {
                // Paging starts at page 1; GridBind reads this value whenever no page number is
                // typed.
                ViewState["PageNumber"] = 1;
                // Admins get every flag set to "True" without a lookup. Users of any type other
                // than ADMIN or USER get no flags and no data binding here.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN") //if session user is admin
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // BindBranch runs first because GridBind converts the branch dropdown's
                    // selected value to an int, and BindPayGroup filters by that branch.
                    BindBranch();
                    GridBind();
                    BindPayGroup();
                    BindPayHead();
                    Gridviewbind();
                    BindEmpName();
                    
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER") //if session user is normal user
                {
                    // Fills the five ViewState flags; UVIEW must be set before the check on the
                    // next line reads it.
                    CheckPermission(); //To Check Permission in the Form

                    if (ViewState["UVIEW"].ToString() == "True") //if user can view the form
                    {
                        AllContent.Visible = true;
                        BindBranch();
                        GridBind();
                        BindPayGroup();
                        BindPayHead();
                        Gridviewbind();
                        BindEmpName();
                        
                    }
                    else //if user can,t able to view the form
                    {
                        // The message is raw HTML that the page renders as an overlay with a close
                        // button; AllContent keeps its markup visibility, so the form stays as
                        // declared.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>" + "Permission Denied...You can\'t see the Page!" + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else //if session is null
        {
            Response.Redirect("~/Login.aspx", true);
        }

    }

    #endregion
    #region "Privileges Function"

    /// <summary>
    /// this function check all permission(eg. Add,Edit,loadData) 
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            // Asks USP_login for this user's rights on the "Pay Structure" menu, sending the
            // session credentials along with the menu name.
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            System.Collections.Hashtable DDO = new System.Collections.Hashtable();
            System.Data.DataTable objData = new System.Data.DataTable();
            DDO.Add("Identity", "CheckPermission");
            DDO.Add("UserName", Session["UserName"]);
            DDO.Add("Password", Session["Password"]);
            DDO.Add("MenuName", "Pay Structure");
            objData = objService.GetTable("USP_login", DDO);
            if (objData.Rows.Count > 0)
            {
                // Only the first returned row counts. The values are stored as text, and later
                // checks compare them to the exact string "True", so any other spelling means
                // denied.
                ViewState["UADD"] = objData.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = objData.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = objData.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = objData.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = objData.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                // When no row comes back, every right is turned off, including view, so Page_Load
                // shows the permission-denied message.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            objService = null;
            DDO = null;
            objData = null;
            return;
        }
        catch (Exception err)
        {
            // A failed lookup also denies everything and shows the exception text in lblmessage.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";

            lblmessage.Text = err.Message;
            return;
        }
    }

    #endregion
    #region "BindList Function"
    /// <summary>
    /// this function Bind the Bind Employee
    /// </summary>
    private void BindEmpName()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            System.Collections.Hashtable DDO = new System.Collections.Hashtable();
            System.Data.DataTable objData = new System.Data.DataTable();
            DDO.Add("Identity", "BindEmpName");
            // The result must include EmpFullName and ID columns, because the placeholder row
            // below writes to both.
            objData = objService.GetTable("USP_mstPayStructure", DDO);
            // A "Select" row with ID "0" is put at index 0, so the first item in the list never
            // stands for a real employee.
            System.Data.DataRow newRow = objData.NewRow();
            newRow["EmpFullName"] = "Select";
            newRow["ID"] = "0";
            objData.Rows.InsertAt(newRow, 0);
            ddlEmployee.DataSource = objData;
            ddlEmployee.DataTextField = "EmpFullName";
            ddlEmployee.DataValueField = "ID";
            ddlEmployee.DataBind();
            objService = null;
            DDO = null;
            objData = null;
        }
        catch (Exception)
        {
        }
    }



    #endregion
    #region "BindGrid Function"

    /// <summary>
    /// this function Bind the GridView
    /// </summary>
    private void GridBind()
    {
        WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
        Hashtable DDO = new Hashtable();
        DataTable dt = new DataTable();
        DataSet objData = new DataSet();
        DDO.Add("Identity", "GridBind");
        // Filters sent to the procedure: Type 0, the selected pay group as "search", the trimmed
        // search box as "search1", and the branch ID as an int.
        DDO.Add("Type", 0);
        DDO.Add("search", ddlPayGroup.SelectedValue);
        DDO.Add("search1", TxtSearch.Text.Trim());
        DDO.Add("Branchid", Convert.ToInt32(ddlBranchID.SelectedValue));
        int typedPage;
        // A typed page number wins over ViewState only if it parses as an int and is not "0". For
        // example, "3" sends page 3, while "", "0" or "abc" fall back to ViewState["PageNumber"].
        if(txtPageNo.Text!=null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
             DDO.Add("PageNumber", typedPage);
        }
        else
        {
             DDO.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }
        objData = objService.GetDataset("USP_mstPayStructure", DDO);
        // Table 0 holds the page rows, and its first row's "count" column holds the total record
        // count, which the Next and Go buttons use for paging. Table 1's first row supplies the
        // EquationAmount total.
        if (objData.Tables[0].Rows.Count > 0)
        {
            GridView1.DataSource = objData.Tables[0];
            GridView1.DataBind();
            lblRecordCount.Text = objData.Tables[0].Rows[0]["count"].ToString();
            ViewState["CountRecord"] = objData.Tables[0].Rows[0]["count"];
            lblTotalSalary.Text = objData.Tables[1].Rows[0]["EquationAmount"].ToString();
        }
        else
        {
            // With no rows the grid is emptied and the count set to 0, but lblTotalSalary keeps
            // the text it already had.
            GridView1.DataSource = null;
            GridView1.DataBind();
            lblRecordCount.Text = "0";
            ViewState["CountRecord"] = 0;

            
        }

    }
    /// <summary>
    /// this function  Bind all the pay group
    /// </summary>
    private void BindPayGroup()
    {
        WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
        System.Collections.Hashtable DDO = new System.Collections.Hashtable();
        System.Data.DataTable objData = new System.Data.DataTable();
        // Calls the same Identity as BindEmpName, narrowed by Branchid, so the rows come back with
        // EmpFullName/ID columns and are used here as pay-group entries.
        DDO.Add("Identity", "BindEmpName");
        DDO.Add("Branchid", ddlBranchID.SelectedValue);
        objData = objService.GetTable("USP_mstPayStructure", DDO);
        System.Data.DataRow newRow = objData.NewRow();
        newRow["EmpFullName"] = "Select";
        newRow["ID"] = "0";
        objData.Rows.InsertAt(newRow, 0);
        // The same table, with its "Select"/0 placeholder, feeds both the filter list above the
        // grid (ddlPayGroup) and the list in the edit popup (ddlPayGroups).
        ddlPayGroup.DataSource = objData;
        ddlPayGroup.DataTextField = "EmpFullName";
        ddlPayGroup.DataValueField = "ID";
        ddlPayGroup.DataBind();

        ddlPayGroups.DataSource = objData;
        ddlPayGroups.DataTextField = "EmpFullName";
        ddlPayGroups.DataValueField = "ID";
        ddlPayGroups.DataBind();

        objService = null;
        DDO = null;
        objData = null;
    }
    /// <summary>
    /// this function Bind the PayHeads
    /// </summary>
    private void BindPayHead()
    {
        WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
        System.Collections.Hashtable DDO = new System.Collections.Hashtable();
        System.Data.DataTable objData = new System.Data.DataTable();
        // Lists the pay heads for the currently selected employee; with the placeholder employee
        // selected, "0" is sent as EmpID.
        DDO.Add("Identity", "BindPayHead");
        DDO.Add("EmpID", ddlEmployee.SelectedValue);
        objData = objService.GetTable("USP_mstPayStructure", DDO);
        // Same placeholder pattern as the employee list: "Select" with ID "0" at the top, shown
        // through the PayDesc column.
        System.Data.DataRow newRow = objData.NewRow();
        newRow["PayDesc"] = "Select";
        newRow["ID"] = "0";
        objData.Rows.InsertAt(newRow, 0);
        DDLPayCode.DataSource = objData;
        DDLPayCode.DataTextField = "PayDesc";
        DDLPayCode.DataValueField = "ID";
        DDLPayCode.DataBind();
        objService = null;
        DDO = null;
        objData = null;
    }
    /// <summary>
    /// this function Gridviewbind
    /// </summary>
    private void Gridviewbind()
    {
        WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
        System.Collections.Hashtable DDO = new System.Collections.Hashtable();
        System.Data.DataSet objData = new System.Data.DataSet();
        // Sends the selected employee and pay head to USP_MstPayHeads. Table 1 holds the rows for
        // Gview, and Table 0's first row holds the PayCode formula text.
        DDO.Add("Identity", "Gridviewbindnew");
        DDO.Add("Empid", ddlEmployee.SelectedValue);
        DDO.Add("PayHeadID",DDLPayCode.SelectedValue);
        objData = objService.GetDataset("USP_MstPayHeads", DDO);
        if (objData.Tables[1].Rows.Count > 0)
        {
            Gview.DataSource = objData.Tables[1];
            // The first Gview column is hidden on both paths, so it stays hidden whether or not
            // rows come back.
            Gview.Columns[0].Visible = false;
            Gview.DataBind();
            if(objData.Tables[0].Rows.Count > 0)
            {
                // TxtServerFormula changes only when both tables have rows; otherwise it keeps its
                // earlier text.
                TxtServerFormula.Text = objData.Tables[0].Rows[0]["PayCode"].ToString();
            }
         
        }
        else
        {
            Gview.DataSource = null;
            Gview.Columns[0].Visible = false;
            Gview.DataBind();
        }

        objService = null;
        DDO = null;
        objData = null;
    }
    #endregion
    #region "Action Event"
    /// <summary>
    /// this event action is done when GridView Load data
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // The command argument carries the record ID for both "Edits" and "Deletes".
        if (e.CommandName == "Edits") //on edit btn Command
        {
            lblContentMessage.Style.Add("display", "none"); //hide active and close btn
            lblmessage.Style.Add("display", "none"); //hide active and close btn
            lblmsg.Style.Add("display", "none"); //hide active and close btn
            string ID1 = e.CommandArgument.ToString(); //ID
            // The pay group and pay head lists are locked while editing, so Update sends the same
            // keys the record was loaded with; Clear unlocks them.
            ddlPayGroups.Enabled = false; //dissable pay group when editing it
            DDLPayCode.Enabled = false;
            // The ID is stored for the postback, but Update takes the key from lblID, which
            // GetData fills.
            ViewState["ID"] = ID1;
            GetData(Convert.ToInt32(ID1)); //to get the data on basis of ID
            light.Style.Add("display", "block"); //Show the popup with edit form
            fade.Style.Add("display", "block");
        }
        //logic to show the delete button and its task
        if (e.CommandName == "Deletes")
        {
            lblmessage.Style.Add("display", "block");

            // Deleting checks the UDELETE flag at click time, and the grid is rebound afterwards
            // so the removed row disappears.
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID2 = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID2));
                GridBind();
            }
            else
            {

                lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }

    /// <summary>
    /// Handles the individual-view grid the same way GridView1_RowCommand does, except that after a
    /// delete only the message is shown and no grid is rebound.
    /// </summary>
    protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits") //on edit btn Command
        {
            lblContentMessage.Style.Add("display", "none"); //hide active and close btn
            lblmessage.Style.Add("display", "none"); //hide active and close btn
            lblmsg.Style.Add("display", "none"); //hide active and close btn
            string ID1 = e.CommandArgument.ToString(); //ID
            ddlPayGroups.Enabled = false; //dissable pay group when editing it
            DDLPayCode.Enabled = false;
            ViewState["ID"] = ID1;
            GetData(Convert.ToInt32(ID1)); //to get the data on basis of ID
            light.Style.Add("display", "block"); //Show the popup with edit form
            fade.Style.Add("display", "block");
        }
        //logic to show the delete button and its task
        if (e.CommandName == "Deletes")
        {
            lblmessage.Style.Add("display", "block");

            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID2 = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID2));
            }
            else
            {

                lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// this function is used to get the data of a record for editing
    /// </summary>
    /// <param name="ID"></param>
    private void GetData(int ID)
    {
        WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
        System.Collections.Hashtable DDO = new System.Collections.Hashtable();
        System.Data.DataTable objData = new System.Data.DataTable();
        DDO.Add("ID", ID);
        DDO.Add("Identity", "GetEmployeePayHeadData");
        // Loads one pay-structure record by ID; when no row comes back, the form and the button
        // text stay unchanged.
        objData = objService.GetTable("USP_mstPayStructure", DDO);
        if (objData.Rows.Count > 0)
        {
            ddlEmployee.Enabled = false;
            // The employee is selected first so that BindPayHead loads that employee's pay heads
            // before the stored PayHeadID is selected in DDLPayCode.
            ddlEmployee.SelectedValue = objData.Rows[0]["EmpID"].ToString();
            BindPayHead();
            Txtcalender.Text = objData.Rows[0]["EffectiveDate"].ToString();
            DDLPayCode.SelectedValue = objData.Rows[0]["PayHeadID"].ToString();
            // GetHeadType enables or disables the equation box for the head type and blanks it, so
            // the saved equation has to be written after this call or it would be wiped.
            GetHeadType();
            TxtPayEquation.Text = objData.Rows[0]["PayEquation"].ToString();
            lblID.Text = objData.Rows[0]["ID"].ToString();
            ddlInclude.SelectedValue = objData.Rows[0]["Active"].ToString();
            // Both branches do the same thing: the employee list is shown and reselected whichever
            // radio button is checked.
            if (rbCommon.Checked == true)
            {
                ddlEmployee.Visible = true;
                lblEmpName.Visible = true;
                ddlEmployee.SelectedValue = objData.Rows[0]["EmpID"].ToString();

            }
            else
            {
                ddlEmployee.Visible = true;
                lblEmpName.Visible = true;
                ddlEmployee.SelectedValue = objData.Rows[0]["EmpID"].ToString();
            }
            //updation
            Gridviewbind();
            
            
            // Switching the button text to "Update" is what sends the next btnSave_Click down the
            // update path.
            btnSave.Text = "Update";
        }

        objService = null;
        DDO = null;
        objData = null;
    }
    /// <summary>
    /// to bind branch
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable DDO = new Hashtable();
            System.Data.DataTable objData = new System.Data.DataTable();
            DDO.Add("Identity", "BindBranch");
            // Branches are limited by the logged-in user ID and the financial year held in
            // session.
            DDO.Add("UserID", Session["Userid"].ToString()); //Logined By
            DDO.Add("FY", Session["FY"].ToString());

            objData = objService.GetTable("Usp_MasterBindData", DDO);
            // No placeholder row is added, so the first branch is selected by default and GridBind
            // always gets a numeric branch ID as long as at least one branch comes back.
            ddlBranchID.DataTextField = "ShortCode";
            ddlBranchID.DataValueField = "ID";
            ddlBranchID.DataSource = objData;
            ddlBranchID.DataBind();
            objService = null;
            DDO = null;
            objData = null;
        }
        catch (Exception err)
        {

            lblmessage.Text = err.Message;
            return;
        }
    }
    #endregion
    #region "Button Event"

    private void Delete(int ID)
    {
        WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
        System.Collections.Hashtable DDO = new System.Collections.Hashtable();
        DDO.Add("Identity", "Delete");
        DDO.Add("ID", ID);
        // The procedure's int result is read as success when greater than zero; the outcome is
        // only shown as a message in lblmessage.
        int j = objService.GetExecuteQuery("USP_mstPayStructure", DDO);
        if (j > 0)
        {
            lblmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>" + "Record Deleted Successfully" + "</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + "Record Can Not Be Deleted!" + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// if button text is save then its add the new record to database
    /// else if btn text is "update" existing data will b updated
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "block"); //msg for success and failure of db
        // SetBrackets must run before the insert because the bracketed text it writes into
        // txtforequation is sent as TxtForEquation. Percent signs become "/100" first, so
        // "BASIC*10%" becomes "BASIC*10/100".
        SetBrackets(TxtPayEquation.Text.Replace("%", "/100"));
        // The mode is picked from the button text: "Save" inserts, and anything else (GetData sets
        // "Update") updates.
        if (btnSave.Text == "Save") //when button is save
        {
            if (ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
                System.Collections.Hashtable DDO = new System.Collections.Hashtable();
                // New records are always sent with PayGroupID "0"; only Update sends the selected
                // pay group.
                DDO.Add("PayGroupID", "0"); //if already value is "0"
                DDO.Add("EffectiveDate", Txtcalender.Text);
                DDO.Add("PayHeadID", DDLPayCode.SelectedValue);
                DDO.Add("PayEquation", TxtPayEquation.Text.Replace("%", "/100"));
                DDO.Add("Active", ddlInclude.SelectedValue);
                DDO.Add("TxtForEquation", txtforequation.Text.Replace("%", "/100"));
                // Both branches send the selected employee, so the radio buttons do not change the
                // insert.
                if (rbCommon.Checked == true)
                {
                    DDO.Add("EmpID", ddlEmployee.SelectedValue);

                }
                else
                {
                    DDO.Add("EmpID", ddlEmployee.SelectedValue);

                }
                DDO.Add("Identity", "Insert");
                int j = objService.GetExecuteQuery("USP_mstPayStructure", DDO);
                if (j > 0)
                {
                    // After a successful insert, the pay heads are reloaded for the same employee,
                    // the equation is cleared and the grid is refreshed, while the popup stays
                    // open for another entry.
                    BindPayHead();
                    TxtPayEquation.Text = "";
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>" + "Record Saved Successfully" + "</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    GridBind();
                }
                else
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + "Record Not Saved!" + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }

            else
            {

                lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + "Permission Denied..." + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        else
        {
            if (ViewState["UEDIT"].ToString() == "True")
            {
                Update();
            }
            else
            {

                lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + "Permission Denied..." + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// if button text "update" existing data will b updated in DB
    /// </summary>
    private void Update()
    {
        WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
        System.Collections.Hashtable DDO = new System.Collections.Hashtable();
        // The key comes from lblID, which GetData fills, so Update works only after a record has
        // been loaded for editing.
        DDO.Add("ID", lblID.Text);
        DDO.Add("PayGroupID", ddlPayGroups.SelectedValue);
        DDO.Add("EffectiveDate", Txtcalender.Text);
        DDO.Add("PayHeadID", DDLPayCode.SelectedValue);
        // The same "%" to "/100" conversion as the insert. TxtForEquation holds whatever
        // SetBrackets wrote at the start of btnSave_Click.
        DDO.Add("PayEquation", TxtPayEquation.Text.Replace("%", "/100"));
        DDO.Add("Active", ddlInclude.SelectedValue);
        DDO.Add("TxtForEquation", txtforequation.Text.Replace("%", "/100"));
        DDO.Add("EmpID", ddlEmployee.SelectedValue);
        DDO.Add("Identity", "Update");
        int j = objService.GetExecuteQuery("USP_mstPayStructure", DDO);
        if (j > 0)
        {
            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>" + "Record Updated Successfully" + "</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            GridBind();
        }
        else
        {

            lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>" + "Record Not Updated !" + "</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// reset all the fields
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
    }
    /// <summary>
    /// Clear all the fields
    /// </summary>
    private void Clear()
    {
        // The literal "01" in the format string fixes the day, so the default is always the first
        // of the current month and year; "/" is output as the current culture's date separator.
        Txtcalender.Text =DateTime.Now.ToString("01/MM/yyyy");
        // A SelectedIndex of -1 drops the selections. The button goes back to "Save" and the
        // locked lists are unlocked, so the next save inserts.
        ddlPayGroups.SelectedIndex = -1;
        DDLPayCode.SelectedIndex = -1;
        // The equation resets to "0", not to an empty string.
        TxtPayEquation.Text = "0";
        ddlInclude.SelectedIndex = -1;
        lblmsg.Text = string.Empty;
        lblmessage.Text = string.Empty;
        btnSave.Text = "Save";
        ddlPayGroups.Enabled = true;
        DDLPayCode.Enabled = true;
        ddlEmployee.SelectedIndex = -1;
    }

    /// <summary>
    /// Builds a bracketed copy of the equation. Every operator or bracket character after the first
    /// gets a ")" before it and a "(" after it, the first one only a "(" after it, and a final ")"
    /// closes the last term. Empty pairs "()" are then removed.
    /// </summary>
    private void SetBrackets(string v)
    {
        string result = string.Empty;
        int customBracket = 0;
        char[] Calarr = v.ToCharArray();
        foreach (char ch in Calarr)
        {
            // Characters outside Bsymbols, such as letters, digits, spaces and "%", are copied
            // unchanged.
            if (!Bsymbols.Contains(ch.ToString()))
            {
                result = result + ch;
            }

            else
                if (customBracket < 2)
                    {
                        if (customBracket == 1)
                        {
                            result = result + ")";
                        }


                        // Example with "BASIC*10/100": '*' is the first symbol, giving "BASIC*("
                        // and customBracket 2; '/' then gives "BASIC*(10)/(" and customBracket 1.
                        result = result + ch + "(";
                        customBracket = 2;
                    }

                else
                    {
                        result = result + ")" + ch;
                        if (customBracket == 2)
                        {
                            result = result + "(";
                        }

                        customBracket = 1;
                    }
        }
        // Any symbol leaves a bracket open, so one ")" is appended. The example ends as
        // "BASIC*(10)/(100)".
        if (customBracket == 2 || customBracket == 1)
        {

            result = result + ")";
        }
        // Removing "()" cleans up brackets around nothing. Example "(a+b)": the raw result
        // "((a)+(b))()" becomes "((a)+(b))".
        txtforequation.Text = result.Replace("()", "");
    }



    #endregion
    #region "Function"
    /// <summary>
    /// if add button  is clicked this function is use to display the popup screen for blank form
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnADD_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblmessage.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
        // Opens the popup only with the UADD flag. The employee list is re-enabled because editing
        // locks it, and the date is reset to the first of the month.
        if (ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            ddlEmployee.Enabled = true;
            Txtcalender.Text = DateTime.Now.ToString("01/MM/yyyy");
            if (rbCommon.Checked == true)
            {
                lblEmpName.Visible = true;
                ddlEmployee.Visible = true;
            }
            else
            {
                lblEmpName.Visible = true;
                ddlEmployee.Visible = true;
            }
        }
        else
        {

            // Shown when add rights are missing; this message goes to lblmessage, not lblmsg.
            lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// To hide the popup for add and edit data 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
        lblmessage.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
        // Closing the popup also resets the form and the Save/Update mode, so a half-edited record
        // does not carry over into the next Add.
        Clear(); //clear all the fields
    }
    /// <summary>
    /// Bind the Gridview when dropdown is change
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlPayGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        // A new filter always restarts at page 1, and any typed page number is cleared so GridBind
        // takes ViewState's page.
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblContentMessage.Style.Add("display", "none");
        lblmessage.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
        GridView1.Visible = true;
        GridView2.Visible = false;
        GridBind();
    }
    /// <summary>
    /// for pagination
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblmessage.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
        lblmsg.Text = string.Empty;

        try
        {
            txtPageNo.Text = string.Empty;
            // Page 1 is the floor: at page 1 nothing is decremented or rebound.
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                GridBind();
            }
        }
        catch (Exception err)
        {
            ShowMessage(err.Message);
        }
    }
    /// <summary>
    /// For Pagination
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblmessage.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
        lblmsg.Text = string.Empty;
        txtPageNo.Text = string.Empty;
        // Divides the total record count by the current page number, rounds up and advances only
        // when the result is above 10. Example with 35 records: page 1 gives 35, so it moves to
        // page 2; page 2 gives 18, so page 3; page 3 gives 12, so page 4; page 4 gives 9, so it
        // stays.
        var pageCount = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
        var cPage = Math.Ceiling(pageCount);
        if (cPage > 10)
        {
            ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
            GridBind();
        }
    }
    /// <summary>
    /// for pagination
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblmsg.Text = string.Empty;
        lblmessage.Style.Add("display", "block");
        int goPage;
        // Accepts only a positive or negative int other than "0"; blank or non-numeric text shows
        // the error overlay instead.
        if(txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out goPage))
        {
            // Assumes 10 rows per page. With 35 records, 3.5 rounds up to 4 pages, so page 4 is
            // loaded and page 5 is ignored without a message.
            var pageCount = Convert.ToDouble(ViewState["CountRecord"]) / 10;
            var cPage = Math.Ceiling(pageCount);
            if (cPage >= goPage)
            {
                ViewState["PageNumber"] = goPage;
                GridBind();
            }
        }
        else
        {
            lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
       
    }
    /// <summary>
    /// Display message as an alert
    /// </summary>
    /// <param name="msg"></param>
    private void ShowMessage(string msg)
    {
        // JavaScriptStringEncode escapes quotes and line breaks so that the message can sit inside
        // the single-quoted alert call.
        string cstext1 = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        // Registered under the fixed key "Confirmation", so the alert runs once when the page
        // finishes loading in the browser.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", cstext1, true);

    }

    /// <summary>
    /// cheked change then the grid view will gridbind
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void rbCommon_CheckedChanged(object sender, EventArgs e)
    {
        // The common view rebinds GridView1 and hides GridView2.
        GridBind();
        GridView1.Visible = true;
        GridView2.Visible = false;
        lblContentMessage.Style.Add("display", "none");
        lblmessage.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
    }
    /// <summary>
    /// cheked change then the grid view for Individual is shown
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void rbInd_CheckedChanged(object sender, EventArgs e)
    {
        // The individual view only swaps which grid is visible; neither grid is rebound here.
        GridView1.Visible = false;
        GridView2.Visible = true;
        lblContentMessage.Style.Add("display", "none");
        lblmessage.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
    }
    /// <summary>
    /// if search button is clicked then the function will call
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void BtnSearch_Click(object sender, ImageClickEventArgs e)
    {
        // A new search restarts at page 1 and clears any typed page number before the grid is
        // rebound.
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        GridBind();
        lblContentMessage.Style.Add("display", "none");
        lblmessage.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
    }

    /// <summary>
    /// on selected index change of branch
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlBranchID_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        // The pay-group lists are reloaded for the new branch before GridBind, so the grid filters
        // by a pay group from that branch.
        BindPayGroup();
        GridBind();
        lblContentMessage.Style.Add("display", "none");
        lblmessage.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
    }
    /// <summary>
    /// on selected index change of Employee this bind function will call
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlEmployee_SelectedIndexChanged(object sender, EventArgs e)
    {
        // BindPayHead must run before Gridviewbind so that DDLPayCode holds this employee's pay
        // heads when its selected value is sent.
        BindPayHead();
        Gridviewbind();
        lblContentMessage.Style.Add("display", "none");
        lblmessage.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
    }

    public void GetHeadType()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            System.Collections.Hashtable DDO = new System.Collections.Hashtable();
            System.Data.DataTable objData = new System.Data.DataTable();
            DDO.Add("Identity", "GetPayHeadType");
            DDO.Add("PayHeadID",DDLPayCode.SelectedValue);
            objData = objService.GetTable("USP_mstPayStructure", DDO);
            // Reads only the first row. An empty result throws here and lands in the catch, which
            // leaves HeadType and the equation controls unchanged.
            HeadType = objData.Rows[0]["HeadType"].ToString();
            // Head type "V" locks the equation box and enables btnEquation; any other type allows
            // typing and disables btnEquation. Both branches blank the equation.
            if(HeadType == "V")
            {
                TxtPayEquation.Enabled = false;
                TxtPayEquation.Text = "";
                btnEquation.Enabled = true;
            }
            else
            {
                TxtPayEquation.Enabled = true;
                TxtPayEquation.Text = "";
                btnEquation.Enabled = false;
            }
            objService = null;
            DDO = null;
            objData = null;
        }


        catch (Exception)
        {
            return;
        }
    }


    #endregion

    protected void DDLPayCode_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Gridviewbind runs first so the grid and TxtServerFormula match the newly chosen pay
        // head.
        Gridviewbind();
        GetHeadType();
        // Repeats GetHeadType's toggle using the HeadType it just set; if the lookup failed,
        // HeadType is still empty and the editable branch is taken.
        if (HeadType == "V")
        {
            TxtPayEquation.Enabled = false;
            TxtPayEquation.Text = "";
            btnEquation.Enabled = true;
        }
        else
        {
            TxtPayEquation.Enabled = true;
            TxtPayEquation.Text = "";
            btnEquation.Enabled = false;
        }
        lblContentMessage.Style.Add("display", "none");
        lblmessage.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
    }
}
