////////////////////////////////////////////////////////////////////
//
//   RuntimeSettingsRoutine.cs
//
//   May be used to set the RuntimeSettings 
//   on a DataSource object that will be used to run a routine
//   on a Data Access server
////////////////////////////////////////////////////////////////////

using System.Collections;

namespace IBM.Data.Tools.db2vdbax
{
	/// <summary>
	/// RuntimeSettingsRoutine can optionally be added to a DataSource element in a save file<br>
	/// that is used to specify a routine for execution.  It holds the scripts to run<br>
	/// before and after the routine, the routine parameters, and<br>
	/// the default commit/rollback behavior that should be applied when the<br>
	/// routine is executed.<br>
	/// <br>Commit/Rollback resolution<br>
	/// none - default, take no action<br>
	/// Commit - commit the ResultSet<br>
	/// Rollback - rollback the ResultSet<br>
	/// </summary>
	public class RuntimeSettingsRoutine  {

		private string preExecScript;
		private string postExecScript;
		/// <summary>
		/// The list is stored by reference, so later changes the caller makes to it also show here.
		/// </summary>
		private ArrayList parms;
		/// <summary>
		/// Only the four-argument constructor exists, so the caller must choose a DbCommitRollback
		/// value. NONE means no commit or rollback is applied.
		/// </summary>
		private DbCommitRollback commitRollback = DbCommitRollback.NONE;

		/// <summary>
		/// constuctor
		/// </summary>
		/// <param name="preExecScript">String - path to script to execute before automatic execution of the routine</param>
		/// <param name="postExecScript">String - path to script to execute after automatic execution of the routine</param>
		/// <param name="parms">ArrayList - parameters of the routine</param>
		/// <param name="commitRollback">DbCommitRollback - commit or rollback option of connection used when executing the routine</param>
		public RuntimeSettingsRoutine(string preExecScript, string postExecScript, ArrayList parms, DbCommitRollback commitRollback)  {
			// The script paths are stored as given, and null means no script runs before or after
			// the routine.
			this.preExecScript = preExecScript;
			this.postExecScript = postExecScript;
			this.parms = parms;
			this.commitRollback = commitRollback;
		}

		/// <summary>
		/// Gets or sets the preExecScript - valid script file path accepts null
		/// </summary>
		public string PreExecScript   {
			get { return this.preExecScript; }
			set { preExecScript = value; }
		}

		
		/// <summary>
		/// Gets or sets the postExecScript - valid script file path accepts null
		/// </summary>
		public string PostExecScript   {
			get { return this.postExecScript; }
			set { postExecScript = value; }
		}

		/// <summary>
		/// Gets or sets the parms - valid array list, accepts null
		/// </summary>
		public ArrayList Parms   {
			get { return this.parms; }
			set { parms = value; }
		}

		/// <summary>
		/// Gets or sets the DbCommitRollback option - valid value in DbCommitRollback enumeration
		/// </summary>
		public DbCommitRollback CommitRollback   {
			get { return this.commitRollback; }
			set { this.commitRollback = value; }
		}
	}
}
