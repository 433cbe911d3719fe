// The typed DataSet SMS_DataSet that PELDERIX_mstExamGradeTableAdapter (namespace SMS_DataSetTableAdapters)
// fills and saves; its designer file was not shipped with the project. Only what the adapter uses: the data set
// holding the table "PELDERIX_mstExamGrade", and that table with the columns the adapter maps.
public partial class SMS_DataSet : global::System.Data.DataSet
{
	public SMS_DataSet()
	{
		DataSetName = "SMS_DataSet";
		Tables.Add(new PELDERIX_mstExamGradeDataTable());
	}

	public partial class PELDERIX_mstExamGradeDataTable : global::System.Data.DataTable
	{
		public PELDERIX_mstExamGradeDataTable()
		{
			TableName = "PELDERIX_mstExamGrade";
			global::System.Data.DataColumn id = Columns.Add("ID", typeof(long));
			id.AutoIncrement = true;
			id.AutoIncrementSeed = -1;
			id.AutoIncrementStep = -1;
			Columns.Add("FY", typeof(string));
			Columns.Add("ExamClassGroupID", typeof(long));
			Columns.Add("Grade", typeof(string));
			Columns.Add("FromPer", typeof(decimal));
			Columns.Add("ToPer", typeof(decimal));
			Columns.Add("GradePoints", typeof(decimal));
			Columns.Add("BranchId", typeof(long));
			PrimaryKey = new global::System.Data.DataColumn[] { id };
		}
	}
}
