/*
 * Runs a department master page: a logged-in user lists departments in a paged, searchable grid,
 * adds a department with a five-week by seven-day checkbox schedule, loads one into the form to
 * edit it, and updates or deletes it. Every server call goes through SmsServicesClient with a
 * Hashtable of parameters, and the "Identity" key picks the operation inside USP_MstDepartment or
 * USP_login. Rights are stored once, on the first request, as "True"/"False" strings in ViewState,
 * and the save, update and delete handlers check them. The text of BtnSave switches between add
 * and edit mode: GetData sets it to "Update", and Reset and Update set it back to "Save". The
 * current page lives in ViewState["PageNumber"], the record total in ViewState["CountRecord"], and
 * the department chosen for editing in ViewState["ID"].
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
using System.Xml.Linq;
using WebService;

public partial class Payroll_Department : System.Web.UI.Page
{
    /// <summary>
    /// ID and i do not survive between requests. Any value that must outlive a postback is kept in
    /// ViewState.
    /// </summary>
    private int ID,i;
    /// <summary>
    /// Holds the total from the last Countbind or search call. Like the other private fields it is
    /// rebuilt with each page object, so it holds nothing from an earlier request.
    /// </summary>
    double count;
    /// <summary>
    /// Scratch values that GetData fills from each returned row before it sets the matching week's
    /// checkboxes. Week picks which row of boxes to set, and the seven day values decide each box.
    /// </summary>
    private int Sun, Mon, Tue, Wed, Thu, Fri, Sat, Week;

    /// <summary>
    /// On the first request this sets page 1, reads the query-string table name, stores the rights
    /// by user type and binds the count and the grid. On a postback it only clears the message
    /// label, and the grid and paging state come back from ViewState.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Every request needs a logged-in session. Without one, the user is sent to the login
        // page. Passing true to Redirect ends the request there.
        if (Session["UserID"] != null)
        {
            // Everything in this block runs only on the first GET. Postbacks depend on the
            // ViewState values written here, above all the rights keys and PageNumber.
            if (!IsPostBack)
            {
                // Paging starts on page 1. btnPrev, btnNext and btnGo change this value, and
                // Gridbind reads it whenever the page-number box is blank or "0".
                ViewState["PageNumber"] = 1;
                // QueryString lookups ignore case, so "Value" and "value" refer to the same key.
                if (Request.QueryString["Value"] != null)
                {
                    // The query-string value is copied into ViewState so that it is still there on
                    // later postbacks of this page.
                    ViewState["TableName"] = Request.QueryString["value"];
                    string table = Convert.ToString(ViewState["TableName"]);

                }
                // Admins get every right without a server call. Only "USER" asks the server. Any
                // other user type gets no rights stored in ViewState.
                if (Session["UserType"].ToString().ToUpper() == "ADMIN")
                {
                    // These must be exactly "True", because every rights check on this page
                    // compares the stored value with that literal string.
                    ViewState["UADD"] = "True";
                    ViewState["UDELETE"] = "True";
                    ViewState["UEDIT"] = "True";
                    ViewState["UPRINT"] = "True";
                    ViewState["UVIEW"] = "True";
                    // Admins see the main panel at once. Countbind loads the total and then the
                    // first page of the grid.
                    AllContent.Visible = true;
                    // Countbind stores the total in ViewState["Count"] and then calls Gridbind,
                    // which uses the PageNumber of 1 set above.
                    Countbind();

                }
                else if (Session["UserType"].ToString().ToUpper() == "USER")
                {
                    // CheckPermission writes all five rights keys on every path: a row found, no
                    // row, or an exception. So ViewState["UVIEW"] is never null when it is read
                    // below.
                    CheckPermission();
                    // The page content stays hidden unless the view right is exactly the string
                    // "True".
                    if (ViewState["UVIEW"].ToString() == "True")
                    {
                        // Users with the view right get the same setup as admins: the panel is
                        // shown, then the count and first page are bound.
                        AllContent.Visible = true;
                        Countbind();

                    }
                    else
                    {
                        // The denial overlay goes into lblContentMessage, not LblMessage, so the
                        // clear at the end of Page_Load does not remove it.
                        lblContentMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Permission Denied...You can't see the Page!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";

                    }

                }

            }

            // The message label is cleared on every request. Event handlers run after Page_Load,
            // so any message they set is still shown.
            LblMessage.Text = String.Empty;

        }
        else
            Response.Redirect("~/Login.aspx", true);
    }

    /// <summary>
    /// Reads the add, delete, edit, print and view rights for the "Master 1 &amp; 2" menu from the
    /// first row returned by USP_login. When no row comes back, every right is stored as "False".
    /// On an exception, the error text is shown and every right is stored as "False".
    /// </summary>
    private void CheckPermission()
    {
        // The whole service call sits inside the try. A failure at any step, such as a network
        // error or a missing column, falls through to the catch and denies every right.
        try
        {
            // A new client is made for this one call. Each method on this page builds its own
            // client instead of sharing one.
            SmsServicesClient get = new SmsServicesClient();
            Hashtable hash = new Hashtable();
            DataTable dt = new DataTable();
            // "CheckPermission" tells USP_login which operation to run. The same procedure name
            // serves other operations chosen by this key.
            hash.Add("Identity", "CheckPermission");
            hash.Add("UserName",Session["UserName"]);
            hash.Add("Password", Session["Password"]);
            // The menu name ties the returned rights to one menu entry. The "&" is sent as plain
            // text inside the parameter value.
            hash.Add("MenuName", "Master 1 & 2");

            // GetTable returns a DataTable. The code expects columns named UADD, UDELETE, UEDIT,
            // UPRINT and UVIEW in its first row.
            dt = get.GetTable("USP_login",hash);
            

            // Any rows after the first are ignored.
            if (dt.Rows.Count > 0)
            {
                // Each right is stored as the column's ToString text. A boolean column gives
                // "True" or "False" and matches the checks elsewhere, but a numeric column such as
                // 1 would give "1" and count as denied.
                ViewState["UADD"] = dt.Rows[0]["UADD"].ToString();
                ViewState["UDELETE"] = dt.Rows[0]["UDELETE"].ToString();
                ViewState["UEDIT"] = dt.Rows[0]["UEDIT"].ToString();
                ViewState["UPRINT"] = dt.Rows[0]["UPRINT"].ToString();
                ViewState["UVIEW"] = dt.Rows[0]["UVIEW"].ToString();

            }
            else
            {
                // With no matching row, the user gets no rights, and Page_Load then shows the
                // denial overlay because UVIEW is "False".
                ViewState["UADD"] = "False";
                ViewState["UDELETE"] = "False";
                ViewState["UEDIT"] = "False";
                ViewState["UPRINT"] = "False";
                ViewState["UVIEW"] = "False";
            }

            // The locals are set to null after use. The same pattern closes every method on this
            // page that calls the service.
            get = null;
            hash = null;
            dt = null;
            
        }
        catch (Exception ex)
        {
            // Any exception leaves every right set to "False", so a USER whose check fails sees
            // the denial overlay instead of the page.
            ViewState["UADD"] = "False";
            ViewState["UDELETE"] = "False";
            ViewState["UEDIT"] = "False";
            ViewState["UPRINT"] = "False";
            ViewState["UVIEW"] = "False";

            // The exception text is put straight into the message label as it comes from the
            // exception.
            LblMessage.Text = ex.Message;
        }

    }

    /// <summary>
    /// Clears the form and returns it to add mode through Reset.
    /// </summary>
    protected void BtnReset_Click(object sender, EventArgs e)
    {
        Reset();
    }

    /// <summary>
    /// Returns the form to add mode. It clears the text boxes and the search box, unchecks every
    /// weekday box and every all-weeks box, sets the button back to "Save", and rebinds the grid
    /// with no search filter.
    /// </summary>
    private void Reset()
    {
        // Clears any earlier message first. Callers that want a message after a reset, such as
        // Update, must set it after this method returns.
        LblMessage.Text = string.Empty;
        TxtDepartmentName.Text = string.Empty; TxtShortCode.Text = string.Empty; TxtSearch.Text = string.Empty;
        // The grid is rebound after the search box is cleared, so it shows the unfiltered list at
        // the page from txtPageNo or, when that is blank, from ViewState.
        Gridbind();
        // Setting the text back to "Save" is what takes the form out of edit mode. ViewState["ID"]
        // is left unchanged.
        BtnSave.Text = "Save";
        // Setting Checked in code does not raise any CheckedChanged handler, so the all-weeks
        // boxes are cleared here by hand together with the weekly boxes.
        Chksun.Checked = false; Chksun1.Checked = false; Chksun2.Checked = false; Chksun3.Checked = false; Chksun4.Checked = false; Chksun5.Checked = false;
        Chkmon.Checked = false; Chkmon1.Checked = false; Chkmon2.Checked = false; Chkmon3.Checked = false; Chkmon4.Checked = false; Chkmon5.Checked = false;
        Chkmon5.Checked = false; Chktue.Checked = false; Chktue1.Checked = false; Chktue2.Checked = false; Chktue3.Checked = false; Chktue4.Checked = false;
        Chktue5.Checked = false; Chktue5.Checked = false; Chkwed.Checked = false; Chkwed1.Checked = false; Chkwed2.Checked = false; Chkwed3.Checked = false;
        Chkwed4.Checked = false; Chkwed5.Checked = false; Chkwed5.Checked = false; Chkthur.Checked = false; Chkthur1.Checked = false; Chkthur2.Checked = false;
        Chkthur3.Checked = false; Chkthur4.Checked = false; Chkthur5.Checked = false; Chkthur5.Checked = false; Chkfri.Checked = false; Chkfri1.Checked = false;
        Chkfri2.Checked = false; Chkfri3.Checked = false; Chkfri4.Checked = false; Chkfri5.Checked = false; Chkfri5.Checked = false; Chksat.Checked = false;
        Chksat1.Checked = false; Chksat2.Checked = false; Chksat3.Checked = false; Chksat4.Checked = false; Chksat5.Checked = false; Chksat5.Checked = false;
    }

    /// <summary>
    /// Handles both insert and update, because the text on the same button picks the branch. Every
    /// path except the missing-code return ends in a grid rebind.
    /// </summary>
    protected void BtnSave_Click(object sender, EventArgs e)
    {
        // The label is made visible because the paging handlers set it to display none. Without
        // this, the save result would stay hidden.
        LblMessage.Style.Add("display","block");
        try
        {
            // BtnSave.Text acts as the mode flag. "Save" inserts a new department, "Update" edits
            // one, and GetData and Reset switch between the two. Each mode also needs its own
            // right in ViewState.
            if (BtnSave.Text == "Save" && ViewState["UADD"].ToString() == "True")
            {
                // The code check compares the raw text with an empty string, so a value of only
                // spaces passes this check and is sent trimmed.
                if (TxtShortCode.Text == "")
                {
                    LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Enter Code !!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    // This return leaves the method before the Gridbind at its end, so a missing
                    // code is the one save outcome that does not rebind the grid.
                    return;
                }
                // When the name is empty, a message is shown and nothing is sent. Execution still
                // reaches the Gridbind call at the end of the method.
                if (TxtDepartmentName.Text == "")
                {
                    // The name check uses the untrimmed text, as the code check does. The else
                    // below holds all five service calls.
                    LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Please Enter Name !!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }
                else
                {
                // One client and one parameter table serve all five week calls. Keys are replaced
                // between calls instead of the table being rebuilt, so values set for one week
                // carry into the next until they are overwritten.
                SmsServicesClient get = new SmsServicesClient();
                Hashtable hash = new Hashtable();
                // ShortName, FullName and TableName are added once and stay in the table for all
                // five calls, so every week row is sent with the same code and name.
                hash.Add("ShortName",TxtShortCode.Text.Trim());
                hash.Add("FullName", TxtDepartmentName.Text.Trim());
                // TableName is sent with each insert call, in the same way Gridbind and GetData
                // send it.
                hash.Add("TableName", "Department");

                #region Checkbox Save
                // This condition is true for either checkbox state, so every day block always
                // runs. Each block replaces its own day key in the shared table, so after the
                // Saturday block the table holds all seven day values for the current week.
                if (Chksun1.Checked == true || Chksun1.Checked == false)
                {
                    // A checked box is sent as 1 and an unchecked box as 0, so the procedure
                    // always gets a value for every day instead of a missing key.
                    if (Chksun1.Checked == true)
                    {
                        // In the first week this key is not in the table yet. From week 2 on it
                        // holds the previous week's value and must be removed before Add.
                        if (hash.ContainsKey("Sun"))
                        {
                            hash.Remove("Sun");
                        }
                        hash.Add("Sun", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Sun"))
                        {
                            hash.Remove("Sun");
                        }
                        // An unchecked day is sent as 0 rather than left out, because leaving it
                        // out would resend the previous week's value for that day.
                        hash.Add("Sun", 0);
                    }

                    // Week, DeptID and Identity are removed and added again in every block because
                    // Hashtable.Add throws on a duplicate key. The last block of a week sets the
                    // values that actually get sent.
                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    // Week takes the text of the label for week 1, so the week number the
                    // procedure receives is whatever that label shows, sent as a string.
                    hash.Add("Week", Lbl1.Text);
                    // DeptID takes ID's value at the moment Add runs. The table keeps that value
                    // even if ID changes later, which is why each week adds DeptID again.
                    hash.Add("DeptID", ID);
                    // "Insert" picks the insert operation inside USP_MstDepartment for all five
                    // week calls.
                    hash.Add("Identity", "Insert");
                }

                // Monday, like each later day block, adds its own day key and then writes Week,
                // DeptID and Identity again with the same values the Sunday block used.
                if (Chkmon1.Checked == true || Chkmon1.Checked == false)
                {
                    if (Chkmon1.Checked == true)
                    {
                        if (hash.ContainsKey("Mon"))
                        {
                            hash.Remove("Mon");
                        }
                        hash.Add("Mon", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Mon"))
                        {
                            hash.Remove("Mon");
                        }
                        hash.Add("Mon", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl1.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                // The Tuesday block follows the same pattern. At this point the table holds week 1
                // values for Sunday through Tuesday.
                if (Chktue1.Checked == true || Chktue1.Checked == false)
                {
                    if (Chktue1.Checked == true)
                    {
                        if (hash.ContainsKey("Tue"))
                        {
                            hash.Remove("Tue");
                        }
                        hash.Add("Tue", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Tue"))
                        {
                            hash.Remove("Tue");
                        }
                        hash.Add("Tue", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl1.Text);
                    hash.Add("DeptID", ID); 
                    hash.Add("Identity", "Insert");
                }

                if (Chkwed1.Checked == true || Chkwed1.Checked == false)
                {
                    if (Chkwed1.Checked == true)
                    {
                        if (hash.ContainsKey("Wed"))
                        {
                            hash.Remove("Wed");
                        }
                        hash.Add("Wed", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Wed"))
                        {
                            hash.Remove("Wed");
                        }
                        hash.Add("Wed", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl1.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                if (Chkthur1.Checked == true || Chkthur1.Checked == false)
                {
                    if (Chkthur1.Checked == true)
                    {
                        if (hash.ContainsKey("Thu"))
                        {
                            hash.Remove("Thu");
                        }
                        hash.Add("Thu", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Thu"))
                        {
                            hash.Remove("Thu");
                        }
                        hash.Add("Thu", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl1.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                if (Chkfri1.Checked == true || Chkfri1.Checked == false)
                {
                    if (Chkfri1.Checked == true)
                    {
                        if (hash.ContainsKey("Fri"))
                        {
                            hash.Remove("Fri");
                        }
                        hash.Add("Fri", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Fri"))
                        {
                            hash.Remove("Fri");
                        }
                        hash.Add("Fri", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl1.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                // Saturday closes week 1. After its keys are set, the table holds all seven days
                // and is sent as the first insert.
                if (Chksat1.Checked == true || Chksat1.Checked == false)
                {
                    if (Chksat1.Checked == true)
                    {
                        if (hash.ContainsKey("Sat"))
                        {
                            hash.Remove("Sat");
                        }
                        hash.Add("Sat", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Sat"))
                        {
                            hash.Remove("Sat");
                        }
                        hash.Add("Sat", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    // By this point the table holds ShortName, FullName, TableName, the seven day
                    // flags, Week, DeptID and Identity, which is the full parameter set for one
                    // week.
                    hash.Add("Week", Lbl1.Text);
                    hash.Add("DeptID", ID);
                    // The Identity written here is the one sent with the week 1 call that follows.
                    hash.Add("Identity", "Insert");

                    // Week 1 is sent with DeptID equal to the field's starting value of 0, because
                    // a new page object is built for every request. The ID returned here then
                    // becomes the DeptID for weeks 2 to 5.
                    i = get.GetExecuteQueryWithReturnID("USP_MstDepartment",hash);
                    // Weeks 2 to 5 read ID when their DeptID is added, so this line must stay
                    // after the week 1 call and before the week 2 blocks.
                    ID = i;
                }

                //for Week 2

                if (Chksun2.Checked == true || Chksun2.Checked == false)
                {
                    // On entering week 2, the table still holds all seven week 1 day values. Each
                    // week 2 block replaces one, so after Saturday only week 2 values remain.
                    if (Chksun2.Checked == true)
                    {
                        // From here on, every day key already exists, so the remove branch runs
                        // before each Add.
                        if (hash.ContainsKey("Sun"))
                        {
                            hash.Remove("Sun");
                        }
                        hash.Add("Sun", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Sun"))
                        {
                            hash.Remove("Sun");
                        }
                        hash.Add("Sun", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    // Week now takes the label for week 2. The week 1 label value is removed just
                    // above.
                    hash.Add("Week", Lbl2.Text);
                    // DeptID now holds the value returned by the week 1 call instead of 0. For
                    // example, if that call returned 57, weeks 2 to 5 are all sent with DeptID 57.
                    hash.Add("DeptID", ID);
                    // Identity stays "Insert". It is removed and added again only because Add
                    // throws on an existing key.
                    hash.Add("Identity", "Insert");
                }

                if (Chkmon2.Checked == true || Chkmon2.Checked == false)
                {
                    if (Chkmon2.Checked == true)
                    {
                        if (hash.ContainsKey("Mon"))
                        {
                            hash.Remove("Mon");
                        }
                        hash.Add("Mon", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Mon"))
                        {
                            hash.Remove("Mon");
                        }
                        hash.Add("Mon", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl2.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                if (Chktue2.Checked == true || Chktue2.Checked == false)
                {
                    if (Chktue2.Checked == true)
                    {
                        if (hash.ContainsKey("Tue"))
                        {
                            hash.Remove("Tue");
                        }
                        hash.Add("Tue", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Tue"))
                        {
                            hash.Remove("Tue");
                        }
                        hash.Add("Tue", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl2.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                if (Chkwed2.Checked == true || Chkwed2.Checked == false)
                {
                    if (Chkwed2.Checked == true)
                    {
                        if (hash.ContainsKey("Wed"))
                        {
                            hash.Remove("Wed");
                        }
                        hash.Add("Wed", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Wed"))
                        {
                            hash.Remove("Wed");
                        }
                        hash.Add("Wed", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl2.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                if (Chkthur2.Checked == true || Chkthur2.Checked == false)
                {
                    if (Chkthur2.Checked == true)
                    {
                        if (hash.ContainsKey("Thu"))
                        {
                            hash.Remove("Thu");
                        }
                        hash.Add("Thu", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Thu"))
                        {
                            hash.Remove("Thu");
                        }
                        hash.Add("Thu", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl2.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                if (Chkfri2.Checked == true || Chkfri2.Checked == false)
                {
                    if (Chkfri2.Checked == true)
                    {
                        if (hash.ContainsKey("Fri"))
                        {
                            hash.Remove("Fri");
                        }
                        hash.Add("Fri", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Fri"))
                        {
                            hash.Remove("Fri");
                        }
                        hash.Add("Fri", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl2.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                // Saturday closes week 2. Its call goes out with the seven week 2 flags, the week
                // 2 label and the DeptID returned for week 1.
                if (Chksat2.Checked == true || Chksat2.Checked == false)
                {
                    if (Chksat2.Checked == true)
                    {
                        if (hash.ContainsKey("Sat"))
                        {
                            hash.Remove("Sat");
                        }
                        hash.Add("Sat", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Sat"))
                        {
                            hash.Remove("Sat");
                        }
                        hash.Add("Sat", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    // Each week's Saturday block must set the Week label before the call, or the
                    // call would carry the previous week's label.
                    hash.Add("Week", Lbl2.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                    // The week 2 result overwrites i. The week 3 and week 5 results overwrite it
                    // again, so only the week 5 result decides the message at the end.
                    i = get.GetExecuteQueryWithReturnID("USP_MstDepartment",hash);
                }
                //For Week 3
                if (Chksun3.Checked == true || Chksun3.Checked == false)
                {
                    // Week 3 starts. It replaces the week 2 day values one at a time, in the same
                    // way week 2 replaced week 1.
                    if (Chksun3.Checked == true)
                    {
                        if (hash.ContainsKey("Sun"))
                        {
                            hash.Remove("Sun");
                        }
                        hash.Add("Sun", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Sun"))
                        {
                            hash.Remove("Sun");
                        }
                        hash.Add("Sun", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    // Week 3 uses its own label, and DeptID is still the ID returned by the week 1
                    // call.
                    hash.Add("Week", Lbl3.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                if (Chkmon3.Checked == true || Chkmon3.Checked == false)
                {
                    if (Chkmon3.Checked == true)
                    {
                        if (hash.ContainsKey("Mon"))
                        {
                            hash.Remove("Mon");
                        }
                        hash.Add("Mon", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Mon"))
                        {
                            hash.Remove("Mon");
                        }
                        hash.Add("Mon", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl3.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                if (Chktue3.Checked == true || Chktue3.Checked == false)
                {
                    if (Chktue3.Checked == true)
                    {
                        if (hash.ContainsKey("Tue"))
                        {
                            hash.Remove("Tue");
                        }
                        hash.Add("Tue", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Tue"))
                        {
                            hash.Remove("Tue");
                        }
                        hash.Add("Tue", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl3.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                if (Chkwed3.Checked == true || Chkwed3.Checked == false)
                {
                    if (Chkwed3.Checked == true)
                    {
                        if (hash.ContainsKey("Wed"))
                        {
                            hash.Remove("Wed");
                        }
                        hash.Add("Wed", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Wed"))
                        {
                            hash.Remove("Wed");
                        }
                        hash.Add("Wed", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl3.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                if (Chkthur3.Checked == true || Chkthur3.Checked == false)
                {
                    if (Chkthur3.Checked == true)
                    {
                        if (hash.ContainsKey("Thu"))
                        {
                            hash.Remove("Thu");
                        }
                        hash.Add("Thu", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Thu"))
                        {
                            hash.Remove("Thu");
                        }
                        hash.Add("Thu", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl3.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                if (Chkfri3.Checked == true || Chkfri3.Checked == false)
                {
                    if (Chkfri3.Checked == true)
                    {
                        if (hash.ContainsKey("Fri"))
                        {
                            hash.Remove("Fri");
                        }
                        hash.Add("Fri", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Fri"))
                        {
                            hash.Remove("Fri");
                        }
                        hash.Add("Fri", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl3.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                // Saturday closes week 3 and sends its row. The return value replaces i again.
                if (Chksat3.Checked == true || Chksat3.Checked == false)
                {
                    if (Chksat3.Checked == true)
                    {
                        if (hash.ContainsKey("Sat"))
                        {
                            hash.Remove("Sat");
                        }
                        hash.Add("Sat", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Sat"))
                        {
                            hash.Remove("Sat");
                        }
                        hash.Add("Sat", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl3.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                    // This result is kept in i until the week 5 call replaces it.
                    i = get.GetExecuteQueryWithReturnID("USP_MstDepartment",hash);
                }

                //For Week4
                if (Chksun4.Checked == true || Chksun4.Checked == false)
                {
                    // Week 4 starts with the week 3 day values still in the table and replaces
                    // them block by block.
                    if (Chksun4.Checked == true)
                    {
                        if (hash.ContainsKey("Sun"))
                        {
                            hash.Remove("Sun");
                        }
                        hash.Add("Sun", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Sun"))
                        {
                            hash.Remove("Sun");
                        }
                        hash.Add("Sun", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    // Week 4 uses its own label. DeptID still holds the week 1 result.
                    hash.Add("Week", Lbl4.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                if (Chkmon4.Checked == true || Chkmon4.Checked == false)
                {
                    if (Chkmon4.Checked == true)
                    {
                        if (hash.ContainsKey("Mon"))
                        {
                            hash.Remove("Mon");
                        }
                        hash.Add("Mon", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Mon"))
                        {
                            hash.Remove("Mon");
                        }
                        hash.Add("Mon", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl4.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                if (Chktue4.Checked == true || Chktue4.Checked == false)
                {
                    if (Chktue4.Checked == true)
                    {
                        if (hash.ContainsKey("Tue"))
                        {
                            hash.Remove("Tue");
                        }
                        hash.Add("Tue", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Tue"))
                        {
                            hash.Remove("Tue");
                        }
                        hash.Add("Tue", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl4.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                if (Chkwed4.Checked == true || Chkwed4.Checked == false)
                {
                    if (Chkwed4.Checked == true)
                    {
                        if (hash.ContainsKey("Wed"))
                        {
                            hash.Remove("Wed");
                        }
                        hash.Add("Wed", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Wed"))
                        {
                            hash.Remove("Wed");
                        }
                        hash.Add("Wed", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl4.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                if (Chkthur4.Checked == true || Chkthur4.Checked == false)
                {
                    if (Chkthur4.Checked == true)
                    {
                        if (hash.ContainsKey("Thu"))
                        {
                            hash.Remove("Thu");
                        }
                        hash.Add("Thu", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Thu"))
                        {
                            hash.Remove("Thu");
                        }
                        hash.Add("Thu", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl4.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                if (Chkfri4.Checked == true || Chkfri4.Checked == false)
                {
                    if (Chkfri4.Checked == true)
                    {
                        if (hash.ContainsKey("Fri"))
                        {
                            hash.Remove("Fri");
                        }
                        hash.Add("Fri", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Fri"))
                        {
                            hash.Remove("Fri");
                        }
                        hash.Add("Fri", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl4.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                // Saturday closes week 4. Its call is sent after this block's keys are set.
                if (Chksat4.Checked == true || Chksat4.Checked == false)
                {
                    if (Chksat4.Checked == true)
                    {
                        if (hash.ContainsKey("Sat"))
                        {
                            hash.Remove("Sat");
                        }
                        hash.Add("Sat", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Sat"))
                        {
                            hash.Remove("Sat");
                        }
                        hash.Add("Sat", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl4.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                    // The return value of the week 4 call is discarded, so i still holds the week
                    // 3 result at this point.
                    get.GetExecuteQueryWithReturnID("USP_MstDepartment",hash);
                }

                //For Week 5
                if (Chksun5.Checked == true || Chksun5.Checked == false)
                {
                    // Week 5 is the last. It repeats the same replace pattern with the fifth row
                    // of day boxes.
                    if (Chksun5.Checked == true)
                    {
                        if (hash.ContainsKey("Sun"))
                        {
                            hash.Remove("Sun");
                        }
                        hash.Add("Sun", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Sun"))
                        {
                            hash.Remove("Sun");
                        }
                        hash.Add("Sun", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    // Week 5 takes the fifth label. DeptID is still the value returned by the week
                    // 1 call.
                    hash.Add("Week", Lbl5.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                if (Chkmon5.Checked == true || Chkmon5.Checked == false)
                {
                    if (Chkmon5.Checked == true)
                    {
                        if (hash.ContainsKey("Mon"))
                        {
                            hash.Remove("Mon");
                        }
                        hash.Add("Mon", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Mon"))
                        {
                            hash.Remove("Mon");
                        }
                        hash.Add("Mon", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl5.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                if (Chktue5.Checked == true || Chktue5.Checked == false)
                {
                    if (Chktue5.Checked == true)
                    {
                        if (hash.ContainsKey("Tue"))
                        {
                            hash.Remove("Tue");
                        }
                        hash.Add("Tue", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Tue"))
                        {
                            hash.Remove("Tue");
                        }
                        hash.Add("Tue", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl5.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                if (Chkwed5.Checked == true || Chkwed5.Checked == false)
                {
                    if (Chkwed5.Checked == true)
                    {
                        if (hash.ContainsKey("Wed"))
                        {
                            hash.Remove("Wed");
                        }
                        hash.Add("Wed", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Wed"))
                        {
                            hash.Remove("Wed");
                        }
                        hash.Add("Wed", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl5.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                if (Chkthur5.Checked == true || Chkthur5.Checked == false)
                {
                    if (Chkthur5.Checked == true)
                    {
                        if (hash.ContainsKey("Thu"))
                        {
                            hash.Remove("Thu");
                        }
                        hash.Add("Thu", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Thu"))
                        {
                            hash.Remove("Thu");
                        }
                        hash.Add("Thu", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl5.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                if (Chkfri5.Checked == true || Chkfri5.Checked == false)
                {
                    if (Chkfri5.Checked == true)
                    {
                        if (hash.ContainsKey("Fri"))
                        {
                            hash.Remove("Fri");
                        }
                        hash.Add("Fri", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Fri"))
                        {
                            hash.Remove("Fri");
                        }
                        hash.Add("Fri", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl5.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                }

                // Saturday closes week 5. Its call's return value is the one the message check
                // reads.
                if (Chksat5.Checked == true || Chksat5.Checked == false)
                {
                    if (Chksat5.Checked == true)
                    {
                        if (hash.ContainsKey("Sat"))
                        {
                            hash.Remove("Sat");
                        }
                        hash.Add("Sat", 1);
                    }
                    else
                    {
                        if (hash.ContainsKey("Sat"))
                        {
                            hash.Remove("Sat");
                        }
                        hash.Add("Sat", 0);
                    }

                    if (hash.ContainsKey("Week"))
                    {
                        hash.Remove("Week");
                    }
                    if (hash.ContainsKey("DeptID"))
                    {
                        hash.Remove("DeptID");
                    }
                    if (hash.ContainsKey("Identity"))
                    {
                        hash.Remove("Identity");
                    }
                    hash.Add("Week", Lbl5.Text);
                    hash.Add("DeptID", ID);
                    hash.Add("Identity", "Insert");
                    // This assignment gives i its final value. For example, a return of 0 here
                    // shows "Record Exists" even if the earlier weeks' calls returned positive
                    // values.
                    i = get.GetExecuteQueryWithReturnID("USP_MstDepartment",hash);
                }
                #endregion
                // i comes only from the week 5 call. A positive value is treated as a saved
                // record, and zero or less is reported as an existing record.
                if (i > 0)
                {
                    // The success overlay is HTML put into the label, so the label must render its
                    // text without encoding it.
                    LblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Saved Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                    // The returned value is kept in ViewState so that a later postback can use it.
                    // The private fields are reset on every request.
                    ViewState["ID"] = i;
                }
                else
                {
                    // Chosen when the week 5 call returns 0 or less. The rows from the earlier
                    // weeks were still sent, and nothing here undoes them.
                    LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Exists !!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                }

                // The locals are cleared after both message paths. The form is not reset, so the
                // entered values stay on screen after an insert.
                get = null;
                hash = null;
                }
            }
            else if (BtnSave.Text == "Update" && ViewState["UEDIT"].ToString() == "True")
            {
                // Update mode sets the label visible again and clears it before Update writes its
                // own result message.
                LblMessage.Style.Add("display", "block");
                // Clearing the label first means that, when no result message is set, any earlier
                // text does not remain.
                LblMessage.Text = string.Empty;
                // Update sends the five week calls, picks the message from the week 5 result and
                // switches the button back to "Save".
                Update();

                // The grid is bound here and again by the call at the end of this method, so an
                // update binds it at least twice.
                Gridbind();
            }
            else
            {
                // Reached when the mode's right is missing, for example "Save" with UADD "False".
                // It is also reached when the button text is neither "Save" nor "Update".
                LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }

        }
        catch (Exception ex)
        {
            // Any exception from the service calls or the ViewState reads is shown as its message
            // text, and the grid rebind below still runs.
            LblMessage.Text = ex.Message;
        }
        // The grid is rebound after every save attempt, including failed ones and ones that were
        // denied.
        Gridbind();
    }

    /// <summary>
    /// Binds one page of departments. A page number typed into the box takes priority over the
    /// stored one. The search filter is sent only when the search box has text.
    /// </summary>
    private void Gridbind()
    {
        // Builds a "GridBind" request from the page number and the optional search text, then
        // fills the grid and the record-count label from the result.
        SmsServicesClient get = new SmsServicesClient();
        Hashtable hash = new Hashtable();
        DataTable dt = new DataTable();
        // "GridBind" picks the paged list operation in USP_MstDepartment.
        hash.Add("Identity", "GridBind");

        int typedPage;
        // For example, "3" sends page 3, and "", "0" or "abc" fall back to ViewState. A negative
        // number such as "-2" passes these tests and is sent as it is.
        if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0" && int.TryParse(txtPageNo.Text.Trim(), out typedPage))
        {
            // Text that is not a whole number falls back to ViewState like blank and "0".
            hash.Add("PageNumber", typedPage);
        }
        else
        {
            // Convert.ToInt32 of a missing ViewState value gives 0, so without a stored page the
            // request asks for page 0.
            hash.Add("PageNumber", Convert.ToInt32(ViewState["PageNumber"]));
        }

        // Text made only of spaces passes this test, and after trimming it is sent as an empty
        // search string.
        if (TxtSearch.Text != null && TxtSearch.Text != string.Empty && TxtSearch.Text != "")
        {
            hash.Add("search", TxtSearch.Text.Trim());
        }

        // TableName is sent along with the paging and search keys, as the insert and GetData calls
        // also send it.
        hash.Add("TableName", "Department");
        // The result is one page of rows. Each row also carries the total in a "count" column,
        // which the code below reads.
        dt = get.GetTable("USP_MstDepartment",hash);

        // Only a non-empty result updates ViewState["Count"]. An empty result leaves it as it was
        // and sets only the label and CountRecord.
        if (dt.Rows.Count > 0)
        {
            // The grid columns and the Edits and Deletes commands come from the page markup. Here
            // the data is only bound.
            GridView1.DataSource = dt;
            GridView1.DataBind();
            // The total count is read from the "count" column of the first row, so the stored
            // procedure must repeat that total on the returned rows.
            ViewState["Count"] = dt.Rows[0]["count"].ToString();
            // The label shows the total matching records, not the number of rows on this page.
            lblRecordCount.Text = dt.Rows[0]["count"].ToString();
            ViewState["CountRecord"] = dt.Rows[0]["count"];
        }
        else
        {
            // An empty result is still bound, so the grid shows no rows and the counts are set to
            // zero.
            GridView1.DataSource = dt;
            // Binding the empty table clears the grid, so it does not keep showing the previous
            // page or the previous search.
            GridView1.DataBind();
            lblRecordCount.Text = "0";
            // A zero CountRecord keeps btnNext from moving forward and makes btnGo reject every
            // page above 0.
            ViewState["CountRecord"] = 0;
        }

        get = null;
        hash = null;
        dt = null;
    }

    /// <summary>
    /// Edits loads the chosen row into the form with no rights check. The edit right is checked
    /// only when Update is pressed. Deletes needs the delete right.
    /// </summary>
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // "Edits" loads the row's department into the form. The CommandArgument must hold the
        // department ID as text.
        if (e.CommandName == "Edits")
        {

            // The message label is hidden while editing, so a message from an earlier save does
            // not show over the loaded form.
            LblMessage.Style.Add("display", "none");
            // This local ID hides the private field of the same name, so the field is not changed
            // here.
            string ID = e.CommandArgument.ToString();
            // The ID is stored as a string. Update later reads it back with Convert.ToInt32, so it
            // must be a numeric string.
            ViewState["ID"] = ID;
            // A CommandArgument that is not a number makes Convert.ToInt32 throw here, and this
            // handler has no catch.
            GetData(Convert.ToInt32(ID));
        }
        else if (e.CommandName == "Deletes")
        {
            // The label is made visible so the delete result or the denial message can be seen.
            LblMessage.Style.Add("display", "block");
            if (ViewState["UDELETE"].ToString() == "True")
            {
                string ID = e.CommandArgument.ToString();
                // Delete already rebinds the grid and sets the success message when rows are
                // affected.
                Delete(Convert.ToInt32(ID));

                // This binds the grid a second time after Delete's own bind. Both use the same
                // page and search values.
                Gridbind();
            }
            else
            {
                // Shown when UDELETE is anything other than "True", including "False" from a
                // failed rights check.
                LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Permission Denied...</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }


    }

    /// <summary>
    /// Searches without sending a page number. When nothing is found, the grid is not rebound and
    /// keeps showing its previous rows.
    /// </summary>
    private void SearchGridNBind()
    {
        // Runs a "Search" request with only the trimmed search text. Unlike Gridbind, it sends no
        // page number or table name.
        SmsServicesClient get = new SmsServicesClient();
        Hashtable hash = new Hashtable();
        DataTable dt = new DataTable();

        // The search key is sent even when the box is empty, in which case it is an empty string.
        hash.Add("search", TxtSearch.Text.Trim());
        // "Search" picks a different operation from "GridBind" in the same procedure.
        hash.Add("Identity", "Search");

        dt = get.GetTable("USP_MstDepartment",hash);

        if (dt.Rows.Count > 0)
        {
            GridView1.DataSource = dt;
            GridView1.DataBind();
            // The total is taken from the first row's "count" column, the same column Gridbind
            // reads.
            ViewState["Count"] = dt.Rows[0]["count"];
            // Convert.ToInt32 drops any fraction before the value is widened into the double
            // field.
            count = Convert.ToInt32(ViewState["Count"]);
        }
        else
        {
            // With no rows, the stored count becomes 0, but the grid is left as it was, as the
            // summary says.
            ViewState["Count"] = 0;
        }

        get = null;
        hash = null;
        dt = null;
    }

    /// <summary>
    /// Fetches the total department count and then binds the first page. Gridbind overwrites
    /// ViewState["Count"] whenever it returns rows.
    /// </summary>
    private void Countbind()
    {
        // Asks the procedure for a single scalar value with the "Countbind" operation, then binds
        // the grid.
        SmsServicesClient get = new SmsServicesClient();
        Hashtable hash = new Hashtable();
        hash.Add("Identity","Countbind");
        
        count = Convert.ToDouble(get.GetScalerValue("USP_MstDepartment",hash));

        // The stored total is a double here, while Gridbind later stores a string in the same key.
        ViewState["Count"] = count;

        // Gridbind runs after the count is stored, and when rows come back it replaces
        // ViewState["Count"] with their "count" value.
        Gridbind();

        get = null;
        hash = null;
    }

    /// <summary>
    /// Fills the form from one row per week. Week values outside 1 to 5 are ignored. A day value
    /// greater than 0 counts as checked. Switching the button to "Update" puts the form into edit
    /// mode only when at least one row is returned.
    /// </summary>
    private void GetData(int id)
    {
        // Loads one department's code, name and weekly day flags into the form and switches the
        // button to edit mode.
        SmsServicesClient get = new SmsServicesClient();
        Hashtable hash = new Hashtable();
        DataTable dt = new DataTable();

        // "ID" selects the department, and "GetData" picks the operation that returns its week
        // rows.
        hash.Add("ID", id);
        hash.Add("Identity", "GetData");
        hash.Add("TableName", "Department");

        dt = get.GetTable("USP_MstDepartment",hash);

        // With no rows, the form and the button stay exactly as they were, so the user gets no
        // sign that nothing was found.
        if (dt.Rows.Count > 0)
        {

            // Code and name are read from the first row only. Later rows are used only for their
            // week and day values.
            TxtShortCode.Text = dt.Rows[0]["ShortName"].ToString();
            TxtDepartmentName.Text = dt.Rows[0]["FullName"].ToString();

            // Each row updates only the boxes of its own week. Boxes for weeks that have no row
            // keep their earlier state, because the form is not reset first.
            foreach (DataRow row in dt.Rows)
            {
                // Convert.ToInt32 throws on DBNull, so Week and all seven day columns must be
                // filled on every returned row.
                Week = Convert.ToInt32(row["Week"]);
                Sun = Convert.ToInt32(row["Sun"]);
                Mon = Convert.ToInt32(row["Mon"]);
                Tue = Convert.ToInt32(row["Tue"]);
                Wed = Convert.ToInt32(row["Wed"]);
                Thu = Convert.ToInt32(row["Thu"]);
                Fri = Convert.ToInt32(row["Fri"]);
                Sat = Convert.ToInt32(row["Sat"]);

                // Each Week test is separate, so two rows with the same week number both run, and
                // the later row decides the boxes.
                if (Week == 1)
                {
                    // A value such as 2 also checks the box. Only 0 or a negative value clears it.
                    if (Sun > 0)
                        Chksun1.Checked = true;
                    else
                        Chksun1.Checked = false;

                    if (Mon > 0)
                        Chkmon1.Checked = true;
                    else
                        Chkmon1.Checked = false;

                    if (Tue > 0)
                        Chktue1.Checked = true;
                    else
                        Chktue1.Checked = false;

                    if (Wed > 0)
                        Chkwed1.Checked = true;
                    else
                        Chkwed1.Checked = false;

                    if (Thu > 0)
                        Chkthur1.Checked = true;
                    else
                        Chkthur1.Checked = false;

                    if (Fri > 0)
                        Chkfri1.Checked = true;
                    else
                        Chkfri1.Checked = false;

                    if (Sat > 0)
                        Chksat1.Checked = true;
                    else
                        Chksat1.Checked = false;
                }


                // Week 2 rows set the second row of boxes with the same greater-than-zero rule.
                if (Week == 2)
                {
                    if (Sun > 0)
                        Chksun2.Checked = true;
                    else
                        Chksun2.Checked = false;

                    if (Mon > 0)
                        Chkmon2.Checked = true;
                    else
                        Chkmon2.Checked = false;

                    if (Tue > 0)
                        Chktue2.Checked = true;
                    else
                        Chktue2.Checked = false;

                    if (Wed > 0)
                        Chkwed2.Checked = true;
                    else
                        Chkwed2.Checked = false;

                    if (Thu > 0)
                        Chkthur2.Checked = true;
                    else
                        Chkthur2.Checked = false;

                    if (Fri > 0)
                        Chkfri2.Checked = true;
                    else
                        Chkfri2.Checked = false;

                    if (Sat > 0)
                        Chksat2.Checked = true;
                    else
                        Chksat2.Checked = false;
                }


                if (Week == 3)
                {
                    if (Sun > 0)
                        Chksun3.Checked = true;
                    else
                        Chksun3.Checked = false;

                    if (Mon > 0)
                        Chkmon3.Checked = true;
                    else
                        Chkmon3.Checked = false;

                    if (Tue > 0)
                        Chktue3.Checked = true;
                    else
                        Chktue3.Checked = false;

                    if (Wed > 0)
                        Chkwed3.Checked = true;
                    else
                        Chkwed3.Checked = false;

                    if (Thu > 0)
                        Chkthur3.Checked = true;
                    else
                        Chkthur3.Checked = false;

                    if (Fri > 0)
                        Chkfri3.Checked = true;
                    else
                        Chkfri3.Checked = false;

                    if (Sat > 0)
                        Chksat3.Checked = true;
                    else
                        Chksat3.Checked = false;
                }


                if (Week == 4)
                {
                    if (Sun > 0)
                        Chksun4.Checked = true;
                    else
                        Chksun4.Checked = false;

                    if (Mon > 0)
                        Chkmon4.Checked = true;
                    else
                        Chkmon4.Checked = false;

                    if (Tue > 0)
                        Chktue4.Checked = true;
                    else
                        Chktue4.Checked = false;

                    if (Wed > 0)
                        Chkwed4.Checked = true;
                    else
                        Chkwed4.Checked = false;

                    if (Thu > 0)
                        Chkthur4.Checked = true;
                    else
                        Chkthur4.Checked = false;

                    if (Fri > 0)
                        Chkfri4.Checked = true;
                    else
                        Chkfri4.Checked = false;

                    if (Sat > 0)
                        Chksat4.Checked = true;
                    else
                        Chksat4.Checked = false;
                }


                // Week 5 rows set the fifth row of boxes. Week values above 5 reach none of these
                // branches.
                if (Week == 5)
                {
                    if (Sun > 0)
                        Chksun5.Checked = true;
                    else
                        Chksun5.Checked = false;

                    if (Mon > 0)
                        Chkmon5.Checked = true;
                    else
                        Chkmon5.Checked = false;

                    if (Tue > 0)
                        Chktue5.Checked = true;
                    else
                        Chktue5.Checked = false;

                    if (Wed > 0)
                        Chkwed5.Checked = true;
                    else
                        Chkwed5.Checked = false;

                    if (Thu > 0)
                        Chkthur5.Checked = true;
                    else
                        Chkthur5.Checked = false;

                    if (Fri > 0)
                        Chkfri5.Checked = true;
                    else
                        Chkfri5.Checked = false;

                    if (Sat > 0)
                    {
                        Chksat5.Checked = true;
                    }
                    else
                        Chksat5.Checked = false;
                }
            }

            // The all-weeks boxes are not recomputed here, so they keep whatever state they had
            // before the load.
            BtnSave.Text = "Update";
        }

        get = null;
        hash = null;
        dt = null;
    }

    /// <summary>
    /// A success message is shown only when at least one row is affected. When nothing is deleted,
    /// no message is set.
    /// </summary>
    private void Delete(int id)
    {
        // Sends a "Delete" request for one ID and shows a message only when the procedure reports
        // affected rows.
        SmsServicesClient get = new SmsServicesClient();
        Hashtable hash = new Hashtable();

        hash.Add("ID", id);
        hash.Add("Identity", "Delete");

        // GetExecuteQuery returns a row count. For example, 0 means nothing matched the ID.
        int RowsAffected = get.GetExecuteQuery("USP_MstDepartment",hash);

        // With 0 rows affected, no message is set, so the label keeps whatever it held before.
        if (RowsAffected > 0)
        {
            LblMessage.Text ="<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Deleted Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
        }

        get = null;
        hash = null;
        
        // The grid is rebound here, and the caller binds it once more.
        Gridbind();
    }

    /// <summary>
    /// Sends the form as five "Update" calls, one per week. Each carries the department ID from
    /// ViewState, the trimmed code and name, the week label and the seven day flags.
    /// </summary>
    private void Update()
    {

        // The department ID comes from ViewState, where the Edits row command stored it. Without a
        // prior edit, Convert.ToInt32 of a missing value gives 0.
        int ID = Convert.ToInt32(ViewState["ID"]);

        SmsServicesClient get = new SmsServicesClient();
        Hashtable hash = new Hashtable();

        // The same ID goes into both the "ID" key here and the "DeptID" key in each week block.
        hash.Add("ID", ID);
        // Code and name are trimmed and sent with every week call, like the insert path, but they
        // are not checked for emptiness.
        hash.Add("ShortName", TxtShortCode.Text.Trim());
        hash.Add("FullName", TxtDepartmentName.Text.Trim());

        #region Checkbox Update1
        if (Chksun1.Checked == true || Chksun1.Checked == false)
        {
            // The flag rule is the same as for insert: checked sends 1 and unchecked sends 0.
            if (Chksun1.Checked == true)
            {
                if (hash.ContainsKey("Sun"))
                {
                    hash.Remove("Sun");
                }
                hash.Add("Sun", 1);
            }
            else
            {
                if (hash.ContainsKey("Sun"))
                {
                    hash.Remove("Sun");
                }
                hash.Add("Sun", 0);
            }
            if(hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            // The first week's calls take the label for week 1. Later weeks swap in their own
            // label before their call.
            hash.Add("Week", Lbl1.Text);
            // Unlike insert, DeptID is the same existing ID for all five weeks, so no value has to
            // be returned by an earlier call.
            hash.Add("DeptID", ID);
            // Identity "Update" is used in place of "Insert", and DeptID is the existing ID rather
            // than a value returned by the server.
            hash.Add("Identity", "Update");
        }

        if (Chkmon1.Checked == true || Chkmon1.Checked == false)
        {
            if (Chkmon1.Checked == true)
            {
                if (hash.ContainsKey("Mon"))
                {
                    hash.Remove("Mon");
                }
                hash.Add("Mon", 1);
            }
            else
            {
                if (hash.ContainsKey("Mon"))
                {
                    hash.Remove("Mon");
                }
                hash.Add("Mon", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl1.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chktue1.Checked == true || Chktue1.Checked == false)
        {
            if (Chktue1.Checked == true)
            {
                if (hash.ContainsKey("Tue"))
                {
                    hash.Remove("Tue");
                }
                hash.Add("Tue", 1);
            }
            else
            {
                if (hash.ContainsKey("Tue"))
                {
                    hash.Remove("Tue");
                }
                hash.Add("Tue", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl1.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chkwed1.Checked == true || Chkwed1.Checked == false)
        {
            if (Chkwed1.Checked == true)
            {
                if (hash.ContainsKey("Wed"))
                {
                    hash.Remove("Wed");
                }
                hash.Add("Wed", 1);
            }
            else
            {
                if (hash.ContainsKey("Wed"))
                {
                    hash.Remove("Wed");
                }
                hash.Add("Wed", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl1.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chkthur1.Checked == true || Chkthur1.Checked == false)
        {
            if (Chkthur1.Checked == true)
            {
                if (hash.ContainsKey("Thu"))
                {
                    hash.Remove("Thu");
                }
                hash.Add("Thu", 1);
            }
            else
            {
                if (hash.ContainsKey("Thu"))
                {
                    hash.Remove("Thu");
                }
                hash.Add("Thu", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl1.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chkfri1.Checked == true || Chkfri1.Checked == false)
        {
            if (Chkfri1.Checked == true)
            {
                if (hash.ContainsKey("Fri"))
                {
                    hash.Remove("Fri");
                }
                hash.Add("Fri", 1);
            }
            else
            {
                if (hash.ContainsKey("Fri"))
                {
                    hash.Remove("Fri");
                }
                hash.Add("Fri", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl1.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        // Saturday closes week 1 of the update. The call that follows sends all seven week 1
        // flags.
        if (Chksat1.Checked == true || Chksat1.Checked == false)
        {
            if (Chksat1.Checked == true)
            {
                if (hash.ContainsKey("Sat"))
                {
                    hash.Remove("Sat");
                }
                hash.Add("Sat", 1);
            }
            else
            {
                if (hash.ContainsKey("Sat"))
                {
                    hash.Remove("Sat");
                }
                hash.Add("Sat", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl1.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");

            // A call is made once per week after its Saturday block. Each call carries the table
            // as built up to that point, including the ID, ShortName and FullName added at the
            // start.
            get.GetExecuteQuery("USP_MstDepartment",hash);
        }


        // On entering week 2 of the update, the week 1 day values are still in the table, and each
        // block replaces one.
        if (Chksun2.Checked == true || Chksun2.Checked == false)
        {
            if (Chksun2.Checked == true)
            {
                if (hash.ContainsKey("Sun"))
                {
                    hash.Remove("Sun");
                }
                hash.Add("Sun", 1);
            }
            else
            {
                if (hash.ContainsKey("Sun"))
                {
                    hash.Remove("Sun");
                }
                hash.Add("Sun", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            // Week 2 uses its own label. DeptID stays the ID read from ViewState.
            hash.Add("Week", Lbl2.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chkmon2.Checked == true || Chkmon2.Checked == false)
        {
            if (Chkmon2.Checked == true)
            {
                if (hash.ContainsKey("Mon"))
                {
                    hash.Remove("Mon");
                }
                hash.Add("Mon", 1);
            }
            else
            {
                if (hash.ContainsKey("Mon"))
                {
                    hash.Remove("Mon");
                }
                hash.Add("Mon", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl2.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chktue2.Checked == true || Chktue2.Checked == false)
        {
            if (Chktue2.Checked == true)
            {
                if (hash.ContainsKey("Tue"))
                {
                    hash.Remove("Tue");
                }
                hash.Add("Tue", 1);
            }
            else
            {
                if (hash.ContainsKey("Tue"))
                {
                    hash.Remove("Tue");
                }
                hash.Add("Tue", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl2.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chkwed2.Checked == true || Chkwed2.Checked == false)
        {
            if (Chkwed2.Checked == true)
            {
                if (hash.ContainsKey("Wed"))
                {
                    hash.Remove("Wed");
                }
                hash.Add("Wed", 1);
            }
            else
            {
                if (hash.ContainsKey("Wed"))
                {
                    hash.Remove("Wed");
                }
                hash.Add("Wed", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl2.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chkthur2.Checked == true || Chkthur2.Checked == false)
        {
            if (Chkthur2.Checked == true)
            {
                if (hash.ContainsKey("Thu"))
                {
                    hash.Remove("Thu");
                }
                hash.Add("Thu", 1);
            }
            else
            {
                if (hash.ContainsKey("Thu"))
                {
                    hash.Remove("Thu");
                }
                hash.Add("Thu", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl2.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chkfri2.Checked == true || Chkfri2.Checked == false)
        {
            if (Chkfri2.Checked == true)
            {
                if (hash.ContainsKey("Fri"))
                {
                    hash.Remove("Fri");
                }
                hash.Add("Fri", 1);
            }
            else
            {
                if (hash.ContainsKey("Fri"))
                {
                    hash.Remove("Fri");
                }
                hash.Add("Fri", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl2.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chksat2.Checked == true || Chksat2.Checked == false)
        {
            if (Chksat2.Checked == true)
            {
                if (hash.ContainsKey("Sat"))
                {
                    hash.Remove("Sat");
                }
                hash.Add("Sat", 1);
            }
            else
            {
                if (hash.ContainsKey("Sat"))
                {
                    hash.Remove("Sat");
                }
                hash.Add("Sat", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl2.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
            // The rows-affected count of the week 2 update is not read.
            get.GetExecuteQuery("USP_MstDepartment",hash);
        }


        // Week 3 replaces the week 2 values block by block before its own call.
        if (Chksun3.Checked == true || Chksun3.Checked == false)
        {
            if (Chksun3.Checked == true)
            {
                if (hash.ContainsKey("Sun"))
                {
                    hash.Remove("Sun");
                }
                hash.Add("Sun", 1);
            }
            else
            {
                if (hash.ContainsKey("Sun"))
                {
                    hash.Remove("Sun");
                }
                hash.Add("Sun", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl3.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chkmon3.Checked == true || Chkmon3.Checked == false)
        {
            if (Chkmon3.Checked == true)
            {
                if (hash.ContainsKey("Mon"))
                {
                    hash.Remove("Mon");
                }
                hash.Add("Mon", 1);
            }
            else
            {
                if (hash.ContainsKey("Mon"))
                {
                    hash.Remove("Mon");
                }
                hash.Add("Mon", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl3.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chktue3.Checked == true || Chktue3.Checked == false)
        {
            if (Chktue3.Checked == true)
            {
                if (hash.ContainsKey("Tue"))
                {
                    hash.Remove("Tue");
                }
                hash.Add("Tue", 1);
            }
            else
            {
                if (hash.ContainsKey("Tue"))
                {
                    hash.Remove("Tue");
                }
                hash.Add("Tue", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl3.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chkwed3.Checked == true || Chkwed3.Checked == false)
        {
            if (Chkwed3.Checked == true)
            {
                if (hash.ContainsKey("Wed"))
                {
                    hash.Remove("Wed");
                }
                hash.Add("Wed", 1);
            }
            else
            {
                if (hash.ContainsKey("Wed"))
                {
                    hash.Remove("Wed");
                }
                hash.Add("Wed", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl3.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chkthur3.Checked == true || Chkthur3.Checked == false)
        {
            if (Chkthur3.Checked == true)
            {
                if (hash.ContainsKey("Thu"))
                {
                    hash.Remove("Thu");
                }
                hash.Add("Thu", 1);
            }
            else
            {
                if (hash.ContainsKey("Thu"))
                {
                    hash.Remove("Thu");
                }
                hash.Add("Thu", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl3.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chkfri3.Checked == true || Chkfri3.Checked == false)
        {
            if (Chkfri3.Checked == true)
            {
                if (hash.ContainsKey("Fri"))
                {
                    hash.Remove("Fri");
                }
                hash.Add("Fri", 1);
            }
            else
            {
                if (hash.ContainsKey("Fri"))
                {
                    hash.Remove("Fri");
                }
                hash.Add("Fri", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl3.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");

        }

        if (Chksat3.Checked == true || Chksat3.Checked == false)
        {
            if (Chksat3.Checked == true)
            {
                if (hash.ContainsKey("Sat"))
                {
                    hash.Remove("Sat");
                }
                hash.Add("Sat", 1);
            }
            else
            {
                if (hash.ContainsKey("Sat"))
                {
                    hash.Remove("Sat");
                }
                hash.Add("Sat", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl3.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
            // The week 3 update is sent, and its count is also ignored.
            get.GetExecuteQuery("USP_MstDepartment",hash);
        }


        // Week 4 of the update follows the same replace-then-send pattern.
        if (Chksun4.Checked == true || Chksun4.Checked == false)
        {
            if (Chksun4.Checked == true)
            {
                if (hash.ContainsKey("Sun"))
                {
                    hash.Remove("Sun");
                }
                hash.Add("Sun", 1);
            }
            else
            {
                if (hash.ContainsKey("Sun"))
                {
                    hash.Remove("Sun");
                }
                hash.Add("Sun", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl4.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chkmon4.Checked == true || Chkmon4.Checked == false)
        {
            if (Chkmon4.Checked == true)
            {
                if (hash.ContainsKey("Mon"))
                {
                    hash.Remove("Mon");
                }
                hash.Add("Mon", 1);
            }
            else
            {
                if (hash.ContainsKey("Mon"))
                {
                    hash.Remove("Mon");
                }
                hash.Add("Mon", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl4.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chktue4.Checked == true || Chktue4.Checked == false)
        {
            if (Chktue4.Checked == true)
            {
                if (hash.ContainsKey("Tue"))
                {
                    hash.Remove("Tue");
                }
                hash.Add("Tue", 1);
            }
            else
            {
                if (hash.ContainsKey("Tue"))
                {
                    hash.Remove("Tue");
                }
                hash.Add("Tue", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl4.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chkwed4.Checked == true || Chkwed4.Checked == false)
        {
            if (Chkwed4.Checked == true)
            {
                if (hash.ContainsKey("Wed"))
                {
                    hash.Remove("Wed");
                }
                hash.Add("Wed", 1);
            }
            else
            {
                if (hash.ContainsKey("Wed"))
                {
                    hash.Remove("Wed");
                }
                hash.Add("Wed", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl4.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chkthur4.Checked == true || Chkthur4.Checked == false)
        {
            if (Chkthur4.Checked == true)
            {
                if (hash.ContainsKey("Thu"))
                {
                    hash.Remove("Thu");
                }
                hash.Add("Thu", 1);
            }
            else
            {
                if (hash.ContainsKey("Thu"))
                {
                    hash.Remove("Thu");
                }
                hash.Add("Thu", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl4.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chkfri4.Checked == true || Chkfri4.Checked == false)
        {
            if (Chkfri4.Checked == true)
            {
                if (hash.ContainsKey("Fri"))
                {
                    hash.Remove("Fri");
                }
                hash.Add("Fri", 1);
            }
            else
            {
                if (hash.ContainsKey("Fri"))
                {
                    hash.Remove("Fri");
                }
                hash.Add("Fri", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl4.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chksat4.Checked == true || Chksat4.Checked == false)
        {
            if (Chksat4.Checked == true)
            {
                if (hash.ContainsKey("Sat"))
                {
                    hash.Remove("Sat");
                }
                hash.Add("Sat", 1);
            }
            else
            {
                if (hash.ContainsKey("Sat"))
                {
                    hash.Remove("Sat");
                }
                hash.Add("Sat", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl4.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");

            // The week 4 update is sent after its Saturday keys are set.
            get.GetExecuteQuery("USP_MstDepartment",hash);
        }


        // Week 5 is the last update call, and its result picks the message.
        if (Chksun5.Checked == true || Chksun5.Checked == false)
        {
            if (Chksun5.Checked == true)
            {
                if (hash.ContainsKey("Sun"))
                {
                    hash.Remove("Sun");
                }
                hash.Add("Sun", 1);
            }
            else
            {
                if (hash.ContainsKey("Sun"))
                {
                    hash.Remove("Sun");
                }
                hash.Add("Sun", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl5.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chkmon5.Checked == true || Chkmon5.Checked == false)
        {
            if (Chkmon5.Checked == true)
            {
                if (hash.ContainsKey("Mon"))
                {
                    hash.Remove("Mon");
                }
                hash.Add("Mon", 1);
            }
            else
            {
                if (hash.ContainsKey("Mon"))
                {
                    hash.Remove("Mon");
                }
                hash.Add("Mon", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl5.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chktue5.Checked == true || Chktue5.Checked == false)
        {
            if (Chktue5.Checked == true)
            {
                if (hash.ContainsKey("Tue"))
                {
                    hash.Remove("Tue");
                }
                hash.Add("Tue", 1);
            }
            else
            {
                if (hash.ContainsKey("Tue"))
                {
                    hash.Remove("Tue");
                }
                hash.Add("Tue", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl5.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chkwed5.Checked == true || Chkwed5.Checked == false)
        {
            if (Chkwed5.Checked == true)
            {
                if (hash.ContainsKey("Wed"))
                {
                    hash.Remove("Wed");
                }
                hash.Add("Wed", 1);
            }
            else
            {
                if (hash.ContainsKey("Wed"))
                {
                    hash.Remove("Wed");
                }
                hash.Add("Wed", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl5.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chkthur5.Checked == true || Chkthur5.Checked == false)
        {
            if (Chkthur5.Checked == true)
            {
                if (hash.ContainsKey("Thu"))
                {
                    hash.Remove("Thu");
                }
                hash.Add("Thu", 1);
            }
            else
            {
                if (hash.ContainsKey("Thu"))
                {
                    hash.Remove("Thu");
                }
                hash.Add("Thu", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl5.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        if (Chkfri5.Checked == true || Chkfri5.Checked == false)
        {
            if (Chkfri5.Checked == true)
            {
                if (hash.ContainsKey("Fri"))
                {
                    hash.Remove("Fri");
                }
                hash.Add("Fri", 1);
            }
            else
            {
                if (hash.ContainsKey("Fri"))
                {
                    hash.Remove("Fri");
                }
                hash.Add("Fri", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl5.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
        }

        // Saturday closes week 5. Its call below carries the final set of flags and the fifth
        // label.
        if (Chksat5.Checked == true || Chksat5.Checked == false)
        {
            if (Chksat5.Checked == true)
            {
                if (hash.ContainsKey("Sat"))
                {
                    hash.Remove("Sat");
                }
                hash.Add("Sat", 1);
            }
            else
            {
                if (hash.ContainsKey("Sat"))
                {
                    hash.Remove("Sat");
                }
                hash.Add("Sat", 0);
            }
            if (hash.ContainsKey("Week"))
            {
                hash.Remove("Week");
            }
            if (hash.ContainsKey("DeptID"))
            {
                hash.Remove("DeptID");
            }
            if (hash.ContainsKey("Identity"))
            {
                hash.Remove("Identity");
            }
            hash.Add("Week", Lbl5.Text);
            hash.Add("DeptID", ID);
            hash.Add("Identity", "Update");
            // Only the week 5 rows-affected count decides between the success and failure
            // messages. The counts for weeks 1 to 4 are ignored.
            int RowsAffected2 = get.GetExecuteQuery("USP_MstDepartment",hash);

            // For example, a count of 1 shows success. A count of 0 shows "Record Exist" even when
            // the earlier weeks' updates changed rows.
            if (RowsAffected2 > 0)
            {
                // Reset clears LblMessage, so it must run before the success text is assigned, or
                // the message would be wiped out.
                Reset();
                LblMessage.Text = "<div class='overlay1'><div id='fadeandscale' class='well'><h4>Record Updated Successfully</h4>" + "<button class='popupclose btn btn-success' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                // Reset has already set the button to "Save". This sets it again to the same
                // value.
                BtnSave.Text = "Save";
            }
            else
            {
                // On this path the form is not reset, so the code, name and boxes stay on screen.
                LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error' class='well'><h4>Record Exist !!</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
                // The button goes back to "Save" even on this path, so the next click runs the
                // insert branch with the fields still on screen.
                BtnSave.Text = "Save";
            }


            // The locals are cleared only inside the week 5 block, which always runs because its
            // condition holds for either checkbox state.
            get = null;
            hash = null;


            // Reset has already rebound the grid on success. BtnSave_Click binds it twice more
            // after Update returns.
            Gridbind();
            #endregion
        }

    }


    /// <summary>
    /// The all-weeks box for a weekday sets that day's box in all five weeks to its own state.
    /// </summary>
    protected void Chksun_CheckedChanged(object sender, EventArgs e)
    {
        // Each weekly box is set in code, so their own CheckedChanged handlers do not run and the
        // all-weeks state is taken as given.
        if (Chksun.Checked == true)
        {
            // Checking the all-weeks box checks the Sunday box of every week from 1 to 5.
            Chksun1.Checked = true;
            Chksun2.Checked = true;
            Chksun3.Checked = true;
            Chksun4.Checked = true;
            Chksun5.Checked = true;

        }
        else
        {
            Chksun1.Checked = false;
            Chksun2.Checked = false;
            Chksun3.Checked = false;
            Chksun4.Checked = false;
            Chksun5.Checked = false;
        }


    }

    /// <summary>
    /// Same rule for Monday: the all-weeks Monday box sets all five weekly Monday boxes to its own
    /// state.
    /// </summary>
    protected void Chkmon_CheckedChanged(object sender, EventArgs e)
    {
        if (Chkmon.Checked == true)
        {
            Chkmon1.Checked = true;
            Chkmon2.Checked = true;
            Chkmon3.Checked = true;
            Chkmon4.Checked = true;
            Chkmon5.Checked = true;

        }
        else
        {
            Chkmon1.Checked = false;
            Chkmon2.Checked = false;
            Chkmon3.Checked = false;
            Chkmon4.Checked = false;
            Chkmon5.Checked = false;
        }
    }

    /// <summary>
    /// Same rule for Tuesday.
    /// </summary>
    protected void Chktue_CheckedChanged(object sender, EventArgs e)
    {
        if (Chktue.Checked == true)
        {
            Chktue1.Checked = true;
            Chktue2.Checked = true;
            Chktue3.Checked = true;
            Chktue4.Checked = true;
            Chktue5.Checked = true;
        }
        else
        {
            Chktue1.Checked = false;
            Chktue2.Checked = false;
            Chktue3.Checked = false;
            Chktue4.Checked = false;
            Chktue5.Checked = false;
        }

    }

    /// <summary>
    /// Same rule for Wednesday.
    /// </summary>
    protected void Chkwed_CheckedChanged(object sender, EventArgs e)
    {
        if (Chkwed.Checked == true)
        {
            Chkwed1.Checked = true;
            Chkwed2.Checked = true;
            Chkwed3.Checked = true;
            Chkwed4.Checked = true;
            Chkwed5.Checked = true;
        }
        else
        {
            Chkwed1.Checked = false;
            Chkwed2.Checked = false;
            Chkwed3.Checked = false;
            Chkwed4.Checked = false;
            Chkwed5.Checked = false;
        }
    }

    /// <summary>
    /// Same rule for Thursday, whose boxes use the "thur" spelling in their names.
    /// </summary>
    protected void Chkthur_CheckedChanged(object sender, EventArgs e)
    {
        if (Chkthur.Checked == true)
        {
            Chkthur1.Checked = true;
            Chkthur2.Checked = true;
            Chkthur3.Checked = true;
            Chkthur4.Checked = true;
            Chkthur5.Checked = true;
        }
        else
        {
            Chkthur1.Checked = false;
            Chkthur2.Checked = false;
            Chkthur3.Checked = false;
            Chkthur4.Checked = false;
            Chkthur5.Checked = false;
        }
    }

    /// <summary>
    /// Same rule for Friday.
    /// </summary>
    protected void Chkfri_CheckedChanged(object sender, EventArgs e)
    {
        if (Chkfri.Checked == true)
        {
            Chkfri1.Checked = true;
            Chkfri2.Checked = true;
            Chkfri3.Checked = true;
            Chkfri4.Checked = true;
            Chkfri5.Checked = true;
        }
        else
        {
            Chkfri1.Checked = false;
            Chkfri2.Checked = false;
            Chkfri3.Checked = false;
            Chkfri4.Checked = false;
            Chkfri5.Checked = false;
        }
    }

    /// <summary>
    /// Same rule for Saturday.
    /// </summary>
    protected void Chksat_CheckedChanged(object sender, EventArgs e)
    {
        if (Chksat.Checked == true)
        {
            Chksat1.Checked = true;
            Chksat2.Checked = true;
            Chksat3.Checked = true;
            Chksat4.Checked = true;
            Chksat5.Checked = true;
        }
        else
        {
            Chksat1.Checked = false;
            Chksat2.Checked = false;
            Chksat3.Checked = false;
            Chksat4.Checked = false;
            Chksat5.Checked = false;
        }
    }


    /// <summary>
    /// The all-weeks Sunday box is checked only when all five weekly Sunday boxes are checked. The
    /// other M methods follow the same rule for their own day.
    /// </summary>
    private void Mchksun()
    {
        // For example, boxes 1 to 4 checked and box 5 unchecked clears the all-weeks box. Checking
        // box 5 then sets it again.
        if (Chksun1.Checked == true && Chksun2.Checked == true && Chksun3.Checked == true && Chksun4.Checked == true && Chksun5.Checked == true)
            Chksun.Checked = true;
        else
            Chksun.Checked = false;
    }

    /// <summary>
    /// Each weekly Sunday box's change handler calls the same check, so changing any one of the
    /// five updates the all-weeks box.
    /// </summary>
    protected void Chksun1_CheckedChanged(object sender, EventArgs e)
    {
        Mchksun();

    }

    protected void Chksun2_CheckedChanged(object sender, EventArgs e)
    {
        Mchksun();

    }

    protected void Chksun3_CheckedChanged(object sender, EventArgs e)
    {
        Mchksun();

    }

    protected void Chksun4_CheckedChanged(object sender, EventArgs e)
    {
        Mchksun();

    }

    protected void Chksun5_CheckedChanged(object sender, EventArgs e)
    {
        Mchksun();

    }

    /// <summary>
    /// Monday version of the same all-five test.
    /// </summary>
    private void MChkmon()
    {
        if (Chkmon1.Checked == true && Chkmon2.Checked == true && Chkmon3.Checked == true && Chkmon4.Checked == true && Chkmon5.Checked == true)
            Chkmon.Checked = true;
        else
            Chkmon.Checked = false;
    }


    protected void Chkmon1_CheckedChanged(object sender, EventArgs e)
    {
        MChkmon();
    }


    protected void Chkmon2_CheckedChanged(object sender, EventArgs e)
    {
        MChkmon();
    }


    protected void Chkmon3_CheckedChanged(object sender, EventArgs e)
    {
        MChkmon();
    }


    protected void Chkmon4_CheckedChanged(object sender, EventArgs e)
    {
        MChkmon();
    }


    protected void Chkmon5_CheckedChanged(object sender, EventArgs e)
    {
        MChkmon();
    }


    /// <summary>
    /// Tuesday version of the same all-five test.
    /// </summary>
    private void MChktue()
    {
        if (Chktue1.Checked == true && Chktue2.Checked == true && Chktue3.Checked == true && Chktue4.Checked == true && Chktue5.Checked == true)
            Chktue.Checked = true;
        else
            Chktue.Checked = false;
    }


    protected void Chktue1_CheckedChanged(object sender, EventArgs e)
    {
        MChktue();

    }


    protected void Chktue2_CheckedChanged(object sender, EventArgs e)
    {
        MChktue();

    }


    protected void Chktue3_CheckedChanged(object sender, EventArgs e)
    {
        MChktue();

    }


    protected void Chktue4_CheckedChanged(object sender, EventArgs e)
    {
        MChktue();

    }


    protected void Chktue5_CheckedChanged(object sender, EventArgs e)
    {
        MChktue();
    }


    /// <summary>
    /// Wednesday version of the same all-five test.
    /// </summary>
    private void MChkwed()
    {
        if (Chkwed1.Checked == true && Chkwed2.Checked == true && Chkwed3.Checked == true && Chkwed4.Checked == true && Chkwed5.Checked == true)
            Chkwed.Checked = true;
        else
            Chkwed.Checked = false;
    }


    protected void Chkwed1_CheckedChanged(object sender, EventArgs e)
    {
        MChkwed();

    }


    protected void Chkwed2_CheckedChanged(object sender, EventArgs e)
    {
        MChkwed();

    }


    protected void Chkwed3_CheckedChanged(object sender, EventArgs e)
    {
        MChkwed();

    }


    protected void Chkwed4_CheckedChanged(object sender, EventArgs e)
    {
        MChkwed();

    }


    protected void Chkwed5_CheckedChanged(object sender, EventArgs e)
    {
        MChkwed();
    }


    /// <summary>
    /// Thursday version of the same all-five test.
    /// </summary>
    private void MChkthur()
    {
        if (Chkthur1.Checked == true && Chkthur2.Checked == true && Chkthur3.Checked == true && Chkthur4.Checked == true && Chkthur5.Checked == true)
            Chkthur.Checked = true;
        else
            Chkthur.Checked = false;
    }


    protected void Chkthur1_CheckedChanged(object sender, EventArgs e)
    {
        MChkthur();

    }


    protected void Chkthur2_CheckedChanged(object sender, EventArgs e)
    {
        MChkthur();

    }


    protected void Chkthur3_CheckedChanged(object sender, EventArgs e)
    {
        MChkthur();

    }


    protected void Chkthur4_CheckedChanged(object sender, EventArgs e)
    {
        MChkthur();

    }


    protected void Chkthur5_CheckedChanged(object sender, EventArgs e)
    {
        MChkthur();
    }


    /// <summary>
    /// Friday version of the same all-five test.
    /// </summary>
    private void MChkfri()
    {
        if (Chkfri1.Checked == true && Chkfri2.Checked == true && Chkfri3.Checked == true && Chkfri4.Checked == true && Chkfri5.Checked == true)
            Chkfri.Checked = true;
        else
            Chkfri.Checked = false;
    }


    protected void Chkfri1_CheckedChanged(object sender, EventArgs e)
    {
        MChkfri();

    }


    protected void Chkfri2_CheckedChanged(object sender, EventArgs e)
    {
        MChkfri();

    }


    protected void Chkfri3_CheckedChanged(object sender, EventArgs e)
    {
        MChkfri();

    }


    protected void Chkfri4_CheckedChanged(object sender, EventArgs e)
    {
        MChkfri();

    }


    protected void Chkfri5_CheckedChanged(object sender, EventArgs e)
    {
        MChkfri();
    }



    /// <summary>
    /// Saturday version of the same all-five test.
    /// </summary>
    private void MChksat()
    {
        if (Chksat1.Checked == true && Chksat2.Checked == true && Chksat3.Checked == true && Chksat4.Checked == true && Chksat5.Checked == true)
            Chksat.Checked = true;
        else
            Chksat.Checked = false;
    }



    protected void Chksat1_CheckedChanged(object sender, EventArgs e)
    {
        MChksat();

    }


    protected void Chksat2_CheckedChanged(object sender, EventArgs e)
    {
        MChksat();

    }


    protected void Chksat3_CheckedChanged(object sender, EventArgs e)
    {
        MChksat();

    }


    protected void Chksat4_CheckedChanged(object sender, EventArgs e)
    {
        MChksat();

    }


    protected void Chksat5_CheckedChanged(object sender, EventArgs e)
    {
        MChksat();
    }


    protected void LblWeek_Load(object sender, EventArgs e)
    {

    }


    /// <summary>
    /// Moves back one page while the stored page number is above 1.
    /// </summary>
    protected void btnPrev_Click(object sender, ImageClickEventArgs e)
    {
        // Hides the message label so that a stale save or delete message does not show while
        // paging.
        LblMessage.Style.Add("display", "none");
        try
        {
            // Clearing the page box makes Gridbind use ViewState["PageNumber"]. Otherwise a number
            // still typed in the box would override the new page.
            txtPageNo.Text = string.Empty;

            // The page number never goes below 1.
            if (Convert.ToInt32(ViewState["PageNumber"]) > 1)
            {
                // For example, page 3 becomes 2. On page 1 nothing changes and the grid is not
                // rebound.
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) - 1;

                // The rebind keeps the current search text, because Gridbind reads TxtSearch every
                // time.
                Gridbind();
            }


        }
        catch (Exception ex)
        {
            // Any exception from the conversion or the service call is shown as the message text.
            LblMessage.Text = ex.Message;
        }
    }

    /// <summary>
    /// Moves forward one page when the test below allows it.
    /// </summary>
    protected void btnNext_Click(object sender, ImageClickEventArgs e)
    {
        LblMessage.Style.Add("display", "none");
        try
        {
            // The page box is cleared for the same reason as in btnPrev, so the stored page number
            // decides the bind.
            txtPageNo.Text = string.Empty;

            // The value tested is CountRecord divided by the current page number, not by the page
            // size. For example, 45 records on page 2 gives 22.5, which rounds up to 23, and 23 >
            // 10 moves to page 3. The page number is only raised while this quotient stays above
            // 10.
            double recordsPerPage = Convert.ToDouble(ViewState["CountRecord"]) / Convert.ToDouble(ViewState["PageNumber"]);
            double roundedRecordsPerPage = Math.Ceiling(recordsPerPage);
            if (roundedRecordsPerPage > 10)
            {
                // With 45 records: page 1 gives 45, which moves to page 2; page 2 gives 23, which
                // moves to 3; page 3 gives 15, which moves to 4; page 4 gives 11.25, rounded to
                // 12, which moves to 5; page 5 gives 9, so paging stops at 5.
                ViewState["PageNumber"] = Convert.ToInt32(ViewState["PageNumber"]) + 1;
                Gridbind();
            }
        }
        catch (Exception ex)
        {

            // A missing or non-numeric ViewState value makes Convert throw, and the text is shown
            // here.
            LblMessage.Text = ex.Message;
        }

    }

    /// <summary>
    /// Starts a new search from the first page, using the current text in TxtSearch.
    /// </summary>
    protected void BtnSearch_Click(object sender, ImageClickEventArgs e)
    {
        // The page goes back to 1, so a search started on a later page does not ask for a page the
        // filtered result may not have.
        ViewState["PageNumber"] = 1;
        // The box is cleared so Gridbind reads the page from ViewState rather than from leftover
        // typed text.
        txtPageNo.Text = string.Empty;
        Gridbind();
    }

    /// <summary>
    /// Jumps to the page typed in txtPageNo when it is within the page count worked out from
    /// CountRecord.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        // The label is made visible so the validation message or the exception text can be seen.
        LblMessage.Style.Add("display", "block");
        try
        {
            // Only blank and the exact text "0" are rejected here. Text such as "00" passes on to
            // the conversion below.
            if (txtPageNo.Text != null && txtPageNo.Text != string.Empty && txtPageNo.Text != "" && txtPageNo.Text != "0")
            {
                // This assumes 10 rows per page. For example, 45 records gives 4.5, which rounds
                // up to 5 pages, so a requested page 6 is ignored without any message.
                double pages = Convert.ToDouble(ViewState["CountRecord"]) / 10;
                double pageCount = Math.Ceiling(pages);

                // A negative entry such as "-1" passes this test, because any page count is at
                // least 0, and it is stored as the page number.
                if (pageCount >= Convert.ToInt32(txtPageNo.Text))
                {
                    // The page is stored in ViewState so that btnPrev and btnNext continue from
                    // it.
                    ViewState["PageNumber"] = Convert.ToInt32(txtPageNo.Text);
                    // txtPageNo still holds the typed number, so Gridbind reads it from the box,
                    // and it matches the value just stored.
                    Gridbind();

                    // The message is cleared only after a valid jump. An out-of-range page leaves
                    // the label as it was.
                    LblMessage.Text = String.Empty;
                }
            }
            else
            {
                // Blank and "0" are rejected here. Text that is not a number makes Convert.ToInt32
                // throw, and the catch block shows the exception text.
                LblMessage.Text = "<div class='overlay1'><div id='fadeandscale_Error1' class='well'><h4>Can't go by Zero(0) or blank text.</h4>" + "<button class='popupclose btn btn-danger' data-dismiss='alert' aria-label='close' runat='server'>Close</a></div></div>";
            }
        }
        catch (Exception ex)
        {

            // A non-numeric entry such as "abc" makes Convert.ToInt32 throw a FormatException, and
            // its message is shown here.
            LblMessage.Text = ex.Message;
        }
    }


}
