using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace IBM.Data.Tools.db2vcxml
{
	/// <summary>Where the add-in keeps its files: the user's application data folder IBM\vsnet.</summary>
	public class FileUtil
	{
		private const string CACHE_FILE = "cache.xml";
		private const string SETTINGS_FILE = "AddInSettings.xml";

		public static string getAppDataLocation()
		{
			return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
		}

		// the IBM\vsnet folder, or with withFile the cache file in it
		public static string getDefaultCacheLocation(bool withFile)
		{
			string appData = getAppDataLocation();
			if (appData == null || appData.Length == 0)
				return null;
			string folder = appData + "\\IBM\\vsnet";
			return withFile ? folder + "\\" + CACHE_FILE : folder;
		}

		// the admin settings file that ships beside the add-in, holding the USEROPTIONS defaults
		public static string getDefaultRegFileLocation()
		{
			string path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), SETTINGS_FILE);
			return File.Exists(path) ? path : null;
		}

		/// <summary>
		/// older is true when the file exists but is not of the current format: another root
		/// element, a cache of another VERSION, or not XML at all.
		/// </summary>
		public static void olderFileExists(string path, string rootElementName, out bool older)
		{
			older = false;
			if (path == null || !File.Exists(path))
				return;
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(path);
				XmlElement root = doc.DocumentElement;
				older = root == null || root.Name != rootElementName
					|| (rootElementName == CacheElem.CACHE.ToString() && root.GetAttribute(CacheElem.VERSION.ToString()) != "1");
			}
			catch (Exception)
			{
				older = true;
			}
		}
	}
}
