using BusinessLayer.BusinessImplementation;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace WebService
{
    /// <summary>
    /// Each call creates a new SmsBusiness, so nothing but _Tables and _Tablez carries over between
    /// calls.
    /// </summary>
    public class SmsServicesClient : PelneFenServicesClient
    {
        private DataSet _dssr = new DataSet();
        private string _Tables;
        private string _Tablez;






        #region Interface Implementations
        public DataTable GetTable(string qry, Hashtable values)
        {
            return new SmsBusiness().GetTable(qry, values);
        }

        public int checkUser(string qry, Hashtable values)
        {
            return new SmsBusiness().checkUser(qry, values);
        }

        public string GetScalerValue(string qry, Hashtable values)
        {
            return new SmsBusiness().GetScalerValue(qry, values);
        }

        public int GetExecuteQuery(string qry, Hashtable values)
        {
            return new SmsBusiness().GetExecuteQuery(qry, values);
        }

        public int GetExecuteQueryWithReturnID(string qry, Hashtable values)
        {
            return new SmsBusiness().GetExecuteQueryWithReturnID(qry, values);
        }

        public DataSet GetDataset(string qry, Hashtable values)
        {
            return new SmsBusiness().GetDataset(qry, values);
        }
        public DataSet GetDatasetWithOutParameter(string qry, Hashtable values, List<SqlProperty> outPropertyValues, out string Tables)
        {
            // _Tables is an instance field, so its value outlives the call.
            DataSet ds = new SmsBusiness().GetDatasetWithOutParameter(qry, values, outPropertyValues, out _Tables);
            Tables = _Tables;
            return ds;
        }

        public void GetDatasetWithOutParameters(string qry, Hashtable values, List<SqlProperty> outPropertyValues, out DataSet dss, out string Tablez)
        {
            dss = null;
            // _Tablez is an instance field shared across calls, so concurrent use of one client can
            // swap table names between callers.
            new SmsBusiness().GetDatasetWithOutParameters(qry,values,outPropertyValues,out dss,out _Tablez);
            Tablez=_Tablez;
        }
        #endregion




    }


    public class SqlProperty
    {
        public int size { get; set; }
        public string Parametername { get; set; }
        public string direction { get; set; }
        public string datatype { get; set; }
    }

}
