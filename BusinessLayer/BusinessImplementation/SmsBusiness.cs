/*
 * Runs named MariaDB stored procedures through MySqlConnector for callers that pass parameters as
 * a Hashtable, and returns a table, a data set, a scalar, an affected-row count or output
 * parameter text. Every query method follows the same path: it builds _cmd on the instance
 * connection _con, opens it, adds the Hashtable entries and calls AddOmittedParameters to send the
 * procedure's other parameters as NULL. It then runs the call and, in finally, closes and disposes
 * the connection and helpers. The command, adapter, table, data set and connection live in
 * instance fields shared by these methods, and getobj hands out a fresh instance with its own
 * connection.
 */
using BusinessLayer.BusinessInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using MySqlConnector;
using WebService;

namespace BusinessLayer.BusinessImplementation
{
    public class SmsBusiness : PelneFenBusiness
    {
        /// <summary>
        /// Holds the count or ID of the current call; finally resets it to 0 after the return value
        /// has been taken.
        /// </summary>
        int result;
        private DataSet _ds;
        private DataTable _dt;
        private MySqlCommand _cmd;
        private MySqlDataAdapter _da;
        private MySqlConnection _con;
        /// <summary>
        /// Scratch results: sid is cleared in GetScalerValue's finally, while tablesValue and
        /// tablezValue keep the last output value until the next call overwrites them.
        /// </summary>
        string sid = string.Empty; string tablesValue = string.Empty;string tablezValue = string.Empty;

        public SmsBusiness DataAcessLayerobj;
        public SmsBusiness()
        {
            // If the config has no "myConnectionString" entry, the indexer returns null and
            // reading ConnectionString throws.
            string cons = ConfigurationManager.ConnectionStrings["myConnectionString"].ConnectionString; ;
            _con = new MySqlConnection(cons);
        }

        /// <summary>
        /// Sends each parameter that the stored procedure of cmd declares and the caller left out as NULL, as
        /// the procedures' "= NULL" defaults did; MySqlConnector refuses a call that lacks one. cmd.Connection
        /// must be open. Shared with the pages that open their own connections.
        /// </summary>
        public static void AddOmittedParameters(MySqlCommand cmd)
        {
            // A name quoted as SQL Server quotes it ("[USP_X]") is called and looked up without its brackets.
            cmd.CommandText = cmd.CommandText.Replace("[", "").Replace("]", "");
            // The probe shares cmd's connection because DeriveParameters reads the procedure's
            // parameter list from the server, so that connection must already be open.
            MySqlCommand probe = new MySqlCommand(cmd.CommandText, cmd.Connection);
            probe.CommandType = CommandType.StoredProcedure;
            MySqlCommandBuilder.DeriveParameters(probe);
            foreach (MySqlParameter p in probe.Parameters)
            {
                // Names are compared without "@", so a caller's "pId" or "@pId" both count as
                // supplied for a declared pId; only a name found in neither form is added, as
                // "@pId" with DBNull.
                string name = p.ParameterName.TrimStart('@');
                if (cmd.Parameters.IndexOf(name) < 0 && cmd.Parameters.IndexOf("@" + name) < 0)
                {
                    cmd.Parameters.AddWithValue("@" + name, DBNull.Value);
                }
            }
        }

        public SmsBusiness getobj()
        {
            // A new instance opens its own connection, apart from the one this instance's finally
            // blocks dispose.
            DataAcessLayerobj = new SmsBusiness();
            return DataAcessLayerobj;
        }


        public DataTable GetTable(string qry, Hashtable values)
        {
            try
            {
                ICollection collection = values.Keys;
                _cmd = new MySqlCommand(qry, _con);
                _con.Open();
                _cmd.CommandType = CommandType.StoredProcedure;
                // CommandTimeout is in seconds, so a call may run for up to 20000 seconds.
                _cmd.CommandTimeout = 20000;
                foreach (string str in collection)
                {
                    // Keys go in exactly as given, so the caller decides whether a name carries
                    // "@".
                    _cmd.Parameters.AddWithValue(str, values[str]);
                }

                // Runs after Open because the parameter lookup needs the live connection.
                AddOmittedParameters(_cmd);

                _da = new MySqlDataAdapter(_cmd);
                _dt = new DataTable();
                _da.Fill(_dt);
                _con.Close();
                int i = _dt.Rows.Count;
                // The table's name becomes its row count, for example "3" for three rows, so a
                // caller can read the count from TableName.
                _dt.TableName = i.ToString();
                return _dt;

            }
            catch (Exception )
            {
                throw;
            }
            finally
            {
                _con.Close();
                _con.Dispose();
                _cmd?.Dispose();
                _da?.Dispose();
                _dt?.Dispose();
            }
        }


