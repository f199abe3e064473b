using System;
using System.Xml;
using System.Runtime.InteropServices;

using IBM.Data.Tools.db2vwiz.sp.nongui;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;


namespace IBM.Data.Tools.db2vwiz.udf.nongui
{
    [GuidAttribute("1AD89CB1-0CAD-45f2-8FE4-7A584F5E8696")]
	public class VSUDFSQLStmnt : VSSPSQLStmnt
	{
        private static string DEFAULT_UDF_SQL_NAME = "DB2_UDF_SQL";

        // Default statement for Other platforms
        public static string DEFAULT_SCALAR_UDF_STATEMENT = "SELECT COUNT(*) FROM SYSIBM.SYSTABLES AS TABLES";
        public static string DEFAULT_TABLE_UDF_STATEMENT = "SELECT NAME, CREATOR, TYPE, CTIME FROM SYSIBM.SYSTABLES";

        public static string DEFAULT_OS390_STATEMENT = "ABS(-10)";
  
        private static string m_defaultSQLStatement = DEFAULT_SCALAR_UDF_STATEMENT;
		
        /// <summary>
        /// The default is static, so it applies to every statement created afterwards; only z/OS
        /// gets the expression default, all other platforms the scalar SELECT.
        /// </summary>
        public static void SetTheDefaultUDFSQLStatement(DbPlatformName platForm)
        {
            if(platForm.Equals(DbPlatformName.LUW) ||
                platForm.Equals(DbPlatformName.VCLOUD))
            {
                m_defaultSQLStatement = DEFAULT_SCALAR_UDF_STATEMENT;
            }
            else if (platForm.Equals(DbPlatformName.OS390))
            {
                m_defaultSQLStatement = DEFAULT_OS390_STATEMENT;
            }
            else
            {
                m_defaultSQLStatement = DEFAULT_SCALAR_UDF_STATEMENT;
            }
        }

		//Default Constructor..
		public VSUDFSQLStmnt()
		{
            // New statements are first in order, marked for return, and have the non-returning SQL
            // type.
            SQLOrder = 1;
			SelectedStatementForReturn = true;
            SQLReturnType = SQL_NON_RTRN_TYPE ;
		}

        //XML Constructor
		public VSUDFSQLStmnt(XmlNode XMLSql) : base (XMLSql)
		{
			// Statements loaded from XML are also always marked for return.
			SelectedStatementForReturn = true;
		}

        // Default SQL statement. 
        // Called from the base class new entry create logic
        //Each specific class needs to return the default SQL statement
        protected override String DefaultSQLStatement
        {
            get {return m_defaultSQLStatement;}
        }

        // Default SQL name.. (Mostly for new entries..)
        // Called from the base class new entry create logic
        //Each specific class needs to return the default SQL Name
        protected override String DefaultSQLName
        {
            get {return DEFAULT_UDF_SQL_NAME;}
        }

        public override String SQLStatement
		{
			get
			{
                return m_SQLStatement;
            }
			set
			{
                m_SQLStatement = value;
				// Setting the statement also replaces the body text written into the function.
				SQLStmntBody = value;  
			}
		}
        // Sets up the cursors and sql statements
        public override String SetUpCursorsAndSQLStmntBody()
        {
            //resetting the statements to null before re-check..
            SQLStmntBody = null;
            SQLCursorDecl = null;

            String stmnt = SQLStatement;

            //only call with dirty statements
            if( stmnt == null )
                return null;

            stmnt = stmnt.Trim();
            if(stmnt == "")
                return null;

            SQLStatement = stmnt; //already trimmed

            //get rid of the ':' This is only for the select cursor. For all
            //other, there will be another method to clean it.
            stmnt = stmnt.Replace(":", " ");

            SQLStmntBody = stmnt;
            return stmnt;
        }    
        /// <summary>
        /// Returns null when the statement fits, or a localized error text: DELETE, INSERT and
        /// UPDATE are rejected for both types; other non-SELECT statements, such as expressions,
        /// only for TABLE functions.
        /// </summary>
        public override String ValidateForReturnType(System.Enum outType)
        {
            if((SQLCommandType.Equals(VSSPSQLStmnt.SQLCommandTypes.NONE)))
            {
                return null;
            }

            if((SQLCommandType.Equals(VSSPSQLStmnt.SQLCommandTypes.SELECT)))
            {
                return null;
            }

            if((SQLCommandType.Equals(VSSPSQLStmnt.SQLCommandTypes.DELETE)) ||
               (SQLCommandType.Equals(VSSPSQLStmnt.SQLCommandTypes.INSERT)) ||
               (SQLCommandType.Equals(VSSPSQLStmnt.SQLCommandTypes.UPDATE)))
            {

                if(outType.Equals(VSSPManager.UDFOutPutType.TABLE))
                {
                    return CNLS.loadString("ERR_ONLY_SELECT_ALLOWED_FOR_UDF_TBLS");
                }
                else
                {
                    return CNLS.loadString("ERR_ONLY_SELECT_ALLOWED_FOR_UDF");
                }
            }
            else
            {
                //Expressions cannot handle table udf
                if(outType.Equals(VSSPManager.UDFOutPutType.TABLE))
                {
                    return CNLS.loadString("ERR_INVALID_SQL_FOR_TBL_UDF");
                }
            }
            return null;
		}
	}
}
