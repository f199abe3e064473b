namespace IBM.Data.Tools.db2vcxml
{
	/// <summary>
	/// Kinds of database objects and of explorer tree levels. Each layer spells them its own way;
	/// names that mean the same thing share one value, so what one layer writes the next one reads.
	/// With shared values ToString() gives one of the names, the same one for the whole run, so
	/// names written into XML must be read back through ToString() as well, never as literals.
	/// </summary>
	public enum ObjectType
	{
		NONE, ALL, ROUTINE, MQT, Nickname, PL, TABLE_FUNCTION,
		ObjectsFolder_Columns, ObjectsFolder_Parameters, ObjectsFolder_FunctionView,
		// the explorer's root node
		DatabaseRoot, Connections = DatabaseRoot,
		// a connection node
		CONN, DatabaseConnection = CONN, SPFilter = CONN, DATABASE = CONN,
		// tables (and the tables folder)
		TABLE, Table = TABLE, TABLES = TABLE, ObjectsFolder_Tables = TABLE, OT_TABLES = TABLE,
		// views; the explorer makes its views folder where the model asks for a schemas folder
		VIEW, View = VIEW, VIEWS = VIEW, ObjectsFolder_Schemas = VIEW, OT_VIEWS = VIEW,
		// stored procedures (routines)
		PROCEDURE, Procedure = PROCEDURE, PROCEDURES = PROCEDURE, StoredProc = PROCEDURE, STOREDPROCEDURE = PROCEDURE,
		ObjectsFolder_Procedures = PROCEDURE, Routine = PROCEDURE, OT_ROUTINES = PROCEDURE,
		// user-defined functions
		FUNCTION, Function = FUNCTION, FUNCTIONS = FUNCTION, Udf = FUNCTION, ObjectsFolder_Functions = FUNCTION,
		SCALAR_FUNCTION, SqlFunction = SCALAR_FUNCTION,
		TRIGGER, Trigger = TRIGGER,
		Alias, OT_ALIASES = Alias
	}

	/// <summary>
	/// Database server platforms. Names of one platform family share one value where no switch
	/// tells them apart; TaskDbAccess picks the SQL dialect from UDB_LUW, UDB_390 and UDB_AS400.
	/// </summary>
	public enum DbPlatformName
	{
		NONE, Unknown, ORACLE, VCLOUD, UDB_AS, UDB_Desktop, UDB_Workgroup, UDBUNIX, DB2,
		IDS, INFORMIX = IDS,
		UDB_LUW, UDBLUW = UDB_LUW, DB2LUW = UDB_LUW, DB2_UDB = UDB_LUW, DB2_UNIVERSAL = UDB_LUW,
		DB2_LINUX_UNIX_WINDOWS = UDB_LUW, LUW = UDB_LUW, OSNT = UDB_LUW,
		UDB_390, UDBOS390 = UDB_390, DB2OS390 = UDB_390, DB2_ZOS = UDB_390, OS390 = UDB_390, OSEES = UDB_390,
		UDBZOS, DB2ZOS = UDBZOS,
		UDB_AS400, UDB400 = UDB_AS400, DB2_ISERIES = UDB_AS400, ISeries = UDB_AS400, AS400 = UDB_AS400
	}

	public enum DbPlatformVersion
	{
		Unknown, DB2_VERSION_7_0, DB2_VERSION_8_0, DB2WindowsLUW, MVS, OS390, V7R1M0
	}

	/// <summary>What a filter element tests: the object name, its schema, or the routine language.</summary>
	public enum FilterType
	{
		NAME, Name = NAME,
		SCHEMA, Schema = SCHEMA, Owner = SCHEMA, SCHEMANAME = SCHEMA,
		LANGUAGE, Language = LANGUAGE, ROUTINELANGUAGE = LANGUAGE, ROUTINE_IMPL_LANGUAGE = LANGUAGE
	}

	/// <summary>
	/// How filter elements (and the values of one element) are joined. The SQL builders paste the
	/// name into the statement, so the joining members are named after the SQL connective.
	/// </summary>
	public enum FilterMode
	{
		AND, OR, INVALID, Exclude
	}

	/// <summary>
	/// Element and attribute names of the cache and connection XML. The first five values are
	/// also positions in the explorer tree's image list.
	/// </summary>
	public enum CacheElem
	{
		CONNECTION = 2, TABLES_FOLDER = 3, VIEWS_FOLDER = 4, ALIASES_FOLDER = 5, ROUTINES_FOLDER = 6,
		BLOCKPATH, CACHE, CLIENT, COLNAME, COLUMN, COLUMNS, CONNECT, CONNECTIONSTRING,
		DATACONN, DBALIAS, DBPLATFORM, DBVERSION, DESCRIPTION, F_EXT, FENCED, FILTER,
		FUNCNAME, FUNCTIONS, LANGUAGE, LENGTH, NAME, NICKNAME, ObjectType_SPFilterObject, OWNER, P_EXT,
		PASSWORD, PROCEDURES, SCALAR, SCALE, SP, SQLSP, TABLES, TYPE, TYPENAME, USERID, VALUE, VERSION,
		VIEWS, WIS_RETURN_UDF
	}

	/// <summary>Attributes of the CONNECT element that describes one connection.</summary>
	public enum CacheAttr
	{
		DATABASE, CONNECTIONNAME, USERNAME, PASSWORD, CONNSTR, PLATFORM, DBVERSION, DEFAULTOWNER, PACKAGEOWNER, BUILDOWNER
	}

	/// <summary>Elements of the z/OS build options document, SQLSP/options/...</summary>
	public enum Options390
	{
		options, verb, stmtid, include, include2, exclude, exclude2
	}

	/// <summary>Root of the admin settings file and of the user options file.</summary>
	public enum UserSettings
	{
		AddInSettings, USEROPTIONS
	}

	/// <summary>Elements of the code-generation request XML.</summary>
	public enum CodeGenElem
	{
		OtherData, Element_OS_Code, Element_TYPE_Code, ConstSPFiltersCode, ConstConnNameCode
	}
}
