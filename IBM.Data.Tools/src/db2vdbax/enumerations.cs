////////////////////////////////////////////////////////////////////
//
//   enumerations.cs
//   This file contains enumerations used to designate<br>
//   states or choices for composing a usable sql statement
//
////////////////////////////////////////////////////////////////////


namespace IBM.Data.Tools.db2vdbax
{
	/// <summary>
	/// Enumeration of the choices of execution for a ScriptOption <option value="XXXX"> element<br>
	/// NONE - default value if not explicitly assigned, no specific action specified
	/// BUILD - create new stored procedure in the server given the source code, parameters
	/// REBUILD - first drop and then create new stored procedure in the server given the source code, parameters
	/// DESTROY - drop the specified server routine
	/// QUERYLEVEL - first drop and then create new stored procedure in the server given the source code, parameters
	/// </summary>
	public	enum	SPBuildOptions	{ NONE, BUILD, REBUILD, DESTROY, QUERYLEVEL };

	/// <summary>
	/// Enumeration of the choices for commitRollback element<br>
	/// valid values of NONE, Commit, and Rollback
	/// <br></br>
	/// NONE - default, no affect on resulting resultsset or rows affected
	/// Commit - commits the ResultsSet or RowsAffected<br>
	/// Rollback - rollback the ResultsSet or RowsAffected
	/// </summary>
	public	enum	DbCommitRollback	{ NONE, Commit, Rollback, None = NONE, COMMIT = Commit, ROLLBACK = Rollback };

	/// <summary>
	/// SqlStatement is an enumeration indicating what type of statement is made<br>
	/// INSERT, UPDATE, etc.; SPECIFIC - a procedure or function call by specific name;<br>
	/// ScriptOption - indicates commitrollback, displayGrid, errors, maximumrows,<br>
	/// sp, database naming technique for table names for this sql<br>
	/// </summary>
	public	enum	SqlStatement	{ INSERT, UPDATE, DELETE, CREATE, DROP, SPECIFIC, 
		/// <summary>
		/// This enum mixes statement kinds with script option names such as errors, on and off, so
		/// a member does not always name a SQL statement.
		/// </summary>
		PROCEDURE, FUNCTION, SQL, SQLROWSAFFECTED, ScriptOptions, errors, displayGrid,
		platform390, platformLUW, on, off, statementSeparator };
	/// <summary>
	/// RoutineConstant is an enumeration for the types of runtime RoutineParameters<br>
	/// that can be used when executing a stored procedure;<br>
	/// RESULTSET - indicates that it returns a result set<br>
	/// OUTPUT - indicates output return values in an output column<br>
	/// INPUT - indicates an input column value<br>
	/// RETURN - indicates a single return value from a table function;<br>
	/// valid only for a table function
	/// </summary>
	public enum RoutineConstant { RESULTSET, OUTPUT, RETURN, INPUT };

	/// <summary>
	///  DbDataSetFormat is an enumerated type valid for the <connection> element<br>
	///  dataSetFormat attribute
	/// </summary>
	public enum DbDataSetFormat { COLUMN };
}
