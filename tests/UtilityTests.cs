/*
 * Tests the utility library's tracing, its comparison of two NLS string files, and its message
 * lookup with marker filling. Tracing is switched on and pointed at a file through two environment
 * variables, which each test sets and Dispose clears. Each test works inside its own temporary
 * folder, which Dispose removes.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vutlx;
using Xunit;

namespace BackEnd.Tests
{
	// Tracing reads process-wide settings and CNLS keeps its resource statically: run these alone.
	[CollectionDefinition("Utility", DisableParallelization = true)]
	public class UtilityCollection { }

	[Collection("Utility")]
	public class UtilityTests : IDisposable
	{
		readonly TempFolder dir = new TempFolder();

		public void Dispose()
		{
			// Clearing the variables keeps a trace setting from reaching later tests in the same
			// process.
			Environment.SetEnvironmentVariable("DB2VUTIL_TRACE", null);
			Environment.SetEnvironmentVariable("DB2VUTIL_TRACEFILE", null);
			dir.Dispose();
		}

		/// <summary>
		/// The file and level are set before any tracing call. The result is the trace file's
		/// lines, or an empty array when no file was written.
		/// </summary>
		string[] RunTracedCall(string traceSetting)
		{
			string file = Path.Combine(dir, "db2vutil.trc");
			Environment.SetEnvironmentVariable("DB2VUTIL_TRACEFILE", file);
			Environment.SetEnvironmentVariable("DB2VUTIL_TRACE", traceSetting);
			CTrace trace = new CTrace();
			trace.enter("UtilityTests.Traced", CTrace.traceComponents.TC_UTILITY);
			trace.text(CTrace.Level.All, "hello trace");
			trace.exit();
			return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
		}

		[Fact]
		public void TracingOnWritesEntryTextAndExitOfOneRoutineAndOffNothing()
		{
			// With the setting "0", nothing is traced, so there is no file and no lines.
			Assert.Empty(RunTracedCall("0"));

			string[] lines = RunTracedCall("1");
			string entry = lines.Single(l => l.StartsWith("ENTRY ") && l.EndsWith("UtilityTests.Traced"));
			// The ENTRY line's second space-separated field is the call's id. The TEXT and EXIT
			// lines must carry the same id, which ties them to this routine.
			string id = entry.Split(' ')[1];
			Assert.NotEqual("0", id);
			Assert.Contains(lines, l => l.StartsWith("TEXT " + id + " ") && l.EndsWith("hello trace"));
			Assert.Contains(lines, l => l.StartsWith("EXIT " + id + " "));
		}

		[Fact]
		public void CompareThe2NLSFilesReportsMissingAndDuplicatedIDs()
		{
			string master = Path.Combine(dir, "master.xml"), second = Path.Combine(dir, "second.xml"), log = Path.Combine(dir, "diff.log");
			// The master file has A, B and C. The second file lacks B, holds C twice and adds D.
			File.WriteAllText(master, "<NLS_STRINGS><A>a</A><B>b</B><C>c</C></NLS_STRINGS>");
			File.WriteAllText(second, "<NLS_STRINGS><A>a</A><C>c</C><C>c2</C><D>d</D></NLS_STRINGS>");

			SortedList missingInSecond, diffsInSecond;
			string logResult;
			// The call returns true even though differences are found.
			Assert.True(_CNLS.CompareThe2NLSFiles(master, second, log, out missingInSecond, out diffsInSecond, out logResult));

			Assert.Equal(new object[] { "B" }, missingInSecond.Keys.Cast<object>().ToArray());
			Assert.Contains("NOT Exist", (string)missingInSecond["B"]);
			// The ids are sorted keys: C is reported as duplicated, and D is reported because it
			// does not exist in the master file.
			Assert.Equal(new object[] { "C", "D" }, diffsInSecond.Keys.Cast<object>().ToArray());
			Assert.Contains("Duplicate", (string)diffsInSecond["C"]);
			Assert.Contains("NOT Exist", (string)diffsInSecond["D"]);
			// The log file holds exactly the text that is returned.
			Assert.Equal(logResult, File.ReadAllText(log));
		}

		[Fact]
		public void LoadStringFillsMarkersFromTheMessageFileAndFlagsUnknownIDs()
		{
			// Start from the default lookup (the message file beside the assemblies), whatever ran before.
			CNLS.SetLocale(null);
			CNLS.SetLocaleFileName(null);
			CNLS.SetLocaleFileLocation(null);
			// Dropping the cached resource makes the next lookup load the message file again.
			CNLS.m_resource = null;

			Assert.Equal("Delete DB2INST1.STAFF?", CNLS.loadString("DeleteWindowMessage", "DB2INST1.STAFF"));
			// The array's values fill the message's markers in order.
			Assert.Equal("Getting Tables from SAMPLE...", CNLS.loadString("TaskGettingFromDatabase", new[] { "Tables", "SAMPLE" }));
			// An id that is not in the file gives "UnknownID" rather than an exception.
			Assert.Equal("UnknownID", CNLS.loadString("NO_SUCH_MESSAGE_ID"));
		}
	}
}
