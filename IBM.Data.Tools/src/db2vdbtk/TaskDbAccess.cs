/*
 * Runs DB2 work for a task: it opens a platform-specific connection, controls transactions and
 * runs SQL scripts statement by statement. initializeConn must run first, because it creates the
 * connection that every other member uses. executeScript reads script options from the first
 * comment line and from comment lines inside statements, splits the script on a separator
 * character and skips statements that the platform flags exclude. On z/OS connections it first
 * runs a one-time setup call. It then sends CREATE/DROP PROCEDURE statements through the
 * stored-procedure build path and sends everything else through plain SQL execution, collecting
 * each returned DataSet.
 */
using System;
using System.Collections;
using System.Xml;
using System.Data;
using System.Runtime.InteropServices;

using Microsoft.Win32;

using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vdbax;

using IBM.Data.DB2;

namespace IBM.Data.Tools.db2vdbtk
{
	[GuidAttribute("E23C0339-6361-467f-A695-8C8D170816C8")]
	public class TaskDbAccess: Task
	{
		/// <summary>
		/// Set only by initializeConn. It stays null until then, so beginTransaction,
		/// commitRollback and executeScript need initializeConn to have run first.
		/// </summary>
		private DbConn dbConnection;
		private DbPlatformName platformName;
		private DbPlatformVersion platformVersion;

		/**
		 * ==========================================================================
		 * @c tor
		 *
		 * @o constructs a <CLASS>.
		 *
		 * @param taskServer  The <CLASS,TaskServer> which invoked the task server method that ...
		 * @param taskRequestorBase  ...
		 * 
		 * ==========================================================================
		 */
		public TaskDbAccess( TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager, int taskType )
			: base( taskServer, taskRequestorBase, taskManager, taskType)
		{
		}

		/// <summary>
		/// Chooses the connection class from the model's platform: z/OS and AS/400 get their own
		/// classes, while the UDB server, LUW, Desktop and Workgroup editions share DbConnUW.
		/// </summary>
		internal void initializeConn( ModelConn modelConn )
		{
			traceMethodInitConn.enter("initializeConn", CTrace.traceComponents.taskDb2Access, 1, "TaskDbAccess.cs", 100);
			traceMethodInitConn.text(105, modelConn.PlatformName.ToString());
			switch ( modelConn.PlatformName )
			{
				case DbPlatformName.UDB_AS:
				case DbPlatformName.UDB_LUW:
				case DbPlatformName.UDB_Desktop:
				case DbPlatformName.UDB_Workgroup:
					dbConnection = new DbConnUW(modelConn);
					break;
				case DbPlatformName.UDB_390:
					dbConnection = new DbConn390(modelConn);
					break;
				case DbPlatformName.UDB_AS400:
					dbConnection = new DbConnAS400(modelConn);
					break;
				// Any platform not listed above, including ones added later, falls back to the LUW
				// connection class.
				default:
					dbConnection = new DbConnUW(modelConn);
					break;
			}
			// These cached values back the public properties only. executeScript reads the
			// platform from dbConnection instead.
			platformName = modelConn.PlatformName;
			platformVersion = modelConn.PlatformVersion;
			traceMethodInitConn.exit(110, 0);
		}

		internal DbConn DbConnection
		{
			get {return dbConnection;}
		}

		public DbPlatformName PlatformName
		{
			get {return platformName;}
		}

		public DbPlatformVersion PlatformVersion
		{
			get {return platformVersion;}
		}

		/// <summary>
		/// The "TransactionBegan" message is added only after the connection call returns, so a
		/// failure there leaves no message.
		/// </summary>
		protected void beginTransaction()
		{
			dbConnection.beginTransaction();
			AddMessage(CNLS.loadString("TransactionBegan"));
		}
		
		/// <summary>
		/// Any value other than Commit or Rollback does nothing.
		/// </summary>
		protected void commitRollback(DbCommitRollback type)
		{
			switch (type)
			{
				case DbCommitRollback.Commit:
					dbConnection.commit();
					break;
				case DbCommitRollback.Rollback:
					dbConnection.rollback();
					break;
			}
		}
		
