/*
 * Integration tests that drive the explorer's task layer against a live database. A class fixture
 * creates a schema holding tables, a view, a procedure and two functions once for the test class,
 * and drops it on disposal. Each test asks TaskServerDataAccess for a task bound to the fixture's
 * connection, a TaskManager and a Requestor. The Requestor starts the task and blocks until the
 * task's completion callback records its code. Result sets reach the requestor's callback in the
 * order the tasks produce them, and the tests read them back as comma-joined column values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vdbtk;
using IBM.Data.Tools.db2vtask;
using Xunit;

namespace BackEnd.Tests
{
	/// <summary>
	/// The tasks' objects in the README's database, made in PostgreSQL's own dialect, in a schema of
	/// their own that the connection names as its default owner.
	/// </summary>
	public class TaskDatabase : IDisposable
	{
		/// <summary>
		/// Execute opens a new connection with this string on every call, apart from the ModelConn
		/// the tasks use.
		/// </summary>
		public const string ConnString = "database=SAMPLE;user id=db2inst1;password=db2inst1";
		public readonly ModelConn Conn = new ModelConn("TASKTESTS", "SAMPLE", "db2inst1", "db2inst1", "tasktests", true);
		/// <summary>
		/// Read from the catalog after the procedure is created, because the details test looks the
		/// procedure up by this name rather than by TT_PROC.
		/// </summary>
		public readonly string ProcSpecificName;

		public TaskDatabase()
		{
			// Dropping the schema first means a run that stopped before Dispose leaves nothing
			// behind to make CREATE fail. With the seed rows, the view yields BOB and CY (ids
			// above 1), tt_proc(3, ?, 5) gives b = 30 and c = 8, and tt_emps(2) gives ANN and BOB.
			Execute("DROP SCHEMA IF EXISTS tasktests CASCADE; CREATE SCHEMA tasktests;"
				+ "CREATE TABLE tasktests.tt_emp (id integer PRIMARY KEY, name varchar(20) NOT NULL);"
				+ "INSERT INTO tasktests.tt_emp VALUES (1, 'ANN'), (2, 'BOB'), (3, 'CY');"
				+ "CREATE TABLE tasktests.tt_script (note varchar(20));"
				+ "CREATE VIEW tasktests.tt_emp_v AS SELECT name FROM tasktests.tt_emp WHERE id > 1;"
				+ "CREATE PROCEDURE tasktests.tt_proc(IN a integer, OUT b integer, INOUT c integer) LANGUAGE plpgsql"
				+ " AS 'BEGIN b := a * 10; c := c + a; END';"
				+ "CREATE FUNCTION tasktests.tt_add(a integer, b integer) RETURNS integer LANGUAGE sql AS 'SELECT a + b';"
				+ "CREATE FUNCTION tasktests.tt_emps(n integer) RETURNS TABLE (id integer, name varchar) LANGUAGE sql"
				+ " AS 'SELECT id, name FROM tasktests.tt_emp WHERE id <= n ORDER BY id';");
			// ExecuteScalar returns the first column of the first row. The schema holds only one
			// procedure, so that row is tt_proc's. The schema name is given in upper case, as the
			// catalog holds it.
			ProcSpecificName = (string)Execute("SELECT SPECIFICNAME FROM SYSCAT.PROCEDURES WHERE PROCSCHEMA = 'TASKTESTS'");
			// the platform as the explorer finds it when the connection is added
			DbPlatformName name;
			DbPlatformVersion version;
			string connString;
			// The connection string that comes back is not used; only the platform and version are
			// copied onto Conn.
			DbUtil.dummyOpenGetPlatform(Conn, out name, out version, out connString);
			Conn.PlatformName = name;
			Conn.PlatformVersion = version;
		}

		/// <summary>
		/// Runs once, after every test of the class has finished, and removes all the objects the
		/// constructor made.
		/// </summary>
		public void Dispose() { Execute("DROP SCHEMA tasktests CASCADE"); }

		/// <summary>
		/// Each call uses its own connection, which is disposed on return. It returns the scalar of
		/// the first row, or null when the statement gives no rows. Several statements joined by
		/// semicolons go to the server as one command text.
		/// </summary>
		public static object Execute(string sql)
		{
			using (DB2Connection conn = new DB2Connection())
			{
				conn.ConnectionString = ConnString;
				conn.Open();
				using (DB2Command command = new DB2Command(sql, conn))
					return command.ExecuteScalar();
			}
		}
	}

	/// <summary>
	/// xUnit builds a new instance for each test, so the server, manager and requestor start fresh
	/// every time, while db is shared by all tests.
	/// </summary>
	public class TaskTests : IClassFixture<TaskDatabase>
	{
		/// <summary>A requestor of the model's kind (its direct base is TaskRequestor): it gets the results and the ends of its tasks.</summary>
		class Requestor : TaskRequestor
		{
			/// <summary>
			/// The task each result set came from, in arrival order; the batch test uses this to
			/// check that the inner tasks ran in sequence.
			/// </summary>
			public readonly List<object> Senders = new List<object>();
			public readonly List<DataSet> Results = new List<DataSet>();
			/// <summary>
			/// The completion code of each task that has ended, keyed by the task object. The lock
			/// on this requestor guards it.
			/// </summary>
			readonly Dictionary<object, int> ends = new Dictionary<object, int>();

			/// <summary>
			/// Called from the task's side, so the lock keeps Senders and Results in step with each
			/// other and with readers on the test thread.
			/// </summary>
			public override bool TaskResultSetAdded(object sender, ResultsetEventArgs eventData)
			{
				lock (this) { Senders.Add(sender); Results.Add(eventData.Result); }
				return true;
			}

			public override bool TaskCompleted(object sender, TaskCompletedEventArgs eventData)
			{
				lock (this)
				{
					// Only the first completion reported for a sender is kept; a later report for
					// the same task does not overwrite it.
					if (!ends.ContainsKey(sender))
						ends[sender] = eventData.CompletionCode;
					// PulseAll wakes every waiter, because in a batch the inner tasks and the
					// batch task all end here and each Run waits for its own key.
					Monitor.PulseAll(this);
				}
				return true;
			}

			/// <summary>Runs the task as the explorer does, collects its messages and returns its completion code.</summary>
			public int Run(Task task, List<string> messages = null)
			{
				// The handler is attached before RunAsync so no early message is missed. The list
				// is locked because messages may arrive on another thread.
				if (messages != null)
					task.MessageEvent += (sender, e) => { lock (messages) messages.Add(e.Message); return true; };
				task.RunAsync();
				// Monitor.Wait releases the lock while it waits, which lets TaskCompleted enter.
				// The loop checks again after each wake-up, since a pulse may belong to another
				// task. Each wait is limited to 60 seconds and fails the test on timeout.
				lock (this)
				{
					while (!ends.ContainsKey(task))
						Assert.True(Monitor.Wait(this, 60000), "the task did not end");
					return ends[task];
				}
			}
		}

		readonly TaskDatabase db;
		readonly TaskServerDataAccess server = new TaskServerDataAccess();
		readonly TaskManager manager = TaskManager.createTaskManager();
		readonly Requestor requestor = new Requestor();

		public TaskTests(TaskDatabase db) { this.db = db; }

		static Filter NewFilter(FilterMode mode, params FilterElement[] elements)
		{
			Filter filter = new Filter();
			filter.Mode = mode;
			// The elements are kept in the order they are given, which is the order the filter
			// tests expect them to be joined.
			filter.FilterElements = new ArrayList(elements);
			return filter;
		}

		static FilterElement Element(FilterType type, string criteria, params string[] values)
		{
			return new FilterElement(type, criteria, new ArrayList(values));
		}

		static string Column(DataTable table, string column)
		{
			// Values are trimmed to drop the padding of fixed-length columns; for example, rows
			// ANN and BOB give "ANN,BOB". An empty table gives "".
			return string.Join(",", table.Rows.Cast<DataRow>().Select(row => row[column].ToString().Trim()));
		}

		// the one result set of a task that ended well
		DataTable Result(Task task)
		{
			// Earlier results are cleared so that Single checks this task produced exactly one
			// result set; it throws on none or on more than one.
			requestor.Results.Clear();
			Assert.Equal(Task.TASK_FINISHED_OKAY, requestor.Run(task));
			return requestor.Results.Single().Tables[0];
		}

		[Fact]
		public void ServerObjectsAreTheTablesViewsProceduresAndFunctionsThatPassTheFilter()
		{
			// The schema is given in lower case here, and the expected names are in upper case.
			// The NOT IN element removes tt_script, so the table query finds only TT_EMP.
			Filter filter = NewFilter(FilterMode.AND, Element(FilterType.SCHEMA, "IN", "tasktests"),
				Element(FilterType.NAME, "startswith", "tt_"), Element(FilterType.NAME, "NOT IN", "tt_script"));
			// Each tuple holds the object type, the result column that names the object, and the
			// expected names in result order. Both functions come back for Udf.
			var expected = new[] { (ObjectType.Table, "TABNAME", "TT_EMP"), (ObjectType.View, "TABNAME", "TT_EMP_V"),
				(ObjectType.StoredProc, "PROCNAME", "TT_PROC"), (ObjectType.Udf, "FUNCNAME", "TT_ADD,TT_EMPS") };
			foreach (var (type, column, names) in expected)
			{
				Assert.Equal(names, Column(Result(server.createTaskGetServerObjects(type, filter, requestor, manager, db.Conn)), column));
			}
			// elements joined by OR still meet the type test as a whole: the view is no table
			Filter either = NewFilter(FilterMode.OR, Element(FilterType.NAME, "IN", "TT_EMP_V"), Element(FilterType.NAME, "IN", "TT_EMP"));
			Assert.Equal("TT_EMP", Column(Result(server.createTaskGetServerObjects(ObjectType.Table, either, requestor, manager, db.Conn)), "TABNAME"));
		}

		[Fact]
		public void ObjectDetailsAreTheColumnsOfATableOrViewAndTheParametersOfAProcedure()
		{
			// The procedure is looked up by its specific name, and its parameter modes come back
			// in declaration order.
			var expected = new[] { (ObjectType.Table, "TT_EMP", "COLNAME", "ID,NAME"), (ObjectType.View, "TT_EMP_V", "COLNAME", "NAME"),
				(ObjectType.StoredProc, db.ProcSpecificName, "PARM_MODE", "IN,OUT,INOUT") };
			foreach (var (type, name, column, values) in expected)
			{
				Assert.Equal(values, Column(Result(server.createTaskGetServerObjectDetails(type, "TASKTESTS", name, requestor, manager, db.Conn)), column));
			}
		}

		[Fact]
		public void ObjectsDetailsAreTheColumnsOrParametersOfTheObjectsThatPassTheFilter()
		{
			// The filter names one table and one function; each object-type query keeps only the
			// names of its own kind.
			Filter filter = NewFilter(FilterMode.AND, Element(FilterType.SCHEMA, "IN", "TASKTESTS"), Element(FilterType.NAME, "IN", "TT_EMP", "TT_ADD"));
			Assert.Equal("ID,NAME", Column(Result(server.createTaskGetServerObjectsDetails(ObjectType.Table, filter, requestor, manager, db.Conn)), "COLNAME"));
			DataTable parms = Result(server.createTaskGetServerObjectsDetails(ObjectType.Udf, filter, requestor, manager, db.Conn));
			// Only rows with ROWTYPE 'P' are kept, which here are the parameters A and B; any
			// other rows of the function's details are dropped.
			parms.DefaultView.RowFilter = "ROWTYPE = 'P'";
			Assert.Equal("A,B", Column(parms.DefaultView.ToTable(), "PARMNAME"));
		}

		static DB2Parameter Int(string name, ParameterDirection direction, object value)
		{
			// An integer parameter; outputs are passed a null Value and are filled in by the call.
			return new DB2Parameter(name, DB2Type.Integer) { Direction = direction, Value = value };
		}

		DataSet RunRoutine(string name, ObjectType type, params DB2Parameter[] parms)
		{
			requestor.Results.Clear();
			// The parameters are passed in the order given, and the routine's work is committed
			// afterwards.
			RuntimeSettingsRoutine settings = new RuntimeSettingsRoutine(null, null, new ArrayList(parms), DbCommitRollback.COMMIT);
			Assert.Equal(Task.TASK_FINISHED_OKAY, requestor.Run(server.createTaskExecuteRoutine(name, type, settings, requestor, manager, db.Conn)));
			return requestor.Results.Single();
		}

		[Fact]
		public void ExecuteRoutineCallsAProcedureAScalarFunctionAndATableFunction()
		{
			// the kinds of routine as the explorer names them: PL for a procedure, SqlFunction for a function
			DataSet proc = RunRoutine("TASKTESTS.TT_PROC", ObjectType.PL, Int("A", ParameterDirection.Input, 3),
				Int("B", ParameterDirection.Output, null), Int("C", ParameterDirection.InputOutput, 5));
			// The OUTPUT table holds the values of the non-input parameters: B = 3 * 10 = 30 and C
			// = 5 + 3 = 8.
			Assert.Equal("30,8", Column(proc.Tables[RoutineConstant.OUTPUT.ToString()], RoutineConstant.OUTPUT.ToString()));
			DataSet scalar = RunRoutine("TASKTESTS.TT_ADD", ObjectType.SqlFunction, Int("A", ParameterDirection.Input, 2), Int("B", ParameterDirection.Input, 3));
			Assert.Equal("5", scalar.Tables[0].Rows.Cast<DataRow>().Single()[0].ToString());
			DataSet table = RunRoutine("TASKTESTS.TT_EMPS", ObjectType.TABLE_FUNCTION, Int("N", ParameterDirection.Input, 2));
			// With N = 2, the function returns ids 1 and 2, ordered by id, which gives ANN,BOB.
			Assert.Equal("ANN,BOB", Column(table.Tables[0], "NAME"));
		}

		[Fact]
		public void ScriptRunsEachStatementWithTheSeparatorOfItsOptions()
		{
			// the second statement after an empty comment line
			string script = "-- <ScriptOptions statementSeparator=\"#\"/>\nINSERT INTO TT_SCRIPT VALUES ('ONE')#\n--\nSELECT NOTE FROM TT_SCRIPT WHERE NOTE = 'ONE'#";
			// The options comment on the first line sets '#' as the separator. Results are not
			// cleared here because the requestor is new for this test, so index 0 is the INSERT's
			// row count and index 1 is the SELECT's rows.
			Assert.Equal(Task.TASK_FINISHED_OKAY, requestor.Run(server.createTaskExecuteScript(script, "", requestor, manager, db.Conn)));
			Assert.Equal("1", Column(requestor.Results[0].Tables[0], SqlStatement.SQLROWSAFFECTED.ToString()));
			Assert.Equal("ONE", Column(requestor.Results[1].Tables[0], "NOTE"));
		}

		[Fact]
		public void AFailingStatementReportsTheServersErrorAndRollsTheScriptBackOrWithErrorsOffTheScriptGoesOn()
		{
			var messages = new List<string>();
			// With no options, the script is split on '@'. The INSERT succeeds, then the SELECT
			// fails on a missing table.
			Task task = server.createTaskExecuteScript("INSERT INTO TT_SCRIPT VALUES ('LOST')@SELECT * FROM TT_MISSING@", "", requestor, manager, db.Conn);
			Assert.Equal(Task.TASK_FINISHED_ERROR, requestor.Run(task, messages));
			// Single requires exactly one message that names the table. The server reports the
			// unquoted name in lower case.
			string error = messages.Single(m => m.Contains("tt_missing"));
			Assert.Contains("does not exist: -1: IBM.Data.DB2: 42P01", error);
			// COUNT(*) comes back as a long, so the expected value must be 0L; an int 0 would not
			// compare equal to the boxed value. Zero shows the INSERT was rolled back.
			Assert.Equal(0L, TaskDatabase.Execute("SELECT COUNT(*) FROM tasktests.tt_script WHERE note = 'LOST'"));

			messages = new List<string>();
			// With errors="off", the failing SELECT is reported but the script goes on. The task
			// ends OK and the following INSERT is committed.
			string script = "-- <ScriptOptions errors=\"off\"/>\nSELECT * FROM TT_MISSING@INSERT INTO TT_SCRIPT VALUES ('AFTER')@";
			Assert.Equal(Task.TASK_FINISHED_OKAY, requestor.Run(server.createTaskExecuteScript(script, "", requestor, manager, db.Conn), messages));
			Assert.Contains(messages, m => m.Contains("42P01"));
			Assert.Equal(1L, TaskDatabase.Execute("SELECT COUNT(*) FROM tasktests.tt_script WHERE note = 'AFTER'"));
		}

		[Fact]
		public void BatchRunsItsTasksInOrderAndRefreshReadsTheOneObjectAgain()
		{
			Task first = server.createTaskRefreshServerObject(ObjectType.View, "TASKTESTS", "TT_EMP_V", requestor, manager, db.Conn);
			Task second = server.createTaskGetServerObjectDetails(ObjectType.Table, "TASKTESTS", "TT_EMP", requestor, manager, db.Conn);
			// The batch's own completion code is not checked. Senders shows each result set was
			// attributed to its inner task, in the list's order.
			requestor.Run(server.createTaskBatchExec(new ArrayList { first, second }, requestor, manager));
			Assert.Equal(new object[] { first, second }, requestor.Senders);
			Assert.Equal("TT_EMP_V", Column(requestor.Results[0].Tables[0], "TABNAME"));
			Assert.Equal("ID,NAME", Column(requestor.Results[1].Tables[0], "COLNAME"));
		}

		[Fact]
		public void FilterCriteriaBecomeTheWhereClauseOfEachDialect()
		{
			// the first element, with no criteria picked, is left out
			Filter filter = NewFilter(FilterMode.AND, Element(FilterType.NAME, null, "X"), Element(FilterType.SCHEMA, "NOT IN", "SYSIBM", "SYSCAT"),
				Element(FilterType.NAME, "IN", "EMP", "DEPT"), Element(FilterType.SCHEMA, "startswith", "DB2"),
				Element(FilterType.NAME, "contains", "MP", "EP"));
			// The first element is left out because it has no criteria. NAME becomes TABNAME and
			// SCHEMA becomes TABSCHEMA; startswith becomes like 'X%'; and the two contains values
			// are joined by OR as like '%MP%' and like '%EP%'.
			const string where = "where ( TABSCHEMA NOT IN ('SYSIBM','SYSCAT') AND TABNAME IN ('EMP','DEPT')"
				+ " AND ( TABSCHEMA like 'DB2%') AND ( TABNAME like '%MP%' OR TABNAME like '%EP%')) AND TYPE IN (";
			// Runs of whitespace are collapsed to one space, so line breaks in the generated SQL
			// do not matter. All three dialects must contain the same clause.
			foreach (DbConn dialect in new DbConn[] { new DbConnUW(db.Conn), new DbConn390(db.Conn), new DbConnAS400(db.Conn) })
				Assert.Contains(where, Regex.Replace(dialect.getObjectsSQL(ObjectType.TABLE, filter), @"\s+", " "));
		}
	}
}
