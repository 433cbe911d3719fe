/*
 * Loads every row of the exam-grade table into the typed data table with one SELECT and writes
 * changes back through INSERT, UPDATE and DELETE commands whose WHERE clause uses the row's
 * original ID. The data adapter, the command array and the connection are each built on first use
 * through their properties. Fill, GetData and the row-based Update overloads leave opening the
 * connection to the data adapter. Delete, Insert and the scalar Update run one command directly
 * and close the connection afterwards only if they found it closed.
 */
namespace SMS_DataSetTableAdapters
{
	/// <summary>
	/// Reads and writes rows of dbo.PELDERIX_mstExamGrade. All commands share one connection, created
	/// lazily from configuration unless Connection is set.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
	[global::System.ComponentModel.DesignerCategory("code")]
	[global::System.ComponentModel.Designer("Microsoft.VSDesigner.DataSource.Design.TableAdapterDesigner, Microsoft.VSDesigner" +
		", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	[global::System.ComponentModel.ToolboxItem(true)]
	[global::System.ComponentModel.DataObject(true)]
	[global::System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
	public class PELDERIX_mstExamGradeTableAdapter : global::System.ComponentModel.Component
	{
		/// <summary>
		/// Built on first read of Adapter with its table mapping and write commands; stays null
		/// until then.
		/// </summary>
		private global::MySqlConnector.MySqlDataAdapter _adapter;

		/// <summary>
		/// Shared by every command; set through Connection or filled from configuration by
		/// InitConnection.
		/// </summary>
		private global::MySqlConnector.MySqlConnection _connection;

		/// <summary>
		/// Holds the SELECT used by Fill and GetData at index 0; built on first read of
		/// CommandCollection.
		/// </summary>
		private global::MySqlConnector.MySqlCommand[] _commandCollection;

		/// <summary>
		/// Read directly by Fill; the constructor sets it to true because a bool field starts as
		/// false.
		/// </summary>
		private bool _clearBeforeFill;

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
		public PELDERIX_mstExamGradeTableAdapter()
		{
			// So by default a repeated Fill replaces the table's contents instead of adding to
			// them.
			ClearBeforeFill = true;
		}

		/// <summary>
		/// Lazily built array of select commands; only index 0 exists, so code indexing past it
		/// would throw.
		/// </summary>
		protected global::MySqlConnector.MySqlCommand[] CommandCollection
		{
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
			get
			{
				// The first read builds the array, which in turn reads Connection and may create
				// the connection.
				if (_commandCollection == null)
				{
					InitCommandCollection();
				}
				return this._commandCollection;
			}
		}

		/// <summary>
		/// Controls whether Fill empties the target table before loading; GetData ignores it since
		/// it always fills a new table.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
		public bool ClearBeforeFill
		{
			get
			{
				return _clearBeforeFill;
			}
			set
			{
				_clearBeforeFill = value;
			}
		}

		/// <summary>
		/// Private accessor that builds the data adapter on first use, so each public method can
		/// use it without setup.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
		private global::MySqlConnector.MySqlDataAdapter Adapter
		{
			get
			{
				if (_adapter == null)
				{
					InitAdapter();
				}
				return this._adapter;
			}
		}

		/// <summary>
		/// Internal so that other code in the assembly can share one connection, for example to run
		/// several adapters against it.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
		internal global::MySqlConnector.MySqlConnection Connection
		{
			get
			{
				// Without an assigned connection, the first read builds one from the configured
				// connection string.
				if (_connection == null)
				{
					InitConnection();
				}
				return this._connection;
			}
			set
			{
				// Stored before Adapter and CommandCollection are read, so that if either is built
				// here for the first time it already picks up the new connection.
				_connection = value;
				// The three write commands are reassigned one by one because they were created
				// with the connection in use at that time.
				if (Adapter.InsertCommand != null)
				{
					Adapter.InsertCommand.Connection = value;
				}
				if (Adapter.DeleteCommand != null)
				{
					Adapter.DeleteCommand.Connection = value;
				}
				if (Adapter.UpdateCommand != null)
				{
					Adapter.UpdateCommand.Connection = value;
				}
				// Each select command is retargeted as well, so Fill and GetData use the same
				// connection as the write commands.
				global::MySqlConnector.MySqlCommand[] commandCollection = CommandCollection;
				for (int i = 0; i < commandCollection.Length; i++)
				{
					if (commandCollection[i] != null)
					{
						commandCollection[i].Connection = value;
					}
				}
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
		private void InitCommandCollection()
		{
			// One command only, so CommandCollection[0] is the single query Fill and GetData can
			// run.
			_commandCollection = new global::MySqlConnector.MySqlCommand[1];
			_commandCollection[0] = new global::MySqlConnector.MySqlCommand();
			_commandCollection[0].Connection = Connection;
			// Selects all eight columns the data table defines, in the order the table mapping
			// lists them.
			_commandCollection[0].CommandText = "SELECT ID, FY, ExamClassGroupID, Grade, FromPer, ToPer, GradePoints, BranchId FROM d" +
				"bo.PELDERIX_mstExamGrade";
			_commandCollection[0].CommandType = System.Data.CommandType.Text;
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
		private void InitAdapter()
		{
			// Configured once; later changes of connection go through the Connection setter, not
			// through this method.
			_adapter = new global::MySqlConnector.MySqlDataAdapter();
			// Routes the data adapter's default result name "Table" to the typed table and maps
			// each column to the one of the same name.
			global::System.Data.Common.DataTableMapping dataTableMapping = new global::System.Data.Common.DataTableMapping();
			dataTableMapping.SourceTable = "Table";
			dataTableMapping.DataSetTable = "PELDERIX_mstExamGrade";
			dataTableMapping.ColumnMappings.Add("ID", "ID");
			dataTableMapping.ColumnMappings.Add("FY", "FY");
			dataTableMapping.ColumnMappings.Add("ExamClassGroupID", "ExamClassGroupID");
			dataTableMapping.ColumnMappings.Add("Grade", "Grade");
			dataTableMapping.ColumnMappings.Add("FromPer", "FromPer");
			dataTableMapping.ColumnMappings.Add("ToPer", "ToPer");
			dataTableMapping.ColumnMappings.Add("GradePoints", "GradePoints");
			dataTableMapping.ColumnMappings.Add("BranchId", "BranchId");
			_adapter.TableMappings.Add(dataTableMapping);
			_adapter.DeleteCommand = new global::MySqlConnector.MySqlCommand();
			_adapter.DeleteCommand.Connection = Connection;
			// Deletes by key only, so a row is removed whatever its other values are; the result
			// is the number of rows affected.
			_adapter.DeleteCommand.CommandText = "DELETE FROM [dbo].[PELDERIX_mstExamGrade] WHERE (([ID] = @Original_ID))";
			_adapter.DeleteCommand.CommandType = System.Data.CommandType.Text;
			// Bound to the ID column with DataRowVersion.Original, so a row whose ID changed
			// locally is still found by the key it was loaded with.
			_adapter.DeleteCommand.Parameters.Add(new global::MySqlConnector.MySqlParameter("@Original_ID", global::MySqlConnector.MySqlDbType.Int64, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "ID", global::System.Data.DataRowVersion.Original, null));
			_adapter.InsertCommand = new global::MySqlConnector.MySqlCommand();
			_adapter.InsertCommand.Connection = Connection;
			// ID is not part of the insert; rows added locally get negative IDs from the data
			// table's seed and step of -1, and those values are not sent by this command.
			_adapter.InsertCommand.CommandText = "INSERT INTO [dbo].[PELDERIX_mstExamGrade] ([FY], [ExamClassGroupID], [Grade], [FromPer]" +
				", [ToPer], [GradePoints], [BranchId]) VALUES (@FY, @ExamClassGroupID, @Grade, @F" +
				"romPer, @ToPer, @GradePoints, @BranchId)";
			_adapter.InsertCommand.CommandType = System.Data.CommandType.Text;
			_adapter.InsertCommand.Parameters.Add(new global::MySqlConnector.MySqlParameter("@FY", global::MySqlConnector.MySqlDbType.VarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FY", global::System.Data.DataRowVersion.Current, null));
			_adapter.InsertCommand.Parameters.Add(new global::MySqlConnector.MySqlParameter("@ExamClassGroupID", global::MySqlConnector.MySqlDbType.Int64, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "ExamClassGroupID", global::System.Data.DataRowVersion.Current, null));
			_adapter.InsertCommand.Parameters.Add(new global::MySqlConnector.MySqlParameter("@Grade", global::MySqlConnector.MySqlDbType.VarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Grade", global::System.Data.DataRowVersion.Current, null));
			// Precision 18 and scale 2 for both percentage bounds, e.g. a FromPer of 59.995 is
			// given as a decimal with two places of scale.
			_adapter.InsertCommand.Parameters.Add(new global::MySqlConnector.MySqlParameter("@FromPer", global::MySqlConnector.MySqlDbType.Decimal, 0, global::System.Data.ParameterDirection.Input, false, 18, 2, "FromPer", global::System.Data.DataRowVersion.Current, null));
			_adapter.InsertCommand.Parameters.Add(new global::MySqlConnector.MySqlParameter("@ToPer", global::MySqlConnector.MySqlDbType.Decimal, 0, global::System.Data.ParameterDirection.Input, false, 18, 2, "ToPer", global::System.Data.DataRowVersion.Current, null));
			// GradePoints is declared with scale 1, one place fewer than the percentage columns.
			_adapter.InsertCommand.Parameters.Add(new global::MySqlConnector.MySqlParameter("@GradePoints", global::MySqlConnector.MySqlDbType.Decimal, 0, global::System.Data.ParameterDirection.Input, false, 18, 1, "GradePoints", global::System.Data.DataRowVersion.Current, null));
			_adapter.InsertCommand.Parameters.Add(new global::MySqlConnector.MySqlParameter("@BranchId", global::MySqlConnector.MySqlDbType.Int64, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "BranchId", global::System.Data.DataRowVersion.Current, null));
			_adapter.UpdateCommand = new global::MySqlConnector.MySqlCommand();
			_adapter.UpdateCommand.Connection = Connection;
			// Sets every non-key column from the row's current values and matches on the original
			// ID, so no other column is checked for concurrent change.
			_adapter.UpdateCommand.CommandText = "UPDATE [dbo].[PELDERIX_mstExamGrade] SET [FY] = @FY, [ExamClassGroupID] = @ExamClassGro" +
				"upID, [Grade] = @Grade, [FromPer] = @FromPer, [ToPer] = @ToPer, [GradePoints] = " +
				"@GradePoints, [BranchId] = @BranchId WHERE (([ID] = @Original_ID))";
			_adapter.UpdateCommand.CommandType = System.Data.CommandType.Text;
			_adapter.UpdateCommand.Parameters.Add(new global::MySqlConnector.MySqlParameter("@FY", global::MySqlConnector.MySqlDbType.VarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FY", global::System.Data.DataRowVersion.Current, null));
			_adapter.UpdateCommand.Parameters.Add(new global::MySqlConnector.MySqlParameter("@ExamClassGroupID", global::MySqlConnector.MySqlDbType.Int64, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "ExamClassGroupID", global::System.Data.DataRowVersion.Current, null));
			_adapter.UpdateCommand.Parameters.Add(new global::MySqlConnector.MySqlParameter("@Grade", global::MySqlConnector.MySqlDbType.VarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Grade", global::System.Data.DataRowVersion.Current, null));
			_adapter.UpdateCommand.Parameters.Add(new global::MySqlConnector.MySqlParameter("@FromPer", global::MySqlConnector.MySqlDbType.Decimal, 0, global::System.Data.ParameterDirection.Input, false, 18, 2, "FromPer", global::System.Data.DataRowVersion.Current, null));
			_adapter.UpdateCommand.Parameters.Add(new global::MySqlConnector.MySqlParameter("@ToPer", global::MySqlConnector.MySqlDbType.Decimal, 0, global::System.Data.ParameterDirection.Input, false, 18, 2, "ToPer", global::System.Data.DataRowVersion.Current, null));
			_adapter.UpdateCommand.Parameters.Add(new global::MySqlConnector.MySqlParameter("@GradePoints", global::MySqlConnector.MySqlDbType.Decimal, 0, global::System.Data.ParameterDirection.Input, false, 18, 1, "GradePoints", global::System.Data.DataRowVersion.Current, null));
			_adapter.UpdateCommand.Parameters.Add(new global::MySqlConnector.MySqlParameter("@BranchId", global::MySqlConnector.MySqlDbType.Int64, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "BranchId", global::System.Data.DataRowVersion.Current, null));
			// Same Original row version as the delete parameter, listed last to match its place at
			// the end of the statement.
			_adapter.UpdateCommand.Parameters.Add(new global::MySqlConnector.MySqlParameter("@Original_ID", global::MySqlConnector.MySqlDbType.Int64, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "ID", global::System.Data.DataRowVersion.Original, null));
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
		private void InitConnection()
		{
			// Not opened here; each caller opens it on demand, or the data adapter does during
			// Fill and Update.
			_connection = new global::MySqlConnector.MySqlConnection();
			// If the "myConnectionString" entry is absent, the indexer returns null and reading
			// ConnectionString throws.
			_connection.ConnectionString = global::System.Configuration.ConfigurationManager.ConnectionStrings["myConnectionString"].ConnectionString;
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
		[global::System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
		[global::System.ComponentModel.DataObjectMethod(global::System.ComponentModel.DataObjectMethodType.Fill, true)]
		public virtual int Fill(SMS_DataSet.PELDERIX_mstExamGradeDataTable dataTable)
		{
			// Reassigned on every call so that the data adapter always runs the shared SELECT.
			Adapter.SelectCommand = CommandCollection[0];
			// With ClearBeforeFill false, loaded rows are added to the existing ones; because ID
			// is the primary key, a loaded row whose ID already exists updates that row instead of
			// being added as a duplicate.
			if (_clearBeforeFill)
			{
				dataTable.Clear();
			}
			// Returns the number of rows the data adapter added or refreshed, for example 0 when
			// the database table is empty.
			return Adapter.Fill(dataTable);
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
		[global::System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
		[global::System.ComponentModel.DataObjectMethod(global::System.ComponentModel.DataObjectMethodType.Select, true)]
		public virtual SMS_DataSet.PELDERIX_mstExamGradeDataTable GetData()
		{
			// Same SELECT as Fill, but into a fresh table, so earlier data and the clear flag do
			// not matter.
			Adapter.SelectCommand = CommandCollection[0];
			SMS_DataSet.PELDERIX_mstExamGradeDataTable peldeRix_mstExamGradeDataTable = new SMS_DataSet.PELDERIX_mstExamGradeDataTable();
			Adapter.Fill(peldeRix_mstExamGradeDataTable);
			return peldeRix_mstExamGradeDataTable;
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
		[global::System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
		public virtual int Update(SMS_DataSet.PELDERIX_mstExamGradeDataTable dataTable)
		{
			// The data adapter runs the insert, update or delete command for each Added, Modified
			// or Deleted row and returns how many rows were saved.
			return Adapter.Update(dataTable);
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
		[global::System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
		public virtual int Update(SMS_DataSet dataSet)
		{
			// Saves only the exam-grade table of the data set; other tables in it are not touched.
			return Adapter.Update(dataSet, "PELDERIX_mstExamGrade");
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
		[global::System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
		public virtual int Update(global::System.Data.DataRow dataRow)
		{
			// Wraps the single row in an array so that the same row-state logic as the array
			// overload applies.
			return Adapter.Update(new global::System.Data.DataRow[1] { dataRow });
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
		[global::System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
		public virtual int Update(global::System.Data.DataRow[] dataRows)
		{
			// Rows whose state is Unchanged send no command, so an array of such rows returns 0.
			return Adapter.Update(dataRows);
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
		[global::System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
		[global::System.ComponentModel.DataObjectMethod(global::System.ComponentModel.DataObjectMethodType.Delete, true)]
		public virtual int Delete(long Original_ID)
		{
			((global::MySqlConnector.MySqlParameter)Adapter.DeleteCommand.Parameters[0]).Value = (object)Original_ID;
			// Recorded before opening so the finally block can tell whether this call opened the
			// connection.
			global::System.Data.ConnectionState state = Adapter.DeleteCommand.Connection.State;
			// Tests the Open flag bit rather than comparing for equality, so a connection that is
			// open and busy with another operation is not opened again.
			if ((Adapter.DeleteCommand.Connection.State & global::System.Data.ConnectionState.Open) != global::System.Data.ConnectionState.Open)
			{
				Adapter.DeleteCommand.Connection.Open();
			}
			try
			{
				return Adapter.DeleteCommand.ExecuteNonQuery();
			}
			finally
			{
				// Closes only a connection that was closed on entry; a connection the caller
				// opened stays open, e.g. inside the caller's own transaction.
				if (state == global::System.Data.ConnectionState.Closed)
				{
					Adapter.DeleteCommand.Connection.Close();
				}
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
		[global::System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
		[global::System.ComponentModel.DataObjectMethod(global::System.ComponentModel.DataObjectMethodType.Insert, true)]
		public virtual int Insert(string FY, long ExamClassGroupID, string Grade, decimal FromPer, decimal ToPer, decimal GradePoints, long BranchId)
		{
			// FY and Grade are checked because strings may be null; the numeric arguments are
			// value types and cannot be.
			if (FY == null)
			{
				throw new global::System.ArgumentNullException("FY");
			}
			((global::MySqlConnector.MySqlParameter)Adapter.InsertCommand.Parameters[0]).Value = (object)FY;
			((global::MySqlConnector.MySqlParameter)Adapter.InsertCommand.Parameters[1]).Value = (object)ExamClassGroupID;
			if (Grade == null)
			{
				throw new global::System.ArgumentNullException("Grade");
			}
			((global::MySqlConnector.MySqlParameter)Adapter.InsertCommand.Parameters[2]).Value = (object)Grade;
			((global::MySqlConnector.MySqlParameter)Adapter.InsertCommand.Parameters[3]).Value = (object)FromPer;
			((global::MySqlConnector.MySqlParameter)Adapter.InsertCommand.Parameters[4]).Value = (object)ToPer;
			((global::MySqlConnector.MySqlParameter)Adapter.InsertCommand.Parameters[5]).Value = (object)GradePoints;
			((global::MySqlConnector.MySqlParameter)Adapter.InsertCommand.Parameters[6]).Value = (object)BranchId;
			global::System.Data.ConnectionState state = Adapter.InsertCommand.Connection.State;
			// Same open check as Delete: an already open connection is reused as it is.
			if ((Adapter.InsertCommand.Connection.State & global::System.Data.ConnectionState.Open) != global::System.Data.ConnectionState.Open)
			{
				Adapter.InsertCommand.Connection.Open();
			}
			try
			{
				// Returns the affected row count, normally 1 for a single-row insert.
				return Adapter.InsertCommand.ExecuteNonQuery();
			}
			finally
			{
				// Restores the closed state even when the insert throws, since the check sits in
				// finally.
				if (state == global::System.Data.ConnectionState.Closed)
				{
					Adapter.InsertCommand.Connection.Close();
				}
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
		[global::System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
		[global::System.ComponentModel.DataObjectMethod(global::System.ComponentModel.DataObjectMethodType.Update, true)]
		public virtual int Update(string FY, long ExamClassGroupID, string Grade, decimal FromPer, decimal ToPer, decimal GradePoints, long BranchId, long Original_ID)
		{
			// The same null checks as Insert, raised before the command runs, so a null FY or
			// Grade never reaches the database.
			if (FY == null)
			{
				throw new global::System.ArgumentNullException("FY");
			}
			((global::MySqlConnector.MySqlParameter)Adapter.UpdateCommand.Parameters[0]).Value = (object)FY;
			((global::MySqlConnector.MySqlParameter)Adapter.UpdateCommand.Parameters[1]).Value = (object)ExamClassGroupID;
			if (Grade == null)
			{
				throw new global::System.ArgumentNullException("Grade");
			}
			((global::MySqlConnector.MySqlParameter)Adapter.UpdateCommand.Parameters[2]).Value = (object)Grade;
			((global::MySqlConnector.MySqlParameter)Adapter.UpdateCommand.Parameters[3]).Value = (object)FromPer;
			((global::MySqlConnector.MySqlParameter)Adapter.UpdateCommand.Parameters[4]).Value = (object)ToPer;
			((global::MySqlConnector.MySqlParameter)Adapter.UpdateCommand.Parameters[5]).Value = (object)GradePoints;
			((global::MySqlConnector.MySqlParameter)Adapter.UpdateCommand.Parameters[6]).Value = (object)BranchId;
			((global::MySqlConnector.MySqlParameter)Adapter.UpdateCommand.Parameters[7]).Value = (object)Original_ID;
			// Captured for the finally block below, which closes the connection only when it was
			// closed here.
			global::System.Data.ConnectionState state = Adapter.UpdateCommand.Connection.State;
			if ((Adapter.UpdateCommand.Connection.State & global::System.Data.ConnectionState.Open) != global::System.Data.ConnectionState.Open)
			{
				Adapter.UpdateCommand.Connection.Open();
			}
			try
			{
				// Returns 0 when no row has Original_ID, so callers can detect a missing row from
				// the count.
				return Adapter.UpdateCommand.ExecuteNonQuery();
			}
			finally
			{
				// Leaves a connection the caller had open untouched, matching Delete and Insert.
				if (state == global::System.Data.ConnectionState.Closed)
				{
					Adapter.UpdateCommand.Connection.Close();
				}
			}
		}
	}
}
