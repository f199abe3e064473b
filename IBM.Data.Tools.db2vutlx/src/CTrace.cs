/*
 * Wraps the native trace calls in a tracer that is created per routine. Each instance reads the
 * global on/off flag when it is built. The enter call registers a routine and keeps the id that
 * the native call returns. The later exit, error, assert, sql, xml and text calls pass that id
 * back and do nothing while it is zero, so enter must come first. The overloads that take a Level
 * discard it and pass zero as the file mark.
 */
namespace IBM.Data.Tools.db2vutlx
{
	public class CTrace
	{
		public enum traceComponents
		{ 
			ServerExplorer,
			SolutionExplorer,
			Editor,
			EditorParser,
			DataModel,
			DataAccess,
			QueryBuilder,
			Wizards,
			Misc,

			/// <summary>
			/// Enum values count up from zero, so this one is 9, the number of real components
			/// above it.
			/// </summary>
			ComponentsCount, // Must be last traceComponent

			// Names the callers use; each shares the id of the component it belongs to.
			CLASS_ConnectToBase = ServerExplorer, Explorer = ServerExplorer, EXPLORER = ServerExplorer,
			DBTK = DataAccess, taskDb2Access = DataAccess, DBCONN1 = DataAccess, JDTASK = DataAccess,
			traceDBM = DataModel, TC_UTILITY = Misc
		}

		public enum Level { All = 1 }

		/// <summary>
		/// Static, so every instance shares it: each constructor overwrites it, and the most
		/// recently built tracer decides for all of them.
		/// </summary>
		static private bool traceOn ; 
		
		public bool  traceCondition;
		int traceRoutineId;
		
		public CTrace()
		{
			traceOn = !(CUtilAPIs.traceGetTraceOn()==0);
			traceRoutineId = 0;
			traceCondition = traceOn;
		}
		
		public static void setFile(string traceFileName)
		{
		}
		
		public void enter
		(
			string routineName,
			traceComponents component,
			int level,
			string fileName,
			int fileMark
		)
		{
			// The current id is passed in and replaced by the returned one. When tracing is off, a
			// fresh instance keeps zero, so its later calls stay silent.
			if (traceOn) traceRoutineId =
				CUtilAPIs.traceEntryAPI(traceRoutineId, routineName, (int) component, level, fileName, fileMark);
			// Follows the id rather than the flag: it is true only when the native entry call gave
			// a nonzero id.
			traceCondition = !(traceRoutineId == 0);
		}

		public void enter(string routineName)
		{
			enter(routineName, traceComponents.Misc);
		}

		public void enter(string routineName, traceComponents component)
		{
			enter(routineName, component, (int) Level.All, "", 0);
		}

		public void text(Level level, string text)
		{
			this.text(0, text);
		}

		public void xml(Level level, string xml)
		{
			this.xml(0, xml);
		}

		public void exit(Level level)
		{
			exit(0, 0);
		}

		public void exit()
		{
			exit(0, 0);
		}

		public void exit(int fileMark, int rc)
		{
			if (traceRoutineId != 0) CUtilAPIs.traceExitAPI(traceRoutineId, rc, fileMark);
		}
		
		public void error(int fileMark, string text, int rc)
		{
			if (traceRoutineId != 0) CUtilAPIs.traceErrorAPI(traceRoutineId, fileMark, text, rc, 0);
		}

		public void assert(bool assertion, int fileMark, string text)
		{
			if (traceRoutineId != 0 && !assertion) CUtilAPIs.traceAssertAPI(traceRoutineId, fileMark, text, 0);
		}

		public void sql(int fileMark, string sql)
		{
			if (traceRoutineId != 0) CUtilAPIs.traceSQLAPI(traceRoutineId, fileMark, sql, 0);
		}

		public void xml(int fileMark, string xml)
		{
			if (xml == null || xml.Length == 0) return;
			if (traceRoutineId != 0) CUtilAPIs.traceXMLAPI(traceRoutineId, fileMark, xml, 0);
		}

		public void text(int fileMark, string text)
		{
			if (traceRoutineId != 0) CUtilAPIs.traceTextAPI(traceRoutineId, fileMark, text, 0);
		}

		public void data(int fileMark, string text, byte[] data, int dataSize)
		{
		}
	}
}
