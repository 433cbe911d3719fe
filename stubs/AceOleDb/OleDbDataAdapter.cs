// Stands in for System.Data.OleDb's data adapter on the Microsoft ACE OLE DB provider (see OleDbConnection.cs):
// fills a data set with the rows of the query's sheet, read by OleDbCommand (Fees_OnlineFees).
namespace System.Data.OleDb
{
    public class OleDbDataAdapter : IDisposable
    {
        OleDbCommand command;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            command = new OleDbCommand(selectCommandText, selectConnection);
        }

        public int Fill(DataSet dataSet)
        {
            // As DbDataAdapter.Fill does, a closed connection is opened for the read and closed again.
            bool close = command.Connection.State != ConnectionState.Open;
            if (close)
                command.Connection.Open();
            try
            {
                DataTable table = new DataTable("Table");
                using (IDataReader reader = command.ExecuteReader())
                    table.Load(reader);
                dataSet.Tables.Add(table);
                return table.Rows.Count;
            }
            finally
            {
                if (close)
                    command.Connection.Close();
            }
        }

        public void Dispose()
        {
        }
    }
}
