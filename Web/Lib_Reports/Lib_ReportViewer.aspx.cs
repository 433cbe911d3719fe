/*
 * Renders one library report as a PDF directly into the response, choosing the report by the value
 * query parameter that the wizard sets. Each branch loads its .rpt file and sends an Identity plus
 * filters from the query string and session to USP_libReports through GetDataset. It then renames
 * the returned tables by position to the names the report expects, binds them and exports. The
 * table order returned by the procedure must match this renaming; if fewer tables come back, the
 * index lookup throws. An unknown or missing value writes nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CrystalDecisions.CrystalReports.Engine;
using System.Collections;
using System.Data;
using CrystalDecisions.Shared;


public partial class Lib_Reports_Lib_ReportViewer : System.Web.UI.Page
{
   
    /// <summary>
    /// All filters are read up front, and any a report does not use stay null. Request.QueryString
    /// ignores key case, so Typeid matches the TypeId the wizard sends, and Value matches value.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        string fromD = Request.QueryString["fromD"];
        string ToD = Request.QueryString["ToD"];
        string Typeid = Request.QueryString["Typeid"];
        string SubjectId = Request.QueryString["SubjectId"];
        string Status = Request.QueryString["Status"];

        // ClassID and SectionID arrive as comma-separated lists such as 3,9, or as empty text when
        // nothing was checked. They are passed on as single strings.
        string ClassID = Request.QueryString["ClassID"];
        string SectionID = Request.QueryString["SectionID"];
        string BranchID = Request.QueryString["BranchID"];

        // The student issue report filters by dates, class list, section list, branch and the
        // session's FY.
        if (Request.QueryString["Value"] == "RptBookIssuedStud")
        {


            using ReportDocument crystalReport = new ReportDocument();
            // The using declaration disposes the report when this block ends, which is after the
            // export.
            crystalReport.Load(Server.MapPath("~/Lib_Reports/BookIssued/BookIssuedStud.rpt"));
            WebService.SmsServicesClient Client = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataSet DS = new DataSet();
            HT.Add("Identity", "RptBookIssuedStud");
            HT.Add("fromD", fromD);
            HT.Add("ToD", ToD);
            HT.Add("ClassID", ClassID);
            HT.Add("SectionID", SectionID);
            HT.Add("BranchID", BranchID);
            HT.Add("FY", Session["FY"]);

            DS = Client.GetDataset("USP_libReports", HT);

            // The procedure returns at least seven tables in a fixed order. Each one is renamed so
            // that SetDataSource can match it by name to a table in the report.
            DS.Tables[0].TableName = "PELDERIX_libTblBookIssue";
            DS.Tables[1].TableName = "PELDERIX_libMstBook";
            DS.Tables[2].TableName = "PELDERIX_libMstMasters";
            DS.Tables[3].TableName = "PELDERIX_tblAdmission";
            DS.Tables[4].TableName = "PELDERIX_tblAdmissionSessionDetails";
            DS.Tables[5].TableName = "PELDERIX_mstClass";
            DS.Tables[6].TableName = "Section";
            
            crystalReport.SetDataSource(DS);
            // The report's start-date parameter is named fromDs, while the query key is fromD.
            // Both dates reach the report as the wizard's dd/MM/yyyy text.
            crystalReport.SetParameterValue("fromDs", fromD);
            crystalReport.SetParameterValue("ToD", ToD);

            // Writes the PDF into Response inline, because false means not as an attachment, and
            // uses the last argument as the file name.
            crystalReport.ExportToHttpResponse(ExportFormatType.PortableDocFormat, Response, false, "RptBookIssuedStud");

            Client = null;
            HT = null;
            DS = null;

        }
        else if (Request.QueryString["Value"] == "LibRptBookIssuedEmp")
        {


            using ReportDocument crystalReport = new ReportDocument();
            // The employee issue report sends only the date range, so the class, section and
            // branch values from the query string are not used here.
            crystalReport.Load(Server.MapPath("~/Lib_Reports/BookIssued/BookIssuedEmp.rpt"));
            WebService.SmsServicesClient Client = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataSet DS = new DataSet();
            HT.Add("Identity", "RptBookIssuedEmp");
            HT.Add("fromD", fromD);
            HT.Add("ToD", ToD);

            DS = Client.GetDataset("USP_libReports", HT);

            DS.Tables[0].TableName = "PELDERIX_libTblBookIssue";
            DS.Tables[1].TableName = "PELDERIX_libMstBook";
            DS.Tables[2].TableName = "PELDERIX_libMstMasters";
            // Four tables are renamed here, and the fourth is the employee table instead of the
            // admission tables.
            DS.Tables[3].TableName = "PELDERIX_mstEmployee";

           
            crystalReport.SetDataSource(DS);
            crystalReport.SetParameterValue("fromDs", fromD);
            crystalReport.SetParameterValue("ToD", ToD);
            crystalReport.ExportToHttpResponse(ExportFormatType.PortableDocFormat, Response, false, "RptBookIssuedEmp");
            Client = null;
            HT = null;
            DS = null;

        }
        else if (Request.QueryString["Value"] == "LibRptBookReturned")
        {
            // Unlike the two branches above, this one catches failures and writes the exception
            // message into the response as a browser alert.
            try
            {
                using ReportDocument crystalReport = new ReportDocument();
                crystalReport.Load(Server.MapPath("~/Lib_Reports/BookIssued/BookIssuedReturned.rpt"));
                WebService.SmsServicesClient Client = new WebService.SmsServicesClient();
                Hashtable HT = new Hashtable();
                DataSet DS = new DataSet();
                // The returned-books report filters by dates, FY, classes and sections, but not by
                // branch.
                HT.Add("Identity", "RptBookReturned");
                HT.Add("fromD", fromD);
                HT.Add("ToD", ToD);
                HT.Add("FY", Session["FY"]);
                HT.Add("ClassID", ClassID);
                HT.Add("SectionID", SectionID);
          
                DS = Client.GetDataset("USP_libReports", HT);

                DS.Tables[0].TableName = "PELDERIX_libTblBookIssue";
                DS.Tables[1].TableName = "PELDERIX_libMstBook";
                DS.Tables[2].TableName = "PELDERIX_libMstMasters";
                DS.Tables[3].TableName = "PELDERIX_tblAdmission";
                DS.Tables[4].TableName = "PELDERIX_tblAdmissionSessionDetails";
                DS.Tables[5].TableName = "PELDERIX_mstClass";
                DS.Tables[6].TableName = "Section";

                crystalReport.SetDataSource(DS);
                crystalReport.SetParameterValue("fromDs", fromD);
                crystalReport.SetParameterValue("ToD", ToD);
                crystalReport.ExportToHttpResponse(ExportFormatType.PortableDocFormat, Response, false, "RptBookReturned");
                Client = null;
                HT = null;
                DS = null;
            }
            catch(Exception ae)
            {
                Response.Write("<script>alert('" + ae.Message + "');</script>");
               
            }
        }

       
        else if (Request.QueryString["Value"] == "ItemList")
        {


            using ReportDocument crystalReport = new ReportDocument();
            // The item list uses only type, subject and status, renames six tables, and sets no
            // report parameters.
            crystalReport.Load(Server.MapPath("~/Lib_Reports/BookIssued/ItemList.rpt"));
            WebService.SmsServicesClient Client = new WebService.SmsServicesClient();
            Hashtable HT = new Hashtable();
            DataSet DS = new DataSet();
            HT.Add("Identity", "ItemList");
            HT.Add("TypeId", Typeid);
            HT.Add("SubjectID", SubjectId);
            HT.Add("Status", Status);
            DS = Client.GetDataset("USP_libReports", HT);

            DS.Tables[0].TableName = "PELDERIX_libMstBook";
            DS.Tables[1].TableName = "Pelderix_libTitle";
            DS.Tables[2].TableName = "Pelderix_libPublisher";
            DS.Tables[3].TableName = "Pelderix_libCategory";
            DS.Tables[4].TableName = "Pelderix_libAuthor";
            DS.Tables[5].TableName = "Pelderix_libItemType";

            crystalReport.SetDataSource(DS);
            crystalReport.ExportToHttpResponse(ExportFormatType.PortableDocFormat, Response, false, "RptBookIssuedEmp");
            Client = null;
            HT = null;
            DS = null;

        }
        else if (Request.QueryString["value"] == "DueAdvance")
        {
            try
            {
                using ReportDocument crystalReport = new ReportDocument();
                crystalReport.Load(Server.MapPath("~/Lib_Reports/BookIssued/DueAdvance.rpt"));
                WebService.SmsServicesClient Client = new WebService.SmsServicesClient();
                Hashtable HT = new Hashtable();
                DataSet DS = new DataSet();
                // The due-advance report renames eight tables, and their order differs from the
                // issue reports: the due-advance table comes first and the issue table comes last.
                HT.Add("Identity", "LibDueAdvanceList");
                HT.Add("fromD", fromD);
                HT.Add("ToD", ToD);
                HT.Add("Fy", Session["Fy"]);
                HT.Add("ClassID", ClassID);
                HT.Add("SectionID", SectionID);

                DS = Client.GetDataset("USP_libReports", HT);

                DS.Tables[0].TableName = "PELDERIX_tbllibDueAdvance";
                DS.Tables[1].TableName = "PELDERIX_tblAdmission";
                DS.Tables[2].TableName = "PELDERIX_libMstBook";
                DS.Tables[3].TableName = "PELDERIX_libMstMasters";
                DS.Tables[4].TableName = "PELDERIX_tblAdmissionSessionDetails";
                DS.Tables[5].TableName = "PELDERIX_mstClass";
                DS.Tables[6].TableName = "Section";
                DS.Tables[7].TableName = "Pelderix_libtblBookIssue";

              


                

                crystalReport.SetDataSource(DS);
                crystalReport.ExportToHttpResponse(ExportFormatType.PortableDocFormat, Response, false, "DueAdvance");
                Client = null;
                HT = null;
                DS = null;
            }
            catch (Exception ae)
            {
                // As in the returned-books branch, a failure becomes an alert that shows the
                // exception message.
                Response.Write("<script>alert('" + ae.Message + "');</script>");

            }
        }
        else if (Request.QueryString["value"] == "EmpBookReturned")
        {
            try
            {
                using ReportDocument crystalReport = new ReportDocument();
                crystalReport.Load(Server.MapPath("~/Lib_Reports/BookIssued/EmpBookReturned.rpt"));
                WebService.SmsServicesClient Client = new WebService.SmsServicesClient();
                Hashtable HT = new Hashtable();
                DataSet DS = new DataSet();
                // The employee returned-books report sends the dates and FY, renames four tables
                // and sets no report parameters.
                HT.Add("Identity", "EmpBookReturned");
                HT.Add("fromD", fromD);
                HT.Add("ToD", ToD);
                HT.Add("Fy", Session["Fy"]);
              
                DS = Client.GetDataset("USP_libReports", HT);

                DS.Tables[0].TableName = "PELDERIX_libTblBookIssue";
                DS.Tables[1].TableName = "PELDERIX_libMstBook";
                DS.Tables[2].TableName = "PELDERIX_mstEmployee";
                DS.Tables[3].TableName = "PELDERIX_libMstMasters";
               
                crystalReport.SetDataSource(DS);
                crystalReport.ExportToHttpResponse(ExportFormatType.PortableDocFormat, Response, false, "EmpBookReturned");
                Client = null;
                HT = null;
                DS = null;
            }
            catch (Exception ae)
            {
                Response.Write("<script>alert('" + ae.Message + "');</script>");

            }
        }
        

    }
    
    
}
