// Stands in for System.Data.OleDb's connection to the Microsoft ACE OLE DB provider (Microsoft.ACE.OLEDB.12.0), which
// reads Excel workbooks on Windows and can't be had under Mono (Mono's OleDb needs libgda and has no Excel provider).
// Only what the pages call: the connection string's Data Source names the workbook (.xls or .xlsx); the workbook
// is read with ExcelDataReader by OleDbCommand.
using System.Data.Common;
using System.IO;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        string dataSource;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            object value;
            dataSource = builder.TryGetValue("Data Source", out value) ? Convert.ToString(value) : null;
        }

        public ConnectionState State { get; private set; }

        internal string DataSource { get { return dataSource; } }

        public void Open()
        {
            if (string.IsNullOrEmpty(dataSource) || !File.Exists(dataSource))
                throw new InvalidOperationException("The workbook '" + dataSource + "' is not found.");
            State = ConnectionState.Open;
        }

        public void Close()
        {
            State = ConnectionState.Closed;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
