/*
 * Declares the entry points of the native db2vutil library, which serve resource strings, the
 * trace log and the installation path, plus one managed test method. The trace calls share a
 * pattern: traceEntryAPI returns a routine id, and the other trace functions take that id as their
 * first argument. String buffers go in as StringBuilder along with a size, and the native code
 * fills them in place.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;

namespace IBM.Data.Tools.db2vutlx
{
	public class CUtilAPIs
	{
		[DllImportAttribute("db2vutil.dll", EntryPoint="vsnLoadString")]
		public static extern int vsnLoadString(int resID
		,StringBuilder buffer
		,int bufferSz ) ;

		[DllImportAttribute("db2vutil.dll", EntryPoint="callbackHelperSayHiIntAndChar")]
		public static extern void callbackHelperSayHiIntAndChar(int code, string sVal);

		/// <summary>
		/// CTrace treats any nonzero result as tracing on.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("db2vutil.dll")]
		public static extern int traceGetTraceOn();

		[DllImport("db2vutil.dll")]
		public static extern void traceSetFileAPI(string fileName);

		[DllImport("db2vutil.dll")]
		public static extern int traceEntryAPI(int traceRoutineId, string routineName, int component, int level, string fileName, int fileLine);

		[DllImport("db2vutil.dll")]
		public static extern void traceExitAPI(int traceRoutineId, int rc, int fileLine);

		/// <summary>
		/// CTrace passes its file mark as entryId and zero as fileLine here and in the similar
		/// trace calls below.
		/// </summary>
		[DllImport("db2vutil.dll")]
		public static extern void traceErrorAPI(int traceRoutineId, int entryId, string text, int rc, int fileLine);

		[DllImport("db2vutil.dll")]
		public static extern void traceAssertAPI(int traceRoutineId, int entryId, string text, int fileLine);

		[DllImport("db2vutil.dll")]
		public static extern void traceSQLAPI(int traceRoutineId, int entryId, string sql, int fileLine);

		[DllImport("db2vutil.dll")]
		public static extern void traceXMLAPI(int traceRoutineId, int entryId, string xml, int fileLine);

		[DllImport("db2vutil.dll")]
		public static extern void traceTextAPI(int traceRoutineId, int entryId, string text, int fileLine);

		[DllImport("db2vutil.dll")]
		public static extern void traceDataAPI(int traceRoutineId, int entryId, string text, byte[] data, int dataSize, int fileLine);

		[DllImport("db2vutil.dll")]
		public static extern void vsnInitDB2();

		/// <summary>
		/// Declared as returning long; CSystem ignores the result and reads only the filled buffer.
		/// </summary>
		[DllImport("db2vutil.dll")]
		public static extern long vsnGetDB2Path(StringBuilder buffer, int bufferSz);

		/// <summary>
		/// Purely managed: it writes a console line and returns zero without calling the native
		/// library.
		/// </summary>
		public static int vsnTest()
		{
			Console.WriteLine("Called vsnTest");
			return 0;
		}
	}

}
