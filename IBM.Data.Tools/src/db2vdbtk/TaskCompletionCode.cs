/*
 * Enumerates task outcomes; NONE, the first member, is the enum's default value.
 */
namespace IBM.Data.Tools.db2vdbtk
{
	public enum TaskCompletionCode
	{
		NONE,
		SUCCESS,
		FAIL
	}
}