        //CHECKING LOGIN IS VALID OR NOT
        public int checkUser(string qry, Hashtable values)
        {
            try
            {
                ICollection collection = values.Keys;
                _cmd = new MySqlCommand(qry, _con);
                _con.Open();
                _cmd.CommandType = CommandType.StoredProcedure;
                _cmd.CommandTimeout = 20000;
                foreach (var key in collection)
                {
                    var value = values[key];

                    // Unlike the other methods, this one prefixes "@" itself, so a key "UserName"
                    // becomes "@UserName" and keys here are given without it.
                    _cmd.Parameters.AddWithValue("@" + key, value);
                }

                AddOmittedParameters(_cmd);

                _da = new MySqlDataAdapter(_cmd);
                _dt = new DataTable();
                _da.Fill(_dt);
                _con.Close();
                // Returns the first column of the first row; with no rows Rows[0] throws
                // IndexOutOfRangeException, and a DBNull cell makes Convert.ToInt32 throw
                // InvalidCastException.
                return Convert.ToInt32(_dt.Rows[0][0]);

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                _con.Close();
                _con.Dispose();
                _cmd?.Dispose();
                _da?.Dispose();
                _dt?.Dispose();
            }
        }


        public string GetScalerValue(string qry, Hashtable values)
        {
            try
            {
                ICollection collection = values.Keys;
                _cmd = new MySqlCommand(qry, _con);
                _con.Open();
                _cmd.CommandType = CommandType.StoredProcedure;
                _cmd.CommandTimeout = 20000;
                foreach (string str in collection)
                {
                    _cmd.Parameters.AddWithValue(str, values[str]);
                }
                AddOmittedParameters(_cmd);
                // Convert.ToString turns both a null result (no rows) and DBNull into an empty
                // string.
                sid = Convert.ToString(_cmd.ExecuteScalar());
                _con.Close();
                return sid;

            }
            catch (Exception )
            {
                throw;
            }
            finally
            {
                _con.Close();
                _con.Dispose();
                _cmd?.Dispose();
                // Clearing sid here does not change the returned string, which was taken before
                // finally runs.
                sid = string.Empty;

            }
        }

        public int GetExecuteQuery(string qry, Hashtable values)
        {
            try
            {
                ICollection collection = values.Keys;
                _cmd = new MySqlCommand(qry, _con);
                _con.Open();
                _cmd.CommandType = CommandType.StoredProcedure;
                // The timeout is ten times the other methods' 20000 seconds.
                _cmd.CommandTimeout = 200000;
                foreach (string str in collection)
                {
                    // A DataTable value is sent as the JSON text from TableAsJson; every other
                    // value goes through unchanged.
                    _cmd.Parameters.AddWithValue(str, values[str] is DataTable ? TableAsJson((DataTable)values[str]) : values[str]);
                }
                // Returns the rows affected as the database counts them for the CALL (a SELECT ... INTO
                // counts too).
                AddOmittedParameters(_cmd);
                result = _cmd.ExecuteNonQuery();
                _con.Close();
                return result;
            }
            catch (Exception )
            {
                throw;
            }
            finally
            {
                _con.Close();
                _con.Dispose();
                _cmd?.Dispose();
                result = 0;
            }
        }

        /// <summary>
        /// A table-valued parameter (SQL Server's user-defined table type) goes to MariaDB as a JSON array of
        /// its rows, {"Column": value, ...}, which the procedure reads with JSON_TABLE.
        /// </summary>
        public static string TableAsJson(DataTable table)
        {
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            foreach (DataRow row in table.Rows)
            {
                Dictionary<string, object> item = new Dictionary<string, object>();
                foreach (DataColumn column in table.Columns)
                {
                    // DBNull becomes null so the serializer writes JSON null; a row (Id 1, Name
                    // DBNull) gives [{"Id":1,"Name":null}].
                    item[column.ColumnName] = row[column] == DBNull.Value ? null : row[column];
                }
                rows.Add(item);
            }
            return new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(rows);
        }

        public int GetExecuteQueryWithReturnID(string qry, Hashtable values)
        {
            try
            {
                ICollection collection = values.Keys;
                _cmd = new MySqlCommand(qry, _con);
                _con.Open();
                _cmd.CommandType = CommandType.StoredProcedure;
                _cmd.CommandTimeout = 20000;
                foreach (string str in collection)
                {
                    _cmd.Parameters.AddWithValue(str, values[str]);
                }
                AddOmittedParameters(_cmd);
                // Convert.ToInt32 turns a null result into 0 but throws on DBNull.
                result = Convert.ToInt32(_cmd.ExecuteScalar());
                _con.Close();
                return result;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                _con.Close();
                _con.Dispose();
                _cmd?.Dispose();
                result = 0;
            }
        }

