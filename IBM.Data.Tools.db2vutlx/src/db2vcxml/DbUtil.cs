using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using IBM.Data.DB2;

namespace IBM.Data.Tools.db2vcxml
{
	/// <summary>Small jobs on a database connection: open it, find its platform, describe a query.</summary>
	public class DbUtil
	{
		// the connection string of a connection, in the form the DbConn classes use
		private static string getConnString(ModelConn conn)
		{
			return "persist security info=true;database=" + conn.DatabaseAliasName + ";user id=" + conn.UserName
				+ ";password=" + conn.Password;
		}

		// true when the statement runs on the open connection
		private static bool runs(DB2Connection conn, string sql)
		{
			try
			{
				using (DB2Command cmd = new DB2Command(sql, conn))
					cmd.ExecuteScalar();
				return true;
			}
			catch (DB2Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Opens and closes a connection, and tells its platform by the catalog the server holds:
		/// SYSCAT on Linux, Unix and Windows, QSYS2 on iSeries, SYSIBM.SYSROUTINES on z/OS. Throws
		/// what the server reported when the connection does not open.
		/// </summary>
		public static void dummyOpenGetPlatform(ModelConn modelConn, out DbPlatformName platformName,
			out DbPlatformVersion platformVersion, out string connString)
		{
			connString = getConnString(modelConn);
			platformName = DbPlatformName.Unknown;
			platformVersion = DbPlatformVersion.Unknown;
			using (DB2Connection conn = new DB2Connection())
			{
				conn.ConnectionString = connString;
				conn.Open();
				string version = conn.ServerVersion == null ? "" : conn.ServerVersion;
				int major;
				Int32.TryParse(version.Split('.')[0], out major);
				if (runs(conn, "SELECT 1 FROM SYSCAT.TABLES FETCH FIRST 1 ROWS ONLY"))
				{
					platformName = DbPlatformName.UDB_LUW;
					platformVersion = major > 0 && major < 8 ? DbPlatformVersion.DB2_VERSION_7_0 : DbPlatformVersion.DB2_VERSION_8_0;
				}
				else if (runs(conn, "SELECT 1 FROM QSYS2.SYSTABLES FETCH FIRST 1 ROWS ONLY"))
				{
					platformName = DbPlatformName.UDB_AS400;
					if (version.StartsWith("07.01"))
						platformVersion = DbPlatformVersion.V7R1M0;
				}
				else if (runs(conn, "SELECT 1 FROM SYSIBM.SYSROUTINES FETCH FIRST 1 ROWS ONLY"))
				{
					platformName = DbPlatformName.UDB_390;
					platformVersion = DbPlatformVersion.OS390;
				}
			}
		}

		// label is the server's message when the connection fails
		public static bool testConnection(ModelConn modelConn, out DbPlatformName platformName,
			out DbPlatformVersion platformVersion, out string label)
		{
			string connString;
			try
			{
				dummyOpenGetPlatform(modelConn, out platformName, out platformVersion, out connString);
			}
			catch (Exception e)
			{
				platformName = DbPlatformName.Unknown;
				platformVersion = DbPlatformVersion.Unknown;
				label = e.Message;
				return false;
			}
			label = CNLS.loadString("TestConnectionSucceeded");
			return true;
		}

		// tests the connection and tells the user how it went
		public static void testConnection(ModelConn modelConn)
		{
			DbPlatformName platformName;
			DbPlatformVersion platformVersion;
			string label;
			if (testConnection(modelConn, out platformName, out platformVersion, out label))
				MessageBox.Show(label, CNLS.loadString("TestConnection"));
			else
				MessageBox.Show(CNLS.loadString("TestConnectionFailed") + "\n" + label, CNLS.loadString("TestConnection"));
		}

		/// <summary>
		/// The names and DB2 type names of the columns of a query's result: false when the connection
		/// does not open; throws what the server reported when it refuses the statement.
		/// </summary>
		public static bool getColumnDataType(ModelConn modelConn, string sql, out ArrayList names, out ArrayList db2TypeNames)
		{
			string errorMsg;
			return describe(getConnString(modelConn), sql, out names, out db2TypeNames, out errorMsg);
		}

		// errorMsg is what the server reported, a refused statement's message included
		public static bool GetColumnMetaDataInfo(string dbAlias, string user, string pwd, string sql,
			out ArrayList colNames, out ArrayList colTypes, out string errorMsg)
		{
			colNames = colTypes = null;
			try
			{
				return describe(getConnString(new ModelConn(dbAlias, dbAlias, user, pwd, null, true)), sql,
					out colNames, out colTypes, out errorMsg);
			}
			catch (Exception e)
			{
				errorMsg = e.Message;
				return false;
			}
		}

		private static bool describe(string connString, string sql, out ArrayList names, out ArrayList types, out string errorMsg)
		{
			names = new ArrayList();
			types = new ArrayList();
			errorMsg = null;
			using (DB2Connection conn = new DB2Connection())
			{
				try
				{
					conn.ConnectionString = connString;
					conn.Open();
				}
				catch (Exception e)
				{
					errorMsg = e.Message;
					return false;
				}
				using (DB2Command cmd = new DB2Command(sql, conn))
				using (IDataReader reader = cmd.ExecuteReader())
				{
					for (int i = 0; i < reader.FieldCount; i++)
					{
						names.Add(reader.GetName(i));
						types.Add(reader.GetDataTypeName(i));
					}
				}
			}
			return true;
		}

		// doubles the single quotes of a value that goes between '...' in SQL
		public static void getSingleQuotedNameForObject(ref string name)
		{
			if (name != null)
				name = name.Replace("'", "''");
		}
	}
}