		/// <summary>
		/// Parses one self-closing options element and updates the caller's flags through ref. Each
		/// flag changes only when its attribute equals the on or off name, compared
		/// case-insensitively, so any other value leaves the caller's current setting in place.
		/// </summary>
		private void ProcessScriptLine(string scriptOption, bool bTestStatementSep, ref string statementSeperator, ref bool bIgnoreErrors
			,ref bool bDisplayGrid, ref bool bPlatform390, ref bool bPlatformLUW )
		{
			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				// With no resolver, the parser does not fetch external DTDs or entities named in
				// the script text.
				xmlDocument.XmlResolver = null;
				// An XML declaration is placed in front so the bare element loads as a full
				// document.
				string options = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\" ?>";
				options += scriptOption; 
				xmlDocument.LoadXml(options);
			
				if (xmlDocument != null)
				{
					XmlAttribute xmlAttribute = null;
					// The separator is taken only from the script's first line. Options found
					// later pass false here, so the separator cannot change mid-script.
					if (bTestStatementSep)
					{
						xmlAttribute = xmlDocument.DocumentElement.Attributes[SqlStatement.statementSeparator.ToString()];
						if (xmlAttribute != null)
						{
							statementSeperator = xmlAttribute.Value;
						}
					}
				
					xmlAttribute = xmlDocument.DocumentElement.Attributes[SqlStatement.errors.ToString()];
					if (xmlAttribute != null)
					{
						string ignoreErrorsValue = xmlAttribute.Value;
						// Here "errors off" means errors are ignored, so off sets bIgnoreErrors to
						// true and on sets it to false.
						if (String.Compare(SqlStatement.off.ToString(),ignoreErrorsValue, true) == 0)
						{
							bIgnoreErrors = true;
						}
						if (String.Compare(SqlStatement.on.ToString(),ignoreErrorsValue, true) == 0)
						{
							bIgnoreErrors = false;
						}
					}
				
					xmlAttribute = xmlDocument.DocumentElement.Attributes[SqlStatement.displayGrid.ToString()];
					if (xmlAttribute != null)
					{
						string val = xmlAttribute.Value;
						if (String.Compare(SqlStatement.off.ToString(),val, true) == 0)
						{
							bDisplayGrid = false;
						}
						if (String.Compare(SqlStatement.on.ToString(),val, true) == 0)
						{
							bDisplayGrid = true;
						}
					}

					xmlAttribute = xmlDocument.DocumentElement.Attributes[SqlStatement.platform390.ToString()];
					if (xmlAttribute != null)
					{
						string val = xmlAttribute.Value;
						if (String.Compare(SqlStatement.off.ToString(),val, true) == 0)
						{
							bPlatform390 = false;
						}
						if (String.Compare(SqlStatement.on.ToString(),val, true) == 0)
						{
							bPlatform390 = true;
						}
					}

					xmlAttribute = xmlDocument.DocumentElement.Attributes[SqlStatement.platformLUW.ToString()];
					if (xmlAttribute != null)
					{
						string val = xmlAttribute.Value;
						if (String.Compare(SqlStatement.off.ToString(),val, true) == 0)
						{
							bPlatformLUW = false;
						}
						if (String.Compare(SqlStatement.on.ToString(),val, true) == 0)
						{
							bPlatformLUW = true;
						}
					}
				}
			}
			catch (Exception)
			{
				//something went wrong in parsing the script options
				//use default behavior 
				//do not stop execution of the script
				//do not abort the task
			}
		}
		/// <summary>
		/// Returns the DataSets from every executed statement in script order. With errors not
		/// ignored, the first failure is rethrown and the list built so far is not returned.
		/// </summary>
		public ArrayList executeScript(string scriptContent, string config)
		{
			traceMethodX.enter("executeScript", CTrace.traceComponents.taskDb2Access, 1, "TaskDbAccess.cs", 10);
			if (config != null && config.Length != 0)
			{
				traceMethodX.xml(12,config);
			}
			ArrayList results = new ArrayList();
			// These defaults hold until an options comment changes them: stop on errors, show
			// grids and run on both platform groups.
			bool bIgnoreErrors = false;
			bool bDisplayGrid = true;
			bool bPlatform390 = true;
			bool bPlatformLUW = true;
			// Cleared after the first successful z/OS setup call, so the setup runs at most once
			// per script.
			bool bExecute390Setup = true;
			string statementSeperator = null;
			scriptContent = scriptContent.Trim();
			while (scriptContent.StartsWith("\n"))
			{
				scriptContent = scriptContent.Substring(2);
				scriptContent = scriptContent.Trim();
			}
			// The first line counts as options only if it reads like "-- <ScriptOptions
			// statementSeparator..." with the element name followed directly by the separator
			// attribute name.
			if (scriptContent.StartsWith("--"))
			{
				string all = scriptContent.Substring(2);
				all = all.Trim();
				string test = "<" + SqlStatement.ScriptOptions.ToString()
					+ " " + SqlStatement.statementSeparator.ToString();
				if (all.StartsWith(test))
				{
					// The element must be self-closing. Text up to and including "/>" is parsed,
					// and anything after it on the line is ignored.
					int n = all.IndexOf("/>");
					if (n > 0)
					{
						all = all.Substring(0,n+2);
						ProcessScriptLine(all,true,ref statementSeperator, ref bIgnoreErrors, ref bDisplayGrid, ref bPlatform390, ref bPlatformLUW);
					}
				}
			}
			//remove options/comment lines
			if (statementSeperator != null)
			{
				// When a separator came from the options line, that line is cut off at its first
				// newline. If there is no newline, the whole script was the options line and
				// nothing is left to run.
				int i = scriptContent.IndexOf("\n");
				if (i > 0)
				{
					scriptContent = scriptContent.Substring(i);
				}
				else
				{
					scriptContent = "";
				}
			}
			
			// Without a separator from the script, the user setting is used, and "@" is used when
			// that is also empty.
			if (statementSeperator == null
				|| statementSeperator.Length == 0)
			{
				UserSettingsUtil.getStatementSeparator(out statementSeperator);
				if (statementSeperator == null
					|| statementSeperator.Length == 0)
				{
					statementSeperator = "@";
				}
			}
			traceMethodX.text(15,"statementSeperator:" + statementSeperator);
			AddMessage(CNLS.loadString("ExecutingScript"));

			// Only the first character of the separator splits the script. For example, a
			// separator of "@@" splits on each '@' and leaves empty pieces, which the length check
			// below skips.
			String[] statements = scriptContent.Split(new char[] {statementSeperator[0]});
			foreach (String statement in statements)
			{
				String parseStmt = statement;
				try
				{
					parseStmt = parseStmt.Trim();
					while (parseStmt.StartsWith("\n"))
					{
						parseStmt = parseStmt.Substring(2);
						parseStmt = parseStmt.Trim();
					}
					traceMethodX.sql(20, parseStmt);
					// process all comments
					while (parseStmt.StartsWith("--"))
					{
						parseStmt = parseStmt.Substring(2);
						// script options given in a comment line
						if (parseStmt != null && parseStmt.Length != 0)
						{
							string optionLine = parseStmt.Trim();
							string test = "<" + SqlStatement.ScriptOptions.ToString();
							if (optionLine.StartsWith(test))
							{
								int n = optionLine.IndexOf("/>");
								if (n > 0)
								{
									String all = optionLine.Substring(0,n+2);
									if (all != null || all.Length != 0)
									{
										String dummyString = "";
										// The separator goes into a throwaway string, so only the
										// other flags can change here.
										ProcessScriptLine(all, false, ref dummyString, ref bIgnoreErrors, ref bDisplayGrid, ref bPlatform390, ref bPlatformLUW);
									}
								}
							}
						}

						// The newline is kept and trimmed away below. A comment with no newline
						// means the piece held only comments, so it is dropped.
						int idx = parseStmt.IndexOf("\n");
						if (idx >= 0)
						{
							parseStmt = parseStmt.Substring(idx);
						}
						else
						{
							//no more content in the comment line
							parseStmt = null;
							break;
						}
						parseStmt = parseStmt.Trim();
						while (parseStmt.StartsWith("\n"))
						{
							parseStmt = parseStmt.Substring(2);
							parseStmt = parseStmt.Trim();
						}
					}
					if (parseStmt != null && parseStmt.Length != 0)
					{
						traceMethodX.sql(30, parseStmt);
						AddMessage(CNLS.loadString("ExecutingSQL") + parseStmt);
						traceMethodX.sql(31, "Conn Platform:" + this.dbConnection.PlatformName.ToString());
						traceMethodX.sql(32, "Platform Script option:platform390:" + bPlatform390.ToString());
						traceMethodX.sql(33, "Platform Script option:platformLUW:" + bPlatformLUW.ToString());

						// A statement runs only on a z/OS connection with platform390 on, or on a
						// UDB server, Desktop, Workgroup or LUW connection with platformLUW on.
						// AS/400 connections never match, so their statements are announced but
						// not executed.
						if ((bPlatform390 && this.dbConnection.PlatformName == DbPlatformName.UDB_390)
							||((bPlatformLUW && this.dbConnection.PlatformName == DbPlatformName.UDB_AS)
							    ||(bPlatformLUW && this.dbConnection.PlatformName == DbPlatformName.UDB_Desktop)
                                ||(bPlatformLUW && this.dbConnection.PlatformName == DbPlatformName.UDB_Workgroup)
								||(bPlatformLUW && this.dbConnection.PlatformName == DbPlatformName.UDB_LUW)
								))
						{
							DataSet ds = null;
							bool bHandled = false;
							if (this.dbConnection.PlatformName == DbPlatformName.UDB_390)
							{
								bool checkStatus = false;
								if (bExecute390Setup)
								{
									// This setup call passes no statement, procedure or config,
									// only QUERYLEVEL. getExecStatus throws unless the status is
									// accepted, so the thrown DataSet XML reaches the catch blocks
									// below.
									ds = dbConnection.executeSQL390(null,null,null,SPBuildOptions.QUERYLEVEL);
									checkStatus = getExecStatus(ds);
									if (!checkStatus)
									{
										if (ds != null)
										{
											throw new Exception(ds.GetXml());
										}
										else
										{
											throw new Exception(CNLS.loadString("GeneralError"));								
										}
									}
									bExecute390Setup = false;
									traceMethodX.text(32, bExecute390Setup.ToString());
								}
								ds = null;						
								// On success, bHandled is true only for a CREATE or DROP PROCEDURE
								// that the z/OS build path accepted. Its DataSet is shown as XML
								// text instead of a grid.
								checkStatus = handle390SPOperations(parseStmt, config, out ds, ref bHandled);
													
								if (ds != null)
								{
									if (bDisplayGrid)
									{
										AddMessage(ds.GetXml());
									}
									results.Add(ds);
									traceMethodX.xml(35, ds.GetXml());
								}							
							}
							// Non-z/OS statements and z/OS statements that the stored-procedure
							// path did not take go through plain SQL execution.
							if (!bHandled)
							{
								ds = dbConnection.executeSQL(parseStmt);
								if (ds != null)
								{
									if (bDisplayGrid)
									{
										AddResultSet(ds);
									}
									results.Add(ds);
									traceMethodX.xml(40, ds.GetXml());
								}
							}
						}
					}
				}
				catch (DB2Exception e)
				{
					// Each driver error is reported with its index, message, native code, source
					// and SQLSTATE.
					for (int error = 0; error < e.Errors.Count; error++ )
					{
						AddMessage(error + ": " + CNLS.loadString("GeneralError") + ": " + e.Errors[error].Message
							+ ": " + e.Errors[error].NativeError + ": " + e.Errors[error].Source
							+ ": " + e.Errors[error].SQLState);
					}
					// When errors are ignored, the loop moves on to the next statement, and
					// earlier results are kept.
					if (!bIgnoreErrors)
					{
						throw e;
					}
				}
				catch (System.Exception e)
				{
					// This block also catches the DataSet XML exceptions thrown by getExecStatus
					// and the setup check.
					string[] args = new String[1];
					args[0] = e.Message;
					AddMessage(CNLS.loadString("GeneralErrorWindow", args));
					if (!bIgnoreErrors)
					{
						throw e;
					}
				}
			}
			traceMethodX.exit(50, 0);
			return results;
		}

