/*
 * Wraps a DB2 connection built from a ModelConn and runs catalog queries, ad hoc SQL, stored
 * procedures and a build-utility CALL through one reused DB2Command. Every execution path goes
 * through one of three private helpers: processSql fills a DataSet, processSqlParam fills one with
 * bound parameters and adds tables of parameter values, and processSqlRowsAffected runs a
 * non-query and reports its count. Each helper can prefix a "set current schema" or "set current
 * sqlid" statement built from the model's default owner, applies the user-set timeout, and enlists
 * any transaction opened by beginTransaction. The catalog SQL comes from virtual get*SQL methods,
 * which return null in this class; derived classes can override them. open must run before any
 * execution, and beginTransaction before commit or rollback.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools;

namespace IBM.Data.Tools.db2vdbax
{
   public class DbConn {
      protected DbPlatformName platformName;
      protected DbPlatformVersion platformVersion;
      /// <summary>
      /// The connection, transaction and command are shared by every execution method of one
      /// instance, so calls on one instance run one after another on the same session.
      /// </summary>
      protected DB2Connection adoConn;
      protected DB2Transaction adoTrans;
      /// <summary>
      /// Reused for every statement; each helper resets CommandText, CommandType and Parameters
      /// before running, so nothing from a previous call carries over except what the helper leaves
      /// unset.
      /// </summary>
      protected DB2Command command;
      /// <summary>
      /// buildOwner, defaultOwner and currentUser form the owner fallback chain, in that order,
      /// that executeSQL390 uses to qualify unqualified procedure and utility names.
      /// </summary>
      private string buildOwner = null;
      private string currentUser = null;
      private string defaultOwner = null;
      /// <summary>
      /// Owner statement prefixed to non-procedure SQL; it stays null when the model has no default
      /// owner, and then statements are sent unchanged.
      /// </summary>
      private string defaultOwnerSql;
      private string connStr;
      /// <summary>
      /// Static, so all instances write to the same two trace objects: one for general statements,
      /// one for the build-utility call.
      /// </summary>
      private static CTrace traceDBConn = new CTrace();
      private static CTrace trace390    = new CTrace();

      public DbConn( ModelConn   modelConn ){
         // With a null model the constructor returns before creating the connection or the
         // command, so a later open or close throws "adoConn obj is NULL".
         if ( modelConn == null )
            return;
         adoConn = new DB2Connection();
         string connStr = "";

         if (( modelConn.DefaultOwner != null ) && (modelConn.DefaultOwner.Length > 0) ){
            string usrOwner = modelConn.DefaultOwner;
            // An owner in double quotes keeps its case and only loses the quotes, e.g.
            // "\"MySchema\"" becomes MySchema; any other owner is upper-cased, e.g. myschema
            // becomes MYSCHEMA.
            if ( usrOwner[0].Equals('\"') && usrOwner[ usrOwner.Length-1 ].Equals('\"') ) {
               usrOwner = usrOwner.Substring(1);
               if ( ( usrOwner != null ) && ( usrOwner.Length > 0 ) ){
                  usrOwner = usrOwner.Substring(0, (usrOwner.Length -1)); 
               }
            }else {
               usrOwner = usrOwner.ToUpper();
            }    
            if ( (usrOwner.Length > 0) && ( ! usrOwner.Equals(' ') ) ) {
               defaultOwner = usrOwner;
            }
            // Single quotes are doubled so the owner stays one SQL string literal, e.g. O'NEIL
            // becomes 'O''NEIL'.
            string quotedOwner = "'" + ( defaultOwner ?? "" ).Replace("'", "''") + "'";
            // Owners on the OSEES platform are set through the current SQLID, all others through
            // the current schema, e.g. set current schema 'MYSCHEMA'; followed directly by the
            // statement text.
            if ( modelConn.PlatformName == DbPlatformName.OSEES ) {
               defaultOwnerSql = "set current " + "sqlid" + " " + quotedOwner + ";";
            } else {
               defaultOwnerSql = "set current " + "schema" + " " + quotedOwner + ";";
            }
         }

         if (( modelConn.DatabaseAliasName != null ) && (modelConn.DatabaseAliasName.Length > 0) ) {
            // Built only when an alias is given; user id is added only with a user, and password
            // only with both, e.g. "persist security info=true;database=SAMPLE;user
            // id=U1;password=P1;".
            connStr = "persist security info=true;"  +
               "database=" + modelConn.DatabaseAliasName + ";";
            if (( modelConn.UserName != null ) && (modelConn.UserName.Length > 0) ) {
               // The user name is kept as the last fallback owner for executeSQL390, even when no
               // password is given.
               currentUser = modelConn.UserName;
               connStr  +=  "user id=" + modelConn.UserName + ";";
               if (( modelConn.Password != null ) && (modelConn.Password.Length > 0) ) {
                  connStr += "password=" + modelConn.Password + ";";
               }
            }
         }

         if (( modelConn.DefaultBuildOwner != null ) && (modelConn.DefaultBuildOwner.Length > 0) ){
            string usrBuildOwner = modelConn.DefaultBuildOwner;
            // Same quote and upper-case handling as the default owner, but the result is only
            // stored for qualifying names in executeSQL390 and never becomes a SQL prefix.
            if ( usrBuildOwner[0].Equals('\"') && usrBuildOwner[ usrBuildOwner.Length-1 ].Equals('\"') ) {
               usrBuildOwner = usrBuildOwner.Substring(1);
               if ( ( usrBuildOwner != null ) && ( usrBuildOwner.Length > 0 ) ){
                  usrBuildOwner = usrBuildOwner.Substring(0, (usrBuildOwner.Length -1)); 
               }
            }else {
               usrBuildOwner = usrBuildOwner.ToUpper();
            }
            if ( (usrBuildOwner.Length > 0) && ( ! usrBuildOwner.Equals(' ') ) ) {
               buildOwner = usrBuildOwner;
            }
         }

         // An empty string means no alias was given; the connection string is then set to null
         // rather than to "".
         if ( connStr.Length == 0 ) {
            adoConn.ConnectionString = null;
         } else {
            adoConn.ConnectionString = connStr;
         }            

         platformName = modelConn.PlatformName;
         platformVersion = modelConn.PlatformVersion;

         command = new DB2Command();
      }

      /// <summary>
      /// Builds a connection for the given alias and credentials with the platform fixed to OSNT
      /// and DB2WindowsLUW. The owner is stored as given, without the quote or case handling of the
      /// public constructor, and no owner prefix statement is built.
      /// </summary>
      private DbConn(string usrDatabaseAlias, string usrUserName, 
                     string usrPassword, string defaultOwner)
      {
         adoConn = new DB2Connection();

         adoConn.ConnectionString  =  "persist security info=true;"     +
                                      "database="  + usrDatabaseAlias + ";"  +
                                      "user id="   + usrUserName      + ";"  +
                                      "password="  + usrPassword;

         platformName = DbPlatformName.OSNT;
         platformVersion = DbPlatformVersion.DB2WindowsLUW;
         currentUser = usrUserName;
         this.defaultOwner = defaultOwner;
      }

      public void open() {
         if ( adoConn == null ) {
            throw new Exception(
            "IBM.Data.Tools.db2vdbax: adoConn obj is NULL"); }
         adoConn.Open();
      }

      public void close() {
         if ( adoConn == null ) {
            throw new Exception(
            "IBM.Data.Tools.db2vdbax: adoConn obj is NULL"); }
         adoConn.Close();
      }


      /// <summary>
      /// commit, rollback and AdoTrans rely on beginTransaction having run first; commit and
      /// rollback clear adoTrans, so later commands run outside the finished transaction.
      /// </summary>
      public void commit() {
         // adoTrans is cleared afterwards so the helpers stop attaching the finished transaction,
         // and the command's transaction is cleared to drop its reference to it.
         adoTrans.Commit();
         adoTrans = null;
         if ( command != null ) { command.Transaction = null; }
      }

      public void rollback() {
         adoTrans.Rollback();
         adoTrans = null;
         if ( command != null ) { command.Transaction = null; }
      }

      public void beginTransaction() {
         // The new transaction is not put on the command here; each helper attaches it to the
         // command just before executing.
         adoTrans = adoConn.BeginTransaction();
      }


      public DB2Connection AdoConn {
         get {
            return adoConn;
         }
      }

      public DbPlatformName PlatformName {
         get {
            return platformName;
         }
         set {
            platformName = value;
         }
      }

      public DbPlatformVersion PlatformVersion {
         get {
            return platformVersion;
         }
         set {
            platformVersion = value;
         }
      }

      /// <summary>
      /// The setter lets a caller supply or clear the transaction that the helpers attach to the
      /// command.
      /// </summary>
      public DB2Transaction AdoTrans {
         get {
            return adoTrans;
         }
         set {
            adoTrans = value;
         }
      }



        /// <summary>
        /// Runs text SQL and fills a new DataSet whose table carries dataSetName, e.g. "set current
        /// schema 'MYSCHEMA';SELECT ..." when an owner prefix exists. The owner statement and the
        /// query go to the server as one command text.
        /// </summary>
        private DataSet processSql(string dataSetName, string   sql)
        {
           traceDBConn.enter("processSql",CTrace.traceComponents.DBCONN1,1,"DbConn.cs",10);
           string sqlstr = null;

           if (( defaultOwnerSql != null ) && (defaultOwnerSql.Length > 0 )) {
                sqlstr = defaultOwnerSql;
                sqlstr += sql;
           } else {
              sqlstr = sql;
           }
           command.CommandText = sqlstr;
           command.CommandType = CommandType.Text;
           // Parameters are cleared because the shared command may still hold those bound by a
           // previous processSqlParam call.
           command.Parameters.Clear();
           traceDBConn.sql(15,sqlstr);
           command.Connection = adoConn;
           int timeout = 30;
           // The timeout comes from user settings through the out parameter, which replaces the
           // initial value.
           UserSettingsUtil.getTimeout(out timeout);
           command.CommandTimeout = timeout;
           // Attached only while a transaction is open; commit and rollback reset the command's
           // transaction to null.
           if ( adoTrans != null ) { command.Transaction = adoTrans; }
           DB2DataAdapter da = new DB2DataAdapter();
           da.SelectCommand = command;
           DataSet dataSet = new DataSet();
           da.Fill(dataSet,dataSetName);

           traceDBConn.exit(17,0);
           return dataSet;
        }

        /// <summary>
        /// Fills a DataSet from text SQL or, when isSP is true, from a stored procedure called by
        /// name. When parameters are given, tables named OUTPUT, RETURN and INPUT are appended with
        /// their values after the call. Procedures get no owner prefix, because the command text
        /// must be the procedure name alone.
        /// </summary>
        private DataSet processSqlParam(string datasetName, string sql, ArrayList routineParams, bool isSP)
        {
           traceDBConn.enter("processSqlParam",CTrace.traceComponents.DBCONN1,1,"DbConn.cs",20);

           command.Connection = adoConn;
           int timeout = 30;
           UserSettingsUtil.getTimeout(out timeout);
           command.CommandTimeout = timeout;

           string sqlstr = null;
           if (( defaultOwnerSql != null ) && (defaultOwnerSql.Length > 0 ) && (isSP == false) ) {
                sqlstr = defaultOwnerSql;
                sqlstr += sql;
           } else {
              sqlstr = sql;
           }
           command.CommandText = sqlstr;
           traceDBConn.sql(25,sqlstr);

           if ( isSP ) {
              command.CommandType = CommandType.StoredProcedure;
           } else {
              command.CommandType = CommandType.Text;
           }
           if ( adoTrans != null ) { command.Transaction = adoTrans; }

           DB2DataAdapter da = new DB2DataAdapter();
           da.SelectCommand = command;
           // Cleared before the new parameters are added, because the shared command may still
           // hold those from the previous call; the adapter's SelectCommand is that same command.
           command.Parameters.Clear();
           if ( routineParams != null ) {
              foreach ( DB2Parameter param in routineParams ) {
                 da.SelectCommand.Parameters.Add(param);
              }
           }

           DataSet dataSet = new DataSet();
           int max = -1;
           // A negative maximum from user settings fills every row; otherwise the fill starts at
           // record 0 and stops at the maximum.
           UserSettingsUtil.getMaxRowsToRetrieve(out max);
           if ( max >= 0 ) {
              da.Fill(dataSet,0,max,datasetName);
           } else {
              da.Fill(dataSet,datasetName);
           }

           // Parameter values are read after Fill, once the statement has run, so output and
           // return values are populated.
           if (( routineParams != null ) && ( routineParams.Count > 0 ) ) {
              DataTable dataTableOutput     = new DataTable();
              DataTable dataTableReturn     = new DataTable();
              DataRow dataRow               = null;
              DataTable dataTableInput      = new DataTable();


              dataTableOutput.TableName    = RoutineConstant.OUTPUT.ToString();
              dataTableReturn.TableName    = RoutineConstant.RETURN.ToString();
              dataTableInput.TableName     = RoutineConstant.INPUT.ToString();

              dataTableOutput.Columns.Add(RoutineConstant.OUTPUT.ToString());
              dataTableReturn.Columns.Add(RoutineConstant.RETURN.ToString());
              dataTableInput.Columns.Add(CacheElem.NAME.ToString());
              dataTableInput.Columns.Add(CacheElem.VALUE.ToString());


              // Parameters are sorted by direction: Output and InputOutput values go to OUTPUT,
              // ReturnValue to RETURN, and Input name/value pairs to INPUT. For example, two
              // output parameters and one input give an OUTPUT table of two rows, an INPUT table
              // of one row and no RETURN table.
              foreach ( DB2Parameter param in routineParams ) {

                 switch ( param.Direction ) {
                    case ParameterDirection.InputOutput:
                    case ParameterDirection.Output: {
                                                       dataRow = dataTableOutput.NewRow();
                                                       dataRow[RoutineConstant.OUTPUT.ToString()] = param.Value;
                                                       dataTableOutput.Rows.Add(dataRow);
                                                    }
                                                    break;
                    case ParameterDirection.ReturnValue: {
                                                       dataRow = dataTableReturn.NewRow();
                                                       dataRow[RoutineConstant.RETURN.ToString()] = param.Value;
                                                       dataTableReturn.Rows.Add(dataRow);
                                                    }
                                                    break;
                    case ParameterDirection.Input:
                                                    {
                                                       dataRow = dataTableInput.NewRow();
                                                       dataRow[CacheElem.NAME.ToString()] = param.ParameterName;
                                                       dataRow[CacheElem.VALUE.ToString()] = param.Value;
                                                       dataTableInput.Rows.Add(dataRow);
                                                    }
                                                    break;
                 }
              }
              // A table is added only if it received rows, so callers must check that a table
              // exists before reading it.
              if ( dataTableOutput.Rows.Count != 0 ) {
                 dataSet.Tables.Add(dataTableOutput);
              }
              if ( dataTableReturn.Rows.Count != 0 ) {
                 dataSet.Tables.Add(dataTableReturn);
              }
              if ( dataTableInput.Rows.Count != 0 ) {
                 dataSet.Tables.Add(dataTableInput);
              }
           }
           traceDBConn.exit(27,0);
           return dataSet;
        }

        /// <summary>
        /// Runs INSERT, UPDATE or DELETE text with ExecuteNonQuery and returns a DataSet holding
        /// one table of one row and one column, named SQLROWSAFFECTED, that holds the affected-row
        /// count, e.g. 3 after an update of three rows.
        /// </summary>
        private DataSet processSqlRowsAffected(string dataSetName,
                                               string  sql)
        {
           traceDBConn.enter("processSqlRowsAffected",CTrace.traceComponents.DBCONN1,1,"DbConn.cs",30);
           string sqlstr = null;

           if (( defaultOwnerSql != null ) && (defaultOwnerSql.Length > 0 )) {
                sqlstr = defaultOwnerSql;
                sqlstr += sql;
           } else {
              sqlstr = sql;
           }
           command.CommandText = sqlstr;
           command.CommandType = CommandType.Text;
           command.Parameters.Clear();
           traceDBConn.sql(35,sqlstr);
           command.Connection = adoConn;
           int timeout = 30;
           UserSettingsUtil.getTimeout(out timeout);
           command.CommandTimeout = timeout;
           if ( adoTrans != null ) { command.Transaction = adoTrans; }

           int rowsAffected = command.ExecuteNonQuery();

           DataSet         dataSet      = new DataSet(dataSetName);
           DataTable       dataTable    = new DataTable(SqlStatement.SQLROWSAFFECTED.ToString());
           dataTable.Columns.Add(SqlStatement.SQLROWSAFFECTED.ToString() );
           DataRow         dataRow      = dataTable.NewRow();
           dataRow[SqlStatement.SQLROWSAFFECTED.ToString()] = rowsAffected;
           dataTable.Rows.Add(dataRow);
           dataSet.Tables.Add(dataTable);
           traceDBConn.exit(37,0);
           return dataSet;
        }


        // **************************************************************
        // *
        // * Get the Objects of DB base on the query filter.
        // *
        // **************************************************************

        public DataSet getServerObjects( ObjectType  objectType,Filter       filterObj)
        {
           string sql = getObjectsSQL(objectType, filterObj);
           // The DataSet table is named after the object type, so callers look up the result by
           // objectType.ToString().
           return processSql( objectType.ToString(), sql);

        }

        public DataSet refreshServerObject( ObjectType objectType,
                                          string owner,
                                          string uniqueName)
        {
           string sql =  getObjectsSQL(objectType, owner, uniqueName);
           return processSql( objectType.ToString(), sql);
        }

        // **************************************************************
        // *
        // * Get the Objects of DB base on the query filter.
        // *
        // **************************************************************

        public DataSet getServerObjectDetails( ObjectType  objectType,
                                               string      schemaName,
                                               string      uniqueName)
        {
           string sql = getObjectDetailsSQL(objectType, schemaName, uniqueName);
           // The result table is named COLUMN for every object type, not after objectType as in
           // getServerObjectDetails' sibling calls.
           return processSql( DbDataSetFormat.COLUMN.ToString(), sql);

        }


        // **************************************************************
        // *
        // * Get the Objects of DB base on the query filter.
        // *
        // **************************************************************

        public DataSet getServerObjectDetails( ObjectType  objectType,
                                               Filter      filterObj)
        {
           string sql = getObjectDetailsSQL(objectType, filterObj);
           return processSql( DbDataSetFormat.COLUMN.ToString(), sql);
        }


        // **************************************************************
        // *
        // * Execute a SQL statement: SELECT, INSERT, UPDATE, DELETE
        // * EXEC procedure, UDF
        // *
        // **************************************************************

        public DataSet executeSQL(string   sql)
        {
            return executeSQL(sql, null);
        }

        /// <summary>
        /// Picks the helper from the statement's first word. INSERT, UPDATE and DELETE, in any
        /// case, go to processSqlRowsAffected and return a row count; everything else is filled as
        /// a query with any routine parameters, which processSqlRowsAffected would not bind.
        /// </summary>
        public DataSet executeSQL(string   sql, ArrayList  routineParams)
        {
            DataSet dataSet = null;

            string  sqltrim    = sql;
            // Only the text before the first space counts as the verb: "update T set ..." matches,
            // but with a leading space the first token is empty and the statement is treated as a
            // query.
            string [] parseTokens  = sqltrim.Split(new Char []{' '});
            if (parseTokens.Length >  0) {
                string sfirst      = parseTokens[0];
                string statement   = new string(sfirst.ToCharArray());

                if ((string.Compare(statement, SqlStatement.INSERT.ToString(), true) == 0) ||
                    (string.Compare(statement, SqlStatement.UPDATE.ToString(), true) == 0) ||
                    (string.Compare(statement, SqlStatement.DELETE.ToString(), true) == 0)) {

                       dataSet = processSqlRowsAffected(SqlStatement.SQL.ToString(), sql);
                } else {
                       dataSet = processSqlParam(SqlStatement.SQL.ToString(), sql, routineParams, false);
                }
            } else {
                dataSet = processSqlParam(SqlStatement.SQL.ToString(), sql, routineParams, false);
            }
            return dataSet;
        }


        /// <summary>
        /// Calls a build utility through a 13-marker CALL with 13 positional parameters: build
        /// option, qualified procedure name, source SQL, statement id, two include and two exclude
        /// values, two empty strings, utility owner, utility name, and one output message. Options
        /// and names come from the XML document under the SQLSP/options/ path. The result comes
        /// from processSqlParam, so the output message lands in its OUTPUT table.
        /// </summary>
        public DataSet executeSQL390(string   sql, string procName,
                                     XmlDocument  doc, SPBuildOptions buildOptions)
        {
           trace390.enter("executeSQL390",CTrace.traceComponents.DBCONN1,1,"DbConn.cs",50);

           DataSet dataSet = null;
           bool bOK = true;


           // Guards run in order and return null without contacting the server: NONE always, any
           // option except QUERYLEVEL without a procedure name, and BUILD or REBUILD without an
           // XML document.
           if ( buildOptions == SPBuildOptions.NONE ) {
              return dataSet;
           } else {
              if ( buildOptions != SPBuildOptions.QUERYLEVEL ) {
                 if (( procName == null ) || ( procName.Length == 0 )) {
                    return dataSet;
                 }
              }
           }

           if ( ( buildOptions == SPBuildOptions.BUILD ) || (buildOptions == SPBuildOptions.REBUILD ) ){
              if ( doc == null ) {
                 return dataSet;
              }
           }

           // Each option is looked up as this prefix plus the tag name, e.g. the verb tag names
           // the utility to CALL.
           string prefix = CacheElem.SQLSP + "/" + Options390.options + "/";
           trace390.text(51,prefix);
           if (doc != null ) {
              trace390.xml(51,doc.OuterXml);
           }

           string tagValue = null;
           if ( doc != null ) {
              tagValue = XmlUtil.getXmlForTag(doc, prefix + Options390.verb.ToString());
           }

           string sqlexec  = "CALL ";
           string utilName = null;
           // The utility name comes from the document's verb tag if present, then from user
           // settings, and finally from the built-in default name.
           if ( (tagValue != null) && (tagValue.Length > 0) ) {
              trace390.xml(52,tagValue);
              sqlexec += tagValue;
              utilName = tagValue;
           } else {
              bOK = UserSettingsUtil.get390BuildUtility(out utilName);
              if ( ( bOK == false ) || ( utilName == null ) || ( utilName.Length == 0) ) {
                 utilName = "SYSPROC.DSNTPSMP";
              }
              sqlexec += utilName;
           }
           // The marker count must stay equal to the number of parameters added below, because the
           // parameters are bound by position.
           sqlexec += " (" + "?,"
                           + "?,"
                           + "?,"
                           + "?,"
                           + "?,"
                           + "?,"
                           + "?,"
                           + "?,"
                           + "?,"
                           + "?,"
                           + "?,"
                           + "?,"
                           + "?"  +
                           ")";
          trace390.sql(52,sqlexec);

          ArrayList parmlist = new ArrayList();

          DB2Parameter parm    = new DB2Parameter();
          parm.DB2Type          = DB2Type.VarChar;
          parm.Size            = 20;
          parm.Direction       = ParameterDirection.Input;
          parm.Value           = (buildOptions.ToString());
          parmlist.Add(parm);
          trace390.text(54,(string)parm.Value);

          parm    = new DB2Parameter();
          parm.DB2Type          = DB2Type.VarChar;
          parm.Size            = 27;
          parm.Direction       = ParameterDirection.Input;
          // A name whose first dot comes after position 0 is passed as given, e.g. APP.MYPROC.
          // Otherwise the first non-empty of buildOwner, defaultOwner and currentUser is prefixed,
          // e.g. MYPROC with build owner BLD becomes BLD.MYPROC; with none of them set, the value
          // stays unset.
          if (( procName != null ) && (procName.Length != 0)) {
             int tmpInt = 0;
             tmpInt = procName.IndexOf ('.') ;
             if ( tmpInt > 0 ) {
                parm.Value = (procName);
             } else {
                if (( buildOwner != null ) && (buildOwner.Length > 0) ) {
                   parm.Value = (buildOwner+"."+procName);                     
                } else {
                   if (( defaultOwner != null ) && (defaultOwner.Length > 0) ) {
                      parm.Value = (defaultOwner+"."+procName);
                   } else {
                      if (( currentUser != null ) && (currentUser.Length > 0) ) {
                         parm.Value = (currentUser+"."+procName);
                      }
                   }
                }
             }
          } else {
             parm.Value           = ("");
          }
          trace390.text(56,(string)parm.Value);
          parmlist.Add(parm);

          parm = new DB2Parameter();
          parm.DB2Type          = DB2Type.VarChar;
          parm.Size            = 32672;
          parm.Direction       = ParameterDirection.Input;
          // The procedure source is sent only for BUILD and REBUILD; other options pass an empty
          // string in its place.
          if ( ( buildOptions == SPBuildOptions.BUILD ) || (buildOptions == SPBuildOptions.REBUILD ) ){
             parm.Value        = (sql);
          } else {
             parm.Value        = ("");
          }
          parmlist.Add(parm);
          trace390.text(58,(string)parm.Value);

          parm    = new DB2Parameter();
          parm.DB2Type          = DB2Type.VarChar;
          parm.Size            = 1024;
          parm.Direction       = ParameterDirection.Input;
          if (doc != null ) {
             // tagValue is reassigned by each lookup while a document exists, so a missing tag
             // gives an empty parameter value instead of the previous tag's value.
             tagValue = XmlUtil.getXmlForTag(doc, prefix + Options390.stmtid.ToString());
          }
          if ( ( tagValue != null ) && ( tagValue.Length > 0 ) ) {
             parm.Value        = (tagValue);
          } else {
             parm.Value        = ("");
          }
          parmlist.Add(parm);
          trace390.text(60,(string)parm.Value);

          parm = new DB2Parameter();
          parm.DB2Type          = DB2Type.VarChar;
          parm.Size            = 225;
          parm.Direction       = ParameterDirection.Input;
          if (doc != null ) {
             tagValue = XmlUtil.getXmlForTag(doc, prefix + Options390.include.ToString());
          }
          if ( ( tagValue != null ) && ( tagValue.Length > 0 ) ) {
             parm.Value        = (tagValue);
          } else {
             parm.Value        = ("");
          }
          parmlist.Add(parm);
          trace390.text(62,(string)parm.Value);

          parm = new DB2Parameter();
          parm.DB2Type          = DB2Type.VarChar;
          parm.Size            = 225;
          parm.Direction       = ParameterDirection.Input;
          if (doc != null ) {
             tagValue = XmlUtil.getXmlForTag(doc, prefix + Options390.include2.ToString());
          }
          if ( ( tagValue != null ) && ( tagValue.Length > 0 ) ) {
             parm.Value        = (tagValue);
          } else {
             parm.Value        = ("");
          }
          parmlist.Add(parm);
          trace390.text(64,(string)parm.Value);

          parm = new DB2Parameter();
          parm.DB2Type          = DB2Type.VarChar;
          parm.Size            = 225;
          parm.Direction       = ParameterDirection.Input;
          if (doc != null ) {
             tagValue = XmlUtil.getXmlForTag(doc, prefix + Options390.exclude.ToString());
          }
          if ( ( tagValue != null ) && ( tagValue.Length > 0 ) ) {
             parm.Value        = (tagValue);
          } else {
             parm.Value        = ("");
          }
          parmlist.Add(parm);
          trace390.text(66,(string)parm.Value);

          parm = new DB2Parameter();
          parm.DB2Type          = DB2Type.VarChar;
          parm.Size            = 225;
          parm.Direction       = ParameterDirection.Input;
          if (doc != null ) {
             tagValue = XmlUtil.getXmlForTag(doc, prefix + Options390.exclude2.ToString());
          }
          if ( ( tagValue != null ) && ( tagValue.Length > 0 ) ) {
             parm.Value        = (tagValue);
          } else {
             parm.Value        = ("");
          }
          parmlist.Add(parm);
          trace390.text(68,(string)parm.Value);

          parm = new DB2Parameter();
          parm.DB2Type          = DB2Type.VarChar;
          parm.Size            = 32672;
          parm.Direction       = ParameterDirection.Input;
          parm.Value           = ("");
          parmlist.Add(parm);
          trace390.text(70,(string)parm.Value);

          parm = new DB2Parameter();
          parm.DB2Type          = DB2Type.VarChar;
          parm.Size            = 80;
          parm.Direction       = ParameterDirection.Input;
          parm.Value           = ("");
          parmlist.Add(parm);
          trace390.text(72,(string)parm.Value);

          string tmpOwner     = "";
          string tmpProcedure = "";
          // Splits the utility name at its first dot only, e.g. UTIL.BUILDER gives owner UTIL and
          // name BUILDER. A name without a dot takes its owner from the buildOwner, defaultOwner,
          // currentUser chain, or an empty owner if none is set.
          if (( utilName != null ) && ( utilName.Length != 0 )) {
             char [] weStr  = { '.' };
             string [] tmpParse =  utilName.Split( weStr, 2 );
             if ((tmpParse != null) && (tmpParse.Length != 0 )) {
                if ( tmpParse.Length == 1 ) {
                   if (( buildOwner != null ) && (buildOwner.Length > 0) ) {
                      tmpOwner = buildOwner;                   
                   } else {
                      if (( defaultOwner != null ) && (defaultOwner.Length > 0) ) {
                         tmpOwner = defaultOwner;
                      } else {
                         if (( currentUser != null ) && (currentUser.Length > 0) ) {
                            tmpOwner = currentUser;
                         } else {
                            tmpOwner = "";
                         }
                      }
                   }
                   if (( tmpParse[0] != null ) && ( tmpParse[0] != null )) {
                      tmpProcedure = tmpParse[0];
                   }
                } else {
                   if ( tmpParse.Length == 2 ) {
                      tmpOwner = tmpParse[0];
                      if (( tmpParse[0] != null ) && ( tmpParse[0] != null )) {
                         tmpProcedure = tmpParse[0];
                      }
                      if (( tmpParse[1] != null ) && ( tmpParse[1] != null )) {
                         tmpProcedure = tmpParse[1];
                      }
                   }
                }
             }
          }                     

          parm = new DB2Parameter();
          parm.DB2Type          = DB2Type.VarChar;
          // The utility owner and name are bound with sizes 8 and 18; the procedure name above is
          // bound with size 27.
          parm.Size            = 8;
          parm.Direction       = ParameterDirection.Input;
          parm.Value           = ( tmpOwner );
          parmlist.Add(parm);
          trace390.text(74,(string)parm.Value);
          parm = new DB2Parameter();
          parm.DB2Type          = DB2Type.VarChar;
          parm.Size            = 18;
          parm.Direction       = ParameterDirection.Input;
          parm.Value           = ( tmpProcedure );
          parmlist.Add(parm);
          trace390.text(76,(string)parm.Value);

          // The only output parameter; after the call its value appears as a row of the OUTPUT
          // table in the returned DataSet.
          parm = new DB2Parameter();
          parm.DB2Type          = DB2Type.VarChar;
          parm.Size            = 225;
          parm.Direction       = ParameterDirection.Output;
          parmlist.Add(parm);

          // Passed with isSP false, so the CALL runs as text and gets the owner prefix statement
          // when one exists.
          dataSet = processSqlParam(ObjectType.ROUTINE.ToString(),
                                  sqlexec,
                                  parmlist,
                                  false);

          if ( dataSet != null ) {
             trace390.xml(80,dataSet.GetXml());
          }

          trace390.exit(82,0);
          return dataSet;
        }


        public string executeSQLXml(string   sql)
        {
            // Returns the DataSet from executeSQL serialized by GetXml, so INSERT, UPDATE and
            // DELETE give the row-count table as XML.
            return executeSQL(sql).GetXml();
        }

        public string executeSQLXml(string sql, ArrayList routineParams)
        {
            return executeSQL(sql, routineParams).GetXml();
        }



        // **************************************************************
        // *
        // * Execute a Routine: SP
        // *
        // **************************************************************

        public DataSet executeSP(string    name,
                                 ArrayList  routineParams)
        {
            // The name becomes the command text of a stored-procedure command, and its result
            // table is named RESULTSET. No owner prefix is added, so an unqualified name resolves
            // through the server's own rules.
            return processSqlParam(RoutineConstant.RESULTSET.ToString(), name, routineParams, true);
        }

        public DataSet getRoutineSource(ObjectType objectType,
                                        string owner,
                                        string uniqueName)
        {
           string sql = getRoutineSourceSQL(objectType, owner, uniqueName);
           return processSql( objectType.ToString(), sql);
        }

        public DataSet getServerObjectDebugCatalog(string    objectID)
        {
            // Returns null for every objectID.
            return null;
        }

        /// <summary>
        /// Whether the platforms build a filter element with this criteria: IN, NOT IN, contains,
        /// endswith or startswith. An element with null or other criteria is skipped before its
        /// connector is added, so no dangling "where" or mode word is left behind.
        /// </summary>
        protected static bool isKnownCriteria(string criteria, bool ignoreCase)
        {
           // With ignoreCase false the case must match exactly: "IN" is known but "In" is not.
           foreach (string known in new string[] {"IN", "NOT IN", "contains", "endswith", "startswith"})
              if (String.Compare(known, criteria, ignoreCase) == 0) return true;
           return false;
        }

        /// <summary>
        /// A filter clause, which starts with "where", with its conditions parenthesized and ANDed
        /// with the condition given, so that elements joined by OR all meet that condition.
        /// </summary>
        protected static string andToFilter(string filter, string condition)
        {
           // The first five characters are dropped as the "where" keyword whatever they contain,
           // so a filter shorter than five characters throws. For example, "where A=1 OR B=2" with
           // "C=3" gives "where ( A=1 OR B=2) AND C=3".
           return "where (" + filter.Substring("where".Length) + ") AND " + condition;
        }

        /// <summary>
        /// These builders return null in this class; the null becomes the command text in
        /// processSql, appended to the owner prefix statement when one exists.
        /// </summary>
        public virtual string getObjectsSQL(
            ObjectType  objectType,
            Filter      filterObj)
        {
            return null;
        }

        public virtual string getObjectsSQL(
            ObjectType  objectType,
            string      owner,
            string      uniqueName)
        {
            return null;
        }

        public virtual string getObjectDetailsSQL(
            ObjectType  objectType,
            Filter      filterObj)
        {
            return null;
        }

        public virtual string getObjectDetailsSQL(
            ObjectType  objectType,
            string      schemaName,
            string      uniqueName)
        {
            return null;
        }

        public virtual string getRoutineSourceSQL(
            ObjectType  objectType,
            string      owner,
            string      uniqueName)
        {
            return null;
        }

   } // end class DbConn
} // end namespace IBM.Data.Tools.db2vdbax
