namespace IBM.Data.Tools.db2vwiz.sp.nongui
{
    using System;
    using System.Xml;
    using IBM.Data.Tools.db2vwiz;
    using System.Collections;
    using IBM.Data.DB2;
    using IBM.Data.Tools.db2vcmui.nongui.utilities;
    using IBM.Data.Tools.db2vcmui.nongui;
    using IBM.Data.Tools.db2vcxml;
    using System.Runtime.InteropServices;

    /// <summary>
    /// This class contains some utility methods that handle sql analysis on
    /// various dbs. The sql analysis is focused more on
    /// what columns are in the result set? How many output params are there?
    /// For now this class supports the NLS sql syntax check.
    /// 
    /// </summary>
    [Guid("9C7E8FB9-40F2-4943-BBCB-FCB715378FDD")]
    public class VSSPSQLStmnt 
	{
        #region Sql command types supported
        /// <summary>
        /// This enum shows the sql command types which we are handling within the
        /// sp based vsstore.
        /// </summary>
        public enum SQLCommandTypes
        {
            EXPRESSION = 0,
            SELECT = 1,
            DELETE = 2,
            INSERT = 3,
            UPDATE = 4,
            NONE = 5
        }
        #endregion

        #region Static default sql statements

        /// <summary>
        /// Used as the starting column name when a statement is analysed for its result set.
        /// </summary>
        public static string DEFAULT_COLUMN_RESULT_SET_NAME = "ResultSetColumnName";
		private static string DEFAULT_SP_SQL_NAME = "DB2_SP_SQL";

        private static string DEFAULT_SP_SQL_STATEMENT = "Select PROCNAME, PROCSCHEMA from SYSCAT.PROCEDURES";
        
        public static string DEFAULT_OS390_SQL_STATEMENT = "Select NAME, SCHEMA, LANGUAGE from SYSIBM.SYSROUTINES";
        
        public static string DEFAULT_LUW_SQL_STATEMENT = "Select ROUTINENAME, ROUTINESCHEMA, LANGUAGE from SYSIBM.SYSROUTINES";

        /// <summary>
        /// This returns the sql statement that will be put at the root -level when
        /// a sp is first created.
        /// </summary>
        /// <returns></returns>
        protected virtual string DefaultSQLStatement
        {
            get { return m_defaultSQLStatement; }
        }
        #endregion

        #region sql return types

        /// <summary>
        /// This is the localized client text, not the caller text, so new statements default to the
        /// CLIENT XML type.
        /// </summary>
        private static string SQL_RETURN_TYPE_CALLER = IBM.Data.DB2.CNLS.loadString("SP_SQL_RETURN_CLIENT");
        /// <summary>
        /// XML return types
        /// </summary>
        public static string SQL_CALLER_RTRN_TYPE = "CALLER";
        public static string SQL_CLIENT_RTRN_TYPE = "CLIENT";
        public static string SQL_NON_RTRN_TYPE = "NONE";

        #endregion

        #region Static data

        /// <summary>
        /// Shared by all statements, so default names continue counting until
        /// InitializeNameIDNumber is called.
        /// </summary>
        private static int m_nameID = 1;
		
        /// <summary>
        /// We will allow the user to change the default sql statement, so that
        /// when the sp is bootstrapped it doesn't always gets the internal default.
        /// </summary>
        private static string m_defaultSQLStatement = DEFAULT_SP_SQL_STATEMENT;

        #endregion
        #region Data

        /// <summary>
        /// This is the name of the sql blocl
        /// </summary>
        private string m_name;

        /// <summary>
        /// ResultSetReturnStatement
        /// </summary>
        protected string m_SQLStatement;
        /// <summary>
        /// This will be bound to a combo box or radio group... What
        /// ever turns the developers on
        /// </summary>
        private string m_SQLReturnType;
        /// <summary>
        /// The sql order will help the XML reader to put this SP back into
        /// sql statement order at read time.
        /// </summary>
        private int m_SQLOrder;
        /// <summary>
        /// The xml tag for the return sql type
        /// </summary>
        private string m_XMLSQLReturnType;
        /// <summary>
        /// Boolean indicating if this is the statement used for the sp result set column method
        /// </summary>
        private bool m_selectedStatementForReturn;

        /// <summary>
        /// What is the sql command type of this sql stmnt.
        /// </summary>
        private System.Enum m_sqlCommandType;

        /// <summary>
        /// Was the sql statements text updated..Lazy incremental edit
        /// </summary>
        private bool m_sqlTextDirty;
        