		/// <summary>
		/// Returns false without calling the connection when the statement is not a procedure
		/// create or drop. getActionType takes the procedure name and build option from a copy of
		/// the statement, and the full statement is still passed on for execution.
		/// </summary>
		private bool handle390SPOperations(string statementToExecute, string config, out DataSet ds, ref bool bHandled)
		{
			bool retValue = false;
			bHandled = false;
			ds = null;

			if (statementToExecute == null || statementToExecute.Length == 0)
			{
				return retValue;
			}
			string procName = statementToExecute;
			SPBuildOptions buildOption = SPBuildOptions.NONE;

			retValue = getActionType(ref procName, ref buildOption);
			if (retValue == false)
			{
				//not a SP operation simply return
				return retValue;
			}
			retValue = perform390Handling(statementToExecute, procName, config, buildOption, out ds);
			if (retValue == true)
				bHandled = true;
			return retValue;
		}

		/// <summary>
		/// An empty XmlDocument is passed when there is no config. Malformed config makes LoadXml
		/// throw, and executeScript's catch blocks report it.
		/// </summary>
		private bool perform390Handling(string statementToExecute, string procName, string config, SPBuildOptions buildOption, out DataSet ds)
		{
			bool retValue = false;
			XmlDocument xmlDoc = null;
			ds = null;
			if (statementToExecute == null || statementToExecute.Length == 0
				|| procName == null || procName.Length == 0)
			{
				return retValue;
			}

			xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			if (config != null && config.Length != 0)
			{
				xmlDoc.LoadXml(config);
			}
			ds = dbConnection.executeSQL390(statementToExecute, procName, xmlDoc, buildOption);
			retValue = getExecStatus(ds);
			return retValue;
		}

