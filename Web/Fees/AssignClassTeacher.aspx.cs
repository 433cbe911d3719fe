/*
 * Code-behind for a page that assigns teachers to classes and sections, as class teacher and/or
 * in-charge, for the financial year held in session. It also lists existing assignments in a paged
 * grid. Most data calls go through the web service client to one stored procedure, with a
 * hashtable whose "Identity" key picks the operation; the permission lookup uses a separate login
 * procedure. The page has two sets of dropdowns. The lightbox entry form uses ddlBranchID,
 * ddlClass, ddlSection and ddlTeacher, while the grid filters use ddlbranch, ddlclassid,
 * ddlTeacherid and ddInchargeID, and each bind method feeds one set. Permission flags (UADD,
 * UEDIT, UDELETE, UPRINT, UVIEW) and the current page number live in ViewState between postbacks,
 * and button text doubles as the form's mode.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections;
using System.Drawing;

public partial class Fees_AssignClassTeacher : System.Web.UI.Page
{
    /// <summary>
    /// Setup runs only on the first request of a logged-in session; on postbacks the dropdown
    /// contents, grid and permission flags come back from ViewState. A UserType other than ADMIN or
    /// USER skips all binding and leaves AllContent at its markup default.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Start paging at page 1; BindgrdData falls back to this value whenever txtPageNo
                // is blank or "0".
                ViewState["PageNumber"] = 1;
                // Admins get all five flags set to the exact string "True" with no database
                // lookup; every later check compares against that string.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    light.Style.Add("display", "none");
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // BindBranch must come before the other binds, because class, section and
                    // teacher lists read the selected value of the branch dropdowns it fills.
                    BindBranch();
                    BindClass();
                    BindSection();
                    BindTeacher();
                    BindgrdData();
                    // The teacher and class filter lists are keyed by the filter branch ddlbranch,
                    // not by the entry form's ddlBranchID.
                    BindTeacherid();
                    BindClassid();
                    lblBranch.Visible = true;
                   
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission always leaves UVIEW set ("False" on no row or on error), so
                    // the ToString call below does not meet a null.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        BindClass();
                        BindBranch();
                        BindSection();
                        BindTeacher();
                        BindgrdData();
                        BindTeacherid();
                        BindClassid();
                        light.Style.Add("display", "none"); 
                    }
                    else
                    {
                        // The label text is raw HTML that renders a modal overlay with a close
                        // button; the page's content is not bound in this case.
                        lblContentMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else
        {
            // Passing true ends the response right after the redirect, so nothing below runs for
            // an anonymous request.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Fills the entry form's class list for the branch in ddlBranchID (Identity
    /// "mstBindClassReg"). A "Select" row with ID "0" is inserted at index 0, so it becomes the
    /// first and default item. The result must have "Class" and "ID" columns or the row indexer
    /// throws; errors go to lblMessage, and the dropdown keeps its previous items.
    /// </summary>
    private void BindClass()
    {
        try
        {
            WebService.SmsServicesClient objWebServices = new WebService.SmsServicesClient();
            Hashtable htclass = new Hashtable();
            DataTable dtclass = new DataTable();
            htclass.Add("Identity", "mstBindClassReg");
            htclass.Add("BranchID", ddlBranchID.SelectedValue);
            dtclass = objWebServices.GetTable("USP_mstAssignClassTeacher", htclass);
            // NewRow takes the schema of the returned table, so the placeholder matches the
            // service's column types.
            DataRow dr = dtclass.NewRow();
            dr["Class"] = "Select";
            dr["ID"] ="0";
            dtclass.Rows.InsertAt(dr, 0);
            ddlClass.DataSource = dtclass;
            ddlClass.DataTextField = "Class";
            ddlClass.DataValueField = "ID";
            ddlClass.DataBind();
            objWebServices = null;
            htclass = null;
            dtclass = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Runs the same class query as BindClass, but keyed by the filter branch ddlbranch, and fills
    /// the grid filter ddlclassid. Its "0" placeholder is what BindgrdData sends as ClassID when no
    /// class is picked.
    /// </summary>
    private void BindClassid()
    {
        try
        {
            WebService.SmsServicesClient objWebServices = new WebService.SmsServicesClient();
            Hashtable htclass = new Hashtable();
            DataTable dtclass = new DataTable();
            htclass.Add("Identity", "mstBindClassReg");
            htclass.Add("BranchID", ddlbranch.SelectedValue);
            dtclass = objWebServices.GetTable("USP_mstAssignClassTeacher", htclass);
            DataRow dr = dtclass.NewRow();
            dr["Class"] = "Select";
            dr["ID"] = "0";
            dtclass.Rows.InsertAt(dr, 0);
            ddlclassid.DataSource = dtclass;
            ddlclassid.DataTextField = "Class";
            ddlclassid.DataValueField = "ID";
            ddlclassid.DataBind();
            objWebServices = null;
            htclass = null;
            dtclass = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills the section list for the entry branch and the session's financial year (Identity
    /// "mstBindSection", TableName "Section"). The placeholder goes under the "FullName" text
    /// column with ID "0".
    /// </summary>
    private void BindSection()
    {
        try
        {
            WebService.SmsServicesClient objWebServices = new WebService.SmsServicesClient();
            Hashtable htsec = new Hashtable();
            DataTable dtsec = new DataTable();
            htsec.Add("Identity", "mstBindSection");
            htsec.Add("TableName", "Section");
            htsec.Add("FY", Session["FY"]);
            htsec.Add("BranchID", ddlBranchID.SelectedValue);
            dtsec = objWebServices.GetTable("USP_mstAssignClassTeacher", htsec);
            DataRow dr = dtsec.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = "0";
            dtsec.Rows.InsertAt(dr, 0);
            ddlSection.DataSource = dtsec;
            ddlSection.DataTextField = "FullName";
            ddlSection.DataValueField = "ID";
            ddlSection.DataBind();
            objWebServices = null;
            htsec = null;
            dtsec = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Fills the entry form's teacher list (Identity "BindTeacher") for ddlBranchID. The selected
    /// ID is sent as EmpID when saving.
    /// </summary>
    private void BindTeacher()
    {
        try
        {
            WebService.SmsServicesClient objWebServices = new WebService.SmsServicesClient();
            Hashtable htclass = new Hashtable();
            DataTable dtclass = new DataTable();
            htclass.Add("Identity", "BindTeacher");        
            htclass.Add("BranchID", ddlBranchID.SelectedValue);
            dtclass = objWebServices.GetTable("USP_mstAssignClassTeacher", htclass);
            DataRow dr = dtclass.NewRow();
            dr["EmpFullName"] = "Select";
            dr["ID"] = "0";
            dtclass.Rows.InsertAt(dr, 0);
            ddlTeacher.DataSource = dtclass;
            ddlTeacher.DataTextField = "EmpFullName";
            ddlTeacher.DataValueField = "ID";
            ddlTeacher.DataBind();
            objWebServices = null;
            htclass = null;
            dtclass = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Filter counterpart of BindTeacher, keyed by ddlbranch; its selection becomes EMPID in the
    /// grid query.
    /// </summary>
    private void BindTeacherid()
    {
        try
        {
            WebService.SmsServicesClient objWebServices = new WebService.SmsServicesClient();
            Hashtable htclass = new Hashtable();
            DataTable dtclass = new DataTable();
            htclass.Add("Identity", "BindTeacher");
            htclass.Add("BranchID", ddlbranch.SelectedValue);
            dtclass = objWebServices.GetTable("USP_mstAssignClassTeacher", htclass);
            DataRow dr = dtclass.NewRow();
            dr["EmpFullName"] = "Select";
            dr["ID"] = "0";
            dtclass.Rows.InsertAt(dr, 0);
            ddlTeacherid.DataSource = dtclass;
            ddlTeacherid.DataTextField = "EmpFullName";
            ddlTeacherid.DataValueField = "ID";
            ddlTeacherid.DataBind();
            objWebServices = null;
            htclass = null;
            dtclass = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Reads this user's rights for the "AssignClassTeacher" menu through USP_login, using the user
    /// name and password held in session. The first row's UADD to UVIEW columns are copied as
    /// strings. Checks elsewhere compare against exactly "True", so a value such as "true" or "1"
    /// counts as denied.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "AssignClassTeacher");
            dt = objService.GetTable("USP_login", ht);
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
                // No matching row means no rights at all for this page.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            objService = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // On any error every right is denied, and the message is shown as a browser alert.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Binds one result to both branch dropdowns, with no "Select" placeholder. After binding, each
    /// dropdown's selected value is its first branch, and the class, section and teacher binds rely
    /// on that value.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient objWebServices = new WebService.SmsServicesClient();
            Hashtable htclass = new Hashtable();
            DataTable dtclass = new DataTable();
            htclass.Add("Identity", "BindBranch");
            htclass.Add("FY", Session["FY"]);
            dtclass = objWebServices.GetTable("USP_mstAssignClassTeacher", htclass);
            ddlBranchID.DataSource = dtclass;
            ddlBranchID.DataTextField = "shortCode";
            ddlBranchID.DataValueField = "ID";
            ddlBranchID.DataBind();
            ddlbranch.DataSource = dtclass;
            ddlbranch.DataTextField = "shortCode";
            ddlbranch.DataValueField = "ID";
            ddlbranch.DataBind();
            objWebServices = null;
            htclass = null;
            dtclass = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Changing the entry branch rebinds section, teacher and class for the new branch, which
    /// resets those three to their "Select" rows. The grid rebind still uses the filter dropdowns,
    /// not this one.
    /// </summary>
    protected void ddlBranchID_SelectedIndexChanged(object sender, EventArgs e)
    {
        
        BindSection();
        BindTeacher();
        BindClass();
        BindgrdData();
     
    }
    /// <summary>
    /// Button text selects the mode: "Assign" for a new row, "Update" after GetData has loaded one.
    /// Each mode needs its own permission flag, and both send the same parameter set with Identity
    /// "Update". A positive affected-row count from GetExecuteQuery counts as success.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Made visible first so either the result overlay or the permission overlay can show.
        lblMessage.Style.Add("display", "block");
        try
        {        
        if (btnSave.Text == "Assign" && ViewState["UADD"].ToString() == "True")
        {
            WebService.SmsServicesClient objWebService = new WebService.SmsServicesClient();
            Hashtable htAdd = new Hashtable();
            htAdd.Add("FY", Session["FY"]);
            htAdd.Add("BranchID", ddlBranchID.SelectedValue);
            htAdd.Add("EmpID", ddlTeacher.SelectedValue);
            // ISCT and Isincharge come from fixed Yes/No dropdowns; clear() defaults them to "Yes"
            // and "No".
            htAdd.Add("ISCT", ddlclassTeacher.SelectedValue);
            htAdd.Add("ClassID", ddlClass.SelectedValue);
            htAdd.Add("SectionID", ddlSection.SelectedValue);
            htAdd.Add("Isincharge", ddlIncharge.SelectedValue);
            htAdd.Add("Identity", "Update");
            int Count = objWebService.GetExecuteQuery("USP_mstAssignClassTeacher", htAdd);
            if (Count > 0)
            {
                lblMessage.Text = "<div class='overlay2'><div id='fadeandscale' class='well'><h4>Assign Class Successfully</h4><button class='popupclose2 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                // Refresh the grid only on success so the new assignment appears.
                BindgrdData();
            }
            else
            {
                lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Assign Class Not Successfully</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            objWebService = null;
            htAdd = null;
        }
        else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
        {
            lblMessage.Style.Add("display", "block");
            WebService.SmsServicesClient objWebService = new WebService.SmsServicesClient();
            Hashtable htAdd = new Hashtable();
            htAdd.Add("FY", Session["FY"]);
            htAdd.Add("BranchID", ddlBranchID.SelectedValue);
            htAdd.Add("ISCT", ddlclassTeacher.SelectedValue);
            htAdd.Add("EmpID", ddlTeacher.SelectedValue);   
            htAdd.Add("ClassID", ddlClass.SelectedValue);
            htAdd.Add("SectionID", ddlSection.SelectedValue);
            htAdd.Add("Isincharge", ddlIncharge.SelectedValue);
            htAdd.Add("Identity", "Update");                     
            int Count = objWebService.GetExecuteQuery("USP_mstAssignClassTeacher", htAdd);
            if (Count > 0)
            {
                lblMessage.Text = "<div class='overlay2'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose2 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindgrdData();
                // On success the form returns to assign mode and unlocks the branch and teacher
                // lists that GetData locked. On failure they stay locked so the same record can be
                // retried.
                btnSave.Text = "Assign";
                ddlBranchID.Enabled = true;
                ddlTeacher.Enabled = true;
            }
            else
            {
                lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated Successfully</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            objWebService = null;
            htAdd = null;
        }
        else
        {
            lblMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        }
        catch(Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Dispatches grid row buttons by command name ("Edites", "DeletesIncharge",
    /// "DeletesclassSec"). CommandArgument holds the row ID and is parsed with Convert.ToInt32,
    /// which throws on non-numeric text; that exception is not caught here.
    /// </summary>
    protected void grdLateFesMonth_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
        // Opening a row for editing has no permission check; UEDIT is checked only when the form
        // is saved.
        if (e.CommandName == "Edites")
        {
            string ID = e.CommandArgument.ToString();
            ViewState["ID"] = ID;
            //for light box
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            // GetData fills the form and switches the save button to "Update".
            GetData(Convert.ToInt32(ID));
            lblMessage.Text = string.Empty;
            lblMessage.Style.Add("display", "none");
        }
        if (e.CommandName == "DeletesIncharge")
        {
            // Only the in-charge removal path stores the ID in ViewState; both delete paths check
            // UDELETE.
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                ViewState["ID"] = ID;
                lblContentMessage.Style.Add("display", "block");
                DeleteIncharge(Convert.ToInt32(ID));
                lblMessage.Text = string.Empty;
            }
            else
            {
                lblContentMessage.Style.Add("display", "block");
                lblContentMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        if (e.CommandName == "DeletesclassSec")
        {
            lblContentMessage.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblContentMessage.Style.Add("display", "block");
                lblContentMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Queries one page of assignments using the four filter dropdowns and the session's financial
    /// year. A typed page number wins over the ViewState one; for example, txtPageNo "3" sends 3,
    /// while blank or "0" sends ViewState["PageNumber"]. Non-numeric page text makes
    /// Convert.ToInt32 throw, which ends in an alert.
    /// </summary>
    private void BindgrdData()
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("FY", Session["FY"]);
            ht.Add("EMPID",ddlTeacherid.SelectedValue);                    
            ht.Add("BranchID", ddlbranch.SelectedValue);
            ht.Add("ClassID", ddlclassid.SelectedValue);
            ht.Add("Isincharge", ddInchargeID.SelectedValue);
            ht.Add("Identity", "GridBind");
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            dt = objService.GetTable("USP_mstAssignClassTeacher", ht);
            if (dt.Rows.Count > 0)
            {
                grdLateFesMonth.DataSource = dt;
                grdLateFesMonth.DataBind();
                // The total record count arrives as a "count" column on the result rows; it is
                // kept in ViewState["CountRecord"] for the paging buttons.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // Binding the empty table still clears old rows from the grid.
                grdLateFesMonth.DataSource = dt;
                grdLateFesMonth.DataBind();
                lblRecordCount.Text = "0";
                ViewState["Count"] = 0;
            }
            objService = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Loads one assignment by ID into the entry form. The order matters: the branch is selected
    /// before the teacher, section and class lists are rebound, and each list is bound before its
    /// SelectedValue is set. Setting a value missing from a filled list throws
    /// ArgumentOutOfRangeException, which lands in lblMessage. The teacher is selected from the
    /// row's "ID" column, while the record key is the ID parameter.
    /// </summary>
    public void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("ID", ID);
            ht.Add("Identity", "GetData");
            dt = objService.GetTable("USP_mstAssignClassTeacher", ht);
            if (dt.Rows.Count > 0)
            {
                
                ddlBranchID.SelectedValue = dt.Rows[0]["BranchID"].ToString(); 
                ddlclassTeacher.SelectedValue = dt.Rows[0]["Isct"].ToString();
                BindTeacher();
                BindSection();
                ddlTeacher.SelectedValue = dt.Rows[0]["ID"].ToString();
                BindClass();
                ddlClass.SelectedValue = dt.Rows[0]["ClassID"].ToString();
                ddlSection.SelectedValue = dt.Rows[0]["SectionID"].ToString();
                ddlIncharge.SelectedValue = dt.Rows[0]["IsIncharge"].ToString();
                btnSave.Text = "Update";
                // The branch and teacher are locked while in update mode, so the save goes out
                // with the same branch and teacher pair that was loaded.
                ddlBranchID.Enabled = false;
                ddlTeacher.Enabled = false;
            }
            objService = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Removes a class-section assignment by ID and financial year (Identity "DeleteClassSec"). The
    /// outcome shows in lblContentMessage, and only a success reloads the grid; exceptions show in
    /// red in lblMessage.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("ID", ID);
            ht.Add("FY", Session["FY"]);
            ht.Add("Identity", "DeleteClassSec");
            int Count = objService.GetExecuteQuery("USP_mstAssignClassTeacher", ht);
            if (Count > 0)
            {
                lblContentMessage.Text = "<div class='overlay2'><div id='fadeandscale' class='well'><h4>Class Teacher Removed Successfully</h4><button class='popupclose2 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindgrdData();
            }
            else
            {
                lblContentMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Class Teacher Not Removed Successfully</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            objService = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblMessage.ForeColor = Color.Red;
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Removes only the in-charge role for the given ID (Identity "DeleteINcharge", passed to the
    /// procedure with this exact casing). Messages and error handling follow Delete.
    /// </summary>
    private void DeleteIncharge(int ID)
    {
        try
        {
            WebService.SmsServicesClient objService = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("ID", ID);
            ht.Add("FY", Session["FY"]);
            ht.Add("Identity", "DeleteINcharge");
            int Count = objService.GetExecuteQuery("USP_mstAssignClassTeacher", ht);
            if (Count > 0)
            {
                lblContentMessage.Text = "<div class='overlay2'><div id='fadeandscale' class='well'><h4>Class Incharge Removed Successfully</h4><button class='popupclose2 btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindgrdData();
            }
            else
            {
                lblContentMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Class Incharge Not  Removed  Successfully</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            objService = null;
            ht = null;
        }
        catch (Exception ex)
        {
            lblMessage.ForeColor = Color.Red;
            lblMessage.Text = ex.Message;
        }
    }
    /// <summary>
    /// Jumps to a typed page if it is within the total number of pages, at 10 rows per page.
    /// Example: CountRecord 25 gives 25/10 = 2.5, rounded up to 3, so "3" loads page 3 and "4"
    /// silently does nothing. Blank or "0" shows an error overlay, and non-numeric text throws into
    /// an alert.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double quotientRecord = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double Roundup = Math.Ceiling(quotientRecord);
                if (Roundup >= Convert.ToInt32(txtPageNo.Text))
                {
                    // Stored so the Prev and Next buttons continue from the page jumped to.
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindgrdData();
                }
            }
            else
            {
                lblContentMessage.Style.Add("display", "block");
                lblContentMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Hides and empties the save-result label; it is separate from the lowercase clear(), which
    /// resets the form.
    /// </summary>
    private void Clear()
    {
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
    /// Clearing txtPageNo makes BindgrdData use the ViewState page. Page 1 is the floor: on page 1
    /// nothing is rebound.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = (Convert.ToInt32(ViewState["PageNumber"]) - 1);
                BindgrdData();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// Clears the typed page so the ViewState page drives BindgrdData.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            double quotientRecord = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double Roundup = Math.Ceiling(quotientRecord);
            if (Roundup > 10)
            {
                ViewState["PageNumber"] = (Convert.ToInt32(ViewState["PageNumber"]) + 1);
                BindgrdData();
            }
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
    /// <summary>
    /// JavaScriptStringEncode escapes quotes and line breaks, so a message containing an apostrophe
    /// cannot end the alert's string literal early. Registering a second script with the same type
    /// and "Confirmation" key in one response is ignored, so only the first message shows.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string message = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", message, true);
    }
    /// <summary>
    /// Opens the lightbox with a fresh form in assign mode, but only with the add right.
    /// </summary>
    protected void btnADD_Click(object sender, EventArgs e)
    {
        if (ViewState["UADD"].ToString() == "True")
        {
            lblContentMessage.Style.Add("display", "none");
            lblMessage.Style.Add("display", "none");
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            // This is the lowercase form reset, not Clear().
            clear();

        }
        else
        {
            lblContentMessage.Style.Add("display", "block");
            lblContentMessage.Text = "<div class='overlay2'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose2 btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Hides the form lightbox and backdrop without resetting the form's contents or mode.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
    }
    /// <summary>
    /// A new filter branch resets paging to page 1 and rebinds the teacher and class filters before
    /// the grid. The grid query then sends their "0" placeholders, so all teachers and classes of
    /// the branch are listed.
    /// </summary>
    protected void ddlbranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblContentMessage.Style.Add("display", "none");
        BindTeacherid();
        BindClassid();
        BindgrdData();       
    }
    /// <summary>
    /// Any filter change goes back to page 1 and drops the typed page, so an old page number cannot
    /// point past the new result set.
    /// </summary>
    protected void ddlTeacherid_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblContentMessage.Style.Add("display", "none");
        BindgrdData();
    }
    protected void ddlclassid_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblContentMessage.Style.Add("display", "none");
        BindgrdData();
    }
    /// <summary>
    /// Puts the entry form back into assign mode, unlocks branch and teacher, and rebinds all four
    /// entry lists. The "Yes" and "No" defaults must exist as items in the markup dropdowns, or the
    /// SelectedValue setter throws.
    /// </summary>
    private void clear()
    {
        lblContentMessage.Style.Add("display", "none");
        btnSave.Text = "Assign";
        ddlBranchID.Enabled = true;
        ddlTeacher.Enabled = true;
        BindTeacher();
        BindBranch();
        BindClass();
        BindSection();
        ddlclassTeacher.SelectedValue = "Yes";
        ddlIncharge.SelectedValue = "No";

    }
    /// <summary>
    /// Hides the list message and resets the entry form.
    /// </summary>
    protected void btnReset_Click1(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        clear();
    }
    /// <summary>
    /// Same reset-and-reload as the other filters, driven by the in-charge filter.
    /// </summary>
    protected void ddInchargeID_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblContentMessage.Style.Add("display", "none");
        BindgrdData();
    }
}
