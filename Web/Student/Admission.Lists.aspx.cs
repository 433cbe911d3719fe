/*
 * Loads the admission page's lookup lists, student search grid, history grids and generated
 * numbers through SmsServicesClient.GetTable. Each call names a stored procedure and passes its
 * arguments in a Hashtable whose Identity entry picks the operation. Most list binders insert a
 * "Select" row with ID 0 at index 0, so SelectedIndex 0 or value 0 means nothing is chosen;
 * BindMainGrid and FillRollNo rely on this. State is shared through Session (FY, Userid),
 * ViewState (TableName, PageNumber, ID, UADD, UEDIT, CountRecord) and the current selections of
 * other dropdowns, so stand, branch and class lists must be bound and selected before the methods
 * that read them. Failures in each method's main work are caught and shown as message text rather
 * than rethrown.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Security.Cryptography.X509Certificates;

public partial class Student_Admission : System.Web.UI.Page
{
    #region PageLoad

    /// <summary>
    /// Fills the father and mother designation dropdowns from one master-data query, so both lists
    /// always offer the same choices.
    /// </summary>
    private void BindDesignation()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            // Identity mstBindDD with a TableName is the generic lookup call that most binders
            // here share; only TableName changes between them.
            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Designation");
            dt = ws.GetTable("Usp_MasterBindData", ht);
            // NewRow takes its columns from the returned table, so the result must contain
            // FullName and ID columns; otherwise the assignments below throw, and the catch shows
            // the message in lblSearchMeassage.
            DataRow dr = dt.NewRow();

            dr["FullName"] = "Select";
            dr["ID"] = 0;
            // Putting the placeholder at index 0 makes it the default selection, so an untouched
            // list posts back value 0 and SelectedIndex 0.
            dt.Rows.InsertAt(dr, 0);
            ddlFDesignation.DataSource = dt;
            // One DataTable feeds both controls; each DataBind builds that control's own items
            // from it, so both lists get the placeholder too.
            ddlMDesignation.DataSource = dt;
            int total = dt.Rows.Count;
            ddlFDesignation.DataTextField = "FullName";
            ddlFDesignation.DataValueField = "ID";
            ddlFDesignation.DataBind();
            ddlMDesignation.DataTextField = "FullName";
            ddlMDesignation.DataValueField = "ID";
            ddlMDesignation.DataBind();
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Same lookup pattern as BindDesignation, here for the Nationality table bound to a single
    /// dropdown.
    /// </summary>
    private void BindNationality()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Nationality");
            dt = ws.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();


            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlNationalityID.DataSource = dt;
            int total = dt.Rows.Count;
            ddlNationalityID.DataTextField = "FullName";
            ddlNationalityID.DataValueField = "ID";
            ddlNationalityID.DataBind();
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Same lookup pattern for the Category table; the placeholder row makes "Select" with value 0
    /// the default choice.
    /// </summary>
    private void BindCategory()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Category");
            dt = ws.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();


            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlCategory.DataSource = dt;
            int total = dt.Rows.Count;
            ddlCategory.DataTextField = "FullName";
            ddlCategory.DataValueField = "ID";
            ddlCategory.DataBind();
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Same lookup pattern for the Language table.
    /// </summary>
    private void BindLanguage()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Language");
            dt = ws.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();


            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlLanguageID.DataSource = dt;
            ddlLanguageID.DataTextField = "FullName";
            ddlLanguageID.DataValueField = "ID";
            ddlLanguageID.DataBind();
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads areas once and binds the same rows to the present, permanent and drop area lists, so
    /// all three share identical IDs.
    /// </summary>
    private void BindPresentArea()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            // The area call passes no TableName and returns an AreaName column instead of
            // FullName, which is why the text field and placeholder column differ from the other
            // binders.
            ht.Add("Identity", "mstbindarea");
            dt = ws.GetTable("USP_masterBindData", ht);
            DataRow dr = dt.NewRow();
            dr["AreaName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlPresentarea.DataSource = dt;
            ddlPresentarea.DataTextField = "AreaName";
            ddlPresentarea.DataValueField = "ID";
            ddlPresentarea.DataBind();

            //Permanent Area
            ddlPermanentArea.DataSource = dt;
            ddlPermanentArea.DataTextField = "AreaName";
            ddlPermanentArea.DataValueField = "ID";
            ddlPermanentArea.DataBind();

            //Drop Area
            ddlDropArea.DataSource = dt;
            ddlDropArea.DataTextField = "AreaName";
            ddlDropArea.DataValueField = "ID";
            ddlDropArea.DataBind();

            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads drivers filtered by the transport mode currently selected, so ddlTransportMode must
    /// already hold a value when this runs.
    /// </summary>
    private void BindPvtDriver()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindPvtDriver");
            // SelectedValue is sent as a string; with an empty transport list it is an empty
            // string, and the procedure decides what that returns.
            ht.Add("TransportMode", ddlTransportMode.SelectedValue);
            dt = ws.GetTable("USP_mstDriver", ht);
            DataRow dr = dt.NewRow();
            dr["EmpName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlPvtdriver.DataSource = dt;
            ddlPvtdriver.DataTextField = "EmpName";
            ddlPvtdriver.DataValueField = "ID";
            ddlPvtdriver.DataBind();

            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // Unlike most binders, failures here go through ShowMessage instead of
            // lblSearchMeassage.
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Loads the second driver list without a transport-mode filter but binds it to the same
    /// ddlPvtdriver control as BindPvtDriver, so whichever of the two runs last decides that list's
    /// contents.
    /// </summary>
    private void BindSchDriver()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("Identity", "BindSchDriver");
            dt = ws.GetTable("USP_mstDriver", ht);
            DataRow dr = dt.NewRow();
            dr["EmpName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlPvtdriver.DataSource = dt;
            ddlPvtdriver.DataTextField = "EmpName";
            ddlPvtdriver.DataValueField = "ID";
            ddlPvtdriver.DataBind();

            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Binds one House lookup to both the house and current-house dropdowns.
    /// </summary>
    private void BindHouse()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "House");

            dt = ws.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();


            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlHouseID.DataSource = dt;
            ddlHouseID.DataTextField = "FullName";
            ddlHouseID.DataValueField = "ID";
            ddlHouseID.DataBind();

            ddlCurHouseID.DataSource = dt;
            ddlCurHouseID.DataTextField = "FullName";
            ddlCurHouseID.DataValueField = "ID";
            ddlCurHouseID.DataBind();

            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Binds one Club lookup to both the club and current-club dropdowns.
    /// </summary>
    private void BindClub()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Club");
            dt = ws.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();


            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlClubID.DataSource = dt;
            ddlClubID.DataTextField = "FullName";
            ddlClubID.DataValueField = "ID";
            ddlClubID.DataBind();

            ddlCurClubID.DataSource = dt;
            ddlCurClubID.DataTextField = "FullName";
            ddlCurClubID.DataValueField = "ID";
            ddlCurClubID.DataBind();
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads routes for the pick-up stand and binds them to both the pick and drop route lists, so
    /// the drop list starts out matching the pick stand until BindDropRoute reloads it.
    /// </summary>
    private void BindRoute()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Route");
            // With the stand list still on its placeholder, StandId is "0".
            ht.Add("StandId", ddlPickStand.SelectedValue);
            dt = ws.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();


            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlPickRoute.DataSource = dt;
            ddlPickRoute.DataTextField = "FullName";
            ddlPickRoute.DataValueField = "ID";
            ddlPickRoute.DataBind();

            ddlDropRoute.DataSource = dt;
            ddlDropRoute.DataTextField = "FullName";
            ddlDropRoute.DataValueField = "ID";
            ddlDropRoute.DataBind();
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Reloads only the pick route list for the chosen pick stand in the current financial year.
    /// </summary>
    private void BindPickRoute()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "BindStandWiseRoute");
            ht.Add("StandId", ddlPickStand.SelectedValue);
            // Session["FY"] must be set; if it is missing, ToString throws, the catch shows the
            // message, and the route list keeps its old items.
            ht.Add("Fy", Session["FY"].ToString());
            dt = ws.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlPickRoute.DataSource = dt;
            ddlPickRoute.DataTextField = "FullName";
            ddlPickRoute.DataValueField = "ID";
            ddlPickRoute.DataBind();
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
        // Runs outside the try, so the client script is registered even when loading failed. The
        // tab value is escaped with JavaScriptStringEncode so quotes or backslashes in it stay
        // inside the single-quoted string literal. All methods use the same type and key, and
        // ScriptManager registers a given type and key only once per request.
        ScriptManager.RegisterStartupScript(this, GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);

    }

    /// <summary>
    /// Mirror of BindPickRoute for the drop stand, filling only the drop route list.
    /// </summary>
    private void BindDropRoute()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "BindStandWiseRoute");
            ht.Add("StandId", ddlDropStand.SelectedValue);
            ht.Add("Fy", Session["FY"].ToString());
            dt = ws.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();


            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlDropRoute.DataSource = dt;
            ddlDropRoute.DataTextField = "FullName";
            ddlDropRoute.DataValueField = "ID";
            ddlDropRoute.DataBind();
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }

        ScriptManager.RegisterStartupScript(this, GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);

    }

    /// <summary>
    /// Same lookup pattern for the Caste table.
    /// </summary>
    private void BindCaste()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Caste");
            dt = ws.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();

            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);

            ddlCaste.DataSource = dt;
            ddlCaste.DataTextField = "FullName";
            ddlCaste.DataValueField = "ID";
            ddlCaste.DataBind();
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads the Busstop table once into both the pick and drop stand lists. The route binders read
    /// those lists, so they must run after this one.
    /// </summary>
    private void BindStandRoute()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "Busstop");
            dt = ws.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();


            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlPickStand.DataSource = dt;
            ddlPickStand.DataTextField = "FullName";
            ddlPickStand.DataValueField = "ID";
            ddlPickStand.DataBind();

            ddlDropStand.DataSource = dt;
            ddlDropStand.DataTextField = "FullName";
            ddlDropStand.DataValueField = "ID";
            ddlDropStand.DataBind();

            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Binds the month rows straight to a grid with no placeholder row, since a grid has no
    /// selection to default.
    /// </summary>
    private void BindMonth()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindMonth");
            dt = ws.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();

            grdMonthName.DataSource = dt;
            grdMonthName.DataBind();

            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Same lookup pattern for the LivingWith table.
    /// </summary>
    private void BindLivingWith()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "mstBindDD");
            ht.Add("TableName", "LivingWith");
            dt = ws.GetTable("Usp_MasterBindData", ht);
            DataRow dr = dt.NewRow();


            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlLivingWith.DataSource = dt;
            ddlLivingWith.DataTextField = "FullName";
            ddlLivingWith.DataValueField = "ID";
            ddlLivingWith.DataBind();
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Builds the search filter from the search controls and fills the main grid with one page of
    /// matching admissions, along with the total count.
    /// </summary>
    private void BindMainGrid()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "GridBind");
            ht.Add("BranchID", ddlSerachBranch.SelectedValue);
            // ViewState["TableName"] must be set before this runs, or ToString throws and the
            // catch reports it. Any value other than Student or Admission sends no PageName at
            // all.
            if (this.ViewState["TableName"].ToString() == "Student")
            {
                ht.Add("PageName", "Student");
            }
            else if (this.ViewState["TableName"].ToString() == "Admission")
            {
                ht.Add("PageName", "Admission");
            }
            // The "all years" radio sends an empty FY instead of the session year, widening the
            // search across years.
            if (rbAll.Checked)
            {
                ht.Add("FY", "");
            }
            else
            {
                ht.Add("FY", Session["FY"]);
            }
            // A typed page number wins unless it is blank or "0". For example, "3" sends 3, while
            // "" or "0" falls back to ViewState["PageNumber"], where a missing value converts to
            // 0. Non-numeric text throws FormatException, which the catch shows.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                ht.Add("PageNumber", Convert.ToInt32(txtPageNo.Text.Trim()));
            }
            else
            {
                ht.Add("PageNumber", Convert.ToInt32(this.ViewState["PageNumber"]));
            }
            // One search box supplies admission number, student name and prospectus number alike;
            // the procedure decides how these three values combine.
            if (txtSearchAdmissionNo.Text != null && txtSearchAdmissionNo.Text != string.Empty && txtSearchAdmissionNo.Text != "")
            {
                ht.Add("AdmissionNo", txtSearchAdmissionNo.Text);
                ht.Add("StudentName", txtSearchAdmissionNo.Text);
                ht.Add("ProspectusNo", txtSearchAdmissionNo.Text);
            }
            // The parent-name box is sent as both father and mother name.
            if (txtSearchFatherName.Text != null && txtSearchFatherName.Text != string.Empty && txtSearchFatherName.Text != "")
            {
                ht.Add("FatherName", txtSearchFatherName.Text);
                ht.Add("MotherName", txtSearchFatherName.Text);
            }
            // The mobile box is sent as both father and mother mobile number.
            if (txtSearchMobileNo.Text != null && txtSearchMobileNo.Text != string.Empty && txtSearchMobileNo.Text != "")
            {
                ht.Add("FMobileNo", txtSearchMobileNo.Text);
                ht.Add("MMobileNo", txtSearchMobileNo.Text);
            }
            // Index 0 is the placeholder, so class and section filters are sent only when a real
            // entry is chosen, and as integers.
            if (ddlClassSearch.SelectedIndex > 0)
            {
                ht.Add("AdmitClassID", Convert.ToInt32(ddlClassSearch.SelectedValue));
            }
            if (ddlSectionSearch.SelectedIndex > 0)
            {
                ht.Add("AdmitSectionID", Convert.ToInt32(ddlSectionSearch.SelectedValue));
            }
            // Each status radio adds its own flag set to 1; the flags are checked separately, so
            // any that are checked are sent together.
            if (rbCancel.Checked)
            {
                ht.Add("Cancel", 1);
            }
            if (rbDropout.Checked)
            {
                ht.Add("DropOut", 1);
            }
            if (rbLeaving.Checked)
            {
                ht.Add("Leaving", 1);
            }
            dt = ws.GetTable("USP_tblAdmission", ht);
            // The total count and branch type are read from the first row, so every returned row
            // is expected to carry the count and BranchType columns.
            if (dt.Rows.Count > 0)
            {
                // Column index 11 must exist in grdMainQuick or indexing throws; the as-cast
                // leaves the header unchanged if that column is not a TemplateField.
                TemplateField templateField = grdMainQuick.Columns[11] as TemplateField;
                if (templateField != null)
                {
                    // The comparison is exact and case-sensitive: only "school" labels the column
                    // MMobileNo, and any other value, such as "School", gives Un.RollNo.
                    templateField.HeaderText = dt.Rows[0]["BranchType"].ToString().Equals("school") ? "MMobileNo" : "Un.RollNo";
                }
                this.grdMainQuick.DataSource = dt;
                grdMainQuick.DataBind();
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                this.ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // An empty result still binds, which clears the grid of the previous search, and
                // the count resets to 0.
                grdMainQuick.DataSource = dt;
                grdMainQuick.DataBind();
                lblRecordCount.Text = "0";
                this.ViewState["CountRecord"] = 0;
            }
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads the history of the student whose ID is held in ViewState["ID"], filtered by the
    /// history type chosen in ddlStudentHistorySearch.
    /// </summary>
    private void BindStudentHistory()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "StudentHistory");
            ht.Add("FY", Session["FY"]);
            ht.Add("Type", ddlStudentHistorySearch.SelectedValue);
            // The ViewState value is passed as an object, so a missing ID reaches the service as
            // null rather than failing here.
            ht.Add("ID", this.ViewState["ID"]);
            dt = ws.GetTable("USP_tblAdmission", ht);
            grdStudentHistory.DataSource = dt;
            grdStudentHistory.DataBind();

            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads overall result history for the current student; the rbMarks radio picks marks (M), and
    /// anything else picks grades (G).
    /// </summary>
    private void BindResultHistory()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "ResultHistory");
            ht.Add("FY", Session["FY"]);
            if (rbMarks.Checked)
            {
                ht.Add("Type", "M");
            }
            else
            {
                ht.Add("Type", "G");
            }
            ht.Add("ID", this.ViewState["ID"]);
            dt = ws.GetTable("USP_tblAdmission", ht);
            GrdResultHistory.DataSource = dt;
            GrdResultHistory.DataBind();

            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Same as BindResultHistory but with the subject-wise Identity, and it fills the same
    /// GrdResultHistory grid, replacing whichever result view was shown before.
    /// </summary>
    private void BindSubjectResultHistory()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "ResultHistorySubject");
            ht.Add("FY", Session["FY"]);
            if (rbMarks.Checked)
            {
                ht.Add("Type", "M");
            }
            else
            {
                ht.Add("Type", "G");
            }
            ht.Add("ID", this.ViewState["ID"]);
            dt = ws.GetTable("USP_tblAdmission", ht);
            GrdResultHistory.DataSource = dt;
            GrdResultHistory.DataBind();

            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads the branches this user may see in the session year into both the entry and search
    /// branch lists. There is no placeholder here, so the first branch is selected by default and
    /// BindMainGrid always sends a real branch ID.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "BindBranch");
            // Both Userid and FY must be in Session, or ToString throws and the lists stay empty.
            ht.Add("UserID", Session["Userid"].ToString());
            ht.Add("FY", Session["FY"].ToString());
            dt = ws.GetTable("Usp_MasterBindData", ht);
            ddlBranchID.DataTextField = "ShortCode";
            ddlBranchID.DataValueField = "ID";
            ddlBranchID.DataSource = dt;
            ddlBranchID.DataBind();
            ddlSerachBranch.DataTextField = "ShortCode";
            ddlSerachBranch.DataValueField = "ID";
            ddlSerachBranch.DataSource = dt;
            ddlSerachBranch.DataBind();
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads the branches that records of the selected entry branch can be copied to, so
    /// ddlBranchID must be bound first.
    /// </summary>
    private void BindCopyBranch()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "BindCopyBranch");
            // Convert.ToInt32 on an empty SelectedValue throws FormatException, which the catch
            // reports, so this fails if the branch list has no items.
            ht.Add("BranchID", Convert.ToInt32(ddlBranchID.SelectedValue));
            dt = ws.GetTable("Usp_MasterBindData", ht);
            ddlBranchNameCopyTo.DataTextField = "ShortCode";
            ddlBranchNameCopyTo.DataValueField = "ID";
            ddlBranchNameCopyTo.DataSource = dt;
            ddlBranchNameCopyTo.DataBind();
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads the document images stored under the admission number currently in txtAdmissionNo into
    /// the image repeater.
    /// </summary>
    private void BindDocImages()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();
            ht.Add("AdmissionNo", txtAdmissionNo.Text);
            ht.Add("Identity", "BindDocImages");
            dt = ws.GetTable("USP_mstPic", ht);

            if (dt.Rows.Count > 0)
            {
                Repeaterimages.DataSource = dt;
                Repeaterimages.DataBind();
            }
            else
            {
                // Binding null leaves the repeater with no items, which removes images from a
                // previously shown student.
                Repeaterimages.DataSource = null;
                Repeaterimages.DataBind();
            }
            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Asks the service for the admission number to use for the selected branch and session year,
    /// and puts it in txtAdmissionNo.
    /// </summary>
    private void FillAdmissionNo()
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "CheckAdmissionNo");
            ht.Add("BranchID", ddlBranchID.SelectedValue);
            ht.Add("FY", Session["FY"]);
            dt = ws.GetTable("USP_tblAdmission", ht);

            // When no row comes back, the text box keeps whatever it held; a row with a database
            // null gives "1".
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["AdmissionNo"] != null && dt.Rows[0]["AdmissionNo"] != DBNull.Value)
                {
                    txtAdmissionNo.Text = dt.Rows[0]["AdmissionNo"].ToString();
                }
                else if (dt.Rows[0]["AdmissionNo"] == DBNull.Value)
                {
                    txtAdmissionNo.Text = "1";
                }
                else if (txtAdmissionNo.Text == null)
                {
                    txtAdmissionNo.Text = "1";
                }
            }

            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
        // Registered after the try/catch, so the current tab is restored on the client even if the
        // lookup failed.
        ScriptManager.RegisterStartupScript(this, GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);
    }

    /// <summary>
    /// Gets the roll number for the chosen branch, year, class and section, but only after both
    /// class and section are past their "Select" placeholder.
    /// </summary>
    private void FillRollNo()
    {
        try
        {
            if (ddlClass.SelectedIndex > 0)
            {
                if (ddlSection.SelectedIndex > 0)
                {
                    WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

                    Hashtable ht = new Hashtable();
                    DataTable dt = new DataTable();

                    ht.Add("Identity", "CheckRollNo");
                    ht.Add("BranchID", ddlBranchID.SelectedValue);
                    ht.Add("FY", Session["FY"]);
                    ht.Add("AdmitClassID", ddlClass.SelectedValue);
                    ht.Add("AdmitSectionID", ddlSection.SelectedValue);
                    dt = ws.GetTable("USP_tblAdmission", ht);

                    // As with the admission number, no rows leaves txtRollNo unchanged, and a
                    // database null gives "1".
                    if (dt.Rows.Count > 0)
                    {
                        if (dt.Rows[0]["RollNo"] != null && dt.Rows[0]["RollNo"] != DBNull.Value)
                        {
                            txtRollNo.Text = dt.Rows[0]["RollNo"].ToString();
                        }
                        else if (dt.Rows[0]["RollNo"] == DBNull.Value)
                        {
                            txtRollNo.Text = "1";
                        }
                        else if (txtRollNo.Text == null)
                        {
                            txtRollNo.Text = "1";
                        }
                    }

                    ws = null;
                    ht = null;
                    dt = null;
                }
                else
                {
                    // The checks are nested, so a missing class is reported before a missing
                    // section; the message is shown as a popup markup string in lblMessage.
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Section must be selected.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else
            {
                lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Class must be selected.</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Sends the typed date of birth with the record ID, branch and year, then shows what the
    /// service returns.
    /// </summary>
    private void CalculateAge(int id)
    {
        try
        {
            WebService.SmsServicesClient ws = new WebService.SmsServicesClient();

            Hashtable ht = new Hashtable();
            DataTable dt = new DataTable();

            ht.Add("Identity", "SaveAndGetAge");
            ht.Add("ID", id);
            ht.Add("BranchID", Convert.ToInt32(ddlBranchID.SelectedValue));
            ht.Add("FY", Session["FY"]);
            // The date is sent as the raw trimmed text, so how it is parsed depends on the
            // procedure, not on this page.
            ht.Add("DOB", txtDateOfBirth.Text.Trim());
            dt = ws.GetTable("USP_tblAdmission", ht);

            if (dt.Rows.Count > 0)
            {
                // The age column goes to the hidden field and the DOBW column to the visible age
                // box.
                hfDOBInWords.Value = dt.Rows[0]["age"].ToString();
                txtAge.Text = dt.Rows[0]["DOBW"].ToString();
            }

            ws = null;
            ht = null;
            dt = null;
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
    }

    #endregion PageLoad

    #region Event Click

    /// <summary>
    /// Validates both dates, then saves or updates according to the button's caption and the add or
    /// edit permission held in ViewState.
    /// </summary>
    protected void BtnSave_Click(object sender, EventArgs e)
    {
        lblCopyMss.Style.Add("display", "none");
        lblMessage.Style.Add("display", "block");
        DateTime dt;
        // Both parses write to the same out variable; only the success flags are used. The format
        // needs two-digit day and month, so "05/07/2010" passes and "5/7/2010" fails. With a null
        // provider, the "/" in the format matches the current culture's date separator.
        Boolean conversionSucceeded = DateTime.TryParseExact(txtDateOfBirth.Text, "dd/MM/yyyy", null, DateTimeStyles.None, out dt);
        Boolean conversionSucceeded1 = DateTime.TryParseExact(txtDate.Text, "dd/MM/yyyy", null, DateTimeStyles.None, out dt);

        if (conversionSucceeded && conversionSucceeded1)
        {
            try
            {
                // The && short-circuits, so UADD is read only when the caption is Save. If the
                // flag itself is missing, ToString throws and the catch shows the message.
                if (btnSave.Text == "Save" && this.ViewState["UADD"].ToString() == "True")
                {
                    // A blank admission number makes Save do nothing, and no message is shown.
                    if (txtAdmissionNo.Text != null && txtAdmissionNo.Text != string.Empty && txtAdmissionNo.Text != "")
                    {
                        SaveStudent();
                    }
                }
                else if (btnSave.Text == "Update" && this.ViewState["UEDIT"].ToString() == "True")
                {
                    UpdateStudent();
                }
                else
                {
                    // Reached when the caption matches neither mode or the matching permission
                    // flag is not "True".
                    lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            catch (Exception ex)
            {
                lblMessage.Text = ex.Message;
            }
        }
        else
        {
            lblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Please Check Date Format..!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }

        // Always runs, including after a date-format error, so the user stays on the same tab
        // after the postback.
        ScriptManager.RegisterStartupScript(this, GetType(), "function", "OnClickLbrad('" + HttpUtility.JavaScriptStringEncode(txtTabHidden.Text) + "');", true);

    }

    #endregion Event Click
}
