/*
 * Serves the staff gate-pass page, where a signed-in user sees a paged, searchable grid of
 * employee gate passes and can add, edit, delete or print one through a popup form. Page_Load sets
 * five permission flags in ViewState: all "True" for admins, or read by CheckPermission for users.
 * The add, delete, save and print handlers compare those flags with "True" before acting. Each
 * data call builds a Hashtable of named parameters, with an Identity key choosing the operation,
 * and sends it through the web service client. Grid state travels between postbacks in ViewState
 * as the current page number, the total record count and the ID of the record being edited.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebService;

public partial class Staff_StaffGatePass : System.Web.UI.Page
{
    # region DEFAULT PAGE LOAD EVENT
    protected void Page_Load(object sender, EventArgs e)
    {
        #region CHECK SESSION
        if (Session["UserID"] != null)
        {
            // Setup runs only on the first request; postbacks rely on ViewState and the controls'
            // own state to keep the page number, flags and bound lists.
            if (!IsPostBack)
            {
                // Paging starts at page 1; BindGrdShowAllGatePassEmp falls back to this value
                // whenever the page box is empty or 0.
                this.ViewState["PageNumber"] = 1;
                // Admins get every permission without a lookup.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                  
                    this.ViewState["UADD"] = "True";
                    this.ViewState["UDELETE"] = "True";
                    this.ViewState["UEDIT"] = "True";
                    this.ViewState["UPRINT"] = "True";
                    this.ViewState["UVIEW"] = "True";

                    AllContent.Visible = true;
                    BindGrdShowAllGatePassEmp();
                    BindEmp();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission leaves all five flags set in every outcome, to "False" when
                    // no row comes back or the call fails, so UVIEW is present when read next.
                    CheckPermission();
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                       
                        AllContent.Visible = true;
                        BindGrdShowAllGatePassEmp();
                        BindEmp();
                    }
                    else
                    {
                      
                        // Without view rights neither the grid nor the employee list is bound;
                        // only this denial popup is rendered.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }

                }
            }
        }
        else
        {
            // The true argument ends the response, so no later code on this page runs for a
            // request without a UserID in session.
            Response.Redirect("~/Login.aspx", true);
        }
         #endregion
    }
    # endregion
    # region CHECK PERMISSION
    /// <summary>
    /// Loads the current user's rights for the "Staff GatePass" menu by sending the session's user
    /// name and password to the login procedure with Identity CheckPermission. The first returned
    /// row's UADD, UDELETE, UEDIT, UPRINT and UVIEW columns are copied as strings into ViewState.
    /// Because handlers test for the exact text "True", any other column value counts as denied.
    /// </summary>
    private void CheckPermission()
    {
        #region TRY
        try
        {
            #region DATA
            SmsServicesClient obj1 = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            //Getting Permission parameter
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Staff GatePass");
            dt = obj1.GetTable("USP_login", ht);
            if (dt.Rows.Count > 0)
            {
                this.ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                this.ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                this.ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                this.ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                this.ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                this.ViewState["UADD"] = "False";
                this.ViewState["UDELETE"] = "False";
                this.ViewState["UEDIT"] = "False";
                this.ViewState["UPRINT"] = "False";
                this.ViewState["UVIEW"] = "False";
            }
            obj1 = null;
            ht = null;
            dt = null;
            #endregion
        }
        catch (Exception ex)
        {
            // On failure every flag is reset, including any written before the exception, so a
            // partly read row never leaves a right granted; the error text is shown instead.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblErrormsg.Text = ex.Message;
        }
        #endregion
    }
    #endregion
    #region BIND EMP
    /// <summary>
    /// Fills the employee drop-down from the procedure's BindEmp result, whose rows must carry
    /// Employee and ID columns. A "Select" row with ID 0 is put first, so the list opens on a
    /// placeholder, and a save with nothing picked sends 0 as the employee. With no rows the list
    /// is bound to a null source and gets no placeholder.
    /// </summary>
    private void BindEmp()
    {
        #region TRY
        try
        {
            #region DATA
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "BindEmp");
            dt = obj.GetTable("USP_tblStudentGatePass", ht);
            if (dt.Rows.Count > 0)
            {
                // NewRow takes the returned table's schema, so the placeholder fits whatever
                // columns the procedure sent; InsertAt 0 makes it the first item.
                DataRow dr = dt.NewRow();
                dr["Employee"] = "Select";
                dr["ID"] = 0;
                dt.Rows.InsertAt(dr, 0);
                ddlEmployeeName.DataSource = dt;
                ddlEmployeeName.DataTextField = "Employee";
                ddlEmployeeName.DataValueField = "ID";
                ddlEmployeeName.DataBind();

            }
            else
            {
                ddlEmployeeName.DataSource = null;
                ddlEmployeeName.DataBind();

            }
            obj = null;
            ht = null;
            dt = null;
            #endregion
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
        #endregion
    }
    #endregion
   #region BIND GRD SHOW ALL GATEPASS STUDENT
    #region BIND GRD SHOW ALL GATEPASS EMP
    /// <summary>
    /// Binds the grid to one page of employee gate passes for the session's financial year, using
    /// GPRCANType EGatePass and Identity GridBindEmp. The page number comes from the page box when
    /// that holds anything but empty or 0, otherwise from ViewState; a non-numeric entry makes
    /// Convert.ToInt32 throw, and the error text is shown. A search term is sent only when the
    /// search box is non-empty.
    /// </summary>
    private void BindGrdShowAllGatePassEmp()
    {
        #region TRY
        try
        {
            #region DATA
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            //Getting Financial Year Parameter
            ht.Add("FY", Session["FY"]);
            ht.Add("GPRCANType", "EGatePass");
            //PageCount
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                //PageCount
                ht.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }

            //Searching
            if (txtSearchStudentName.Text != null && txtSearchStudentName.Text != string.Empty && txtSearchStudentName.Text != "")
            {
                //Search
                ht.Add("search", txtSearchStudentName.Text.Trim());
            }

            //Getting identity Parameter
            ht.Add("Identity", "GridBindEmp");

            //Passing Values To Tble Parameter Usp
            dt = obj.GetTable("USP_tblStudentGatePass", ht);

            if (dt.Rows.Count > 0)
            {
                grdShowAllGatePassEmp.DataSource = dt;
                grdShowAllGatePassEmp.DataBind();
                // Row 0's count column is read as the total across all pages and stored for
                // btnGo_Click and imgNext_Click, which use it to bound paging.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // Binding the empty table clears rows left from a previous search or page.
                grdShowAllGatePassEmp.DataSource = dt;
                grdShowAllGatePassEmp.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
            obj = null;
            ht = null;
            dt = null;
            #endregion
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
        #endregion
    }
    #endregion
    #region GRD SHOW ALL GATE PASSS ROW COMMAND
    /// <summary>
    /// Handles the grid's row buttons, where CommandArgument carries the gate pass ID. Edits opens
    /// the popup filled with that record and locks the employee list; Update sends no employee
    /// value. No flag is checked for Edits here, because UEDIT is tested when the form is saved.
    /// Deletes checks UDELETE before calling Delete.
    /// </summary>
    protected void grdShowAllGatePassEmp_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        #region EDITS
        if (e.CommandName == "Edits")
        {
            lblErrormsg.Style.Add("display", "none");
            lblShowMsg.Style.Add("display", "none");
            ddlEmployeeName.Enabled = false;
            string ID = e.CommandArgument.ToString();
            // Kept in ViewState so Update, on a later postback, knows which record to change.
            this.ViewState["ID"] = ID;
                            
            lblShowMsg.Style.Add("display", "none");
            #region OPEN NEW FORM

            // Showing light and fade opens the form; imgClose_Click hides both again.
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");


            #endregion
            // GetDataEmp fills the form and sets the button text to Update, which routes
            // btnSave_Click to the update path.
            GetDataEmp(Convert.ToInt32(ID));

        }
        #endregion
        #region DELETES
        if (e.CommandName == "Deletes")
        {

            // Made visible before the outcome is known, so either Delete's result text or the
            // denial below appears.
            lblErrormsg.Style.Add("display", "Block");
            if (this.ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
        #endregion
    }
    #endregion
    #endregion
    #region BTN ADDNEW CLICK
    /// <summary>
    /// Opens a blank form for a new pass when UADD is "True". The employee list is rebound first.
    /// Clear then resets the selection and fields and hides the message labels. The date
    /// (dd/MM/yyyy) and out time (24-hour HH:mm) are prefilled from the server clock only after
    /// Clear, because Clear empties those boxes. The "Save" text selects the insert branch in
    /// btnSave_Click.
    /// </summary>
    protected void btnAddnew_Click(object sender, EventArgs e)
    {
        if (this.ViewState["UADD"].ToString() == "True")
        {
            ddlEmployeeName.Enabled = true;
            #region OPEN NEW FORM

            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");


            #endregion
            BindEmp();
            Clear();
            txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
            txtOutTime.Text = DateTime.Now.ToString("HH:mm");
            btnSave.Text = "Save";
        }
        else
        {
            lblErrormsg.Style.Add("Display", "block");
            lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    #endregion
    #region BTN SAVE CLICK
    /// <summary>
    /// Saves the popup form, choosing a branch from the button text and the matching flag. "Save"
    /// with UADD inserts a new pass, and "Update" with UEDIT calls Update. Any other pairing, such
    /// as lacking the right, shows the denial popup. The grid is rebound after a successful insert,
    /// or after any update attempt whatever its result.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Made visible up front because every branch below writes its outcome into this label.
        lblShowMsg.Style.Add("display", "Block");
        #region SET SAVE

        #region TRY
        try
        {
                 if (btnSave.Text == "Save" && this.ViewState["UADD"].ToString() == "True")
                 {
                     #region CALL


                     #region DATA
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();

            ht.Add("FY", Session["FY"]);
            ht.Add("UserID", Session["UserID"]);
            ht.Add("Date", txtDate.Text);
            // The selected employee ID goes under the AdmissionID key; with the placeholder still
            // chosen it is "0".
            ht.Add("AdmissionID", ddlEmployeeName.SelectedValue);
                    ht.Add("Outtime", txtOutTime.Text);
                    ht.Add("Description", txtReason.Text);
                    ht.Add("AuthorizedPersonNActionTaken", txtAuthPerson.Text);
                    ht.Add("GPRCANType", "EGATEPASS");

                     
                     ht.Add("Identity", "Insert");
                     
                         
                     
                     // A result above zero counts as saved; zero or less shows the not-saved popup
                     // and leaves the grid unchanged.
                     int saveStatus = obj.GetExecuteQuery("USP_tblStudentGatePass", ht);
                     if (saveStatus > 0)
                     {
                         lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                         
                         BindGrdShowAllGatePassEmp();
                     }
                     else
                     {
                         lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                     }
                     obj = null;
                     ht = null;
                     #endregion
                     #endregion
                 }
                 else if (btnSave.Text == "Update" && this.ViewState["UEDIT"].ToString() == "True")
                 {
                     #region CALL
                     Update();
                     BindGrdShowAllGatePassEmp();
                     #endregion
                 }
                 else
                 {
                     lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                 }
        }
        catch (Exception ex)
        {
            lblShowMsg.ForeColor = Color.Red;
            lblShowMsg.Text = ex.Message;
        }
        #endregion

        #endregion
    }
    #endregion
    #region BTN PRINT CLICK
    /// <summary>
    /// When UPRINT is "True", redirects to a report viewer page on the same host and port, always
    /// over http. The query string carries the selected employee ID and the date box text. For
    /// example, employee 12 gives AdmissionID=12 plus GatePassDate set to that text. Passing false
    /// lets the current request finish instead of ending it.
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        if (this.ViewState["UPRINT"].ToString() == "True")
            {
                #region CALL FOR ELSATEC

                string url = HttpContext.Current.Request.Url.Authority;

                //Redirct to CRSystem
                Response.Redirect("http://" + url + "/elsaTec/ReportViewer.aspx?value=StaffGatePass&AdmissionID=" + ddlEmployeeName.SelectedValue + "&GatePassDate=" + txtDate.Text, false);

                #endregion
            }
            else
            {
                lblShowMsg.Style.Add("Display", "block");
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
    }
    #endregion
    #region BTN RESET CLICK
    /// <summary>
    /// Turns the form back into a new-entry form: fields are cleared, the date and time are
    /// prefilled as in btnAddnew_Click, the button returns to Save and the employee list is
    /// unlocked. The ID kept in ViewState stays, but the Save branch never reads it.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
        txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
        txtOutTime.Text = DateTime.Now.ToString("HH:mm");
        btnSave.Text = "Save";
        ddlEmployeeName.Enabled = true;
    }
    #endregion
    #region GETDATA Emp
    /// <summary>
    /// Loads one gate pass by ID with Identity GetDataEmp and copies its columns into the form.
    /// Each box is overwritten only when its column text is non-empty, so a blank column leaves
    /// whatever the box already held. EmpId fills both lblAdmissionID and the drop-down selection.
    /// </summary>
    private void GetDataEmp(int ID)
    {
        #region TRY
        try
        {
            #region DATA
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("ID", ID);
            ht.Add("GPRCANType", "EGATEPASS");
            //Getting identity Parameter
            ht.Add("Identity", "GetDataEmp");

            //Passing Values To Tble Parameter Usp
            dt = obj.GetTable("USP_tblStudentGatePass", ht);

            if (dt.Rows.Count > 0)
            {


                // A DBNull value's ToString gives an empty string, so the empty-string test is
                // what skips missing values.
                if (dt.Rows[0]["EmpId"].ToString() != null && dt.Rows[0]["EmpId"].ToString() != "")
                {
                    lblAdmissionID.Text = dt.Rows[0]["EmpId"].ToString();
                }
                if (dt.Rows[0]["EmpId"].ToString() != null && dt.Rows[0]["EmpId"].ToString() != "")
                {
                    ddlEmployeeName.SelectedValue = dt.Rows[0]["EmpId"].ToString();
                }
                if (dt.Rows[0]["GatePassDate"].ToString() != null && dt.Rows[0]["GatePassDate"].ToString() != "")
                {
                    txtDate.Text = dt.Rows[0]["GatePassDate"].ToString();

                }


                if (dt.Rows[0]["Outtime"].ToString() != null && dt.Rows[0]["Outtime"].ToString() != "")
                {
                    txtOutTime.Text = dt.Rows[0]["Outtime"].ToString();

                }
                if (dt.Rows[0]["Description"].ToString() != null && dt.Rows[0]["Description"].ToString() != "")
                {
                    txtReason.Text = dt.Rows[0]["Description"].ToString();

                }
                if (dt.Rows[0]["AuthorizedPersonNActionTaken"].ToString() != null && dt.Rows[0]["AuthorizedPersonNActionTaken"].ToString() != "")
                {
                    txtAuthPerson.Text = dt.Rows[0]["AuthorizedPersonNActionTaken"].ToString();

                }
            }
            obj = null;
            ht = null;
            dt = null;
            // Reached only if nothing above threw, and set even when no row came back, so the form
            // stays in update mode for that ID.
            btnSave.Text = "Update";
            #endregion
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
        #endregion
    }
    #endregion
    #region UPDATE

    #region UPDATE
    /// <summary>
    /// Sends the date, out time, reason and authorised-person text for the record whose ID the
    /// Edits command stored, using Identity Update. No employee or financial year is sent. A result
    /// above zero shows the success popup and anything else the not-updated one. Exceptions are
    /// caught here, so btnSave_Click's catch never sees them and it rebinds the grid either way.
    /// </summary>
    private void Update()
    {
        #region TRY
        try
        {
            #region DATA
            SmsServicesClient obj1 = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            //Getting id Parameter
            int ID;
            // Convert.ToInt32 turns a missing ViewState entry into 0, so an update reached without
            // an Edits command targets ID 0.
            ID = Convert.ToInt32(this.ViewState["ID"]);
            ht.Add("ID", ID);

            ht.Add("Date", txtDate.Text);
            ht.Add("Outtime", txtOutTime.Text);
            ht.Add("Description", txtReason.Text);
            ht.Add("AuthorizedPersonNActionTaken", txtAuthPerson.Text);

            ht.Add("Identity", "Update");
            //Passing Values To Tble Parameter Usp
            int saveStatus = obj1.GetExecuteQuery("USP_tblStudentGatePass", ht);
            if (saveStatus > 0)
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Update Sucessfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
            else
            {
                lblShowMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            obj1 = null;
            ht = null;
            #endregion
        }
        catch (Exception ex)
        {
            lblShowMsg.ForeColor = Color.Red;
            lblShowMsg.Text = ex.Message;
        }
        #endregion
    }
    #endregion


    #endregion
    #region DELETE
    /// <summary>
    /// Deletes the pass with the given ID using Identity Delete and writes the outcome into
    /// lblErrormsg, the label the Deletes command made visible. The grid is rebound only on a
    /// result above zero, which also refreshes the stored record count.
    /// </summary>
    private void Delete(int ID)
    {
        #region TRY
        try
        {
            #region DATA
            SmsServicesClient obj = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            //Getting identity Parameter
            ht.Add("Identity", "Delete");
            //Getting id Parameter
            ht.Add("ID", ID);
            int saveStatus = obj.GetExecuteQuery("USP_tblStudentGatePass", ht);
            if (saveStatus > 0)
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale1' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindGrdShowAllGatePassEmp();
            }
            else
            {
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            obj = null;
            ht = null;
            #endregion
        }
        catch (Exception ex)
        {
            lblErrormsg.ForeColor = Color.Red;
            lblErrormsg.Text = ex.Message;
        }
        #endregion
    }
    #endregion
    #region CLEAR ALL FIELD
    /// <summary>
    /// Resets the form fields and hides both message labels. Setting SelectedIndex to -1 clears the
    /// selection, so the list shows its first item, the "Select" placeholder when BindEmp added
    /// one. The button text and stored ID are left alone, and callers set the text themselves.
    /// </summary>
    private void Clear()
    {


        ddlEmployeeName.SelectedIndex = -1;
        txtDate.Text = string.Empty;
        txtOutTime.Text = string.Empty;
        txtReason.Text = string.Empty;
        txtAuthPerson.Text = string.Empty;
        
        lblShowMsg.Style.Add("display", "none");
        lblErrormsg.Style.Add("display", "none");




    }
    #endregion
    #region GO PAGE BUTTON
    /// <summary>
    /// Jumps to the page typed in the page box when it lies within the page count, taken as the
    /// stored total over 10 rows per page and rounded up. For example, 23 records give 2.3, rounded
    /// to 3, so pages 1 to 3 rebind and 4 does nothing. A non-numeric entry makes Convert throw and
    /// its message is shown. An empty box or 0 shows the zero/blank popup.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        #region TRY
        try
        {
            #region CHECK
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                #region COUNT & ROUND PAGEACOUNT
                double pagecount = Convert.ToDouble(this.ViewState["CountRecord"]) / 10;
                //Round Off To Next Nearest Int
                double pageroundcount = Math.Ceiling(pagecount);
                #endregion

                if (pageroundcount >= Convert.ToInt32(txtPageNo.Text))
                {
                    // Stored for the paging buttons; the bind itself still reads the page box
                    // first while it holds a value.
                    this.ViewState["PageNumber"] =Convert.ToInt32(txtPageNo.Text);
                    BindGrdShowAllGatePassEmp();
                }
            }
            else
            {
                lblErrormsg.Style.Add("display", "block");
                lblErrormsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

            }
            #endregion
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
        #endregion
    }
    #endregion
    #region Search202012310200
    /// <summary>
    /// Starts a new search from page 1. The page box is emptied so the bind takes page 1 from
    /// ViewState rather than an old typed page, and that bind picks up the search box text. The
    /// labels are hidden again afterwards, so any error text written during the bind stays hidden.
    /// </summary>
    protected void imgbtnSearch_Click(object sender, ImageClickEventArgs e)
    {
        this.ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblErrormsg.Style.Add("display", "none");
        BindGrdShowAllGatePassEmp();
        lblErrormsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
    }
    #endregion
    #region IMAGE BUTTON CLOSE CLICK
    /// <summary>
    /// Hides the popup and its backdrop and resets the form; the button text is left as is, and the
    /// next Add New or Edits sets it again.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        Clear();
    }
    #endregion
    #region PREVIOUS BUTTON INDEX CHANGED
    /// <summary>
    /// Moves back one page, never below 1; for example, page 3 rebinds as page 2, and on page 1
    /// nothing happens.
    /// </summary>
    protected void imgPreviuos_Click(object sender, ImageClickEventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        #region TRY
        try
        {
            //Clear and set textbox text
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(this.ViewState["PageNumber"]) > 1)
            {

                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) - 1;
                BindGrdShowAllGatePassEmp();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
        #endregion
    }
    #endregion
    #region NEXT BUTTON INDEX CHANGED
    /// <summary>
    /// Moves forward one page after emptying the page box, so the bind reads the ViewState page. It
    /// divides the stored record count by the current page number, rounds up, and advances only
    /// when the result exceeds 10. For example, 35 records on page 1 give 35, so it moves to page
    /// 2. On page 3 they give 11.67, rounded to 12, so it moves to 4. On page 4 they give 8.75,
    /// rounded to 9, so it stays.
    /// </summary>
    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblErrormsg.Style.Add("display", "none");
        lblShowMsg.Style.Add("display", "none");
        #region TRY
        try
        {
            //Clear and set textbox text
            txtPageNo.Text = string.Empty;
            #region COUNT & ROUND PAGEACOUNT
            double pagecount = Convert.ToDouble(this.ViewState["CountRecord"]) / Convert.ToDouble(this.ViewState["PageNumber"]);

            //Round Off To Next Nearest Int
            double pageroundcount = Math.Ceiling(pagecount);
            #endregion

            if (pageroundcount > 10)
            {

                this.ViewState["PageNumber"] = Convert.ToInt32(this.ViewState["PageNumber"]) + 1;
                BindGrdShowAllGatePassEmp();
            }
        }
        catch (Exception ex)
        {
            lblErrormsg.Text = ex.Message;
        }
        #endregion
    }
    #endregion
}
