/*
 * Declares a query contract in which every member takes a query string and a Hashtable of values
 * and returns a DataTable, DataSet, string or int.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace WebService
{
  public  interface PelneFenServicesClient
    {
        DataTable GetTable(string qry, Hashtable values);
        int checkUser(string qry, Hashtable values);
        string GetScalerValue(string qry, Hashtable values);
        int GetExecuteQuery(string qry, Hashtable values);
        int GetExecuteQueryWithReturnID(string qry, Hashtable values);
        DataSet GetDataset(string qry, Hashtable values);
        DataSet GetDatasetWithOutParameter(string qry, Hashtable values, List<SqlProperty> outPropertyValues,out string Tables);
        /// <summary>
        /// Takes the same inputs as the member above, but hands the DataSet back through an out
        /// parameter instead of returning it.
        /// </summary>
        void GetDatasetWithOutParameters(string qry, Hashtable values, List<SqlProperty> outPropertyValues, out DataSet dss, out string Tablez);
    }
}
