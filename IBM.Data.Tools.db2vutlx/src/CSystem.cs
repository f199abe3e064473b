/*
 * Copies a path string from the native library into a 1024-character buffer and returns it as
 * text.
 */
using System.Text;

namespace IBM.Data.Tools.db2vutlx
{
	public class CSystem
	{
		public CSystem()
		{
		}
		public static string getDB2Path()
		{
		  string path;
		  StringBuilder buffer = new StringBuilder(1024);
	      CUtilAPIs.vsnGetDB2Path(buffer,buffer.Capacity);
		  path = buffer.ToString();
		  return path;
		}
	}
}
