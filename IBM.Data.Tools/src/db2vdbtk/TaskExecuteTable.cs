/*
 * Runs a select of every column from one named table and passes the resulting DataSet and progress
 * messages to listeners through events. The constructor subscribes the requestor as a listener.
 * Run opens the connection and begins a transaction when CommitRollback is not None. It then
 * builds and executes the query, reports the result, and commits or rolls back as the setting
 * asks. Failures become messages plus a TASK_FINISHED_ERROR completion, and the connection is
 * closed in the finally block whenever DbConnection is not null.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vtask;

namespace IBM.Data.Tools.db2vdbtk
{
	[GuidAttribute("CE40DD87-E393-4118-9288-453795B596E8")]
	public class TaskExecuteTable : TaskDbAccess
	{
		private RuntimeSettingsTable runtimeSettings;
		private String tableName;

		public RuntimeSettingsTable RuntimeSettings{get{return runtimeSettings;}}
		public string TableName {get{return tableName;} set{tableName = value;}}

		public TaskExecuteTable(string tableName, RuntimeSettingsTable runtimeSettings,TaskServer taskServer,
			TaskRequestorBase taskRequestorBase, TaskManager taskManager, int taskType) : base(taskServer,
			taskRequestorBase, taskManager, taskType)
		{
			this.tableName = tableName;
			this.runtimeSettings = runtimeSettings;
			AddListener(taskRequestorBase); 
		}

		/// <summary>
		/// Listeners whose direct base type is TaskRequestor get only completion and result-set
		/// events; any other listener also receives message events. A null listener is ignored.
		/// </summary>
		public override void AddListener(TaskListener listener)
		{
			if(listener != null)
			{
				string baseName = listener.GetType().BaseType.ToString();
				if(string.Compare(baseName, "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
				{
					TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
					ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
				}
				else
				{
					TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
					ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
					MessageEvent += new MessageEventHandler(listener.TaskMessageAdded);
				}
			}
		}

		public override void Run()
		{
			// Do not send the Running event, because some of our users are blocked until they receive the
			// task Completed event.  If the user were to terminate while waiting for the Running event they
			// will be blocked forever.
			try
			{
				DbConnection.open();
				if(runtimeSettings.CommitRollback != DbCommitRollback.None)
				{
					beginTransaction();
				}

				// tableName is appended to the statement unchanged.
				string sql = "select * from " + tableName; 

				// A MaxRows of zero or less means no limit; MaxRows 100 on table T gives "select *
				// from T fetch first 100 rows only".
				if(runtimeSettings.MaxRows > 0)
				{
					bool doit = true;
					// On AS400 at V7R1M0 the fetch-first clause is left out, so the whole table is
					// returned whatever MaxRows holds.
					if(DbConnection.PlatformName == DbPlatformName.AS400 && DbConnection.PlatformVersion == DbPlatformVersion.V7R1M0)
					{
						doit = false;
					}
					if(doit) sql += " fetch first "+runtimeSettings.MaxRows.ToString() +" rows only";
				}
				AddMessage(CNLS.loadString("ExecutingSQL")+sql); // CNLS - Executing SQL
				DataSet ds = DbConnection.executeSQL(sql);
				AddResultSet(ds);
				AddMessage(CNLS.loadString("executedSuccessfully"));      // CNLS - Executed successfully
				// The commit or rollback runs only after the result set has been handed to
				// listeners.
				if(runtimeSettings.CommitRollback != DbCommitRollback.None)
				{
					commitRollback(runtimeSettings.CommitRollback);
				}
						
				completionCode = TASK_FINISHED_OKAY;
				NotifyCompleted(TASK_FINISHED_OKAY);
			}
			catch(DB2Exception de)
			{
				// Each DB2 error becomes its own message, numbered from 0, carrying its text,
				// native code, source and SQLSTATE.
				for (int i = 0; i < de.Errors.Count; i++) 
				{
					AddMessage( i +": "+ CNLS.loadString("GeneralError") +": "+
						de.Errors[i].Message +": "+ de.Errors[i].NativeError +": "+
						de.Errors[i].Source +": "+ de.Errors[i].SQLState); // CNLS - error.
				}
				completionCode = TASK_FINISHED_ERROR;
				NotifyCompleted(TASK_FINISHED_ERROR);  
			}
			catch(Exception e)
			{
				AddMessage(CNLS.loadString("GeneralErrorWindow", new string[]{e.Message}));       // CNLS - An "other" exception occurred
				completionCode = TASK_FINISHED_ERROR;
				NotifyCompleted(TASK_FINISHED_ERROR);  
			}
			finally
			{
				// Close connection to the db.
				if(DbConnection != null)DbConnection.close();
			}      
		}
	}
}
