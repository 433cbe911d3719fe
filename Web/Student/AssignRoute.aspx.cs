/*
 * Code-behind for a page that lists, adds, edits and deletes route staff assignments, each linking
 * a route and a pick or drop type to a driver, a conductor and a third employee. Every data call
 * goes through WebService.SmsServicesClient, which runs a named stored procedure with a Hashtable
 * of parameters, and an "Identity" entry picks the action inside the procedure. Page_Load sets
 * five "True"/"False" permission strings in ViewState, and every later handler checks them. The
 * grid pages through ViewState "PageNumber" and "CountRecord". btnSave's caption, "Save" or
 * "Update", tells btnSave_Click whether to insert or update.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.Mail;

public partial class Student_AssignRoute : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        // Without a UserID in session the user is sent to the login page; the true argument ends
        // the request so no postback event runs.
        if (Session["UserID"] != null)
        {
            // Binding runs only on the first request; ViewState then keeps the lists, grid and
            // flags across postbacks.
            if (!IsPostBack)
            {
                // The flags are compared as the exact strings "True" and "False" throughout.
                // Admins get every right without a service call, and a user type that is neither
                // ADMIN nor USER gets no data bound.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {

                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    ViewState["PageNumber"] = 1;
                    AllContent.Visible = true;
                    // BindRoute has to run before BindGrid, because BindGrid passes
                    // ddlRouteMain.SelectedValue to Convert.ToInt32. The inserted "Select" row
                    // gives it "0" to parse instead of an empty value, which would throw.
                    BindRoute();
                    BindSchDriver();
                    BindCond();
                    BindEmp();
                    BindGrid();
                    BindRouteDrop();


                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {

                    // CheckPermission fills all five flags before UVIEW is read here, so the
                    // ToString call below always has a value.
                    CheckPermission();
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        ViewState["PageNumber"] = 1;
                        AllContent.Visible = true;
                        BindRoute();
                        BindSchDriver();
                        BindCond();
                        BindEmp();
                        BindGrid();
                        BindRouteDrop();

                    }
                    else
                    {
                        // Only the message is shown on a denied view. The lists and grid stay
                        // unbound, and AllContent keeps its markup visibility.
                        lblContentMessage.Text = "<div class='overlay1'>" + "<div id='fadeandscale_Error1' class='well'>" + "<h4>Permission Denied...You can't see the Page!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div>" + "</div>";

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
    /// Fills the five right flags in ViewState from the login procedure for the "Route Staff" menu;
    /// with no matching row or a service error every flag is "False".
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient Objuser = new WebService.SmsServicesClient();
            Hashtable htInOut = new Hashtable();
            DataTable dtInOut = new DataTable();

            // USP_login looks the rights up again from the user name and password kept in session,
            // for the "Route Staff" menu only.
            htInOut.Add("Identity", "CheckPermission");
            htInOut.Add("UserName", Session["UserName"]);
            htInOut.Add("Password", Session["Password"]);
            htInOut.Add("MenuName", "Route Staff");

            dtInOut = Objuser.GetTable("USP_login", htInOut);
            if (dtInOut.Rows.Count > 0)
            {
                // Only the first row is read. Each column's ToString text becomes the flag, so a
                // right counts only when the text is exactly "True".
                ViewState["UADD"] = dtInOut.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dtInOut.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dtInOut.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dtInOut.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dtInOut.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            Objuser = null;
            htInOut = null;
            dtInOut = null;
        }
        catch (Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            // On a service error every flag is "False", so the page shows Permission Denied.
            lblMsg.Text = ex.Message;

        }
    }

    /// <summary>
    /// Fills the main route filter from Usp_MasterBindData's "Route" table. A "Select" row with ID
    /// 0 goes at index 0, so the first item is the no-route choice. A failure shows as a browser
    /// alert through ShowMessage.
    /// </summary>
    private void BindRoute()
    {
        try
        {
            WebService.SmsServicesClient Objref = new WebService.SmsServicesClient();
            Hashtable htInOut = new Hashtable();
            DataTable DtRes = new DataTable();
            htInOut.Add("Identity", "mstBindDD");
            htInOut.Add("TableName", "Route");
            htInOut.Add("droppick", "");
            DtRes = Objref.GetTable("Usp_MasterBindData", htInOut);
            DataRow SelectRow = DtRes.NewRow();
            SelectRow["FullName"] = "Select";
            SelectRow["ID"] = 0;
            DtRes.Rows.InsertAt(SelectRow, 0);
            ddlRouteMain.DataSource = DtRes;
            ddlRouteMain.DataTextField = "FullName";
            ddlRouteMain.DataValueField = "ID";
            ddlRouteMain.DataBind();
            Objref = null;
            htInOut = null;
            DtRes = null;

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }

    /// <summary>
    /// Reloads the grid for the current filters and page. Every handler that changes a filter, a
    /// page or a record calls it afterwards. It has no try/catch, so a service error reaches the
    /// caller.
    /// </summary>
    public void BindGrid()
    {
        lblMsg.Style.Add("display", "none");
        WebService.SmsServicesClient Objref = new WebService.SmsServicesClient();
        Hashtable htInOut = new Hashtable();
        DataTable DtRes = new DataTable();
        htInOut.Add("Identity", "GridBind");
        htInOut.Add("Fy", Session["Fy"].ToString());
        htInOut.Add("RouteId", Convert.ToInt32(ddlRouteMain.SelectedValue));
        htInOut.Add("droppick", ddldroplist.SelectedValue);
        int typedPage;
        // A page number typed in txtPageNo wins over ViewState. For example, "3" sends PageNumber
        // 3 even if ViewState holds 1. That is why the handlers that reset the page also clear the
        // box.
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            htInOut.Add("PageNumber", typedPage);
        }
        else
        {
            htInOut.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }
        // The same ddlPickRoute value is sent either as PickRouteID or as DropRouteID, depending
        // on the pick/drop filter, so the procedure gets only one of the two keys.
        if (ddldroplist.SelectedValue == "PICK")
        {
            htInOut.Add("PickRouteID", ddlPickRoute.SelectedValue);
        }
        else
        {
            htInOut.Add("DropRouteID", ddlPickRoute.SelectedValue);
        }
        // The search key is left out entirely when the box is empty, rather than sent as an empty
        // string.
        if (txtSearch.Text != null && txtSearch.Text != "")
        {
            htInOut.Add("Search", txtSearch.Text);
        }
        DtRes = Objref.GetTable("USP_mstRouteStaff", htInOut);
        if (DtRes.Rows.Count > 0)
        {
            grdRouteStaff.DataSource = DtRes;
            grdRouteStaff.DataBind();
            // The total comes from the "count" column of the first returned row. It is kept in
            // ViewState for imgNext_Click and btnGo_Click. With no rows the label shows 0, and the
            // stored CountRecord keeps its earlier value.
            lblRecordCount.Text = DtRes.Rows[0]["count"].ToString();
            ViewState["CountRecord"] = DtRes.Rows[0]["count"];
        }
        else
        {
            grdRouteStaff.DataSource = null;
            grdRouteStaff.DataBind();
            lblRecordCount.Text = "0";

        }
        Objref = null;
        htInOut = null;
        DtRes = null;
    }
    /// <summary>
    /// Returns the popup form to insert mode: the caption goes back to "Save", the route name is
    /// cleared and the type defaults to PICK.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {

        lblMsg.Style.Add("display", "none");
        Clear();
        btnSave.Text = "Save";
        routeid.Text = "";
        ddldroppick.SelectedValue = "PICK";
        ddlDriver.Enabled = true;
        ddlCon.Enabled = true;
        ddlTI.Enabled = true;
    }
    public void Clear()
    {
        lblMsg.Style.Add("display", "none");
        ddlDriver.Enabled = true;
        ddlCon.Enabled = true;
        ddlTI.Enabled = true;
        // A SelectedIndex of -1 clears the selection of each staff list.
        ddlDriver.SelectedIndex = -1;
        ddlCon.SelectedIndex = -1;
        ddlTI.SelectedIndex = -1;
        lblRouteMsg.Text = string.Empty;
        lblRouteMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        txtDriverCond.Text = string.Empty;
    }

    /// <summary>
    /// Opens the popup in insert mode when the user holds the add right. Showing the "light" and
    /// "fade" elements is what makes the popup and its backdrop visible.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {

        if (ViewState["UADD"].ToString() == "True")
        {
            lblMsg.Style.Add("display", "none");
            btnSave.Text = "Save";
            // The staff text box is read-only while adding or editing. It is filled only by
            // ddlRoute_SelectedIndexChanged and by existing data.
            txtDriverCond.Enabled = false;
            ddlDriver.Enabled = true;
            ddlCon.Enabled = true;
            ddlTI.Enabled = true;
            routeid.Text = "";
            ddldroppick.SelectedValue = "PICK";

            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");

        }
        else
        {
            lblMsg.Style.Add("display", "block");
            lblMsg.Text = "<div class='overlay1'>" + "<div id='fadeandscale_Error' class='well'>" + "<h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div>" + "</div>";

        }
    }
    /// <summary>
    /// Closing the popup hides both elements and resets the staff fields. The Save/Update caption
    /// and the route name are left as they are.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        Clear();
    }
    /// <summary>
    /// JavaScriptStringEncode escapes quotes and line breaks, so the text can sit inside the
    /// single-quoted alert. The fixed key "Confirmation" means only the first alert registered in a
    /// request is emitted.
    /// </summary>
    private void ShowMessage(string msg)
    {
        string message = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", message, true);
    }
    /// <summary>
    /// The button caption picks the action, and the matching right must also be "True". A caption
    /// of "Update" without the edit right falls through to Permission Denied, and so does "Save"
    /// without the add right.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        lblRouteMsg.Style.Add("display", "block");
        if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
        {
            WebService.SmsServicesClient Objuser = new WebService.SmsServicesClient();
            Hashtable htInOut = new Hashtable();
            DataTable dtInOut = new DataTable();
            htInOut.Add("Identity", "Insert");
            // Unselected staff lists send their "Select" value, 0, as DID, CID or TIID.
            htInOut.Add("RouteName", routeid.Text);
            htInOut.Add("RouteType", ddldroppick.SelectedValue);
            htInOut.Add("RouteStaff", txtDriverCond.Text.Trim());
            htInOut.Add("DID", Convert.ToInt32(ddlDriver.SelectedValue));
            htInOut.Add("CID", Convert.ToInt32(ddlCon.SelectedValue));
            htInOut.Add("TIID", Convert.ToInt32(ddlTI.SelectedValue));
            // This reads the session key "FY", while BindGrid reads "Fy".
            htInOut.Add("FY", Session["FY"].ToString());
            int result = 0;
            // GetExecuteQuery returns an int, and only a value above zero counts as saved. The
            // grid is then rebound so the new row can appear.
            result = Objuser.GetExecuteQuery("USP_mstRouteStaff", htInOut);
            if (result > 0)
            {
                lblRouteMsg.Text = "<div class='overlay1'>" + "<div id='fadeandscale' class='well'>" + "<h4>Record Saved Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div>" + "</div>";
                BindGrid();

            }
            else
            {
                lblRouteMsg.Text = "<div class='overlay1'>" + "<div id='fadeandscale_Error' class='well'>" + "<h4>Record Not Saved !!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div>" + "</div>";
            }
            Objuser = null;
            htInOut = null;
        }

        else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
        {
            lblRouteMsg.Style.Add("display", "block");
            WebService.SmsServicesClient Objuser = new WebService.SmsServicesClient();
            Hashtable htInOut = new Hashtable();
            DataTable dtInOut = new DataTable();
            htInOut.Add("Identity", "Update");
            htInOut.Add("RouteStaff", txtDriverCond.Text.Trim());
            // RouteID and RouteStaffID come from ViewState, where GetData stored them when the row
            // was opened for editing. Update therefore depends on an earlier Edits command in the
            // same page's ViewState.
            htInOut.Add("RouteID", ViewState["RouteID"]);
            htInOut.Add("RouteStaffID", ViewState["RouteStaffID"]);
            htInOut.Add("RouteName", routeid.Text);
            htInOut.Add("RouteType", ddldroppick.SelectedValue);
            htInOut.Add("DID", Convert.ToInt32(ddlDriver.SelectedValue));
            htInOut.Add("CID", Convert.ToInt32(ddlCon.SelectedValue));
            htInOut.Add("TIID", Convert.ToInt32(ddlTI.SelectedValue));
            htInOut.Add("FY", Session["FY"].ToString());
            int result = 0;
            result = Objuser.GetExecuteQuery("USP_mstRouteStaff", htInOut);
            if (result > 0)
            {
                lblRouteMsg.Text = "<div class='overlay1'>" + "<div id='fadeandscale' class='well'>" + "<h4>Record Updated Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div>" + "</div>";
                BindGrid();

            }
            else
            {
                lblRouteMsg.Text = "<div class='overlay1'>" + "<div id='fadeandscale_Error1' class='well'>" + "<h4>Record Not Updated !!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div>" + "</div>";
            }
            Objuser = null;
            htInOut = null;
        }

        else
        {
            lblRouteMsg.Text = "<div class='overlay1'>" + "<div id='fadeandscale_Error' class='well'>" + "<h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div>" + "</div>";
        }

    }
    /// <summary>
    /// A new route filter starts again at page 1 and clears the typed page, so BindGrid uses the
    /// ViewState page.
    /// </summary>
    protected void ddlRouteMain_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindGrid();
        lblRouteMsg.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
    }
    /// <summary>
    /// The only parameter sent is the Identity "GetRouteData". The staff text box takes the
    /// RouteStaff column of the first returned row, or empties when there is none.
    /// </summary>
    protected void ddlRoute_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        lblRouteMsg.Style.Add("display", "none");
        WebService.SmsServicesClient Objuser = new WebService.SmsServicesClient();
        Hashtable htInOut = new Hashtable();
        DataTable dtInOut = new DataTable();
        htInOut.Add("Identity", "GetRouteData");
        dtInOut = Objuser.GetTable("USP_mstRouteStaff", htInOut);
        if (dtInOut.Rows.Count > 0)
        {
            txtDriverCond.Text = dtInOut.Rows[0]["RouteStaff"].ToString();
        }
        else
        {
            txtDriverCond.Text = string.Empty;
        }
        Objuser = null;
        htInOut = null;
        dtInOut = null;
    }


    /// <summary>
    /// Loads one assignment by its ID into the popup and switches the form to update mode. When no
    /// row comes back, nothing changes and the caption stays as it was.
    /// </summary>
    public void GetData(int ID)
    {
        WebService.SmsServicesClient Objclass = new WebService.SmsServicesClient();
        DataTable dt = new DataTable();
        Hashtable htInOut = new Hashtable();
        htInOut.Add("Identity", "GetData");
        htInOut.Add("ID", ID);
        dt = Objclass.GetTable("USP_mstRouteStaff", htInOut);

        if (dt.Rows.Count > 0)
        {
            // The caption change is what routes the next Save click to the update branch.
            btnSave.Text = "Update";
            ViewState["RouteID"] = dt.Rows[0]["routeid"].ToString();
            ViewState["RouteStaffID"] = dt.Rows[0]["ROUTESTAFFID"].ToString();
            routeid.Text = dt.Rows[0]["routename"].ToString();
            ViewState["RouteID"] = dt.Rows[0]["routeid"].ToString();
            ddldroppick.SelectedValue = dt.Rows[0]["routetype"].ToString();
            // Setting Text on a list control selects the item whose value matches the stored ID,
            // so the staff lists must already be bound with that ID present.
            ddlDriver.Text = dt.Rows[0]["DID"].ToString();
            ddlCon.Text = dt.Rows[0]["CID"].ToString();
            ddlTI.Text = dt.Rows[0]["TIID"].ToString();
        }
        Objclass = null;
        htInOut = null;
        dt = null;
    }

    /// <summary>
    /// Deletes the assignment with the given ID. Success, a positive result, rebinds the grid.
    /// Either outcome is shown in lblMsg, which the caller has already made visible.
    /// </summary>
    public void Delete(int ID)
    {
        WebService.SmsServicesClient Objclass = new WebService.SmsServicesClient();
        DataTable dt = new DataTable();
        Hashtable htInOut = new Hashtable();
        htInOut.Add("Identity", "Delete");
        htInOut.Add("ID", ID);
        int result = 0;
        result = Objclass.GetExecuteQuery("USP_mstRouteStaff", htInOut);
        if (result > 0)
        {
            lblMsg.Text = "<div class='overlay1'>" + "<div id='fadeandscale5' class='well'>" + "<h4>Record Deleted Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div>" + "</div>";
            BindGrid();

        }
        else
        {
            lblMsg.Text = "<div class='overlay1'>" + "<div id='fadeandscale_Error5' class='well'>" + "<h4>Record Not Deleted !!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div>" + "</div>";
        }
        Objclass = null;
        htInOut = null;
    }
    protected void grdRouteStaff_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // The edit right is not checked when a row is opened. It is checked only when saving, in
        // btnSave_Click.
        if (e.CommandName == "Edits")
        {
            lblContentMessage.Style.Add("display", "none");
            lblMsg.Style.Add("display", "none");
            txtDriverCond.Enabled = false;
            // CommandArgument carries the row's ID, which must parse as an int.
            string jobid = e.CommandArgument.ToString();
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            this.GetData(Convert.ToInt32(jobid));

        }
        if (e.CommandName == "Deletes")
        {
            lblMsg.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string jobid = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(jobid));

            }
            else
            {
                lblMsg.Text = "<div class='overlay1'>" + "<div id='fadeandscale_Error1' class='well'>" + "<h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div>" + "</div>";
            }
        }
    }
    /// <summary>
    /// Moves back one page, but never below page 1. At page 1 nothing is rebound.
    /// </summary>
    protected void imgPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        try
        {
            txtPageNo.Text = string.Empty;
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = (Convert.ToInt32(ViewState["PageNumber"]) - 1);
                BindGrid();
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    protected void imgNext_Click(object sender, ImageClickEventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        txtPageNo.Text = string.Empty;
        // The stored record count is divided by the current page number, rounded up, and the page
        // advances only when the result is above 10. For example, 45 records on page 2 gives 22.5,
        // rounded to 23, so the page moves to 3. On page 5 it gives 9, so it stays.
        double totalRowCount = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
        double totalPageIndex = Math.Ceiling(totalRowCount);
        if (totalPageIndex > 10)
        {
            ViewState["PageNumber"] = (Convert.ToInt32(ViewState["PageNumber"]) + 1);
            BindGrid();
        }

    }
    /// <summary>
    /// Jumps to a typed page. A blank box or "0" shows the error popup instead.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblMsg.Style.Add("display", "none");
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
        {
            // The page count takes ten records per page. For example, CountRecord 45 gives 4.5,
            // rounded to 5, so page 5 is accepted and page 6 is ignored.
            double totalRowCount = Convert.ToDouble(ViewState["CountRecord"]) / 10;
            double totalPageIndex = Math.Ceiling(totalRowCount);
            // Non-numeric text is ignored without a message, like an out-of-range page.
            int pageNo;
            if (int.TryParse(txtPageNo.Text, out pageNo) && totalPageIndex >= pageNo)
            {
                // The typed text stays in txtPageNo, and BindGrid reads it first. Here it holds
                // the same number as ViewState.
                ViewState["PageNumber"] = pageNo;
                BindGrid();
            }
        }
        else
        {
            lblMsg.Style.Add("display", "block");
            lblMsg.Text = "<div class='overlay1'>" + "<div id='fadeandscale_Error1' class='well'>" + "<h4>Can't go by Zero(0) or blank text.</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a>" + "</div>" + "</div>";
        }
    }
    /// <summary>
    /// Fills the driver list from the "BindSchoolDriver" query, using EmpName as text and ID as
    /// value. The "Select" row with value 0 is inserted first.
    /// </summary>
    private void BindSchDriver()
    {
        try
        {
            WebService.SmsServicesClient Objref = new WebService.SmsServicesClient();
            Hashtable htInOut = new Hashtable();
            DataTable DtRes = new DataTable();
            htInOut.Add("Identity", "BindSchoolDriver");
            DtRes = Objref.GetTable("USP_mstRouteStaff", htInOut);
            DataRow SelectRow = DtRes.NewRow();
            SelectRow["EmpName"] = "Select";
            SelectRow["ID"] = 0;
            DtRes.Rows.InsertAt(SelectRow, 0);
            ddlDriver.DataSource = DtRes;
            ddlDriver.DataTextField = "EmpName";
            ddlDriver.DataValueField = "ID";
            ddlDriver.DataBind();
            Objref = null;
            htInOut = null;
            DtRes = null;

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }
    /// <summary>
    /// Fills the conductor list the same way, but its value column is CondID, so the "Select" row
    /// sets CondID to 0.
    /// </summary>
    private void BindCond()
    {

        try
        {
            WebService.SmsServicesClient Objref = new WebService.SmsServicesClient();
            Hashtable htInOut = new Hashtable();
            DataTable DtRes = new DataTable();
            htInOut.Add("Identity", "BindSchoolConductor");
            DtRes = Objref.GetTable("USP_mstRouteStaff", htInOut);
            DataRow SelectRow = DtRes.NewRow();
            SelectRow["EmpName"] = "Select";
            SelectRow["CondID"] = 0;
            DtRes.Rows.InsertAt(SelectRow, 0);
            ddlCon.DataSource = DtRes;
            ddlCon.DataTextField = "EmpName";
            ddlCon.DataValueField = "CondID";
            ddlCon.DataBind();
            Objref = null;
            htInOut = null;
            DtRes = null;

        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }
    /// <summary>
    /// Fills the third staff list from "BindEmployee", using EmpFullName as text and EmpID as
    /// value, with a leading "Select" row whose EmpID is 0.
    /// </summary>
    private void BindEmp()
    {
        try
        {
            WebService.SmsServicesClient Objref = new WebService.SmsServicesClient();
            Hashtable htInOut = new Hashtable();
            DataTable DtRes = new DataTable();
            htInOut.Add("Identity", "BindEmployee");
            DtRes = Objref.GetTable("USP_mstRouteStaff", htInOut);
            DataRow SelectRow = DtRes.NewRow();
            SelectRow["EmpFullName"] = "Select";
            SelectRow["EmpID"] = 0;
            DtRes.Rows.InsertAt(SelectRow, 0);
            ddlTI.DataSource = DtRes;
            ddlTI.DataTextField = "EmpFullName";
            ddlTI.DataValueField = "EmpID";
            ddlTI.DataBind();
            Objref = null;
            htInOut = null;
            DtRes = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }

    }
    protected void ddlDriver_SelectedIndexChanged(object sender, EventArgs e)
    {
    }
    protected void ddlCon_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    protected void ddlTI_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// A search restarts at page 1 and hides the content and status messages before rebinding.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblContentMessage.Style.Add("display", "none");
        lblMsg.Style.Add("display", "none");
        BindGrid();
    }
    /// <summary>
    /// Switching between pick and drop resets paging, rebinds the grid and then reloads the route
    /// lists for the new type.
    /// </summary>
    protected void ddldroplist_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        BindGrid();
        BindRouteDrop();
    }
    /// <summary>
    /// Loads the "Routeatt" table, filtered by the pick/drop choice, and binds the same DataTable
    /// to both ddlPickRoute and ddlDropRoute. Errors go to lblShowMsg as plain text instead of an
    /// alert.
    /// </summary>
    private void BindRouteDrop()
    {
        try
        {
            WebService.SmsServicesClient Objref = new WebService.SmsServicesClient();
            Hashtable htInOut = new Hashtable();
            DataTable DtRes = new DataTable();
            htInOut.Add("Identity", "mstBindDD");
            htInOut.Add("TableName", "Routeatt");
            htInOut.Add("droppick", ddldroplist.SelectedValue);
            DtRes = Objref.GetTable("Usp_MasterBindData", htInOut);
            DataRow SelectRow = DtRes.NewRow();
            SelectRow["FullName"] = "Select";
            SelectRow["ID"] = 0;
            DtRes.Rows.InsertAt(SelectRow, 0);
            ddlPickRoute.DataSource = DtRes;
            ddlPickRoute.DataTextField = "FullName";
            ddlPickRoute.DataValueField = "ID";
            ddlPickRoute.DataBind();
            ddlDropRoute.DataSource = DtRes;
            ddlDropRoute.DataTextField = "FullName";
            ddlDropRoute.DataValueField = "ID";
            ddlDropRoute.DataBind();
            Objref = null;
            htInOut = null;
            DtRes = null;
        }
        catch (Exception ex)
        {
            lblShowMsg.Text = ex.Message;
        }
    }
    /// <summary>
    /// A new route choice resets paging and rebinds. BindGrid sends this value as PickRouteID or
    /// DropRouteID, depending on the pick/drop filter.
    /// </summary>
    protected void ddlPickRoute_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblShowMsg.Style.Add("display", "none");
        BindGrid();
    }
    /// <summary>
    /// Changing this list only hides lblShowMsg. It does not rebind the grid.
    /// </summary>
    protected void ddlDropRoute_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblShowMsg.Style.Add("display", "none");
    }
}
