/*
 * Moves students from a class and section in one financial year into a class and section of the
 * year chosen in ddlToSession, optionally into another branch under a new admission number, and
 * can revert such moves. Page_Load checks the session and the user's rights, then fills the
 * branch, class, year, section and fee-group dropdowns through SmsServicesClient calls, each keyed
 * by an "Identity" entry in a Hashtable. The source branch, class and section must be picked in
 * that order, each handler unlocking the next, followed by the destination branch, class, section
 * and fee group. grdPrmoteTo holds the student rows; its RowDataBound fills each row's fee-group
 * list, and the promote and revert buttons make one stored-procedure call per checked row.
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

public partial class Student_CopyDefaulterAmount : System.Web.UI.Page
{
    
    /// <summary>
    /// Row results of the last GetExecuteQuery call (i) and their running total (j) for the promote
    /// and revert buttons. ASP.NET builds a new Page instance for each request, so j starts at 0 on
    /// every postback and only sums the rows of one click.
    /// </summary>
    int i, j;
    /// <summary>
    /// Comma-separated admission numbers of checked rows, in a cross-branch promotion, that had no
    /// new admission number. It starts as null each request, and C# concatenation treats null as
    /// empty, so the first row "105" gives "105,".
    /// </summary>
    string BlankAdm;
    /// <summary>
    /// Comma-separated admission numbers of checked rows whose fee group was left at the "0"
    /// placeholder. A non-empty value stops the final success popup in btnPromote_Click.
    /// </summary>
    string NoFeeGroupAdm;

    protected void Page_Load(object sender, EventArgs e)
    {
         
        // Without "Userid" in the session the request is sent to the login page; every other
        // branch of Page_Load depends on the session being set.
        if (Session["Userid"] != null)
        {

            // Dropdowns and permission flags are set only on the first GET; on postbacks they come
            // back from view state, so rebinding here would wipe the user's choices.
            if (!IsPostBack)
            {
                // Admins get every right set to "True" without a service call. Users of any type
                // other than ADMIN or USER fall through with nothing bound.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // The order matters: class lists read the selected branch, and BindFeeGroup
                    // reads ddlToSession, so ddlBindBranch must run before the class binders and
                    // ddlBindFY before BindFeeGroup.
                    ddlBindBranch();//Binding Branch
                    BindFromClass();//Binding ClassList
                    BindToClass();
                    ddlBindFY();//Binding Financial year
                    BindClassSection();//Binding Section 
                    BindClassWiseSection();
                    BindFeeGroup();

                    // Destination controls and the source section stay locked until the cascade of
                    // SelectedIndexChanged handlers unlocks them one at a time.
                    ddlToBranch.Enabled = false; ddlToClass.Enabled = false; ddlToSec.Enabled = false; ddlToFee.Enabled = false; ddlFromSec.Enabled = false;


                    // DropDownList.Text is the selected value, so this compares the year IDs. When
                    // both year lists select the same entry there is no separate target year, and
                    // the whole content panel is hidden.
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
                    // CheckPermission always writes all five rights keys, including on failure, so
                    // the UVIEW read below finds a value.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        ddlBindBranch();//Binding Branch
                        BindFromClass();//Binding ClassList
                        BindToClass();
                        ddlBindFY();//Binding Financial year
                        BindClassSection();//Binding Section 
                        BindClassWiseSection();
                        BindFeeGroup();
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
                        // Users without the view right see only this popup markup, and AllContent
                        // is never made visible for them.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Student Not Bind !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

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
    /// Loads the five rights for the current user on the "Student Promotion" menu from the first
    /// row returned by USP_login. No row, or any exception, sets all five to "False"; an
    /// exception's message is also shown in lblMsg.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            SmsServicesClient clsService = new SmsServicesClient();
            Hashtable htData = new Hashtable();
            DataTable dtbl = new DataTable();

            htData.Add("Identity", "CheckPermission");
            htData.Add("UserName", Session["UserName"]);
            htData.Add("Password", Session["Password"]);
            htData.Add("MenuName", "Student Promotion");
            dtbl = clsService.GetTable("USP_login", htData);
            if (dtbl.Rows.Count > 0)
            {

                ViewState["UADD"] = dtbl.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dtbl.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dtbl.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dtbl.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dtbl.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";

            }
            clsService = null;
            htData = null;
            dtbl = null;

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


    //Bind Financial Year
    private void ddlBindFY()
    {
        SmsServicesClient clsService = new SmsServicesClient();
        Hashtable htData = new Hashtable();
        DataSet dsData = new DataSet();

        htData.Add("Identity", "GetFY");
        dsData = clsService.GetDataset("USP_Login", htData);
        // The year list is read from the second table of the returned dataset, Tables[1], not the
        // first.
        if (dsData.Tables[1].Rows.Count > 0)
        {

            ddlFromSession.DataSource = dsData.Tables[1];
            ddlFromSession.DataTextField = "FY";
            ddlFromSession.DataValueField = "ID";
            ddlFromSession.DataBind();

            ddlToSession.DataSource = dsData.Tables[1];
            ddlToSession.DataTextField = "FY";
            ddlToSession.DataValueField = "ID";
            ddlToSession.DataBind();


            // FindByText returns null when the session's FY text is not in the list, and setting
            // Selected on it would then throw.
            ddlFromSession.Items.FindByText(Session["FY"].ToString()).Selected = true;

            // The destination year is the entry one position before the session's year. For
            // example, if the session year sits at index 2, ddlToSession selects index 1.
            ddlToSession.SelectedIndex = ddlToSession.Items.IndexOf(ddlToSession.Items.FindByText(Session["FY"].ToString())) - 1;
        }
        clsService = null;
        htData = null;
        dsData = null;
    }

    //Bind Branch Name
    private void ddlBindBranch()
    {
        SmsServicesClient clsService = new SmsServicesClient();
        Hashtable htData = new Hashtable();
        DataTable dtbl = new DataTable();

        htData.Add("Identity", "BindBranch");
        htData.Add("UserID", Session["Userid"].ToString());
        htData.Add("FY", Session["FY"].ToString());
        dtbl = clsService.GetTable("USP_masterBindData", htData);
        // Both branch dropdowns are bound from the same table, so source and destination offer the
        // same branches with the same IDs.
        if (dtbl.Rows.Count > 0)
        {
            ddlFromBranch.DataSource = dtbl;
            ddlFromBranch.DataTextField = "ShortCode";
            ddlFromBranch.DataValueField = "ID";
            ddlFromBranch.DataBind();

            ddlToBranch.DataSource = dtbl;
            ddlToBranch.DataTextField = "ShortCode";
            ddlToBranch.DataValueField = "ID";
            ddlToBranch.DataBind();

            clsService = null;
            htData = null;
            dtbl = null;
        }
    }








    //Bind Class Name
    private void BindFromClass()
    {
        SmsServicesClient clsService = new SmsServicesClient();
        Hashtable htData = new Hashtable();
        DataTable dtbl = new DataTable();

        htData.Add("Identity", "mstBindClass");
        htData.Add("BranchID", ddlFromBranch.SelectedValue);
        dtbl = clsService.GetTable("USP_masterBindData", htData);
        // A placeholder row with ID "0" is put at the top, so the list opens on "Class" and "0"
        // means nothing chosen. The same pattern is used for sections and fee groups.
        DataRow dr = dtbl.NewRow();
        dr["Class"] = "Class";
        dr["ID"] = "0";
        dtbl.Rows.InsertAt(dr, 0);
        ddlFromClass.DataSource = dtbl;
        ddlFromClass.DataTextField = "Class";
        ddlFromClass.DataValueField = "ID";
        ddlFromClass.DataBind();
        clsService = null;
        htData = null;
        dtbl = null;
    }
    private void BindToClass()
    {
        SmsServicesClient clsService = new SmsServicesClient();
        Hashtable htData = new Hashtable();
        DataTable dtbl = new DataTable();

        // Destination classes come from a separate identity, "mstBindClassPromote", filtered by
        // the destination branch rather than the source one.
        htData.Add("Identity", "mstBindClassPromote");
        htData.Add("BranchID", ddlToBranch.SelectedValue);
        dtbl = clsService.GetTable("USP_masterBindData", htData);
        DataRow dr = dtbl.NewRow();
        dr["Class"] = "Class";
        dr["ID"] = "0";
        dtbl.Rows.InsertAt(dr, 0);
        ddlToClass.DataSource = dtbl;
        ddlToClass.DataTextField = "Class";
        ddlToClass.DataValueField = "ID";
        ddlToClass.DataBind();
        clsService = null;
        htData = null;
        dtbl = null;
    }
    private void BindClassWiseSection()
    {
        SmsServicesClient clsService = new SmsServicesClient();
        Hashtable htData = new Hashtable();
        DataTable dtbl = new DataTable();

        // Source sections are limited to those of the selected source class in the session's year.
        htData.Add("Identity", "SectionClassWise");           
        htData.Add("ClassID", ddlFromClass.SelectedValue);
        htData.Add("FY", Session["FY"]);
        dtbl = clsService.GetTable("Usp_MasterBindData", htData);         
            DataRow dr = dtbl.NewRow();
            dr["Section"] = "Section";
            dr["ID"] = "0";
            dtbl.Rows.InsertAt(dr, 0);
            ddlFromSec.DataSource = dtbl;
            ddlFromSec.DataTextField = "Section";
            ddlFromSec.DataValueField = "ID";
            ddlFromSec.DataBind();
         
        clsService = null;
        htData = null;
        dtbl = null;
    }
   
    
    private void BindClassSection()
    {
        SmsServicesClient clsService = new SmsServicesClient();
        Hashtable htData = new Hashtable();
        DataTable dtbl = new DataTable();

        // Destination sections come from the whole Section table, not filtered by class. Binding
        // them also unlocks ddlToFee, since the fee group is the next step.
        htData.Add("Identity", "mstBindDD");

        htData.Add("TableName", "Section");
        dtbl = clsService.GetTable("Usp_MasterBindData", htData);
        
            DataRow dr = dtbl.NewRow();
            dr["FullName"] = "Section";
            dr["ID"] = "0";
            dtbl.Rows.InsertAt(dr, 0);
            ddlToSec.DataSource = dtbl;
            ddlToSec.DataTextField = "FullName";
            ddlToSec.DataValueField = "ID";
            ddlToSec.DataBind();
            ddlToFee.Enabled = true;
        
        clsService = null;
        htData = null;
        dtbl = null;
    }
  

    //Grid Student Load
    private void GridStudentLoad(String OrderBy)
    {
        SmsServicesClient clsService = new SmsServicesClient();
        Hashtable htData = new Hashtable();
        DataTable dtbl = new DataTable();

        // Lists the students of the source class and section. Both the current year (FY) and the
        // target year (NFY) are sent as display text, and OrderBy carries the column key passed by
        // the caller.
        htData.Add("Identity", "BindFromPromotionGrid");
        htData.Add("OrderBy", OrderBy);
        htData.Add("FY", ddlFromSession.SelectedItem.ToString());
        htData.Add("NFY", ddlToSession.SelectedItem.ToString());
        htData.Add("ClassID", ddlFromClass.SelectedValue);
        htData.Add("SectionID", ddlFromSec.SelectedValue);
        
        dtbl = clsService.GetTable("USP_masterBindData", htData);

        if (dtbl.Rows.Count > 0)
        {
            grdPrmoteTo.DataSource = dtbl;
            grdPrmoteTo.DataBind();
            // The record count is read from the "count" column of the first returned row, not from
            // the number of rows.
            lblRecordCount.Text = dtbl.Rows[0]["count"].ToString();
        }
        else
        {
            // An empty result rebinds the grid with no source, so rows from an earlier selection
            // disappear.
            grdPrmoteTo.DataSource = null;
            grdPrmoteTo.DataBind();
            lblRecordCount.Text = "0";
        }
        clsService = null;
        htData = null;
        dtbl = null;
    }

    //Bind FeeGroup
    private void BindFeeGroup()
    {
        SmsServicesClient clsService = new SmsServicesClient();
        Hashtable htData = new Hashtable();
        DataTable dtbl = new DataTable();

        htData.Add("Identity", "mstBindDD");
        // The fee groups offered are those of the destination year, since students are being
        // placed into that year.
        htData.Add("FY", ddlToSession.SelectedItem.Text);
        htData.Add("TableName", "FeeGroup");
        dtbl = clsService.GetTable("Usp_MasterBindData", htData);


       
            DataRow dr = dtbl.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;

            dtbl.Rows.InsertAt(dr, 0);
            ddlToFee.DataSource = dtbl;
            ddlToFee.DataTextField = "FullName";
            ddlToFee.DataValueField = "ID";
            ddlToFee.DataBind();

        clsService = null;
        htData = null;
        dtbl = null;
    }
    private void BindOldFeeGroup()
    {
        SmsServicesClient clsService = new SmsServicesClient();
        Hashtable htData = new Hashtable();
        DataTable dtbl = new DataTable();

        htData.Add("Identity", "OLDFEEGROUP");
        htData.Add("FY", Session["FY"]);
        dtbl = clsService.GetTable("USP_SearchAdmission", htData);

        clsService = null;
        htData = null;
        dtbl = null;

        
    }
    private void GridToStudentLoad()
    {
        SmsServicesClient clsService = new SmsServicesClient();
        Hashtable htData = new Hashtable();
        DataTable dtbl = new DataTable();

        // Lists students already in the destination class and section of the target year. It binds
        // the same grid, grdPrmoteTo, as GridStudentLoad, so whichever of the two runs last
        // decides what is shown.
        htData.Add("Identity", "BindPromotionGrid");
        htData.Add("FY", ddlToSession.SelectedItem.Text);
        htData.Add("ClassID", ddlToClass.SelectedValue);
        htData.Add("SectionID", ddlToSec.SelectedValue);
        
        dtbl = clsService.GetTable("USP_masterBindData", htData);

        if (dtbl.Rows.Count > 0)
        {
            grdPrmoteTo.DataSource = dtbl;
            grdPrmoteTo.DataBind();
            lblRecordCount.Text = dtbl.Rows[0]["Count"].ToString();
        }
        else
        {
            grdPrmoteTo.DataSource = null;
            grdPrmoteTo.DataBind();
            lblRecordCount.Text = "0";
        }
        clsService = null;
        htData = null;
        dtbl = null;
    }

    /// <summary>
    /// Prepares the grid for promotion. Within one branch the new-admission-number boxes are
    /// locked. Across branches they are unlocked and cleared, so a new number must be typed for
    /// each student. Both cases lock the destination dropdowns.
    /// </summary>
    protected void btnMove_Click(object sender, EventArgs e)
    {

        lblMsg.Style.Add("display", "none");
        // Text gives the selected value, so this checks whether both dropdowns hold the same
        // branch ID.
        if (ddlFromBranch.Text == ddlToBranch.Text)
        {

            foreach (GridViewRow gvr in grdPrmoteTo.Rows)
            {
                TextBox lblNewAdmNoTo = (TextBox)gvr.Cells[0].FindControl("lblNewAdmNoTo");
               
                lblNewAdmNoTo.Enabled = false;
                
            }
            ddlToBranch.Enabled = false; ddlToClass.Enabled = false; ddlToSec.Enabled = false; ddlToFee.Enabled = false;

        }
        else
        {

            foreach (GridViewRow gvr in grdPrmoteTo.Rows)
            {
                
                TextBox lblNewAdmNoTo = (TextBox)gvr.Cells[0].FindControl("lblNewAdmNoTo");
                
                lblNewAdmNoTo.Enabled = true;
                
                lblNewAdmNoTo.Text = string.Empty;
            }
            ddlToBranch.Enabled = false; ddlToClass.Enabled = false; ddlToSec.Enabled = false; ddlToFee.Enabled = false;

        }

    }
    protected void btnPromote_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "Block");

        // Becomes true once any row is checked; if none is checked the alert below is shown.
        bool flag = false;
        if (ddlFromBranch.Text == ddlToBranch.Text)
        {
            flag = false;
            foreach (GridViewRow gvr in grdPrmoteTo.Rows)
            {
                CheckBox chk = (CheckBox)gvr.FindControl("chkChildTo");

                DropDownList ddlFee1 = (DropDownList)gvr.FindControl("ddlFeeGroupTo");

                if (chk.Checked)
                {
                    flag = true;
                    SmsServicesClient clsService = new SmsServicesClient();
                    Hashtable htData = new Hashtable();



                    htData.Add("LastFY", ddlFromSession.SelectedItem.Text);
                    htData.Add("AdmissionID", ((Label)gvr.FindControl("lblIDTo")).Text);

                    // A row whose fee group is still the "0" placeholder is skipped and its
                    // admission number is added to NoFeeGroupAdm instead of being promoted.
                    if (ddlFee1.SelectedValue != "0")
                    {
                        // DropDownList.Text returns the selected value, so FeeGroupId receives the
                        // fee-group ID, not its name.
                        htData.Add("FeeGroupId", ((DropDownList)gvr.FindControl("ddlFeeGroupTo")).Text);
                        htData.Add("FYID", Session["ID"]);
                        htData.Add("FY", ddlToSession.SelectedItem.Text);
                        htData.Add("BranchID", Convert.ToInt32(ddlToBranch.SelectedValue));
                        htData.Add("ClassID", Convert.ToInt32(ddlToClass.SelectedValue));
                        htData.Add("SectionID", Convert.ToInt32(ddlToSec.SelectedValue));
                        htData.Add("Identity", "Promotion");
                        // Same-branch promotion keeps the admission number and sends only the new
                        // class, section, year and fee group. A positive return is added to j.
                        i = clsService.GetExecuteQuery("USP_tblAdmission", htData);
                        if (i > 0)
                        {
                            j = j + i;
                        }
                        clsService = null;
                        htData = null;

                        // j is the total so far, so after one successful row every later row still
                        // shows the success count, even if its own call returned 0. The grid is
                        // reloaded after each successful row.
                        if (j > 0)
                        {
                            lblMsg.ForeColor = System.Drawing.Color.Green;
                            lblMsg.Text = "TOTAL=" + j + " STUDENT ARE PROMOTED ";
                            GridStudentLoad("rolllno");
                        }
                        else
                        {
                            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Not Promoted Successful..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                        }
                    }
                    else
                    {
                        Label lblAdmNoTo = (Label)gvr.FindControl("lblAdmNoTo");

                        // Example: rows with admission numbers 101 and 102 both lacking a fee
                        // group produce "Please Provide Fee Group To all Students101,102,".
                        NoFeeGroupAdm = NoFeeGroupAdm + lblAdmNoTo.Text + ",";
                        lblMsg.Text = "Please Provide Fee Group To all Students" + NoFeeGroupAdm;
                        lblMsg.ForeColor = System.Drawing.Color.Red;
                    }
                }
            }
            if (!flag)
            {
                ShowMessage("Atleast one Student must be selected");

            }


        }
        else
        {
            bool flag1 = false;
            foreach (GridViewRow gvr in grdPrmoteTo.Rows)
            {
                CheckBox chk = (CheckBox)gvr.FindControl("chkChildTo");

                TextBox txtAdmNo2 = (TextBox)gvr.FindControl("lblNewAdmNoTo");

                DropDownList ddlFee1 = (DropDownList)gvr.FindControl("ddlFeeGroupTo");
                if (chk.Checked)
                {
                    flag1 = true;



                    // Cross-branch promotion needs a new admission number typed into the row; a
                    // blank box sends the row to the BlankAdm list instead.
                    if (txtAdmNo2.Text != null && txtAdmNo2.Text != "")
                    {
                        if (ddlFee1.SelectedValue != "0")
                        {
                            SmsServicesClient clsService = new SmsServicesClient();
                            Hashtable htData = new Hashtable();


                            htData.Add("LastFY", ddlFromSession.SelectedItem.Text);
                            htData.Add("AdmissionID", ((Label)gvr.FindControl("lblIDTo")).Text);
                            // The new admission number typed in the row is sent along with the
                            // original AdmissionID. Class and section go under AdmitClassID and
                            // AdmitSectionID, not ClassID and SectionID.
                            htData.Add("Admissionno", ((TextBox)gvr.FindControl("lblNewAdmNoTo")).Text);
                            htData.Add("FeeGroupId", ((DropDownList)gvr.FindControl("ddlFeeGroupTo")).Text);
                            htData.Add("FY", ddlToSession.SelectedItem.Text);
                            htData.Add("BranchID", Convert.ToInt32(ddlToBranch.SelectedValue));
                            htData.Add("FYID", Session["ID"]);
                            htData.Add("AdmitClassID", Convert.ToInt32(ddlToClass.SelectedValue));
                            htData.Add("AdmitSectionID", Convert.ToInt32(ddlToSec.SelectedValue));
                            htData.Add("Identity", "PromotionOtherBranch");
                            i = clsService.GetExecuteQuery("USP_tblAdmission", htData);
                            if (i > 0)
                            {
                                j = j + i;
                            }
                            clsService = null;
                            htData = null;
                            if (j > 0)
                            {
                                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Promoted Successful..!</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                                GridStudentLoad("rolllno");
                            }
                            else
                            {
                                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Not Promoted Successful..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                            }
                        }
                        else
                        {
                            Label lblAdmNoTo = (Label)gvr.FindControl("lblAdmNoTo");

                            NoFeeGroupAdm = NoFeeGroupAdm + lblAdmNoTo.Text + ",";
                            lblMsg.Text = "Please Provide Fee Group To all Students" + NoFeeGroupAdm;
                            lblMsg.ForeColor = System.Drawing.Color.Red;
                        }
                    }

                    else
                    {
                        Label lblAdmNoTo = (Label)gvr.FindControl("lblAdmNoTo");
                        BlankAdm = BlankAdm + lblAdmNoTo.Text + ",";

                        // Example: with two students already promoted and row 105 left blank, this
                        // shows "2 Student permoted ,105, provide new Admission no".
                        lblMsg.Text = j + " Student permoted ," + BlankAdm + " provide new Admission no";
                        lblMsg.ForeColor = System.Drawing.Color.Red;
                    }
                }
            }
            

            if (!flag1)
            {
                ShowMessage("Atleast one Student must be selected");

            }
        }
        // The success popup replaces any per-row text only when something was promoted and no row
        // was skipped for a missing admission number or fee group.
        if (j > 0 && string.IsNullOrEmpty(BlankAdm) && string.IsNullOrEmpty(NoFeeGroupAdm))
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Promoted Successful..!</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

    }
    /// <summary>
    /// A new source branch means new classes; both grids are emptied so no students from the old
    /// branch remain selectable.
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
    /// Once a class is chosen, the branch and class are locked and the section list is unlocked.
    /// The student grid is loaded, then emptied again by the rebinds that follow, so the grid stays
    /// empty until a section is picked.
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
    /// Choosing the source section loads the student grid, locks every source dropdown and unlocks
    /// the destination branch and class.
    /// </summary>
    protected void ddlFromSec_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindToClass();
        GridStudentLoad("rollno");
        ddlFromClass.Enabled = false;
        ddlFromBranch.Enabled = false;
        ddlToBranch.Enabled = true; ddlToClass.Enabled = true;
        ddlFromSec.Enabled = false;
        lblMsg.Style.Add("display", "none");

    }
    protected void ddlToBranch_SelectedIndexChanged(object sender, EventArgs e)
    {

        // Changing the destination branch may turn a same-branch move into a cross-branch one, so
        // every new-admission-number box is unlocked and cleared.
        ddlToClass.Enabled = true;


        foreach (GridViewRow gvr in grdPrmoteTo.Rows)
        {
            TextBox lblNewAdmNoTo = (TextBox)gvr.Cells[0].FindControl("lblNewAdmNoTo");
            lblNewAdmNoTo.Enabled = true;
            lblNewAdmNoTo.Text = string.Empty;
        }
        BindToClass();


        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
    }

    protected void ddlToClass_SelectedIndexChanged(object sender, EventArgs e)
    {

        // After the destination class is picked, the section list is bound, which also unlocks
        // ddlToFee. The class and branch are then locked.
        BindClassSection();
        ddlToSec.Enabled = true; ddlToClass.Enabled = false; ddlToBranch.Enabled = false;

        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// Sends a "Revert" call for each checked row, using the destination year and branch. It then
    /// rebinds with GridToStudentLoad and then GridStudentLoad; both bind grdPrmoteTo, so the
    /// source-class list is the one left showing.
    /// </summary>
    protected void btnRevert_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "Block");
        bool flag = false;
        foreach (GridViewRow gvr in grdPrmoteTo.Rows)
        {
            CheckBox chk = (CheckBox)gvr.FindControl("chkChildTo");


            if (chk.Checked)
            {
                flag = true;
                SmsServicesClient clsService = new SmsServicesClient();
                Hashtable htData = new Hashtable();
                htData.Add("AdmissionID", ((Label)gvr.FindControl("lblIDTo")).Text);
                htData.Add("FY", ddlToSession.SelectedItem.Text);
                htData.Add("BranchID", Convert.ToInt32(ddlToBranch.SelectedValue));
                htData.Add("Identity", "Revert");
                i = clsService.GetExecuteQuery("USP_tblAdmission", htData);
                if (i > 0)
                {
                    j = j + i;
                }
                clsService = null;
                htData = null;
                // As in promotion, j is cumulative, so the success text follows the total of all
                // rows so far rather than this row's own result.
                if (j > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Revert Successfully..</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    GridToStudentLoad();                   
                    GridStudentLoad("rolllno");                  
                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Revert Not Successfully..</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }

        if (!flag)
        {
            ShowMessage("Atleast one Student must be selected");

        }
    }
    /// <summary>
    /// Shows who is already in the destination class and section, with admission-number boxes
    /// locked, since those students are not being given new numbers.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        GridToStudentLoad();           
        lblMsg.Style.Add("display", "none");
        
        foreach (GridViewRow gvr in grdPrmoteTo.Rows)
        {
            TextBox lblNewAdmNoTo = (TextBox)gvr.Cells[0].FindControl("lblNewAdmNoTo");
            lblNewAdmNoTo.Enabled = false;
        }
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        BindToClass();
        BindClassSection();

        // Setting SelectedIndex to -1 clears each list's selection. The enable flags are then put
        // back to their first-load state, with only the source branch and class open.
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
        ddlToBranch.Enabled = false; ddlToClass.Enabled = false; ddlToSec.Enabled = false;
        ddlFromClass.Enabled = true; ddlFromBranch.Enabled = true;
        lblMsg.Style.Add("display", "none");
    }
    private void ShowMessage(string msg)
    {
        // The message is placed between single quotes inside a JavaScript alert.
        string script = "alert('" + msg + "');";
        // Registered under the fixed key "Confirmation" for this page type, so only one such alert
        // is added to a response.
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", script, true);
    }
    protected void grdPrmoteFrom_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header and footer rows have no fee-group dropdown, so only data rows are filled.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            SmsServicesClient clsService = new SmsServicesClient();
            Hashtable htData = new Hashtable();
            DataTable dtbl = new DataTable();


            htData.Add("Identity", "mstBindDD");
            htData.Add("FY", Session["FY"]);
            htData.Add("TableName", "FeeGroup");
            // This grid's fee groups use the session's year, while grdPrmoteTo's rows use the
            // destination year.
            dtbl = clsService.GetTable("Usp_MasterBindData", htData);

            DataRow dr = dtbl.NewRow();
            if (dtbl.Rows.Count > 0)
            {
                DropDownList ddlFeeGroupTo = (DropDownList)e.Row.FindControl("ddltoNewFeeGroup");
                ddlFeeGroupTo.DataSource = dtbl;
                ddlFeeGroupTo.DataTextField = "FullName";
                ddlFeeGroupTo.DataValueField = "ID";
                ddlFeeGroupTo.DataBind();

            }
            
        }
    }

    /// <summary>
    /// Runs once for each data row bound to grdPrmoteTo, so each row makes its own service call for
    /// the destination year's fee groups.
    /// </summary>
    protected void grdPrmoteTo_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            SmsServicesClient clsService = new SmsServicesClient();
            Hashtable htData = new Hashtable();
            DataTable dtbl = new DataTable();

            htData.Add("Identity", "mstBindDD");
            htData.Add("FY", ddlToSession.SelectedItem.Text);
            htData.Add("TableName", "FeeGroup");
            dtbl = clsService.GetTable("Usp_MasterBindData", htData);

            DataRow dr = dtbl.NewRow();
            if (dtbl.Rows.Count > 0)
            {
                DropDownList ddlFeeGroupTo = (DropDownList)e.Row.FindControl("ddlFeeGroupTo");
                ddlFeeGroupTo.DataSource = dtbl;
                ddlFeeGroupTo.DataTextField = "FullName";
                ddlFeeGroupTo.DataValueField = "ID";
                ddlFeeGroupTo.DataBind();
                // The "Select"/"0" item is added after binding, so an untouched row still holds
                // "0", which btnPromote_Click treats as missing.
                ddlFeeGroupTo.Items.Insert(0, new ListItem("Select", "0"));
                // Each row starts on the fee group chosen in ddlToFee. This is why
                // ddlToFee_SelectedIndexChanged rebinds the grid: the page-level choice is copied
                // into every row.
                ddlFeeGroupTo.SelectedIndex = ddlFeeGroupTo.Items.IndexOf(ddlFeeGroupTo.Items.FindByValue(ddlToFee.SelectedValue));
            }
        }

    }

    /// <summary>
    /// Picking the destination fee group ends the cascade: all selectors are locked and the grid is
    /// reloaded so each row takes the chosen fee group.
    /// </summary>
    protected void ddlToFee_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlFromBranch.Enabled = false; ddlFromClass.Enabled = false; ddlFromSec.Enabled = false;
        ddlToBranch.Enabled = false; ddlToClass.Enabled = false; ddlToSec.Enabled = false;
        // This compares the branch display text, unlike the button handlers, which compare the
        // selected IDs.
        if (ddlToBranch.SelectedItem.Text == ddlFromBranch.SelectedItem.Text)
        {
            GridStudentLoad("rollno");
        }
        else
        {
            GridStudentLoad("rollno");

            // Across branches the rebind reloads the grid, so the admission-number boxes are
            // unlocked and cleared again afterwards.
            foreach (GridViewRow gvr in grdPrmoteTo.Rows)
            {
                TextBox lblNewAdmNoTo = (TextBox)gvr.Cells[0].FindControl("lblNewAdmNoTo");
                lblNewAdmNoTo.Enabled = true;
                lblNewAdmNoTo.Text = string.Empty;
            }
           
        }
        // Index 0 is the "Select" placeholder. The grid is still reloaded, and every row's fee
        // group then stays at "0".
        if (ddlToFee.SelectedIndex == 0)
        {
            ShowMessage("please select fee group");
        }

    }

    /// <summary>
    /// The column-header handlers reload the same source list with a different OrderBy key. The
    /// From and To versions of a column pass the same key.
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
}
