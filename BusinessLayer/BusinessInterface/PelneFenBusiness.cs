/*
 * Declares the stored-procedure calls SmsBusiness carries out: each takes a procedure name and a
 * Hashtable of parameters and returns a table, data set, scalar text, count or output values.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using WebService;

namespace BusinessLayer.BusinessInterface
{
    public interface PelneFenBusiness
    {
        DataTable GetTable(string qry, Hashtable values);

        /// <summary>
        /// Returns an int read from the procedure's first result cell.
        /// </summary>
        int checkUser(string qry, Hashtable values);

        string GetScalerValue(string qry, Hashtable values);

        int GetExecuteQuery(string qry, Hashtable values);

        int GetExecuteQueryWithReturnID(string qry, Hashtable values);

        //Get Dataset with parameters
        DataSet GetDataset(string qry, Hashtable values);

        //Dataset with OutPut parameter values
        DataSet GetDatasetWithOutParameter(string qry, Hashtable values, List<SqlProperty> outPropertyValues, out string Tables);

        //Dataset with OutPut parameter 
        void GetDatasetWithOutParameters(string qry, Hashtable values, List<SqlProperty> outPropertyValues, out DataSet dss, out string Tablez);
    }
}
