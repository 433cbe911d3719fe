/*
 * Lets a signed-in user change one student attribute for many students of a chosen branch, class
 * and section in one pass. Page_Load checks Session and rights once and fills the filter lists.
 * Choosing an item in ddlUpdateItem calls BindMainGrd, which fetches the students from
 * USP_UpdateStudentDetail. The page then refills ddlCriteria with the matching lookup list and
 * switches each grid row to show either a checkbox or a textbox. btnUpdate_Click walks the grid
 * and sends one "Update" call per affected row: checked rows get the criteria value, and the typed
 * path sends each row's own text. Rights flags live in ViewState, while the user ID, user type,
 * credentials and financial year come from Session; the filters work in order, since the branch
 * fills the classes, the class narrows the sections, and the update item decides what the criteria
 * list and the rows hold.
 */
using System;
using WebService;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
public partial class Student_UpdateDetails : System.Web.UI.Page
{
    /// <summary>
    /// Holds the student ID of the row being updated. It is overwritten for each checked row in
    /// btnUpdate_Click and is not read anywhere else.
    /// </summary>
    String AdmissionID = string.Empty;
    /// <summary>
    /// Holds the result of the most recent GetExecuteQuery call. A new page object is built on
    /// every request, so it starts at 0 on each postback. The success message at the end of
    /// btnUpdate_Click depends only on the last update that ran.
    /// </summary>
    int i;
    /// <summary>
    /// Runs before every postback event handler. On a postback it only re-checks that a user is
    /// signed in, and leaves the lists and rights flags as ViewState restored them.
    /// Session["UserType"] is read only inside the UserID check, and ToString is called on it
    /// directly, so it must be set whenever UserID is.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a logged-in user the page redirects, and no control is bound or shown.
        if (Session["UserID"] != null)
        {
            // Permissions and drop-down lists are loaded only on the first request. Postbacks rely
            // on ViewState to keep the UADD..UVIEW flags and the list items.
            if (!IsPostBack)
            {
                ViewState["PageNumber"] = 1;                
                // The user type is compared in upper case, so "admin", "Admin" and "ADMIN" are
                // treated alike. Any type other than ADMIN or USER leaves AllContent in its markup
                // state and binds nothing.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // Admins get every right without asking the service. Later checks compare
                    // these flags to the exact string "True".
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    // Showing AllContent reveals the filters and the grid. The USER path below
                    // does the same, but only once UVIEW has been granted.
                    AllContent.Visible = true;
                    // BindBranch must run before BindClass. BindClass reads
                    // ddlBranch.SelectedValue, and after binding that is the first branch because
                    // the branch list has no "Select" row.
                    BindBranch();
                    BindClass();
                    // ddlClass has just been bound with "Select" first, so no class is chosen yet.
                    // The full, unfiltered section list is therefore shown until a class is picked
                    // and BindClassWiseSection narrows it.
                    BindClassSection();
                    // ddlCriteria is filled with the Group list on first load, so the criteria
                    // list is never empty before an update item is chosen.
                    BindGroup();
                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission writes the five rights flags into ViewState. The UVIEW check
                    // below reads one of them.
                    CheckPermission();
                    // CheckPermission writes UVIEW on every path, including its catch, so this
                    // ToString always has a value here. A Boolean column turns into "True" or
                    // "False", and a DBNull turns into an empty string. Only the exact text "True"
                    // lets the user see the page, so "true" or "1" would count as a denial.
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        // The user path binds the lists in the same order as the admin path, for
                        // the same reason: the classes depend on the branch that BindBranch leaves
                        // selected.
                        AllContent.Visible = true;
                        BindBranch();
                        BindClass();
                        BindClassSection();
                        BindGroup();
                    }
                    else
                    {
                        // The denial is rendered as HTML through the label text. AllContent stays
                        // as the markup defines it and no list is bound.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error2' class='well'><h4>Permission Denied...You can't see the Page!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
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

    /// <summary>
    /// Asks the USP_login procedure for this user's rights on the "Update Details" menu. Only the
    /// first row returned is used. With no rows, all five flags are set to "False". If the service
    /// call throws, the message label is set and all five flags are set to "False".
    /// </summary>
    private void CheckPermission()
    {
        // Any exception lands in the catch below, which denies every right. That includes a failed
        // service call, a null result table, or a rights row without one of the five columns.
        try
        {
            // A fresh client is created for this single call, as every other service call on the
            // page does, and it is not kept between methods.
            SmsServicesClient SmsServices = new SmsServicesClient();
            Hashtable Data = new Hashtable();
            DataTable dt = new DataTable();
            Data.Add("Identity", "CheckPermission");
            // The user name and password are added as the raw Session objects. A missing entry
            // goes into the Hashtable as a null value, because Hashtable accepts null values but
            // not null keys.
            Data.Add("UserName", Session["UserName"]);
            Data.Add("Password", Session["Password"]);
            Data.Add("MenuName", "Update Details");
            // The returned table replaces dt. If GetTable returned null, the Rows check below
            // would throw, and the catch would then deny all rights.
            dt = SmsServices.GetTable("USP_login", Data);
            // A user without a rights row is denied everything rather than left with unset flags.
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
                // An empty result is handled like a denial, so Page_Load's UVIEW test finds
                // "False" and shows its permission message rather than reading an unset flag.
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }
            SmsServices = null;
            Data = null;
            dt = null;
        }
        catch(Exception ex)
        {
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";
            // The error text goes to lblSearchMeassage. On the first request Page_Load then finds
            // UVIEW set to "False" and also writes the denial into lblContentMessage, so both
            // labels get text.
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Branches are filtered by the logged-in user and the financial year in Session. No "Select"
    /// row is added, so some branch is always selected when the list is not empty.
    /// </summary>
    private void BindBranch()
    {
        try
        {
            SmsServicesClient SmsServices = new SmsServicesClient();
            Hashtable Data = new Hashtable();
            DataTable dt = new DataTable();
            Data.Add("Identity", "BindBranch");
            // Page_Load calls this only after checking UserID, so that value is present. A missing
            // FY, however, makes ToString throw. The catch then shows the message, the branch list
            // stays empty, and BindClass next runs with an empty BranchID.
            Data.Add("UserID", Session["UserID"].ToString());
            Data.Add("FY", Session["FY"].ToString());
            dt = SmsServices.GetTable("Usp_MasterBindData", Data);
            // Items show the ShortCode column and post the ID column. ddlBranch.SelectedValue is
            // therefore a branch ID, and BindClass and BindMainGrd both send it on.
            ddlBranch.DataTextField = "ShortCode";
            ddlBranch.DataValueField = "ID";
            ddlBranch.DataSource = dt;
            ddlBranch.DataBind();
            SmsServices = null;
            Data = null;
            dt = null;
        }
        catch(Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Classes for the selected branch. A "Select" row with ID 0 is put first so an unchosen class
    /// posts "0".
    /// </summary>
    private void BindClass()
    {
        try
        {
            SmsServicesClient SmsServices = new SmsServicesClient();
            Hashtable Data = new Hashtable();
            DataTable dt = new DataTable();
            Data.Add("Identity", "mstBindClass");
            // SelectedValue is read as a string. With an empty branch list it is "", and that is
            // what the procedure receives as BranchID.
            Data.Add("BranchID", ddlBranch.SelectedValue);
            dt = SmsServices.GetTable("USP_masterBindData", Data);
            // The new row must take the column names the procedure returns ("Class", "ID"), or the
            // assignment throws and the catch shows the message.
            DataRow dr = dt.NewRow();
            dr["Class"] = "Select";
            dr["ID"] = 0;
            // A DropDownList with no explicit selection shows its first item after DataBind.
            // Inserting at index 0 therefore makes "Select" the default, with SelectedValue "0".
            dt.Rows.InsertAt(dr, 0);
            ddlClass.DataSource = dt;
            ddlClass.DataTextField = "Class";
            ddlClass.DataValueField = "ID";
            // Rebinding replaces every old class. After a branch change the previous class choice
            // is gone and ddlClass is back on "Select".
            ddlClass.DataBind();
            SmsServices = null;
            Data = null;
            dt = null;
        }
        catch(Exception ex)
        {
            // If the error happens before DataBind, ddlClass keeps whatever items it had, which on
            // the first request means none.
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Loads every section, not only those of the chosen class. BindClassWiseSection narrows the
    /// list once a class is picked.
    /// </summary>
    private void BindClassSection()
    {
        try
        {
            SmsServicesClient SmsServices = new SmsServicesClient();
            Hashtable Data = new Hashtable();
            DataTable dt = new DataTable();
            // The "mstBindDD" identity with a TableName is the generic lookup used by most lists
            // on this page. The code reads the "FullName" and "ID" columns from its result.
            Data.Add("Identity", "mstBindDD");
            Data.Add("TableName", "Section");
            dt = SmsServices.GetTable("Usp_MasterBindData", Data);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlSection.DataSource = dt;
            ddlSection.DataTextField = "FullName";
            ddlSection.DataValueField = "ID";
            // This list fills ddlSection, the section filter for the grid. BindSection reads the
            // same table into ddlCriteria instead, as values to assign to students.
            ddlSection.DataBind();
            SmsServices = null;
            Data = null;
            dt = null;
        }
        catch(Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills ddlCriteria from the Category table using the "MINORITY" identity. The display column
    /// here is "Name", not "FullName".
    /// </summary>
    private void MINORITY()
    {
        try
        {
            SmsServicesClient SmsServices = new SmsServicesClient();
            Hashtable Data = new Hashtable();
            DataTable dt = new DataTable();
            // This uses its own identity instead of the generic "mstBindDD", although it passes
            // the same Category table name as BindCategory.
            Data.Add("Identity", "MINORITY");
            Data.Add("TableName", "Category");
            dt = SmsServices.GetTable("Usp_MasterBindData", Data);
            DataRow dr = dt.NewRow();
            dr["Name"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlCriteria.DataSource = dt;
            ddlCriteria.DataTextField = "Name";
            ddlCriteria.DataValueField = "ID";
            // The bound values are the IDs from the result. When MINORITY is the update item,
            // btnUpdate_Click sends the chosen one as UpdateItem for every checked row.
            ddlCriteria.DataBind();
            SmsServices = null;
            Data = null;
            dt = null;
        }
        catch(Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// The Bind* methods below all replace ddlCriteria's items with one lookup table and put a
    /// "Select"/0 row first. btnUpdate_Click relies on value "0" meaning no choice was made.
    /// </summary>
    private void BindGroup()
    {
        try
        {
            SmsServicesClient SmsServices = new SmsServicesClient();
            Hashtable Data = new Hashtable();
            DataTable dt = new DataTable();
            Data.Add("Identity", "mstBindDD");
            Data.Add("TableName", "Group");
            dt = SmsServices.GetTable("Usp_MasterBindData", Data);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlCriteria.DataSource = dt;
            ddlCriteria.DataTextField = "FullName";
            ddlCriteria.DataValueField = "ID";
            // DataBind replaces all items, so any list bound earlier is gone after this call,
            // including the gender items that BindGender appended.
            ddlCriteria.DataBind();
            SmsServices = null;
            Data = null;
            dt = null;
        }
        catch(Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// A fixed list. "0" is the placeholder, and "1"/"2" are the values sent as UpdateItem for
    /// MOBILE APP.
    /// </summary>
    private void BindApp()
    {
        // No service call is made and there is no try block. The three items are built in memory,
        // so this list loads even when the service is unreachable.
        List<ListItem> items = new List<ListItem>();
        items.Add(new ListItem() { Text = "Select", Value = "0" });
        items.Add(new ListItem() { Text = "Active", Value = "1" });
        items.Add(new ListItem() { Text = "Deactive", Value = "2" });
        // Binding a List of ListItem reads each item's Text and Value properties through
        // DataTextField and DataValueField, so the bound list holds the same three entries in the
        // same order.
        ddlCriteria.DataSource = items;
        ddlCriteria.DataTextField = "Text";
        ddlCriteria.DataValueField = "Value";
        ddlCriteria.DataBind();
    }

    /// <summary>
    /// Fills ddlCriteria for the CATEGORY item. It is called again whenever the update item,
    /// section or class changes, or a sort link is used, while CATEGORY is selected, and each call
    /// resets the criteria to "Select".
    /// </summary>
    private void BindCategory()
    {
        try
        {
            SmsServicesClient SmsServices = new SmsServicesClient();
            Hashtable Data = new Hashtable();
            DataTable dt = new DataTable();
            Data.Add("Identity", "mstBindDD");
            Data.Add("TableName", "Category");
            dt = SmsServices.GetTable("Usp_MasterBindData", Data);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlCriteria.DataSource = dt;
            ddlCriteria.DataTextField = "FullName";
            ddlCriteria.DataValueField = "ID";
            ddlCriteria.DataBind();
            SmsServices = null;
            Data = null;
            dt = null;
        }
        catch(Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills ddlCriteria for BANK NAME. The table name is passed exactly as written, in lower case.
    /// </summary>
    private void BindBank()
    {
        try
        {
            SmsServicesClient SmsServices = new SmsServicesClient();
            Hashtable Data = new Hashtable();
            DataTable dt = new DataTable();
            Data.Add("Identity", "mstBindDD");
            Data.Add("TableName", "bank");
            dt = SmsServices.GetTable("Usp_MasterBindData", Data);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlCriteria.DataSource = dt;
            ddlCriteria.DataTextField = "FullName";
            ddlCriteria.DataValueField = "ID";
            ddlCriteria.DataBind();
            SmsServices = null;
            Data = null;
            dt = null;
        }
        catch(Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills ddlCriteria for SEMESTER. It is called from the same four places as the other criteria
    /// loaders when that item is current.
    /// </summary>
    private void BindSemester()
    {
        try
        {
            SmsServicesClient SmsServices = new SmsServicesClient();
            Hashtable Data = new Hashtable();
            DataTable dt = new DataTable();
            Data.Add("Identity", "mstBindDD");
            Data.Add("TableName", "Semester");
            dt = SmsServices.GetTable("Usp_MasterBindData", Data);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlCriteria.DataSource = dt;
            ddlCriteria.DataTextField = "FullName";
            ddlCriteria.DataValueField = "ID";
            ddlCriteria.DataBind();
            SmsServices = null;
            Data = null;
            dt = null;
        }
        catch(Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills ddlCriteria for ADMN CATEGORY. The "AdmissionCategory" table name differs from the
    /// "Category" name used by BindCategory and MINORITY.
    /// </summary>
    private void BindAdmissionCategory()
    {
        try
        {
            SmsServicesClient SmsServices = new SmsServicesClient();
            Hashtable Data = new Hashtable();
            DataTable dt = new DataTable();
            Data.Add("Identity", "mstBindDD");
            Data.Add("TableName", "AdmissionCategory");
            dt = SmsServices.GetTable("Usp_MasterBindData", Data);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlCriteria.DataSource = dt;
            ddlCriteria.DataTextField = "FullName";
            ddlCriteria.DataValueField = "ID";
            ddlCriteria.DataBind();
            SmsServices = null;
            Data = null;
            dt = null;
        }
        catch(Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Sections for the chosen class in the current financial year. With no class chosen the class
    /// ID posted is "0".
    /// </summary>
    private void BindClassWiseSection()
    {
        try
        {
            SmsServicesClient SmsServices = new SmsServicesClient();
            Hashtable Data = new Hashtable();
            DataTable dt = new DataTable();
            Data.Add("Identity", "SectionClassWise");
            Data.Add("ClassID", ddlClass.SelectedValue);
            // FY is passed as the raw Session object rather than a string, as in BindBranch. A
            // missing FY therefore goes into the parameters as null instead of throwing here.
            Data.Add("FY", Session["FY"]);
            dt = SmsServices.GetTable("Usp_MasterBindData", Data);
            DataRow dr = dt.NewRow();
            // The class-wise result names its text column "Section", not "FullName" as in
            // BindClassSection, so the two section loaders use different DataTextField values.
            dr["Section"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlSection.DataSource = dt;
            ddlSection.DataTextField = "Section";
            ddlSection.DataValueField = "ID";
            // After this rebind the section filter is back on "Select", so the next grid load
            // sends SectionID "0".
            ddlSection.DataBind();
            SmsServices = null;
            Data = null;
            dt = null;
        }
        catch(Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills ddlCriteria for STREAM. In every handler, STREAM enables the criteria list and
    /// switches the rows to checkboxes.
    /// </summary>
    private void BindStream()
    {
        try
        {
            SmsServicesClient SmsServices = new SmsServicesClient();
            Hashtable Data = new Hashtable();
            DataTable dt = new DataTable();
            Data.Add("Identity", "mstBindDD");
            Data.Add("TableName", "Stream");
            dt = SmsServices.GetTable("Usp_MasterBindData", Data);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlCriteria.DataSource = dt;
            ddlCriteria.DataTextField = "FullName";
            ddlCriteria.DataValueField = "ID";
            ddlCriteria.DataBind();
            SmsServices = null;
            Data = null;
            dt = null;
        }
        catch(Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Shared by PICK ROUTE and DROP ROUTE. Both see the same route list, and only the SelectItem
    /// caption that btnUpdate_Click sends tells the two updates apart.
    /// </summary>
    private void BindRoute()
    {
        try
        {
            SmsServicesClient SmsServices = new SmsServicesClient();
            Hashtable Data = new Hashtable();
            DataTable dt = new DataTable();
            Data.Add("Identity", "mstBindDD");
            Data.Add("TableName", "Route");
            dt = SmsServices.GetTable("Usp_MasterBindData", Data);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlCriteria.DataSource = dt;
            ddlCriteria.DataTextField = "FullName";
            ddlCriteria.DataValueField = "ID";
            ddlCriteria.DataBind();
            SmsServices = null;
            Data = null;
            dt = null;
        }
        catch(Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Reads the same Section table as BindClassSection, but into ddlCriteria. Here a section is
    /// the new value given to checked students, and the list is not limited to the chosen class.
    /// </summary>
    private void BindSection()
    {
        try
        {
            SmsServicesClient SmsServices = new SmsServicesClient();
            Hashtable Data = new Hashtable();
            DataTable dt = new DataTable();
            Data.Add("Identity", "mstBindDD");
            Data.Add("TableName", "Section");
            dt = SmsServices.GetTable("Usp_MasterBindData", Data);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlCriteria.DataSource = dt;
            ddlCriteria.DataTextField = "FullName";
            ddlCriteria.DataValueField = "ID";
            ddlCriteria.DataBind();
            SmsServices = null;
            Data = null;
            dt = null;
        }
        catch(Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Besides BLOOD GROUP, ddlUpdateItem_SelectedIndexChanged also calls this for every typed
    /// item. For those items ddlCriteria then holds blood groups with "Select" chosen while the
    /// list is disabled.
    /// </summary>
    private void BindBloodGroup()
    {
        try
        {
            SmsServicesClient SmsServices = new SmsServicesClient();
            Hashtable Data = new Hashtable();
            DataTable dt = new DataTable();
            Data.Add("Identity", "mstBindDD");
            Data.Add("TableName", "BloodGroup");
            dt = SmsServices.GetTable("Usp_MasterBindData", Data);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlCriteria.DataSource = dt;
            ddlCriteria.DataTextField = "FullName";
            ddlCriteria.DataValueField = "ID";
            ddlCriteria.DataBind();
            SmsServices = null;
            Data = null;
            dt = null;
        }
        catch(Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills ddlCriteria for HOUSE. The value of the checked rows becomes the chosen house ID.
    /// </summary>
    private void BindHouse()
    {
        try
        {
            SmsServicesClient SmsServices = new SmsServicesClient();
            Hashtable Data = new Hashtable();
            DataTable dt = new DataTable();
            Data.Add("Identity", "mstBindDD");
            Data.Add("TableName", "House");
            dt = SmsServices.GetTable("Usp_MasterBindData", Data);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlCriteria.DataSource = dt;
            ddlCriteria.DataTextField = "FullName";
            ddlCriteria.DataValueField = "ID";
            ddlCriteria.DataBind();
            SmsServices = null;
            Data = null;
            dt = null;
        }
        catch(Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills ddlCriteria for CLUB. It is loaded the same way as the other generic lookups.
    /// </summary>
    private void BindClub()
    {
        try
        {
            SmsServicesClient SmsServices = new SmsServicesClient();
            Hashtable Data = new Hashtable();
            DataTable dt = new DataTable();
            Data.Add("Identity", "mstBindDD");
            Data.Add("TableName", "Club");
            dt = SmsServices.GetTable("Usp_MasterBindData", Data);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlCriteria.DataSource = dt;
            ddlCriteria.DataTextField = "FullName";
            ddlCriteria.DataValueField = "ID";
            ddlCriteria.DataBind();
            SmsServices = null;
            Data = null;
            dt = null;
        }
        catch(Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills ddlCriteria for CONCESSION. The table read is "ConcCategory", so the IDs sent are IDs
    /// from that table.
    /// </summary>
    private void BindConcession()
    {
        try
        {
            SmsServicesClient SmsServices = new SmsServicesClient();
            Hashtable Data = new Hashtable();
            DataTable dt = new DataTable();
            Data.Add("Identity", "mstBindDD");
            Data.Add("TableName", "ConcCategory");
            dt = SmsServices.GetTable("Usp_MasterBindData", Data);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlCriteria.DataSource = dt;
            ddlCriteria.DataTextField = "FullName";
            ddlCriteria.DataValueField = "ID";
            ddlCriteria.DataBind();
            SmsServices = null;
            Data = null;
            dt = null;
        }
        catch(Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills ddlCriteria for the item whose caption is compared as "MOTHER TOUNGE". Every handler
    /// matches that exact spelling before calling this.
    /// </summary>
    private void BindLanguage()
    {
        try
        {
            SmsServicesClient SmsServices = new SmsServicesClient();
            Hashtable Data = new Hashtable();
            DataTable dt = new DataTable();
            Data.Add("Identity", "mstBindDD");
            Data.Add("TableName", "Language");
            dt = SmsServices.GetTable("Usp_MasterBindData", Data);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlCriteria.DataSource = dt;
            ddlCriteria.DataTextField = "FullName";
            ddlCriteria.DataValueField = "ID";
            ddlCriteria.DataBind();
            SmsServices = null;
            Data = null;
            dt = null;
        }
        catch(Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// The fee group list is the only criteria list filtered by financial year.
    /// </summary>
    private void BindFeeGroup()
    {
        try
        {
            SmsServicesClient SmsServices = new SmsServicesClient();
            Hashtable Data = new Hashtable();
            DataTable dt = new DataTable();
            Data.Add("Identity", "mstBindDD");
            // Along with the usual lookup keys, FY goes in as the Session object, so a missing FY
            // is passed on as null.
            Data.Add("FY", Session["FY"]);
            Data.Add("TableName", "FeeGroup");
            dt = SmsServices.GetTable("Usp_MasterBindData", Data);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlCriteria.DataSource = dt;
            ddlCriteria.DataTextField = "FullName";
            ddlCriteria.DataValueField = "ID";
            ddlCriteria.DataBind();
            SmsServices = null;
            Data = null;
            dt = null;
        }
        catch(Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills ddlCriteria for RELIGION. The table name is passed in lower case, exactly as written.
    /// </summary>
    private void BindReligion()
    {
        try
        {
            SmsServicesClient SmsServices = new SmsServicesClient();
            Hashtable Data = new Hashtable();
            DataTable dt = new DataTable();
            Data.Add("Identity", "mstBindDD");
            Data.Add("TableName", "religion");
            dt = SmsServices.GetTable("Usp_MasterBindData", Data);
            DataRow dr = dt.NewRow();
            dr["FullName"] = "Select";
            dr["ID"] = 0;
            dt.Rows.InsertAt(dr, 0);
            ddlCriteria.DataSource = dt;
            ddlCriteria.DataTextField = "FullName";
            ddlCriteria.DataValueField = "ID";
            ddlCriteria.DataBind();
            SmsServices = null;
            Data = null;
            dt = null;
        }
        catch(Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Appends without clearing, so callers must clear ddlCriteria first, as the GENDER branch
    /// does. Each gender's value equals its text; the "Select" placeholder posts "0", as on the
    /// other lists.
    /// </summary>
    private void BindGender()
    {
        try
        {
            // Unlike the lookup loaders, this adds items one by one, so nothing from an earlier
            // binding is removed here.
            ddlCriteria.Items.Add(new ListItem("Select", "0"));
            // A GENDER update therefore sends the word itself, for example "Female", as
            // UpdateItem, where the lookup lists send a numeric ID.
            ddlCriteria.Items.Add("Male");
            ddlCriteria.Items.Add("Female");
            ddlCriteria.Items.Add("Other");
        }
        catch (Exception ex)
        {
            lblSearchMeassage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Rebinds the student grid for the current branch, class, section, update item and criteria.
    /// OrderBy is passed through as a column key such as "RollNo" or "AdmnNo". SelectItem is sent
    /// as the item's display text, so the procedure matches on captions like "BLOOD GROUP".
    /// </summary>
    private void BindMainGrd(string OrderBy)
    {
        try
        {
            SmsServicesClient SmsServices = new SmsServicesClient();
            Hashtable Data = new Hashtable();
            DataTable dt = new DataTable();
            // The grid query is built from the current selections of all four filters plus the
            // criteria list. Each "Select" row contributes "0" for its filter.
            Data.Add("FY", Session["FY"]);
            Data.Add("BranchID", ddlBranch.SelectedValue);
            Data.Add("ClassID", ddlClass.SelectedValue);
            Data.Add("SectionID", ddlSection.SelectedValue);
            // If ddlUpdateItem had no selected item, SelectedItem would be null. This line would
            // then throw into the catch, which shows an alert.
            Data.Add("SelectItem", ddlUpdateItem.SelectedItem.Text);
            // IsSelected carries the criteria value, so the grid depends on the criteria
            // selection. That is why ddlCriteria_SelectedIndexChanged rebinds the grid whenever
            // the criteria changes.
            Data.Add("IsSelected", ddlCriteria.SelectedValue);
            Data.Add("OrderBy", OrderBy);
            Data.Add("Identity", "GridBind");
            // The "GridBind" identity asks USP_UpdateStudentDetail for the rows. btnUpdate_Click
            // sends the "Update" identity to the same procedure.
            dt = SmsServices.GetTable("USP_UpdateStudentDetail", Data);
            // The total comes from the "count" column of the first row, not from Rows.Count. For
            // example, a first row with count 42 shows "42" even if fewer rows came back.
            if (dt.Rows.Count > 0)
            {
                grdMain.DataSource = dt;
                grdMain.DataBind();
                // A result without a "count" column makes this index throw. The catch turns that
                // into an alert after the grid has already been bound.
                lblRecordCount.Text = dt.Rows[0]["count"].ToString();
                ViewState["CountRecord"] = dt.Rows[0]["count"];
            }
            else
            {
                // An empty table is still bound so that the rows of an earlier search disappear.
                grdMain.DataSource = dt;
                grdMain.DataBind();
                // Both outcomes set lblRecordCount and ViewState["CountRecord"], so a count from
                // an earlier search never survives a rebind.
                lblRecordCount.Text = "0";
                ViewState["CountRecord"] = 0;
            }
            SmsServices = null;
            Data = null;
            dt = null;
        }
        catch (Exception ex)
        {
            // Grid errors are shown as a browser alert, unlike the other methods, which write to
            // lblSearchMeassage.
            ShowMessage(ex.ToString());
        }
    }

    /// <summary>
    /// Rebinding the grid recreates its rows. The checkbox and textbox visibility below must
    /// therefore be set after BindMainGrd, or it is lost.
    /// </summary>
    protected void ddlUpdateItem_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Both check boxes are cleared because their state applied to the previous item's rows.
        chkApplyAll.Checked = false;
        chkResetRollNo.Checked = false;
        // The grid loads here with the criteria value posted from the previous item's list. The
        // list for the new item is bound only in the branches that follow.
        BindMainGrd("RollNo");
        // Items chosen from a list show a per-row checkbox and hide the textbox. Free-text items
        // use the opposite layout in the final else branch.
        if (ddlUpdateItem.SelectedItem.Text == "STREAM")
        {
            // A typed item may have left the criteria list disabled, so each list branch enables
            // it again before filling it.
            ddlCriteria.Enabled = true;
            BindStream();
            foreach (GridViewRow gRow in grdMain.Rows)
            {
                // Both controls sit in the first cell's template, and FindControl looks them up by
                // ID within the row. If a control were missing, the result would be null and the
                // Visible assignment would throw.
                TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "PICK ROUTE")
        {
            ddlCriteria.Enabled = true;
            // DROP ROUTE below repeats this branch exactly, so a change to one route branch must
            // also be made to the other.
            BindRoute();
            foreach (GridViewRow gRow in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "DROP ROUTE")
        {
            ddlCriteria.Enabled = true;
            BindRoute();
            foreach (GridViewRow gRow in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "SECTION")
        {
            ddlCriteria.Enabled = true;
            // For SECTION the criteria list holds every section from BindSection, not only the
            // sections of the chosen class.
            BindSection();
            foreach (GridViewRow gRow in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "GROUP")
        {
            ddlCriteria.Enabled = true;
            // GROUP reloads the list that Page_Load bound on first entry, discarding any other
            // list shown in between.
            BindGroup();
            foreach (GridViewRow gRow in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "BLOOD GROUP")
        {
            ddlCriteria.Enabled = true;
            BindBloodGroup();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)row.Cells[0].FindControl("txtAction");
                // grdMain.Rows[row.RowIndex] is the same row as row, so both lookups in this
                // branch reach the same cell.
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "HOUSE")
        {
            ddlCriteria.Enabled = true;
            BindHouse();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "ADMN CATEGORY")
        {
            ddlCriteria.Enabled = true;
            // The checked rows will receive an AdmissionCategory ID from this list.
            BindAdmissionCategory();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "CLUB")
        {
            ddlCriteria.Enabled = true;
            BindClub();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "RELIGION")
        {
            ddlCriteria.Enabled = true;
            BindReligion();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "CONCESSION")
        {
            ddlCriteria.Enabled = true;
            BindConcession();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "MOTHER TOUNGE")
        {
            ddlCriteria.Enabled = true;
            // This handler enables the list before loading languages. The MOTHER TOUNGE branches
            // in UpdateItem and in the section and class handlers leave Enabled as it is.
            BindLanguage();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "FEE GROUP")
        {
            ddlCriteria.Enabled = true;
            BindFeeGroup();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "GENDER")
        {
            ddlCriteria.Enabled = true;
            // BindGender only appends items, so the old list is removed first to avoid mixing in
            // entries from another table.
            ddlCriteria.Items.Clear();
            BindGender();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "CATEGORY")
        {
            ddlCriteria.Enabled = true;
            // For CATEGORY the list comes from the generic lookup, so its IDs differ from those
            // that MINORITY reads through its own identity.
            BindCategory();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "BANK NAME")
        {
            ddlCriteria.Enabled = true;
            BindBank();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "SEMESTER")
        {
            ddlCriteria.Enabled = true;
            BindSemester();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "MINORITY")
        {
            ddlCriteria.Enabled = true;
            MINORITY();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "MOBILE APP")
        {
            ddlCriteria.Enabled = true;
            // For MOBILE APP the criteria values are the fixed "1" and "2" from BindApp, so no
            // service call is needed to fill the list.
            BindApp();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else
        {
            // ROLLNO and every other caption not listed above arrive here, and each row shows a
            // textbox for a typed value.
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = false;
                txtAction.Visible = true;
            }
            // The criteria list is refilled with a "Select"/0 first row and then disabled. Its
            // value then stays "0", which sends btnUpdate_Click down the textbox path.
            BindBloodGroup();
            ddlCriteria.Enabled = false;
        }
        // Renumbering makes sense only when editing roll numbers, so the reset box is enabled for
        // ROLLNO alone.
        if (ddlUpdateItem.SelectedItem.Text == "ROLLNO")
        {
            chkResetRollNo.Enabled = true;
        }
        else
        {
            chkResetRollNo.Enabled = false;
        }
        // The label is hidden through an inline display style. btnUpdate_Click sets it back to
        // "Block" before writing its own message.
        lblSearchMeassage.Style.Add("display", "none");
    }

    /// <summary>
    /// Same visibility switching as ddlUpdateItem_SelectedIndexChanged, but it does not rebind the
    /// grid or clear the check boxes. The sort handlers call it right after their own BindMainGrd.
    /// GENDER, RELIGION and MINORITY have no branch of their own; the last branch keeps their list.
    /// </summary>
    private void UpdateItem()
    {
        // The caller has already rebound the grid, so the visibility loops below act on fresh rows
        // that start in their template state.
        if (ddlUpdateItem.SelectedItem.Text == "STREAM")
        {
            // Rebinding the stream list puts the criteria back on "Select". Until a value is
            // chosen again, btnUpdate_Click writes no list value for STREAM rows.
            ddlCriteria.Enabled = true;
            BindStream();
            foreach (GridViewRow gRow in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "PICK ROUTE")
        {
            ddlCriteria.Enabled = true;
            BindRoute();
            foreach (GridViewRow gRow in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "DROP ROUTE")
        {
            ddlCriteria.Enabled = true;
            BindRoute();
            foreach (GridViewRow gRow in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "SECTION")
        {
            ddlCriteria.Enabled = true;
            BindSection();
            foreach (GridViewRow gRow in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "GROUP")
        {
            ddlCriteria.Enabled = true;
            BindGroup();
            foreach (GridViewRow gRow in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "BLOOD GROUP")
        {
            ddlCriteria.Enabled = true;
            BindBloodGroup();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)row.Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "HOUSE")
        {
            ddlCriteria.Enabled = true;
            BindHouse();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "ADMN CATEGORY")
        {
            ddlCriteria.Enabled = true;
            BindAdmissionCategory();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "CLUB")
        {
            ddlCriteria.Enabled = true;
            BindClub();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "CONCESSION")
        {
            ddlCriteria.Enabled = true;
            BindConcession();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "MOTHER TOUNGE")
        {
            // This branch does not touch ddlCriteria.Enabled, so the list stays enabled or
            // disabled as it was before the sort.
            BindLanguage();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "FEE GROUP")
        {
            ddlCriteria.Enabled = true;
            BindFeeGroup();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "CATEGORY")
        {
            ddlCriteria.Enabled = true;
            BindCategory();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "BANK NAME")
        {
            ddlCriteria.Enabled = true;
            BindBank();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "SEMESTER")
        {
            ddlCriteria.Enabled = true;
            BindSemester();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "MOBILE APP")
        {
            ddlCriteria.Enabled = true;
            BindApp();
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else
        {
            // A list item with no branch above keeps its check boxes and its list as it stands.
            bool listItem = ddlUpdateItem.SelectedItem.Text == "RELIGION" || ddlUpdateItem.SelectedItem.Text == "GENDER"
                || ddlUpdateItem.SelectedItem.Text == "MINORITY" || ddlUpdateItem.SelectedItem.Text == "MOBILE APP"
                || ddlUpdateItem.SelectedItem.Text == "ADMN CATEGORY" || ddlUpdateItem.SelectedItem.Text == "GROUP";
            // For ROLLNO, listItem is false, so each row shows its textbox and the criteria list
            // is disabled. For GENDER it is true, so the rows show checkboxes and the Male, Female
            // and Other items from the earlier selection stay as they were.
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = listItem;
                txtAction.Visible = !listItem;
            }
            // In this else branch the criteria list is not refilled; a typed item disables it. Its
            // current selection is kept.
            ddlCriteria.Enabled = listItem;
        }
        if (ddlUpdateItem.SelectedItem.Text == "ROLLNO")
        {
            chkResetRollNo.Enabled = true;
        }
        else
        {
            chkResetRollNo.Enabled = false;
        }
        lblSearchMeassage.Style.Add("display", "none");
    }

    /// <summary>
    /// Every grid row is processed. The Update caption and the UEDIT right must both hold,
    /// otherwise only the denial message is shown.
    /// </summary>
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        // Shows the message label, which the other handlers hide with display "none". The value
        // "Block" is written as is into the inline style.
        lblSearchMeassage.Style.Add("display", "Block");
        // The caption check comes first, so UEDIT is read only when the button says "Update".
        // Page_Load writes UEDIT only on the first request, and only for ADMIN or USER accounts;
        // the flag comes back from ViewState on this postback.
        if (btnUpdate.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
        {
            // With no rows bound there is nothing to update, and i stays 0.
            if (grdMain.Rows.Count > 0)
            {
                // On a postback the rows are rebuilt from ViewState, and their checkboxes and
                // textboxes carry the values the browser just posted.
                foreach (GridViewRow row in grdMain.Rows)
                {
                    // A new service client and parameter table are made per row. Each row's update
                    // is a separate call, so earlier rows stay saved if a later one fails.
                    SmsServicesClient SmsServices = new SmsServicesClient();
                    Hashtable Data = new Hashtable();
                    CheckBox chkChild = (CheckBox)row.Cells[0].FindControl("chkChild");
                    TextBox txtAction = (TextBox)row.Cells[0].FindControl("txtAction");
                    Label lblAdmissionID = (Label)row.Cells[0].FindControl("lblAdmissionID");
                    // This test and the one below list the same captions, so every caption takes
                    // exactly one path. A new list item has to be added to both, or it will be
                    // sent down the typed path.
                    if (ddlUpdateItem.SelectedItem.Text == "STREAM" 
                        || ddlUpdateItem.SelectedItem.Text == "SECTION" 
                        || ddlUpdateItem.SelectedItem.Text == "GROUP" 
                        || ddlUpdateItem.SelectedItem.Text == "BLOOD GROUP" 
                        || ddlUpdateItem.SelectedItem.Text == "HOUSE" 
                        || ddlUpdateItem.SelectedItem.Text == "CLUB" 
                        || ddlUpdateItem.SelectedItem.Text == "RELIGION" 
                        || ddlUpdateItem.SelectedItem.Text == "CONCESSION" 
                        || ddlUpdateItem.SelectedItem.Text == "MOTHER TOUNGE" 
                        || ddlUpdateItem.SelectedItem.Text == "FEE GROUP" 
                        || ddlUpdateItem.SelectedItem.Text == "CATEGORY" 
                        || ddlUpdateItem.SelectedItem.Text == "BANK NAME" 
                        || ddlUpdateItem.SelectedItem.Text == "SEMESTER" 
                        || ddlUpdateItem.SelectedItem.Text == "SEMESTER" 
                        || ddlUpdateItem.SelectedItem.Text == "ADMN CATEGORY" 
                        || ddlUpdateItem.SelectedItem.Text == "GENDER" 
                        || ddlUpdateItem.SelectedItem.Text == "PICK ROUTE"
                        || ddlUpdateItem.SelectedItem.Text == "DROP ROUTE"
                        || ddlUpdateItem.SelectedItem.Text == "MINORITY"
                        || ddlUpdateItem.SelectedItem.Text == "MOBILE APP")
                    {
                        // A list value is written only when the criteria is not the "Select" row.
                        // The value goes only to checked rows. The continue then skips the text
                        // path for every row, checked or not.
                        if (ddlCriteria.SelectedValue != "0")
                        {
                            if (chkChild.Checked)
                            {
                                // Example: for BLOOD GROUP with criteria value "3", a checked row
                                // whose data key is "1045" gives one call with SelectItem "BLOOD
                                // GROUP", UpdateItem "3" and ID "1045", plus the branch and FY.
                                Data.Add("FY", Session["FY"]);
                                Data.Add("BranchID", ddlBranch.SelectedValue);
                                Data.Add("SelectItem", ddlUpdateItem.SelectedItem.Text);
                                Data.Add("Identity", "Update");
                                // The ID comes from the grid's DataKeys here, but from the
                                // lblAdmissionID label on the text path. Both must hold the same
                                // student ID.
                                AdmissionID = grdMain.DataKeys[row.RowIndex].Values[0].ToString();
                                Data.Add("UpdateItem", ddlCriteria.SelectedValue);
                                Data.Add("ID", AdmissionID);
                                // i takes each call's return value, so an earlier success is
                                // overwritten by a later result of 0.
                                i = SmsServices.GetExecuteQuery("USP_UpdateStudentDetail", Data);
                            }
                            // With the criteria on "Select", this continue is skipped and control
                            // falls to the text test, which excludes every list caption, so the
                            // row gets no call. For example, GENDER left on "Select" makes no
                            // calls at all; i stays 0 and "Record Not Updated" is shown.
                            continue;
                        }
                    }
                    // The text path is for the items not chosen from a list.
                    if (ddlUpdateItem.SelectedItem.Text != "STREAM" 
                        && ddlUpdateItem.SelectedItem.Text != "SECTION" 
                        && ddlUpdateItem.SelectedItem.Text != "GROUP" 
                        && ddlUpdateItem.SelectedItem.Text != "BLOOD GROUP" 
                        && ddlUpdateItem.SelectedItem.Text != "HOUSE" 
                        && ddlUpdateItem.SelectedItem.Text != "CLUB" 
                        && ddlUpdateItem.SelectedItem.Text != "CONCESSION" 
                        && ddlUpdateItem.SelectedItem.Text != "MOTHER TOUNGE" 
                        && ddlUpdateItem.SelectedItem.Text != "FEE GROUP" 
                        && ddlUpdateItem.SelectedItem.Text != "CATEGORY" 
                        && ddlUpdateItem.SelectedItem.Text != "BANK NAME" 
                        && ddlUpdateItem.SelectedItem.Text != "SEMESTER" 
                        && ddlUpdateItem.SelectedItem.Text != "SEMESTER" 
                        && ddlUpdateItem.SelectedItem.Text != "ADMN CATEGORY" 
                        && ddlUpdateItem.SelectedItem.Text != "PICK ROUTE" 
                        && ddlUpdateItem.SelectedItem.Text != "DROP ROUTE" 
                        && ddlUpdateItem.SelectedItem.Text != "RELIGION" 
                        && ddlUpdateItem.SelectedItem.Text != "GENDER" 
                        && ddlUpdateItem.SelectedItem.Text != "MINORITY" 
                        && ddlUpdateItem.SelectedItem.Text != "MOBILE APP")
                    {
                        // The text path runs only when no list value applies: an empty list, or
                        // the "0" placeholder. Each row's textbox text is then sent as the new
                        // value, even when it is blank.
                        if (ddlCriteria.SelectedValue == ""
                            || ddlCriteria.SelectedValue == "0")
                        {
                            // Example: for ROLLNO with "12" typed in a row, the call carries
                            // UpdateItem "12" and that row's label text as ID. No BranchID is sent
                            // on this path, unlike the list path.
                            Data.Add("UpdateItem", txtAction.Text);
                            Data.Add("ID", lblAdmissionID.Text);
                            Data.Add("FY", Session["FY"]);
                            Data.Add("SelectItem", ddlUpdateItem.SelectedItem.Text);
                            Data.Add("Identity", "Update");
                            i = SmsServices.GetExecuteQuery("USP_UpdateStudentDetail", Data);
                        }
                    }
                    SmsServices = null;
                    Data = null;
                }
                // Only the result of the last update call decides which message is shown. With no
                // call at all, i is 0 and "Not Updated" appears.
                if (i > 0)
                {
                    // The label text is written as HTML, so the popup renders once the label is
                    // shown.
                    lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale2' class='well'><h4>Record Update Successfully</h4><button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else 
                {
                    lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error2' class='well'><h4>Record Not Updated !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
            }
            else 
            {
                // Reached only when the grid has no rows, for example before an update item has
                // been picked or after Reset emptied the grid.
                lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error2' class='well'><h4>Student Not Bind !!</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        else
        {
            // Also reached when the button caption is not "Update", even for a user who has the
            // edit right.
            lblSearchMeassage.Text = "<div class='overlay1'><div id='fadeandscale_Error2' class='well'><h4>Permission Denied...</h4><button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }
    }

    /// <summary>
    /// Changing the criteria rebinds the grid, so per-row checks and visibility are rebuilt. "Apply
    /// all" is re-enabled here and disabled again in the else branch for free-text items.
    /// </summary>
    protected void ddlCriteria_SelectedIndexChanged(object sender, EventArgs e)
    {
        chkApplyAll.Checked = false;
        chkResetRollNo.Checked = false;
        // Apply-all starts enabled for every item and is switched off only in the final else
        // branch, for typed items.
        chkApplyAll.Enabled = true;
        lblSearchMeassage.Style.Add("display", "none");
        // The newly chosen criteria value goes into BindMainGrd as IsSelected, so the grid is
        // rebuilt for it.
        BindMainGrd("RollNo");
        // None of these branches rebind ddlCriteria, so the entry just chosen stays selected. They
        // only restore the row visibility that the rebind reset.
        if (ddlUpdateItem.SelectedItem.Text == "STREAM")
        {
            ddlCriteria.Enabled = true;
            foreach (GridViewRow gRow in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "MOBILE APP")
        {
            // For MOBILE APP the chosen "1" or "2" is now both the grid filter just used and the
            // value btnUpdate_Click will send for checked rows.
            ddlCriteria.Enabled = true;
            foreach (GridViewRow gRow in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "PICK ROUTE")
        {
            ddlCriteria.Enabled = true;
            foreach (GridViewRow gRow in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "DROP ROUTE")
        {
            ddlCriteria.Enabled = true;
            foreach (GridViewRow gRow in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "SECTION")
        {
            ddlCriteria.Enabled = true;
            foreach (GridViewRow gRow in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "GROUP")
        {
            ddlCriteria.Enabled = true;
            foreach (GridViewRow gRow in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "GENDER")
        {
            // For GENDER the value carried is the gender text, for example "Male". It serves both
            // as the grid filter and later as the update value.
            ddlCriteria.Enabled = true;
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "BLOOD GROUP")
        {
            ddlCriteria.Enabled = true;
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)row.Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "ADMN CATEGORY")
        {
            ddlCriteria.Enabled = true;
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "HOUSE")
        {
            ddlCriteria.Enabled = true;
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "CLUB")
        {
            ddlCriteria.Enabled = true;
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "RELIGION")
        {
            ddlCriteria.Enabled = true;
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "CONCESSION")
        {
            ddlCriteria.Enabled = true;
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "MOTHER TOUNGE")
        {
            ddlCriteria.Enabled = true;
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "CATEGORY")
        {
            ddlCriteria.Enabled = true;
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "BANK NAME")
        {
            ddlCriteria.Enabled = true;
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "SEMESTER")
        {
            ddlCriteria.Enabled = true;
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "FEE GROUP")
        {
            ddlCriteria.Enabled = true;
            // For FEE GROUP the chosen ID comes from the year-filtered list that BindFeeGroup
            // loaded for the current FY.
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)row.Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)row.Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else if (ddlUpdateItem.SelectedItem.Text == "MINORITY")
        {
            ddlCriteria.Enabled = true;
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)row.Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)row.Cells[0].FindControl("chkChild");
                chkChild.Visible = true;
                txtAction.Visible = false;
            }
        }
        else
        {
            // Apply-all is disabled for typed items on this path, and the rows switch to their
            // textboxes.
            chkApplyAll.Enabled = false;
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)row.Cells[0].FindControl("txtAction");
                CheckBox chkChild = (CheckBox)row.Cells[0].FindControl("chkChild");
                chkChild.Visible = false;
                txtAction.Visible = true;
            }
            // This changes the caption of the currently selected item itself. The item's value,
            // and so what btnUpdate_Click tests, stays the same.
            ddlCriteria.SelectedItem.Text = "Select";
            ddlCriteria.Enabled = false;
        }
    }

    /// <summary>
    /// For list items, every row checkbox follows the "apply all" box. For free-text items, the
    /// first row's text is copied into every row. For example, "B" typed in row 1 fills all rows
    /// with "B". Nothing is saved until Update is clicked.
    /// </summary>
    protected void chkApplyAll_CheckedChanged(object sender, EventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        // With no rows there is nothing to check or copy, so the handler does nothing beyond
        // hiding the message.
        if (grdMain.Rows.Count > 0)
        {
            string StrActionAll;
            if (ddlUpdateItem.SelectedItem.Text == "STREAM"
                || ddlUpdateItem.SelectedItem.Text == "SECTION"
                || ddlUpdateItem.SelectedItem.Text == "GROUP"
                || ddlUpdateItem.SelectedItem.Text == "BLOOD GROUP"
                || ddlUpdateItem.SelectedItem.Text == "HOUSE"
                || ddlUpdateItem.SelectedItem.Text == "CLUB"
                || ddlUpdateItem.SelectedItem.Text == "RELIGION"
                || ddlUpdateItem.SelectedItem.Text == "CONCESSION"
                || ddlUpdateItem.SelectedItem.Text == "MOTHER TOUNGE"
                || ddlUpdateItem.SelectedItem.Text == "FEE GROUP"
                || ddlUpdateItem.SelectedItem.Text == "ADMN CATEGORY"
                || ddlUpdateItem.SelectedItem.Text == "GENDER"
                || ddlUpdateItem.SelectedItem.Text == "PICK ROUTE"
                || ddlUpdateItem.SelectedItem.Text == "DROP ROUTE"
                || ddlUpdateItem.SelectedItem.Text == "MINORITY"
                || ddlUpdateItem.SelectedItem.Text == "MOBILE APP")
            {
                // Only the posted checkbox state changes here. The checkboxes decide which rows
                // btnUpdate_Click updates later.
                foreach (GridViewRow row in grdMain.Rows)
                {
                    CheckBox chkChild = (CheckBox)row.Cells[0].FindControl("chkChild");
                    // Set to true first, then immediately overwritten by the branch below, so the
                    // final state is always that of chkApplyAll.
                    chkChild.Checked = true;

                    if (chkApplyAll.Checked)
                    {
                        chkChild.Checked = true;
                    }
                    else
                    {
                        chkChild.Checked = false;
                    }
                }
            }
            else 
            {
                // Row 0's textbox is the source. It is read before the loop, so row 0 is also
                // written back with its own text.
                TextBox txtAction1 = (TextBox)grdMain.Rows[0].Cells[0].FindControl("txtAction");
                StrActionAll = txtAction1.Text;
                // This branch does not look at chkApplyAll.Checked, so unchecking the box copies
                // row 0's text again, just as checking it does.
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)row.Cells[0].FindControl("txtAction");
                    txtAction.Text = StrActionAll.ToString();
                }
            }
        }
    }

    /// <summary>
    /// Renumbers roll numbers upward from the first row's value in grid order. For example, a first
    /// value of 5 over three rows gives 5, 6, 7. A blank or non-numeric first value gives no start,
    /// and the rows are left as they are.
    /// </summary>
    protected void chkResetRollNo_CheckedChanged(object sender, EventArgs e)
    {
        lblSearchMeassage.Style.Add("display", "none");
        // Unchecking the box does nothing. Numbers already written stay until the grid is rebound
        // or the user edits them.
        if (chkResetRollNo.Checked && grdMain.Rows.Count > 0)
        {
            // This local hides the field i, so renumbering does not touch the last update result.
            int i;
            TextBox txtAction2 = (TextBox)grdMain.Rows[0].Cells[0].FindControl("txtAction");
            // int.TryParse with default settings accepts surrounding spaces and a leading sign, so
            // " 5" starts at 5 and "-2" starts at -2. Input such as "5a" or "" returns at once.
            if (!int.TryParse(txtAction2.Text, out i))
            {
                return;
            }
            foreach (GridViewRow row in grdMain.Rows)
            {
                TextBox txtAction = (TextBox)row.Cells[0].FindControl("txtAction");
                txtAction.Text = i.ToString();
                // Each row gets the current value before the increment. At int.MaxValue the
                // addition wraps to int.MinValue, because the default context is unchecked.
                i = i + 1;
            }
        }
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        // Clear resets the filters and empties the grid. The message label is then hidden so that
        // no earlier popup stays on screen.
        Clear();
        lblSearchMeassage.Style.Add("display", "none");
    }

    /// <summary>
    /// Only the class list is rebuilt. The section list and the grid keep their old contents until
    /// the class or section changes.
    /// </summary>
    protected void ddlBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindClass();
        lblSearchMeassage.Style.Add("display", "none");
    }

    /// <summary>
    /// Does the same per-item row setup as ddlUpdateItem_SelectedIndexChanged, but only after
    /// rebinding the grid for the new section, and it has fewer named branches.
    /// </summary>
    protected void ddlSection_SelectedIndexChanged(object sender, EventArgs e)
    {
        chkApplyAll.Checked = false;
        chkResetRollNo.Checked = false;
        lblSearchMeassage.Style.Add("display", "none");
        // The grid loads only after an update item beyond the first entry is chosen. Until then,
        // changing the section just clears the check boxes.
        if (ddlUpdateItem.SelectedIndex > 0)
        {
            // The grid is ordered by "RollNo" whatever sort link was used before, because the sort
            // key is not kept between requests.
            BindMainGrd("RollNo");
            if (ddlUpdateItem.SelectedItem.Text == "STREAM")
            {
                ddlCriteria.Enabled = true;
                BindStream();
                foreach (GridViewRow gRow in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "PICK ROUTE")
            {
                ddlCriteria.Enabled = true;
                BindRoute();
                foreach (GridViewRow gRow in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "DROP ROUTE")
            {
                ddlCriteria.Enabled = true;
                BindRoute();
                foreach (GridViewRow gRow in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "SECTION")
            {
                ddlCriteria.Enabled = true;
                BindSection();
                foreach (GridViewRow gRow in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "CATEGORY")
            {
                ddlCriteria.Enabled = true;
                BindCategory();
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "BANK NAME")
            {
                ddlCriteria.Enabled = true;
                BindBank();
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "SEMESTER")
            {
                ddlCriteria.Enabled = true;
                BindSemester();
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "BLOOD GROUP")
            {
                ddlCriteria.Enabled = true;
                BindBloodGroup();
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)row.Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "HOUSE")
            {
                ddlCriteria.Enabled = true;
                BindHouse();
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "CLUB")
            {
                ddlCriteria.Enabled = true;
                BindClub();
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "RELIGION")
            {
                ddlCriteria.Enabled = true;
                BindReligion();
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "CONCESSION")
            {
                ddlCriteria.Enabled = true;
                BindConcession();
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "MOTHER TOUNGE")
            {
                // As in UpdateItem, this branch leaves ddlCriteria.Enabled unchanged.
                BindLanguage();
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "FEE GROUP")
            {
                ddlCriteria.Enabled = true;
                BindFeeGroup();
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else
            {
                // A list item with no branch above keeps its check boxes and its list as it stands.
                bool listItem = ddlUpdateItem.SelectedItem.Text == "RELIGION" || ddlUpdateItem.SelectedItem.Text == "GENDER"
                    || ddlUpdateItem.SelectedItem.Text == "MINORITY" || ddlUpdateItem.SelectedItem.Text == "MOBILE APP"
                    || ddlUpdateItem.SelectedItem.Text == "ADMN CATEGORY" || ddlUpdateItem.SelectedItem.Text == "GROUP";
                // GROUP, ADMN CATEGORY, GENDER, MINORITY and MOBILE APP have no branch in this
                // handler, so listItem is true for them. Their rows show checkboxes and
                // ddlCriteria keeps the list already loaded for that item.
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                    chkChild.Visible = listItem;
                    txtAction.Visible = !listItem;
                }
                ddlCriteria.Enabled = listItem;
            }
            if (ddlUpdateItem.SelectedItem.Text == "ROLLNO")
            {
                chkResetRollNo.Enabled = true;
            }
            else
            {
                chkResetRollNo.Enabled = false;
            }
            lblSearchMeassage.Style.Add("display", "none");
        }
    }

    /// <summary>
    /// Runs when the class changes. It clears the check boxes, narrows the sections, and reloads
    /// the grid once an update item is chosen.
    /// </summary>
    protected void ddlClass_SelectedIndexChanged(object sender, EventArgs e)
    {
        chkApplyAll.Checked = false;
        chkResetRollNo.Checked = false;
        lblSearchMeassage.Style.Add("display", "none");
        // Sections are narrowed to the chosen class before the grid is rebound, so the section
        // list matches the class.
        BindClassWiseSection();
        // BindClassWiseSection has just put ddlSection on "Select", so this grid load sends
        // SectionID "0" for the new class.
        if (ddlUpdateItem.SelectedIndex > 0)
        {
            BindMainGrd("RollNo");
            if (ddlUpdateItem.SelectedItem.Text == "STREAM")
            {
                ddlCriteria.Enabled = true;
                BindStream();
                foreach (GridViewRow gRow in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "PICK ROUTE")
            {
                ddlCriteria.Enabled = true;
                BindRoute();
                foreach (GridViewRow gRow in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "DROP ROUTE")
            {
                ddlCriteria.Enabled = true;
                BindRoute();
                foreach (GridViewRow gRow in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "CATEGORY")
            {
                ddlCriteria.Enabled = true;
                BindCategory();
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "BANK NAME")
            {
                ddlCriteria.Enabled = true;
                BindBank();
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "SEMESTER")
            {
                ddlCriteria.Enabled = true;
                BindSemester();
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "SECTION")
            {
                ddlCriteria.Enabled = true;
                BindSection();
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)row.Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)row.Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "GROUP")
            {
                ddlCriteria.Enabled = true;
                BindGroup();
                foreach (GridViewRow gRow in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)gRow.Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)gRow.Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "BLOOD GROUP")
            {
                ddlCriteria.Enabled = true;
                BindBloodGroup();
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)row.Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "HOUSE")
            {
                ddlCriteria.Enabled = true;
                BindHouse();
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "CLUB")
            {
                ddlCriteria.Enabled = true;
                BindClub();
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "RELIGION")
            {
                ddlCriteria.Enabled = true;
                BindReligion();
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "CONCESSION")
            {
                ddlCriteria.Enabled = true;
                BindConcession();
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "MOTHER TOUNGE")
            {
                // This branch also leaves ddlCriteria.Enabled as it was.
                BindLanguage();
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else if (ddlUpdateItem.SelectedItem.Text == "FEE GROUP")
            {
                ddlCriteria.Enabled = true;
                BindFeeGroup();
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                    chkChild.Visible = true;
                    txtAction.Visible = false;
                }
            }
            else
            {
                // A list item with no branch above keeps its check boxes and its list as it stands.
                bool listItem = ddlUpdateItem.SelectedItem.Text == "RELIGION" || ddlUpdateItem.SelectedItem.Text == "GENDER"
                    || ddlUpdateItem.SelectedItem.Text == "MINORITY" || ddlUpdateItem.SelectedItem.Text == "MOBILE APP"
                    || ddlUpdateItem.SelectedItem.Text == "ADMN CATEGORY" || ddlUpdateItem.SelectedItem.Text == "GROUP";
                // Here ADMN CATEGORY, GENDER, MINORITY and MOBILE APP take the list layout through
                // listItem and keep their current criteria list. ROLLNO and other typed items get
                // textboxes and a disabled list.
                foreach (GridViewRow row in grdMain.Rows)
                {
                    TextBox txtAction = (TextBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("txtAction");
                    CheckBox chkChild = (CheckBox)grdMain.Rows[row.RowIndex].Cells[0].FindControl("chkChild");
                    chkChild.Visible = listItem;
                    txtAction.Visible = !listItem;
                }
                ddlCriteria.Enabled = listItem;
            }
            if (ddlUpdateItem.SelectedItem.Text == "ROLLNO")
            {
                chkResetRollNo.Enabled = true;
            }
            else
            {
                chkResetRollNo.Enabled = false;
            }
            lblSearchMeassage.Style.Add("display", "none");
        }
    }
    /// <summary>
    /// The sort links rebind the grid in a new order and then reapply the row layout through
    /// UpdateItem. The criteria list is rebound there as well, which resets its selection.
    /// </summary>
    protected void lbRollNo_Click(object sender, EventArgs e)
    {
        // "RollNo" is the same key that every filter handler uses, so this link gives the default
        // order.
        BindMainGrd("RollNo");
        UpdateItem();
    }
    protected void lbAdmissionNo_Click(object sender, EventArgs e)
    {
        // Orders the grid by the "AdmnNo" key, using the filters and criteria currently posted.
        BindMainGrd("AdmnNo");
        UpdateItem();
    }
    protected void lbStudent_Click(object sender, EventArgs e)
    {
        // Orders the grid by the "StudentName" key. The criteria list is then rebound by
        // UpdateItem.
        BindMainGrd("StudentName");
        UpdateItem();
    }
    protected void lbCat_Click(object sender, EventArgs e)
    {
        // Orders the grid by the "Category" key, and then the row layout is reapplied.
        BindMainGrd("Category");
        UpdateItem();
    }

    /// <summary>
    /// Every posted field name is looked up as a page control, and drop-down lists are deselected.
    /// SelectedIndex -1 falls back to the first item.
    /// </summary>
    private void Clear()
    {
        // Only controls whose values were posted appear in AllKeys. A disabled drop-down such as
        // ddlCriteria is not sent by the browser, so it keeps its selection.
        foreach (string item in Request.Form.AllKeys)
        {
            // Keys that name no control here, such as hidden state fields, return null and fail
            // the type test below.
            Control c = this.Page.FindControl(item);
            if (c is DropDownList)
            {
                DropDownList Dd = (DropDownList)c;
                Dd.SelectedIndex = -1;
            }
        }
        // An empty string enumerates no characters, so binding it leaves the grid with zero rows.
        grdMain.DataSource = string.Empty;
        grdMain.DataBind();
        // After a reset, the criteria list and the roll-number reset stay disabled until an update
        // item is chosen again.
        ddlCriteria.Enabled = false;
        chkResetRollNo.Enabled = false;
        chkResetRollNo.Checked = false;
        chkApplyAll.Checked = false;
    }

    /// <summary>
    /// Called only from BindMainGrd's catch, which passes the full exception text including its
    /// stack trace.
    /// </summary>
    private void ShowMessage(string msg)
    {
        // JavaScriptStringEncode escapes quotes and line breaks, so the exception text cannot end
        // the string literal in the alert. The fixed key "Confirmation" allows one such script per
        // response.
        string script = "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');";
        // ScriptManager.RegisterStartupScript works for both full and partial postbacks. Passing
        // true adds the script tags around the code.
        ScriptManager.RegisterStartupScript(this, GetType(), "Confirmation", script, true);
    }
}
