using System ;
using System.Text ;
using System.Collections ;
using System.Xml ;
using System.Xml.Serialization ;
using IBM.Data.DB2 ;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vutlx ;
using IBM.Data.Tools.db2vcmui ;
using IBM.Data.Tools.db2vcmui.nongui ;
using IBM.Data.Tools.db2vcmui.nongui.utilities ;
using IBM.Data.Tools.db2vcmui.eventargs;

namespace IBM.Data.Tools.db2vwiz.sp.nongui 
{ 
    /// <summary>
    /// This class manages the stored procedure code generation.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("BF497A0F-286E-480c-BE2F-D67CAA421EAD")]
	public class VSSPManager {
   
        /// <summary>
        /// Default name of the stored procedure
        /// </summary>
        public static string DEFAULT_SP_NAME = "Procedure";
        /// <summary>
        /// Default specific name in case of AS400 stored procedure
        /// </summary>
        public static string AS400_DEFAULT_SPEC_NAME = "SProc";
        static private int m_procNum = 0;

        /// <summary>
        /// The SQL State error type (not used but capture just in case)
        /// This is the same definition of that of the GUI.
        /// They must be the same as the GUI <c>IBM.Data.Tools.db2vwizm.sp.gui.ctl.UserControlSPReturnAndErrors2.SP_SQL_STATE_ERROR</c>
        /// </summary>
        public static string SP_SQL_STATE_ERROR = "SQL STATE";
        /// <summary>
        /// The SQL Code error type as string name. Should not be used for the forseeable future. 
        /// This is the same definition of that of the GUI.
        /// They must be the same as the GUI <c>IBM.Data.Tools.db2vwizm.sp.gui.ctl.UserControlSPReturnAndErrors2.SP_SQL_CODE_ERROR</c>
        /// </summary>
        public static string SP_SQL_CODE_ERROR = "SQL CODE";
        /// <summary>
        /// The SQL State and Code error type which is the default. 
        /// This is the same definition of that of the GUI.
        /// They must be the same as the GUI <c>IBM.Data.Tools.db2vwizm.sp.gui.ctl.UserControlSPReturnAndErrors2.SP_SQL_STATE_CODE_ERROR</c>
        /// </summary>
        public static string SP_SQL_STATE_CODE_ERROR = CNLS.loadString("WIZ_SQL_STATE_ERR_HANDLING") ;
        /// <summary>
        /// The SQL exception error type which is not supported. 
        /// This is the same definition of that of the GUI.
        /// They must be the same as the GUI <c>IBM.Data.Tools.db2vwizm.sp.gui.ctl.UserControlSPReturnAndErrors2.SP_SQL_EXCEPTION_ERROR</c>
        /// </summary>
        public static string SP_SQL_EXCEPTION_ERROR = "SQL EXCEPTION" ;
        /// <summary>
        /// The collection of accepted error types. 
        /// This is the same definition of that of the GUI.
        /// They must be the same as the GUI <c>IBM.Data.Tools.db2vwizm.sp.gui.ctl.UserControlSPReturnAndErrors2.SP_ERROR_TYPES</c>
        /// </summary>
        public static string[] SP_ERROR_TYPES = {SP_SQL_STATE_ERROR,SP_SQL_CODE_ERROR,SP_SQL_STATE_CODE_ERROR,SP_SQL_EXCEPTION_ERROR};
        /// <summary>
        /// Vendor name for Microsoft SQL Server
        /// </summary>
        public static string MS_SQL_SERVER_VENDOR = "MSSQLServer";

        /// <summary>
        /// Default length of a parameter detected in an SQL statement
        /// </summary>
        private static int DEFAULT_SQL_PARAM_LENGTH = 8;
        /// <summary>
        /// Maximum length of names on AS/400
        /// </summary>
        private static int MAX_AS400_NAME_LENGTH = 10;
        /// <summary>
        /// Maximum length of general names
        /// </summary>
        private static int MAX_NAME_LENGTH = 18;
        /// <summary>
        /// Maximum length of stored procedure names
        /// </summary>
        private static int MAX_PROC_NAME_LENGTH = 128;

        /// <summary>
        /// This enumaration defines the type of the UDF OutPut. It could be NONE, SCALAR, or TABLE
        /// </summary>
        public enum UDFOutPutType {NONE, SCALAR, TABLE};

        /// <summary>
        /// This holds the list of VSSPParam objects that represent the input parameter list of the procedure
        /// </summary>
        protected SortedList m_parameters;
        /// <summary>
        /// This holds the list of VSSPSQLStmnt objects which represent the body/logic code of the procedure
        /// </summary>
        protected SortedList m_SQLStatements;
        /// <summary>
        /// This holds the list of VSSPParam objects indexed by the paramOrderPosition property
        /// </summary>
        protected SortedList m_parametersByOrder;
        /// <summary>
        /// This holds the list of VSSPSQLStmnt objects indexed by the sqlOrderPosition property
        /// </summary>
        protected SortedList m_SQLStatementsByOrder;
        /// <summary>
        /// Name of the Stored Procedure
        /// </summary>
        private string m_SPName;
        /// <summary>
        /// Unique internal ID for a Stored Procedure
        /// </summary>
        protected string m_specificName;
        /// <summary>
        /// Comment for the stored procedure
        /// </summary>
        protected string m_comment;
        /// <summary>
        /// Schema name of the stored procedure
        /// </summary>
        protected string m_schemaName;
        /// <summary>
        /// Holds the error handling type for the stored procedure
        /// </summary>
        private string m_errors;
        /// <summary>
        /// Holds the option to generate the GRANT statement in the case of OS/390 type
        /// </summary>        
        protected bool m_generateGrantPermissionStmnt;
        /// <summary>
        /// Holds the option to generate the OK/Not Exist BEGIN Error Handler for any DROP statement of the procedure
        /// </summary>        
        protected bool m_generateDropStmnt ;

