/*
 * Imports the transaction sheet of an uploaded Excel workbook into a database table. Button1_Click
 * saves the upload to the temp folder and passes the path to InsertExcelRecords. That method opens
 * the workbook through ExcelConn and reads one named sheet into a DataTable. It then calls
 * connection() to build the database connection from the "SqlCom" configured string and
 * bulk-copies the rows through explicit column mappings. The fields Econ, con and Query are shared
 * between the helpers, so each helper must run before the step that uses what it assigns.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.OleDb;
using System.Data.SqlClient;
using MySqlConnector;
using System.Data;
using System.Configuration;
using System.IO;

public partial class Fees_OnlineFees : System.Web.UI.Page
{
    //Adding the Excel Connection
    OleDbConnection Econ;
    /// <summary>
    /// Assigned by connection(); InsertExcelRecords opens it only around the bulk write.
    /// </summary>
    MySqlConnection con;
    /// <summary>
    /// Query holds the sheet SELECT built in InsertExcelRecords; sqlconn holds the configured
    /// connection string read by connection().
    /// </summary>
    string constr, Query, sqlconn;
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Only assigns Econ and does not open it. The path is placed into the provider string as is,
    /// and "Excel 8.0" selects the older binary workbook format.
    /// </summary>
    private void ExcelConn(string FilePath)
    {
        string constr = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=Excel 8.0", FilePath);
        Econ = new OleDbConnection(constr);

    }

    /// <summary>
    /// Reads the "SqlCom" entry from the config file's connection strings and stores a new,
    /// unopened connection in con.
    /// </summary>
    private void connection()
    {
        sqlconn = ConfigurationManager.ConnectionStrings["SqlCom"].ConnectionString;
        con = new MySqlConnection(sqlconn);
    }

    /// <summary>
    /// Runs as one synchronous pass: read the whole sheet into memory, then push every row in a
    /// single WriteToServer call.
    /// </summary>
    private void InsertExcelRecords(string FilePath)
    {


        ExcelConn(FilePath);

        // The bracketed names must match the sheet's first-row headers exactly, including
        // punctuation such as "AuthNo." and "GST(18%)". A header missing from the sheet makes the
        // read fail.
        Query = string.Format("Select [MerchantName],[MerchantID],[ClientCode],[AtomTxnID],[MerchantTxnID],[Amount],[Currency],[TxnDate],[Product],[TxnType],[BankName],[TxnStatus],[ReconStatus],[BankRefNo],[AuthNo.],[CustomerAcc.No.],[IFSCCode],[SettlementDate],[MerchantType],[Discriminator],[EMIBank],[CardIssuingBank],[EMITenure],[Udf1],[Udf2],[Udf3],[Udf4],[Udf9],[CardNumber],[EMIStatus],[EMIReason],[EMIDate],[TxnCharges],[GST(18%)],[SBCess],[KrishiKalyanCess],[TotalChargeable],[NetAmounttobePaid],[AddressLine1],[AddressLine2],[Country],[State],[City],[ZipCode],[Description],[RefundAmount],[RefundInitiatedDate],[RefundProcessedDate],[RefundClosedDate],[RefundClosingRemarks],[CardType],[Scheme],[BeneficiaryName],[IMPSStatus] FROM [{0}]", "TransactionSoleLog");


        OleDbCommand Ecom = new OleDbCommand(Query, Econ);



        //Open connection to fetch the data form excel and fill dataset
        Econ.Open();
        DataSet ds = new DataSet();
        OleDbDataAdapter oda = new OleDbDataAdapter(Query, Econ);
        Econ.Close();
        // Fill opens a closed connection itself and closes it again, so the read still works after
        // the Close above.
        oda.Fill(ds);
        DataTable dt = ds.Tables[0];


        //Connection to bulk copy excel data to SQL Server at once
        connection();


        // Mappings are listed explicitly, so source columns are matched by name rather than by
        // position.
        SqlBulkCopy objbulk = new SqlBulkCopy(con);

        // Assigning Destination table name  
        objbulk.DestinationTableName = "Pelderix_TblOnlineFees";
        // Each pair is source DataTable column first and destination table column second. Both
        // names must exist for the copy to run.
        objbulk.ColumnMappings.Add("MerchantName", "MerchantName");
        objbulk.ColumnMappings.Add("MerchantID", "MerchantID");
        objbulk.ColumnMappings.Add("ClientCode", "ClientCode");
        objbulk.ColumnMappings.Add("AtomTxnID", "AtomTxnID");
        objbulk.ColumnMappings.Add("MerchantTxnID", "MerchantTxnID");
        objbulk.ColumnMappings.Add("Amount", "Amount");
        objbulk.ColumnMappings.Add("Currency", "Currency");
        objbulk.ColumnMappings.Add("TxnDate", "TxnDate");
        objbulk.ColumnMappings.Add("Product", "Product");
        objbulk.ColumnMappings.Add("TxnType", "TxnType");
        objbulk.ColumnMappings.Add("BankName", "BankName");
        objbulk.ColumnMappings.Add("TxnStatus", "TxnStatus");
        objbulk.ColumnMappings.Add("ReconStatus", "ReconStatus");
        objbulk.ColumnMappings.Add("BankRefNo", "BankRefNo");
        // This is the only mapping whose names differ: the trailing dot of the sheet header is
        // dropped in the destination column.
        objbulk.ColumnMappings.Add("AuthNo.", "AuthNo");
        objbulk.ColumnMappings.Add("CustomerAcc.No.", "CustomerAcc.No.");
        objbulk.ColumnMappings.Add("IFSCCode", "IFSCCode");
        objbulk.ColumnMappings.Add("SettlementDate", "SettlementDate");
        objbulk.ColumnMappings.Add("MerchantType", "MerchantType");
        objbulk.ColumnMappings.Add("Discriminator", "Discriminator");
        objbulk.ColumnMappings.Add("EMIBank", "EMIBank");
        objbulk.ColumnMappings.Add("CardIssuingBank", "CardIssuingBank");
        objbulk.ColumnMappings.Add("EMITenure", "EMITenure");
        objbulk.ColumnMappings.Add("Udf1", "Udf1");
        objbulk.ColumnMappings.Add("Udf2", "Udf2");
        objbulk.ColumnMappings.Add("Udf3", "Udf3");
        objbulk.ColumnMappings.Add("Udf4", "Udf4");
        objbulk.ColumnMappings.Add("Udf9", "Udf9");
        objbulk.ColumnMappings.Add("CardNumber", "CardNumber");
        objbulk.ColumnMappings.Add("EMIStatus", "EMIStatus");
        objbulk.ColumnMappings.Add("EMIReason", "EMIReason");
        objbulk.ColumnMappings.Add("EMIDate", "EMIDate");
        objbulk.ColumnMappings.Add("TxnCharges", "TxnCharges");
        objbulk.ColumnMappings.Add("GST(18%)", "GST(18%)");
        objbulk.ColumnMappings.Add("SBCess", "SBCess");
        objbulk.ColumnMappings.Add("KrishiKalyanCess", "KrishiKalyanCess");
        objbulk.ColumnMappings.Add("TotalChargeable", "TotalChargeable");
        objbulk.ColumnMappings.Add("NetAmounttobePaid", "NetAmounttobePaid");
        objbulk.ColumnMappings.Add("AddressLine1", "AddressLine1");
        objbulk.ColumnMappings.Add("AddressLine2", "AddressLine2");
        objbulk.ColumnMappings.Add("Country", "Country");
        objbulk.ColumnMappings.Add("State", "State");
        objbulk.ColumnMappings.Add("City", "City");
        objbulk.ColumnMappings.Add("ZipCode", "ZipCode");
        objbulk.ColumnMappings.Add("Description", "Description");
        objbulk.ColumnMappings.Add("RefundAmount", "RefundAmount");
        objbulk.ColumnMappings.Add("RefundInitiatedDate", "RefundInitiatedDate");
        objbulk.ColumnMappings.Add("RefundProcessedDate", "RefundProcessedDate");
        objbulk.ColumnMappings.Add("RefundClosedDate", "RefundClosedDate");
        objbulk.ColumnMappings.Add("RefundClosingRemarks", "RefundClosingRemarks");
        objbulk.ColumnMappings.Add("Scheme", "Scheme");
        objbulk.ColumnMappings.Add("BeneficiaryName", "BeneficiaryName");
        objbulk.ColumnMappings.Add("IMPSStatus", "IMPSStatus");

        // If WriteToServer throws, the exception reaches the click handler and the Close below is
        // not reached.
        con.Open();
        objbulk.WriteToServer(dt);
        con.Close();
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // Without a file the click ends silently, with no message shown.
        if (!FileUpload1.HasFile)
        {
            return;
        }
        // GetFileName keeps only the name the client sent, without any directory parts. Two
        // uploads with the same name therefore write to the same temp file.
        string FilePath = Path.Combine(Path.GetTempPath(), Path.GetFileName(FileUpload1.PostedFile.FileName));
        FileUpload1.PostedFile.SaveAs(FilePath);

        InsertExcelRecords(FilePath);
    }
}
