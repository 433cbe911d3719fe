/*
 * Runs a web page where staff assign school or private transport to students and browse those
 * assignments in a paged grid. Page_Load checks the session and the user's rights and stores add,
 * delete, edit, print and view flags as "True"/"False" strings in ViewState. It then fills the
 * lookup lists and the grid. Every read and write goes through WebService.SmsServicesClient,
 * passing a Hashtable whose "Identity" entry picks the operation inside a named stored procedure.
 * The assignment form is a popup shown and hidden by display styles on light and fade, and
 * btnSave's text ("Save" or "Update") together with ViewState["ID"] decides whether it inserts or
 * updates. Paging, sort order and filters live in ViewState and the search controls, and each
 * handler that changes them rebinds the grid.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Data;
using System.Web.SessionState;
public partial class Student_TransportStudent : System.Web.UI.Page
{
    #region " Page Event "

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a UserID in session the user is sent to the login page.
        if (Session["UserID"] != null)
        {
            // Lists and grid are bound only on the first request. On postbacks the controls
            // restore their items from view state, so rebinding here would replace the user's
            // selections before the event handlers read them.
            if (!IsPostBack)
            {
                // Grid state starts at page 1, sorted by pick stop. The paging and sort handlers
                // change these keys and pass OrderBy on to BindgrdMainQuick.
                ViewState["PageNumber"] = 1;
                ViewState["OrderBy"] = "PickStop";
                // The comparison is made on the upper-cased text. A UserType that is neither ADMIN
                // nor USER binds nothing and sets no permission flags.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins get every right without asking the service.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    AllContent.Visible = true;
                    // Order matters: BindClass reads the branch list's selected value, so
                    // BindBranch goes first. BindStand reads the route filter, so BindRoute goes
                    // before it. The grid is bound after the filter lists so it reads their
                    // defaults.
                    BindBranch();
                    BindClassSection();
                    BindClass(Convert.ToInt32(ddlSerachBranch.SelectedValue));
                    BindArea();
                    BindStandRoute();
                    BindRoute();
                    BindRoutePick();
                    BindRouteDrop();
                    BindMonth();
                    BindgrdMainQuick(ViewState["OrderBy"].ToString());
                    // BindSchDriver fills ddlPvtdriver with school drivers, matching the School
                    // mode that clear also restores.
                    BindSchDriver();
                    BindStand();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {

                    // For ordinary users the service decides the flags, looked up by the session
                    // credentials and this page's menu name.
                    CheckPermission();
                    // CheckPermission always sets UVIEW; if its call fails, its catch writes a
                    // message and sets every flag to "False".
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        // Users with view rights get the same bindings as admins except BindStand.
                        // For them the stand filter gets its items only when ddlRouteSearch
                        // changes.
                        AllContent.Visible = true;
                        BindBranch();
                        BindClassSection();
                        BindClass(Convert.ToInt32(ddlSerachBranch.SelectedValue));
                        BindArea();
                        BindStandRoute();
                        BindRoute();
                        BindRoutePick();
                        BindRouteDrop();
                        BindMonth();
                        BindgrdMainQuick(ViewState["OrderBy"].ToString());
                        BindSchDriver();
                    }
                    else
                    {
                        // The denial is an HTML popup written into a label, and AllContent is not
                        // made visible on this path.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                       
                    }
                }
            }

        }
        else
        {
            // Passing true ends the response, so no postback event handler runs.
            Response.Redirect("~/Login.aspx", true);
        }
    }

    #endregion
    #region SchoolFunction

    /// <summary>
    /// Asks the login procedure for the current user's rights on the "Transport Student" menu and
    /// copies the first row's UADD, UDELETE, UEDIT, UPRINT and UVIEW columns into ViewState as
    /// strings. Callers compare these with "True", so any other text the service returns counts as
    /// no right. No rows means every flag is "False".
    /// </summary>
    private void CheckPermission()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htSearch = new Hashtable();
            DataTable dtList = new DataTable();
            htSearch.Add("Identity", "CheckPermission");
            htSearch.Add("UserName", Session["UserName"]);
            htSearch.Add("Password", Session["Password"]);
            htSearch.Add("MenuName", "Transport Student");
            dtList = objSms.GetTable("USP_login", htSearch);
            if (dtList.Rows.Count > 0)
            {
                ViewState["UADD"] = dtList.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dtList.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dtList.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dtList.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dtList.Rows[0]["UVIEW"].ToString();
            }
            else
            {
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            // Nulling the locals here and at the end of the other methods only drops references
            // that go out of scope when the method returns anyway.
            objSms = null;
            htSearch = null;
            dtList = null;
        }
        catch (Exception exc)
        {
            // A failed call denies everything and puts the exception text in the search message
            // label instead of an alert.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            lblSearchMeassage.Text = exc.Message;
        }
    }

    /// <summary>
    /// Builds the grid query from the paging state and the filter controls, asks USP_tblAdmission
    /// for one page of rows, and stores the total count the paging buttons use. A filter whose list
    /// sits on its placeholder (index 0), or whose text box is empty, is left out of the Hashtable,
    /// so the key is absent rather than zero.
    /// </summary>
    private void BindgrdMainQuick(string Orderby)
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htSearch = new Hashtable();
            DataTable dtList = new DataTable();
            htSearch.Add("Identity", "TransportGrid");
            // A typed page number takes priority over the stored one. The handlers that restart at
            // page 1 therefore clear txtPageNo as well as setting PageNumber, and btnGrdGO copies
            // the typed value into PageNumber, so the two agree. Example: txtPageNo "3" sends 3
            // even if ViewState holds 1.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                htSearch.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                htSearch.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
            }
            // Only the checked radio button adds its flag. With rbNormal checked, neither key is
            // sent.
            if (rbDropout.Checked)
            {
                htSearch.Add("DropOut", 1);
                
            }
            if (rbLeaving.Checked)
            {
                htSearch.Add("Leaving", 1);
               
            }

            // The branch is always sent, as the list's string value; unlike the class, section,
            // route and stand ids it is not converted to int.
            htSearch.Add("BranchID", ddlSerachBranch.SelectedValue);
            htSearch.Add("OrderBy", Orderby);
            htSearch.Add("FY",Session["FY"].ToString());
            // One search box feeds both AdmissionNo and StudentName, so the procedure gets the
            // same text for both keys.
            if (txtSearchAdmissionNo.Text != null && txtSearchAdmissionNo.Text != string.Empty && txtSearchAdmissionNo.Text != "")
            {
                htSearch.Add("AdmissionNo", txtSearchAdmissionNo.Text);
                htSearch.Add("StudentName", txtSearchAdmissionNo.Text);
            }
            if (ddlClassSearch.SelectedIndex > 0)
            {
                htSearch.Add("AdmitClassID", Convert.ToInt32(ddlClassSearch.SelectedValue));
                
            }
            if (ddlSectionSearch.SelectedIndex > 0)
            {
                htSearch.Add("AdmitSectionID", Convert.ToInt32(ddlSectionSearch.SelectedValue));
     
            }
            // The route and stand filters are sent under the pick-side keys, pickrouteID and
            // pickStandID.
            if (ddlRouteSearch.SelectedIndex > 0)
            {
                htSearch.Add("pickrouteID", Convert.ToInt32(ddlRouteSearch.SelectedValue));
                    
            }
            if (ddlStandSearch.SelectedIndex > 0)
            {
                htSearch.Add("pickStandID", Convert.ToInt32(ddlStandSearch.SelectedValue));

            }
            dtList = objSms.GetTable("USP_tblAdmission", htSearch);
            if (dtList.Rows.Count > 0)
            {
                dtList.NewRow();
                grdMainQuick.DataSource = dtList;
                grdMainQuick.DataBind();
                // The total count is read from the first row's "count" column. It fills the label
                // and CountRecord, which btnGrdGO and btnNext divide to decide how far paging may
                // go.
                lblRecordCount.Text = dtList.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dtList.Rows[0]["count"];
            }
            else
            {

                // With no rows the grid is emptied and the count set to 0. This keeps btnNext from
                // advancing, since 0 divided by the page number is never over 10.
                grdMainQuick.DataSource = null;
                grdMainQuick.DataBind();
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            objSms = null;
            htSearch = null;
            dtList = null;
        }
        catch (Exception exc)
        {
            // Errors here surface as a browser alert through ShowMessage.
            ShowMessage(exc.Message);
        }
    }

    /// <summary>
    /// Fills the branch filter with the branches returned for this user and year, showing ShortCode
    /// and using ID as the value. No placeholder is added, so the first branch is selected and its
    /// ID drives the first class and grid bindings.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htSearch = new Hashtable();
            DataTable dtList = new DataTable();
            htSearch.Add("Identity", "BindBranch");
            htSearch.Add("UserID", Session["Userid"].ToString());
            htSearch.Add("FY", Session["FY"].ToString());
            dtList = objSms.GetTable("Usp_MasterBindData", htSearch);
            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dtList;
            ddlSerachBranch.DataBind();
            objSms = null;
            htSearch = null;
            dtList = null;

        }
        catch (Exception exc)
        {
            ShowMessage(exc.Message);
        }
    }

    /// <summary>
    /// Loads the area list once and binds the same table, with a "Select" row of ID 0 in front, to
    /// both ddlArea and ddlDArea. Both lists therefore get identical items.
    /// </summary>
    private void BindArea()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htSearch = new Hashtable();
            DataTable dtList = new DataTable();
            htSearch.Add("Identity", "mstbindarea");
            dtList = objSms.GetTable("USP_masterBindData", htSearch);
            // NewRow gives the placeholder the table's columns, and InsertAt 0 puts it first.
            // Index 0 or value 0 is what the rest of the page treats as no choice.
            DataRow Dr = dtList.NewRow();
            Dr["AreaName"] = "Select";
            Dr["ID"] = 0;
            dtList.Rows.InsertAt(Dr, 0);
            ddlArea.DataSource = dtList;
            ddlArea.DataTextField = "AreaName";
            ddlArea.DataValueField = "ID";
            ddlArea.DataBind();
            ddlDArea.DataSource = dtList;
            ddlDArea.DataTextField = "AreaName";
            ddlDArea.DataValueField = "ID";
            ddlDArea.DataBind();
            objSms = null;
            htSearch = null;
            dtList = null;
        }
        catch (Exception exc)
        {
            ShowMessage(exc.Message);
        }
    }

    /// <summary>
    /// Reloads the class filter for the given branch, with a "--Class--" row of value "0" first. It
    /// is called on first load and whenever the branch filter changes. The section filter is not
    /// reloaded here, so a section picked earlier stays selected.
    /// </summary>
    private void BindClass(int BranchID)
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htSearch = new Hashtable();
            DataTable dtList = new DataTable();
            htSearch.Add("Identity", "mstBindClass");
            htSearch.Add("BranchID", BranchID);
            dtList = objSms.GetTable("USP_masterBindData", htSearch);
            DataRow dr = dtList.NewRow();
            dr["Class"] = "--Class--";
            dr["ID"] = "0";
            dtList.Rows.InsertAt(dr, 0);
            ddlClassSearch.DataSource = dtList;
            ddlClassSearch.DataTextField = "Class";
            ddlClassSearch.DataValueField = "ID";
            ddlClassSearch.DataBind();
            objSms = null;
            htSearch = null;
            dtList = null;

        }
        catch (Exception exc)
        {
            ShowMessage(exc.Message);
        }
    }

    /// <summary>
    /// Fills the section filter with every section from the Section table. Once a class is chosen,
    /// BindClassWiseSection replaces this list.
    /// </summary>
    private void BindClassSection()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htSearch = new Hashtable();
            DataTable dtList = new DataTable();
            htSearch.Add("Identity", "mstBindDD");
            htSearch.Add("TableName", "Section");
            dtList = objSms.GetTable("Usp_MasterBindData", htSearch);
            DataRow dr = dtList.NewRow();
            dr["FullName"] = "--Section--";
            dr["ID"] = "0";
            dtList.Rows.InsertAt(dr, 0);
            ddlSectionSearch.DataSource = dtList;
            ddlSectionSearch.DataTextField = "FullName";
            ddlSectionSearch.DataValueField = "ID";
            ddlSectionSearch.DataBind();
            objSms = null;
            htSearch = null;
            dtList = null;

        }
        catch (Exception exc)
        {
            ShowMessage(exc.Message);
        }
    }

    /// <summary>
    /// Replaces the section filter with the sections of the selected class for the current year,
    /// using the Section column as text. Choosing the "--Class--" row sends ClassID "0", and the
    /// list then holds whatever the procedure returns for that value, after the "Select" row.
    /// </summary>
    private void BindClassWiseSection()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htSearch = new Hashtable();
            DataTable dtList = new DataTable();
            htSearch.Add("Identity", "SectionClassWise");
            htSearch.Add("ClassID", ddlClassSearch.SelectedValue);
            htSearch.Add("FY",Session["FY"]);
            dtList = objSms.GetTable("Usp_MasterBindData", htSearch);
            DataRow dr = dtList.NewRow();
            dr["Section"] = "Select";
            dr["ID"] = "0";
            dtList.Rows.InsertAt(dr, 0);
            ddlSectionSearch.DataSource = dtList;
            ddlSectionSearch.DataTextField = "Section";
            ddlSectionSearch.DataValueField = "ID";
            ddlSectionSearch.DataBind();
            objSms = null;
            htSearch = null;
            dtList = null;

        }
        catch (Exception exc)
        {
            ShowMessage(exc.Message);
        }
    }

    /// <summary>
    /// Loads routes marked PICK into the form's pick-route list. BindRouteDrop does the same for
    /// DROP, and BindRoute passes an empty droppick for the grid's route filter. Once a pick stand
    /// is chosen, BindPickRoute replaces this list with the routes for that stand.
    /// </summary>
    private void BindRoutePick()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htSearch = new Hashtable();
            DataTable dtList = new DataTable();
            htSearch.Add("Identity", "mstBindDD");
            htSearch.Add("TableName", "Route");
            htSearch.Add("droppick", "PICK");
            dtList = objSms.GetTable("Usp_MasterBindData", htSearch);
            DataRow dr = dtList.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dtList.Rows.InsertAt(dr, 0);
            ddlPickRoute.DataSource = dtList;
            ddlPickRoute.DataTextField = "FullName";
            ddlPickRoute.DataValueField = "ID";
            ddlPickRoute.DataBind();
            objSms = null;
            htSearch = null;
            dtList = null;

        }
        catch (Exception exc)
        {
            ShowMessage(exc.Message);
        }
    }

    /// <summary>
    /// Same as BindRoutePick, but with droppick "DROP" and the drop-route list.
    /// </summary>
    private void BindRouteDrop()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htSearch = new Hashtable();
            DataTable dtList = new DataTable();
            htSearch.Add("Identity", "mstBindDD");
            htSearch.Add("TableName", "Route");
            htSearch.Add("droppick", "DROP");
            dtList = objSms.GetTable("Usp_MasterBindData", htSearch);
            DataRow dr = dtList.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dtList.Rows.InsertAt(dr, 0);
            ddlDropRoute.DataSource = dtList;
            ddlDropRoute.DataTextField = "FullName";
            ddlDropRoute.DataValueField = "ID";
            ddlDropRoute.DataBind();
            objSms = null;
            htSearch = null;
            dtList = null;

        }
        catch (Exception exc)
        {
            ShowMessage(exc.Message);
        }
    }

    /// <summary>
    /// Loads the grid's route filter, with "Select Route" as value 0 so BindgrdMainQuick leaves the
    /// route out of its query.
    /// </summary>
    private void BindRoute()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htSearch = new Hashtable();
            DataTable dtList = new DataTable();
            htSearch.Add("Identity", "mstBindDD");
            htSearch.Add("TableName", "Route");
            htSearch.Add("droppick", "");
            dtList = objSms.GetTable("Usp_MasterBindData", htSearch);
            DataRow dr = dtList.NewRow();
            dr["FullName"] = "Select Route";
            dr["ID"] = 0;
            dtList.Rows.InsertAt(dr, 0);
            ddlRouteSearch.DataSource = dtList;
            ddlRouteSearch.DataTextField = "FullName";
            ddlRouteSearch.DataValueField = "ID";
            ddlRouteSearch.DataBind();
            objSms = null;
            htSearch = null;
            dtList = null;

        }
        catch (Exception exc)
        {
            ShowMessage(exc.Message);
        }
    }

    /// <summary>
    /// Fills the stand filter with stands on the route chosen in ddlRouteSearch; with the
    /// placeholder route the id sent is "0". It runs on first load for admins and on every change
    /// of the route filter, which also puts the stand filter back on "Select Stand".
    /// </summary>
    private void BindStand()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htSearch = new Hashtable();
            DataTable dtList = new DataTable();
            htSearch.Add("Identity", "BindRouteWiseStand");
            htSearch.Add("routeid", ddlRouteSearch.SelectedValue);
            htSearch.Add("Fy", Session["Fy"].ToString());
            dtList = objSms.GetTable("Usp_MasterBindData", htSearch);
            DataRow dr = dtList.NewRow();
            dr["FullName"] = "Select Stand";
            dr["ID"] = 0;
            dtList.Rows.InsertAt(dr, 0);
            ddlStandSearch.DataSource = dtList;
            ddlStandSearch.DataTextField = "FullName";
            ddlStandSearch.DataValueField = "ID";
            ddlStandSearch.DataBind();
            objSms = null;
            htSearch = null;
            dtList = null;

        }
        catch (Exception exc)
        {
            ShowMessage(exc.Message);
        }
    }

    /// <summary>
    /// Loads all bus stops once and binds that table to both the pick and the drop stand lists in
    /// the form. Unlike most binders, its errors go to lblSearchMeassage instead of an alert.
    /// </summary>
    private void BindStandRoute()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htSearch = new Hashtable();
            DataTable dtList = new DataTable();
            htSearch.Add("Identity", "mstBindDD");
            htSearch.Add("TableName", "Busstop");
            dtList = objSms.GetTable("Usp_MasterBindData", htSearch);
            DataRow dr = dtList.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dtList.Rows.InsertAt(dr, 0);
            ddlPickStand.DataSource = dtList;
            ddlPickStand.DataTextField = "FullName";
            ddlPickStand.DataValueField = "ID";
            ddlPickStand.DataBind();
            ddlDropStand.DataSource = dtList;
            ddlDropStand.DataTextField = "FullName";
            ddlDropStand.DataValueField = "ID";
            ddlDropStand.DataBind();
            objSms = null;
            htSearch = null;
            dtList = null;

        }
        catch (Exception exc)
        {
            lblSearchMeassage.Text = exc.Message;
        }
    }

    /// <summary>
    /// Binds the month checklist from mstBindMonth, with no placeholder row. Each row's first data
    /// key is the month id that btnSave collects, and each row holds a chkMonthChild checkbox.
    /// GetData and SearchStudent rebind this grid from the second table of their own results.
    /// </summary>
    private void BindMonth()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htSearch = new Hashtable();
            DataTable dtList = new DataTable();
            htSearch.Add("Identity", "mstBindMonth");
            dtList = objSms.GetTable("Usp_MasterBindData", htSearch);
            DataRow dr = dtList.NewRow();
            grdMonthName.DataSource = dtList;
            grdMonthName.DataBind();
            objSms = null;
            htSearch = null;
            dtList = null;
        }
        catch (Exception exc)
        {
            ShowMessage(exc.Message);
        }
    }

    /// <summary>
    /// Lists private-mode drivers from USP_mstDriver in ddlPvtdriver, behind a "Select" row of ID
    /// 0.
    /// </summary>
    private void BindPvtDriver()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htSearch = new Hashtable();
            DataTable dtList = new DataTable();
            htSearch.Add("Identity", "BindPvtDriver");
            htSearch.Add("TransportMode", "Private");
            dtList = objSms.GetTable("USP_mstDriver", htSearch);
            DataRow dr = dtList.NewRow();
            dr["EmpName"] = "Select";
            dr["ID"] = 0;
            dtList.Rows.InsertAt(dr, 0);
            ddlPvtdriver.DataSource = dtList;
            ddlPvtdriver.DataTextField = "EmpName";
            ddlPvtdriver.DataValueField = "ID";
            ddlPvtdriver.DataBind();
            objSms = null;
            htSearch = null;
            dtList = null;
        }
        catch (Exception exc)
        {
            ShowMessage(exc.Message);
        }
    }

    /// <summary>
    /// Loads school drivers into the same ddlPvtdriver list, replacing any private drivers. The
    /// list's content follows whichever of the two binders ran last; the transport mode handler,
    /// clear and the Edits command choose between them by mode.
    /// </summary>
    private void BindSchDriver()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htSearch = new Hashtable();
            DataTable dtList = new DataTable();
            htSearch.Add("Identity", "BindSchDriver");
            dtList = objSms.GetTable("USP_mstDriver", htSearch);
            DataRow dr = dtList.NewRow();
            dr["EmpName"] = "Select";
            dr["ID"] = 0;
            dtList.Rows.InsertAt(dr, 0);
            ddlPvtdriver.DataSource = dtList;
            ddlPvtdriver.DataTextField = "EmpName";
            ddlPvtdriver.DataValueField = "ID";
            ddlPvtdriver.DataBind();
            objSms = null;
            htSearch = null;
            dtList = null;
        }
        catch (Exception exc)
        {
            ShowMessage(exc.Message);
        }
    }

    /// <summary>
    /// Saves the popup form. The button text, set by GetData, btnAssignTransport or btnReset, picks
    /// the insert or update identity, and the matching ViewState flag must be "True"; otherwise the
    /// permission popup shows. Both paths gather the same form fields, join the checked month ids
    /// and run USP_tblAdmission. A positive affected count counts as success and reloads the grid.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // lblmsg is made visible first so that whichever result popup is written below actually
        // shows.
        lblmsg.Style.Add("display", "block");
        try
        {
            if (btnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
                Hashtable htSave = new Hashtable();
                if (ddlTransportMode.SelectedValue == "School")
                {
                    htSave.Add("TransportMode", ddlTransportMode.SelectedValue);
                }
                else
                {
                    htSave.Add("TransportMode", ddlTransportMode.SelectedValue);
                }
                // Area values are converted to int, so a placeholder sends 0. Route and stand ids
                // are sent as the lists' string values.
                htSave.Add("AreaID",Convert.ToInt32(ddlArea.SelectedValue));
                htSave.Add("PAreaID",Convert.ToInt32(ddlDArea.SelectedValue));
                // The text of the pick/drop item is sent, not its value. GetData and clear select
                // that item by its text.
                htSave.Add("TransportType",ddlPickDrop.SelectedItem.Text);
                htSave.Add("PickRouteID", ddlPickRoute.SelectedValue);
                htSave.Add("PickStandID", ddlPickStand.SelectedValue);
                htSave.Add("DropStandID", ddlDropStand.SelectedValue);
                htSave.Add("DropRouteID", ddlDropRoute.SelectedValue);
                htSave.Add("UserID", Session["Userid"]);
                // The driver id is sent whatever the mode. In school mode it comes from the school
                // driver list, or is 0 when "Select" is chosen.
                htSave.Add("PrivateDriverID", Convert.ToInt32(ddlPvtdriver.SelectedValue));
                htSave.Add("FY",Session["FY"].ToString());
                htSave.Add("AdmissionNo", txtAdmissionNo.Text.Trim());
                // ViewState["ID"] is set by the Edits command and cleared by Assign Transport and
                // Reset, so a new assignment sends null.
                htSave.Add("AdmissionID", ViewState["ID"]);
                htSave.Add("Identity", "SaveTransport");
                string MonthId = "";
                bool blnMonthCheck = false;
                foreach (GridViewRow item in grdMonthName.Rows)
                {

                    // The cast expects each data row's template to hold a CheckBox named
                    // chkMonthChild.
                    CheckBox chk = (CheckBox)item.FindControl("chkMonthChild");

                    if (chk.Checked)
                    {
                        blnMonthCheck = true;
                        // DataKeys is indexed by the row's position, so the key read is the month
                        // id bound to that row.
                        MonthId += grdMonthName.DataKeys[item.RowIndex].Values[0].ToString() + ',';
                    }

                }
                if (!blnMonthCheck)
                {
                    ShowMessage("Atleast one Month must be selected");
                }
                // The trailing comma is cut off at its last position. Example: checked rows with
                // keys 3 and 4 build "3,4,", and removing from the last comma leaves "3,4" as
                // TransportMonthID.
                MonthId = MonthId.Remove(MonthId.LastIndexOf(','));
                htSave.Add("TransportMonthID", MonthId);
               
                // GetExecuteQuery returns a count; zero or less shows the not-saved popup and
                // leaves the grid as it was.
                int i = objSms.GetExecuteQuery("USP_tblAdmission", htSave);
                if (i > 0)
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindgrdMainQuick(ViewState["OrderBy"].ToString());

                }
                else
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Record Not Saved..</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }

            else if (btnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                // The update path also makes the search message label visible. It sends the record
                // id that the Edits command stored in ViewState["ID"] as AdmissionID.
                lblSearchMeassage.Style.Add("display", "block");

                WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
                Hashtable htUpdate = new Hashtable();

                if (ddlTransportMode.SelectedValue == "School")
                {
                    htUpdate.Add("TransportMode", ddlTransportMode.SelectedValue);
                }
                else
                {
                    htUpdate.Add("TransportMode", ddlTransportMode.SelectedValue);
                }
                htUpdate.Add("AreaID", Convert.ToInt32(ddlArea.SelectedValue));
                htUpdate.Add("PAreaID", Convert.ToInt32(ddlDArea.SelectedValue));
                htUpdate.Add("TransportType", ddlPickDrop.SelectedItem.Text);
                htUpdate.Add("PickRouteID", ddlPickRoute.SelectedValue);
                htUpdate.Add("PickStandID", ddlPickStand.SelectedValue);
                htUpdate.Add("DropStandID", ddlDropStand.SelectedValue);
                htUpdate.Add("DropRouteID", ddlDropRoute.SelectedValue);
                htUpdate.Add("PrivateDriverID", Convert.ToInt32(ddlPvtdriver.SelectedValue));
                htUpdate.Add("FY", Session["FY"].ToString());
                htUpdate.Add("UserID", Session["Userid"]);
                htUpdate.Add("AdmissionNo", txtAdmissionNo.Text);
                htUpdate.Add("AdmissionID", ViewState["ID"]);
                htUpdate.Add("Identity","UpdateTransport");
                string MonthId = "";

                foreach (GridViewRow item in grdMonthName.Rows)
                {
                   
                CheckBox chk = (CheckBox)item.FindControl("chkMonthChild");

                    if (chk.Checked)
                    {
                        // Month ids are joined the same way as on the save path, e.g. keys 5 and 6
                        // become "5,6" after the last comma is removed.
                        MonthId += grdMonthName.DataKeys[item.RowIndex].Values[0].ToString() + ',';
                    }
                    
                }
                MonthId = MonthId.Remove(MonthId.LastIndexOf(','));
                htUpdate.Add("TransportMonthID", MonthId);
                int i = objSms.GetExecuteQuery("USP_tblAdmission", htUpdate);
                if (i > 0)
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    BindgrdMainQuick(ViewState["OrderBy"].ToString());
                }
                else
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Updated..</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                // Reached when the button text matches neither path, or when the matching flag is
                // not "True".
                lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
          
        }
        catch (Exception exc)
        {
            ShowMessage(exc.Message);
        }
    }

    /// <summary>
    /// Handles the grid's row buttons, whose CommandArgument carries the record id as text. Edits
    /// opens the form filled with that record and Deletes removes it; the two are checked by
    /// separate if statements.
    /// </summary>
    protected void grdMainQuick_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Opening for edit checks no flag here; btnSave_Click checks UEDIT before any update is
        // sent.
        if (e.CommandName == "Edits")
        {
            lblmsg.Style.Add("display", "none");
            lblSearchMeassage.Style.Add("display", "none");
            String ID = e.CommandArgument.ToString();
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
            // The admission number and its search are locked, so an edit can change only the
            // transport details of the loaded student.
            txtAdmissionNo.Enabled = false;
            ImgAdmSearch.Enabled = false;
            // BindMonth runs before GetData so the month grid has rows even if no record is found.
            // When a record is found, GetData rebinds the grid from its second table.
            BindMonth();
            ViewState["ID"] = Convert.ToInt32(ID);
            GetData(Convert.ToInt32(ID));
            // After GetData the driver list is reloaded by the loaded mode, so it ends up holding
            // private or school drivers to match ddlTransportMode.
            if (ddlTransportMode.SelectedValue == "Private")
            {
                BindPvtDriver();
            }
            else
            {
                BindSchDriver();
            }
        }
        if (e.CommandName == "Deletes")
        {
            lblSearchMeassage.Style.Add("display", "block");
            // Deleting needs the UDELETE flag; without it the permission popup goes into the
            // search message label.
            if (ViewState["UDELETE"].ToString() == "True")
            {
                String ID = e.CommandArgument.ToString();
                Delete(Convert.ToInt32(ID));
            }
            else
            {
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
    }

    /// <summary>
    /// Sends the record id, year and user to the DeleteTransport identity. A positive count shows
    /// success and rebinds the grid at the current page and sort.
    /// </summary>
    private void Delete(int ID)
    {
        try
        {

            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htDelete = new Hashtable();
            htDelete.Add("FY", Session["FY"].ToString());
            htDelete.Add("UserId", Session["Userid"].ToString());
            htDelete.Add("ID", ID);
            htDelete.Add("Identity", "DeleteTransport");
            int i = objSms.GetExecuteQuery("USP_tblAdmission", htDelete);
            if (i > 0)
            {
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                BindgrdMainQuick(ViewState["OrderBy"].ToString());
            }
            else
            {
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Deleted..</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
        catch (Exception exc)
        {
            ShowMessage(exc.Message);
        }
    }

    /// <summary>
    /// Loads one transport record into the form. The procedure returns two tables: Tables[0] holds
    /// the student and transport row, and Tables[1] the months for the checklist. Each field is
    /// copied only when its text is non-empty, so a blank column leaves its control as it was.
    /// </summary>
    private void GetData(int ID)
    {
        if (Session["FY"] != null)
        {

            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htGetData = new Hashtable();
            DataSet dsGetData = new DataSet();
            htGetData.Add("Identity", "GetDataTransport");
            htGetData.Add("FY", Session["FY"].ToString());
            htGetData.Add("ID", ID);
            dsGetData = objSms.GetDataset("USP_tblAdmission", htGetData);
            if (dsGetData.Tables[0].Rows.Count > 0)
            {
                // Switching the button to Update is what makes btnSave_Click take the update path.
                btnSave.Text = "Update";
                txtAdmissionNo.Text = dsGetData.Tables[0].Rows[0]["AdmissionNo"].ToString();
                lblStuName.Text = dsGetData.Tables[0].Rows[0]["StudentName"].ToString();
                lblStuClass.Text = dsGetData.Tables[0].Rows[0]["Class"].ToString();
                lblStuSection.Text = dsGetData.Tables[0].Rows[0]["Section"].ToString();
                if (dsGetData.Tables[0].Rows[0]["TransportMode"].ToString() != null && dsGetData.Tables[0].Rows[0]["TransportMode"].ToString() != "")
                {
                    ddlTransportMode.SelectedValue = dsGetData.Tables[0].Rows[0]["TransportMode"].ToString();
                }
                // Private mode shows the driver controls and loads the private list before
                // PrivateDriverID is selected below. In any other mode they are hidden.
                if (dsGetData.Tables[0].Rows[0]["TransportMode"].ToString() == "Private")
                {
                    ddlPvtdriver.Visible = true;
                    lblPvtdriver.Visible = true;
                    BindPvtDriver();
                }
                else
                {
                    ddlPvtdriver.Visible = false;
                    lblPvtdriver.Visible = false;
                }

                if (dsGetData.Tables[0].Rows[0]["PrivateDriverID"].ToString() != null && dsGetData.Tables[0].Rows[0]["PrivateDriverID"].ToString() != "")
                {
                    ddlPvtdriver.SelectedValue = dsGetData.Tables[0].Rows[0]["PrivateDriverID"].ToString();
                }
                if (dsGetData.Tables[0].Rows[0]["AreaID"].ToString() != null && dsGetData.Tables[0].Rows[0]["AreaID"].ToString() != "")
                {
                    ddlArea.SelectedValue = dsGetData.Tables[0].Rows[0]["AreaID"].ToString();
                }
                if (dsGetData.Tables[0].Rows[0]["PAreaID"].ToString() != null && dsGetData.Tables[0].Rows[0]["PAreaID"].ToString() != "")
                {
                    ddlDArea.SelectedValue = dsGetData.Tables[0].Rows[0]["PAreaID"].ToString();
                }
                if (dsGetData.Tables[0].Rows[0]["TransportType"].ToString() != null && dsGetData.Tables[0].Rows[0]["TransportType"].ToString() != "")
                {
                    // The item whose text matches the saved type is selected.
                    ddlPickDrop.SelectedIndex = ddlPickDrop.Items.IndexOf(ddlPickDrop.Items.FindByText(dsGetData.Tables[0].Rows[0]["TransportType"].ToString()));
                }
                // The stand is selected first, and BindPickRoute then loads only the routes for
                // that stand. The route set next is therefore picked from that narrowed list.
                if (dsGetData.Tables[0].Rows[0]["PickStandID"].ToString() != null && dsGetData.Tables[0].Rows[0]["PickStandID"].ToString() != "")
                {
                    ddlPickStand.SelectedValue = dsGetData.Tables[0].Rows[0]["PickStandID"].ToString();
                    BindPickRoute();
                }
                if (dsGetData.Tables[0].Rows[0]["PickRouteID"].ToString() != null && dsGetData.Tables[0].Rows[0]["PickRouteID"].ToString() != "")
                {
                    ddlPickRoute.SelectedValue = dsGetData.Tables[0].Rows[0]["PickRouteID"].ToString();
                }
                if (dsGetData.Tables[0].Rows[0]["PickTime"].ToString() != null && dsGetData.Tables[0].Rows[0]["PickTime"].ToString() != "")
                {
                    txtPickTime.Text = dsGetData.Tables[0].Rows[0]["PickTime"].ToString();
                }
                if (dsGetData.Tables[0].Rows[0]["DropStandID"].ToString() != null && dsGetData.Tables[0].Rows[0]["DropStandID"].ToString() != "")
                {
                    // Same order as on the pick side: the drop stand first, then BindDropRoute,
                    // then the drop route from the stand's routes.
                    ddlDropStand.SelectedValue = dsGetData.Tables[0].Rows[0]["DropStandID"].ToString();
                    BindDropRoute();
                }
                if (dsGetData.Tables[0].Rows[0]["DropRouteID"].ToString() != null && dsGetData.Tables[0].Rows[0]["DropRouteID"].ToString() != "")
                {
                    ddlDropRoute.SelectedValue = dsGetData.Tables[0].Rows[0]["DropRouteID"].ToString();
                }
                if (dsGetData.Tables[0].Rows[0]["DropTime"].ToString() != null && dsGetData.Tables[0].Rows[0]["DropTime"].ToString() != "")
                {
                    txtDropTime.Text = dsGetData.Tables[0].Rows[0]["DropTime"].ToString();
                }
                if (dsGetData.Tables[0].Rows[0]["PickStaff"].ToString() != null && dsGetData.Tables[0].Rows[0]["PickStaff"].ToString() != "")
                {
                    txtPickStaff.Text = dsGetData.Tables[0].Rows[0]["PickStaff"].ToString();
                }
                if (dsGetData.Tables[0].Rows[0]["DropStaff"].ToString() != null && dsGetData.Tables[0].Rows[0]["DropStaff"].ToString() != "")
                {
                    txtDropStaff.Text = dsGetData.Tables[0].Rows[0]["DropStaff"].ToString();
                }
                // The month checklist is rebound from the record's second table.
                grdMonthName.DataSource = dsGetData.Tables[1];
                grdMonthName.DataBind();
            }
            objSms = null;
            htGetData = null;
            dsGetData = null;
        }
        else
        {
            // Without a year in session the user is sent to login; passing false lets the rest of
            // the request run.
            Response.Redirect("~/Login.aspx", false);
        }
    }

    /// <summary>
    /// Opens the empty form for a new assignment if the user may add. Clearing ViewState["ID"] and
    /// setting the text to Save makes btnSave insert.
    /// </summary>
    protected void btnAssignTransport_Click(object sender, EventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
        if (ViewState["UADD"].ToString() == "True")
        {
            btnSave.Text = "Save";
            ViewState["ID"] = null;
            txtAdmissionNo.Enabled = true;
            ImgAdmSearch.Enabled = true;
            light.Style.Add("display", "block");
            fade.Style.Add("display", "block");
        }
        else
        {
            lblSearchMeassage.Style.Add("Display", "block");
            lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Closes the form after resetting its fields with clear. The button text and ViewState["ID"]
    /// are not reset here; Assign Transport or Edits set them again when the form next opens.
    /// </summary>
    protected void imgClose_Click(object sender, ImageClickEventArgs e)
    {
        clear();
        light.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        lblmsg.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
    }

    /// <summary>
    /// A new branch restarts paging at page 1 and reloads that branch's classes and the grid.
    /// </summary>
    protected void ddlSerachBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindClass(Convert.ToInt32(ddlSerachBranch.SelectedValue));
        BindgrdMainQuick(ViewState["OrderBy"].ToString());
        lblSearchMeassage.Text = string.Empty;
    }

    /// <summary>
    /// Looks up the admission number typed in the form through the AdmissionSearch identity of
    /// USP_mstDriver. A student who already has School or Private transport gets the form filled
    /// from the record and the "already exists" popup. A student with neither mode gets the form
    /// reset to its defaults. No match shows "Record Not Exists", and an empty box does nothing.
    /// </summary>
    private void SearchStudent()
    {
        try
        {
            if (txtAdmissionNo.Text != null && txtAdmissionNo.Text != string.Empty && txtAdmissionNo.Text != "")
            {
                WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
                Hashtable htStudent = new Hashtable();
                DataSet dtStudent = new DataSet();
                htStudent.Add("FY", Session["FY"]);
                htStudent.Add("AdmissionNo ", txtAdmissionNo.Text.Trim());
                htStudent.Add("Identity", "AdmissionSearch");
                dtStudent = objSms.GetDataset("USP_mstDriver", htStudent);
                if (dtStudent.Tables[0].Rows.Count > 0)
                {
                    lblStuName.Text = dtStudent.Tables[0].Rows[0]["StudentName"].ToString();
                    lblStuClass.Text = dtStudent.Tables[0].Rows[0]["Class"].ToString();
                    lblStuSection.Text = dtStudent.Tables[0].Rows[0]["Section"].ToString();

                    // Only these two mode texts count as an existing assignment; any other value,
                    // including empty, takes the reset branch.
                    if (dtStudent.Tables[0].Rows[0]["TransportMode"].ToString() == "School" || dtStudent.Tables[0].Rows[0]["TransportMode"].ToString() == "Private")
                    {
                        if (dtStudent.Tables[0].Rows[0]["TransportMode"].ToString() != null && dtStudent.Tables[0].Rows[0]["TransportMode"].ToString() != "")
                        {
                            ddlTransportMode.SelectedValue = dtStudent.Tables[0].Rows[0]["TransportMode"].ToString();
                        }
                        // A stored driver is not selected; the list is set to its "Select" value 0
                        // instead.
                        if (dtStudent.Tables[0].Rows[0]["PrivateDriverID"].ToString() != null && dtStudent.Tables[0].Rows[0]["PrivateDriverID"].ToString() != "")
                        {
                            ddlPvtdriver.SelectedValue = "0";
                        }
                        if (dtStudent.Tables[0].Rows[0]["AreaID"].ToString() != null && dtStudent.Tables[0].Rows[0]["AreaID"].ToString() != "")
                        {
                            ddlArea.SelectedValue = dtStudent.Tables[0].Rows[0]["AreaID"].ToString();
                        }
                        if (dtStudent.Tables[0].Rows[0]["PAreaID"].ToString() != null && dtStudent.Tables[0].Rows[0]["PAreaID"].ToString() != "")
                        {
                            ddlDArea.SelectedValue = dtStudent.Tables[0].Rows[0]["PAreaID"].ToString();
                        }
                        if (dtStudent.Tables[0].Rows[0]["TransportType"].ToString() != null && dtStudent.Tables[0].Rows[0]["TransportType"].ToString() != "")
                        {
                            ddlPickDrop.SelectedIndex = ddlPickDrop.Items.IndexOf(ddlPickDrop.Items.FindByText(dtStudent.Tables[0].Rows[0]["TransportType"].ToString()));
                        }

                        // Here the route is set before the stand and no stand-wise rebinding
                        // happens, so the route is chosen from whatever ddlPickRoute currently
                        // holds.
                        if (dtStudent.Tables[0].Rows[0]["PickRouteID"].ToString() != null && dtStudent.Tables[0].Rows[0]["PickRouteID"].ToString() != "")
                        {
                            ddlPickRoute.SelectedValue = dtStudent.Tables[0].Rows[0]["PickRouteID"].ToString();
                        }
                        if (dtStudent.Tables[0].Rows[0]["DropRouteID"].ToString() != null && dtStudent.Tables[0].Rows[0]["DropRouteID"].ToString() != "")
                        {
                            ddlDropRoute.SelectedValue = dtStudent.Tables[0].Rows[0]["DropRouteID"].ToString();
                        }
                        if (dtStudent.Tables[0].Rows[0]["PickStandID"].ToString() != null && dtStudent.Tables[0].Rows[0]["PickStandID"].ToString() != "")
                        {
                            ddlPickStand.SelectedValue = dtStudent.Tables[0].Rows[0]["PickStandID"].ToString();
                        }
                        if (dtStudent.Tables[0].Rows[0]["DropStandID"].ToString() != null && dtStudent.Tables[0].Rows[0]["DropStandID"].ToString() != "")
                        {
                            ddlDropStand.SelectedValue = dtStudent.Tables[0].Rows[0]["DropStandID"].ToString();
                        }
                        if (dtStudent.Tables[0].Rows[0]["PickTime"].ToString() != null && dtStudent.Tables[0].Rows[0]["PickTime"].ToString() != "")
                        {
                            txtPickTime.Text = dtStudent.Tables[0].Rows[0]["PickTime"].ToString();
                        }
                        if (dtStudent.Tables[0].Rows[0]["DropTime"].ToString() != null && dtStudent.Tables[0].Rows[0]["DropTime"].ToString() != "")
                        {
                            txtDropTime.Text = dtStudent.Tables[0].Rows[0]["DropTime"].ToString();
                        }
                        if (dtStudent.Tables[0].Rows[0]["PickStaff"].ToString() != null && dtStudent.Tables[0].Rows[0]["PickStaff"].ToString() != "")
                        {
                            txtPickStaff.Text = dtStudent.Tables[0].Rows[0]["PickStaff"].ToString();
                        }
                        if (dtStudent.Tables[0].Rows[0]["DropStaff"].ToString() != null && dtStudent.Tables[0].Rows[0]["DropStaff"].ToString() != "")
                        {
                            txtDropStaff.Text = dtStudent.Tables[0].Rows[0]["DropStaff"].ToString();
                        }
                        // The months come from the lookup's second table.
                        grdMonthName.DataSource = dtStudent.Tables[1];
                        grdMonthName.DataBind();
                        lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Student already exists..!!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                        lblSearchMeassage.Text = string.Empty;
                    }
                    else
                    {
                        // This reset matches clear except that the admission number, the student
                        // labels and the time and staff boxes are kept, and the driver list is not
                        // reloaded.
                        foreach (GridViewRow gvr in grdMonthName.Rows)
                        {
                            CheckBox chkMonthChild = (CheckBox)gvr.FindControl("chkMonthChild");
                            if(chkMonthChild !=null)
                            chkMonthChild.Checked = false;
                        }
                        CheckBox chkMonthParent = (CheckBox)grdMonthName.HeaderRow.FindControl("chkMonthParent");
                        if (chkMonthParent.Checked)
                        {
                            chkMonthParent.Checked = false;
                        }

                        ddlArea.SelectedIndex = -1;
                        // As in clear, the "BOTH" item is selected.
                        ddlPickDrop.SelectedIndex = ddlPickDrop.Items.IndexOf(ddlPickDrop.Items.FindByText("BOTH"));
                        ddlPickRoute.SelectedIndex = -1;
                        ddlPickStand.SelectedIndex = -1;
                        ddlDropRoute.SelectedIndex = -1;
                        ddlDropStand.SelectedIndex = -1;
                        ddlArea.SelectedIndex = -1;
                        ddlDArea.SelectedIndex = -1;
                        ddlPvtdriver.SelectedIndex = -1;
                        ddlTransportMode.SelectedValue = "School";
                        lblSearchMeassage.Text = string.Empty;
                        lblmsg.Style.Add("display", "block");
                        lblSearchMeassage.Text = string.Empty;

                    }
                }
                else
                {
                    lblmsg.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Not Exists</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                objSms = null;
                htStudent = null;
                dtStudent = null;
            }
        }
        catch (Exception exc)
        {
            ShowMessage(exc.Message);
        }
    }

    /// <summary>
    /// Runs the admission-number lookup for the form.
    /// </summary>
    protected void ImgAdmSearch_Click(object sender, ImageClickEventArgs e)
    {
        SearchStudent();
    }

    /// <summary>
    /// Jumps to the typed page if it is not past the last page, taken as CountRecord / 10 rounded
    /// up. Example: 35 records give 3.5 and a ceiling of 4, so pages 1 to 4 are accepted and 5 does
    /// nothing. Blank or "0" shows a popup; text that is not a number throws in Convert, and the
    /// message goes to lblSearchMeassage.
    /// </summary>
    protected void btnGrdGO_Click(object sender, EventArgs e)
    {

        try
        {
            lblSearchMeassage.Text = string.Empty;
            lblmsg.Style.Add("display", "none");
            lblSearchMeassage.Style.Add("display", "none");
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                double a = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double d = Math.Ceiling(a);

                if (d >= Convert.ToInt32(txtPageNo.Text))
                {
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    BindgrdMainQuick(ViewState["OrderBy"].ToString());

                }
            }
            else
            {
                lblSearchMeassage.Style.Add("Display", "block");
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
        catch (Exception exc)
        {

            lblSearchMeassage.Text = exc.Message;

        }
    }

    /// <summary>
    /// Steps back one page unless already on page 1. The typed page box is cleared first so that
    /// BindgrdMainQuick uses PageNumber.
    /// </summary>
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        lblSearchMeassage.Text = string.Empty;
        lblmsg.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        try
        {

            txtPageNo.Text = string.Empty;

            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;
                BindgrdMainQuick(ViewState["OrderBy"].ToString());

            }
        }
        catch (Exception exc)
        {
            lblSearchMeassage.Text = exc.Message;
        }
    }

    /// <summary>
    /// Advances while CountRecord divided by the current page number, rounded up, is over 10.
    /// Example with 25 records: page 1 gives 25 and page 2 gives 12.5, which rounds to 13, so both
    /// advance; page 3 gives 8.33, which rounds to 9, so the button stops there.
    /// </summary>
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        lblSearchMeassage.Text = string.Empty;
        lblmsg.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");

        try
        {
            txtPageNo.Text = string.Empty;
            double b = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double c = Math.Ceiling(b);
            if (c > 10)
            {
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                BindgrdMainQuick(ViewState["OrderBy"].ToString());

            }
        }
        catch (Exception exc)
        {
            lblSearchMeassage.Text = exc.Message;
        }
    }
    
    /// <summary>
    /// Shows msg in a browser alert once the page loads. JavaScriptStringEncode escapes quotes and
    /// line breaks so a quote in the message does not end the single-quoted literal. Registering
    /// through ScriptManager lets the script run on partial postbacks as well.
    /// </summary>
    private void ShowMessage(string msg)
    {
        String csname2 = "Confirmation";
        String script = "alert('"+HttpUtility.JavaScriptStringEncode(msg)+"');";
        ScriptManager.RegisterStartupScript(this, this.GetType(), csname2, script, true);
    }

    /// <summary>
    /// A new search restarts at page 1 with the current filters and sort.
    /// </summary>
    protected void ImgSearch_Click(object sender, ImageClickEventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindgrdMainQuick(ViewState["OrderBy"].ToString());
    }

    /// <summary>
    /// Resets the form and returns it to insert mode, so the next save creates a new record.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        clear();
        btnSave.Text = "Save";
        ViewState["ID"] = null;
    }

    /// <summary>
    /// Returns the form to its new-record defaults. It unticks every month, empties the admission
    /// number, times and staff, puts the student labels back to their captions, selects BOTH, the
    /// first item of each list and School mode, and reloads school drivers to match. It reads
    /// grdMonthName.HeaderRow, so the month grid must have been bound.
    /// </summary>
    private void clear()
    {
        foreach (GridViewRow gvr in grdMonthName.Rows)
        {
             CheckBox chkMonthChild = (CheckBox)gvr.FindControl("chkMonthChild");
             if (chkMonthChild != null)
                 chkMonthChild.Checked = false;    
        }
        
        CheckBox chkMonthParent = (CheckBox)grdMonthName.HeaderRow.FindControl("chkMonthParent");
        if (chkMonthParent.Checked)
        {
            chkMonthParent.Checked = false;
        }
        // SelectedIndex -1 clears the selection, and a dropdown then shows its first item, the
        // placeholder row.
        ddlArea.SelectedIndex = -1;
        txtAdmissionNo.Text = string.Empty;
        lblStuName.Text = "Name";
        lblStuClass.Text = "Class";
        lblStuSection.Text = "Sec";
        ddlPickDrop.SelectedIndex = ddlPickDrop.Items.IndexOf(ddlPickDrop.Items.FindByText("BOTH"));
        ddlPickRoute.SelectedIndex = -1;
        ddlPickStand.SelectedIndex = -1;
        ddlDropRoute.SelectedIndex = -1;
        ddlDropStand.SelectedIndex = -1;
        ddlArea.SelectedIndex = -1;
        ddlDArea.SelectedIndex = -1;
        ddlPvtdriver.SelectedIndex = -1;
        ddlTransportMode.SelectedValue = "School";
        txtPickTime.Text = string.Empty;
        txtPickStaff.Text = string.Empty;
        txtDropTime.Text = string.Empty;
        txtDropStaff.Text = string.Empty;
        BindSchDriver();
        lblSearchMeassage.Text = string.Empty;
        lblmsg.Style.Add("display", "block");
    }

    /// <summary>
    /// Fills the student picker grid through SearchAllStudent. The admission box is sent as Search
    /// and the father-name box as SearchMob, each only when it has text.
    /// </summary>
    private void BindgrdShowAllStudent()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htSearch = new Hashtable();
            DataTable dtList = new DataTable();
            htSearch.Add("Identity", "SearchAllStudent");
            htSearch.Add("FY", Session["FY"]);
            htSearch.Add("Userid", Session["Userid"]);
            if (txtSearchAdmnNo.Text != null && txtSearchAdmnNo.Text != string.Empty && txtSearchAdmnNo.Text != "")
            {
                htSearch.Add("Search", txtSearchAdmnNo.Text);
            }
            if (txtSarchFatherName.Text != null && txtSarchFatherName.Text != string.Empty && txtSarchFatherName.Text != "")
            {
                htSearch.Add("SearchMob", txtSarchFatherName.Text);
            }

            dtList = objSms.GetTable("USP_masterBindData", htSearch);
            // With no matches the grid is bound to the empty table, so no previous rows remain.
            if (dtList.Rows.Count > 0)
            {
                grdShowAllStudent.DataSource = dtList;
                grdShowAllStudent.DataBind();
            }
            else
            {
                grdShowAllStudent.DataSource = dtList;
                grdShowAllStudent.DataBind();
            }
            objSms = null;
            htSearch = null;
            dtList = null;

        }
        catch (Exception exc)
        {
            // Errors here go into lblmsg as plain text rather than an alert.
            lblmsg.Text = exc.Message;
        }
    }
    #endregion

    /// <summary>
    /// A class change only narrows the section filter; the grid reloads on the next search or other
    /// filter change.
    /// </summary>
    protected void ddlClassSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClassWiseSection();
        lblmsg.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
    }

    protected void ddlTransportMode_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        // Private mode loads private drivers, clears every pick and drop choice, time and staff
        // entry, and disables the month grid. School reloads school drivers, re-enables the months
        // and hides the driver controls. Any other value only disables the driver controls.
        if (ddlTransportMode.SelectedValue == "Private")
        {
            BindPvtDriver();
            ddlPvtdriver.Enabled = true;
            lblPvtdriver.Enabled = true;
            ddlPvtdriver.Visible = true;
            lblPvtdriver.Visible = true;
            ddlPickStand.SelectedIndex = 0;
            ddlPickRoute.SelectedIndex = 0;
            txtPickTime.Text = null;
            txtPickStaff.Text = null;
            ddlDropStand.SelectedIndex = 0;
            ddlDropRoute.SelectedIndex = 0;
            txtDropTime.Text = null;
            txtDropStaff.Text = null;
            grdMonthName.Enabled = false; 
        }
        else if (ddlTransportMode.SelectedValue == "School")
        {
            BindSchDriver();
            grdMonthName.Enabled = true;
            ddlPvtdriver.Enabled = true;
            lblPvtdriver.Enabled = true;
            ddlPvtdriver.Visible = false;
            lblPvtdriver.Visible = false;
        }
        else
        {
            ddlPvtdriver.Enabled = false;
            lblPvtdriver.Enabled = false;
        }
    }

    /// <summary>
    /// Opens the student picker in Div1 over the backdrop, with its search boxes and grid emptied.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        Div1.Style.Add("display","block");
        fade.Style.Add("display", "block");
        txtSearchAdmnNo.Text = string.Empty;
        txtSarchFatherName.Text = string.Empty;
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
    }

    /// <summary>
    /// Closes the picker and shows the form popup again, keeping the backdrop.
    /// </summary>
    protected void ImgCloseDiv_Click(object sender, ImageClickEventArgs e)
    {
        fade.Style.Add("display", "block");
        Div1.Style.Add("display", "none");
        light.Style.Add("display", "block");
    }



    /// <summary>
    /// A new route reloads its stands into the stand filter and restarts the grid at page 1.
    /// </summary>
    protected void ddlRouteSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        BindStand();
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindgrdMainQuick(ViewState["OrderBy"].ToString());
    }

    /// <summary>
    /// Searches students for the picker grid.
    /// </summary>
    protected void imgbtnSearchAdmnoNo_Click(object sender, ImageClickEventArgs e)
    {
        BindgrdShowAllStudent();
    }

    /// <summary>
    /// Runs when a row checkbox in the picker changes. Every row is scanned and each checked row
    /// overwrites txtAdmissionNo, so the last checked row in grid order wins. The picker closes,
    /// the chosen student is looked up through SearchStudent, and the picker grid and its search
    /// box are emptied.
    /// </summary>
    protected void chk_CheckedChanged(object sender, EventArgs e)
    {
        lblmsg.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        fade.Style.Add("display", "none");
        Div1.Style.Add("display", "none");
        foreach (GridViewRow row in grdShowAllStudent.Rows)
        {
            CheckBox chk = (CheckBox)grdShowAllStudent.Rows[row.RowIndex].Cells[0].FindControl("chk");
            Label lblAdmissionNo = (Label)grdShowAllStudent.Rows[row.RowIndex].Cells[0].FindControl("lblAdmissionNo");
            if (chk.Checked)
            {
                txtAdmissionNo.Text = lblAdmissionNo.Text;
            }
        }
        BindStudentInfo(txtAdmissionNo.Text);
        grdShowAllStudent.DataSource = null;
        grdShowAllStudent.DataBind();
        txtSearchAdmnNo.Text = string.Empty;
    }

    /// <summary>
    /// Puts the chosen admission number in the form and runs the same lookup as the search button.
    /// </summary>
    private void BindStudentInfo(string ADMNO)
    {
        txtAdmissionNo.Text = ADMNO;
        SearchStudent();
    }

    /// <summary>
    /// Fills pick time and staff for the chosen pick route. The ArrivalTime lookup adds route,
    /// stand and year only when the route value is not empty, so the placeholder "0" is still sent.
    /// If the route is empty or "0", the staff Hashtable stays empty and is still passed to the
    /// service. txtPickStaff keeps its old text when no staff row comes back, while txtPickTime is
    /// emptied first.
    /// </summary>
    protected void ddlPickRoute_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            txtPickTime.Text = "";
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htTime = new Hashtable();
            DataTable dtTime = new DataTable();
            htTime.Add("Identity", "ArrivalTime");
            string Routeid = ddlPickRoute.SelectedValue;
            string Standid = ddlPickStand.SelectedValue;
            if (Routeid != "")
            {
                htTime.Add("RouteID", Routeid);
                htTime.Add("StandID", Standid);
                htTime.Add("FY",Session["FY"].ToString());
            }
            dtTime = objSms.GetTable("USP_TransportDetails", htTime);
            if (dtTime.Rows.Count > 0)
            {

                txtPickTime.Text = dtTime.Rows[0]["PickTime"].ToString();

            }

            //Staff Display Field Code
            Hashtable htStaff = new Hashtable();
            DataTable dtStaff = new DataTable();
            string RouteidStaff = ddlPickRoute.SelectedValue;
            if (RouteidStaff != "" && RouteidStaff != "0")
            {
                htStaff.Add("Identity", "RouteStaff");
                htStaff.Add("RouteID", RouteidStaff);
                htStaff.Add("FY",Session["FY"].ToString());
            }
            dtStaff = objSms.GetTable("USP_TransportDetails", htStaff);
            if (dtStaff.Rows.Count > 0)
            {

                txtPickStaff.Text = dtStaff.Rows[0]["RouteStaff"].ToString();
                txtPickStaff.Visible = true;

            }
            objSms = null;
            htStaff = null;
            htTime = null;
            dtStaff = null;
            dtTime = null;
        }
        catch (Exception exc)
        {
            lblSearchMeassage.Text = exc.Message;
        }

    }

    /// <summary>
    /// Rebinds pick routes for the chosen stand, then asks for the arrival time only when both
    /// route and stand are real ids, not "" or "0"; otherwise an empty Hashtable is sent. The time
    /// box is not cleared first, so an old time stays when no row comes back.
    /// </summary>
    protected void ddlPickStand_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            BindPickRoute();
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htTime = new Hashtable();
            DataTable dtTime = new DataTable();
            string Routeid = ddlPickRoute.SelectedValue;
            string Standid = ddlPickStand.SelectedValue;

            if (Routeid != "" && Routeid != "0" && Standid != "" && Standid != "0")
            {
            htTime.Add("Identity", "ArrivalTime");
                htTime.Add("FY",Session["FY"].ToString());
            htTime.Add("RouteID", Routeid);
            htTime.Add("StandID", Standid);
            }

            dtTime = objSms.GetTable("USP_TransportDetails", htTime);
            if (dtTime.Rows.Count > 0)
            {

                txtPickTime.Text = dtTime.Rows[0]["PickTime"].ToString();

            }
            objSms = null;
            htTime = null;
            dtTime = null;
        }
        catch (Exception exc)
        {
            lblSearchMeassage.Text = exc.Message;
        }
    }

    /// <summary>
    /// A new drop stand reloads the drop routes served by that stand.
    /// </summary>
    protected void ddlDropStand_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            BindDropRoute();
        }
        catch (Exception exc)
        {
            lblSearchMeassage.Text = exc.Message;
        }
    }
    /// <summary>
    /// Mirrors the pick-route handler for the drop side, with two differences. The time lookup also
    /// needs a real stand id, and FY is added to the staff Hashtable even when no route is chosen.
    /// The drop time is read from the PickTime column that the ArrivalTime query returns.
    /// </summary>
    protected void ddlDropRoute_SelectedIndexChanged(object sender, EventArgs e)
    {

        try
        {
            txtDropTime.Text = "";
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htTime = new Hashtable();
            DataTable dtTime = new DataTable();
            string Routeid = ddlDropRoute.SelectedValue;
            string Standid = ddlDropStand.SelectedValue;
            if (Routeid != "" && Routeid != "0" && Standid != "" && Standid != "0")
            {
                htTime.Add("Identity", "ArrivalTime");
                htTime.Add("FY",Session["FY"].ToString());
            htTime.Add("RouteID", Routeid);
            htTime.Add("StandID", Standid);
            }

            dtTime = objSms.GetTable("USP_TransportDetails", htTime);
            if (dtTime.Rows.Count > 0)
            {

                txtDropTime.Text = dtTime.Rows[0]["PickTime"].ToString();

            }


            Hashtable htStaff = new Hashtable();
            DataTable dtStaff = new DataTable();
            string RouteidStaff = ddlDropRoute.SelectedValue;
            if (RouteidStaff != "" && RouteidStaff !="0")
            {
                htStaff.Add("Identity", "RouteStaff");
                htStaff.Add("RouteID", RouteidStaff);
            }
            htStaff.Add("FY",Session["FY"].ToString());
            dtStaff = objSms.GetTable("USP_TransportDetails", htStaff);
            if (dtStaff.Rows.Count > 0)
            {

                txtDropStaff.Text = dtStaff.Rows[0]["RouteStaff"].ToString();

            }

            objSms = null;
            htStaff = null;
            htTime = null;
            dtStaff = null;
            dtTime = null;
        }
        catch (Exception exc)
        {
            lblSearchMeassage.Text = exc.Message;
        }

    }

    /// <summary>
    /// Replaces the pick-route list with the routes that serve the selected pick stand in this
    /// year, behind a "Select" row of ID 0. GetData and the pick stand handler call it right after
    /// a stand is chosen.
    /// </summary>
    private void BindPickRoute()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htSearch = new Hashtable();
            DataTable dtList = new DataTable();
            htSearch.Add("Identity", "BindStandWiseRoute");
            htSearch.Add("StandId", ddlPickStand.SelectedValue);
            htSearch.Add("Fy", Session["FY"].ToString());
            dtList = objSms.GetTable("Usp_MasterBindData", htSearch);
            DataRow dr = dtList.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dtList.Rows.InsertAt(dr, 0);
            ddlPickRoute.DataSource = dtList;
            ddlPickRoute.DataTextField = "FullName";
            ddlPickRoute.DataValueField = "ID";
            ddlPickRoute.DataBind();
            objSms = null;
            htSearch = null;
            dtList = null;

        }
        catch (Exception exc)
        {
            lblSearchMeassage.Text = exc.Message;
        }
    }

    /// <summary>
    /// Drop-side counterpart of BindPickRoute, keyed on the selected drop stand and filling
    /// ddlDropRoute.
    /// </summary>
    private void BindDropRoute()
    {
        try
        {
            WebService.SmsServicesClient objSms = new WebService.SmsServicesClient();
            Hashtable htSearch = new Hashtable();
            DataTable dtList = new DataTable();
            htSearch.Add("Identity", "BindStandWiseRoute");
            htSearch.Add("StandId", ddlDropStand.SelectedValue);
            htSearch.Add("Fy", Session["FY"].ToString());
            dtList = objSms.GetTable("Usp_MasterBindData", htSearch);
            DataRow dr = dtList.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dtList.Rows.InsertAt(dr, 0);
            ddlDropRoute.DataSource = dtList;
            ddlDropRoute.DataTextField = "FullName";
            ddlDropRoute.DataValueField = "ID";
            ddlDropRoute.DataBind();
            objSms = null;
            htSearch = null;
            dtList = null;

        }
        catch (Exception exc)
        {
            lblSearchMeassage.Text = exc.Message;
        }
    }

    /// <summary>
    /// A new stand filter restarts the grid at page 1.
    /// </summary>
    protected void ddlStandSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        lblmsg.Style.Add("display", "none");
        lblSearchMeassage.Style.Add("display", "none");
        BindgrdMainQuick(ViewState["OrderBy"].ToString());
    }

    /// <summary>
    /// The sort choice is kept in ViewState so paging and later rebinds keep the same order.
    /// </summary>
    protected void Pick_Stop_Click(object sender, EventArgs e)
    {
        ViewState["OrderBy"] = "PickStop";
        BindgrdMainQuick(ViewState["OrderBy"].ToString());
    }

    protected void Drop_Stop_Click(object sender, EventArgs e)
    {
        ViewState["OrderBy"] = "DropStop";
        BindgrdMainQuick(ViewState["OrderBy"].ToString());
    }
    /// <summary>
    /// Each filter radio button restarts at page 1. BindgrdMainQuick reads which of them is checked
    /// to decide whether the DropOut or Leaving flag is sent.
    /// </summary>
    protected void rbNormal_CheckedChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindgrdMainQuick(ViewState["OrderBy"].ToString());
    }

    protected void rbDropout_CheckedChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindgrdMainQuick(ViewState["OrderBy"].ToString());
    }

    protected void rbLeaving_CheckedChanged(object sender, EventArgs e)
    {
        ViewState["PageNumber"] = 1;
        txtPageNo.Text = string.Empty;
        BindgrdMainQuick(ViewState["OrderBy"].ToString());
    }
}
