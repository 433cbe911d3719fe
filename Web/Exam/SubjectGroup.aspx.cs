/*
 * Lists subject or indicator groups in a paged, searchable grid and adds, edits or deletes them
 * through a popup. grdSubjectLoad is the only read path. It sends the page number, search text and
 * filter to USP_mstExamSubject and keeps the total count in ViewState["CountRecord"]. The paging
 * handlers combine that count with ViewState["PageNumber"] to decide whether to move. Add and row
 * Edit show the popup and set btnSaveGroup's text; the save handler reads that text to choose
 * between insert and update against USP_mstExamSubjectGroup. Row Delete calls the same procedure.
 * Permission flags stored in ViewState on the first request decide which of these actions run.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections;

public partial class Exam_SubjectGroup : System.Web.UI.Page
{
    /// <summary>
    /// Setup runs only on the first request. A user type other than ADMIN or USER gets neither the
    /// grid nor a message.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            if (!IsPostBack)
            {
                // Paging starts at page 1. grdSubjectLoad uses this value whenever the page-number
                // box is empty or "0".
                this.ViewState["PageNumber"] = 1;
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    grdSubjectLoad();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    CheckPermission();
                    // The flags come from CheckPermission as strings. If that call failed, every
                    // flag is "False".
                    if (this.ViewState["UVIEW"].ToString() == "True")
                    {
                        AllContent.Visible = true;
                        grdSubjectLoad();
                    }
                    else
                    {
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                    }
                }
            }
        }
        else
        {
            // Passing true ends the response, so no postback event handler runs after the
            // redirect.
            Response.Redirect("~/Login.aspx", true);
        }
    }
    /// <summary>
    /// Stores five permission flags from the first row that USP_login returns for this user and the
    /// "Subject/Indicator Group" menu. An empty result or an exception sets all five to "False". An
    /// exception's message goes to lblMsg.
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objproxy = new WebService.SmsServicesClient();
            Hashtable htable = new Hashtable();
            DataTable dt = new DataTable();

            htable.Add("Identity", "CheckPermission");
            htable.Add("UserName", Session["UserName"]);
            htable.Add("Password", Session["Password"]);
            htable.Add("MenuName", "Subject/Indicator Group");

            dt = objproxy.GetTable("USP_login", htable);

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
            objproxy = null;
            htable = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
        }
    }
    /// <summary>
    /// Loads one page of groups and records the total count for the paging handlers. Any failure,
    /// including bad page-number text, is caught and its message shown in lblMsg.
    /// </summary>
    protected void grdSubjectLoad()
    {
        try
        {
            WebService.SmsServicesClient objproxy = new WebService.SmsServicesClient();
            Hashtable htable = new Hashtable();
            DataTable dt = new DataTable();


            htable.Add("Identity", "GridBindSubgroup");
            // A typed page number takes priority over ViewState. With "3" in the box and ViewState
            // at 1, page 3 is loaded. Non-numeric text makes Convert.ToInt32 throw.
            if ((txtPageNo.Text != null) && (txtPageNo.Text != string.Empty) && (txtPageNo.Text != "") && (txtPageNo.Text != "0"))
            {
                htable.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htable.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }

            htable.Add("SeachItem", txtSearchSubGroupName.Text.Trim());
            // The filter is sent as the display text of the selected item, not its value.
            htable.Add("SubIndicator", ddlSubIndicator.SelectedItem.Text);

            dt = objproxy.GetTable("USP_mstExamSubject", htable);

            if (dt.Rows.Count > 0)
            {
                grdSubject.DataSource = dt;
                grdSubject.DataBind();

                // The "count" column of the first row is taken as the total number of matching
                // records. Next and Go use it to bound paging.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // An empty result clears the grid and sets the count to 0, which stops Next and Go
                // from moving.
                grdSubject.DataSource = null;
                grdSubject.DataBind();

                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }

            objproxy = null;
            htable = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// The button text decides the operation. "Save" inserts a new group and "Update" changes the
    /// record whose ID is held in lblID. Each path also needs its own permission flag.
    /// </summary>
    protected void btnSaveGroup_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        lblContentMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "block");

        try
        {



            // When the button says "Save" but UADD is not "True", the else-if below does not match
            // either, so the user gets the denial message rather than an update.
            if ((btnSaveGroup.Text == "Save") && (this.ViewState["UADD"].ToString() == "True"))
            {
                WebService.SmsServicesClient objproxy2 = new WebService.SmsServicesClient();
                Hashtable htable2 = new Hashtable();

                htable2.Add("Name", txtGroups.Text.Trim());
                htable2.Add("OrderID", txtOrders.Text);
                htable2.Add("SubjectOrIndicator", ddlType.SelectedItem.Text);
                htable2.Add("Identity", "INSERT");
                int result1 = objproxy2.GetExecuteQuery("USP_mstExamSubjectGroup", htable2);

                if (result1 > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    grdSubjectLoad();

                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Saved !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }


                objproxy2 = null;
                htable2 = null;
            }
            else if ((btnSaveGroup.Text == "Update") && (this.ViewState["UEDIT"].ToString() == "True"))
            {
                lblMsg.Style.Add("display", "block");
                WebService.SmsServicesClient objproxy2 = new WebService.SmsServicesClient();
                Hashtable htable2 = new Hashtable();

                // lblID is filled by GetData when a row is opened for editing.
                htable2.Add("ID", lblID.Text);
                htable2.Add("Name", txtGroups.Text.Trim());
                htable2.Add("OrderId", txtOrders.Text.Trim());
                htable2.Add("SubjectOrIndicator", ddlType.SelectedItem.Text);
                htable2.Add("Identity", "UPDATE");

                int result1 = objproxy2.GetExecuteQuery("USP_mstExamSubjectGroup", htable2);

                if (result1 > 0)
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    grdSubjectLoad();

                }
                else
                {
                    lblMsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }

                objproxy2 = null;
                htable2 = null;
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
    /// Handles the row buttons. The command argument is the record ID as text, and it is parsed to
    /// an int before use.
    /// </summary>
    protected void grdSubject_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Edits")
        {
            lblMessage.Style.Add("display", "none");
            if (this.ViewState["UEDIT"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();

                light.Style.Add("display", "block");
                fade.Style.Add("display", "block");
                GetData(Convert.ToInt32(ID));
                // This compares the filter's selected index as text with "1". The name box is
                // therefore disabled only while the second item of ddlSubIndicator is selected.
                if (ddlSubIndicator.SelectedIndex.ToString() == "1")
                {
                    txtGroups.Enabled = false;
                }
                else
                {
                    txtGroups.Enabled = true;
                }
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
            if (this.ViewState["UDELETE"].ToString() == "True")
            {

                string ID = e.CommandArgument.ToString();

                // The grid is reloaded after the delete whether it succeeded or not.
                Delete(Convert.ToInt32(ID));
                grdSubjectLoad();
            }
            else
            {
                lblMessage.Style.Add("display", "block");
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }
    /// <summary>
    /// Loads one group into the popup fields and switches the button to "Update". If no row comes
    /// back, the fields and the button text stay as they were.
    /// </summary>
    private void GetData(int ID)
    {
        try
        {
            WebService.SmsServicesClient objproxy2 = new WebService.SmsServicesClient();
            Hashtable htable2 = new Hashtable();
            DataTable dt2 = new DataTable();

            htable2.Add("Identity", "GetSubGroup");
            htable2.Add("ID", ID);
            dt2 = objproxy2.GetTable("USP_mstExamSubject", htable2);

            if (dt2.Rows.Count > 0)
            {
                btnSaveGroup.Text = "Update";
                lblID.Text = dt2.Rows[0]["ID"].ToString();
                txtGroups.Text = dt2.Rows[0]["Name"].ToString();
                txtOrders.Text = dt2.Rows[0]["GroupOrder"].ToString();
                // The stored value must match one of ddlType's items for the selection to take.
                ddlType.SelectedValue = dt2.Rows[0]["SubjectOrIndicator"].ToString();
            }
        }
        catch (Exception ex)
        {
            // A failure is only written to the console; the page shows no message.
            Console.WriteLine(ex);
        }
    }
    /// <summary>
    /// Switches the popup to insert mode. It does not clear the fields itself; imgClose_Click and
    /// btnResetGroup_Click do that through Clear.
    /// </summary>
    protected void btnADD_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        if (this.ViewState["UADD"].ToString() == "True")
        {
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");

            btnSaveGroup.Text = "Save";

            txtGroups.Enabled = true;
        }
        else
        {
            lblMessage.Style.Add("display", "block");
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }
    /// <summary>
    /// Closing the popup clears its fields and messages and reloads the grid.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        Clear();
        grdSubjectLoad();
    }
    /// <summary>
    /// Returning to "Save" means the next save inserts a new record instead of updating the one in
    /// lblID.
    /// </summary>
    protected void btnResetGroup_Click(object sender, EventArgs e)
    {
        btnSaveGroup.Text = "Save";
        txtGroups.Enabled = true;
        Clear();
    }
    /// <summary>
    /// Setting SelectedIndex to -1 clears ddlType's selection. lblID is not reset here.
    /// </summary>
    private void Clear()
    {
        txtGroups.Text = string.Empty;
        txtOrders.Text = string.Empty;
        lblMsg.Text = string.Empty;
        lblMsg.Style.Add("display", "none");
        ddlType.SelectedIndex = -1;

        lblMessage.Text = string.Empty;
        lblMessage.Style.Add("display", "none");
    }
    /// <summary>
    /// Deletes one group by ID and reports the result in lblMessage. A result above 0 counts as
    /// success.
    /// </summary>
    private void Delete(int ID)
    {
        WebService.SmsServicesClient objproxy2 = new WebService.SmsServicesClient();
        Hashtable htable2 = new Hashtable();

        htable2.Add("ID", ID);
        htable2.Add("Identity", "Delete");
        int result = objproxy2.GetExecuteQuery("USP_mstExamSubjectGroup", htable2);
        if (result > 0)
        {
            lblMessage.Style.Add("display", "block");
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale5' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
        else
        {
            lblMessage.Style.Add("display", "block");
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error5' class='well'><h4>Record Not Deleted.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }


        objproxy2 = null;
        htable2 = null;
    }
    /// <summary>
    /// The box is cleared first because grdSubjectLoad prefers its text over ViewState. At page 1
    /// nothing is reloaded.
    /// </summary>
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;

            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;

                grdSubjectLoad();
                lblMessage.Text = string.Empty;

                lblMessage.Style.Add("display", "none");
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        lblContentMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            // This divides the total count by the current page and goes forward only when the
            // ceiling exceeds 10. With 35 records on page 3, 35/3 = 11.67 rounds to 12, so page 4
            // loads. On page 4, 35/4 = 8.75 rounds to 9, so the page stays.
            double recordsPerPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);
            if (roundedRecordsPerPage > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                grdSubjectLoad();
                lblMessage.Text = string.Empty;

                lblMessage.Style.Add("display", "none");
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {
        lblMessage.Style.Add("display", "none");
        try
        {
            if ((txtPageNo.Text != null) && (txtPageNo.Text != string.Empty) && (txtPageNo.Text != "") && (txtPageNo.Text != "0"))
            {
                // The page count assumes 10 rows per page. For example, 35 records give a ceiling
                // of 3.5, which is 4 pages.
                double pages = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double pageCount = Math.Ceiling(pages);
                // A number above the page count does nothing and shows no message. Text that is
                // not a number throws, and the exception's message goes to lblMessage.
                if (pageCount >= Convert.ToInt32(txtPageNo.Text))
                {
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    grdSubjectLoad();
                    lblMessage.Text = string.Empty;

                }
            }
            else
            {
                lblMessage.Style.Add("display", "block");
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// A filter change resets the page number to 1 and clears the page-number box before
    /// reloading.
    /// </summary>
    protected void ddlSubIndicator_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        // The box must be cleared, or grdSubjectLoad would reload the typed page instead of page
        // 1.
        txtPageNo.Text = string.Empty;
        grdSubjectLoad();
        lblMessage.Text = string.Empty;
        lblContentMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }

    /// <summary>
    /// This works like the sub-indicator handler, except that it does not clear lblMessage's text.
    /// </summary>
    protected void ddlSearchGroup_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        grdSubjectLoad();
        lblContentMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }

    /// <summary>
    /// A new search starts again from page 1, because the earlier page number may lie beyond the
    /// new result set.
    /// </summary>
    protected void btnSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        grdSubjectLoad();
        lblMessage.Text = string.Empty;
        lblContentMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        lblMessage.Style.Add("display", "none");
    }
}
