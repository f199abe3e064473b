////////////////////////////////////////////////////////////////////
//
//   RuntimeSettingsTable.cs
//
//   May be used to set the RuntimeSettings 
//   on a DataSource object that will be used to run a query
//   against a Data Access server
////////////////////////////////////////////////////////////////////

using System.Collections;

namespace IBM.Data.Tools.db2vdbax
{
	/// <summary>
	/// RuntimeSettingsTable can optionally be added to a DataSource element in a save file<br>
	/// that is used to specify a static query for execution.  One parameter is the<br>
	/// maximum number of rows to return from an executionRowsSet;  the other is<br>
	/// the default commit/rollback behavior that should be applied when the<br>
	/// query is executed;  both of these settings will be applicable unless<br>
	/// the <ExecutionOptions/> element in the save file overrides the setting.<br>
	/// <br>Commit/Rollback resolution<br>
	/// none - default, take no action<br>
	/// Commit - commit the ResultRowSet<br>
	/// Rollback - rollback the ResultRowSet<br>
	/// </summary>
	public class RuntimeSettingsTable {

		/// <summary>
		/// No range check is made here. Callers are expected to keep the value within 0 to
		/// int.MaxValue.
		/// </summary>
		private int maxRows;
		private DbCommitRollback commitRollback = DbCommitRollback.NONE;

		/// <summary>
		/// Created once and never replaced. Columns exposes this same list, so callers add or
		/// remove columns through it.
		/// </summary>
		private ArrayList columnsList = new ArrayList();

		/// <summary>
		/// constuctor
		/// </summary>
		/// <param name="maxRows">int - maximum number of rows for resultRowSet - value on the interval [0 - int.Max]</param>
		/// <param name="commitRollback">DbCommitRollback - commit or rollback option of connection used when executing the static query</param>
		public RuntimeSettingsTable(int maxRows, DbCommitRollback commitRollback)  {
			// The column list starts empty regardless of the arguments.
			this.maxRows = maxRows;
			this.commitRollback = commitRollback;
		}

		/// <summary>
		/// Gets or sets the DbCommitRollback option - valid value of DbCommitRollback enumeration
		/// </summary>
		public DbCommitRollback CommitRollback   {
			get { return this.commitRollback; }
			set { this.commitRollback = value; }
		}

		/// <summary>
		/// Gets or sets the maximum number of rows to fetch - valid value on the interval [0 - int.max]
		/// </summary>
		public int MaxRows   {
			get { return this.maxRows; }
			set { maxRows = value; }
		}

		/// <summary>
		/// Gets the array list of columns for the result set
		/// </summary>
		public ArrayList Columns  {
			get { return this.columnsList; }
		}
	}
}