		/// <summary>
		/// Looks at the first row of the table named by RoutineConstant.OUTPUT and reads the column
		/// of the same name. Status "1.15" or "0" gives true, and every other outcome throws,
		/// either with the DataSet XML or with the general error text when the table or its rows
		/// are missing.
		/// </summary>
		private bool getExecStatus(DataSet ds)
		{
			bool retValue = false;
			if (ds != null
				&& ds.Tables.Count != 0
				&& ds.Tables[RoutineConstant.OUTPUT.ToString()] != null
				&& ds.Tables[RoutineConstant.OUTPUT.ToString()].Rows.Count != 0)
			{
				DataRow rw = ds.Tables[RoutineConstant.OUTPUT.ToString()].Rows[0];
				if (rw[RoutineConstant.OUTPUT.ToString()] != null)
				{
					string status = (string) rw[RoutineConstant.OUTPUT.ToString()];
					if (status != null && status.Length != 0)
					{
						//1.15 indicates create procedure
					
						if (string.Compare(status, "1.15") == 0)
						{
							retValue = true;
						}
						//0 indicates drop stored procedure
						else if (string.Compare(status, "0") == 0)
						{
							retValue = true;
						}
						else
						{
							throw new Exception(ds.GetXml());
						}
					}
					else
					{
						throw new Exception(ds.GetXml());								
					}
				}
				else
				{
					throw new Exception(ds.GetXml());
				}
			}
			else
			{
				throw new Exception(CNLS.loadString("GeneralError"));								
			}
			return retValue;
		}
		/// <summary>
		/// Rewrites parseStmt to the bare procedure name. For example, "CREATE PROCEDURE S.P1 (IN X
		/// INT)" matches CREATE (BUILD) and loses 6 characters, then loses "PROCEDURE" and is
		/// trimmed to "S.P1 (IN X INT)". The space at index 4 cuts it to "S.P1", and the result is
		/// true.
		/// </summary>
		private bool getActionType(ref string parseStmt, ref SPBuildOptions buildOptions)
		{
			bool retValue = false;
			char[] space = {' '};
			string[] strArray = null;
			try
			{
				//get create or drop
				if (parseStmt != null && parseStmt.Length != 0)
				{
					parseStmt = parseStmt.Trim();

					if (parseStmt != null && parseStmt.Length != 0)
					{
						// Splitting with a count of 2 separates the first word from the rest; only
						// the first word is compared.
						strArray = parseStmt.Split(space, 2);
						if (strArray != null && strArray.Length != 0
							&& strArray[0] != null && strArray[0].Length != 0)
						{
							if (String.Compare(strArray[0], SqlStatement.CREATE.ToString(), true) == 0)
							{
								buildOptions = SPBuildOptions.BUILD;
								// The cut of 6 matches the length of the CREATE keyword.
								parseStmt = parseStmt.Substring(6);
							}
							else if (String.Compare(strArray[0], SqlStatement.DROP.ToString(), true) == 0)
							{
								// For "DROP PROCEDURE P1", DESTROY is set only when text remains
								// after the keyword.
								parseStmt = parseStmt.Substring(4);
								parseStmt = parseStmt.Trim();
								if (parseStmt != null && parseStmt.Length != 0)
								{
									buildOptions = SPBuildOptions.DESTROY;
								}
							}
						}

						//get procedure
						if (parseStmt != null && parseStmt.Length != 0)
						{
							parseStmt = parseStmt.Trim();
						
							if (parseStmt != null && parseStmt.Length != 0)
							{
								// The PROCEDURE check runs even when the first word was neither
								// CREATE nor DROP, so a statement beginning with PROCEDURE returns
								// true with the option left as the caller passed it.
								strArray = parseStmt.Split(space, 2);
								if (strArray != null && strArray.Length != 0
									&& strArray[0] != null && strArray[0].Length != 0
									&& String.Compare(strArray[0], SqlStatement.PROCEDURE.ToString(), true) == 0)
								{
									parseStmt = parseStmt.Substring(SqlStatement.PROCEDURE.ToString().Length);

									if (parseStmt != null && parseStmt.Length != 0)
									{
										parseStmt = parseStmt.Trim();
						
										//get start of stored proc name
										if (parseStmt != null && parseStmt.Length != 0)
										{
											char[] specialChars = {' ', '\n', '('};
											// The name ends at the first space, newline or
											// parenthesis. A name that starts with "(" gives 0
											// here and the result is false.
											int n = parseStmt.IndexOfAny(specialChars);
											if (n > 0)
											{
												parseStmt = parseStmt.Substring(0,n);

												if (parseStmt != null && parseStmt.Length != 0)
												{
													parseStmt = parseStmt.Trim();
											
													if (parseStmt != null && parseStmt.Length != 0)
													{
														retValue = true;
													}
												}
											}
											else 
											{
												// No delimiter means the rest is the whole name; for
												// example "DROP PROCEDURE P1" leaves "P1".
												retValue = true;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			catch
			{
				// Any exception during parsing is treated as "not a procedure statement".
				retValue = false;
			}
			return retValue;
		}

		/// <summary>
		/// Runs the script with no stored-procedure config and discards the returned result list.
		/// </summary>
		public void executeScript(string script)
		{
			executeScript(script, null);
		}

		// Trace setup
		private static CTrace traceMethodX = new CTrace();
		/// <summary>
		/// Both trace objects are static, so every instance shares them.
		/// </summary>
		private static CTrace traceMethodInitConn = new CTrace();

	}
}