        // dataset with Parameters
        public DataSet GetDataset(string qry, Hashtable values)
        {
            try
            {
                ICollection collection = values.Keys;
                _cmd = new MySqlCommand(qry, _con);
                _con.Open();
                _cmd.CommandType = CommandType.StoredProcedure;
                _cmd.CommandTimeout = 20000;
                foreach (string str in collection)
                {
                    _cmd.Parameters.AddWithValue(str, values[str]);
                }
                AddOmittedParameters(_cmd);
                _da = new MySqlDataAdapter(_cmd);
                _dt = new DataTable();
                _ds = new DataSet();
                // Fill adds one DataTable per result set the procedure returns.
                _da.Fill(_ds);
                _con.Close();
                for (int i = 0; i < _ds.Tables.Count; i++)
                {
                    // Tables are renamed "0", "1", ... in result-set order, so callers can look
                    // them up by position text.
                    _ds.Tables[i].TableName = i.ToString();
                }
                return _ds;
            }
            catch (Exception )
            {
                throw;
            }
            finally
            {
                _con.Close();
                _con.Dispose();
                _cmd?.Dispose();
                _da?.Dispose();
                _dt?.Dispose();
                _ds?.Dispose();
            }
        }

        // Dataset with output parameters to return
        public DataSet GetDatasetWithOutParameter(string qry, Hashtable values, List<SqlProperty> outPropertyValues, out string Tables)
        {
            try
            {
                ICollection collection = values.Keys;
                _cmd = new MySqlCommand(qry, _con);
                _con.Open();
                _cmd.CommandType = CommandType.StoredProcedure;
                _cmd.CommandTimeout = 20000;
                foreach (string str in collection)
                {
                    _cmd.Parameters.AddWithValue(str, values[str]);
                }
                foreach (SqlProperty sp in outPropertyValues)
                {
                    // Each output parameter must already be among the values keys, since it is
                    // looked up here by that exact name and not added.
                    _cmd.Parameters[sp.Parametername].Direction = ParameterDirection.Output;
                    _cmd.Parameters[sp.Parametername].Size = sp.size;
                    // Only the text "nvarchar" maps to VarChar; any other datatype, such as "int"
                    // or "varchar", becomes Int32.
                    if (sp.datatype == "nvarchar")
                    {
                        _cmd.Parameters[sp.Parametername].MySqlDbType = MySqlDbType.VarChar;
                    }
                    else
                    {
                        _cmd.Parameters[sp.Parametername].MySqlDbType = MySqlDbType.Int32;
                    }
                    
                }

                // Called after the output parameters are set, so they already count as supplied
                // and are not re-added as NULL.
                AddOmittedParameters(_cmd);

                _da = new MySqlDataAdapter(_cmd);
                _dt = new DataTable();
                _ds = new DataSet();
                _da.Fill(_ds);
                _con.Close();

                foreach (SqlProperty sp in outPropertyValues)
                {
                    // tablesValue is overwritten on each pass, so with several output parameters
                    // only the last one's value reaches Tables.
                    tablesValue = _cmd.Parameters[sp.Parametername].Value.ToString();

                }
                Tables = tablesValue;

                for (int i = 0; i < _ds.Tables.Count; i++)
                {
                    _ds.Tables[i].TableName = i.ToString();
                }
                return _ds;
            }
            catch (Exception )
            {
                throw;
            }
            finally
            {
                _con.Close();
                _con.Dispose();
                _cmd?.Dispose();
                _da?.Dispose();
                _dt?.Dispose();
                _ds?.Dispose();
            }
        }

        // data set with output parameters to return
        public void GetDatasetWithOutParameters(string qry, Hashtable values, List<SqlProperty> outPropertyValues, out DataSet dss, out string Tablez)
        {
            try
            {
                ICollection collection = values.Keys;
                _cmd = new MySqlCommand(qry, _con);
                _con.Open();
                _cmd.CommandType = CommandType.StoredProcedure;
                _cmd.CommandTimeout = 20000;
                foreach (string str in collection)
                {
                    _cmd.Parameters.AddWithValue(str, values[str]);
                }
                foreach (SqlProperty sp in outPropertyValues)
                {

                    // Adds the parameter itself with its own name as a placeholder value, so
                    // unlike GetDatasetWithOutParameter the output names need not appear in
                    // values.
                    _cmd.Parameters.AddWithValue(sp.Parametername, sp.Parametername);
                    _cmd.Parameters[sp.Parametername].Direction = ParameterDirection.Output;
                    _cmd.Parameters[sp.Parametername].Size = sp.size;
                    if (sp.datatype == "nvarchar")
                    {
                        _cmd.Parameters[sp.Parametername].MySqlDbType = MySqlDbType.VarChar;
                    }
                    else
                    {
                        _cmd.Parameters[sp.Parametername].MySqlDbType = MySqlDbType.Int32;
                    }
                }

                AddOmittedParameters(_cmd);

                _da = new MySqlDataAdapter(_cmd);
                _dt = new DataTable();
                _ds = new DataSet();
                _da.Fill(_ds);
                _con.Close();

                foreach (SqlProperty sp in outPropertyValues)
                {
                    // As above, only the last output parameter's value survives into Tablez.
                    tablezValue = _cmd.Parameters[sp.Parametername].Value.ToString();

                }
                dss = _ds; Tablez = tablezValue;
                return;
            }
            catch (Exception )
            {
                throw;

            }
            finally
            {
                _con.Close();
                _con.Dispose();
                _cmd?.Dispose();
                _da?.Dispose();
                _dt?.Dispose();
                _ds?.Dispose();
            }
        }

    }
}
