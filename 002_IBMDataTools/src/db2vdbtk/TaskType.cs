namespace IBM.Data.Tools.db2vdbtk
{
	/// <summary>
	/// GET_SERVEROBJECTDETAILS and GET_SERVEROBJECTSDETAILS are separate members that differ only
	/// by one letter.
	/// </summary>
	public enum TaskType
	{
		EXECUTE_ROUTINE,
		EXECUTE_SCRIPT,
		EXECUTE_TABLE,
		GET_ROUTINESOURCE,
		GET_SERVEROBJECTDETAILS,
		GET_SERVEROBJECTS,
		REFRESH_SERVEROBJECT,
		BATCH_EXEC,
		GET_SERVEROBJECTSDETAILS
	}
}
