/*
 * Code-behind for a paged list of exam marking entries with code, name and a max-marks-include
 * choice, with add, edit and delete through a popup form. Every read and write goes through one
 * stored procedure called over the SmsServicesClient service, and a Hashtable "Identity" value
 * picks the operation: GridBind, GetData, INSERT, Update or Delete. Page_Load fills the UADD,
 * UDELETE, UEDIT, UPRINT and UVIEW flags in ViewState on the first request, and each later handler
 * checks those flags before acting. The current page number and the total record count also live
 * in ViewState, so the grid load and paging handlers depend on each other's stored values.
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
using System.Data.SqlClient;
using System.Collections;
using System.Security.Cryptography;
using WebService;
using System.Web.Configuration;
using System.Data.OleDb;
public partial class Exam_ExamShowDisplay : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing UserID in the session sends the user to the login page and ends the response.
        if (Session["UserID"] != null)
        {
            // Permission flags and the page number are set only on the first request, and
            // ViewState carries them across postbacks. If UserType is neither ADMIN nor USER, no
            // flags are set and the content stays hidden.
            if (!IsPostBack)
            {
                ViewState["PageNumber"] = 1;
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    GridViewExamShowDisplayLoad();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission always fills UVIEW, so the read on the next line has a value
                    // even when the service call failed.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        GridViewExamShowDisplayLoad();
                    }
                    else
                    {                        
                        // The label receives raw HTML, so the popup markup is rendered as written.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
            }
        }
        else { Response.Redirect("~/Login.aspx", true); }
    }
    /// <summary>
    /// Asks the login procedure for the first row of the user's rights on the "Set
    /// Marking(AB/ML/NA)" menu. The flags are stored as the row values' ToString text, and callers
    /// compare them with the exact text "True".
    /// </summary>
    private void CheckPermission()
    {
        // If the service call throws, every flag is "False" and the message is shown.
        try
        {
            SmsServicesClient client = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Set Marking(AB/ML/NA)");
            dt = client.GetTable("USP_login", ht);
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
            client = null;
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
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Opens the popup in insert mode. Setting the button text to "Save" is what makes
    /// BtnSave_Click take the INSERT branch.
    /// </summary>
    protected void btnADD_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
            BtnSave.Text = "Save";
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
        }
        else
        {
            lblMessage.Style.Add("display", "block");
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Hides the popup and backdrop, reloads the grid and empties the form fields and both message
    /// labels.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        GridViewExamShowDisplayLoad();
        clear();
    }
    /// <summary>
    /// The mode comes from the button text: "Save" is set by btnADD_Click and "Update" by GetData.
    /// The matching flag is checked again, so a button click without the right still ends at
    /// Permission Denied.
    /// </summary>
    protected void BtnSave_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "block");
        if (BtnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
        {
            SmsServicesClient client = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("Code", txtCode.Text.Trim());
            ht.Add("Name", txtName.Text.Trim());           
            ht.Add("MaxMarksInclude", ddlMaxMarksInclude.SelectedItem.Text);
            ht.Add("Identity", "INSERT");
            // A result above zero counts as success and reloads the grid. Zero or a negative value
            // shows the failure popup.
            int result = client.GetExecuteQuery("USP_mstExamABMLNA", ht);
            if (result > 0)
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                GridViewExamShowDisplayLoad();
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Record not Saved..!!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            client = null;
            ht = null;
        }
        else if (BtnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
        {
            lblMsg.Style.Add("display", "block");
            SmsServicesClient client = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            // The record key comes from the hidden lblId label that GetData filled when the row
            // was opened for editing.
            ht.Add("ID", lblId.Text);
            ht.Add("Code", txtCode.Text.Trim());
            ht.Add("Name", txtName.Text.Trim());
            ht.Add("MaxMarksInclude", ddlMaxMarksInclude.SelectedItem.Text);
            ht.Add("Identity", "Update");
            int result = client.GetExecuteQuery("USP_mstExamABMLNA", ht);
            if (result > 0)
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                GridViewExamShowDisplayLoad();
            }
            else
            {
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            client = null;
            ht = null;
        }
        else
        { lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>"; }
    }
    /// <summary>
    /// Empties only the name and code boxes. The dropdown, lblId and the button mode stay as they
    /// were.
    /// </summary>
    protected void Btnrest_Click(object sender, EventArgs e)
    {
        txtName.Text = string.Empty;
        txtCode.Text = string.Empty;
        
    }
    /// <summary>
    /// The command argument holds the row's integer key. "Edits" loads the row into the popup, and
    /// "Deletes" removes it at once with no confirmation step.
    /// </summary>
    protected void GridExamShowDisplay_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            lblMessage.Style.Add("display", "none");
            if (ViewState["UEDIT"].ToString() == "True")
            {
                string KeyID = e.CommandArgument.ToString();
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                lblMessage.Style.Add("display", "none");
                // Convert.ToInt32 throws on a non-numeric argument, and this handler has no try
                // block around it.
                GetData(Convert.ToInt32(KeyID));               
            }
            else 
            {
                lblMessage.Style.Add("display", "block");
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        if (e.CommandName == "Deletes")
        {
            lblMessage.Style.Add("display", "none");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                    string KeyID = e.CommandArgument.ToString();
                    Delete(Convert.ToInt32(KeyID));                   
            }            
            else
            {
                lblMessage.Style.Add("display", "block");
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }

    /// <summary>
    /// A non-empty, non-"0" page box takes priority over the stored PageNumber. The prev and next
    /// handlers clear that box first so the stored number is used. If the call fails, the exception
    /// message is shown as a browser alert through ShowMessage.
    /// </summary>
    protected void GridViewExamShowDisplayLoad()
    {
        try
        {
            SmsServicesClient client = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "GridBind");
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            { ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim())); }
            else { ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"])); }
            dt = client.GetTable("USP_mstExamABMLNA", ht);
            if (dt.Rows.Count > 0)
            {
                GridExamShowDisplay.DataSource = dt;
                GridExamShowDisplay.DataBind();
                // The total record count is read from the "count" column of the first returned
                // row. btnGrdGO_Click and btnNext_Click use the stored copy to work out the paging
                // limits.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // On an empty result the grid is unbound and the count becomes 0, so later paging
                // arithmetic starts from zero.
                GridExamShowDisplay.DataSource = null;
                GridExamShowDisplay.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            client = null;
            ht = null;
            dt=null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Fills the popup form from the record with the given key and switches the button to "Update".
    /// If no row comes back, the form and the button text are left unchanged.
    /// </summary>
    private void GetData(int ID)
    {
        SmsServicesClient client = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataTable dt = new DataTable();
        ht.Add("Identity", "GetData");
        ht.Add("ID", ID);
        dt = client.GetTable("USP_mstExamABMLNA", ht);
        if (dt.Rows.Count > 0)
        {
            BtnSave.Text = "Update";
            lblId.Text = dt.Rows[0]["ID"].ToString();
            txtCode.Text = dt.Rows[0]["Code"].ToString();
            txtName.Text = dt.Rows[0]["Name"].ToString();
            // Setting Text on the dropdown selects the item whose value matches the stored
            // MaxMarksInclude string.
            ddlMaxMarksInclude.Text = dt.Rows[0]["MaxMarksInclude"].ToString();
            client = null;
            ht = null;
            dt = null;            
        }
    }

    /// <summary>
    /// Deletes by key and reloads the grid on success. A thrown exception is only written to the
    /// console, so the user sees no message in that case.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            SmsServicesClient client = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            ht.Add("ID", ID);
            ht.Add("Identity", "Delete");
            int result = client.GetExecuteQuery("USP_mstExamABMLNA", ht);
            if (result > 0)
            {   lblMessage.Style.Add("display", "block");
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                GridViewExamShowDisplayLoad();
            }
            else
            {
                lblMessage.Style.Add("display", "block");
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            client = null;
            ht = null;
        }
        catch(Exception ex)
        { Console.WriteLine(ex); }
    }

    /// <summary>
    /// Resets the form fields and hides both message labels. It does not touch lblId or the button
    /// text, because btnADD_Click or GetData sets the mode again before the next save.
    /// </summary>
    private void clear()
    {
       txtName.Text = string.Empty;
       txtCode.Text = string.Empty;
       lblMessage.Text = string.Empty;
       lblMsg.Text = string.Empty;
       lblMsg.Style.Add("display", "none");
       lblMessage.Style.Add("display", "none");
     
    }
    /// <summary>
    /// Jumps to a typed page only if it lies within the page count, which is the stored count
    /// divided by 10 and rounded up. For example, 35 records give 3.5, rounded to 4, so entering 5
    /// silently does nothing. Non-numeric input throws inside Convert, and the exception message is
    /// shown in the label.
    /// </summary>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "block");
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double pages = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double pageCount = Math.Ceiling(pages);
                if (pageCount >= Convert.ToInt32(txtPageNo.Text)) { ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text); GridViewExamShowDisplayLoad(); }
            }
            else { lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>"; }
        }
        catch (Exception ex)
        { lblMessage.Text = ex.Message; }
    }
    /// <summary>
    /// Steps back one page only while the stored page number is above 1, so page 1 stays put.
    /// </summary>
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            { ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;  GridViewExamShowDisplayLoad(); }
        }
        catch (Exception ex)
        { lblMessage.Text = ex.Message; }
    }
    /// <summary>
    /// Divides the stored count by the current page number, rounds up, and advances only if the
    /// result is above 10. With 35 records, page 1 gives 35 and moves on, page 2 gives 17.5 rounded
    /// to 18, page 3 gives about 11.67 rounded to 12, and page 4 gives 8.75 rounded to 9, so paging
    /// stops at page 4.
    /// </summary>
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        try
        {
           txtPageNo.Text = string.Empty;
            double recordsPerPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);
            if (roundedRecordsPerPage > 10) { ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1; GridViewExamShowDisplayLoad(); }
        }
        catch (Exception ex)
        { lblMessage.Text = ex.Message; }
    }

    /// <summary>
    /// Shows a message as a browser alert once the page loads. The text is JavaScript-encoded so
    /// quotes and line breaks fit inside the single-quoted string. Scripts registered under the
    /// same key "Confirmation" are added only once per response.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", script, true);
    }

}
