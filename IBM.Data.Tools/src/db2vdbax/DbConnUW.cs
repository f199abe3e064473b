////////////////////////////////////////////////////////////////////
//
//   DbConnUW.cs
//
//   This file contains the implementation for the DbConnUW class.
//
////////////////////////////////////////////////////////////////////

using System;
using System.Data.OleDb;

using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vdbax
{
	/// <summary>
	/// A concrete subclass of DbConn<br>
	/// Used for making a database connection to  Windows/UNIX platforms<br>
	/// Implements the Windows/UNIX-specific functionality for DbConnection
	/// </summary>
	public class DbConnUW : DbConn
	{

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="conn">ModelConn - The target connection object that holds connection details to make a connection</param>
		public DbConnUW(ModelConn conn) : base(conn)  {}

		/// <summary>
		/// Creates a string holding the filter used for processing server object queries<br>
		/// <param>objectType:  valid: ObjectType.Table, ObjectType.View, ObjectType.Trigger, ObjectType.StoredProc, db2vcxml.ObjectType.Udf<br>
		/// <param>filterObj:  valid: valid Filter object<br>
		/// </summary>
		private string getFilterString(ObjectType objectType, Filter filterObj)  {

			// A null filter yields null, and the query builders then apply only their fixed
			// conditions. An empty FilterElements list also yields null.
			if (filterObj == null)  {
				return null;
			}

			string schemaStatement = null;
			string objectStatement = null;
			string languageStatement = null;
			
			// Column names must match the select source of each query that uses this clause. Only
			// StoredProc and Udf have a Language column.
			switch (objectType)  {
				case ObjectType.Table:
				case ObjectType.View:
					objectStatement = "TABNAME";
					schemaStatement = "TABSCHEMA";
					break;
				case ObjectType.StoredProc:
					objectStatement = "PROCNAME";
					schemaStatement = "PROCSCHEMA";
					languageStatement = "LANGUAGE";
					break;
				case ObjectType.Udf:
					// The FF. prefix matches the alias FF that both Udf queries give their main
					// view: SYSCAT.FUNCTIONS in getSQL and SYSCAT.FUNCPARMS in getSQLDetails.
					objectStatement = "FF.FUNCNAME";
					schemaStatement = "FF.FUNCSCHEMA";
					languageStatement = "LANGUAGE";
					break;
				case ObjectType.Trigger:
					objectStatement = "TRIGNAME";
					schemaStatement = "TRIGSCHEMA";
					break;
				default:
					break;
			}
			
			string filterStatement = null;
			bool haveFilter = false;
			bool haveValue;
			string columnToFilterOn;
			string singleFilterValue;
			char firstChar;
			char lastChar;

			// Elements are joined by filterObj.Mode, and the values inside one element by that
			// element's own Mode. Example: Name IN a,b, then Owner startswith x, with a Mode named
			// AND gives "where TABNAME IN ('A','B') AND  ( TABSCHEMA like 'X%')".
			foreach (FilterElement filterElement in filterObj.FilterElements)  {
				if (!isKnownCriteria(filterElement.Criteria, true))  {
					continue;
				}

				// set the and, or rule
				if (!haveFilter)  {
					// The keyword is written here because getSQL and getSQLDetails paste the
					// result straight after their FROM part, or add " AND ..." after it.
					filterStatement = "where";
					haveFilter = true;
				}
				else  {
					// Mode.ToString() writes the enum member's name, so member names must be valid
					// SQL connectives.
					filterStatement = filterStatement + " " + filterObj.Mode.ToString() + " ";
				}

				// determine the appropriate column to use in the where statement
				columnToFilterOn = null;
				switch (filterElement.FilterType)  {
					case FilterType.Name:
						columnToFilterOn = objectStatement;
						break;
					case FilterType.Owner:
						columnToFilterOn = schemaStatement;
						break;
					case FilterType.Language:
						columnToFilterOn = languageStatement;
						break;
				}

				// Filter operations are different for in/not in, contains, endswith, and startswith
				// where the filter value needs single quotes added vs. '%%' added, and other
				// quote/marks removed
				haveValue = false;
				singleFilterValue = null;
				
				// Criteria compare case-insensitively, but IN and NOT IN are copied into the SQL
				// as the caller spelled them.
				if (String.Compare(filterElement.Criteria, "IN", true) == 0  ||
					String.Compare(filterElement.Criteria, "NOT IN", true) == 0)  {

					filterStatement = filterStatement + " " + columnToFilterOn + " ";
					filterStatement = filterStatement + filterElement.Criteria;
					filterStatement = filterStatement + " (";

					haveValue = false;
					// Values are comma-separated inside one pair of parentheses. An element with
					// no values adds only the parentheses.
					foreach (string fv in filterElement.Values)  {
						if (!haveValue)  {
							haveValue = true;
						}
						else  {
							filterStatement = filterStatement + ",";
						}

						singleFilterValue = fv;
						// Remove the wrapping double quotes that DB2 uses for delimited option
						// for case-sensitive column names ("string as number" INT)
						firstChar = singleFilterValue.Length > 0 ? singleFilterValue[0] : ' ';
						if (firstChar.Equals('"'))  {
							lastChar = singleFilterValue[singleFilterValue.Length - 1];
							if (lastChar.Equals('"'))  {
								singleFilterValue = singleFilterValue.Substring(1);
								if (singleFilterValue != null && singleFilterValue.Length > 0)  {
									singleFilterValue = singleFilterValue.Substring(0, singleFilterValue.Length-1);
								}
							}
							else  {
								singleFilterValue = singleFilterValue.ToUpper();
							}
						}
						else  {
							singleFilterValue = singleFilterValue.ToUpper();
						}

						// Embedded single quotes are doubled so the value stays one SQL literal
						// (o'n -> 'O''N'). A value that strips to empty, such as "" alone, adds
						// nothing.
						if (singleFilterValue.Length > 0 &&  !singleFilterValue.Equals(' '))  {
							filterStatement = filterStatement + "'" + singleFilterValue.Replace("'", "''") + "'";
						}
					}
					filterStatement = filterStatement + ")";
				}
				else if (String.Compare(filterElement.Criteria, "contains", true) == 0)  {

					// mode applies between filter element values, need (something) similar to
					// (name like a% or name like %b%) the parens are only applicable for mode="or"
					haveValue = false;
					filterStatement = filterStatement + " (";
					// Each value becomes "column like" with its own pattern, joined by the
					// element's Mode inside the parentheses.
					foreach (string fv in filterElement.Values)  {
						if (!haveValue)  {
							haveValue = true;
						}
						else  {
							filterStatement = filterStatement + " " + filterElement.Mode.ToString() + " ";
						}
					
						filterStatement = filterStatement + " " + columnToFilterOn + " ";
						filterStatement = filterStatement + "like ";
						
						singleFilterValue = fv;
						// Remove the wrapping double quotes that DB2 uses for delimited option
						// for case-sensitive column names ("string as number" INT)
						firstChar = singleFilterValue.Length > 0 ? singleFilterValue[0] : ' ';
						if (firstChar.Equals('"'))  {
							lastChar = singleFilterValue[singleFilterValue.Length - 1];
							if (lastChar.Equals('"'))  {
								singleFilterValue = singleFilterValue.Substring(1);
								if (singleFilterValue != null && singleFilterValue.Length > 0)  {
									singleFilterValue = singleFilterValue.Substring(0, singleFilterValue.Length-1);
								}
							}
							else  {
								singleFilterValue = singleFilterValue.ToUpper();
							}
						}
						else  {
							singleFilterValue = singleFilterValue.ToUpper();
						}

						if (singleFilterValue.Length > 0 &&  !singleFilterValue.Equals(' '))  {
							// contains wraps both sides: abc -> '%ABC%'.
							filterStatement = filterStatement + "'%" + singleFilterValue.Replace("'", "''") + "%'";
						}
					}
					filterStatement = filterStatement + ")";
				}
				else if (String.Compare(filterElement.Criteria, "endswith", true) == 0)  {

					// mode applies between filter element values, need (something) similar to
					// (name like a% or name like %b%) the parens are only applicable for mode="or"
					filterStatement = filterStatement + " (";

					haveValue = false;
					foreach (string fv in filterElement.Values)  {
						if (!haveValue)  {
							haveValue = true;
						}
						else  {
							filterStatement = filterStatement + " " + filterElement.Mode.ToString() + " ";	
						}

						// rtrim lets the pattern '%X' match a schema value that ends in trailing
						// blanks. The startswith and contains patterns end in %, so they need no
						// rtrim.
						if (filterElement.FilterType == FilterType.Owner)  {
							filterStatement = filterStatement + " rtrim(" + columnToFilterOn + ") ";
						}
						else  {
							filterStatement = filterStatement + " " + columnToFilterOn + " ";
						}
						filterStatement = filterStatement + "like ";
						
						singleFilterValue = fv;
						// Remove the wrapping double quotes that DB2 uses for delimited option
						// for case-sensitive column names ("string as number" INT)
						firstChar = singleFilterValue.Length > 0 ? singleFilterValue[0] : ' ';
						if (firstChar.Equals('"'))  {
							lastChar = singleFilterValue[singleFilterValue.Length - 1];
							if (lastChar.Equals('"'))  {
								singleFilterValue = singleFilterValue.Substring(1);
								if (singleFilterValue != null && singleFilterValue.Length > 0)  {
									singleFilterValue = singleFilterValue.Substring(0, singleFilterValue.Length-1);
								}
							}
							else  {
								singleFilterValue = singleFilterValue.ToUpper();
							}
						}
						else  {
							singleFilterValue = singleFilterValue.ToUpper();
						}

						if (singleFilterValue.Length > 0 &&  !singleFilterValue.Equals(' '))  {
							// endswith puts % only in front: abc -> '%ABC'.
							filterStatement = filterStatement + "'%" + singleFilterValue.Replace("'", "''") + "'";
						}
					}

					filterStatement = filterStatement + ")";
				}	
				else if (String.Compare(filterElement.Criteria, "startswith", true) == 0)  {

					// mode applies between filter element values, need (something) similar to
					// (name like a% or name like %b%) the parens are only applicable for mode="or"
					filterStatement = filterStatement + " (";
					haveValue = false;
					foreach (string fv in filterElement.Values)  {
						if (!haveValue)  {
							haveValue = true;
						}
						else  {
							filterStatement = filterStatement + " " + filterElement.Mode.ToString() + " ";	
						}
					
						filterStatement = filterStatement + " " + columnToFilterOn + " ";
						filterStatement = filterStatement + "like ";

						singleFilterValue = fv;
						// Remove the wrapping double quotes that DB2 uses for delimited option
						// for case-sensitive column names ("string as number" INT)
						firstChar = singleFilterValue.Length > 0 ? singleFilterValue[0] : ' ';
						if (firstChar.Equals('"'))  {
							lastChar = singleFilterValue[singleFilterValue.Length - 1];
							if (lastChar.Equals('"'))  {
								singleFilterValue = singleFilterValue.Substring(1);
								if (singleFilterValue != null && singleFilterValue.Length > 0)  {
									singleFilterValue = singleFilterValue.Substring(0, singleFilterValue.Length-1);
								}
							}
							else  {
								singleFilterValue = singleFilterValue.ToUpper();
							}
						}
						else  {
							singleFilterValue = singleFilterValue.ToUpper();
						}

						if (singleFilterValue.Length > 0 &&  !singleFilterValue.Equals(' '))  {
							// startswith puts % only at the end: abc -> 'ABC%'.
							filterStatement = filterStatement + "'" + singleFilterValue.Replace("'", "''") + "%'";
						}
					}
					filterStatement = filterStatement + ")";
				}
		
			}
	
			return filterStatement;
		}


		/// <summary>
		/// Creates a string holding the filter used for processing server object queries<br>
		/// Filter elements based on language are skipped.<br>
		/// <param>objectType:  valid: ObjectType.Table, ObjectType.View, ObjectType.Trigger, ObjectType.StoredProc, db2vcxml.ObjectType.Udf<br>
		/// <param>filterObj:  valid: valid Filter object<br>
		/// </summary>
		private string getFilterStringNoLanguage(ObjectType objectType, Filter filterObj) {

			// Follows the same quoting, casing and column rules as getFilterString(ObjectType,
			// Filter), so a change to one is needed in the other.
			if (filterObj == null)  {
				return null;
			}

			string schemaStatement = null;
			string objectStatement = null;
			string languageStatement = null;
			
			switch (objectType)  {
				case ObjectType.Table:
				case ObjectType.View:
					objectStatement = "TABNAME";
					schemaStatement = "TABSCHEMA";
					break;
				case ObjectType.StoredProc:
					objectStatement = "PROCNAME";
					schemaStatement = "PROCSCHEMA";
					languageStatement = "LANGUAGE";
					break;
				case ObjectType.Udf:
					objectStatement = "FF.FUNCNAME";
					schemaStatement = "FF.FUNCSCHEMA";
					languageStatement = "LANGUAGE";
					break;
				case ObjectType.Trigger:
					objectStatement = "TRIGNAME";
					schemaStatement = "TRIGSCHEMA";
					break;
				default:
					break;
			}
			
			string filterStatement = null;
			bool haveFilter = false;
			bool haveValue;
			string columnToFilterOn;
			string singleFilterValue;
			char firstChar;
			char lastChar;

			// The Language check wraps the whole body. A skipped element therefore adds neither a
			// predicate nor a Mode separator, and the first kept element still opens with "where".
			foreach (FilterElement filterElement in filterObj.FilterElements)
				if (filterElement.FilterType != FilterType.Language && isKnownCriteria(filterElement.Criteria, true)) {
				// set the and, or rule
				if (!haveFilter)  {
					filterStatement = "where";
					haveFilter = true;
				}
				else  {
					filterStatement = filterStatement + " " + filterObj.Mode.ToString() + " ";
				}

				// determine the appropriate column to use in the where statement
				columnToFilterOn = null;
				switch (filterElement.FilterType)  {
					case FilterType.Name:
						columnToFilterOn = objectStatement;
						break;
					case FilterType.Owner:
						columnToFilterOn = schemaStatement;
						break;
					case FilterType.Language:
						columnToFilterOn = languageStatement;
						break;
				}

				// Filter operations are different for in/not in, contains, endswith, and startswith
				// where the filter value needs single quotes added vs. '%%' added, and other
				// quote/marks removed
				haveValue = false;
				singleFilterValue = null;
				
				if (String.Compare(filterElement.Criteria, "IN", true) == 0  ||
					String.Compare(filterElement.Criteria, "NOT IN", true) == 0)  {

					filterStatement = filterStatement + " " + columnToFilterOn + " ";
					filterStatement = filterStatement + filterElement.Criteria;
					filterStatement = filterStatement + " (";

					haveValue = false;
					foreach (string fv in filterElement.Values)  {
						if (!haveValue)  {
							haveValue = true;
						}
						else  {
							filterStatement = filterStatement + ",";
						}

						singleFilterValue = fv;
						// Remove the wrapping double quotes that DB2 uses for delimited option
						// for case-sensitive column names ("string as number" INT)
						firstChar = singleFilterValue.Length > 0 ? singleFilterValue[0] : ' ';
						if (firstChar.Equals('"'))  {
							lastChar = singleFilterValue[singleFilterValue.Length - 1];
							if (lastChar.Equals('"'))  {
								singleFilterValue = singleFilterValue.Substring(1);
								if (singleFilterValue != null && singleFilterValue.Length > 0)  {
									singleFilterValue = singleFilterValue.Substring(0, singleFilterValue.Length-1);
								}
							}
							else  {
								singleFilterValue = singleFilterValue.ToUpper();
							}
						}
						else  {
							singleFilterValue = singleFilterValue.ToUpper();
						}

						if (singleFilterValue.Length > 0 &&  !singleFilterValue.Equals(' '))  {
							filterStatement = filterStatement + "'" + singleFilterValue.Replace("'", "''") + "'";
						}
					}
					filterStatement = filterStatement + ")";
				}
				else if (String.Compare(filterElement.Criteria, "contains", true) == 0)  {

					// mode applies between filter element values, need (something) similar to
					// (name like a% or name like %b%) the parens are only applicable for mode="or"
					haveValue = false;
					filterStatement = filterStatement + " (";
					foreach (string fv in filterElement.Values)  {
						if (!haveValue)  {
							haveValue = true;
						}
						else  {
							filterStatement = filterStatement + " " + filterElement.Mode.ToString() + " ";
						}
					
						filterStatement = filterStatement + " " + columnToFilterOn + " ";
						filterStatement = filterStatement + "like ";
						
						singleFilterValue = fv;
						// Remove the wrapping double quotes that DB2 uses for delimited option
						// for case-sensitive column names ("string as number" INT)
						firstChar = singleFilterValue.Length > 0 ? singleFilterValue[0] : ' ';
						if (firstChar.Equals('"'))  {
							lastChar = singleFilterValue[singleFilterValue.Length - 1];
							if (lastChar.Equals('"'))  {
								singleFilterValue = singleFilterValue.Substring(1);
								if (singleFilterValue != null && singleFilterValue.Length > 0)  {
									singleFilterValue = singleFilterValue.Substring(0, singleFilterValue.Length-1);
								}
							}
							else  {
								singleFilterValue = singleFilterValue.ToUpper();
							}
						}
						else  {
							singleFilterValue = singleFilterValue.ToUpper();
						}

						if (singleFilterValue.Length > 0 &&  !singleFilterValue.Equals(' '))  {
							filterStatement = filterStatement + "'%" + singleFilterValue.Replace("'", "''") + "%'";
						}
					}
					filterStatement = filterStatement + ")";
				}
				else if (String.Compare(filterElement.Criteria, "endswith", true) == 0)  {

					// mode applies between filter element values, need (something) similar to
					// (name like a% or name like %b%) the parens are only applicable for mode="or"
					filterStatement = filterStatement + " (";

					haveValue = false;
					foreach (string fv in filterElement.Values)  {
						if (!haveValue)  {
							haveValue = true;
						}
						else  {
							filterStatement = filterStatement + " " + filterElement.Mode.ToString() + " ";	
						}

						if (filterElement.FilterType == FilterType.Owner)  {
							filterStatement = filterStatement + " rtrim(" + columnToFilterOn + ") ";
						}
						else  {
							filterStatement = filterStatement + " " + columnToFilterOn + " ";
						}
						filterStatement = filterStatement + "like ";
						
						singleFilterValue = fv;
						// Remove the wrapping double quotes that DB2 uses for delimited option
						// for case-sensitive column names ("string as number" INT)
						firstChar = singleFilterValue.Length > 0 ? singleFilterValue[0] : ' ';
						if (firstChar.Equals('"'))  {
							lastChar = singleFilterValue[singleFilterValue.Length - 1];
							if (lastChar.Equals('"'))  {
								singleFilterValue = singleFilterValue.Substring(1);
								if (singleFilterValue != null && singleFilterValue.Length > 0)  {
									singleFilterValue = singleFilterValue.Substring(0, singleFilterValue.Length-1);
								}
							}
							else  {
								singleFilterValue = singleFilterValue.ToUpper();
							}
						}
						else  {
							singleFilterValue = singleFilterValue.ToUpper();
						}

						if (singleFilterValue.Length > 0 &&  !singleFilterValue.Equals(' '))  {
							filterStatement = filterStatement + "'%" + singleFilterValue.Replace("'", "''") + "'";
						}
					}

					filterStatement = filterStatement + ")";
				}	
				else if (String.Compare(filterElement.Criteria, "startswith", true) == 0)  {

					// mode applies between filter element values, need (something) similar to
					// (name like a% or name like %b%) the parens are only applicable for mode="or"
					filterStatement = filterStatement + " (";
					haveValue = false;
					foreach (string fv in filterElement.Values)  {
						if (!haveValue)  {
							haveValue = true;
						}
						else  {
							filterStatement = filterStatement + " " + filterElement.Mode.ToString() + " ";	
						}
					
						filterStatement = filterStatement + " " + columnToFilterOn + " ";
						filterStatement = filterStatement + "like ";

						singleFilterValue = fv;
						// Remove the wrapping double quotes that DB2 uses for delimited option
						// for case-sensitive column names ("string as number" INT)
						firstChar = singleFilterValue.Length > 0 ? singleFilterValue[0] : ' ';
						if (firstChar.Equals('"'))  {
							lastChar = singleFilterValue[singleFilterValue.Length - 1];
							if (lastChar.Equals('"'))  {
								singleFilterValue = singleFilterValue.Substring(1);
								if (singleFilterValue != null && singleFilterValue.Length > 0)  {
									singleFilterValue = singleFilterValue.Substring(0, singleFilterValue.Length-1);
								}
							}
							else  {
								singleFilterValue = singleFilterValue.ToUpper();
							}
						}
						else  {
							singleFilterValue = singleFilterValue.ToUpper();
						}

						if (singleFilterValue.Length > 0 &&  !singleFilterValue.Equals(' '))  {
							filterStatement = filterStatement + "'" + singleFilterValue.Replace("'", "''") + "%'";
						}
					}
					filterStatement = filterStatement + ")";
				}

			}
	
			return filterStatement;
		}


		/// <summary>
		/// Returns the query needed to for obtaining server object names<br>
		/// for the specified object type.<br>
		/// Used within the db2 connector<br>
		/// <param name="objectType">ObjectType - Database object type, values valid: Table, View, StoredProc, Udf, Trigger<br>
		/// <param name="owner">String - database object's schema containing the name, null ok<br>
		/// <param name="uniqueName">String - name of the database object for which to retrieve all<br>
		/// <br>the object's server object concrete types, null ok
		/// <return>String - if caller passes in a valid database object database type<br>
		///			otherwise, returns null
		/// </summary>
		public override string getObjectsSQL(ObjectType objectType, string owner, string uniqueName) {
			// Owner and name end up between single quotes in getFilterString(ObjectType, string,
			// string). These calls rewrite both in place first.
			DbUtil.getSingleQuotedNameForObject(ref owner);
			DbUtil.getSingleQuotedNameForObject(ref uniqueName);
			string whereClause = getFilterString(objectType, owner, uniqueName);
			if (whereClause == null)  {
				return null;
			}
		
			return getSQL(objectType, whereClause);
		}

		/// <summary>
		/// Returns the query needed to for obtaining server object names<br>
		/// for the specified object type.<br>
		/// Used within the db2 connector<br>
		/// <param name="objectType">ObjectType - Database object type, values valid: Table, View, StoredProc, Udf, Trigger<br>
		/// <param name="filterObj">Filter - Defines server object filter<br>
		/// <return>String - if caller passes in a valid database object database type<br>
		///			otherwise, returns null
		/// </summary>
		public override string getObjectsSQL(ObjectType objectType, Filter filterObj) {
			// A null filter is passed on, and getSQL then uses only its fixed conditions.
			string aFilter = getFilterString(objectType, filterObj);
			return getSQL(objectType, aFilter);
		}

		/// <summary>
		/// builds sql for obtaining server objects<br>
		/// based on a generic filter string<br>
		/// DB2/UDB is platform-aware for runtime SQL
		/// </summary>
		private string getSQL(ObjectType objectType, string aFilter) {

			string whereType = null;
			string aSql = null;
			string notTemp = null;
			
			switch (objectType)  {
				case ObjectType.Table:
					// The filter already starts with "where", so its conditions are parenthesized and
					// ANDed with the type test; with no filter, getSQL writes its own WHERE. This is
					// the same table-type set that getSQLDetails uses for table columns.
					if (aFilter == null || aFilter == "")  {
						whereType = " WHERE TYPE IN ('T', 'H', 'S', 'U', 'N') ";
					}
					else  {
						whereType = andToFilter(aFilter, "TYPE IN ('T', 'H', 'S', 'U', 'N') ");
					}
					aSql = "SELECT TABSCHEMA, TABNAME, TYPE, TBSPACE, COLCOUNT, REMARKS FROM SYSCAT.TABLES " + whereType + " ORDER BY TABSCHEMA, TABNAME ";
					break;
				case ObjectType.View:
					// SYSCAT.VIEWS and SYSCAT.TABLES are joined in the WHERE clause, so the join
					// conditions go into both branches. Unqualified TABSCHEMA/TABNAME in the
					// filter resolve to SYSCAT.TABLES, the only one of the two views with those
					// columns.
					aSql = "SELECT TABSCHEMA, TABNAME, VIEWCHECK, QUALIFIER, CAST(TEXT AS LONG VARCHAR) AS TEXT, COLCOUNT, REMARKS FROM SYSCAT.VIEWS, SYSCAT.TABLES ";
					
					if (aFilter == null || aFilter == "")  {
						aSql += " WHERE VIEWSCHEMA = TABSCHEMA AND VIEWNAME = TABNAME AND TYPE = 'V' ";
					}
					else  {
						aSql = aSql + andToFilter(aFilter, "VIEWSCHEMA = TABSCHEMA AND VIEWNAME = TABNAME AND TYPE = 'V' ");
					}
					aSql += " ORDER BY TABSCHEMA, TABNAME ";
					break;
				case ObjectType.Trigger:
					if (aFilter == null)  {
						aFilter = "";
					}
					// Triggers get no fixed condition and no ORDER BY, so rows come back in
					// whatever order the server returns.
					aSql =	"SELECT TRIGSCHEMA, TRIGNAME, DEFINER, TABSCHEMA, TABNAME, TRIGTIME, TRIGEVENT, GRANULARITY, TEXT, REMARKS " +
							"FROM SYSCAT.TRIGGERS " + aFilter;
					break;
				case ObjectType.Udf:
					// These conditions are appended in both branches, so method rows and ORIGIN
					// 'S' rows are excluded with or without a filter.
					notTemp = " METHOD='N' AND ORIGIN<>'S' ";
					if (aFilter == null || aFilter.Length == 0)  {
						aFilter = " WHERE " + notTemp;
					}
					else  {
						aFilter = andToFilter(aFilter, notTemp);
					}
					// PARAM counts the FUNCPARMS rows per specific name. The LEFT OUTER JOIN keeps
					// functions that have no FUNCPARMS rows, and their PARM_COUNT is then null.
					aSql = "WITH PARAM (PCOUNT, SP) AS " +
						"(SELECT COUNT(*), FF.SPECIFICNAME " + 
						"FROM SYSCAT.FUNCPARMS PP, SYSCAT.FUNCTIONS FF " + 
						"WHERE PP.SPECIFICNAME = FF.SPECIFICNAME " +
						"GROUP BY FF.SPECIFICNAME) " +
						"SELECT FF.FUNCSCHEMA, FF.FUNCNAME, FF.SPECIFICNAME, DEFINER, ORIGIN, TYPE, PCOUNT AS PARM_COUNT, " +
						"FENCED, NULLCALL, CONTAINS_SQL, LANGUAGE, CLASS, JAR_ID, REMARKS, PARM_STYLE, RESULT_COLS " +
						"FROM SYSCAT.FUNCTIONS FF LEFT OUTER JOIN PARAM ON (FF.SPECIFICNAME = SP) " + aFilter + " ORDER BY FF.FUNCSCHEMA, FF.FUNCNAME";
					
					break;
				case ObjectType.StoredProc:
	
					if (aFilter == null)  {
						aFilter = "";
					}
					// Both branches wrap the query in TEMP so that the filter's unqualified
					// PROCSCHEMA, PROCNAME and LANGUAGE resolve against one row source. The LEFT
					// OUTER JOIN on BTYPE 'K' dependencies gives PACKAGENAME or null, with one row
					// per matching dependency.
					if (platformVersion == DbPlatformVersion.MVS)  {
						// MVS reads SYSIBM.SYSPROCEDURES; other platforms read SYSCAT.PROCEDURES
						// with the same column list.
						aSql = 	"SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE, CLASS, JAR_ID, PARM_STYLE, CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, PACKAGENAME " +
							"FROM (SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE, CLASS, JAR_ID, PARM_STYLE, CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, BNAME AS PACKAGENAME " +
							"FROM SYSIBM.SYSPROCEDURES PP LEFT OUTER JOIN SYSIBM.SYSDEPENDENCIES PD ON (PD.DSCHEMA = PP.PROCSCHEMA AND PD.DNAME = PP.SPECIFICNAME AND PD.BTYPE = 'K')) " + 
							"AS TEMP " + aFilter + " ORDER BY PROCSCHEMA, PROCNAME";
					}
					else  {
						aSql = 	"SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE, CLASS, JAR_ID, PARM_STYLE, CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, PACKAGENAME " +
							"FROM (SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE, CLASS, JAR_ID, PARM_STYLE,CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, BNAME AS PACKAGENAME " +
							"FROM SYSCAT.PROCEDURES PP LEFT OUTER JOIN SYSIBM.SYSDEPENDENCIES PD ON (PD.DSCHEMA = PP.PROCSCHEMA AND PD.DNAME = PP.SPECIFICNAME AND PD.BTYPE = 'K') ) " + 
							"AS TEMP " + aFilter + " ORDER BY PROCSCHEMA, PROCNAME";
					}
					break;
			}
		
			return aSql;
		}
		
		/// <summary>
		/// builds filter string to be used in getSQL method of DbConnUW
		/// </summary>
		private string getFilterString(ObjectType objectType, string schemaName, string uniqueName)  {
		
			// Always builds a two-condition clause and never returns null. Example: Table, ADMIN,
			// ORDERS -> "where TABSCHEMA='ADMIN' AND TABNAME='ORDERS'".
			string filterStatement = "where";
			string objectStatement = null;
			string schemaStatement = null;

			switch (objectType)  {
				case ObjectType.Table:
				case ObjectType.View:
					schemaStatement = "TABSCHEMA";
					objectStatement = "TABNAME";
					break;
				case ObjectType.StoredProc:
					// Routines match on SPECIFICNAME, not PROCNAME or FUNCNAME, so uniqueName must
					// be the specific name. Overloaded routines share a name but not a specific
					// name.
					objectStatement = "SPECIFICNAME";
					schemaStatement = "PROCSCHEMA";
					break;
				case ObjectType.Udf:
					objectStatement = "SPECIFICNAME";
					schemaStatement = "FUNCSCHEMA";
					break;
				case ObjectType.Trigger:
					objectStatement = "TRIGNAME";
					schemaStatement = "TRIGSCHEMA";
					break;
				default:
					break;
			}

			filterStatement = filterStatement + " " + schemaStatement + "='" + schemaName + "'";
			filterStatement = filterStatement + " AND " + objectStatement + "='" + uniqueName + "'";
			
			return filterStatement;
		}

		/// <summary>
		/// Returns the query needed to for obtaining column names<br>
		/// for the specified database object type<br> 
		/// Used within the db2 connector<br>
		/// <param name="objectType">ObjectType - Database object type, values valid: Table, View, StoredProc, Udf<br>
		/// <param name="filterObj">Filter - Defines server object filter<br>
		/// <return>String - if caller passes in a valid database object database type<br>
		/// <br>otherwise, returns null
		/// </summary>
		public override string getObjectDetailsSQL(ObjectType objectType, Filter filterObj) {	 
			string whereClause = null;	
			// Routine detail queries read parameter views, so Language elements are dropped
			// through getFilterStringNoLanguage. Tables and views use the full filter.
			if (objectType == ObjectType.StoredProc || objectType == ObjectType.Udf) {	
				whereClause = getFilterStringNoLanguage(objectType, filterObj);
			} else {  
				whereClause = getFilterString(objectType, filterObj);	
			}    
			return getSQLDetails(objectType, whereClause);  
		}  
	  
		/// <summary>  
		/// Returns the query needed to for obtaining column names<br> 
		/// for the specified database object type<br> 
		/// Used within the db2 connector<br> 
		/// <param name="objectType">ObjectType - Database object type, values valid: Table, View, StoredProc, Udf<br> 
		/// <param name="schemaName">String - schema that owns database object, accepts null<br>
		/// <param name="uniqueName">String - name of the database object for which to retrieve<br>
		/// <br>column names<br>
		/// <return>String - if caller passes in a valid database object database type<br> 
		/// <br>otherwise, returns null 
		/// </summary> 
		public override string getObjectDetailsSQL(ObjectType objectType, string schemaName, string uniqueName) {
			DbUtil.getSingleQuotedNameForObject(ref schemaName);
			DbUtil.getSingleQuotedNameForObject(ref uniqueName);
			string whereClause = getFilterString(objectType, schemaName, uniqueName);
			if (whereClause == null)  {
				return null;
			}
		
			return getSQLDetails(objectType, whereClause);  
		}  
	  
		/// <summary> 
		/// builds sql for obtaining column name, type, length attributes 
		/// based on a generic filter string 
		/// </summary> 
		private string getSQLDetails(ObjectType objectType, string aFilter) {
		 
			// A null filter becomes empty, so the query then lists parameters or columns for every
			// object of the type.
			if (aFilter == null)  {
				aFilter = "";
			}

			string columnDetailsSql = null;
			
			switch (objectType)  {
				case ObjectType.Table:
					// Wrapping the join in TEMP lets the filter use unqualified TABSCHEMA/TABNAME.
					// The INNER JOIN keeps only table types, so view columns never appear here.
					// The LEFT OUTER JOIN fills SOURCETYPE and leaves it null for types with no
					// DATATYPES row.
					columnDetailsSql =  "SELECT TABSCHEMA, TABNAME, COLNO, COLNAME, TYPESCHEMA, TYPENAME, LENGTH, UDSCHEMA, SOURCETYPE, SCALE, NULLS, KEYSEQ, IDENTITY, REMARKS " +
										"FROM " + 
										" (SELECT C.TABSCHEMA, C.TABNAME, C.COLNO, C.COLNAME, C.TYPESCHEMA, C.TYPENAME, C.LENGTH, " + 
										" C.TYPESCHEMA AS UDSCHEMA, DD.SOURCENAME AS SOURCETYPE, C.SCALE, C.NULLS, C.KEYSEQ, C.IDENTITY, C.REMARKS " +
										" FROM SYSCAT.COLUMNS C INNER JOIN SYSCAT.TABLES T ON " +
										" (C.TABSCHEMA = T.TABSCHEMA AND " +
										"   C.TABNAME = T.TABNAME AND " +
										"   T.TYPE IN ('T', 'H', 'S', 'U', 'N')) LEFT OUTER JOIN SYSCAT.DATATYPES DD ON " +
										" (C.TYPESCHEMA = DD.TYPESCHEMA AND C.TYPENAME = DD.TYPENAME)) AS TEMP " +
										aFilter + " ORDER BY TABSCHEMA, TABNAME, COLNO";
					break;
				// This has the same shape as the table query, but it is limited to types 'V' and
				// 'W' and leaves out KEYSEQ and IDENTITY.
				case ObjectType.View:
					columnDetailsSql =  "SELECT TABSCHEMA, TABNAME, COLNO, COLNAME, TYPESCHEMA, TYPENAME, LENGTH, UDSCHEMA, SOURCETYPE, SCALE, NULLS, REMARKS " +
										"FROM " + 
										" (SELECT C.TABSCHEMA, C.TABNAME, C.COLNO, C.COLNAME, C.TYPESCHEMA, C.TYPENAME, C.LENGTH, " + 
										" C.TYPESCHEMA AS UDSCHEMA, DD.SOURCENAME AS SOURCETYPE, C.SCALE, C.NULLS, C.REMARKS " +
										" FROM SYSCAT.COLUMNS C INNER JOIN SYSCAT.TABLES T ON " +
										" (C.TABSCHEMA = T.TABSCHEMA AND " +
										"   C.TABNAME = T.TABNAME AND " +
										"   T.TYPE IN ('V', 'W')) LEFT OUTER JOIN SYSCAT.DATATYPES DD ON " +
										" (C.TYPESCHEMA = DD.TYPESCHEMA AND C.TYPENAME = DD.TYPENAME)) AS TEMP " +
										aFilter + " ORDER BY TABSCHEMA, TABNAME, COLNO";
					break;
				case ObjectType.StoredProc:
					// Ordering by SPECIFICNAME, then ORDINAL, keeps each routine's parameters
					// together and in declared position order.
					columnDetailsSql =	"SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, PARMNAME, PP.TYPENAME, PP.TYPESCHEMA AS UDSCHEMA, SOURCENAME AS SOURCETYPE, PP.NULLS, PP.LENGTH, PP.SCALE, PARM_MODE, AS_LOCATOR FROM SYSCAT.PROCPARMS PP " +
										"LEFT OUTER JOIN SYSCAT.DATATYPES DD ON (DD.TYPESCHEMA = PP.TYPESCHEMA AND DD.TYPENAME = PP.TYPENAME) " +
										aFilter + " ORDER BY SPECIFICNAME, ORDINAL ASC";
					break;
 				case ObjectType.Udf:
					// Same ordering as the procedure query, so one routine's rows stay contiguous
					// and in position order.
					columnDetailsSql = "SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, PARMNAME, FF.TYPENAME, FF.TYPESCHEMA AS UDSCHEMA, SOURCENAME AS SOURCETYPE, ROWTYPE, FF.LENGTH, FF.SCALE, AS_LOCATOR " +
										"FROM SYSCAT.FUNCPARMS FF LEFT OUTER JOIN SYSCAT.DATATYPES DD ON (DD.TYPESCHEMA = FF.TYPESCHEMA AND DD.TYPENAME = FF.TYPENAME) " +
										aFilter + " ORDER BY SPECIFICNAME, ORDINAL ASC";

					break;
  			}
			
			return columnDetailsSql;
		}

		/// <summary>
		/// Returns the query needed to for obtaining source code for<br>
		/// a specified server-side routine.<br>
		/// Used within the db2 connector<br>
		/// <param name="objectType">ObjectType - Database Object type, values valid: StoredProc, Udf<br>
		/// <param name="owner">String - database object's schema containing the name, null ok<br>
		/// <param name="uniqueName">String - name of the database object (specific name) for which source code needs to be retrieved<br>
		/// <return>String - if caller passes in a valid database object, otherwise returns null
		/// </summary>
		public override string getRoutineSourceSQL(ObjectType objectType, string owner, string uniqueName)  {
			string routineSourceSql = null;
			DbUtil.getSingleQuotedNameForObject(ref owner);
			DbUtil.getSingleQuotedNameForObject(ref uniqueName);

			// Both types read SYSCAT.ROUTINES by specific name and schema. Any other type returns
			// null.
			switch (objectType)  {
				case ObjectType.StoredProc:
					routineSourceSql = "select text from syscat.routines where specificname = '" + uniqueName + "' and routineschema = '" + owner + "'";
					break;
				case ObjectType.Udf:
					routineSourceSql = "select text from syscat.routines where specificname = '" + uniqueName + "' and routineschema = '" + owner + "'";
 					break;
  			}
			
			return routineSourceSql;
		}
	}
}