        /// <summary>
        /// Optional file that serves the purpose of holding any extra code to be added to the variable declaration part of
        /// the procedure or function.
        /// </summary>
        private string m_variableDeclFile;
        /// <summary>
        /// Optional file that serves the purpose of holding any extra code to be added to the Exception Handler part of
        /// the procedure or function.
        /// </summary>
        private string m_exceptionHandlerFile;
        /// <summary>
        /// Optional file that serves the purpose of holding any extra code to be added to the top/header 
        /// part of the procedure or function. This code will appear right after the BEGIN label
        /// </summary>
        private string m_headerFile;
        /// <summary>
        /// Optional file that serves the purpose of holding any extra code to be added before the RETURN statement part of
        /// the procedure or function.
        /// </summary>
        private string m_preReturnFile;
        /// <summary>
        /// Optional file that serves the purpose of holding any SQL DDL code to be added before the procedure or function creation
        /// in the generated code file
        /// </summary>
        private string m_sqlDDLScriptHeaderFile;
        /// <summary>
        /// Optional file that serves the purpose of holding any SQL DDL code to be added after the procedure or function creation in the generated code file
        /// </summary> 
        private string m_sqlDDLScriptTrailerFile;
		/// <summary>
		/// count the number of returned result sets a stored procedure returns
		/// </summary>
		private int  m_numReturnedCursors;
		/// <summary>
		/// if true specifies that it'll be an OS390 type stored procedure
		/// </summary>
		protected bool m_os390;
		/// <summary>
		/// if true specifies that it'll be an AS/400 type stored procedure
		/// </summary>
		protected bool m_as400;
		/// <summary>
		/// if true specifies that it'll be an LUW type stored procedure
		/// </summary>
		protected bool m_luw = false;
		/// <summary>
		/// This variable will hold the ouput (XML) file name of the SP meta data
		/// </summary>
		protected string m_xmlFileName;
		/// <summary>
		/// This variable will hold the ouput (Code) file name of the SP.
		/// </summary>
		protected string	m_codeFileName;
		/// <summary>
		/// Metadata parser used to connect to the database and retrieve any required metadata
		/// </summary>
		protected VSSPMetaDataParser m_dbParser;

        private System.EventHandler m_onErrorEvent ;
        /// <summary>
        /// m_OS390Settings holds the OS390 special `settings' that apply when creating an OS/390 UDB SP
        /// </summary>
        private OS390Settings m_OS390Settings;

