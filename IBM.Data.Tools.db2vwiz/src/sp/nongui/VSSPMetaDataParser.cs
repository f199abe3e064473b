namespace IBM.Data.Tools.db2vwiz.sp.nongui
{
    using System;
    using System.Data;
    using IBM.Data.Tools.db2vwiz;
    using System.Collections;
    using IBM.Data.DB2;
    using IBM.Data.Tools.db2vcxml;
    using IBM.Data.Tools.db2vdbax;
    using IBM.Data.Tools.db2vcmui.nongui;
    using IBM.Data.Tools.db2vcmui.nongui.utilities;
    using IBM.Data.Tools.db2vcmui.eventargs;
    using IBM.Data.Tools.db2vdbtk;
    using IBM.Data.Tools.db2vtask;
    using System.Runtime.InteropServices;

    /// <summary>
    /// This class is used to get a db platform's specific sql meta-data such
    /// result set columns, output parameters, sql syntax errors etc...
    /// </summary>
    [Guid("EB5F7FDE-0026-465d-A62A-E94190997830")]
    public class VSSPMetaDataParser
    {
        #region Enums

		/// <summary>
		/// Now that we have 2 different 8.1 databases to choose from
		/// at connect time, the sql meta-data methods need to check
		/// which database the user is connected to for data collection.
		/// Currently only 2 db platforms are supported in this model,
		/// but others could be added for future releases of database
		/// modeling.
		/// </summary>
		public enum DBVENDOR
		{
			NONE = 0,
            IBM_DB2 = 1,
            MS_SQL_SERVER = 2,
            OTHERS = 3
		}
        #endregion
        #region Delegates

		public delegate IBMDB2DataType ResultSetTypeHandler(object sender, IBMVSNetEventArgs arg);
        #endregion
        #region Private Data

        ResultSetTypeHandler m_invalidSQLHandler;
        
		public event ResultSetTypeHandler OnInvalidSQL 
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add 
			{
				m_invalidSQLHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove 
			{
				m_invalidSQLHandler -= value;
			}
		}
        

		private ModelConn m_modelConn;
        private DbPlatformVersion m_DbPlatformVersion;
        //keep track of the nls'd database type.
        private System.Enum m_dbVendor;
        private bool   m_os390 = false;
        private bool   m_as400 = false;
        private bool   m_luw = false;

        //a valid model schema - could be null
        private string m_modelSchema = null;

        #endregion
        #region Public Constructors

		public VSSPMetaDataParser(string dbConnectionXML, ModelConn conn)
		{
            internalInitialization(dbConnectionXML, conn);
		}
        public VSSPMetaDataParser(ModelConn conn)
		{
            internalInitialization(null, conn);
		}

        public VSSPMetaDataParser(string dbConnectionXML)
        {
            internalInitialization(dbConnectionXML, null);
        }

        /// <summary>
        /// Order matters: defaults are set first so they hold when no XML is given, when parsing
        /// yields null, or when any step throws. A null XML keeps the passed connection; otherwise
        /// the connection parsed from the XML replaces it.
        /// </summary>
        private void internalInitialization(string connXML, ModelConn conn)
        {
            m_DbPlatformVersion = DbPlatformVersion.DB2_VERSION_8_0;
            DBVendor = DBVENDOR.IBM_DB2;
            m_modelConn = conn;

            // The platform flags and model schema are only filled from connection XML; with a
            // ModelConn alone they stay false and null.
            if (connXML == null) return; 

            try 
            {
                m_modelConn = XmlObjectUtil.setModelConnFromNode(connXML);
                if (m_modelConn == null) return;

                // The model schema falls back to the user name when the default owner is null or
                // blank.
                m_modelSchema = m_modelConn.DefaultOwner;
                if (m_modelSchema == null || m_modelSchema.Trim().Length == 0)
                    m_modelSchema = m_modelConn.UserName;

                GetThePlatformDBInfo();
            }
            catch (System.Exception) 
            {
                m_modelConn = null;
            }
        }

        /// <summary>
        /// Queries the server through a script task to set exactly one platform flag; an
        /// unrecognised platform leaves all three false.
        /// </summary>
        private void GetThePlatformDBInfo()
        {
            TaskManager mgr = TaskManager.createTaskManager();
            TaskServerDataAccess serverDataAccess = new TaskServerDataAccess();
            TaskExecuteScript runScript = serverDataAccess.createTaskExecuteScript("", "", mgr, m_modelConn);
            
            DbPlatformName dbPlatform = runScript.PlatformName;
            if(dbPlatform.Equals(DbPlatformName.DB2_ZOS))
                OS390 = true;
            else if(dbPlatform.Equals(DbPlatformName.DB2_ISERIES))
                AS400 = true;
            else if(dbPlatform.Equals(DbPlatformName.DB2_UNIVERSAL) ||
                    dbPlatform.Equals(DbPlatformName.DB2_UDB))
                LUW = true;

            m_DbPlatformVersion = runScript.PlatformVersion;            
        }
        #endregion

        #region Public Properties  

        public System.Enum DBVendor
        {
            get { return m_dbVendor; }
            set { m_dbVendor = value; }
        }
        
        //Do not erase it - this is needed for getting the SP paramters
        //just use the syntax analyzer.

        private string stripOutTheExtraStuffAfterFromTable(string sql) 
		{
            return Utilities.StripOutTheExtraStuffAfterSQLFromTable(sql);
        }

		private const string HANDLED_DB2_END_CHARACTER = " fetch first 1 row only optimize for 1 row ";

        /// <summary>
        /// Limits the probe query to one row so column types can be read cheaply. For SQL Server
        /// the first six characters are assumed to be the SELECT keyword and are replaced with
        /// "SELECT TOP 1 ".
        /// </summary>
        private string buildTheSelectStringBasedOnDB(string sql) 
		{
			if (DBVendor.Equals(VSSPMetaDataParser.DBVENDOR.IBM_DB2)) 
			{
                // The clause begins with a space, so it can be appended directly after the
                // stripped statement.
                sql += HANDLED_DB2_END_CHARACTER;
            } 
			else if (DBVendor.Equals(VSSPMetaDataParser.DBVENDOR.MS_SQL_SERVER)) 
			{
                sql = "SELECT TOP 1 " + sql.Substring(6);
            }

            return sql;
        }

		/// <summary>
		/// All of the methods that return the sql meta-data used by the vsstore
		/// project need to return variables that can be used by the () function
		/// within their specific data access platforms
		/// </summary>
		/// <returns></returns>
        private ArrayList genericDatatypeList() 
		{
            ArrayList list = new ArrayList();
            list.Add(null);
            list.Add(IBMDB2DataType.ClassFactory(IBMDB2DataType.SQL_TYPE_SPECIAL_USER_DEFINED));
            
			return list;
        }

        /// <summary>
        /// We need to make sure that the connection will be valid.
        /// </summary>
        public ModelConn ModelConnInstance
        {
            get { return m_modelConn; }
            set { m_modelConn = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Executes a sp using the task mechanism
        /// </summary>
        /// <param name="procName"></param>
        /// <param name="dbParamList"></param>
        /// <returns></returns>
        public ArrayList ExecuteSP(string procName, ArrayList dbParamList)
        {
            // Create the runtime setting object
            RuntimeSettingsRoutine runtimesettings =
                new RuntimeSettingsRoutine(null, null, dbParamList, DbCommitRollback.ROLLBACK);

            // Create a server data access task
            TaskManager taskmanager = TaskManager.createTaskManager();
            TaskServerDataAccess serverdataAccess = new TaskServerDataAccess();
            TaskExecuteRoutine task = null;
            // set the db connection and create the task.
            task = serverdataAccess.createTaskExecuteRoutine( procName,
            	ObjectType.Procedure, runtimesettings, null, taskmanager, m_modelConn);
            
            // set the result set output handling
            if (task == null)
                return null;
            // Do not display the grid
            task.DisplayGrid = false;

            // Run and wait for return output
            string error;
            // analyze the output results
            ArrayList output = task.RunSync(out error);
            // Only the first DataSet in the output is read; an empty output gives null, while a
            // missing output table gives an empty list.
            if (output.Count == 0)
                return null;

            ArrayList paramList = new ArrayList();
            DataTable resulttable = ((DataSet)(output[0])).Tables[RoutineConstant.OUTPUT.ToString()];
            if (resulttable != null)
            {
                foreach (DataRow resultrow in resulttable.Rows)
                {
                    object o = resultrow[RoutineConstant.OUTPUT.ToString()];
                    paramList.Add(o);
                }
            }
            return paramList;
        }
        /// <summary>
        /// Returns the result set columns of the sql statement as pairs of
        /// column name and data type.
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="status"></param>
        /// <returns></returns>
		public ArrayList GetResultSetColumns(string sql, out bool status)
		{
			status = true;
			
			if (sql != null)
				sql = sql.Trim();
            
			if (sql == null || sql == "" || m_modelConn == null)
			{
				status = false;
				return genericDatatypeList();
			}
            
			string sNewStatement;
			//for now this is good enough I guess, but later when the sql parser is in place
			//we need to be able to determine if the stmnt is in a sub-set - sql statement.
			//an insert statement is not in the sub-set and thus it will always attempt to execute and cause an error
            
			if (sql.ToUpper().StartsWith("SELECT"))
			{	
				sNewStatement = buildTheSelectStringBasedOnDB(stripOutTheExtraStuffAfterFromTable(sql));
			}
			else if (sql.ToUpper().StartsWith("INSERT") ||
				sql.ToUpper().StartsWith("UPDATE") || sql.ToUpper().StartsWith("DELETE")) 
			{
				sNewStatement = sql;
			}
			else //a select constant, or a value function, bah!
			{
				// Anything that is not SELECT, INSERT, UPDATE or DELETE is wrapped as a VALUES
				// expression, e.g. "CURRENT DATE" becomes "VALUES(CURRENT DATE)".
				sNewStatement = "VALUES(" + sql + ")";
			}
			ArrayList dataTypeInfoList = new ArrayList();
			ArrayList nameList = null;
			ArrayList dataTypeList = null;

			try
			{
				if (!DbUtil.getColumnDataType(m_modelConn, sNewStatement, out nameList, out dataTypeList)) 
				{
					status = false;
					return genericDatatypeList();
				}
                
				// nameList and dataTypeList are read by the same index, so both must be the same
				// length.
				for (int x = 0;x < dataTypeList.Count;x++)
				{
					string sName = (string)nameList[x];
					string sTypeName = (string)dataTypeList[x];

					dataTypeInfoList.Add(sName);
					dataTypeInfoList.Add(IBMDB2DataType.ClassFactory(sTypeName));
				}
			}
			catch (System.Exception exc)
			{
				status = false;

				if (m_invalidSQLHandler != null)
				{
					IBMVSNetEventArgs args = new IBMVSNetEventArgs(null);
					args.EventDataObject = CNLS.loadString("ERR_INVALID_SQL") + "\r\n" + exc.Message;
					args.StringData = CNLS.loadString("ERR_INVALID_SQL_TITLE");
					
					IBMDB2DataType type = m_invalidSQLHandler(this, args);

					if (type != null)
					{
						dataTypeInfoList.Add(null);
						dataTypeInfoList.Add(type);
					}
				}
				return dataTypeInfoList;
			}
			return dataTypeInfoList;
		}

		#endregion

		public int DBVersionNumber
		{
			get
			{
				// Any version other than 7.0 reports 8.
				if(m_DbPlatformVersion.Equals(DbPlatformVersion.DB2_VERSION_8_0))
					return 8;
				if(m_DbPlatformVersion.Equals(DbPlatformVersion.DB2_VERSION_7_0))
					return 7;
				return 8;
			}
		}

		/// <summary>
		/// Obtain the model schema defined by the model connection
		/// </summary>
		/// <returns></returns>
		public string ModelSchemaName
		{
			get
			{
				return m_modelSchema;
			}
		}

        #region OS/390

        /// <summary>
        /// Gets or sets whether the user is connected to a OS/390 database.
        /// </summary>
        public bool OS390
        {
            get {return m_os390;}
            set 
            {
                // OS390 and AS400 are kept mutually exclusive; clearing one does not set the
                // other.
                m_os390 = value;
                if (value)
                    m_as400 = false;
            }
        }
        #endregion

        #region LUW

        /// <summary>
        /// Checks if we are connected to a LUW database
        /// </summary>
        public bool LUW
        {
            get { return m_luw; }
            set { m_luw = value; }
        }
        #endregion

        #region AS400

        /// <summary>
        /// Gets or sets whether the user is connected to a AS/400 database.
        /// </summary>
        public bool AS400
        {
            get {return m_as400;}
            set 
            {
                m_as400 = value;
                if (value)
                    m_os390 = false;
            }
        }
        #endregion
    }
}