        /// <summary>
        /// Cursor
        /// </summary>
        private string m_cursorDecl;
        /// <summary>
        /// This holds the code for the extra sql handlers
        /// </summary>
        private string m_SQLExtraHandlers;
        /// <summary>
        /// This holds the variables needed for the stmnt's extra handlers
        /// </summary>
        private string m_SQLExtraVariableDecls;
        /// <summary>
        /// Sql’s body
        /// </summary>
        private string m_stmntBody;
        #endregion

		#region public static methods

        /// <summary>
        /// this method must be called to initialize the internal sql search id. This allows
        /// us to get default names for the sql statement.
        /// </summary>
        public static void InitializeNameIDNumber()
        {
            m_nameID = 1;
        }

        /// <summary>
        /// This will allow the developer to change the root-level default sql statement for
        /// sp's.
        /// </summary>
        /// <param name="platForm"></param>
        public static void SetTheDefaultSPSQLStatement(DbPlatformName platForm)
        {
            // DB2 for iSeries and any other platform fall back to the SYSCAT.PROCEDURES query.
            if (platForm.Equals(DbPlatformName.DB2_UDB) ||
                platForm.Equals(DbPlatformName.DB2_UNIVERSAL))
                m_defaultSQLStatement = DEFAULT_LUW_SQL_STATEMENT;
            else
                if (platForm.Equals(DbPlatformName.DB2_ZOS))
                m_defaultSQLStatement = DEFAULT_OS390_SQL_STATEMENT;
            else
                m_defaultSQLStatement = DEFAULT_SP_SQL_STATEMENT;
        }
        #endregion

        #region methods

        public VSSPSQLStmnt()
        {
            // Consumes a name number even when the name is later replaced.
            m_name = GetAName();
            m_SQLStatement = DefaultSQLStatement;
            SelectedStatementForReturn = false;
            SQLReturnType = SQL_RETURN_TYPE_CALLER;
			this.InitSQLStmntCodeGenVars();
            SQLTextDirty = true;
        }
        /// <summary>
        /// When multi-sql stmnt is supported this will init
        /// only one of the sql stmnt's code generation sections.
        /// </summary>
        public void InitSQLStmntCodeGenVars()
        {
	        m_cursorDecl = null;
            m_SQLExtraHandlers = null;
            m_SQLExtraVariableDecls = null;
        }

		/// <summary>
		/// This tells us if the most recently used sql text has changed OR has never
		/// been asked to report the parameters within the sql.
		/// </summary>
		public virtual bool SQLTextDirty
		{
			get { return m_sqlTextDirty;}
			set {m_sqlTextDirty = value;}
		}

        /// <summary>
        /// What is the sql command type of this sql stmnt
        /// </summary>
        public System.Enum SQLCommandType
        {
            get { return m_sqlCommandType; }
            set { m_sqlCommandType = value; }
        }

        /// <summary>
        /// This method determines what sql command type this sql stmnt object is in
        /// its purest form. Just because a sql stmnt is a select stmnt doesn't mean
        /// it is a simple select stmnt. It maybe a "Table(function)" or a
        /// "select from table definition" which our syntax checker will not detect
        /// as a select statement. This method isn't going to parse aggregated sql stmnts
        /// since the syntax analyzer breaks the sql text up based on select, insert, update, delete
        /// commands
        /// </summary>
        public void DecideSQLCommandType()
        {
            // Only the leading keyword is examined, so a statement such as a WITH query is classed
            // as EXPRESSION.
            string sql = SQLStatement;

            if (sql != null)
                sql = sql.Trim().ToUpper();

            if (sql == null || sql == "")
            {
                SQLCommandType = SQLCommandTypes.NONE;
                return;
            }

            if (sql.StartsWith("SELECT"))
            {
                SQLCommandType = SQLCommandTypes.SELECT;
                return;
            }

            else if (sql.StartsWith("DELETE"))
            {
                SQLCommandType = SQLCommandTypes.DELETE;
                return;
            }

            else if (sql.StartsWith("INSERT"))
            {
                SQLCommandType = SQLCommandTypes.INSERT;
                return;
            }

            else if (sql.StartsWith("UPDATE"))
            {
                SQLCommandType = SQLCommandTypes.UPDATE;
                return;
            }

            SQLCommandType = SQLCommandTypes.EXPRESSION;
        }

