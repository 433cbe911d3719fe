// Stands in for System.Data.OleDb's command on the Microsoft ACE OLE DB provider (see OleDbConnection.cs): runs
// "SELECT * FROM [Sheet$]" or "SELECT [A],[B],... FROM [Sheet$]" on the connection's workbook, as the provider does
// with its default HDR=Yes: the sheet's first row names the columns, the rows below it are the data.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace System.Data.OleDb
{
    public class OleDbCommand : IDisposable
    {
        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        /// <summary>
        /// Returns a DataTableReader over a table read whole from the workbook, where the library
        /// returns an OleDbDataReader fed row by row by the provider.
        /// </summary>
        public DbDataReader ExecuteReader()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteReader requires an open connection.");
            // Only a SELECT of * or a column list from one [Sheet$] is understood, and any other
            // text throws here, where the real command hands it to the provider.
            Match query = Regex.Match(CommandText, @"^\s*select\s+(?<cols>.+?)\s+from\s+\[(?<sheet>[^\]]+?)\$?\]\s*$",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!query.Success)
                throw new InvalidOperationException("Unsupported query: " + CommandText);
            string sheet = query.Groups["sheet"].Value;
            DataTable table = ReadSheet(Connection.DataSource, sheet);
            string cols = query.Groups["cols"].Value.Trim();
            if (cols != "*")
            {
                List<string> names = new List<string>();
                foreach (Match col in Regex.Matches(cols, @"\[([^\]]+)\]|([^,\s]+)"))
                    names.Add(col.Groups[1].Success ? col.Groups[1].Value : col.Groups[2].Value);
                foreach (string name in names)
                    if (!table.Columns.Contains(name))
                        throw new InvalidOperationException("No value given for one or more required parameters: column '" + name + "' is not in the sheet.");
                table = table.DefaultView.ToTable(false, names.ToArray());
            }
            return table.CreateDataReader();
        }

        static DataTable ReadSheet(string path, string sheet)
        {
            using (FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    if (!string.Equals(reader.Name, sheet, StringComparison.OrdinalIgnoreCase))
                        continue;
                    DataTable table = new DataTable(sheet);
                    if (!reader.Read())
                        return table;
                    // Every column is typed object, holding each cell as ExcelDataReader gives it,
                    // whereas the ACE provider picks a column type from the rows it samples.
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        string name = Convert.ToString(reader.GetValue(i));
                        if (string.IsNullOrEmpty(name))
                            name = "F" + (i + 1);
                        table.Columns.Add(table.Columns.Contains(name) ? name + (i + 1) : name, typeof(object));
                    }
                    while (reader.Read())
                    {
                        object[] values = new object[table.Columns.Count];
                        bool empty = true;
                        for (int i = 0; i < values.Length; i++)
                        {
                            values[i] = i < reader.FieldCount && reader.GetValue(i) != null ? reader.GetValue(i) : DBNull.Value;
                            if (values[i] != DBNull.Value)
                                empty = false;
                        }
                        if (!empty)
                            table.Rows.Add(values);
                    }
                    return table;
                } while (reader.NextResult());
            }
            throw new InvalidOperationException("The Microsoft Access database engine could not find the object '" + sheet + "$'.");
        }

        public void Dispose()
        {
        }
    }
}
