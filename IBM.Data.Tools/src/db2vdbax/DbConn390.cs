/*
 * Builds DB2 catalog SQL text for a DB2 for z/OS connection. It produces queries that list tables,
 * views, triggers, functions and procedures, queries that describe their columns or parameters,
 * and queries that return routine source. Each public entry point first turns either a Filter or
 * an owner/name pair into a where clause beginning with "where", then passes it to getSQL or
 * getSQLDetails. Those methods append the clause after a derived table named TEMP, whose catalog
 * columns are renamed to the names the clause uses. Function and procedure queries branch on the
 * inherited platformVersion.
 */
using System;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vdbax
{
	/// <summary> Token:FileComment
	/// Description: SDK DBconnection class for MVS
	///
	/// </summary>
	public class DbConn390 : DbConn
	{
		/// <summary> Token:Description
		/// Constructor.
		/// </summary>
		/// <param name="conn">the IBM.Data.Tools.db2vcxml.ModelConn object holding the database connection information.
		///
		/// </param>
		public DbConn390(ModelConn conn) : base(conn)
		{
		}

		/// <summary> Token:Description
		/// Builds a where clause string.
		/// </summary>
		/// <param name="objectType">the IBM.Data.Tools.db2vcxml.ObjectType
		/// </param>
		/// <param name="filterObj">the IBM.Data.Tools.db2vcxml.Filter holding the
		/// relevant user specified filter criterias.
		///
		/// Token:ReturnValue
		/// The string object representing the where clause.
		///
		/// </param>
		private System.String getFilterString(ObjectType objectType, Filter filterObj)
		{
			// A null filter yields a null clause. getSQL and getSQLDetails treat a null clause as
			// empty, so the query then has no user condition at all.
			if (filterObj == null)
			{
				return null;
			}
			
			// These are the column aliases exposed by the TEMP derived tables in getSQL. A type
			// not listed leaves all three null, and tables, views and triggers have no language
			// column.
			System.String schemaColumn = null;
			
			System.String nameColumn = null;
			System.String languageColumn = null;
			
			switch (objectType)
			{
				
				case ObjectType.TABLE: 
				case ObjectType.VIEW: 
					nameColumn = "TABNAME";
					schemaColumn = "TABSCHEMA";
					break;
				
				case ObjectType.PROCEDURE: 
					nameColumn = "PROCNAME";
					schemaColumn = "PROCSCHEMA";
					languageColumn = "LANGUAGE";
					break;
				
				case ObjectType.FUNCTION: 
					nameColumn = "FUNCNAME";
					schemaColumn = "FUNCSCHEMA";
					languageColumn = "LANGUAGE";
					break;
				
				case ObjectType.TRIGGER: 
					nameColumn = "TRIGNAME";
					schemaColumn = "TRIGSCHEMA";
					break;
				}
			// tempStr stays null until the first element with a known criteria is written, so a
			// filter with no such element returns null rather than an empty string.
			System.String tempStr = null;
			bool writeOperator = false;
			//write the first WHERE or FILTER
			foreach (FilterElement fe in filterObj.FilterElements)
			{
				// Elements whose criteria isKnownCriteria rejects (second argument false) are
				// skipped entirely. They neither open the clause with "where" nor add a joining
				// mode.
				if (!isKnownCriteria(fe.Criteria, false))
					continue;
				// The first written element opens the clause with "where", and each later one is
				// joined to the previous by filterObj.Mode. With mode AND, two elements become
				// "where <first> AND <second>".
				if (!writeOperator)
				{
					writeOperator = true;
					tempStr = "where";
				}
				else
				{
					tempStr = tempStr + " " + filterObj.Mode + " ";
				}
				
				System.String colString = null;
				
				// Picks the column for this element. A LANGUAGE element on a table, view or
				// trigger gets null here, and a null string concatenates as empty text in C#.
				switch (fe.FilterType)
				{
					
					case FilterType.NAME: 
						colString = nameColumn;
						break;
					
					case FilterType.SCHEMA: 
						colString = schemaColumn;
						break;
					
					case FilterType.LANGUAGE: 
						colString = languageColumn;
						break;
					}
				bool writeValue = false;
				System.String tempValue = null;
				
				// Each criteria case appends one group for this element. Values inside the group
				// are separated by commas for IN and NOT IN, and by the element's own Mode for the
				// like forms.
				switch (fe.Criteria)
				{
					
					case "IN":
					// Trace: NAME IN with values [emp, "Dept"] on a table gives "where TABNAME IN
					// ('EMP','Dept')". Unquoted values are upper-cased, and double-quoted ones
					// keep their case.
					case "NOT IN":  // output:: colString IN OR NOT IN ('xx', 'xx2')
						tempStr = tempStr + " " + colString + " ";
						tempStr += fe.Criteria;
						tempStr += " (";
						
						writeValue = false;
						// writeValue is reset for each element, so the comma goes before every
						// value of this element except its first.
						foreach (System.String filterValue in fe.Values)
						{
							if (!writeValue)
							{
								writeValue = true;
							}
							else
							{
								tempStr += ",";
							}
							tempValue = filterValue;
							bool quoted = false;
							// A value wrapped in double quotes is taken literally: both quotes are
							// stripped and its case is kept, so "Dept" with quotes becomes Dept.
							// Any other value is upper-cased, so dept becomes DEPT. A lone
							// double-quote character counts as wrapped and ends up empty.
							if (tempValue.Length > 0 && tempValue[0].Equals('\"'))
							{
								char t = tempValue[tempValue.Length - 1];
								if (t.Equals('\"'))
								{
									quoted = true;
									tempValue = tempValue.Substring(1);
									if (tempValue.Length != 0)
										tempValue = tempValue.Substring(0, (tempValue.Length - 1) - (0));
								}
							}
							if (!quoted)
								tempValue = tempValue.ToUpper();
							// An empty value writes no literal. Embedded single quotes are doubled
							// so the value stays one SQL string literal; for example, O'Hara
							// becomes 'O''HARA'.
							if (tempValue.Length != 0 && !tempValue.Equals(' '))
							{
								tempStr = tempStr + "'" + tempValue.Replace("'", "''") + "'";
							}
						}
						
						tempStr += ")";
						break;
					
					// Trace: values [ab, cd] with element Mode OR on a view give "where ( TABNAME
					// like '%AB%' OR  TABNAME like '%CD%')", with the column repeated for each
					// value.
					case "contains":  // output::  ( colString like '%xx%' AND colString like '%xx2%')
						writeValue = false;
						
						tempStr += " (";
						
						foreach (System.String filterValue in fe.Values)
						{
							if (!writeValue)
							{
								writeValue = true;
							}
							else
							{
								// The joining word here comes from the element's Mode, not the
								// filter's. This lets one element OR its values while separate
								// elements are ANDed together, or the reverse.
								tempStr = tempStr + " " + fe.Mode + " ";
							}
							
							tempStr = tempStr + " " + colString + " ";
							tempStr += "like ";
							tempValue = filterValue;
							bool quoted = false;
							if (tempValue.Length > 0 && tempValue[0].Equals('\"'))
							{
								char t = tempValue[tempValue.Length - 1];
								if (t.Equals('\"'))
								{
									quoted = true;
									tempValue = tempValue.Substring(1);
									if (tempValue.Length != 0)
										tempValue = tempValue.Substring(0, (tempValue.Length - 1) - (0));
								}
							}
							if (!quoted)
								tempValue = tempValue.ToUpper();
							if (tempValue.Length != 0 && !tempValue.Equals(' '))
							{
								// The wildcards go on both sides, so the value matches anywhere in
								// the column.
								tempStr = tempStr + "'%" + tempValue.Replace("'", "''") + "%'";
							}
						}
						
						// Closes the parenthesized group, so the element's inner Mode cannot mix
						// with the filter-level Mode written between elements.
						tempStr += ")";
						break;
					
					// endswith puts the wildcard only before the value, so x becomes '%X' and
					// matches names ending in X.
					case "endswith":  // output:: looks like ( colString like '%xx')
						
						tempStr += " (";
						writeValue = false;
						
						foreach (System.String filterValue in fe.Values)
						{
							if (!writeValue)
							{
								writeValue = true;
							}
							else
							{
								tempStr = tempStr + " " + fe.Mode + " ";
							}
							
							tempStr = tempStr + " " + colString + " ";
							tempStr += "like ";
							tempValue = filterValue;
							bool quoted = false;
							if (tempValue.Length > 0 && tempValue[0].Equals('\"'))
							{
								char t = tempValue[tempValue.Length - 1];
								if (t.Equals('\"'))
								{
									quoted = true;
									tempValue = tempValue.Substring(1);
									if (tempValue.Length != 0)
										tempValue = tempValue.Substring(0, (tempValue.Length - 1) - (0));
								}
							}
							if (!quoted)
								tempValue = tempValue.ToUpper();
							if (tempValue.Length != 0 && !tempValue.Equals(' '))
							{
								tempStr = tempStr + "'%" + tempValue.Replace("'", "''") + "'";
							}
						}
						tempStr += ")";
						break;
					
					// startswith puts the wildcard only after the value, so emp becomes 'EMP%' and
					// matches names beginning with EMP.
					case "startswith":  // output:: looks like ( colString like 'xx%')
						
						tempStr += " (";
						
						writeValue = false;
						foreach (System.String filterValue in fe.Values)
						{
							if (!writeValue)
							{
								writeValue = true;
							}
							else
							{
								tempStr = tempStr + " " + fe.Mode + " ";
							}
							
							tempStr = tempStr + " " + colString + " ";
							tempStr += "like ";
							tempValue = filterValue;
							bool quoted = false;
							if (tempValue.Length > 0 && tempValue[0].Equals('\"'))
							{
								char t = tempValue[tempValue.Length - 1];
								if (t.Equals('\"'))
								{
									quoted = true;
									tempValue = tempValue.Substring(1);
									if (tempValue.Length != 0)
										tempValue = tempValue.Substring(0, (tempValue.Length - 1) - (0));
								}
							}
							if (!quoted)
								tempValue = tempValue.ToUpper();
							if (tempValue.Length != 0 && !tempValue.Equals(' '))
							{
								tempStr = tempStr + "'" + tempValue.Replace("'", "''") + "%'";
							}
						}
						
						tempStr += ")";
						break;
					}
			}
			
			// Returns null when no element was written, otherwise the whole clause beginning with
			// "where".
			return tempStr;
		}

		/// <summary> Token:Description
		/// Builds a filter string without language
		/// </summary>
		/// <param name="objectType">the IBM.Data.Tools.db2vcxml.ObjectType
		/// </param>
		/// <param name="filterObj">the IBM.Data.Tools.db2vcxml.Filter holding the
		/// relevant user specified filter criterias.
		///
		/// Token:ReturnValue
		/// The string object representing the where clause.
		///
		/// </param>
		private System.String getFilterStringNoLanguage(ObjectType objectType, Filter filterObj)
		{
			// Builds the clause the same way as the Filter overload of getFilterString, except
			// that LANGUAGE elements are dropped. getObjectDetailsSQL uses it for procedures and
			// functions because their detail TEMP tables expose no LANGUAGE column.
			if (filterObj == null)
			{
				return null;
			}
			
			System.String schemaColumn = null;
			
			System.String nameColumn = null;
			System.String languageColumn = null;
			
			switch (objectType)
			{
				
				case ObjectType.TABLE: 
				case ObjectType.VIEW: 
					nameColumn = "TABNAME";
					schemaColumn = "TABSCHEMA";
					break;
				
				case ObjectType.PROCEDURE: 
					nameColumn = "PROCNAME";
					schemaColumn = "PROCSCHEMA";
					languageColumn = "LANGUAGE";
					break;
				
				
				case ObjectType.FUNCTION: 
					nameColumn = "FUNCNAME";
					schemaColumn = "FUNCSCHEMA";
					languageColumn = "LANGUAGE";
					break;
				
				case ObjectType.TRIGGER: 
					nameColumn = "TRIGNAME";
					schemaColumn = "TRIGSCHEMA";
					break;
				}
			System.String tempStr = null;
			bool writeOperator = false;
			//write the first WHERE or FILTER
			foreach (FilterElement fe in filterObj.FilterElements)
			{
				// A LANGUAGE element is passed over just like an unknown criteria. It neither
				// starts the clause nor adds a joining mode, so a filter holding only language
				// elements returns null.
				if (fe.FilterType != FilterType.LANGUAGE && isKnownCriteria(fe.Criteria, false))
				{
					if (!writeOperator)
					{
						writeOperator = true;
						tempStr = "where";
					}
					else
					{
						tempStr = tempStr + " " + filterObj.Mode + " ";
					}
					
					System.String colString = null;
					
					switch (fe.FilterType)
					{
						
						case FilterType.NAME: 
							colString = nameColumn;
							break;
						
						case FilterType.SCHEMA: 
							colString = schemaColumn;
							break;
						
						case FilterType.LANGUAGE: 
							colString = languageColumn;
							break;
						}
					bool writeValue = false;
					System.String tempValue = null;
					
					// Value handling matches getFilterString: quoted values keep their case,
					// others are upper-cased, empty values write nothing, and single quotes are
					// doubled.
					switch (fe.Criteria)
					{
						
						case "IN":
						case "NOT IN":  // output:: colString IN OR NOT IN ('xx', 'xx2')
							tempStr = tempStr + " " + colString + " ";
							tempStr += fe.Criteria;
							tempStr += " (";
							
							writeValue = false;
							foreach (System.String filterValue in fe.Values)
							{
								if (!writeValue)
								{
									writeValue = true;
								}
								else
								{
									tempStr += ",";
								}
								tempValue = filterValue;
								bool quoted = false;
								if (tempValue.Length > 0 && tempValue[0].Equals('\"'))
								{
									char t = tempValue[tempValue.Length - 1];
									if (t.Equals('\"'))
									{
										quoted = true;
										tempValue = tempValue.Substring(1);
										if (tempValue.Length != 0)
											tempValue = tempValue.Substring(0, (tempValue.Length - 1) - (0));
									}
								}
								if (!quoted)
									tempValue = tempValue.ToUpper();
								if (tempValue.Length != 0 && !tempValue.Equals(' '))
								{
									tempStr = tempStr + "'" + tempValue.Replace("'", "''") + "'";
								}
							}
							
							tempStr += ")";
							break;
						
						case "contains":  // output::  ( colString like '%xx%' AND colString like '%xx2%')
							writeValue = false;
							
							tempStr += " (";
							
							foreach (System.String filterValue in fe.Values)
							{
								if (!writeValue)
								{
									writeValue = true;
								}
								else
								{
									tempStr = tempStr + " " + fe.Mode + " ";
								}
								
								tempStr = tempStr + " " + colString + " ";
								tempStr += "like ";
								tempValue = filterValue;
								bool quoted = false;
								if (tempValue.Length > 0 && tempValue[0].Equals('\"'))
								{
									char t = tempValue[tempValue.Length - 1];
									if (t.Equals('\"'))
									{
										quoted = true;
										tempValue = tempValue.Substring(1);
										if (tempValue.Length != 0)
											tempValue = tempValue.Substring(0, (tempValue.Length - 1) - (0));
									}
								}
								if (!quoted)
									tempValue = tempValue.ToUpper();
								if (tempValue.Length != 0 && !tempValue.Equals(' '))
								{
									tempStr = tempStr + "'%" + tempValue.Replace("'", "''") + "%'";
								}
							}
							
							tempStr += ")";
							break;
						
						case "endswith":  // output:: looks like ( colString like '%xx')
							
							tempStr += " (";
							writeValue = false;
							
							foreach (System.String filterValue in fe.Values)
							{
								if (!writeValue)
								{
									writeValue = true;
								}
								else
								{
									tempStr = tempStr + " " + fe.Mode + " ";
								}
								
								tempStr = tempStr + " " + colString + " ";
								tempStr += "like ";
								tempValue = filterValue;
								bool quoted = false;
								if (tempValue.Length > 0 && tempValue[0].Equals('\"'))
								{
									char t = tempValue[tempValue.Length - 1];
									if (t.Equals('\"'))
									{
										quoted = true;
										tempValue = tempValue.Substring(1);
										if (tempValue.Length != 0)
											tempValue = tempValue.Substring(0, (tempValue.Length - 1) - (0));
									}
								}
								if (!quoted)
									tempValue = tempValue.ToUpper();
								if (tempValue.Length != 0 && !tempValue.Equals(' '))
								{
									tempStr = tempStr + "'%" + tempValue.Replace("'", "''") + "'";
								}
							}
							tempStr += ")";
							break;
						
						case "startswith":  // output:: looks like ( colString like 'xx%')
							
							tempStr += " (";
							
							writeValue = false;
							foreach (System.String filterValue in fe.Values)
							{
								if (!writeValue)
								{
									writeValue = true;
								}
								else
								{
									tempStr = tempStr + " " + fe.Mode + " ";
								}
								
								tempStr = tempStr + " " + colString + " ";
								tempStr += "like ";
								tempValue = filterValue;
								bool quoted = false;
								if (tempValue.Length > 0 && tempValue[0].Equals('\"'))
								{
									char t = tempValue[tempValue.Length - 1];
									if (t.Equals('\"'))
									{
										quoted = true;
										tempValue = tempValue.Substring(1);
										if (tempValue.Length != 0)
											tempValue = tempValue.Substring(0, (tempValue.Length - 1) - (0));
									}
								}
								if (!quoted)
									tempValue = tempValue.ToUpper();
								if (tempValue.Length != 0 && !tempValue.Equals(' '))
								{
									tempStr = tempStr + "'" + tempValue.Replace("'", "''") + "%'";
								}
							}
							
							tempStr += ")";
							break;
						}
				}
				
			}
			// As in getFilterString, null means no element was written.
			return tempStr;
		}

		/// <summary> Token:Description
		/// Returns sql to generate objects.  can be nested sql to get details, or flat sql to get list of objects, but not select * from sysibm...
		/// </summary>
		public override System.String getObjectsSQL(ObjectType objectType, System.String owner, System.String uniqueName)
		{
			
			// Both names go through DbUtil.getSingleQuotedNameForObject by reference before they
			// are placed between single quotes. Only these local parameters change, not the
			// caller's variables.
			DbUtil.getSingleQuotedNameForObject(ref owner);
			DbUtil.getSingleQuotedNameForObject(ref uniqueName);
			
			// This overload matches the schema exactly plus the name exactly, using the specific
			// name for functions. Its result begins with "where".
			System.String whereClause = getFilterString(objectType, owner, uniqueName);
			
			if (whereClause == null)
			{
				return null;
			}
			
			return getSQL(objectType, whereClause);
		}
		
		/// <summary> Token:Description
		/// Returns sql to generate objects.  can be nested sql to get details, or flat sql to get list of objects, but not select * from sysibm...
		/// </summary>
		public override System.String getObjectsSQL(ObjectType objectType, Filter filterObj)
		{
			
			// A null clause, from a null filter or one with no usable elements, is passed on.
			// getSQL turns it into an empty string, so every object of the type is listed, apart
			// from any fixed type test.
			System.String whereClause = getFilterString(objectType, filterObj);
			
			return getSQL(objectType, whereClause);
		}

		/// <summary> Token:Description
		/// Builds sql to retrieve list of objects
		/// </summary>
		/// <param name="objectType">the type of the objects to list
		///
		/// </param>
		/// <param name="aFilter">optional where clause to phrase results
		///
		/// Token:ReturnValue
		/// the sql to get the list of objects specified by the criterias
		///
		/// </param>
		private System.String getSQL(ObjectType objectType, System.String aFilter)
		{
			// typeToGet holds the table or view type test, alone or combined with the user clause.
			System.String typeToGet = null;
			
			System.String sqlString = null;
			
			// A null clause becomes empty so it can be appended directly. The TABLE and VIEW
			// branches then test for emptiness to decide whether the type test must write WHERE.
			if (aFilter == null)
				aFilter = "";
			
			switch (objectType)
			{
				
				case ObjectType.TABLE: 
					if (aFilter == null || aFilter.Length == 0)
					{
						// With no user filter, the type test must supply the WHERE keyword itself.
						// Otherwise the clause, which already starts with "where", has its
						// conditions parenthesized and ANDed with the type test.
						typeToGet = " WHERE TYPE IN ('T', 'G', 'X', 'N') ";
					}
					else
					{
						typeToGet = andToFilter(aFilter, "TYPE IN ('T', 'G', 'X', 'N') ");
					}
					
					// The inner select renames CREATOR, NAME and TSNAME to TABSCHEMA, TABNAME and
					// TBSPACE. The user clause, appended after AS TEMP, can then refer to those
					// names, and rows are ordered by schema then name.
					sqlString = "SELECT TABSCHEMA, TABNAME, TYPE, TBSPACE, REMARKS FROM (SELECT CREATOR AS TABSCHEMA, NAME AS TABNAME, TYPE, TSNAME AS TBSPACE, REMARKS FROM SYSIBM.SYSTABLES) AS TEMP ";
					sqlString += typeToGet;
					sqlString += " ORDER BY TABSCHEMA, TABNAME ";
					
					break;
				
				
				// Views use the same query shape restricted to type 'V'. An empty filter gives
				// "... AS TEMP  WHERE TYPE IN ('V')  ORDER BY TABSCHEMA, TABNAME".
				case ObjectType.VIEW: 
					if (aFilter == null || aFilter.Length == 0)
					{
						typeToGet = " WHERE TYPE IN ('V') ";
					}
					else
					{
						typeToGet = andToFilter(aFilter, "TYPE IN ('V') ");
					}
					sqlString = "SELECT TABSCHEMA, TABNAME, TYPE, TBSPACE, REMARKS FROM (SELECT CREATOR AS TABSCHEMA, NAME AS TABNAME, TYPE, TSNAME AS TBSPACE, REMARKS FROM SYSIBM.SYSTABLES) AS TEMP ";
					sqlString += typeToGet;
					sqlString += " ORDER BY TABSCHEMA, TABNAME ";
					
					break;
				
				
				// Triggers take the user clause unchanged and, unlike the other types here, get no
				// ORDER BY.
				case ObjectType.TRIGGER: 
					sqlString = "SELECT TRIGSCHEMA, TRIGNAME, DEFINER, TABSCHEMA, TABNAME, TRIGTIME, TRIGEVENT, GRANULARITY, TEXT, REMARKS FROM (SELECT SCHEMA AS TRIGSCHEMA, NAME AS TRIGNAME, CREATEDBY AS DEFINER, TBOWNER AS TABSCHEMA, TBNAME AS TABNAME, TRIGTIME, TRIGEVENT, GRANULARITY, TEXT, REMARKS FROM SYSIBM.SYSTRIGGERS) AS TEMP ";
					sqlString += aFilter;
					
					break;
				
				case ObjectType.FUNCTION: 
					// On OS390 the function query reads only SYSIBM.SYSROUTINES. Otherwise it also
					// left-joins build options and Java options, so functions without such rows
					// still appear, with those columns null. PARM_COUNT includes result columns,
					// and the PARM_STYLE codes D, G and N map to DB2SQL or DB2GENRL; any other
					// code gives null.
					if (platformVersion == DbPlatformVersion.OS390)
					{
						sqlString = "SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, DEFINER, ORIGIN, TYPE, PARM_COUNT, FENCED, CONTAINS_SQL, LANGUAGE, NULLCALL, CASE PARM_STYLE WHEN 'D' THEN 'DB2SQL' WHEN 'G' THEN 'DB2GENRL' WHEN 'N' THEN 'DB2GENRL' END, RESULT_COLS, REMARKS, WLM_ENVIRONMENT, COLLID FROM (SELECT SCHEMA AS FUNCSCHEMA, NAME AS FUNCNAME, SPECIFICNAME, CREATEDBY AS DEFINER, ORIGIN, FUNCTION_TYPE AS TYPE, PARM_COUNT + RESULT_COLS AS PARM_COUNT, FENCED, SQL_DATA_ACCESS AS CONTAINS_SQL, LANGUAGE, NULL_CALL AS NULLCALL, CAST (PARAMETER_STYLE AS CHAR(8)) AS PARM_STYLE, RESULT_COLS, REMARKS, WLM_ENVIRONMENT, COLLID FROM SYSIBM.SYSROUTINES WHERE ROUTINETYPE = 'F') AS TEMP ";
					}
					else
					{
						sqlString = "SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, DEFINER, ORIGIN, TYPE, PARM_COUNT, FENCED, CONTAINS_SQL, LANGUAGE, CLASS, JAR_SCHEMA, JAR_ID, NULLCALL, CASE PARM_STYLE WHEN 'D' THEN 'DB2SQL' WHEN 'G' THEN 'DB2GENRL' WHEN 'N' THEN 'DB2GENRL' END, RESULT_COLS, REMARKS, COLLID, WLM_ENVIRONMENT, BUILDSCHEMA, BUILDNAME, BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, BIND_OPTS, JBUILDSCHEMA, JBUILDNAME, JBUILDOWNER, JBIND_OPTS FROM (SELECT FF.SCHEMA AS FUNCSCHEMA, FF.NAME AS FUNCNAME, SPECIFICNAME, CREATEDBY AS DEFINER, ORIGIN, FUNCTION_TYPE AS TYPE, PARM_COUNT + RESULT_COLS AS PARM_COUNT, FENCED, SQL_DATA_ACCESS AS CONTAINS_SQL, LANGUAGE, CLASS, FF.JARSCHEMA AS JAR_SCHEMA, FF.JAR_ID, NULL_CALL AS NULLCALL, CAST (PARAMETER_STYLE AS CHAR(8)) AS PARM_STYLE, RESULT_COLS, REMARKS, COLLID, WLM_ENVIRONMENT, OPTS.BUILDSCHEMA, OPTS.BUILDNAME, OPTS.BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, OPTS.BIND_OPTS, JJ.BUILDSCHEMA AS JBUILDSCHEMA, JJ.BUILDNAME AS JBUILDNAME, JJ.BUILDOWNER AS JBUILDOWNER, JJ.BIND_OPTS AS JBIND_OPTS FROM SYSIBM.SYSROUTINES FF LEFT OUTER JOIN SYSIBM.SYSROUTINES_OPTS OPTS ON (FF.SCHEMA = OPTS.SCHEMA AND NAME = ROUTINENAME) LEFT OUTER JOIN SYSIBM.SYSJAVAOPTS JJ ON (FF.JARSCHEMA = JJ.JARSCHEMA AND FF.JAR_ID = JJ.JAR_ID) WHERE ROUTINETYPE = 'F') AS TEMP ";
					}
					
					// The clause lands after AS TEMP, so it filters on FUNCSCHEMA, FUNCNAME,
					// SPECIFICNAME or LANGUAGE as renamed inside the derived table.
					sqlString += aFilter;
					sqlString += " ORDER BY FUNCSCHEMA, FUNCNAME";
					break;
				
				
				case ObjectType.PROCEDURE: 
					// Procedures follow the same split. OS390 joins SYSIBM.SYSPSMOPTS on schema
					// and procedure name. Other versions join SYSIBM.SYSROUTINES_OPTS and
					// SYSIBM.SYSJAVAOPTS and add the class and jar columns.
					if (platformVersion == DbPlatformVersion.OS390)
					{
						sqlString = "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE, PARM_STYLE, CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, COLLID, WLM_ENVIRONMENT, BUILDSCHEMA, BUILDNAME, BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, BIND_OPTS FROM (SELECT PP.SCHEMA AS PROCSCHEMA, PP.NAME AS PROCNAME, SPECIFICNAME, PP.CREATEDBY AS DEFINER, PARM_COUNT + RESULT_COLS AS PARM_COUNT, DETERMINISTIC, FENCED, LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, PARAMETER_STYLE AS PARM_STYLE, SQL_DATA_ACCESS AS CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, PP.COLLID AS COLLID, WLM_ENVIRONMENT, BUILDSCHEMA, BUILDNAME, BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, BIND_OPTS FROM SYSIBM.SYSROUTINES PP LEFT OUTER JOIN SYSIBM.SYSPSMOPTS OPTS ON ( PP.SCHEMA = OPTS.SCHEMA AND PP.NAME = OPTS.PROCEDURENAME) WHERE ROUTINETYPE = 'P') AS TEMP ";
					}
					else
					{
						sqlString = "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, FENCED, LANGUAGE, CLASS, JAR_SCHEMA, JAR_ID, PARM_STYLE, CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, COLLID, WLM_ENVIRONMENT, BUILDSCHEMA, BUILDNAME, BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, BIND_OPTS, JBUILDSCHEMA, JBUILDNAME, JBUILDOWNER, JBIND_OPTS FROM (SELECT PP.SCHEMA AS PROCSCHEMA, PP.NAME AS PROCNAME, SPECIFICNAME, PP.CREATEDBY AS DEFINER, PARM_COUNT + RESULT_COLS AS PARM_COUNT, DETERMINISTIC, FENCED, LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, CLASS, PP.JARSCHEMA AS JAR_SCHEMA, PP.JAR_ID, PARAMETER_STYLE AS PARM_STYLE, SQL_DATA_ACCESS AS CONTAINS_SQL, PROGRAM_TYPE, RESULT_SETS, REMARKS, PP.COLLID AS COLLID, WLM_ENVIRONMENT, OPTS.BUILDSCHEMA, OPTS.BUILDNAME, OPTS.BUILDOWNER, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, OPTS.BIND_OPTS, JJ.BUILDSCHEMA AS JBUILDSCHEMA, JJ.BUILDNAME AS JBUILDNAME, JJ.BUILDOWNER AS JBUILDOWNER, JJ.BIND_OPTS AS JBIND_OPTS FROM SYSIBM.SYSROUTINES PP LEFT OUTER JOIN SYSIBM.SYSROUTINES_OPTS OPTS ON (PP.SCHEMA = OPTS.SCHEMA AND PP.NAME = ROUTINENAME) LEFT OUTER JOIN SYSIBM.SYSJAVAOPTS JJ ON (PP.JARSCHEMA = JJ.JARSCHEMA AND PP.JAR_ID = JJ.JAR_ID) WHERE ROUTINETYPE = 'P') AS TEMP ";
					}
					
					sqlString += aFilter;
					
					sqlString += " ORDER BY PROCSCHEMA, PROCNAME";
					
					break;
				
				}
			
			// An object type not handled by the switch returns null.
			return sqlString;
		}

		/// <summary> Token:Description
		/// Builds a where clause string.
		/// </summary>
		/// <param name="objectType">the IBM.Data.Tools.db2vcxml.ObjectType
		///
		/// </param>
		/// <param name="owner">the schema name
		///
		/// </param>
		/// <param name="uniqueName">the specific name
		///
		/// Token:ReturnValue
		/// The string object representing the where clause.
		///
		/// </param>
		private System.String getFilterString(ObjectType objectType, System.String owner, System.String uniqueName)
		{
			// The clause begins with "where" and ANDs an exact schema match with an exact name
			// match. For example, procedure owner S and name P give "where PROCSCHEMA='S' AND
			// PROCNAME='P'".
			System.String tempStr = "where";
			System.String colToSearch = null;
            System.String schemaColumn = null;
			
			switch (objectType)
			{
				
				case ObjectType.TABLE: 
				case ObjectType.VIEW: 
					schemaColumn = "TABSCHEMA"; colToSearch = "TABNAME";
					break;
				
				case ObjectType.PROCEDURE: 
					colToSearch = "PROCNAME";
					schemaColumn = "PROCSCHEMA";
					break;
				
				case ObjectType.FUNCTION: 
					// Functions are matched on SPECIFICNAME rather than FUNCNAME, so the name
					// passed in must be the specific name. Both the listing and detail TEMP tables
					// expose that column.
					colToSearch = "SPECIFICNAME";
					schemaColumn = "FUNCSCHEMA";
					break;
				
				case ObjectType.TRIGGER: 
					colToSearch = "TRIGNAME";
					schemaColumn = "TRIGSCHEMA";
					break;
				}
			// owner and uniqueName are inserted as given. Each caller in this class passes them
			// through DbUtil.getSingleQuotedNameForObject first.
			tempStr += " " + schemaColumn + "='" + owner + "'";
			tempStr += " AND " + colToSearch + "='" + uniqueName + "'";
			return tempStr;
		}

		/// <summary> Token:Description
		/// Returns sql to detailed info
		/// </summary>
		public override System.String getObjectDetailsSQL(ObjectType objectType, Filter filterObj)
		{
			
			System.String tempStr = null;
			// Procedure and function detail queries expose no LANGUAGE column, so language
			// elements are dropped for them. Tables and views use the full builder.
			if (objectType == ObjectType.PROCEDURE || objectType == ObjectType.FUNCTION)
			{
				tempStr = getFilterStringNoLanguage(objectType, filterObj);
			}
			else
			{
				tempStr = getFilterString(objectType, filterObj);
			}
			
			// A null clause is made empty by getSQLDetails, which then describes every object of
			// the type.
			return getSQLDetails(objectType, tempStr);
		}
		
		/// <summary> Token:Description
		/// Returns sql to detailed info
		/// </summary>
		public override System.String getObjectDetailsSQL(ObjectType objectType, System.String owner, System.String uniqueName)
		{
			// As in getObjectsSQL, both names are adjusted by reference and then quoted into an
			// exact-match clause for getSQLDetails.
			DbUtil.getSingleQuotedNameForObject(ref owner);
			DbUtil.getSingleQuotedNameForObject(ref uniqueName);
			
			System.String whereClause = getFilterString(objectType, owner, uniqueName);
			
			if (whereClause == null)
			{
				return null;
			}
			
			return getSQLDetails(objectType, whereClause);
		}

		/// <summary> Token:Description
		/// Builds sql to retrieve detailed information for columns, parms, return type, etc
		/// </summary>
		/// <param name="objectType">the type of the objects to describe
		///
		/// </param>
		/// <param name="aFilter">optional where clause to phrase results
		///
		/// Token:ReturnValue
		/// the sql to get the detailed info
		///
		/// </param>
		private System.String getSQLDetails(ObjectType objectType, System.String aFilter)
		{
			System.String sqlString = null;
			
			// A null clause becomes empty and is appended directly after AS TEMP.
			if (aFilter == null)
				aFilter = "";
			
			switch (objectType)
			{
				
				case ObjectType.TABLE: 
					// Table columns come from SYSIBM.SYSCOLUMNS joined to SYSIBM.SYSTABLES,
					// restricted to types 'G', 'T' and 'X'; the listing query in getSQL also
					// accepts 'N'. The renamed TABSCHEMA and TABNAME let the same clause work here
					// as in getSQL. KEYSEQ is returned for tables only.
					sqlString = "SELECT TABSCHEMA, TABNAME, COLNAME, TYPENAME, UDSCHEMA, LENGTH, SCALE, SOURCETYPEID, DATATYPEID, NULLS, KEYSEQ, REMARKS FROM " + " (SELECT C.TBCREATOR AS TABSCHEMA, C.TBNAME AS TABNAME, C.NAME AS COLNAME, " + " TYPENAME, TYPESCHEMA AS UDSCHEMA, C.LENGTH AS LENGTH, C.SCALE AS SCALE, " + " SOURCETYPEID, DATATYPEID, C.NULLS AS NULLS, C.KEYSEQ, C.REMARKS AS REMARKS " + " FROM SYSIBM.SYSCOLUMNS C " + " JOIN SYSIBM.SYSTABLES T ON " + " (C.TBCREATOR = T.CREATOR AND " + "  C.TBNAME = T.NAME AND " + "  T.TYPE IN ('G', 'T', 'X'))) AS TEMP ";
					sqlString += aFilter;
					sqlString += " ORDER BY TABSCHEMA, TABNAME ";
					
					break;
				
				
				case ObjectType.VIEW: 
					// Views use the same join restricted to type 'V' and leave out KEYSEQ.
					sqlString = "SELECT TABSCHEMA, TABNAME, COLNAME, TYPENAME, UDSCHEMA, LENGTH, SCALE, SOURCETYPEID, DATATYPEID, NULLS, REMARKS FROM " + " (SELECT C.TBCREATOR AS TABSCHEMA, C.TBNAME AS TABNAME, C.NAME AS COLNAME, " + " TYPENAME, TYPESCHEMA AS UDSCHEMA, C.LENGTH AS LENGTH, C.SCALE AS SCALE, " + " SOURCETYPEID, DATATYPEID, C.NULLS AS NULLS, C.REMARKS AS REMARKS " + " FROM SYSIBM.SYSCOLUMNS C " + " JOIN SYSIBM.SYSTABLES T ON " + " (C.TBCREATOR = T.CREATOR AND " + "  C.TBNAME = T.NAME AND " + "  T.TYPE IN ('V'))) AS TEMP ";
					
					sqlString += aFilter;
					sqlString += " ORDER BY TABSCHEMA, TABNAME ";
					break;
				
				
				
				case ObjectType.PROCEDURE: 
					// Parameters are joined to their procedure by specific name and schema.
					// ROWTYPE 'P' is shown as IN, 'O' as OUT, and any other value as INOUT.
					sqlString = "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, PARMNAME, TYPENAME, UDSCHEMA, DATATYPEID, SOURCETYPEID, LENGTH, SCALE, PARM_MODE, AS_LOCATOR, ENCODING_SCHEME, ROWTYPE FROM " + "(SELECT PARMS.SCHEMA AS PROCSCHEMA, PARMS.NAME AS PROCNAME, PARMS.SPECIFICNAME AS SPECIFICNAME, PARMNAME, TYPENAME, TYPESCHEMA AS UDSCHEMA, DATATYPEID, SOURCETYPEID, LENGTH, SCALE, " + "CASE ROWTYPE WHEN 'P' THEN 'IN' WHEN 'O' THEN 'OUT' " + "ELSE 'INOUT' END AS PARM_MODE, ROUT.COLLID AS COLLID, LOCATOR AS AS_LOCATOR, ENCODING_SCHEME, ROWTYPE, ORDINAL " + "FROM SYSIBM.SYSPARMS PARMS, SYSIBM.SYSROUTINES ROUT " + "WHERE ROUT.ROUTINETYPE = 'P' AND ROUT.SPECIFICNAME = PARMS.SPECIFICNAME AND ROUT.SCHEMA = PARMS.SCHEMA " + ") " + "AS TEMP ";
					sqlString += aFilter;
					
					// Ordering by specific name then ORDINAL keeps each procedure's parameters
					// together, in ordinal order. ORDINAL is carried in TEMP for this sort but is
					// not selected.
					sqlString += " ORDER BY TEMP.SPECIFICNAME, TEMP.ORDINAL ASC ";
					break;
				
				
				case ObjectType.FUNCTION: 
					// Function parameters come from SYSIBM.SYSPARMS alone with ROUTINETYPE 'F'.
					// ROWTYPE is returned as stored rather than mapped to a mode as it is for
					// procedures.
					sqlString = "SELECT FUNCSCHEMA, FUNCNAME, SPECIFICNAME, PARMNAME, TYPENAME, UDSCHEMA, DATATYPEID, SOURCETYPEID, ROWTYPE, LENGTH, SCALE, AS_LOCATOR, ENCODING_SCHEME FROM " + "(SELECT SCHEMA AS FUNCSCHEMA, NAME AS FUNCNAME, SPECIFICNAME, PARMNAME, TYPENAME, TYPESCHEMA AS UDSCHEMA, DATATYPEID, SOURCETYPEID, ROWTYPE, LENGTH, SCALE, LOCATOR AS AS_LOCATOR, ENCODING_SCHEME, ORDINAL FROM SYSIBM.SYSPARMS WHERE ROUTINETYPE = 'F') " + "AS TEMP ";
					
					sqlString += aFilter;
					
					sqlString += " ORDER BY TEMP.SPECIFICNAME, TEMP.ORDINAL ASC";
					break;
				
				}
			
			// Triggers and any other unlisted type get null.
			return sqlString;
		}

		/// <summary> Token:Description
		/// Builds sql to retrieve source code for routines
		/// </summary>
		/// <param name="objectType">the routine type, procedure or function
		///
		/// </param>
		/// <param name="owner">routine schema.
		/// 		
		///
		/// </param>
		/// <param name="uniqueName">specific name of routine.
		///
		/// Token:ReturnValue
		/// the sql to get the source
		///
		/// </param>
		public override System.String getRoutineSourceSQL(ObjectType objectType, System.String owner, System.String uniqueName)
		{
			System.String sql = null;
			
			// Both names are adjusted by DbUtil.getSingleQuotedNameForObject and then embedded
			// between single quotes in the query.
			DbUtil.getSingleQuotedNameForObject(ref owner);
			DbUtil.getSingleQuotedNameForObject(ref uniqueName);
			
			switch (objectType)
			{
				
				case ObjectType.PROCEDURE: 
				case ObjectType.FUNCTION: 
					// On OS390 the source comes from SYSIBM.SYSPSM, with PROCCREATESTMT renamed to
					// CREATESTMT so callers read the same column name on either path. Other
					// versions read SYSIBM.SYSROUTINES_SRC. Both paths match the routine name
					// column against uniqueName, for functions as well as procedures.
					if (platformVersion == DbPlatformVersion.OS390)
					{
						sql = "SELECT PROCCREATESTMT  as CREATESTMT FROM SYSIBM.SYSPSM  WHERE PROCEDURENAME = '" + uniqueName + "' and SCHEMA = '" + owner + "'";
					}
					else
					{
						sql = "select CREATESTMT from SYSIBM.SYSROUTINES_SRC where ROUTINENAME = '" + uniqueName + "' and SCHEMA = '" + owner + "'";
					}
					
					break;
				
				}
			// Returns null for object types other than procedure and function.
			return sql;
		}
	}
}
