/*
 * Runs a list-and-edit page for route stops: a paged, searchable grid of route detail records and
 * a pop-up form for adding or changing one. Every grid read and record write goes through a new
 * web-service client to the stored procedure USP_mstRouteDetails. An "Identity" entry in the
 * Hashtable picks the operation (GridBind, Insert, Update, GetData, Delete), and the two
 * drop-downs are filled from Usp_MasterBindData. The current page number and record count live in
 * ViewState, the record being edited in ViewState["ID"], and the Save button's caption doubles as
 * the insert-or-update mode flag. The pop-up opens and closes by setting the display style of the
 * light and fade elements.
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
using System.Drawing;
using System.Web.SessionState;

/// <summary>
/// Implements IRequiresSessionState so Session["FY"] can be read when the grid is queried and when
/// a record is inserted.
/// </summary>
public class Masters_RouteDetail : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    #region Variable Declaration

    protected System.Web.UI.ScriptManager ScriptManager1;
    protected System.Web.UI.UpdateProgress UpdateProgress2;
    protected System.Web.UI.WebControls.Label lblPageName;
    protected System.Web.UI.WebControls.TextBox txtSearchRouteName;
    protected System.Web.UI.WebControls.ImageButton btnSearch;
    protected System.Web.UI.WebControls.Label lblMsgSearch;
    protected System.Web.UI.WebControls.Button hlinkbtnAddnew;
    protected System.Web.UI.WebControls.GridView grdShowRouteDetail;
    protected System.Web.UI.WebControls.Label lblRecordCount;
    protected System.Web.UI.WebControls.Button btnPrev;
    protected System.Web.UI.WebControls.Button btnNext;
    protected System.Web.UI.WebControls.TextBox txtPageNo;
    protected System.Web.UI.WebControls.Button btnGo;
    protected System.Web.UI.WebControls.Panel panelShowFeeAmount;
    protected System.Web.UI.WebControls.ImageButton imgClose;
    protected System.Web.UI.WebControls.Label lblRoute;
    protected System.Web.UI.WebControls.DropDownList ddlRoute;
    protected System.Web.UI.WebControls.Label lblStop;
    protected System.Web.UI.WebControls.DropDownList ddlStop;
    protected System.Web.UI.WebControls.Label lblArivalTime;
    protected System.Web.UI.WebControls.TextBox txtArivalTime;
    protected System.Web.UI.WebControls.Label lblStoppage;
    protected System.Web.UI.WebControls.TextBox txtStoppage;
    protected System.Web.UI.WebControls.Label lblShowMsg;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnReset;
    /// <summary>
    /// light and fade are the pop-up's HTML elements; their inline display style alone decides
    /// whether the form is visible.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlGenericControl light;
    protected System.Web.UI.HtmlControls.HtmlGenericControl fade;
    protected System.Web.UI.UpdatePanel UpdatePanel1;

    #endregion

    #region Pageon Load

    /// <summary>
    /// Binds the grid and both drop-downs only on the first request; on postbacks their contents
    /// come back from view state, which GetData relies on when it sets SelectedValue.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if(!IsPostBack)
        {
            // Paging starts at page 1, which BindGrdMain reads whenever the page-number box is
            // empty.
            ViewState["PageNumber"] = 1;
            BindGrdMain();
            BindRoute();
            BindStop();
        }
    }

    #endregion

    #region Method to Bind Grid View

    /// <summary>
    /// Loads one page of records into the grid and records the count that paging uses; any failure
    /// leaves the grid as it was and shows the exception text in lblMsgSearch.
    /// </summary>
    private void BindGrdMain()
    {
        try
        {
            WebService.SmsServicesClient SMSServices = new WebService.SmsServicesClient();
            Hashtable HashTable = new Hashtable();
            DataTable DataTable = new DataTable();
            HashTable.Add("Identity", "GridBind");
            HashTable.Add("FY", Session["FY"]);

            // A typed page number takes precedence over ViewState, so callers that page by
            // ViewState clear txtPageNo first; non-numeric text throws here and lands in the
            // catch.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                HashTable.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                HashTable.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }

            // The search term is sent only when something was typed, so an empty box asks for all
            // routes.
            if (txtSearchRouteName.Text != null && txtSearchRouteName.Text != string.Empty && txtSearchRouteName.Text != "")
            {
                HashTable.Add("search", txtSearchRouteName.Text.Trim());
            }          

            DataTable = SMSServices.GetTable("USP_mstRouteDetails", HashTable);

            if (DataTable.Rows.Count > 0)
            {
                grdShowRouteDetail.DataSource = DataTable;
                grdShowRouteDetail.DataBind();
                // The count comes from a "count" column on the first returned row; btnGo divides
                // it by ten to get the number of pages.
                lblRecordCount.Text = DataTable.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = DataTable.Rows[0]["count"];
            }
            else
            {
                // An empty result is still bound so the grid shows no stale rows, and the count
                // drops to zero.
                grdShowRouteDetail.DataSource = DataTable;
                grdShowRouteDetail.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }

            SMSServices = null;
            HashTable = null;
            DataTable = null;
        }
        catch (Exception Ex)
        {
            lblMsgSearch.Text = Ex.Message;
        }
    }

    #endregion

    #region Method to Bind Route

    /// <summary>
    /// Fills the route drop-down with FullName as text and ID as value, with a "Select" entry
    /// first.
    /// </summary>
    private void BindRoute()
    {
        try
        {
            WebService.SmsServicesClient SMSServices = new WebService.SmsServicesClient();
            Hashtable HashTable = new Hashtable();
            DataTable DataTable = new DataTable();
            HashTable.Add("Identity", "mstBindDD");

            HashTable.Add("TableName", "Route");
           
            DataTable = SMSServices.GetTable("Usp_MasterBindData", HashTable);
            // The placeholder row is inserted at index 0 before binding so it becomes the first
            // item, with value "0".
            DataRow NewRow = DataTable.NewRow();           
            NewRow["FullName"] = "Select";
            NewRow["ID"] = "0";
            DataTable.Rows.InsertAt(NewRow, 0);
            ddlRoute.DataSource = DataTable;
            ddlRoute.DataTextField = "FullName";
            ddlRoute.DataValueField = "ID";
            ddlRoute.DataBind();
            SMSServices = null;
            HashTable = null;
            DataTable = null;
        }
        catch (Exception Ex)
        {
            lblMsgSearch.Text = Ex.Message;
        }
    }


    #endregion

    #region Method to Bind Stop

    /// <summary>
    /// Same as BindRoute, but asks Usp_MasterBindData for the "Busstop" table and fills the stop
    /// drop-down.
    /// </summary>
    private void BindStop()
    {
        try
        {
            WebService.SmsServicesClient SMSServices = new WebService.SmsServicesClient();
            Hashtable HashTable = new Hashtable();
            DataTable DataTable = new DataTable();
            HashTable.Add("Identity", "mstBindDD");
            HashTable.Add("TableName", "Busstop");

            DataTable = SMSServices.GetTable("Usp_MasterBindData", HashTable);
            DataRow NewRow = DataTable.NewRow();
            NewRow["FullName"] = "Select";
            NewRow["ID"] = "0";
            DataTable.Rows.InsertAt(NewRow, 0);
            ddlStop.DataSource = DataTable;
            ddlStop.DataTextField = "FullName";
            ddlStop.DataValueField = "ID";
            ddlStop.DataBind();
            SMSServices = null;
            HashTable = null;
            DataTable = null;
        }
        catch (Exception Ex)
        {
            lblMsgSearch.Text = Ex.Message;
        }
    }

    #endregion

    #region Method to Add New

    /// <summary>
    /// Opens the pop-up in insert mode: empty fields, route unlocked, caption "Save", and no
    /// message left over from an earlier save.
    /// </summary>
    protected void hlinkbtnAddnew_Click(object sender, EventArgs e)
    {
        light.Style.Add("display", "block");
        fade.Style.Add("display", "block");
        Clear();
        ddlRoute.Enabled = true;
        btnSave.Text = "Save";
        lblShowMsg.Text = string.Empty;
    }

    #endregion

    #region Method to Close PopUp

    /// <summary>
    /// Hides the pop-up and clears the grid-area message; the form fields and caption are left as
    /// they are until the next Add new or edit.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblMsgSearch.Text = string.Empty;
    }

    #endregion

    #region Method to Save Data

    /// <summary>
    /// Writes the pop-up form through USP_mstRouteDetails; the button caption chooses insert or
    /// update, and exceptions show in the pop-up's own message label.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // The insert branch does not change the caption, so the "Update" test below cannot
            // also run in the same click.
            if (btnSave.Text == "Save")
            {
                WebService.SmsServicesClient SMSServices = new WebService.SmsServicesClient();
                Hashtable HashTable = new Hashtable();
                // Only the insert passes the session's FY; the update names its row by ID instead.
                HashTable.Add("FY", Session["FY"]);
                HashTable.Add("Identity", "Insert");
                HashTable.Add("RouteID", Convert.ToInt32 (ddlRoute.SelectedValue.ToString ()));
                HashTable.Add("StandID", Convert.ToInt32(ddlStop.SelectedValue.ToString()));
                HashTable.Add("ArrivalTime", txtArivalTime.Text);
                HashTable.Add("Stoppage", txtStoppage.Text);
                // A result above zero is treated as success and the grid is rebound; the pop-up
                // stays open with its fields filled.
                int Result = SMSServices.GetExecuteQuery("USP_mstRouteDetails", HashTable);
                if (Result > 0)
                {
                    lblShowMsg.ForeColor = System.Drawing.Color.Green;
                    lblShowMsg.Text = "Record Saved Sucessfully";                  
                    BindGrdMain();
                }
                else
                {
                    lblShowMsg.ForeColor = System.Drawing.Color.Red;
                    lblShowMsg.Text = "Record not Saved Sucessfully";
                }
                SMSServices = null;
                HashTable = null;
            }

            // Update mode is set only by GetData after a record loads, and ViewState["ID"] holds
            // that record's key across the postback.
            if (btnSave.Text == "Update")
            {
                WebService.SmsServicesClient SMSServices = new WebService.SmsServicesClient();
                Hashtable HashTable = new Hashtable();
                // ViewState["ID"] was stored as a string by the row command, so it is converted
                // back to an int here.
                System.Int32 ID = Convert.ToInt32(ViewState["ID"]);
                HashTable.Add("ID", ID);
                HashTable.Add("Identity", "Update");            
                HashTable.Add("RouteID", Convert.ToInt32(ddlRoute.SelectedValue.ToString()));
                HashTable.Add("StandID", Convert.ToInt32(ddlStop.SelectedValue.ToString()));
                HashTable.Add("ArrivalTime", txtArivalTime.Text);
                HashTable.Add("Stoppage", txtStoppage.Text);
                int Result = SMSServices.GetExecuteQuery("USP_mstRouteDetails", HashTable);
                if (Result > 0)
                {
                    lblShowMsg.ForeColor = System.Drawing.Color.Green;
                    lblShowMsg.Text = "Record Update Sucessfully";                
                    BindGrdMain();
                }
                else
                {
                    lblShowMsg.ForeColor = System.Drawing.Color.Red;
                    lblShowMsg.Text = "Record not Update Sucessfully";
                }
                SMSServices = null;
                HashTable = null;
            }
        }
        catch (Exception Ex)
        {
            // The colour is not set here, so it keeps whatever the last save message used.
            lblShowMsg.Text = Ex.Message;
        }
    }
    #endregion    

    #region Method for Edit and Delete

    /// <summary>
    /// Handles the grid's custom "Edits" and "Deletes" commands; CommandArgument carries the record
    /// ID and must parse as an int.
    /// </summary>
    protected void grdShowRouteDetail_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            // The ID is kept in ViewState so the later Save click in update mode can send it.
            string ID = e.CommandArgument.ToString();
            ViewState["ID"] = ID;
            // The route drop-down is locked in edit mode, so an update changes only the stop, time
            // and stoppage. Add new, Reset and a failed load unlock it again.
            ddlRoute.Enabled = false;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            lblShowMsg.Text = string.Empty;
            // Loading runs after the pop-up is shown so a missing or failing record can close it
            // again through AbandonEdit.
            GetData(Convert.ToInt32(ID));
        }
        if (e.CommandName == "Deletes")
        {
            // Deletes immediately on the command.
            string ID = e.CommandArgument.ToString();
            Delete(Convert.ToInt32(ID));
        }
    }

    #endregion

    #region Method Get Data

    /// <summary>
    /// Fills the pop-up from one record. The caption switches to "Update" only when a row comes
    /// back; a missing record clears the form, returns it to insert mode and closes the pop-up.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient SMSServices = new WebService.SmsServicesClient();
            Hashtable HashTable = new Hashtable();
            DataTable DataTable = new DataTable();
            HashTable.Add("ID", ID);
            HashTable.Add("Identity", "GetData");
            DataTable = SMSServices.GetTable("USP_mstRouteDetails", HashTable);

            if (DataTable.Rows.Count > 0)
            {
                txtArivalTime.Text = DataTable.Rows[0]["ArrivalTime"].ToString();
                txtStoppage.Text = DataTable.Rows[0]["Stoppage"].ToString();              
                // Setting SelectedValue throws when the id is not among the bound items. The
                // exception is caught below and the form is cleared and closed.
                ddlStop.SelectedValue = DataTable.Rows[0]["StandID"].ToString();                
                // The route is set after the stop; if either value is missing from its list, the
                // caption stays as it was and the catch resets the form.
                ddlRoute.SelectedValue = DataTable.Rows[0]["RouteID"].ToString();             
                btnSave.Text = "Update";
            }
            else
            {
                AbandonEdit();
            }
            SMSServices = null;
            HashTable = null;
            DataTable = null;
        }
        catch(Exception Ex)
        {
            AbandonEdit();
            lblMsgSearch.Text = Ex.Message;
        }
    }

    /// <summary>
    /// Puts the form back into insert mode and hides it, undoing everything the edit command set
    /// up.
    /// </summary>
    private void AbandonEdit()
    {
        Clear();
        btnSave.Text = "Save";
        ddlRoute.Enabled = true;
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
    }

    #endregion

    #region Method for Delete

    /// <summary>
    /// Runs the Delete operation for one ID; on success it shows a green message and rebinds the
    /// current page.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {
            WebService.SmsServicesClient SMSServices = new WebService.SmsServicesClient();
            Hashtable HashTable = new Hashtable();
            DataTable DataTable = new DataTable();
            HashTable.Add("Identity", "Delete");
            HashTable.Add("ID", ID);
            int Result = SMSServices.GetExecuteQuery("USP_mstRouteDetails", HashTable);
            // A result of zero or less leaves the grid and the message label untouched.
            if (Result > 0)
            {
                lblMsgSearch.ForeColor = System.Drawing.Color.Green;
                lblMsgSearch.Text = "Record Deleted Successfully";
                BindGrdMain();
            }
            SMSServices = null;
            HashTable = null;
        }
        catch(Exception Ex)
        {
            lblMsgSearch.ForeColor = System.Drawing.Color.Red;
            lblMsgSearch.Text = Ex.Message;
        }
    }


    #endregion

    #region Method for Search Button

    /// <summary>
    /// A new search restarts at page 1, and the page box is cleared because BindGrdMain would
    /// otherwise prefer it over ViewState.
    /// </summary>
    protected void btnSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGrdMain();
    }

    #endregion

    #region Method for Clear Data

    /// <summary>
    /// Clears the pop-up's inputs; the caption, route lock and visibility are left to the callers.
    /// </summary>
    private void Clear()
    {
        txtArivalTime.Text = string.Empty;
        txtStoppage.Text = string.Empty;     
        // An index of -1 clears the selection, so each list shows its first item, the "Select"
        // placeholder.
        ddlRoute.SelectedIndex = -1;
        ddlStop.SelectedIndex = -1;
    }

    #endregion

    #region Method for Reset Button

    /// <summary>
    /// Returns the open pop-up to insert mode without closing it, so a record being edited is
    /// dropped and a new one can be typed.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Clear();
        btnSave.Text = "Save";
        lblShowMsg.Text = string.Empty;
        ddlRoute.Enabled = true;
    }

    #endregion

    #region Method for Prev Button

    /// <summary>
    /// Steps back one page, stopping at page 1; the page box is cleared first so BindGrdMain pages
    /// by ViewState.
    /// </summary>
    protected void btnPrev_Click(object sender, EventArgs e)
    {
        try
        {
            txtPageNo.Text = string.Empty;

            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindGrdMain();
            }
        }
        catch (Exception Ex)
        {
            lblMsgSearch.Text = Ex.Message;
        }
    }

    #endregion

    #region Method for Next Button

    /// <summary>
    /// Steps forward one page using ViewState; the box is cleared for the same reason as in
    /// btnPrev.
    /// </summary>
    protected void btnNext_Click(object sender, EventArgs e)
    {
        try
        {
            txtPageNo.Text = string.Empty;
            double Page = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double Page1 = Math.Ceiling(Page);
            if (Page1 > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindGrdMain();
            }
        }
        catch (Exception Ex)
        {
            lblMsgSearch.Text = Ex.Message;
        }
    }

    #endregion

    #region Method for Go Button

    /// <summary>
    /// Jumps to the page typed in txtPageNo after checking it against the page count; a number past
    /// the last page is ignored without a message.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        try
        {
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // The page count assumes ten rows a page: 45 records gives 4.5, rounded up to 5
                // pages, so typing 5 is accepted and 6 is ignored.
                double Page = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(10);
                double Page1 = Math.Ceiling(Page);
                if (Page1 >= Convert.ToInt32(txtPageNo.Text))
                {
                    lblMsgSearch.Text = string.Empty;
                    // Storing the page in ViewState keeps it for Prev and Next once the box is
                    // cleared.
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindGrdMain();
                }

            }
            else
            {
                // Blank and "0" are refused here; other text that is not a number throws in
                // Convert.ToInt32 and its message appears instead.
                lblMsgSearch.ForeColor = System.Drawing.Color.Red;
                lblMsgSearch.Text = "Can't go by Zero(0) or blank text.";
            }
        }
        catch (Exception Ex)
        {
            lblMsgSearch.Text = Ex.Message;
        }
    }
    #endregion
}
