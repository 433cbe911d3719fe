/*
 * Fetches book title rows from a stored procedure through the service client and returns them to
 * page script as ID and name pairs via a session-enabled static web method.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebService;
using System.Data;
using System.Collections;
using System.Web.Services;

public partial class Library_NewF : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
	}

	[WebMethod(EnableSession = true)]
	// To Bind DropDown
	public static List<BookTitle> BindDatatoDropdown()
	{
		List<BookTitle> onclient = new List<BookTitle>();
		SmsServicesClient serviceDDl = new SmsServicesClient();
		DataTable dtddl = new DataTable();
		Hashtable htddl = new Hashtable();
		// These two keys tell the procedure which lookup to run.
		htddl.Add("Identity", "mstDDLBind");
		htddl.Add("TableName", "Title");
		dtddl = serviceDDl.GetTable("USP_libMstDDLBinds", htddl);
		// With no rows, the caller gets an empty list rather than null.
		if(dtddl.Rows.Count > 0)
		{
			BookTitle onclient1;
			foreach (DataRow dr in dtddl.Rows)
			{
				onclient1 = new BookTitle();
				// A non-numeric ID value makes this conversion throw.
				onclient1.ID = Convert.ToInt32(dr["ID"].ToString());
				onclient1.FullName = dr["FullName"].ToString();
				onclient.Add(onclient1);
			}
		}
		return onclient;
	}

	public class BookTitle
	{
		public int ID { get; set; }
		public string FullName { get; set; }
	}
}
