/*
 * Maintains a table of grades, each with a from and to percentage for the session's FY value,
 * through SmsServicesClient calls that name USP_mstExamAttGrade; the Identity entry in each
 * parameter Hashtable selects the operation. On the first request only, Page_Load puts the add,
 * delete, edit, print and view rights into view state, either all granted for admins or loaded by
 * CheckPermission, and then binds the grid and the two FY labels. The add, edit, delete and copy
 * handlers read those view-state rights before calling the service. One popup form serves both
 * insert and update, and the Save button's text picks the mode. Paging state is kept in view state
 * as PageNumber and CountRecord.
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

public partial class Exam_AttGrading : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Everything below requires a logged-in session; without one the page redirects to the
        // login page. Passing true ends the request there, so nothing else runs.
        if (Session["UserID"] != null)
        {
            // Rights and bindings are set only on the first GET. View state carries the rights
            // strings to every later postback, so the event handlers read them without calling the
            // service again.
            if (!IsPostBack)
            {

                // Page 1 is the start; GradingGridBind uses this value whenever the page-number
                // box is empty or "0".
                ViewState["PageNumber"] = 1;
                ViewState["PTypes"] = Request.QueryString["Type"];

                // Admins get every right as the literal string "True" without a service call. The
                // handlers compare against exactly that string, so the casing must match.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    GradingGridBind();
                    BindPerformance();
                    BindData();
                    BindData1();

                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission must run first because it is what writes UVIEW. It writes
                    // that key on success, on an empty result and on an exception, so the check
                    // below always finds it set.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        GradingGridBind();
                        BindPerformance();
                        BindData();
                        BindData1();
                    }
                    else
                    {
                        // A user without the view right gets only this message. The grid and
                        // labels are not bound, so their content is not loaded for this user.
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
    /// Loads the add, delete, edit, print and view rights for the "Grading System" menu into view
    /// state as the strings "True" or "False". If no row comes back, or the call throws, all
    /// rights are denied.
    /// </summary>
    private void CheckPermission()
    {
        // Any exception, such as a service fault or a missing column, falls to the catch below.
        // That catch denies all five rights and shows the exception text.
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();

            ht.Add("Identity", "CheckPermission");
            ht.Add("UserName", Session["UserName"]);
            ht.Add("Password", Session["Password"]);
            ht.Add("MenuName", "Grading System");
            // Only the first returned row is read. Each column is stored with ToString, so a value
            // grants a right only if it reads exactly "True".
            dt = obj.GetTable("USP_login", ht);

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
            obj = null;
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

    protected void btnADD_Click(object sender, EventArgs e)
    {
        // Hides any earlier message first, so only the result of this click is shown.
        lblMsg.Style.Add("display", "none");

        if (ViewState["UADD"].ToString() == "True")
        {
            // Resets the form to insert mode; the same button switches to "Update" when GetData
            // loads a row for editing.
            btnSave.Text = "Save";
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
        }
        else
        {
            lblMsg.Style.Add("display", "block");
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        // clear empties the fields and messages but leaves the Save button's text as it is; btnADD
        // and GetData set that text again before the form is next used.
        clear();
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "block");
        // The button text decides insert or update, and the matching right must also be "True". A
        // "Save" click without the add right falls through to the last branch and shows Permission
        // Denied.
        if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();

            // The percentages are sent as the raw textbox strings; the numeric parse below only
            // gates whether the call is made at all.
            ht.Add("FY", Session["FY"]);
            ht.Add("Grade", txtGrade.Text);
            ht.Add("FromPer", txtFrom.Text);
            ht.Add("ToPer", txtTo.Text);

                  // The lower bound must be strictly less than the upper bound; equal bounds are
                  // rejected. Text that is empty or not a number is rejected the same way.
                  double fromPer, toPer;
                  // Example: from "40" and to "60" pass and the insert runs; from "60" and to "40"
                  // fail, and the service is not called.
                  if (double.TryParse(txtFrom.Text, out fromPer) && double.TryParse(txtTo.Text, out toPer) && fromPer < toPer)
                {
                    ht.Add("Identity", "Insert");
                    int ret = obj.GetExecuteQuery("USP_mstExamAttGrade", ht);
                    // A return greater than 0 counts as saved, and only then is the grid rebound
                    // to show the new row.
                    if (ret > 0)
                    {
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        GradingGridBind();
                    }
                    else
                    {
                        lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    }
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>To Percent must be greater than For Percent</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

            obj = null;
            ht = null;
        }
        else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
        {
            lblMessage.Style.Add("display", "block");
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();

            ht.Add("FY", Session["FY"]);
            ht.Add("Grade", txtGrade.Text);
            ht.Add("FromPer", txtFrom.Text);
            ht.Add("ToPer", txtTo.Text);
            // HDID holds the ID that GetData stored when the row was opened for editing; it
            // identifies which row this update changes.
            ht.Add("ID", HDID.Value);

            double fromPer, toPer;
            // Applies the same from-below-to rule as insert. When the rule fails the result is
            // reported as not updated, and no call is made.
            if (double.TryParse(txtFrom.Text, out fromPer) && double.TryParse(txtTo.Text, out toPer) && fromPer < toPer)
            {
                ht.Add("Identity", "Update");
                int ret = obj.GetExecuteQuery("USP_mstExamAttGrade", ht);
                if (ret > 0)
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    GradingGridBind();
                }
                else
                {
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            obj = null;
            ht = null;
        }
        else
        {
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    protected void GradingGridBind()
    {
        try
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();

            ht.Add("Identity", "GridBindGrade");
            ht.Add("FY", Session["FY"]);
            // A nonzero page typed into the box takes precedence over the view-state page. Text
            // that is not an integer makes Convert.ToInt32 throw, and the catch shows that as a
            // browser alert.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }

            dt = obj.GetTable("USP_mstExamAttGrade", ht);
            if (dt.Rows.Count > 0)
            {

                GradingGrid.DataSource = dt;
                GradingGrid.DataBind();
                // The first row's count column is kept as the record count; btnNext and btnGrdGO
                // divide this value to decide whether another page exists.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // With no rows the grid is emptied and the count is set to 0, which stops the Next
                // and Go handlers from moving past page 1.
                GradingGrid.DataSource = null;
                GradingGrid.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            obj = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }

    /// <summary>
    /// Both commands take the row ID from CommandArgument; if that value is not an integer,
    /// Convert.ToInt32 throws.
    /// </summary>
    protected void GradingGrid_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        lblMsg.Style.Add("display", "none");

        if (e.CommandName == "Edits")
        {
            lblMsg.Style.Add("display", "none");
            if (ViewState["UEDIT"].ToString() == "True")
            {
                string rowID = e.CommandArgument.ToString();
                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                // Opens the popup before loading, so the form shows even if GetData finds no row.
                GetData(Convert.ToInt32(rowID));
            }
            else
            {
                lblMsg.Style.Add("display", "block");
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
        if (e.CommandName == "Deletes")
        {
            lblMsg.Style.Add("display", "none");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string rowID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(rowID));
            }
            else
            {
                lblMsg.Style.Add("Display", "block");
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
    }

    /// <summary>
    /// Fills the popup form with one row's grade and bounds and switches the Save button to
    /// "Update". If no row matches, the fields, HDID and the button text keep whatever they held
    /// before.
    /// </summary>
    private void GetData(int ID)
    {

        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();
        System.Data.DataTable dt = new System.Data.DataTable();

        ht.Add("Identity", "GetData");
        ht.Add("ID", ID);
        dt = obj.GetTable("USP_mstExamAttGrade", ht);

        if (dt.Rows.Count > 0)
        {
            btnSave.Text = "Update";
            txtGrade.Text = dt.Rows[0]["Grade"].ToString();
            txtFrom.Text = dt.Rows[0]["FromPer"].ToString();
            txtTo.Text = dt.Rows[0]["ToPer"].ToString();
            HDID.Value = ID.ToString();
        }

        obj = null;
        ht = null;
        dt = null;
    }

    /// <summary>
    /// Sends the FY value together with the ID. A return greater than 0 counts as deleted and
    /// rebinds the grid; otherwise only a failure message is shown.
    /// </summary>
    private void Delete(int ID)
    {
        WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
        Hashtable ht = new Hashtable();

        ht.Add("ID", ID);
        ht.Add("Identity", "Delete");
        ht.Add("FY", Session["FY"]);
        int rtn = obj.GetExecuteQuery("USP_mstExamAttGrade", ht);
        if (rtn > 0)
        {
            lblMsg.Style.Add("display", "block");
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            GradingGridBind();
        }
        else
        {
            lblMsg.Style.Add("display", "block");
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Not Deleted !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        obj = null;
        ht = null;
    }

    /// <summary>
    /// Used when the popup is closed. Unlike btnRest_Click, it does not reset the Save button to
    /// "Save".
    /// </summary>
    private void clear()
    {
        txtFrom.Text = string.Empty;
        txtGrade.Text = string.Empty;
        txtTo.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblMessage.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");

    }

    /// <summary>
    /// Resets the form to a blank insert, which includes putting the Save button back to "Save".
    /// </summary>
    protected void btnRest_Click(object sender, EventArgs e)
    {
        txtFrom.Text = string.Empty;
        txtGrade.Text = string.Empty;
        txtTo.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblMessage.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        btnSave.Text = "Save";
    }

    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        try
        {
            // Empties the page-number box so that GradingGridBind uses the view-state page set
            // below.
            txtPageNo.Text = string.Empty;
            // Page 1 is the lower limit; on page 1 the click changes nothing and no rebind
            // happens.
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                GradingGridBind();
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }

    }

    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        txtPageNo.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");

        // Advances only if the record count divided by the current page, rounded up, exceeds 10.
        // Example: 25 records on page 1 give 25 and the page moves to 2; 25 records on page 3 give
        // ceil(8.33) = 9, and the page stays.
        double recordsPerPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
        double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);

        if (roundedRecordsPerPage > 10)
        {
            ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
            GradingGridBind();
        }
    }

    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "block");
        int goPage;
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out goPage))
        {
            // Uses 10 rows per page; 25 records give ceil(2.5) = 3 pages, so the page numbers 1 to
            // 3 are accepted. A non-numeric entry does not reach here.
            double pages = Convert.ToDouble(ViewState["CountRecord"]) / 10;
            double pageCount = Math.Ceiling(pages);

            // A page beyond the computed count is ignored without a message. An accepted page is
            // also written to view state, so Prev and Next continue from it.
            if (pageCount >= goPage)
            {
                ViewState["PageNumber"] = goPage;
                GradingGridBind();

            }
        }
        else
        {
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Rebinds the grid and hides both messages; ddlClass_SelectedIndexChanged below only hides
    /// them.
    /// </summary>
    protected void ddlClassGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        GradingGridBind();
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }

    protected void ddlClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }

    

    protected void btnCopy_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        // Copying needs the add right. It sends only the FY value with Identity "Copy", and on
        // success it rebinds the grid.
        if (ViewState["UADD"].ToString() == "True")
        {
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();

            ht.Add("FY", Session["FY"]);
            ht.Add("Identity", "Copy");

            int ret = obj.GetExecuteQuery("USP_mstExamAttGrade", ht);
            if (ret > 0)
            {
                lblMsg.Style.Add("display", "block");
                lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Copy..!</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                GradingGridBind();
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Copy..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
            obj = null;
            ht = null;
        }
        else
        {
            lblMsg.Style.Add("display", "block");
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }

    }

    /// <summary>
    /// JavaScriptStringEncode escapes quotes and line breaks, so the message can sit inside the
    /// single-quoted alert. The key is fixed, so the first message registered in a request is the
    /// one shown.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string s = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", s, true);
    }

    /// <summary>
    /// Requests the list under Identity "Performance" and inserts a "Select" row with ID "0" at
    /// index 0. The returned table must have fullname and ID columns, or the catch shows the error
    /// as an alert.
    /// </summary>
    private void BindPerformance()
    {
        try
        {

            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            System.Data.DataTable dt = new System.Data.DataTable();
            ht.Add("Identity", "Performance");
            dt = obj.GetTable("USP_mstExamAttGrade", ht);
            DataRow selectRow = dt.NewRow();
            selectRow["fullname"] = ("Select");
            selectRow["ID"] = ("0");
            dt.Rows.InsertAt(selectRow, 0);

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Clears both messages and rebinds the grid; ddlBranch_SelectedIndexChanged below only clears
    /// them.
    /// </summary>
    protected void ddlBran_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        GradingGridBind();
    }

    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
   

    /// <summary>
    /// Needs the add right. It opens the copy popup (light1 over the fade layer) and uses referesh
    /// to reset both copy buttons to "Copy", which btnCOPY1_Click requires before it will run.
    /// </summary>
    protected void btnCOPY2_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("Display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
         
            WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();

            ht.Add("FY", Session["FY"]);
           
            int ret = obj.GetExecuteQuery("USP_mstExamAttGrade", ht);
            if (ret > 0)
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
            lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Hides the message label and sets both copy buttons' text to "Copy", the state btnCOPY1_Click
    /// checks for.
    /// </summary>
    private void referesh()
    {
        lblMsg.Style.Add("Display", "none");
        lblContentMessage.Text = "";
        this.btnCOPY1.Text = "Copy";
        this.btnCOPY2.Text = "Copy";

    }

    protected void btnCOPY1_Click(object sender, EventArgs e)
    {
        lblContentMessage.Text = "";
        lblMsg.Style.Add("display", "block");
       try
        {
            // Runs only while the button reads "Copy" and the add right is "True"; otherwise the
            // click does nothing.
            if (btnCOPY1.Text == "Copy" && ViewState["UADD"].ToString() == "True")
            {

                WebService.SmsServicesClient obj = new WebService.SmsServicesClient();
                Hashtable ht = new Hashtable();

              
                // FY12 takes the session FY from BindData1 and FY takes the previous FY from
                // BindData, so the same pair of labels bound on the first load is sent here.
                ht.Add("FY12", lblfy1.Text);
                ht.Add("FY", lblfy.Text);
                ht.Add("Identity", "GradeCopy");
                int ret = obj.GetExecuteQuery("USP_mstExamAttGrade", ht);

                if (ret > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Copy Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Not Copy </h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Closes the copy popup; it is the counterpart of imgClose_Click for the edit popup.
    /// </summary>
    protected void imgClose_Click1(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Text = "";
        light1.Style.Add("Display", "none");
        fade.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");

    }

    /// <summary>
    /// Derives the previous FY by splitting the session value on '-' and subtracting 1 from each
    /// part. Example: "10-11" gives "9-10". A value with no '-' or with a non-numeric part throws,
    /// the empty catch swallows it, and lblfy keeps its earlier text.
    /// </summary>
    private void BindData()
    {
        try
        {

            String Fy = Session["FY"].ToString();
            string[] items;
            items = Fy.Split('-');
            String year1 = items[0];
            String year2 = items[1];
            int previousFirstYear = Convert.ToInt32(year1) - 1;
            int previousLastYear = Convert.ToInt32(year2) - 1;
            string previousFY = previousFirstYear + "-" + previousLastYear;
            lblfy.Text=previousFY;
           
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Shows the session FY as it is. If Session["FY"] is null, ToString throws, the exception is
    /// swallowed, and the label is left unchanged.
    /// </summary>
    private void BindData1()
    {
        try
        {

            lblfy1.Text = Session["FY"].ToString();

        }
        catch (Exception ex)
        {

        }
    }



}