        /// <summary>
        /// We need to make sure that if the processor type has changed, that
        /// incompaible sql return types are turned off. When 7.1 now
        /// some commands aren't available to 7.1. This name is misleading
        /// in that it tells us that the defaults are wrong for the processor and
        /// we needed to turn on some return types.
        /// </summary>
        /// <returns></returns>
        public virtual string ValidateForReturnType(System.Enum outPutType)
        {
			return null;
        }
        #endregion

		#region Public Properties

		/// <summary>
		/// Get/Set SQLOrder
		/// </summary>
		public int SQLOrder
		{
			get {return m_SQLOrder;}	
			set {m_SQLOrder = value;}
		}

        /// <summary>
        /// This holds the code generated body of the sql stmnt.
        /// </summary>
		public string SQLStmntBody
		{
			get {return m_stmntBody;}
            set { m_stmntBody = value; }
		}

        /// <summary>
        /// This contains this sql stmnt's cursor decl
        /// </summary>
		public string SQLCursorDecl
		{
			get {return m_cursorDecl;}
            set {m_cursorDecl = value;}
		}

        /// <summary>
        /// Get/set Name
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set
            {
                // A null or blank name is replaced by a generated name, so Name is never empty
                // after this setter runs.
                if (value == null)
                    value = GetAName();
                else
                {
                    string newValue = value.Trim();
                    if (newValue == "")
                        newValue = GetAName();
                    value = newValue;
                }
                m_name = value;
            }
        }

        /// <summary>
        /// This stores the return type on screen.
        /// </summary>
        public string SQLReturnType
        {
            get
            {
                return m_SQLReturnType;
            }
            set
            {
                // The value is compared to localized strings; text that matches none of them is
                // stored but leaves the XML type as it was.
                if (value == null || value == "")
                    value = SQL_RETURN_TYPE_CALLER;
                
                if (value.Equals(CNLS.loadString("SP_SQL_RETURN_CALLER")))
                    m_XMLSQLReturnType = SQL_CALLER_RTRN_TYPE;
                else if (value.Equals(CNLS.loadString("SP_SQL_RETURN_CLIENT")))
                    m_XMLSQLReturnType = SQL_CLIENT_RTRN_TYPE;
                else if (value.Equals(CNLS.loadString("SP_SQL_RETURN_NONE")))
                    m_XMLSQLReturnType = SQL_NON_RTRN_TYPE;
                
                m_SQLReturnType = value;
            }
        }
        /// <summary>
        /// Get the sql return type value for use in the XML
        /// </summary>
        public string SQLRtrnType
        {
            get
            {
                return m_XMLSQLReturnType;
            }
        }

        /// <summary>
        /// This holds the code for the extra sql handlers
        /// </summary>
        public string SQLSpecialHandlers
        {
            get { return m_SQLExtraHandlers; }
            set { m_SQLExtraHandlers = value; }
        }

        /// <summary>
        /// Get/set SQLStatement
        /// </summary>
        public virtual string SQLStatement
        {
            get { return m_SQLStatement; }
            set 
            {
                m_SQLStatement = value;
            }
        }

        /// <summary>
        /// This holds the variables needed for the stmnt's extra handlers
        /// </summary>
        public string SQLSpecialVariableDecls
        {
            get { return m_SQLExtraVariableDecls; }
            set { m_SQLExtraVariableDecls = value; }
        }

        /// <summary>
        /// this is the default name for a sql statement during creation
        /// </summary>
        protected virtual string DefaultSQLName
        {
            get { return DEFAULT_SP_SQL_NAME; }
        }

		#endregion

		#region Public methods   
        /// <summary>
        /// Calculates the default name for a new sql stmnt
        /// </summary>
        /// <returns></returns>
        public string GetAName()
        {
            string sSQLName = DefaultSQLName + m_nameID.ToString();
            m_nameID = m_nameID + 1;

            return sSQLName;
        }

