/*
 * Lists rows from the MySQL stored procedure spGetAllEmployee in a grid on first load. On upload,
 * it saves the posted Excel workbook under the configured media folder, reads its
 * TransactionSoleLog sheet through the ACE OLE DB provider and bulk-copies the rows into a MySQL
 * table. Both the grid and the copy use the same myConnectionString entry, and the upload's
 * outcome is reported in lblMessage.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MySqlConnector;
using System.Configuration;
using System.Data.OleDb;
using System.Data;
using System.Data.Common;
using System.IO;


public partial class Fees_OnlineFExcelExport : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Binds only on the first request, not on postbacks such as the upload click.
        if (!IsPostBack)
        {
            this.BindGridview();
        }
    }
    private void BindGridview()
    {
        string constr = ConfigurationManager.ConnectionStrings["myConnectionString"].ConnectionString;
        using (MySqlConnection con = new MySqlConnection(constr))
        {
            MySqlCommand cmd = new MySqlCommand("spGetAllEmployee", con);
            cmd.CommandType = CommandType.StoredProcedure;
            con.Open();
            // The grid is bound straight from the open reader, so DataBind has to run before the
            // using block closes the connection.
            GridView1.DataSource = cmd.ExecuteReader();
            GridView1.DataBind();
        }
    }
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        if (FileUpload1.PostedFile != null)
        {
            try
            {
                string baseFolder = Server.MapPath(ConfigurationManager.AppSettings["MediaFolder"]);
                string fileName = Path.GetFileName(FileUpload1.FileName);
                // The name is stripped of any directory part, and the combined full path must
                // still start with the media folder. An empty name, or a path that resolves
                // outside that folder, is rejected before anything is written.
                string path = Path.GetFullPath(Path.Combine(baseFolder, fileName));
                if (string.IsNullOrEmpty(fileName) || !path.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                {
                    lblMessage.Text = "Invalid file name";
                    lblMessage.ForeColor = System.Drawing.Color.Red;
                    return;
                }
                FileUpload1.SaveAs(path);
                string excelConnectionString = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=Excel 8.0", path);
                using (OleDbConnection con = new OleDbConnection(excelConnectionString))
                {
                    // Every column of the TransactionSoleLog sheet is selected and streamed from
                    // this reader into the bulk copy below.
                    OleDbCommand cmd = new OleDbCommand("select * from [TransactionSoleLog$]", con);
                    con.Open();
                    DbDataReader dr = cmd.ExecuteReader();

                    string consString = ConfigurationManager.ConnectionStrings["myConnectionString"].ConnectionString;
                    MySqlBulkCopy sqlBulkCopy = new MySqlBulkCopy(new MySqlConnection(consString));
                    sqlBulkCopy.DestinationTableName = "pelderix_tblonlinefees";

                    sqlBulkCopy.WriteToServer(dr);

                    lblMessage.Text = "Your file uploaded successfully";
                    lblMessage.ForeColor = System.Drawing.Color.Green;
                }
            }

            catch (Exception ex)
            {
                // Any failure while saving, reading or copying shows its message in red instead of
                // the success text.
                lblMessage.Text = ex.Message;
                lblMessage.ForeColor = System.Drawing.Color.Red;
            }

        }
    }
}