        /// <summary>
        /// Event to handle generic error messages when code generation fails
        /// </summary>
        public event System.EventHandler OnErrorEvent
        {
            add
            {
                m_onErrorEvent += value;
            }
            remove
            {
                m_onErrorEvent -= value;
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public VSSPManager() {
			//just in case someone generates a new stored procedure. 
			initSPManager(null, null, null, null, null);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="connXML">Connection string in XML format</param>
		/// <param name="platform">For UDB platform type, valid values: OS390, LUW, AS400</param>
        /// <param name="xmlFileName">The XML file name</param>
        /// <param name="codeFileName">The code file name</param>
        public VSSPManager(string connXML, string platform, string xmlFileName, string codeFileName) {
			initSPManager(connXML, xmlFileName, codeFileName, platform, null);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="connXML">Connection string in XML format</param>
        /// <param name="xmlFileName">The XML file name</param>
        /// <param name="codeFileName">The code file name</param>
        public VSSPManager(string connXML, string xmlFileName, string codeFileName ) {
			initSPManager(connXML, xmlFileName, codeFileName, null, null);
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="connXML">Connection string in XML format</param>
		/// <param name="platform">For UDB platform type, valid values: OS390, LUW, AS400</param>
        /// <param name="xmlFileName">The XML file name</param>
        /// <param name="codeFileName">The code file name</param>
		/// <param name="dbVendor">For now it supported only MS_SQL_SERVER_VENDOR or IBM_DB2</param>
        public VSSPManager(string connXML, string platform, string xmlFileName, string codeFileName, string dbVendor) {
			initSPManager(connXML, xmlFileName, codeFileName, platform, dbVendor);
		}

        /// <summary>
        /// protected class initializer
        /// </summary>
        /// <param name="connXML">Connection string in XML format</param>
        /// <param name="xmlFileName">The XML file name</param>
        /// <param name="codeFileName">The code file name</param>
        /// <param name="platform">For UDB platform type, valid values: OS390, LUW, AS400</param>
        /// <param name="dbVendor">For now it supported only MS_SQL_SERVER_VENDOR</param>
        private void initSPManager(string connXML, string xmlFileName, string codeFileName, string platform, string dbVendor) {
            // Both name counters are reset on every construction, so building a second manager
            // restarts parameter and statement numbering while the procedure counter m_procNum
            // keeps counting.
            VSSPParam.InitializeNameIDNumber();
            VSSPSQLStmnt.InitializeNameIDNumber();
            m_parameters = new SortedList();
            m_SQLStatements = new SortedList();
            m_xmlFileName = xmlFileName;
            OutPutFileName = codeFileName;
            m_generateGrantPermissionStmnt = true;
            m_generateDropStmnt = true;
            // The default error type is the SQL CODE string, even though the documentation of
            // SP_SQL_STATE_CODE_ERROR calls that one the default.
            m_errors = SP_SQL_CODE_ERROR;

            m_OS390Settings = null;
            m_numReturnedCursors = 0;
            m_dbParser = new VSSPMetaDataParser(connXML);
			if (dbVendor != null) 
			{
				if(dbVendor.Equals(MS_SQL_SERVER_VENDOR)) 
				{
					m_dbParser.DBVendor = VSSPMetaDataParser.DBVENDOR.MS_SQL_SERVER;
				} 
				else 
				{
					m_dbParser.DBVendor = VSSPMetaDataParser.DBVENDOR.IBM_DB2;
				}
			}
			
			// The parser reports result set columns with an unresolved type through this handler;
			// the base validator raises OnErrorEvent and returns null, which keeps the invalid
			// type.
			m_dbParser.OnInvalidSQL += new VSSPMetaDataParser.ResultSetTypeHandler(ResultSetTypeValidator);
			if(platform != null) 
			{
				if(platform.Trim().ToUpper().Equals("OS390")) 
				{
					OS390=true;
				} 
				else if(platform.Trim().ToUpper().Equals("AS400")) 
				{
					AS400=true;
				} 
				else if(platform.Trim().ToUpper().Equals("LUW")) 
				{
					LUW =true;
				}
			} 
			else { //auto detect mode
				OS390=m_dbParser.OS390;
				AS400=m_dbParser.AS400;
				LUW =m_dbParser.LUW;
			}

            // This must come after the platform flags are set, because GetAName picks the AS/400
            // default prefix only when AS400 is already true.
            m_SPName = GetAName();
        }

		/// <summary>
		/// Metadata parser, generic access
		/// </summary>
		public virtual VSSPMetaDataParser MetaDataparser 
		{
			get 
			{
				return m_dbParser ;
			}
		}

        /// <summary>
        /// Instance of OS390Settings that holds the OS390 special `settings' that apply when creating an OS/390 UDB SP. 
        /// This object can be non-null whether or not the SP that will be generated will be an OS/390 type SP or not.
        /// </summary>
        public OS390Settings OS390SetUpObject
        {
            get
            {
                return m_OS390Settings;
            }
            set
            {
                m_OS390Settings = value;
            }
        }

        public virtual SortedList ReorganizeTheColumnListBasedOnParamOrder() 
        {
            SortedList outputOrderedList = new SortedList();
            return outputOrderedList;
        }

        /// <summary>
        /// Output column lists. Virtual
        /// </summary>
        public virtual SortedList UDFReturnedColumsList 
		{
			set { }
			get 
			{ 
				return null; 
			}
		}

		/* ----------------------------- Sortedlist Getter Methods ---------------------------- */
		/// <summary>
		/// Get the list of input parameters
		/// </summary>
		public SortedList ParametersList 
		{
			set { m_parameters = value; }
			get { return m_parameters; }
		}

		/// <summary>
		/// Get Model Schema Name. It's used in Table UDF creation. 
		/// </summary>
		public string ModelSchemaName 
		{
			get { return m_dbParser.ModelSchemaName; }
		}


        /// <summary>
        /// Get the SQL SortedList object by position
        /// </summary>
        /// <returns>Get the sorted list of VSSPSQLStmnt objects indexed by the sqlOrderPosition property</returns>
        public SortedList SQLStatementsList 
		{
			set { m_SQLStatements = value; }
			get { return m_SQLStatements; }
		}

        /// <summary>
        /// Method to retrieve the stored procedure for os390 or not. m_os390 is a bool flag
        /// </summary>
        /// <returns>If true this will generate a stored procedure for OS390.</returns>
        public virtual bool OS390 
		{  
			set 
			{
				m_os390=value;
				if(value==true) 
				{
					m_as400=false;
                    // This resets a static default on VSSPSQLStmnt, so it affects every manager in
                    // the process, not just this one.
                    VSSPSQLStmnt.SetTheDefaultSPSQLStatement(DbPlatformName.OS390);
				}
			}
			get { return m_os390; }
		}

        /// <summary>
        /// Method to retrieve the stored procedure for LUW or not. m_luw is a bool flag
		/// </summary>
		public virtual bool LUW 
		{
			set 
			{
				m_luw=value;
                if (value == true)
                {
                    VSSPSQLStmnt.SetTheDefaultSPSQLStatement(DbPlatformName.LUW);
                }
			}
			get { return m_luw; }
		}
        /// <summary>
        /// Method to retrieve the stored procedure for AS400 or not. m_as400 is a bool flag
        /// </summary>
		public virtual bool AS400 
		{
			set 
			{
				m_as400=value;
				if(value==true) 
				{
					m_os390=false;
                    VSSPSQLStmnt.SetTheDefaultSPSQLStatement(DbPlatformName.AS400);
				}
			}
			get { return m_as400; }
		}

        /// <summary>
        ///  This is the name of the stored procedure.
        /// </summary>
        public string SPName 
		{
			set { m_SPName = value; }
			get { return m_SPName; }
		}

        /// <summary>
        /// Specific name, unique internal name for each stored procedure
        /// </summary>
        public string SpecificName 
		{
			set 
			{ 
				m_specificName = value;
				// With OS390 set, OS390SetUpObject must be assigned before this setter runs; it
				// starts out null, so setting SpecificName first would throw a
				// NullReferenceException.
				if(OS390) 
				{
					OS390SetUpObject.OS390ColID = value;
				}
			}
			get { return m_specificName; }
		}

        /// <summary>
        ///  This is a comment which normally will be generated by the guided code generation tool
        /// </summary>
        public string Comment 
		{
			set { m_comment = value; }
			get { return m_comment; }
		}

        /// <summary>
        /// In the case a user has selected to generate a code file, this property will hold the code file name
        /// </summary>
        public string OutPutFileName 
		{
			set 
			{
				if (value!=null)
					m_codeFileName = value.Trim();
				else 
					m_codeFileName = value;
			}
			get { return m_codeFileName; }
		}

        /// <summary>
        /// Method to get the total number of columns in the stored procedure. This virtual method needs to be overidden by the sub-classes
        /// </summary>
        public virtual int NumColumns {
			get { return 0; }
			set { }
		}

        /// <summary>
        /// Schema name of the stored procedure
        /// </summary>
        public string SchemaName
        {
            get { return m_schemaName; }
            set { m_schemaName = value; }
        }

        /// <summary>
        /// In the case of OS390 which the only platform supported at the moment, the error type between sqlcode and sqlstate will be stored in this property. It'll defaults to "sqlcode handling"
        /// </summary>
        public string ErrorsType
        {
            get { return m_errors; }
            set { m_errors = value; }
        }


        /// <summary>
        /// Normally only for UDBOS390. This is an option to auto-generate a GRANT statement. The default is TRUE
        /// </summary>
        public bool GenerateGrantPermissionStmnt {
			set { m_generateGrantPermissionStmnt = value; }
			get { return m_generateGrantPermissionStmnt; }
		}

        /// <summary>
        /// Bool flag to specify if a DROP statement should be auto-generated or not
        /// </summary>
        public bool GenerateDropStmnt {
			set { m_generateDropStmnt = value; }
			get { return m_generateDropStmnt; }
		}

        /// <summary>
        /// Property to define the optional file name to contain any extra code to be added to the variable declaration part of the stored procedure or function
        /// </summary>
        public string VariableDeclFragFile {
			set { m_variableDeclFile = value; }
			get { return m_variableDeclFile; }
		}

        /// <summary>
        /// Property to define the optional file name to contain any extra code to be added to the error handler exception part of the stored procedure or function
        /// </summary>
        public string ExceptionHandlerFile {
			set { m_exceptionHandlerFile = value; }
			get { return m_exceptionHandlerFile; }
		}

        /// <summary>
        /// Property to define the optional file name to contain any extra code to be added to the header part of the stored procedure or function
        /// </summary>
        public string HeaderFragFile {
			set { m_headerFile = value; }
			get { return m_headerFile; }
		}

        /// <summary>
        /// Property to define the optional file name to contain any extra code to be added before the return part of the stored procedure or function
        /// </summary>
        public string PreReturnFragFile {
			set { m_preReturnFile = value; }
			get { return m_preReturnFile; }
		}

        /// <summary>
        /// Property to define the optional file name to contain SQL DDL code to be added before the stored procedure or function creation in the generated code file
        /// </summary>
        public string DDLSCriptHeader {
			set { m_sqlDDLScriptHeaderFile = value; }
			get { return m_sqlDDLScriptHeaderFile; }
		}

        /// <summary>
        /// Property to define the optional file name to contain SQL DDL code to be added after the stored procedure or function creation in the generated code file
        /// </summary>
        public string DDLSCriptTrailer {
			set { m_sqlDDLScriptTrailerFile = value; }
			get { return m_sqlDDLScriptTrailerFile; }
		}
   
        /// <summary>
        /// This class is an alternative to `bulkupdate' of SP objects that this wizard will generate. This method will restore a name id number that hasn't been used
        /// </summary>
        public virtual void RestoreNameIDNumbers() {
			// This only undoes the last GetAName call. Calling it more often than GetAName lets
			// the counter go to zero or below, and the next name reuses a number.
			m_procNum--;
		}

        /// <summary>
        /// This method returns a name for the stored procedure
        /// </summary>
        /// <returns>returns a name for a stored procedure</returns>
        public virtual string GetAName()
        {
            // m_procNum is static, so names count up across all managers: the first gets
            // Procedure1, the next Procedure2, or SProc1, SProc2 when AS400 is set.
            m_procNum = m_procNum + 1;
			string name2 ;
			string deflt=DEFAULT_SP_NAME ;
			if (AS400==true)
			{
				deflt=AS400_DEFAULT_SPEC_NAME;
			}
			name2 = deflt + m_procNum; 
            return name2;
        }


        /// <summary>
        /// Method to get the SQL parameters of all of the SQL statements. The returned objects are instances of VSSPParam
        /// </summary>
        /// <returns>This will return a List of all of the SQL statements</returns>
        public SortedList GetTheSQLStatementsParameters() 
		{
			String tempKey;

			//Find all of the SQL statements parameter and let's related them to the original parameter list
			SortedList variables = new SortedList();
			IEnumerator enm ;
			enm = m_SQLStatements.Keys.GetEnumerator();
			while (enm.MoveNext() ) 
			{
				tempKey=(string)(enm.Current);
                VSSPSQLStmnt sql = (VSSPSQLStmnt)m_SQLStatements[tempKey];

				//Here we only want to capture new parameters from SQL statements that changed and just remove the 
				//previous recorded parameters from that sql script previously collected
				//Although we could find a way to know exatcly which were the changes to an SQL statements
				// and then just add the new parameters for that SQL instead of going through the entire parameter list
				// it's a rare case, normally users only change one SQL statement in a given set of several ones. 
				//sql.SQLTextDirty is toggle when moving to the next page in the wizard or the SQL statement text was changed by the user.
                if (sql.SQLTextDirty) 
				{
					// First, clean out the from all of the existing parameters
					// because variables that were in this SQL Statement may have changed
					ParamSQLOriginRemoval(tempKey);

					//then retrieve the new capture SQL Host variables from that SQL Statement 
                    SortedList localParmList = sql.GetTheParameters();

                    // The flag is cleared before the parameters are merged, so the next call skips
                    // this statement even if it did not produce any parameters.
                    sql.SQLTextDirty = false;

                    if ((localParmList != null) && (localParmList.Count > 0))
                    {
						
						//loop through each capture host variable and find out if it was for other 
						//SQL statement
						IEnumerator leEnm ;
						leEnm = localParmList.Keys.GetEnumerator();
						while (leEnm.MoveNext() ) {
							String var_name = (string)(leEnm.Current);
							VSSPParam param ;

							//avoids duplicate host variable names
							//(could have been inserted by another SQL statement) 
							//the variables collection is a list of parameter only available to sql statements of the page
							//this list contains only param objects related to the specific statement sql here
							if (!variables.Contains(var_name.Trim())) 
							{

								//if a variable with the same name exists in the global procedure), use it
								if (m_parameters.Contains(var_name)) 
								{
									param = (VSSPParam)m_parameters[var_name];

									//if this SQL statement isn't already listed as one of
									// it's origin, add it, 
									if (!param.Origin.Contains(tempKey)) {
										param.Origin.Add(tempKey,param);
									}
								} 
								else  //otherwise create a variables!
								{
									// A new parameter is placed only in the returned list and not
									// in m_parameters. The caller decides whether to add it to the
									// procedure.
									param = CreateAParameter(var_name, tempKey) ;
									((IBMDB2TypeWrapper)param).paramLength = DEFAULT_SQL_PARAM_LENGTH; //some default
									
									//Since the name parser does not include the parametrized "?" type parameter in the SQL script, those params probably
									//have to be added by the user manually. 
									// the length param will be now empty, so the user has to know the length of the internal SQL parameter
									//in order to add it to the procedure.

								}
								//add this param to the local sqlHostVariable collection (could be used laster)
								variables.Add(param.paramName, param);
							} 
							else 
							{ 
								// else this variable was just included in this SQL statement so
								// just use what is there.
								param = (VSSPParam)variables[var_name.Trim()];
								if (!param.Origin.Contains(tempKey)) 
								{
									param.Origin.Add(tempKey,param);
								}
							}
						}
                    }
                }
            }
			return variables;
		}


        /// <summary>
        /// This method removes all of the existing occurances SQL statement references (including SQL Statement Name) in all element of the m_parameters collection.
        /// </summary>
        /// <param name="sqlName">SQL statement name to be removed from the collection</param>
        public void ParamSQLOriginRemoval(string sqlName) 
		{
			_removeAndReplaceParamSQLOrigin(sqlName, null);
        }

        /// <summary>
        /// This is the private method for the _removeAndReplaceParamSQLOrigin method, which does the real job.
        /// </summary>
        /// <param name="sqlName">SQL statement name to be removed from the collection</param>
        /// <param name="replacedKeyValue">SQL statement name to be inserted in the collection</param>
        private void _removeAndReplaceParamSQLOrigin(string sqlName, string replacedKeyValue) 
		{
            // With no parameters there is nothing to update.
            if (m_parameters.Count <= 0)
                return;

			String para_key;

			//For each of the input/output parameters in the input/output collection
			IEnumerator enm ;
			enm=m_parameters.Keys.GetEnumerator();
			while (enm.MoveNext()) 
			{
				para_key=(string)(enm.Current);
                VSSPParam param = (VSSPParam)m_parameters[para_key];
				
				//If the SQL statement name exists in this the Origin list of the parameter remove it
				if ((param.Origin!=null) && (param.Origin.Count > 0) && param.Origin.Contains(sqlName)) 
				{
					// Removing and adding entries changes param.Origin only, not m_parameters, so
					// it is fine to keep enumerating the outer keys.
					param.Origin.Remove(sqlName) ;
					if(replacedKeyValue != null) 
					{
						//it must be a replacement, so add the newly update SQL statement name
						param.Origin.Add(replacedKeyValue, param);
					}
				}
			}
        }


        /// <summary>
        /// Method to get the version of the database being used in the SP's wizard. The value is  numner from 1 to 10
        /// This is useful for enforcing stuff or for special behaviors, for example, GRANT statement generation.
        /// </summary>
        public int DBVersionNumber 
		{
			get 
			{ 
				return m_dbParser.DBVersionNumber;
			}
		}

        /// <summary>
        /// An SP's wizard will support different outputs types like table or scalar function types. Please see the derived classes for references, for example, <see cref="VUDFManager"/>.
        /// </summary>
        public virtual System.Enum OutPutTypeXML 
		{
			get 
			{ 
				return UDFOutPutType.NONE; 
			}
		}
	
        /// <summary>
        /// An SP's wizard will support different outputs types like table or scalar function types. Please see the derived classes for references, for example, <see cref="VUDFManager"/>.
        /// </summary>
        public virtual string OutPutType 
		{
			set { }
			get 
			{ 
				return null; 
			}
		}
	

        /// <summary>
        /// mainly used with AS/400, or System i. This method returns the maximum length for names such as IDs or the stored procedure name
        /// </summary>
        public int MaxGeneralNameLength 
		{
			get 
			{ 
				if (AS400==true)
				{
					return MAX_AS400_NAME_LENGTH;
				}
				else
				{
                    return MAX_NAME_LENGTH;
				}
			}
		}
	

        /// <summary>
        /// mainly used with AS/400, or System i. This method returns the maximum length for stored procedure names
        /// </summary>
        public int MaxProcNameLength 
		{
			get 
			{
				if (AS400==true)
				{
					return MAX_AS400_NAME_LENGTH;
				}
				else
				{
                    return MAX_PROC_NAME_LENGTH;
				}
            }
        }


        /// <summary>
        /// This method updates the instances of a given parameters in all SQL Statement. Why? In the case of a name change), it
        /// will update all instances of it in all the SQL statements, including where the name might not be literally identical to the instance found in the 
        /// parameter list collection. Imagine a case where the SQL stateemnt does not include a host variable that matches a procedure parameter but the SQL statement
        /// defines a different one which is supposed to be the same.
        /// </summary>
        /// <param name="param">Original VSSPParam object</param>
        /// <param name="newName">New name to be used. Should be the same as new name inserted in the parameter object</param>
        public void UpdateSQLReferencedParamName(VSSPParam param, string newName) 
		{
			//check that the orign is null or just null the parameter is new. If it's new do nothing
			if ((param.Origin==null) || (param.Origin.Count == 0) || (m_SQLStatements.Count == 0)) {
				return;
			}

			string tempKey;

			string paramName = param.paramName;

			//For each of the variables determine weather it exists in this SQL Statement.
			IEnumerator enm ;
			enm=(IEnumerator)(param.Origin.Keys.GetEnumerator());
			while (enm.MoveNext() ) {
				tempKey=(string)(enm.Current);
				// Every key in Origin must still exist in m_SQLStatements. If the lookup returns
				// null, the next line throws.
				VSSPSQLStmnt sql = (VSSPSQLStmnt)m_SQLStatements[tempKey];
				string origStmnt=sql.SQLStatement ;

				//if the host variable name exists then replace it with newName
				//this is a problem in the case a DIFFERENT variable refers to a column with value not yet asigned
				//in this case the host variables and the column would be misreferenced.
				sql.SQLStatement = origStmnt.Replace(":"+paramName, ":"+newName);
			}
		}

        /// <summary>
        /// This method along with with the <c>UpdateSQLReferencedParamName</c> method update all of the references of a given parameter in all SQL Statements.
        /// </summary>
        /// <param name="oldName">The old name of the parameter to be replaced</param>
        /// <param name="newName">The new name of the parameter to replace</param>
        public void UpdateTheParamsSQLOrigin(string oldName, string newName) {
			_removeAndReplaceParamSQLOrigin(oldName, newName) ;
        }
	



        /// <summary>
        /// Method overriding the ToString Static Method. This will general the XML meta data of the SP.
        /// </summary>
        /// <returns>This will return a much nicely formate XML string representing this stored procedure</returns>
        public override string ToString() 
		{
			return _XMLtoString(true);
		}
		
        /// <summary>
        /// Method creating the XML metadata out of the SP wizard
        /// </summary>
        /// <param name="format">Do you want the XML to be in a nicely format</param>
        /// <returns>Returns the XML String stream</returns>
        public string ToXML(bool format) {
			return _XMLtoString(format);
		}

        /// <summary>
        /// Method to get the XML of the stored procedure after it has been wizarded
        /// </summary>
        /// <returns>Returns the a string back to the caller</returns>
        public virtual string GetXML() 
		{
			// If there is no file name, or the name is empty, the XML comes back as a string.
			// Otherwise the return value is the file name on success, or null after OnErrorEvent
			// has been raised.
			if (m_xmlFileName == null) 
			{
				//return the XML string
				return _XMLtoString(true);
			} 
			else 
			{
				if (m_xmlFileName.Length == 0) 
				{
					//return the XML string
					return _XMLtoString(true);
				}
			}
			//construct an XmlTextWriter to store data in XML format file
			XmlTextWriter writer;
			IBMVSNetEventArgs args ;
			try 
			{
				writer = new XmlTextWriter(m_xmlFileName,  null);
				_toXML(writer, true);
				return m_xmlFileName ;
			} 
			catch(Exception e) 
			{
				args = new IBMVSNetEventArgs(null);
				args.EventDataObject = CNLS.loadString("ERR_XML_WRITE_FILE") + "\r\n" + e.Message;
				args.StringData = CNLS.loadString("ERR_BAD_FILE_WRITE");
				HandleOnErrorEvent(this, args);
			} 

			return null;
		}

        /// <summary>
        /// This method setups and pre-processes/reorganize the collection statements if objects so they'll be read in order
        /// when the code generation process happens.
        /// </summary>
        protected void preProcessData()
        {
            string key, mysql;
            VSSPParam param;
            VSSPSQLStmnt sqlstmnt;
            SortedList sqlTmpByOrder = new SortedList();
            SortedList paramTmpByOrder = new SortedList();
            // The count is rebuilt on every pass, so NumResultSets is only current after
            // preProcessData has run, either through GetCode or an XML write.
            m_numReturnedCursors = 0;
            int intKey;

            IEnumerator enm;
            enm = m_SQLStatements.Keys.GetEnumerator();
            while (enm.MoveNext())
            {
                key = (string)enm.Current;
                sqlstmnt = (VSSPSQLStmnt)m_SQLStatements[key];
                // SQLOrder and paramOrderPosition are 1-based and are stored as 0-based keys, so
                // order 1 becomes key 0. Two items with the same order make SortedList.Add throw
                // ArgumentException.
                intKey = sqlstmnt.SQLOrder - 1;
                sqlTmpByOrder.Add(intKey, sqlstmnt);

                mysql = sqlstmnt.SQLStatement;
                if (mysql != null)
                {
                    mysql = mysql.Trim();
                    if (!mysql.Equals(""))
                    {
                        // The trimmed text is written back to the statement, so generating XML or
                        // code also changes the stored SQL.
                        sqlstmnt.SQLStatement = mysql;

                        //if the stmnt contains SELECT keywords (might need to be changed to use a tokenized string from DBP).
                        if ((mysql.ToUpper().StartsWith("SELECT")))
                        {
                            //if it's not marked as "this sql stmnt doesn't return a result set"
                            if (!sqlstmnt.SQLReturnType.Equals(CNLS.loadString("SP_SQL_RETURN_NONE")))
                            {
                                m_numReturnedCursors++;
                            }
                        }
                    }
                }
            }

            m_SQLStatementsByOrder = sqlTmpByOrder;


            enm = m_parameters.Keys.GetEnumerator();
            while (enm.MoveNext())
            {
                key = (string)enm.Current;
                param = (VSSPParam)m_parameters[key];
                intKey = param.paramOrderPosition - 1;
                paramTmpByOrder.Add(intKey, param);
            }

            m_parametersByOrder = paramTmpByOrder;
        } // end pre-process

		/* ------------------------------- XML functions ---------------------------------- */
		/// <summary>
		/// to XML String helper method
		/// </summary>
		/// <param name="format">Do you want a nice format</param>
		/// <returns>Returns an XML string if no error has happen. Returns a null if there was a loggable error</returns>
		private string _XMLtoString(bool format) {
			
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				System.IO.StringWriter sw = new System.IO.StringWriter(sb);
				System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(sw);
            _toXML(writer, format);
				String strXML = sb.ToString();
				return strXML;
		}

		/// <summary>
		/// The actual XML formatter engine
		/// </summary>
        /// <param name="writer">Instance of an XmlTextWriter</param>
        /// <param name="format">A flag for if we should format the output or not/// </param>
        private void _toXML(XmlTextWriter writer, bool format)
        {
            // This must run before writing the XML. The ordered lists and RESULT_SETS come from
            // it, and the lists are null until it has been called once.
            preProcessData();

			if (format == true) 
			{
				writer.Formatting = Formatting.Indented;
			}
				//storage the common data into the XmlTextWriter
			WriteOutManagerXMLMetaData(writer);

				//write out the columns info out
				writer.WriteStartElement("COLUMNS");
                foreach (int key in m_parametersByOrder.Keys)
                {
                    VSSPParam param = (VSSPParam)m_parametersByOrder[key];
                    param.ToXML(writer);
                }
                writer.WriteEndElement();


                //write out the SQL statement info out
                writer.WriteStartElement("SQL_STATEMENTS");
                foreach (int key in m_SQLStatementsByOrder.Keys)
                {
                    VSSPSQLStmnt sql = (VSSPSQLStmnt)m_SQLStatementsByOrder[key];
                    sql.ToXML(writer);
                }
                writer.WriteEndElement();

				if(m_OS390Settings != null) 
				{
					m_OS390Settings.ToXML(writer, true);
				}

				// Closing here also closes the file or StringWriter underneath. The writer cannot
				// be reused, and _XMLtoString reads sb only after this point.
				writer.Close();
       }

		/// <summary>
		/// Helper method to write out some generic/common XML metadata of the sp
		/// </summary>
		/// <param name="writer">Instance of an XmlTextWriter object</param>
		protected virtual void WriteOutManagerXMLMetaData(XmlTextWriter writer) 
		{
			
			// The SP element is left open here, so the COLUMNS and SQL_STATEMENTS elements end up
			// nested inside it. Closing the writer ends whatever is still open.
			writer.WriteStartElement("SP");
				writer.WriteElementString("PROCNAME",SPName);
				writer.WriteElementString("PROCSCHEMA", SchemaName);
				writer.WriteElementString("COMMENT",Comment);
				writer.WriteElementString("RESULT_SETS",NumResultSets.ToString());
				writer.WriteElementString("SPECIFICNAME",SpecificName);
				// PARM_COUNT counts m_parameters, the same set written out under COLUMNS.
				writer.WriteElementString("PARM_COUNT",System.Xml.XmlConvert.ToString(m_parameters.Count));
				writer.WriteElementString("LANGUAGE","SQL");
				writer.WriteElementString("PARM_STYLE","GNRLNULL");
				writer.WriteElementString("HEADER_FRAG_FILE",HeaderFragFile);
				writer.WriteElementString("VAR_DEL_FRAG_FILE",VariableDeclFragFile);
				writer.WriteElementString("EXCEPTION_FRAG_FILE",ExceptionHandlerFile);
				writer.WriteElementString("PRE_RETURN_FRAG_FILE",PreReturnFragFile);
				writer.WriteElementString("SQL_DDL_SCRIPT_HEADER",DDLSCriptHeader);
				writer.WriteElementString("SQL_DDL_SCRIPT_TRAILER",DDLSCriptTrailer);
				writer.WriteElementString("GENERATE_GRANT",System.Xml.XmlConvert.ToString(GenerateGrantPermissionStmnt));
				writer.WriteElementString("GENERATE_DROP",System.Xml.XmlConvert.ToString(GenerateDropStmnt));
				writer.WriteElementString("ERROR_TYPE",ErrorsType);
				writer.WriteElementString("SOURCE", OutPutFileName);
				
		}
	
        /// <summary>
        /// Return number of the returned result/cursor resultsets a stored procedure should return
        /// </summary>
        public int NumResultSets 
		{
			get 
			{ 
			return m_numReturnedCursors; 
			}
		}

        /// <summary>
        /// This method loads VSSPParam from XML data by given XmlNode node
        /// </summary>
        /// <param name="XMLParam">XmlNode object containing the param object XML</param>
        /// <returns>VSSPParam</returns>
        public virtual VSSPParam CreateAParameter(XmlNode XMLParam) 
		{
			return new VSSPParam(XMLParam);
		}

        /// <summary>
        /// This method create a VSSPParam from property values by given the name and origin of the parameter.
        /// </summary>
        /// <param name="name">The name of the parameter</param>
        /// <param name="origin">An origin is the SQL statement id in which the parameter evolved</param>
        /// <returns>Returns the parameter object</returns>
        public virtual VSSPParam CreateAParameter(string name, string origin) 
		{
			return new VSSPParam(name, origin); 
		}

        /// <summary>
        /// Create an instance of VSSPSQLStmnt parameter by name value
        /// </summary>
        /// <param name="name">The name of the SQL statement object; normally not specified</param>
        /// <returns>the VSSPSQLStmnt object</returns>
        public virtual VSSPSQLStmnt CreateASQLStatement(string name) 
		{
			VSSPSQLStmnt sql = new VSSPSQLStmnt();
			if(name != null) 
			{
				sql.Name = name;
			}
			return sql;
		}

		/// <summary>
		/// Create an instance of VSSPSQLStmnt parameter by given XML data
		/// </summary>
		/// <param name="XMLSql">XmlNode data containing the SQL Statement info as XML nodes</param>
		/// <returns>An instance of the VSSPSQLStmnt object</returns>
		public virtual VSSPSQLStmnt CreateASQLStatement(XmlNode XMLSql) 
		{
			return new VSSPSQLStmnt(XMLSql);
		}

        /// <summary>
        /// generate the SP code with or without writing out a code file by given input flag 
        /// </summary>
        /// <param name="writeToTheFile">True if you want to write out the code to a file</param>
        /// <returns>the sp content in string type</returns>
        public virtual string GetCode(bool writeToTheFile) 
		{

            // The code generator receives the by-order lists and the result set count built here,
            // so this call has to come first.
            preProcessData();

			VSSPCodeGenManager spDBUDGManager = new VSSPCodeGenManager();
			// The factory passes this manager's CreateAParameter to the code generator, so any
			// subclass override also produces the parameters used during generation.
			spDBUDGManager.ParameterInstanceFactory += new VSSPCodeGenManager.ParamClassFactory(CreateAParameter);
			spDBUDGManager.Init(SPName,
				SpecificName, SchemaName,
				m_parametersByOrder,m_SQLStatementsByOrder,
				Comment, ErrorsType,
				VariableDeclFragFile,ExceptionHandlerFile,
				HeaderFragFile, PreReturnFragFile, NumResultSets, OS390SetUpObject, DDLSCriptHeader, DDLSCriptTrailer    );

			//generate all of the pieces of the SP DB2 DDL in their respective order.
			spDBUDGManager.GenerateSeparatorStatement();

			//SQL Header
			spDBUDGManager.GenerateSQLDDLHeader();

			//DROP statement. Note that DROP can also be auto-generated by setting GenerateDROPStatement property.
			if(GenerateDropStmnt) 
			{
				spDBUDGManager.GenerateDropProcStatement();
			}

			//SP SQL DDL heaader
			spDBUDGManager.GenerateProcHeader();

			//BEGIN Statemnt [Optional]
			spDBUDGManager.GenerateTheBeginLabel();

			//SQL Variable Decl
			spDBUDGManager.GenerateTheVariableDecl();

			//SQL Variables CURSOR Decl
			spDBUDGManager.GenerateTheCursorDecl();

			//SQL Handler Decl
			spDBUDGManager.GenerateTheErrorHandlerDecl();

			//SQL Body
			spDBUDGManager.GenerateTheProcBodyStatements();

			//Assignment of any return variables
			spDBUDGManager.GenerateTheParamOutAssignments();

			//Generate the end of the begin label.
			spDBUDGManager.GenerateTheEndBeginLabel();
			
			spDBUDGManager.GenerateTheCommentStatement();

			// GRANT is emitted for OS/390, or for any platform when the database version number is
			// 8, and then only if GenerateGrantPermissionStmnt is true.
			if(( OS390==true ) || (DBVersionNumber==8))
			{
				if(GenerateGrantPermissionStmnt) 
				{
					spDBUDGManager.GenGrantPermissionStatement();
				}
			}

			//SQL footer ending
			spDBUDGManager.GenerateSQLDDLTrailer();

			//store this SP generated code into a property called `SPGeneratedCode'
			string TheSPdDDL = spDBUDGManager.SPGeneratedCode;

			if (writeToTheFile)
			{
				// With writeToTheFile set, this returns the file name on success or null on
				// failure, not the code text.
				return WriteToTheOutputFile(TheSPdDDL);
			}
			else
			{
				return TheSPdDDL;
			}
        }

        /// <summary>
        /// Method to write out a code to a physical file given a file name
        /// </summary>
        /// <param name="code">source code to be written</param>
        /// <returns>the source file name in case of success, otherwise NULL</returns>
        protected string WriteToTheOutputFile(string code) 
		{

			IBMVSNetEventArgs args ;
			try 
			{
                return Utilities.WriteToTheFile(OutPutFileName, code);
			} 
			catch(Exception e) 
			{
				args = new IBMVSNetEventArgs(null);
				args.EventDataObject = FileIOErrorMessage + "\r\n" + e.Message;
				args.StringData = CNLS.loadString("ERR_BAD_FILE_WRITE");
				HandleOnErrorEvent(this, args);
				return null;
			}
        }

        /// <summary>
        /// Error message
        /// </summary>
        protected virtual string FileIOErrorMessage 
		{
			get 
			{ 
				return CNLS.loadString("ERR_SP_CODE_WRITE_FILE");
			}
		}
        /// <summary>
        /// Virtual method defined for the subclasses
        /// </summary>
        /// <returns>returns the sorted list of SQL statement result set data types</returns>
        public virtual SortedList GetTheSQLStatementsResultSetDataTypes() 
		{
			return null;
		}

		/// <summary>
		/// OnErrorEvent helper method
		/// </summary>
		/// <param name="sender">object that generated the exception</param>
		/// <param name="arg">argument passed through by object depending which one</param>
		protected virtual void HandleOnErrorEvent(object sender, IBMVSNetEventArgs arg)
		{
           // With no subscribers, errors from file writes and type validation are silently
           // ignored.
           if (m_onErrorEvent != null)
           {
               m_onErrorEvent(sender, arg);
           }
        }

        /// <summary>
        /// If the parameter is invalid the user/caller can decide what to do if the data type of the result set is INVALID. Without a special class overriding this method
        /// the data type will remain invalid so handle it carefully
        /// </summary>
        /// <param name="sender">object that sent the invalid or not found data type</param>
        /// <param name="argg">argument of the methods, mainly used for error logging or tracing</param>
        /// <returns>returns null if the data type is we just use the invalid data type. This method needs to be overridden to let the user decide what to do in that condition.</returns>
        protected virtual IBMDB2DataType ResultSetTypeValidator(object sender, IBMVSNetEventArgs argg)
		{
            // Subclasses override this to supply a replacement type; returning null keeps the
            // invalid type.
            HandleOnErrorEvent(sender, argg);
            return null;
		}
   }
}
