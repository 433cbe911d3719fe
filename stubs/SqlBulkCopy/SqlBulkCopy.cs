// Stands in for System.Data.SqlClient's SqlBulkCopy, SQL Server's bulk copy, which can't be had here (the database is
// MariaDB): copies the rows of a DataTable into the destination table over the page's MySqlConnector connection, each
// mapped source column (found by name, as SqlBulkCopy does) into its destination column, with parameterised INSERTs
// in one transaction. Only what the pages call (Fees_OnlineFees).
using System.Collections.Generic;
using System.Text;
using MySqlConnector;

namespace System.Data.SqlClient
{
    public class SqlBulkCopy
    {
        readonly MySqlConnection connection;

        public SqlBulkCopy(MySqlConnection connection)
        {
            this.connection = connection;
            ColumnMappings = new MappingList();
        }

        public string DestinationTableName { get; set; }

        public MappingList ColumnMappings { get; private set; }

        /// <summary>Writes every row of the table; the connection must be open.</summary>
        public void WriteToServer(DataTable table)
        {
            List<KeyValuePair<int, string>> columns = new List<KeyValuePair<int, string>>();
            if (ColumnMappings.Items.Count == 0)
            {
                // Without mappings SqlBulkCopy copies by position; here each source column goes to the column of its name.
                foreach (DataColumn column in table.Columns)
                    columns.Add(new KeyValuePair<int, string>(column.Ordinal, column.ColumnName));
            }
            else
            {
                foreach (KeyValuePair<string, string> mapping in ColumnMappings.Items)
                {
                    int ordinal = table.Columns.IndexOf(mapping.Key);
                    if (ordinal < 0)
                        throw new InvalidOperationException("The given ColumnMapping does not match up with any column in the source or destination.");
                    columns.Add(new KeyValuePair<int, string>(ordinal, mapping.Value));
                }
            }

            StringBuilder sql = new StringBuilder("INSERT INTO ").Append(Quote(DestinationTableName)).Append(" (");
            for (int i = 0; i < columns.Count; i++)
                sql.Append(i == 0 ? "" : ", ").Append(Quote(columns[i].Value));
            sql.Append(") VALUES (");
            for (int i = 0; i < columns.Count; i++)
                sql.Append(i == 0 ? "" : ", ").Append("@p").Append(i);
            sql.Append(")");

            using (MySqlTransaction transaction = connection.BeginTransaction())
            {
                foreach (DataRow row in table.Rows)
                {
                    using (MySqlCommand command = new MySqlCommand(sql.ToString(), connection, transaction))
                    {
                        for (int i = 0; i < columns.Count; i++)
                            command.Parameters.AddWithValue("@p" + i, row[columns[i].Key]);
                        command.ExecuteNonQuery();
                    }
                }
                transaction.Commit();
            }
        }

        static string Quote(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }

        /// <summary>The column mappings: source column name to destination column name.</summary>
        public class MappingList
        {
            internal readonly List<KeyValuePair<string, string>> Items = new List<KeyValuePair<string, string>>();

            public void Add(string sourceColumn, string destinationColumn)
            {
                Items.Add(new KeyValuePair<string, string>(sourceColumn, destinationColumn));
            }
        }
    }
}
