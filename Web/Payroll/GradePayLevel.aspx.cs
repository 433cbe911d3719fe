/*
 * Serves a page for keeping pay levels: a paged, searchable grid read through a web service client
 * from a stored procedure, and a popup form for adding or editing a level. Page_Load checks the
 * session and, on the first request only, fills the permission flags "UADD", "UEDIT", "UDELETE",
 * "UPRINT" and "UVIEW" in ViewState and binds the grid. Later handlers read those flags, and the
 * paging values "PageNumber" and "CountRecord", from ViewState, so they depend on that
 * first-request branch having run. Saving stores the level's ID in a hidden field and changes the
 * save button's text, and that text decides what the next save sends.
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
public partial class Payroll_GradePayLevel : System.Web.UI.Page
{
    //------------------Page Load---------------------------------------
    protected void Page_Load(object sender, EventArgs e)
    {
        // A request with no UserID in session is sent to the login page by the else branch at the
        // end of this method.
        if (Session["UserID"] != null)
        {
            // The redirect happens only when FullName, FY and UserName are all missing; a session
            // with any one of them set passes.
            if (Session["FullName"] == null && Session["FY"] == null && Session["UserName"] == null)
            {
                Response.Redirect("~/Login.aspx", true);
            }
            // Permissions and the page number are set only on the first request; postbacks get
            // them back from ViewState.
            if (!IsPostBack)
            {
                // Paging starts at page 1; GridBind sends this value unless the page-number box
                // holds a usable number.
                this.ViewState["PageNumber"] = 1;
                // UserType must be in session, or ToString throws. A type that is neither ADMIN
                // nor USER sets no flags and does not change AllContent's visibility.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Every flag is the string "True"; handlers compare against that exact text,
                    // so case matters.
                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    GridBind();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission sets all five flags on every path, "False" when there is no
                    // row or an error, so reading UVIEW below does not meet a null.
                    CheckPermission();
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        GridBind();
                    }
                    else
                    {
                        // Without view rights the grid is neither shown nor bound, and only this
                        // popup markup is written.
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
    //------------------Check Permission for Given MenuName---------------------------------------
    private void CheckPermission()
    {
        // Looks up the current user's rights for one menu name through USP_login and copies the
        // first row's flags into ViewState.
        try
        {
            WebService.SmsServicesClient client = new WebService.SmsServicesClient();
            Hashtable param = new Hashtable();
            DataTable dt = new DataTable();
            // Identity picks the action the stored procedure runs; every service call on this page
            // passes it.
            param.Add("Identity", "CheckPermission");
            param.Add("UserName", Session["UserName"]);
            param.Add("Password", Session["Password"]);
            // The rights returned are those stored under this menu name.
            param.Add("MenuName", "Pay Head");
            
            dt = client.GetTable("USP_login", param);
            if (dt.Rows.Count > 0)
            {
                // Only the first row is read. Values are copied as strings, so a right counts only
                // if the column reads exactly "True".
                this.ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                // No matching row means no rights at all.
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }

            // Setting the locals to null only drops references before the method returns.
            client = null;
            param = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // Any failure, such as a service error, denies every right and shows the exception
            // text.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblErrormsg.Text = ex.Message;
        }
    }

    //------------------Button Update Click Save,Update---------------------------------------
    protected void Btnsave_Click(object sender, EventArgs e)
    {
        // Shows the message label before any branch writes to it.
        Lblmessage.Style.Add("display", "block");
        try
        {
            
            // The button text works as the mode. "Save" inserts a new level. "Add Next" and
            // "Update" both send the "Add Basic" action for the ID in hdGradeId. Add rights gate
            // the first two modes and edit rights the third; anything else drops to Permission
            // Denied.
            if (Btnsave.Text == "Save" && this.ViewState["UADD"].ToString() == "True")
            {
                // Only code and description are checked for blanks. The number fields are parsed
                // below, and text that does not parse throws into the catch, which shows the
                // exception message.
                if (TxtCode.Text == "")
                {
                    Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Enter Code!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                if (Txtdescription.Text == "")
                {
                    Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Enter Description!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                // Each input must be a whole number. The values are read before the service call
                // so the next basic can be worked out after it succeeds.
                double BS = Convert.ToInt32(txtBasicSalary.Text.Trim());
                double INC = Convert.ToInt32(txtNextIncrement.Text.Trim());
                // INCRD is the rounding step. A step of zero makes the formula after the save
                // produce NaN, which Convert.ToInt32 rejects with an OverflowException.
                double INCRD = Convert.ToInt32(ddlIncrementRound.SelectedValue.Trim());

                WebService.SmsServicesClient client = new WebService.SmsServicesClient();
                Hashtable param = new Hashtable();

                // Basic salary and rounding are sent as trimmed text; the increment is sent as a
                // decimal.
                param.Add("ShortName", TxtCode.Text.Trim());
                param.Add("FullName", Txtdescription.Text.Trim());
                param.Add("BasicSalary", txtBasicSalary.Text.Trim());
                param.Add("IncrementPer", Convert.ToDecimal(txtNextIncrement.Text.Trim()));
                param.Add("IncrementRound", ddlIncrementRound.SelectedValue.Trim());
                param.Add("UserID", Session["UserID"].ToString());
                param.Add("Identity", "Insert");
                // The procedure returns the new row's ID; zero or less is shown as a duplicate.
                int ID = client.GetExecuteQueryWithReturnID("Usp_mstPaySalaryLevel", param);
                if (ID > 0)
                {
                    // The ID is kept so the next "Add Next" targets it. Code and description are
                    // locked because later saves send only the ID and the pay figures.
                    hdGradeId.Value = ID.ToString();
                    TxtCode.Enabled = false;
                    Txtdescription.Enabled = false;
                    Btnsave.Text = "Add Next";
                    // Pre-fills the next basic. The increment BS*INC/100 is turned into a count of
                    // INCRD steps, rounded, multiplied back and added. With BS 25000, INC 3 and
                    // INCRD 100 the count is 750/100 = 7.5, Math.Round gives 8 (halves go to the
                    // even number), and the box shows 25800.
                    txtBasicSalary.Text= (BS + Convert.ToInt32(Math.Round(BS * INC / 100 / INCRD) * INCRD)).ToString();
                    Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    // Rebinds so the grid shows the saved row.
                    GridBind();
                }
                else
                {
                    Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Exist!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                client = null;
                param = null;
                
            }
            else if (Btnsave.Text == "Add Next" && this.ViewState["UADD"].ToString() == "True")
            {
                // The same blank checks as the Save branch.
                if (TxtCode.Text == "")
                {
                    Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Enter Code!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                if (Txtdescription.Text == "")
                {
                    Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Enter Description!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    return;
                }
                // Read before the call so the formula below starts from the basic just saved.
                double BS = Convert.ToInt32(txtBasicSalary.Text.Trim());
                double INC = Convert.ToInt32(txtNextIncrement.Text.Trim());
                double INCRD = Convert.ToInt32(ddlIncrementRound.SelectedValue.Trim());

                WebService.SmsServicesClient client = new WebService.SmsServicesClient();
                Hashtable param = new Hashtable();

                // The ID comes from the hidden field set by an earlier save or by GetData; code
                // and description are not sent.
                param.Add("ID", hdGradeId.Value.Trim());
                param.Add("BasicSalary", txtBasicSalary.Text.Trim());
                param.Add("IncrementPer", Convert.ToDecimal(txtNextIncrement.Text.Trim()));
                param.Add("IncrementRound", ddlIncrementRound.SelectedValue.Trim());
                param.Add("UserID", Session["UserID"].ToString());
                param.Add("Identity", "Add Basic");
                // On success the returned ID replaces the hidden field, so each later "Add Next"
                // targets the ID the procedure returned.
                int ID = client.GetExecuteQueryWithReturnID("Usp_mstPaySalaryLevel", param);
                if (ID > 0)
                {
                    hdGradeId.Value = ID.ToString();
                    TxtCode.Enabled = false;
                    Txtdescription.Enabled = false;
                    Btnsave.Text = "Add Next";
                    // The same formula. Repeated saves step the basic up one increment each time:
                    // 25800 at 3% with step 100 gives 774/100 = 7.74, rounded to 8, so the next
                    // value is 26600.
                    txtBasicSalary.Text = (BS + Convert.ToInt32(Math.Round(BS * INC / 100 / INCRD) * INCRD)).ToString();
                    Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    GridBind();
                }
                else
                {
                    Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Exist!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                client = null;
                param = null;
                
            }
            else if (Btnsave.Text == "Update" && this.ViewState["UEDIT"].ToString() == "True")
            {
                
                Lblmessage.Style.Add("display", "block");

                // This branch runs no blank checks; the values are what GetData loaded or what the
                // user then typed.
                double BS = Convert.ToInt32(txtBasicSalary.Text.Trim());
                double INC = Convert.ToInt32(txtNextIncrement.Text.Trim());
                double INCRD = Convert.ToInt32(ddlIncrementRound.SelectedValue.Trim());

                WebService.SmsServicesClient client = new WebService.SmsServicesClient();
                Hashtable param = new Hashtable();

                // Sends the ID loaded by GetData with the same "Add Basic" action as the Add Next
                // branch.
                param.Add("ID", hdGradeId.Value.Trim());
                param.Add("BasicSalary", txtBasicSalary.Text.Trim());                
                param.Add("IncrementPer", Convert.ToDecimal(txtNextIncrement.Text.Trim()));
                param.Add("IncrementRound", ddlIncrementRound.SelectedValue.Trim());
                param.Add("UserID", Session["UserID"].ToString());
                param.Add("Identity", "Add Basic");
                int ID = client.GetExecuteQueryWithReturnID("Usp_mstPaySalaryLevel", param);
                if (ID > 0)
                {
                    hdGradeId.Value = ID.ToString();
                    TxtCode.Enabled = false;
                    Txtdescription.Enabled = false;
                    // The button text stays "Update", so another click sends the same action again
                    // with the raised basic.
                    txtBasicSalary.Text = (BS + Convert.ToInt32(Math.Round(BS * INC / 100 / INCRD) * INCRD)).ToString();
                    Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    GridBind();
                }
                else
                {
                    Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Exist!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                client = null;
                param = null;
            }
            else
            {
                // Reached when the current mode's right is not "True" or the button text matches
                // none of the three modes.
                Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

           
        }
        catch (Exception ex)
        {
            // Parse errors, a zero rounding step and service failures all end here and show the
            // raw message.
            Lblmessage.Text = ex.Message;
        }
    }
    //------------------Reset Button Click---------------------------------------
    protected void Btnreset_Click(object sender, EventArgs e)
    {
        Reset();
    }
    //------------------Reset control---------------------------------------
    private void Reset()
    {
        // Clears only code, description, both messages and the mode. The pay fields and hdGradeId
        // keep their values.
        TxtCode.Text = string.Empty;
        Txtdescription.Text = string.Empty;
        Lblmessage.Text = string.Empty;
        lblErrormsg.Text = string.Empty;
        // "Save" is the text Btnsave_Click treats as an insert.
        Btnsave.Text = "Save";       
        TxtCode.Enabled = true;
    }
    //------------------GetData For Update---------------------------------------
    private void GetData(int ID)
    {
        // Loads one level by ID into the popup and switches the button to "Update". If no row
        // comes back, the form and the mode stay unchanged.
        WebService.SmsServicesClient client = new WebService.SmsServicesClient();
        Hashtable param = new Hashtable();
        DataTable dt = new DataTable();
        param.Add("ID", ID);
        param.Add("Identity", "GetData");
        dt = client.GetTable("Usp_mstPaySalaryLevel", param);
        if (dt.Rows.Count > 0)
        {
            TxtCode.Enabled = false;
            TxtCode.Text = dt.Rows[0]["ShortName"].ToString();
            Txtdescription.Text = dt.Rows[0]["FullName"].ToString();

            txtBasicSalary.Text = dt.Rows[0]["BasicSalary"].ToString();
            txtNextIncrement.Text = dt.Rows[0]["IncrementPer"].ToString();
            // When the dropdown has items, a stored value that is not among them makes this setter
            // throw.
            ddlIncrementRound.SelectedValue = dt.Rows[0]["IncrementRound"].ToString();

            // The Update branch of Btnsave_Click sends this hidden value as the ID.
            hdGradeId.Value = dt.Rows[0]["ID"].ToString();
            Btnsave.Text = "Update";
            TxtCode.Enabled = false;
        }
        client = null;
        param = null;
        dt = null;
    }
    //------------------Update Data---------------------------------------
    private void Update()
    {
        // The ID comes from ViewState["ID"], which GridView1_RowCommand sets. Convert.ToInt32
        // turns a missing value into 0. The description is sent with an empty equation to
        // USP_MstPayHeads.
        int ID = Convert.ToInt32(this.ViewState["ID"]);
        string PayDesc = Txtdescription.Text;
        string payequal = "";
        WebService.SmsServicesClient client = new WebService.SmsServicesClient();
        Hashtable param = new Hashtable();
        param.Add("Identity", "Update");
        param.Add("ID", ID);
        param.Add("PayDesc", PayDesc);
        param.Add("PayEquation", payequal);
        
        // A positive result is reported as an update; anything else gets the exists message.
        int result = client.GetExecuteQuery("USP_MstPayHeads", param);
        if (result > 0)
        {
            Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            
            Btnsave.Text = "Update";
        }
        else
        {
            Lblmessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Exists!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        client = null;
        param = null;
        GridBind();
    }
    //------------------Delete Data---------------------------------------
    private void Delete(int ID)
    {
        // Asks the procedure to delete the level. A non-positive result is shown as the record
        // being in use. Both messages go to lblErrormsg, which the row command makes visible
        // first.
        WebService.SmsServicesClient client = new WebService.SmsServicesClient();
        Hashtable param = new Hashtable();
        param.Add("ID", ID);
        param.Add("Identity", "Delete");
        int result = client.GetExecuteQuery("Usp_mstPaySalaryLevel", param);
        if (result > 0)
        {
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Is Used!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        client = null;
        param = null;
        GridBind();
    }
    //-------------------RowCammand For Edit And Delete-------------------------------------
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // The command argument is the row's ID. Edit opens the popup without checking UEDIT; that
        // right is checked only when saving.
        if (e.CommandName == "Edits")
        {
            lblErrormsg.Style.Add("display", "none");
            string id = e.CommandArgument.ToString();
            // Kept for Update(), which reads the ID back from ViewState.
            this.ViewState["ID"] = id;
            GetData(Convert.ToInt32(id));            
            // light and fade are shown and hidden together here, in imgClose_Click and in
            // btnAddnew_Click.
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
        }
        if (e.CommandName == "Deletes")
        {
            lblErrormsg.Style.Add("display", "block");
            // Only the exact string "True" allows deletion.
            if (this.ViewState["UDELETE"].ToString() == "True")
            {
                string id = e.CommandArgument.ToString();
                // Convert.ToInt32 throws on a non-numeric argument, and this handler has no catch.
                Delete(Convert.ToInt32(id));
                GridBind();
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    //-------------------Bind Grid-------------------------------------
    private void GridBind()
    {

        // Fetches one page of levels, with optional search text, and binds it. It also stores the
        // total for the paging buttons.
        WebService.SmsServicesClient client = new WebService.SmsServicesClient();
        Hashtable param = new Hashtable();
        DataTable dt = new DataTable();
        param.Add("Identity", "GridBind");
        int typedPage;
        // A typed page that parses as an int and is not the text "0" is sent instead of
        // ViewState["PageNumber"]; ViewState itself is not changed.
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            param.Add("PageNumber",typedPage);
        }
        else
        {
            param.Add("PageNumber",Convert.ToInt32(this.ViewState["PageNumber"]));
        }
        // Text made only of spaces passes this check and is sent trimmed to an empty string.
        if (TxtSearch.Text != null && TxtSearch.Text != string.Empty && TxtSearch.Text != "")
        {
            param.Add("search", TxtSearch.Text.Trim());
        }
        dt = client.GetTable("Usp_mstPaySalaryLevel", param);
        if (dt.Rows.Count > 0)
        {
            GridView1.DataSource = dt;
            GridView1.DataBind();
            // The total comes from the first row's "count" column and is kept in ViewState for
            // btnNext_Click and btnSearchGo_Click.
            lblRecordCount.Text = dt.Rows[0]["count"].ToString();
            this.ViewState["CountRecord"] = dt.Rows[0]["count"];

        }
        else
        {
            // An empty result is still bound so the grid clears, and both counters are set to
            // zero.
            GridView1.DataSource = dt;
            GridView1.DataBind();
            lblRecordCount.Text = "0";
            this.ViewState["CountRecord"]=0;
            this.ViewState["Count"]=0;
        }
        client = null;
        param = null;
        dt = null;

    }
    //-------------------GO Button Click-------------------------------------
    protected void BtnGO_Click(object sender, ImageClickEventArgs e)
    {
        // Rebinds with the current search text and page, then hides all three message labels.
        GridBind();
        lblContentMessage.Style.Add("display", "none");
        Lblmessage.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
    }
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        // Clears the popup, turns both text fields back on and clears the dropdown's selection. It
        // then hides the popup and the messages and calls Reset to restore "Save" mode.
        txtBasicSalary.Text = string.Empty;
        txtNextIncrement.Text = string.Empty;

        TxtCode.Enabled = true;
        TxtCode.Text=string.Empty;
        Txtdescription.Text = string.Empty;
        Txtdescription.Enabled = true;
        ddlIncrementRound.SelectedIndex = -1;
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
        Lblmessage.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        Reset();
    }
    //-------------------Add New Button Click-------------------------------------
    protected void btnAddnew_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        Lblmessage.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        // With add rights, opens an empty popup in "Save" mode; otherwise writes Permission
        // Denied.
        if(this.ViewState["UADD"].ToString()=="True")
        {
            TxtCode.Enabled = true;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            Reset();
            return;
        }
        
        lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            
    }

    protected void Btncalci_Click(object sender, EventArgs e)
    {
    }
    //-------------------Button Prev_Click-------------------------------------
    protected void btnPrev_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        Lblmessage.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        try
        {
            // Clears the typed page so GridBind uses the ViewState page. Page 1 is the lowest page
            // this button reaches.
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                GridBind();
            }

        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    //-------------------Button Next_Click-------------------------------------
    protected void btnNext_Click(object sender, EventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        Lblmessage.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // Moves on only while ceiling(CountRecord / PageNumber) is above 10. With 45 records,
            // page 1 gives 45 and page 4 gives 12, so each moves on; page 5 gives 9, so it stops
            // there.
            Double cal_pageno =Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);
            Double chk_pageno = Math.Ceiling(cal_pageno);
            if (chk_pageno > 10)
            {
                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
                GridBind();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
    //-------------------Button Page_Go_Click-------------------------------------
    protected void btnSearchGo_Click(object sender, EventArgs e)
    {
        // The label is shown first so the blank-or-zero warning below can be seen.
        lblErrormsg.Style.Add("display", "block");
        try
        {
            
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // Page count assumes 10 rows per page. With 45 records, ceiling(4.5) = 5, so pages
                // 1 to 5 are loaded and a larger number is ignored without a message.
                Double cal_pageno = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
                Double chk_pageno = Math.Ceiling(cal_pageno);
                // Non-numeric page text throws here, and the catch shows the exception message.
                if (chk_pageno >= Convert.ToInt32(txtPageNo.Text))
                {
                    this.ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    GridBind();
                }
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
    }
}
