using System;
using System.Collections;
using System.Data;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vtask;
using IBM.Data.DB2;
using System.Runtime.InteropServices;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vdbtk
{
	[GuidAttribute("2C3F8076-E192-474e-9A6A-E1EED2C65087")]
	public class TaskExecuteRoutine : TaskDbAccess
	{
		private static CTrace traceMethodX = new CTrace();
		public readonly string RoutineName;
		public readonly ObjectType RoutineType;
		public readonly RuntimeSettingsRoutine RuntimeSettings;

		private bool bDisplayGrid = true;

		public TaskExecuteRoutine(string routineName, ObjectType routineType, RuntimeSettingsRoutine settings, TaskServer taskServer,
			TaskRequestorBase taskRequestorBase, TaskManager taskManager, int taskType) : base(taskServer, taskRequestorBase, taskManager, taskType)
		{
			RoutineName = routineName;
			RoutineType = routineType;
			RuntimeSettings = settings;
			AddListener(taskRequestorBase); 
		}

		public bool DisplayGrid {set{bDisplayGrid = value;}get{return bDisplayGrid;}}

		public override void AddListener(TaskListener listener)
		{
			if(listener != null)
			{
				// Only the immediate base type is compared, so a listener two levels below
				// TaskRequestor is treated as any other listener and also receives messages.
				string baseName = listener.GetType().BaseType.ToString();
				if(string.Compare(baseName, "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
				{
					// Listeners deriving directly from TaskRequestor get completion and result set
					// events but no message events.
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
		/// Order matters: the transaction begins before the pre script so that script, the routine
		/// and the post script commit or roll back together.
		/// </summary>
		public override void Run()
		{
			// Do not send the Running event, because some of our users are blocked until they receive the
			// task Completed event.  If the user were to terminate while waiting for the Running event they
			// will be blocked forever.
			try
			{
				DbConnection.open();
				// With None no transaction is opened, so each statement stands on its own and
				// nothing is committed or rolled back here.
				if(RuntimeSettings.CommitRollback != DbCommitRollback.None)
				{
					beginTransaction();
				}

				if(RuntimeSettings.PreExecScript != null && RuntimeSettings.PreExecScript.Length > 0)
				{
					AddMessage("Executing Pre Exec Script"); // CNLS - skip this, since we are not sure where it will be used yet.
					executeScript(RuntimeSettings.PreExecScript);
					AddMessage("Pre Exec Script completed");	  // CNLS - skip this, since we are not sure where it will be used yet.
				}
							
				executeRoutine();

				if(RuntimeSettings.PostExecScript != null && RuntimeSettings.PostExecScript.Length > 0)
				{
					AddMessage("Executing Post Exec Script"); // CNLS - skip this, since we are not sure where it will be used yet.
					executeScript(RuntimeSettings.PostExecScript);
					AddMessage("Post Exec Script completed");	  // CNLS - skip this, since we are not sure where it will be used yet.
				}

				if(RuntimeSettings.CommitRollback != DbCommitRollback.None)
				{
					commitRollback(RuntimeSettings.CommitRollback);
				}
						
				// Completion code 1 means success and 2 means failure; completionCode is set
				// before NotifyCompleted so listeners reading it see the final value.
				completionCode = TASK_FINISHED_OKAY;
				NotifyCompleted(TASK_FINISHED_OKAY);
			}
			catch(DB2Exception de)
			{
				// Each DB2 error in the exception becomes its own message, numbered from 0, with
				// native code, source and SQLSTATE.
				for (int i = 0; i < de.Errors.Count; i++) 
				{
					AddMessage(i +": "+CNLS.loadString("GeneralError") +": "+ de.Errors[i].Message +": "+ de.Errors[i].NativeError +": "+ de.Errors[i].Source +": "+ de.Errors[i].SQLState); 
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

		/// <summary>
		/// Same sequence as Run, but returns the collected result sets; on failure an empty list is
		/// returned.
		/// </summary>
		public override ArrayList RunSync()
		{
			traceMethodX.enter("RunSync",CTrace.traceComponents.JDTASK,1,"TaskExecuteRoutine.cs", 10);
			ArrayList resultSets = new ArrayList();
			try
			{
				DbConnection.open();
				if(RuntimeSettings.CommitRollback != DbCommitRollback.None)
				{
					beginTransaction();
				}

				if(RuntimeSettings.PreExecScript != null && RuntimeSettings.PreExecScript.Length > 0)
				{
					AddMessage("Executing Pre Exec Script"); // CNLS - skip this, since we are not sure where it will be used yet.
					executeScript(RuntimeSettings.PreExecScript);
					AddMessage("Pre Exec Script completed");	  // CNLS - skip this, since we are not sure where it will be used yet.
				}

				resultSets = executeRoutine();

				if(RuntimeSettings.PostExecScript != null && RuntimeSettings.PostExecScript.Length > 0)
				{
					AddMessage("Executing Post Exec Script"); // CNLS - skip this, since we are not sure where it will be used yet.
					executeScript(RuntimeSettings.PostExecScript);
					AddMessage("Post Exec Script completed");	  // CNLS - skip this, since we are not sure where it will be used yet.
				}
                  
				if(RuntimeSettings.CommitRollback != DbCommitRollback.None)
				{
					commitRollback(RuntimeSettings.CommitRollback);
				}
						
				completionCode = TASK_FINISHED_OKAY;
				NotifyCompleted(TASK_FINISHED_OKAY);
			}
			catch(DB2Exception)
			{
				// The explicit rollback here undoes pre script and routine work when any step
				// fails.
				commitRollback(DbCommitRollback.Rollback);
				completionCode = TASK_FINISHED_ERROR;
				NotifyCompleted(TASK_FINISHED_ERROR);  
			}
			catch(Exception)
			{
				commitRollback(DbCommitRollback.Rollback);
				completionCode = TASK_FINISHED_ERROR;
				NotifyCompleted(TASK_FINISHED_ERROR);  
			}
			finally
			{
				// Close connection to the db.
				if(DbConnection != null)DbConnection.close();
			}      
			traceMethodX.exit(20, 0);
			return resultSets;
		}

		// Run without tracing for .Net Marshalling
		public override ArrayList RunSync(out string errorMessage)
		{
			ArrayList resultSets = new ArrayList();
			errorMessage = null;
			try
			{
				DbConnection.open();
				if(RuntimeSettings.CommitRollback != DbCommitRollback.None)
				{
					beginTransaction();
				}

				if(RuntimeSettings.PreExecScript != null && RuntimeSettings.PreExecScript.Length > 0)
				{
					AddMessage("Executing Pre Exec Script"); // CNLS - skip this, since we are not sure where it will be used yet.
					executeScript(RuntimeSettings.PreExecScript);
					AddMessage("Pre Exec Script completed");	  // CNLS - skip this, since we are not sure where it will be used yet.
				}

				resultSets = executeRoutine();

				if(RuntimeSettings.PostExecScript != null && RuntimeSettings.PostExecScript.Length > 0)
				{
					AddMessage("Executing Post Exec Script"); // CNLS - skip this, since we are not sure where it will be used yet.
					executeScript(RuntimeSettings.PostExecScript);
					AddMessage("Post Exec Script completed");	  // CNLS - skip this, since we are not sure where it will be used yet.
				}
                  
				if(RuntimeSettings.CommitRollback != DbCommitRollback.None)
				{
					commitRollback(RuntimeSettings.CommitRollback);
				}
						
				completionCode = TASK_FINISHED_OKAY;
				NotifyCompleted(TASK_FINISHED_OKAY);
			}
			catch(Exception e)
			{
				errorMessage = e.Message;	// CNLS - msg-proc received an "other" exception
				commitRollback(DbCommitRollback.Rollback);
				completionCode = TASK_FINISHED_ERROR;
				NotifyCompleted(TASK_FINISHED_ERROR);  
			}
			finally
			{
				// Close connection to the db.
				if(DbConnection != null)DbConnection.close();
			}      
			return resultSets;
		}

		/// <summary>
		/// Builds and runs the statement for RoutineType; a type not listed here runs nothing and
		/// still reports success.
		/// </summary>
		public ArrayList executeRoutine()
		{
			this.AddMessage(CNLS.loadString("ExecutingRoutine") + RoutineName); // CNLS - Executing routine
			ArrayList resultSets = new ArrayList();
			string sql = null;
			DataSet ds = null;
			switch(RoutineType)
			{
				case ObjectType.TABLE_FUNCTION:{
					// A table function must be wrapped in TABLE(...) with a correlation name to be
					// selected from, e.g. "select * from table (F(INTEGER(5)) ) as z".
					sql ="select * from table (" + RoutineName + "(";
					addParamsUdf(ref sql);
					sql += ") ) as z";
					ds = DbConnection.executeSQL(sql, RuntimeSettings.Parms);
                    if (ds != null)
                    {
                        resultSets.Add(ds);
                        // The data set is always returned to the caller; DisplayGrid only controls
                        // whether listeners get it as well.
                        if (this.DisplayGrid == true)
                            this.AddResultSet(ds);
                    }
					break;
				}
				case ObjectType.SCALAR_FUNCTION:{
					// On AS400 the scalar function is selected from SYSIBM.SYSDUMMY1; other
					// platforms use a VALUES clause.
					if(DbConnection.PlatformName == DbPlatformName.AS400)
					{
						sql = "Select " + RoutineName + "(";
						addParamsUdf(ref sql);
						sql += " ) from SYSIBM.SYSDUMMY1";
					}
					else
					{
						sql = "VALUES " + RoutineName + "(";
						addParamsUdf(ref sql);
						sql += ")";
					}
					ds = DbConnection.executeSQL(sql, RuntimeSettings.Parms);
                    if (ds != null)
                    {
                        resultSets.Add(ds);
                        if (this.DisplayGrid == true)
                            this.AddResultSet(ds);
                    }
					break;
				}
				case ObjectType.PROCEDURE: case ObjectType.PL:{
					// Procedures are called by name with the parameter objects, so output
					// parameters are not inlined into text.
					ds = DbConnection.executeSP(RoutineName, RuntimeSettings.Parms);
                    if (ds != null)
                    {
                        resultSets.Add(ds);
                        if (this.DisplayGrid == true)
                            this.AddResultSet(ds);
                    }
					break;
				}
			}
			this.AddMessage(CNLS.loadString("executedSuccessfully"));
			return resultSets;
		}

		/// <summary>
		/// Inlines input and inout parameter values as typed cast literals, e.g. a VARCHAR value
		/// O'Neil becomes VARCHAR('O''Neil'); output parameters are skipped.
		/// </summary>
		private void addParamsUdf(ref string sql)
		{
			bool firstParm = true;
			if(RuntimeSettings.Parms == null) return;
			foreach (DB2Parameter parm in RuntimeSettings.Parms)
			{
				if(parm.Direction == ParameterDirection.InputOutput || parm.Direction == ParameterDirection.Input)
				{
					// A comma goes before every parameter but the first that is emitted.
					if(firstParm != true) {sql += ",";}else{firstParm = false;}
					string parmType = IBMDB2DataType.GetDB2TypeFromIBMDataDB2DtypeEnum(parm.DB2Type);	
					switch(parm.DB2Type)
					{
						case DB2Type.SmallInt:
						case DB2Type.Integer:
						case DB2Type.BigInt:
						case DB2Type.Numeric:
						case DB2Type.Decimal:
						case DB2Type.Double:
						{
							// Numeric values are written unquoted; a null Value gives an empty cast and
							// fails the whole task.
							sql += parmType + "(" + Convert.ToString(parm.Value, System.Globalization.CultureInfo.InvariantCulture) + ")";
							break;
						}
						default:
						{
							// Doubling each single quote keeps the value inside one SQL string
							// literal.
							sql += parmType + "('" + parm.Value.ToString().Replace("'", "''") + "')";
							break;
						}
					};
				}
			}
		}

		/// <summary>
		/// Like addParamsUdf but without the type cast, and quoting is done by
		/// DbUtil.getSingleQuotedNameForObject.
		/// </summary>
		private void addParams(ref string sql)
		{
			bool firstParm = true;
			if(RuntimeSettings.Parms == null) return;
			foreach (DB2Parameter parm in RuntimeSettings.Parms)
			{
				if(parm.Direction == ParameterDirection.InputOutput || parm.Direction == ParameterDirection.Input)
				{
					if(firstParm != true) {sql += ",";}else{firstParm = false;}
					switch(parm.DB2Type)
					{
						case DB2Type.SmallInt:
						case DB2Type.Integer:
						case DB2Type.BigInt:
						case DB2Type.Numeric:
						case DB2Type.Decimal:
						case DB2Type.Double:
						{
							sql += parm.Value.ToString();
							break;
						}
						default:
						{
							string p = parm.Value.ToString();
							DbUtil.getSingleQuotedNameForObject(ref p);
							sql += "'" + p + "'";
							break;
						}
					}
				}
			}
		}
	}
}
