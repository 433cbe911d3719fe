/*
 * Serves a timetable allocation page: on first load it fills a teacher dropdown and two pairs of
 * class and section dropdowns, and after that the browser calls the static page methods to read
 * and change a teacher's weekly grid. Every data access goes through SmsServicesClient to one
 * stored procedure, USP_TTCustomAllocation. An "Identity" entry in the parameter Hashtable selects
 * which branch of that procedure runs. The page methods share no state: each builds its own client
 * and Hashtable, reads result tables by position, and returns model lists or object arrays that
 * the client reads by index. Grid cells travel as "Day-Period" strings, both in the keys returned
 * and in the DayPeriods argument parsed back in.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections;
using WebService;
public partial class TimeTable_CustomAllocation : System.Web.UI.Page
{
    static object[] twotable;
    static string mgs;
    static string statusRemainingPeriod;

    protected void Page_Load(object sender, EventArgs e)
    {
        
        // Binding only on the first request keeps the user's dropdown selections across postbacks,
        // because rebinding would reset them to the first item.
        if (!IsPostBack)
        {
            BindTeacher();
            DwnClassPlusSection();

        }
    }
    /// <summary>
    /// Fills both class dropdowns from result table 0 and both section dropdowns from table 1, so
    /// each pair offers the same choices. The procedure must return classes before sections, or the
    /// text and value fields will not be found.
    /// </summary>
    private void DwnClassPlusSection()
    {
        SmsServicesClient objsms = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataSet ds = new DataSet();
        ht.Add("Identity", "DwnClassPlusSection");
        ds = objsms.GetDataset("USP_TTCustomAllocation", ht);

        DwnClass1.DataSource = ds.Tables[0];
        DwnClass1.DataTextField = "ClassCode";
        DwnClass1.DataValueField = "ID";
        DwnClass1.DataBind();

        DwnClass2.DataSource = ds.Tables[0];
        DwnClass2.DataTextField = "ClassCode";
        DwnClass2.DataValueField = "ID";
        DwnClass2.DataBind();


        DwnSection1.DataSource = ds.Tables[1];
        DwnSection1.DataTextField = "Section";
        DwnSection1.DataValueField = "ID";
        DwnSection1.DataBind();


        DwnSection2.DataSource = ds.Tables[1];
        DwnSection2.DataTextField = "Section";
        DwnSection2.DataValueField = "ID";
        DwnSection2.DataBind();

    }


    /// <summary>
    /// One row of a teacher's subject distribution as the procedure returns it. periodAllotted and
    /// RemainingPeriod are copied as delivered and are not computed here.
    /// </summary>
    public class TeacherDistriutionModel
    {
        public int Slno { get; set; }
        public int ID { get; set; }
        public int TeacherID { get; set; }
        public string GroupID { get; set; }
        public string subcode { get; set; }
        public int Period { get; set; }
        public string PTeachers { get; set; }
        public string PTIDS { get; set; }
        public int periodAllotted { get; set; }
        public int RemainingPeriod { get; set; }
    }

    /// <summary>
    /// One period row of a weekly grid, with one string per weekday cell. The readers in this class
    /// leave TeacherID at its default of 0.
    /// </summary>
    public class ClassModel
    {
        public int ID { get; set; }
        public int TeacherID { get; set; }
        public string Period { get; set; }
        public string Mon { get; set; }
        public string Tue { get; set; }
        public string Wed { get; set; }
        public string Thu { get; set; }
        public string Fri { get; set; }
        public string Sat { get; set; }
        public string Sun { get; set; }
    }


    /// <summary>
    /// Returns a six-slot array: [0] per-period Hashtables keyed "Day-Period", [1] distribution
    /// rows, [2] class count text, [3] total workload, [4] the PTeachers summary and [5] the
    /// TotalDistribution summary. Result tables are read by position 0 to 5, so the procedure's
    /// table order is what the client depends on.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static object[] JsoncallTeacherDistribution(string TeacherID, string TeacherType)
    {

        SmsServicesClient objsms = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataSet ds = new DataSet();
        ht.Add("TeacherID", TeacherID);
        ht.Add("DistributionType", TeacherType);
        ht.Add("Identity", "callTeacherDistribution");
        ds = objsms.GetDataset("USP_TTCustomAllocation", ht);

        Hashtable vals;
        List<Hashtable> li = new List<Hashtable>();
        // Each grid row becomes its own Hashtable of seven cells. For a row with Period 3 the keys
        // run "Mon-3" through "Sun-3". Cell values are stored as read, without conversion to
        // string.
        foreach (DataRow item in ds.Tables[0].Rows)
        {

            vals = new Hashtable();
            vals.Add("Mon-" + item["Period"], item["Mon"]);
            vals.Add("Tue-" + item["Period"], item["Tue"]);
            vals.Add("Wed-" + item["Period"], item["Wed"]);
            vals.Add("Thu-" + item["Period"], item["Thu"]);
            vals.Add("Fri-" + item["Period"], item["Fri"]);
            vals.Add("Sat-" + item["Period"], item["Sat"]);
            vals.Add("Sun-" + item["Period"], item["Sun"]);
            li.Add(vals);
        }
        List<TeacherDistriutionModel> Taecherdists = new List<TeacherDistriutionModel>();
        foreach (DataRow item in ds.Tables[1].Rows)
        {
            TeacherDistriutionModel distributionModel = new TeacherDistriutionModel();
            distributionModel.Slno = Convert.ToInt32(item["Slno"]);
            distributionModel.ID = Convert.ToInt32(item["ID"]);
            distributionModel.TeacherID = Convert.ToInt32(item["TeacherID"]);
            distributionModel.GroupID = item["GroupID"].ToString();
            distributionModel.subcode = item["subcode"].ToString();
            distributionModel.Period = Convert.ToInt32(item["Period"]);
            distributionModel.PTeachers = item["PTeachers"].ToString();
            distributionModel.PTIDS = item["PTIDS"].ToString();
            distributionModel.periodAllotted = Convert.ToInt32(item["periodAllotted"]);
            distributionModel.RemainingPeriod = Convert.ToInt32(item["RemainingPeriod"]);
            Taecherdists.Add(distributionModel);
        }


        // For this table and the next three, the loop keeps only the last row's value, and an
        // empty table leaves the starting "" or 0.
        string Noofclass = "";
        foreach (DataRow item in ds.Tables[2].Rows)
        {
            Noofclass = item["NOCLASS"].ToString();
        }
        int TotalWorkLoad = 0;
        foreach (DataRow item in ds.Tables[3].Rows)
        {
            TotalWorkLoad = Convert.ToInt32(item["TotalWorkLoad"]);
        }
        string TotalRemaining = "";
        foreach (DataRow item in ds.Tables[4].Rows)
        {
            TotalRemaining = Convert.ToString(item["PTeachers"]);
        }

            string totaldistribution = "";
            foreach (DataRow item in ds.Tables[5].Rows)
            {
                totaldistribution = Convert.ToString(item["TotalDistribution"]);
            }


        object[] obj = new object[6];
            obj[0] = li;
            obj[1] = Taecherdists;
            obj[2] = Noofclass;
            obj[3] = TotalWorkLoad;
            obj[4] = TotalRemaining;
        obj[5] = totaldistribution;
        return obj;
    }


    /// <summary>
    /// Loads the distribution for one ID into ViewState["dt"], which carries the table in the
    /// page's view state across postbacks.
    /// </summary>
    private void BindTeacherDist(int ID)
    {
        SmsServicesClient objsms = new SmsServicesClient();
        Hashtable htacc = new Hashtable();
        DataTable dtacc = new DataTable();
        htacc.Add("Identity", "BindTeacherDist");
        htacc.Add("ID", ID);
        dtacc = objsms.GetTable("USP_TTCustomAllocation", htacc);
        ViewState["dt"] = dtacc;
        int count = dtacc.Rows.Count;
    }

    /// <summary>
    /// Binds the teacher dropdown with a "-select-" row inserted at position 0 with ID 0, so an
    /// untouched dropdown posts value 0. The row is added after DataSource is assigned, but it
    /// still shows, because DataBind reads the table only when it is called.
    /// </summary>
    private void BindTeacher()
    {
        SmsServicesClient objsms = new SmsServicesClient();
        Hashtable htacc = new Hashtable();
        DataTable dtacc = new DataTable();
        htacc.Add("Identity", "BindTeacher");
        dtacc = objsms.GetTable("USP_TTCustomAllocation", htacc);
        DwnTeacher.DataSource = dtacc;
        DataRow dr = dtacc.NewRow();
        dr["TeacherCode"] = "-select-";
        dr["ID"] = 0;
        dtacc.Rows.InsertAt(dr, 0);
        DwnTeacher.DataTextField = "TeacherCode";
        DwnTeacher.DataValueField = "ID";
        DwnTeacher.DataBind();
    }

    /// <summary>
    /// Handles placing subject group GID on a grid cell. DayPeriods is split on '-', so "Tue-4"
    /// gives Day "Tue" and Period "4". Teacher types "I" and "IP" use the OnDropSubject branch and
    /// every other type uses OnDropSubjectCombined. The array order differs from
    /// JsoncallTeacherDistribution: [0] status, [1] grid rows, [2] distribution rows, [3]
    /// remaining-period flag, [4] workload, [5] total distribution.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static object[] CallJsons(string TeacherID, string TeacherType, string GID, string DayPeriods)
    {
        object[] obj = new object[6];

        string roMsg = DayPeriods;
        string[] s = roMsg.Split('-');
        string Day = s[0];//You will get 1st value     
        string Period = s[1];

        if (s.Length > 0)
        {
            SmsServicesClient objsms = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();
            if (TeacherType == "I" || TeacherType == "IP")
            {
                ht.Add("Identity", "OnDropSubject");
            }
            else
            {
                ht.Add("Identity", "OnDropSubjectCombined");
            }
            ht.Add("TeacherID", TeacherID);
            ht.Add("DistributionType", TeacherType);
            ht.Add("Day", Day);
            ht.Add("Period", Period);
            ht.Add("GroupID", GID);
            ds = objsms.GetDataset("USP_TTCustomAllocation", ht);
            // This local hides the static mgs field, so the field is not written here.
            string mgs;
            // Any row in result table 0 is reported as "DuplicateRecord", and an empty table gives
            // "Sucess". The client has to compare against these exact spellings.
            if (ds.Tables[0].Rows.Count > 0)
            {
                mgs = "DuplicateRecord";
            }
            else
            {
                mgs = "Sucess";
            }
            List<TeacherDistriutionModel> Taecherdists = new List<TeacherDistriutionModel>();
            foreach (DataRow item in ds.Tables[1].Rows)
            {
                TeacherDistriutionModel distributionModel = new TeacherDistriutionModel();
                distributionModel.Slno = Convert.ToInt32(item["Slno"]);
                distributionModel.ID = Convert.ToInt32(item["ID"]);
                distributionModel.TeacherID = Convert.ToInt32(item["TeacherID"]);
                distributionModel.GroupID = item["GroupID"].ToString();
                distributionModel.subcode = item["subcode"].ToString();
                distributionModel.Period = Convert.ToInt32(item["Period"]);
                distributionModel.PTeachers = item["PTeachers"].ToString();
                distributionModel.PTIDS = item["PTIDS"].ToString();
                distributionModel.periodAllotted = Convert.ToInt32(item["periodAllotted"]);
                distributionModel.RemainingPeriod = Convert.ToInt32(item["RemainingPeriod"]);
                Taecherdists.Add(distributionModel);
            }

            // Unlike JsoncallTeacherDistribution, grid rows here come back as ClassModel objects
            // with every cell converted to string, so a DBNull cell becomes "".
            List<ClassModel> li = new List<ClassModel>();
            foreach (DataRow item in ds.Tables[2].Rows)
            {
                ClassModel vals = new ClassModel();
                vals.ID = Convert.ToInt32(item["ID"]);
                vals.Period = item["Period"].ToString();
                vals.Mon = item["Mon"].ToString();
                vals.Tue = item["Tue"].ToString();
                vals.Wed = item["Wed"].ToString();
                vals.Thu = item["Thu"].ToString();
                vals.Fri = item["Fri"].ToString();
                vals.Sat = item["Sat"].ToString();
                vals.Sun = item["Sun"].ToString();
                li.Add(vals);
            }



            // This local hides the static field of the same name. Only the last row of table 3
            // decides the flag: a RemainingPeriod of 0 or below gives "NoPeriod", and any value
            // above 0 gives "HavePeriod". An empty table leaves the value null.
            string statusRemainingPeriod = null;
            foreach (DataRow item in ds.Tables[3].Rows)
            {
                int RemainingPeriod = Convert.ToInt32(item["RemainingPeriod"]);
                if (RemainingPeriod <= 0)
                {
                    statusRemainingPeriod = "NoPeriod";
                }
                else
                {
                    statusRemainingPeriod = "HavePeriod";
                }
            }
            int TotalWorkLoad = 0;
            foreach (DataRow item in ds.Tables[4].Rows)
            {
                TotalWorkLoad = Convert.ToInt32(item["TotalWorkLoad"]);
            }
            string TotalRemaining = "";
            foreach (DataRow item in ds.Tables[5].Rows)
            {
                // Slot [5] carries the TotalDistribution column, the same column that fills slot
                // [5] in JsoncallTeacherDistribution.
                TotalRemaining = Convert.ToString(item["TotalDistribution"]);
            }

            obj[0] = mgs;
            obj[1] = li;
            obj[2] = Taecherdists;
            obj[3] = statusRemainingPeriod;
            obj[4] = TotalWorkLoad;
            obj[5] = TotalRemaining;
        }
        return obj;
    }

    /// <summary>
    /// Sends a menu action for one "Day-Period" cell to the MenuAction or MenuActionCombined
    /// branch, chosen by teacher type the same way as in CallJsons. The result set is not read, so
    /// the returned string is fixed whatever the procedure does.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string MenuAction(string TeacherID, string TeacherType, string DayPeriods, string MenuAction)
    {
        string roMsg = DayPeriods;
        string[] s = roMsg.Split('-');
        string Day = s[0];//You will get 1st value     
        string Period = s[1];


        if (s.Length > 0)
        {
            SmsServicesClient objsms = new SmsServicesClient();
            Hashtable ht = new Hashtable();
            DataSet ds = new DataSet();
            if (TeacherType == "I" || TeacherType == "IP")
            {
                ht.Add("Identity", "MenuAction");
            }
            else
            {
                ht.Add("Identity", "MenuActionCombined");
            }

            ht.Add("TeacherID", TeacherID);
            ht.Add("DistributionType", TeacherType);
            ht.Add("Day", Day);
            ht.Add("Period", Period);
            ht.Add("MenuAction", MenuAction);
            ds = objsms.GetDataset("USP_TTCustomAllocation", ht);
        }
        return "Jordan Sucess";
    }

    /// <summary>
    /// Returns the grid rows for one subject group from result table 0 only, with each cell
    /// converted to string so that DBNull becomes "".
    /// </summary>
    [System.Web.Services.WebMethod]
    public static List<ClassModel> ClickSubject(string GID)
    {
        List<ClassModel> li = new List<ClassModel>();

        SmsServicesClient objsms = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataSet ds = new DataSet();
        ht.Add("Identity", "ClickSubject");
        ht.Add("GroupID", GID);
        ds = objsms.GetDataset("USP_TTCustomAllocation", ht);

        foreach (DataRow item in ds.Tables[0].Rows)
        {
            ClassModel vals = new ClassModel();
            vals.ID = Convert.ToInt32(item["ID"]);
            vals.Period = item["Period"].ToString();
            vals.Mon = item["Mon"].ToString();
            vals.Tue = item["Tue"].ToString();
            vals.Wed = item["Wed"].ToString();
            vals.Thu = item["Thu"].ToString();
            vals.Fri = item["Fri"].ToString();
            vals.Sat = item["Sat"].ToString();
            vals.Sun = item["Sun"].ToString();
            li.Add(vals);
        }

        return li;
    }


    protected void btnGo2_Click(object sender, EventArgs e)
    {
    }
    private void ClassBind(int ClassID, int SectionID)
    {
        SmsServicesClient objsms = new SmsServicesClient();
        Hashtable htacc = new Hashtable();
        DataTable dtacc = new DataTable();
        htacc.Add("Identity", "ClassBind");
        htacc.Add("ClassID", ClassID);
        htacc.Add("SectionID", SectionID);

        dtacc = objsms.GetTable("USP_TTCustomAllocation", htacc);
    }


    /// <summary>
    /// Calls the same ClassBind branch as ClassBind, but through GetDataset, and returns table 0 as
    /// ClassModel rows in the same shape as ClickSubject's result.
    /// </summary>
    [System.Web.Services.WebMethod]
    public static List<ClassModel> ClassChange(int ClassID, int SectionID)
    {
        List<ClassModel> li = new List<ClassModel>();

        SmsServicesClient objsms = new SmsServicesClient();
        Hashtable ht = new Hashtable();
        DataSet ds = new DataSet();
        ht.Add("Identity", "ClassBind");
        ht.Add("ClassID", ClassID);
        ht.Add("SectionID", SectionID);
        ds = objsms.GetDataset("USP_TTCustomAllocation", ht);

        foreach (DataRow item in ds.Tables[0].Rows)
        {
            ClassModel vals = new ClassModel();
            vals.ID = Convert.ToInt32(item["ID"]);
            vals.Period = item["Period"].ToString();
            vals.Mon = item["Mon"].ToString();
            vals.Tue = item["Tue"].ToString();
            vals.Wed = item["Wed"].ToString();
            vals.Thu = item["Thu"].ToString();
            vals.Fri = item["Fri"].ToString();
            vals.Sat = item["Sat"].ToString();
            vals.Sun = item["Sun"].ToString();
            li.Add(vals);
        }

        return li;
    }
}