        /// <summary>
        /// We need to make sure that this becomes the name in the 
        /// screen label.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return m_name.Trim();
        }

        /// <summary>
        /// This will extract the parameters out of the sql statement. The parameters
        /// must be there for the vsstore x model to do proper type checking. The
        /// host variables are translated into parameters and put on the SP's
        /// list of gui parameters for registration and determination.
        /// </summary>
        public SortedList GetTheParameters()
        {
            // Returns null when the text is unchanged; this method does not reset the dirty flag
            // itself.
            if(!SQLTextDirty)
				return null;

            return Utilities.GetTheSQLParameters(m_SQLStatement, Name);
        }
        #endregion
		#region Public Constructors

        /// <summary>
        /// Constructor that reads data from the XMLSql passed
        /// </summary>
        /// <param name="XMLSql"></param>
        public VSSPSQLStmnt (XmlNode XMLSql)
        {
            
            // Each child element must exist, or SelectSingleNode returns null and the read throws.
            // ORDER must be an XML integer.
            SQLOrder = XmlConvert.ToInt32(XMLSql.SelectSingleNode("ORDER").InnerText.Trim());
            Name = XMLSql.SelectSingleNode("SQLNAME").InnerText.Trim();
            // RETURNTYPE holds the localized screen text that ToXML writes, so a file saved under
            // another language may not map to an XML type.
            SQLReturnType = XMLSql.SelectSingleNode("RETURNTYPE").InnerText.Trim();
            // The field is set directly, skipping the virtual SQLStatement setter. This
            // constructor does not run the code-generation setup or SQLTextDirty, so that flag
            // stays false.
            m_SQLStatement = XMLSql.SelectSingleNode("SQL").InnerText.Trim();
        }
		#endregion
		#region XML
        
        /// <summary>
        /// Converts the current values into an XML string to be saved to disk or to
        /// up-level engine.
        /// </summary>
        /// <param name="writer"></param>
        public void ToXML (XmlTextWriter writer)
        {
            writer.WriteStartElement ("SQL_STATEMENT");
            writer.WriteElementString ("SQLNAME", Name);
            writer.WriteElementString ("RETURNTYPE", SQLReturnType);
            writer.WriteElementString ("SQL", m_SQLStatement);
            writer.WriteElementString ("ORDER", XmlConvert.ToString (SQLOrder));
            writer.WriteEndElement ();
        }
        #endregion

        /// <summary>
        /// Generate the code needed to support a non return type.
        /// </summary>
        private void declareNonRtrnTypeCursors() 
        {
            string sProcStmnt = "-- " + CNLS.loadString("CODE_GEN_NON_RTRN_COMMENT");
            
            sProcStmnt = sProcStmnt + "\r\n"
                + "DECLARE at_" + Name + "_end \t" + "INT\t"  + "DEFAULT\t" +"0;";

            // The += appends, so running this twice without InitSQLStmntCodeGenVars duplicates the
            // declarations. A null field starts as an empty string.
            m_SQLExtraVariableDecls += sProcStmnt;

            sProcStmnt =
                "DECLARE\t" + Name + "\t" + "CURSOR FOR\r\n";

			sProcStmnt = sProcStmnt +
                "\t" + this.SQLStatement + ";";

			// Colons before host variables are replaced with spaces, e.g. ":id" becomes " id", so
			// the parameter name is used as an SQL PL variable.
			this.SQLCursorDecl = sProcStmnt.Replace(":", " ");

            sProcStmnt = "-- " 
                + CNLS.loadString("CODE_GEN_NON_RTRN_CODE_CMNT1") + "\r\n" +
                "DECLARE CONTINUE HANDLER FOR not found SET at_"
                + Name + "_end = 1;";

             m_SQLExtraHandlers += sProcStmnt;

            sProcStmnt = "-- " + CNLS.loadString("CODE_GEN_NON_RTRN_CMNT4") + "\r\n";

            sProcStmnt = sProcStmnt + "OPEN " + this.Name + ";\r\n";

            sProcStmnt = sProcStmnt + "\r\n-- " 
                + CNLS.loadString("CODE_GEN_NON_RTRN_CODE_CMNT2") + "\r\n";

            sProcStmnt = sProcStmnt +
				"-- FETCH " + this.Name + " INTO <var1> <var2> ...;\r\n";

			sProcStmnt = sProcStmnt +
                "-- WHILE (at_" + Name + 
                "_end = 0) DO\r\n";

			sProcStmnt = sProcStmnt +
                "--\t" + CNLS.loadString("CODE_GEN_NON_RTRN_CODE_CMNT3") + "\r\n";

			sProcStmnt = sProcStmnt +
                "--\tFETCH " + this.Name + " INTO <var1> <var2> ...;\r\n";

			sProcStmnt += "-- END WHILE;\r\n\r\n";
        
			sProcStmnt = sProcStmnt +

				"CLOSE " + this.Name + ";\r\n";

             SQLStmntBody = sProcStmnt;
        }

        /// <summary>
        /// Generate the code for return type caller.
        /// </summary>
        private void declareCallerRtrnTypeCursors() 
        {
            string sql = this.SQLStatement;

			if (sql != null)
			{
				if (sql.IndexOf(":") != -1)
					sql = sql.Replace(":", " ");
			}

            string sSQLDecl = "DECLARE " + this.Name + " CURSOR WITH RETURN TO CALLER FOR \r\n\t" 
                + sql + ";";

            this.SQLCursorDecl = sSQLDecl;

            genrateSQLOpenBdyStmnt();
        }

        /// <summary>
        /// Generate the code for the return type client
        /// </summary>
        private void declareClientRtrnTypeCursors() 
        {
            string sSQLDecl =
                "DECLARE " + this.Name + " CURSOR WITH RETURN FOR \r\n\t" + this.SQLStatement + ";";

            this.SQLCursorDecl = sSQLDecl.Replace(":", " ");

            genrateSQLOpenBdyStmnt();
        }

        /// <summary>
        /// Generate the sql stmnt block for the result set return type.
        /// </summary>
        private void genrateSQLOpenBdyStmnt()
        {
            string codegen = "\r\n-- " + CNLS.loadString("CODE_GEN_OPEN_CURSOR_COMMENT") + "\r\n";
            codegen = codegen + "OPEN " + this.Name + ";";
            this.SQLStmntBody =codegen;
        }

        /// <summary>
        /// This method returns an updated sql stmnt cursor body and cursor
        /// decl based on the sql typed into the screen.
        /// </summary>
        /// <returns></returns>
        public virtual string SetUpCursorsAndSQLStmntBody()
        {
            // Old output is cleared first, so an empty statement leaves both fields null.
            SQLStmntBody = null;
            SQLCursorDecl = null;

            string query = this.SQLStatement;

            if (query == null)
            {
                return null;
            }
            
            query = query.Trim();

            if (query == "")
            {
                return null;
            }

            // The trimmed text is written back through the virtual setter.
            this.SQLStatement = query;

            if (query.ToUpper().StartsWith("SELECT"))
            {
                // Only SELECT statements get cursors; any unrecognised return type is generated as
                // CLIENT.
                if (SQL_NON_RTRN_TYPE.Equals(SQLRtrnType))
                    declareNonRtrnTypeCursors();
                else if (SQL_CALLER_RTRN_TYPE.Equals(SQLRtrnType))
                    declareCallerRtrnTypeCursors();
                else
                    declareClientRtrnTypeCursors();
            }
            else
            {
                // Non-SELECT statements are emitted inline, with host variable colons replaced by
                // spaces.
                SQLStmntBody = "\r\n" + this.SQLStatement.Replace(":", " ") + ";";
            }
            
            return SQLStmntBody;
        }

        #region bootstrapping

        /// <summary>
        /// Gets and sets the boolean indicators for the sql stmnts
        /// </summary>
		public bool SelectedStatementForReturn
		{
			get {return m_selectedStatementForReturn;}
			set {m_selectedStatementForReturn = value;}
		}

        /// <summary>
        /// This method returns the result set type information so that the
        /// sp can determine the output parameters needed for execution.
        /// </summary>
        /// <param name="scalar"></param>
        /// <param name="parser"></param>
        /// <param name="status"></param>
        public SortedList AnalyzeTheResultSetDataType(bool scalar, VSSPMetaDataParser parser, out bool status)
		{ 
			status = true;
            
			if (this.SelectedStatementForReturn == false)
                return null;

            string sql = this.SQLStatement;

			if (sql != null)
				sql = sql.Trim();

			// Empty SQL still goes to the parser when a scalar is wanted, which yields the generic
			// null-name pair.
			if (sql == null || sql == "")
			{
				if (scalar == false)
					return null;
			}

			SortedList dataTypeset = new SortedList();
			string sName = DEFAULT_COLUMN_RESULT_SET_NAME;
			int count = 0;
			IBMDB2DataType type;

			#region Determine result set output parameters
			
            ArrayList dataTypes = parser.GetResultSetColumns(sql, out status);
            int i = 0;
            int x = 0;
            // Entries are consumed two at a time as name and type, so the list must have an even
            // count.
            while(i < dataTypes.Count) 
			{

				x++;
				SortedList unit = new SortedList();

				sName = (string)dataTypes[i];
				++i;
				type = (IBMDB2DataType)dataTypes[i];
				++i;
				
				// Null names and names starting with "Expr" are numbered by position, e.g. the
				// third column becomes "c3".
				if (sName == null || sName.StartsWith("Expr"))
				{
					sName = "c" + x.ToString();
				}

				unit.Add(0, sName);
				unit.Add(1, type.Type);
				dataTypeset.Add(count++, unit);

				// In scalar mode only the first column is returned.
				if (scalar == true)
					return dataTypeset;
			}
			#endregion

			return dataTypeset;
		}
		#endregion
	}
}
