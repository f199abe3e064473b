using System;
using System.Collections;
using System.Runtime.InteropServices;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vdbtk
{
	[GuidAttribute("721034B0-75FC-42bd-8317-5B53FDEB1A6C")]
	public class TaskExecuteScript : TaskDbAccess
	{
		private static CTrace traceMethodX = new CTrace();
		private static CTrace traceMethodRun = new CTrace();

		private string script;
		private string config;

		public string Script
		{
			get
			{
				return script;
			}

			set
			{
				script = value;
			}
		}
		public string Config
		{
			get
			{
				return config;
			}

			set
			{
				config = value;
			}
		}

		public TaskExecuteScript(string script, string config, TaskServer taskServer, TaskRequestorBase taskRequestorBase,
			TaskManager taskManager, int taskType) : base(taskServer, taskRequestorBase, taskManager, taskType)
		{
			this.script = script;
			this.config = config;
			AddListener(taskRequestorBase);
		}

		// Constructor for running without UI display
		public TaskExecuteScript(string script, string config, TaskServer taskServer, TaskManager taskManager, int taskType) : base(taskServer, null, taskManager, taskType)
		{
			this.script = script;
			this.config = config;
		}
		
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

		/// <summary>
		/// The main entry point for the thread.
		/// </summary>
		public override void Run()
		{
			traceMethodRun.enter("Run",CTrace.traceComponents.JDTASK,1,"TaskExecuteScript.cs", 40);
			// Do not send the Running event, because some of our users are blocked until they receive the
			// task Completed event.  If the user were to terminate while waiting for the Running event they
			// will be blocked forever.
			if(script != null && script.Length > 0)
			{
				try
				{
					DbConnection.open();
					// The script always runs in a transaction, independent of any runtime
					// settings.
					beginTransaction();
					executeScript(script, config);
					// Completion is not notified from Run, unlike RunSync, so listeners waiting on
					// TaskCompleted only see completionCode.
					commitRollback(DbCommitRollback.Commit);  
					this.completionCode = TASK_FINISHED_OKAY;
					traceMethodRun.text(42, "completion notify success");
					AddMessage(CNLS.loadString("executedSuccessfully"));
				}
				catch(DB2Exception)
				{
					// A rollback failure is caught so the error path still sets completion code 2
					// and closes the connection.
					try
					{
						commitRollback(DbCommitRollback.Rollback); 
					}
					catch(Exception)
					{
						AddMessage(CNLS.loadString("GeneralErrorWindow", new string[]{CNLS.loadString("ConnectionFailed")}));  // CNLS - connection failed
					}
					completionCode = TASK_FINISHED_ERROR;
					traceMethodRun.text(44, "completion notify fail");
				}
				catch(Exception e)
				{
					AddMessage(CNLS.loadString("GeneralErrorWindow", new string[]{e.Message}));       // CNLS - An "other" exception occurred
					try
					{
						commitRollback(DbCommitRollback.Rollback); 
					}
					catch(Exception)
					{
						AddMessage(CNLS.loadString("GeneralErrorWindow", new string[]{CNLS.loadString("ConnectionFailed")}));  // CNLS - connection failed
					}
					completionCode = TASK_FINISHED_ERROR;
					traceMethodRun.text(46, "completion notify fail");
				}
				finally
				{// Close connection to the db.
					if(DbConnection != null)DbConnection.close(); 
				}
			}
			traceMethodRun.exit(50, 0);
		}
		public override ArrayList RunSync()
		{
			traceMethodX.enter("RunSync",CTrace.traceComponents.JDTASK,1,"TaskExecuteScript.cs", 10);

			ArrayList resultSets = new ArrayList();
			// Do not send the Running event, because some of our users are blocked until they receive the
			// task Completed event.  If the user were to terminate while waiting for the Running event they
			// will be blocked forever.
			if(script != null && script.Length > 0)
			{
				try
				{
					DbConnection.open();
					beginTransaction();
					resultSets =executeScript(script, config);
					commitRollback(DbCommitRollback.Commit); 
					completionCode = TASK_FINISHED_OKAY;
					NotifyCompleted(TASK_FINISHED_OKAY);  
					// Listeners are notified before the success message is added.
					AddMessage(CNLS.loadString("executedSuccessfully"));
				}
				catch(DB2Exception)
				{
					try
					{
						commitRollback(DbCommitRollback.Rollback); 
					}
					catch(Exception)
					{
						AddMessage(CNLS.loadString("GeneralErrorWindow", new string[]{CNLS.loadString("ConnectionFailed")}));  // CNLS - connection failed
					}
					completionCode = TASK_FINISHED_ERROR;
					NotifyCompleted(TASK_FINISHED_ERROR);  
				}
				catch(Exception)
				{
					try
					{
						commitRollback(DbCommitRollback.Rollback); 
					}
					catch(Exception)
					{
						AddMessage(CNLS.loadString("GeneralErrorWindow", new string[]{CNLS.loadString("ConnectionFailed")}));  // CNLS - connection failed
					}
					completionCode = TASK_FINISHED_ERROR;
					NotifyCompleted(TASK_FINISHED_ERROR);  
				}
				finally
				{// Close connection to the db.
					if(DbConnection != null)DbConnection.close(); 
				}
			}
			traceMethodX.exit(20, 0);
			return resultSets;
		}

		// Run without tracing for .Net Marshalling
		public override ArrayList RunSync(out string errorMessage)
		{
			ArrayList resultSets = new ArrayList();
			errorMessage = null;
			// Do not send the Running event, because some of our users are blocked until they receive the
			// task Completed event.  If the user were to terminate while waiting for the Running event they
			// will be blocked forever.
			if(script != null && script.Length > 0)
			{
				try
				{
					DbConnection.open();
					beginTransaction();
					resultSets =executeScript(script, config);
					commitRollback(DbCommitRollback.Commit); 
					completionCode = TASK_FINISHED_OKAY;
					NotifyCompleted(completionCode);  
					AddMessage(CNLS.loadString("executedSuccessfully"));
				}
				catch(DB2Exception de   )
				{
					// All DB2 errors are joined into one string, each numbered from 0, with no
					// separator between entries.
					errorMessage = "";
					for(int i = 0; i < de.Errors.Count; i++) 
					{
						errorMessage += (i +": "+CNLS.loadString("GeneralError") 
							+": "+ de.Errors[i].Message 
							+": "+ de.Errors[i].NativeError 
							+": "+ de.Errors[i].Source 
							+": "+ de.Errors[i].SQLState); 
					}
					try
					{
						commitRollback(DbCommitRollback.Rollback); 
					}
					catch(Exception)
					{
						AddMessage(CNLS.loadString("GeneralErrorWindow", new string[]{CNLS.loadString("ConnectionFailed")}));  // CNLS - connection failed
					}
					completionCode = TASK_FINISHED_ERROR;
					NotifyCompleted(TASK_FINISHED_ERROR);  
				}
				catch(Exception e)
				{
					errorMessage = e.Message;
					try
					{
						commitRollback(DbCommitRollback.Rollback); 
					}
					catch(Exception)
					{
						AddMessage(CNLS.loadString("GeneralErrorWindow", new string[]{CNLS.loadString("ConnectionFailed")}));  // CNLS - connection failed
					}
					completionCode = TASK_FINISHED_ERROR;
					NotifyCompleted(TASK_FINISHED_ERROR);  
				}
				finally
				{// Close connection to the db.
					if(DbConnection != null)DbConnection.close(); 
				}
			}
			return resultSets;
		}
	}
}
