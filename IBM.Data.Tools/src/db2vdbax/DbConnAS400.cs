/*
 * Builds SQL text that lists tables, views, triggers, functions and procedures from the QSYS2
 * catalog views. getObjectsSQL turns a Filter into a where clause through the Filter-based
 * getFilterString. It then wraps each catalog view in a derived table whose aliases match the
 * column names that clause uses. The string-ID overload of getFilterString builds an exact
 * schema-and-name match instead. Each value taken from a filter or ID passes through escapeLiteral
 * before it is quoted into the SQL.
 */
using System;

using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vdbax
{
	/// <summary>
	/// Summary description for DbConnAS400.
	/// </summary>
	public class DbConnAS400 : DbConn
	{
		public DbConnAS400(ModelConn conn) : base(conn) {
		}

		/// <summary>
		/// Doubles each single quote so a value can sit inside a '...' SQL literal, e.g. O'NEIL
		/// becomes O''NEIL. A null stays null, which C# string concatenation later renders as an
		/// empty literal ''.
		/// </summary>
		private static string escapeLiteral(string value) {
			if(value == null) {
				return null;
			}
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Returns a where clause, or null when the filter is null or no element passes
		/// isKnownCriteria. Elements are joined by the filter's Mode, and values inside one element
		/// by the element's own Mode. Example for a table with one NAME element, startswith and
		/// value EMP: "where ( TABNAME like 'EMP%')".
		/// </summary>
		private string getFilterString(ObjectType objectType, Filter filterObj) {
			if(filterObj == null) {
				return null;
			}
			
			string schemaColumnName = null;
			string nameColumnName = null;
			string languageColumnName = null;
			string filterString = null;

			// Maps the object type to the alias names that the derived tables in getObjectsSQL
			// expose; only procedures and functions get a language column, so other types leave it
			// null.
			switch(objectType) {
				//supports lookup via both where and like.
				case ObjectType.TABLE:
				case ObjectType.VIEW:
					nameColumnName = "TABNAME";
					schemaColumnName = "TABSCHEMA";
					break;
				case ObjectType.PROCEDURE:
					nameColumnName = "PROCNAME";
					schemaColumnName = "PROCSCHEMA";
					languageColumnName = "LANGUAGE";
					break;
				case ObjectType.FUNCTION:
					nameColumnName = "FUNCNAME";
					schemaColumnName = "FUNCSCHEMA";
					languageColumnName = "LANGUAGE";
					break;
				case ObjectType.TRIGGER:
					nameColumnName = "TRIGNAME";
					schemaColumnName = "TRIGSCHEMA";
					break;
			}
			

			//Set up where string for filtering
			//-------------------------------
			filterString = null;
			// False until the where keyword is written; every later element is prefixed with the
			// Mode connector instead.
			bool firstFilterElement = false;
		
			// An element with null or unrecognised criteria is skipped before its connector is
			// added, so no dangling "where" or mode word is left behind.
			foreach(FilterElement filterElement in filterObj.FilterElements) {
				if(!isKnownCriteria(filterElement.Criteria, false)) {
					continue;
				}
				if (!firstFilterElement) {
					firstFilterElement = true;
					filterString = "where";
				} else {
					filterString = filterString + " " + filterObj.Mode.ToString() + " ";
				}
	
				string columnName = null;

				// A filter type outside these three cases leaves columnName null.
				switch(filterElement.FilterType) {
					case FilterType.NAME:
						columnName = nameColumnName;
						break;
					case FilterType.SCHEMANAME:
						columnName = schemaColumnName;
						break;
					case FilterType.ROUTINELANGUAGE:
						columnName = languageColumnName;
						break;
				}
				
				if(filterElement.Criteria == null) {
					continue;
				}
				
				string filterCriteria = filterElement.Criteria;
				
				// IN and NOT IN put every value into one quoted list, e.g. TABSCHEMA with values A
				// and B gives "where TABSCHEMA IN ('A','B')".
				if(filterCriteria == "IN" || filterCriteria == "NOT IN") {
				
					filterString = filterString + " " + columnName + " ";
					filterString += filterElement.Criteria;
					filterString += " (";

					bool firstValue = false;
					foreach(string columnValue in filterElement.Values) {
						if(!firstValue) {
							firstValue = true;
						} else {
							filterString += ",";
						}
						filterString = filterString + "'" + escapeLiteral(columnValue) + "'";
					}
					filterString += ")";

				} else if (filterCriteria == "contains")  {
			
					// Each value becomes its own like test with % on both sides, joined by the
					// element's Mode. The parentheses keep that group together ahead of the
					// filter-level connector.
					bool firstValue = false;
					filterString += " (";
					foreach(string columnValue in filterElement.Values) {
						if(!firstValue) {
							firstValue = true;
						} else {
							filterString = filterString + " " + filterElement.Mode.ToString() + " ";
						}
						filterString = filterString + " " + columnName + " ";
						filterString += "like ";
						filterString = filterString + "'%" + escapeLiteral(columnValue) + "%'";
					}
					filterString += ")";

				} else if (filterCriteria == "endswith") {
			
					// Only a leading % is used, so the column must end with the value.
					filterString += " (";
					bool firstValue = false;
					foreach(string columnValue in filterElement.Values) {
						if(!firstValue) {
							firstValue = true;
						} else {
							filterString = filterString + " " + filterElement.Mode.ToString() + " ";
						}
						filterString = filterString + " " + columnName + " ";
						filterString += "like ";
						filterString = filterString + "'%" + escapeLiteral(columnValue) + "'";
					}
					filterString += ")";

				} else if (filterCriteria == "startswith") {
			
					// Only a trailing % is used, so the column must start with the value.
					filterString += " (";
					bool firstValue = false;
					foreach(string columnValue in filterElement.Values) {
						if(!firstValue) {
							firstValue = true;
						} else {
							filterString = filterString + " " + filterElement.Mode.ToString() + " ";
						}
						filterString = filterString + " " + columnName + " ";
						filterString += "like ";
						filterString = filterString + "'" + escapeLiteral(columnValue) + "%'";
					}
					filterString += ")";
				}
			}
			return filterString;
		}

		/// <summary>
		/// Returns null for a null filter. Otherwise it returns one full SELECT for the object
		/// type, appending the filter clause (or an empty string) after the derived table TEMP. The
		/// inner select renames catalog columns, so names such as TABNAME and PROCSCHEMA in the
		/// outer where resolve against its aliases.
		/// </summary>
		public override string getObjectsSQL(ObjectType objectType, Filter filterObj) {
			if(filterObj == null) {
				return null;
			}
			
			string filterString = null;
			string whereString = null;
			string objsSQLString = null;

			filterString = getFilterString(objectType, filterObj);
			if(filterString == null) {
				filterString = "";
			}
			//-------------------------------
			//Filtering String setup done
			//-------------------------------
			
			switch(objectType) {
				// Tables take types T and N. With a filter present, andToFilter combines the type
				// test with that clause; otherwise a standalone WHERE is written.
				case ObjectType.TABLE:
					if (filterString == null || filterString.Length == 0) {
						whereString = " WHERE TYPE IN ('T', 'N') ";
					} else {
						whereString = andToFilter(filterString, "TYPE IN ('T', 'N') ");
					}
					objsSQLString = "SELECT TABSCHEMA, TABNAME, TYPE, REMARKS FROM " +
					"(SELECT TABLE_OWNER AS TABSCHEMA, TABLE_NAME AS TABNAME, TABLE_TYPE AS TYPE, LONG_COMMENT AS REMARKS FROM QSYS2.SYSTABLES) AS TEMP ";
					objsSQLString += whereString;
					objsSQLString += " ORDER BY TABSCHEMA, TABNAME ";
					break;
				// Views use the same derived table as tables but keep only type V.
				case ObjectType.VIEW:
					if (filterString == null || filterString.Length == 0) {
						whereString = " WHERE TYPE IN ('V') ";
					} else {
						whereString = andToFilter(filterString, "TYPE IN ('V') ");
					}
					objsSQLString = "SELECT TABSCHEMA, TABNAME, TYPE, REMARKS FROM " +
					"(SELECT TABLE_OWNER AS TABSCHEMA, TABLE_NAME AS TABNAME, TABLE_TYPE AS TYPE, LONG_COMMENT AS REMARKS FROM QSYS2.SYSTABLES) AS TEMP ";
					objsSQLString += whereString;
					objsSQLString += " ORDER BY TABSCHEMA, TABNAME ";
					break;
				// Triggers get the filter clause as is, with no type test and no ORDER BY.
				case ObjectType.TRIGGER:
					objsSQLString = "SELECT TRIGSCHEMA, TRIGNAME, TABSCHEMA, TABNAME, TRIGTIME, " +
						"TRIGEVENT, GRANULARITY, TEXT, REMARKS FROM " +
						"(SELECT TRIGGER_SCHEMA AS TRIGSCHEMA, TRIGGER_NAME AS TRIGNAME, " +
						"EVENT_OBJECT_SCHEMA AS TABSCHEMA, EVENT_OBJECT_TABLE AS TABNAME, " +
						"ACTION_TIMING AS TRIGTIME, EVENT_MANIPULATION AS TRIGEVENT, " +
						"ACTION_ORIENTATION AS GRANULARITY, ACTION_STATEMENT AS TEXT, " +
						"LONG_COMMENT AS REMARKS FROM QSYS2.SYSTRIGGERS) AS TEMP ";
					objsSQLString += filterString;
					break;
				case ObjectType.FUNCTION:
					// The CASE folds the SQL data access words into one-letter codes N, C, R and
					// M. PARM_COUNT adds IN_PARMS and NUMBER_OF_RESULTS.
					objsSQLString = "SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, DEFINER, ORIGIN, TYPE, PARM_COUNT, CASE CONTAINS_SQL " +
						"WHEN 'NONE' THEN 'N' WHEN 'CONTAINS' THEN 'C' WHEN 'READS' THEN 'R' WHEN 'MODIFIES' THEN 'M' END, " +
						"LANGUAGE, IMPLEMENTATION, DETERMINISTIC, PARM_STYLE, NULLCALL, FINAL_CALL, " +
						"SCRATCHPAD, DBINFO, EXTERNAL_ACTION, RESULT_COLS, PARALLELIZABLE, " +
						"REMARKS FROM (SELECT ROUTINE_SCHEMA AS FUNCSCHEMA, ROUTINE_NAME AS FUNCNAME, " +
						"SPECIFIC_NAME AS SPECIFICNAME, ROUTINE_DEFINER AS DEFINER, FUNCTION_ORIGIN AS ORIGIN, " +
						"FUNCTION_TYPE AS TYPE, IN_PARMS + NUMBER_OF_RESULTS AS PARM_COUNT, SQL_DATA_ACCESS AS CONTAINS_SQL, "+
						"EXTERNAL_LANGUAGE AS LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, IS_DETERMINISTIC AS DETERMINISTIC, " +
						"PARAMETER_STYLE AS PARM_STYLE, IS_NULL_CALL AS NULLCALL, FINAL_CALL, SCRATCH_PAD AS SCRATCHPAD, " +
						"DBINFO, EXTERNAL_ACTION, NUMBER_OF_RESULTS AS RESULT_COLS, PARALLELIZABLE, LONG_COMMENT AS REMARKS " +
						"FROM QSYS2.SYSFUNCS) AS TEMP ";
					objsSQLString += filterString;
					objsSQLString += " ORDER BY FUNCSCHEMA, FUNCNAME";
					break;
				case ObjectType.PROCEDURE:
					// PARM_COUNT sums input, output and in-out parameters, and the same CASE folds
					// data access to one letter.
					objsSQLString = "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, DETERMINISTIC, " +
						"LANGUAGE, IMPLEMENTATION, PARM_STYLE, CASE CONTAINS_SQL WHEN 'NONE' THEN 'N' WHEN 'CONTAINS' " +
						"THEN 'C' WHEN 'READS' THEN 'R' WHEN 'MODIFIES' THEN 'M' END, RESULT_SETS, REMARKS FROM " +
						"(SELECT ROUTINE_SCHEMA AS PROCSCHEMA, ROUTINE_NAME AS PROCNAME, SPECIFIC_NAME AS SPECIFICNAME, " +
						"ROUTINE_DEFINER AS DEFINER, IN_PARMS + OUT_PARMS + INOUT_PARMS AS PARM_COUNT, " +
						"IS_DETERMINISTIC AS DETERMINISTIC, EXTERNAL_LANGUAGE AS LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, " +
						"PARAMETER_STYLE AS PARM_STYLE, SQL_DATA_ACCESS AS CONTAINS_SQL, RESULT_SETS, LONG_COMMENT AS REMARKS " +
						"FROM QSYS2.SYSPROCS) AS TEMP ";
					objsSQLString += filterString;
					objsSQLString += " ORDER BY PROCSCHEMA, PROCNAME";
					break;
			}
			
			return objsSQLString;
		}

		/// <summary>
		/// Builds an exact-match clause from an ID of the form schema.name. For a table,
		/// SALES.ORDERS gives "where TABSCHEMA='SALES' AND TABNAME='ORDERS'". An ID that does not
		/// split into exactly two parts on '.', such as A.B.C, throws.
		/// </summary>
		private string getFilterString(ObjectType objectType, string objectID) {

			string objectIDTemp = objectID;
			Object[] objectTokens;
			objectTokens = objectIDTemp.Split('.');
			if(objectTokens.Length != 2) {
				throw(new Exception("IBM.Data.Tools.db2vdbax: ObjectID not of form schema.objectID/objectName"));
			}

			string filterString = "where";
			string nameColumnName = null;
			string schemaColumnName = null;

			switch(objectType) {
				//supports lookup via both where and like.
				case ObjectType.TABLE:
				case ObjectType.VIEW:
					schemaColumnName = "TABSCHEMA";
					nameColumnName = "TABNAME";
					break;
				case ObjectType.PROCEDURE:
					nameColumnName = "PROCNAME";
					schemaColumnName = "PROCSCHEMA";
					break;
				case ObjectType.FUNCTION:
					// Function IDs are compared with SPECIFICNAME rather than FUNCNAME.
					nameColumnName = "SPECIFICNAME";
					schemaColumnName = "FUNCSCHEMA";
					break;
				case ObjectType.TRIGGER:
					nameColumnName = "TRIGNAME";
					schemaColumnName = "TRIGSCHEMA";
					break;
			}
			// The tokens come from string.Split, so the casts back to string always succeed.
			filterString += " " + schemaColumnName + "='" + escapeLiteral((string)objectTokens[0]) + "'";
			filterString += " AND " + nameColumnName + "='" + escapeLiteral((string)objectTokens[1]) + "'";

			return filterString;
		}
	}
}
