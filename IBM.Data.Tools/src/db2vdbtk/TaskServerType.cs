/*
 * Enumerates task server kinds; SERVER_DATAACCESS is the only member and the default.
 */
namespace IBM.Data.Tools.db2vdbtk
{
	public enum TaskServerType
	{
		SERVER_DATAACCESS
	}
}
