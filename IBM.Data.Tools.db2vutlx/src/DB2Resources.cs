/*
 * Loads a locale-specific XML string table from a message directory found relative to the
 * executing assembly, and returns strings looked up by element name with numbered placeholders
 * filled in. DB2Resource opens the file, keeps its NLS_STRINGS root, and also enumerates the
 * root's non-comment children as "name: text" items. CNLS keeps one shared DB2Resource in static
 * fields. The Set methods only take effect if called before the first Initialize or loadString
 * call, because the resource is built once.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Reflection;
using Microsoft.Win32;
using System.Globalization;
using System.Windows.Forms;

namespace IBM.Data.DB2
{
 /// <summary>
 /// The purpose of this class is to support string externalization,
 /// which means strings will not be hardcoded in source code.
 /// </summary>    

	public class DB2Resource : IEnumerator
	{
      /// <summary>
      /// Root NLS_STRINGS element; it is null if the document has no such root.
      /// </summary>
      private XmlNode m_topNode = null;
      /// <summary>
      /// Enumeration cursor: equal to m_topNode means before the first item, and null means past
      /// the end.
      /// </summary>
      private XmlNode m_currNode = null;
      private const string DB2_PATH_KEY = "SOFTWARE\\IBM\\DB2" ;
      private const string DEFAULT_RESOURCE_FILE_NAME = "db2vsnls.xml" ; // default resource file name

			public DB2Resource() : this (CultureInfo.CurrentCulture, null, null)
            {
			}
			public DB2Resource(string szResFileName) : this (CultureInfo.CurrentCulture, szResFileName, null)
			{
			}

			public DB2Resource(string szResFileName, string szMsgPath) : this (CultureInfo.CurrentCulture, szResFileName, szMsgPath)
			{
			}

			public DB2Resource(CultureInfo cultureInfo, string szResFileName) : this (cultureInfo, szResFileName, null)
			{
			}

			/// <summary>
			/// A null file name becomes the default name. A null path is resolved from the culture
			/// through GetMsgPath.
			/// </summary>
			public DB2Resource(CultureInfo cultureInfo, string szResFileName, string szMsgPath) 
			{
				if (szResFileName == null) szResFileName = DEFAULT_RESOURCE_FILE_NAME;
				if (szMsgPath == null)
                {
					szMsgPath = GetMsgPath(cultureInfo, szResFileName);
                }
				string fileNameWithFullPath = Path.Combine(szMsgPath, szResFileName);
				FileStream fileHandle = null;
				try 
				{
					fileHandle = new FileStream(fileNameWithFullPath, FileMode.Open, FileAccess.Read, FileShare.Read);
				}
				catch (System.IO.IOException)
				{
					// Only IOException (including file-not-found) is rewrapped with the full path;
					// other exceptions, such as access errors, propagate unchanged.
					throw (new System.IO.IOException("SQL0035N  The file \"" + fileNameWithFullPath + "\" cannot be opened."));
				}
                
				XmlDocument msgDoc = new XmlDocument();
				// With no resolver, Load does not fetch external DTDs or entities.
				msgDoc.XmlResolver = null;
				msgDoc.Load(fileHandle);
				fileHandle.Close();
				string xpath = "/NLS_STRINGS" ;
				m_topNode = msgDoc.SelectSingleNode(xpath);
				m_currNode = m_topNode;
			}
        
		private string GetRegistryValue(string subKey, string keyName) 
        {
			RegistryKey regHandle = Registry.LocalMachine;
			RegistryKey subKeyHandle = null;
			string retString = null;

            subKeyHandle = regHandle.OpenSubKey(subKey);
			if (subKeyHandle != null)
			{
				retString = (string) subKeyHandle.GetValue(keyName);
				subKeyHandle.Close();
			}
			return retString;
		}
   
		/// <summary>
		/// Returns the parent of the assembly's folder; for an assembly in C:\X\bin, this returns
		/// C:\X.
		/// </summary>
		public static string GetTheDB2Path()
        {
			string currExecPath = Assembly.GetExecutingAssembly().Location;
			//Searching directories relative to the current location.
			string ret = Directory.GetParent(Path.GetDirectoryName(currExecPath)).FullName;

			return ret;
		}
        private string GetMsgPath(CultureInfo cultureInfo, string szResFileName) 
        {
            string msgPath;
            string db2Path = GetTheDB2Path();

            if (db2Path != null) 
                {
				// The culture name's hyphen becomes an underscore, so "en-US" maps to
				// <db2Path>\msg\en_US.
				string subdir = Path.Combine(Path.Combine(db2Path, "msg"), cultureInfo.ToString().Replace("-", "_"));
				msgPath = subdir;

				//Putting back to EN_US if cultureInfo doesn't match any resulting possibilities.    
				if (!File.Exists(Path.Combine(msgPath,szResFileName)))
				{
					// The fallback folder is used without checking that the file exists there; a
					// missing file surfaces later as the SQL0035N error.
					msgPath = Path.Combine(Path.Combine(db2Path,"msg"),"en_US");
				}
			}
            else 
            {
				msgPath = "";
			}
			return msgPath;
		}

		public string GetString(string stringID)
		{ 
			return GetString(stringID, null);
		}
		
        	public string GetString(string stringID, string[] subStrings)
		{
			try
			{
				// stringID is evaluated as an XPath relative to the root. A missing node throws a
				// NullReferenceException, which the catch below turns into SQL10007N.
				string theString = m_topNode.SelectSingleNode(stringID).InnerText.Trim();
				if (subStrings == null)
					return theString;
                
				// Element i is substituted for %(i+1): for "File %1 of %2" with {"a","b"}, the
				// result is "File a of b".
				for (int i = 0; i < subStrings.Length; i++) 
                {
					string subString = subStrings[i];
					int idx = i + 1;
					theString = theString.Replace("%" + idx, subString);
				}
                	return theString;
            
			}
			catch (Exception)
			{
				// Any failure, including a null root, yields this same message, so the cause is
				// not kept.
				throw (new Exception("SQL10007N Message \"" + stringID + "\" could not be retrieved.  Reason code: \"4\"."));
			}
		}

		#region IEnumerator Members

		public object Current
		{
			get
			{
				// Throws before the first MoveNext and after enumeration has ended.
				if (m_currNode != m_topNode && m_currNode != null)
					return m_currNode.Name + ": " + m_currNode.InnerText.Trim();
				else
					throw new InvalidOperationException();
			}
		}

		public bool MoveNext()
		{
			if (m_currNode == null)
				return false;

			if (m_currNode == m_topNode)
				m_currNode = m_topNode.FirstChild;
			else
				m_currNode = m_currNode.NextSibling;
			// Comment nodes are skipped so that only real entries are yielded.
			while (m_currNode != null && m_currNode.Name == "#comment")
				m_currNode = m_currNode.NextSibling;
			if (m_currNode == null)
				return false;
			return true;
		}

		public void Reset()
		{
			m_currNode = m_topNode;
		}
        /// <summary>
        /// Returns the same instance, so every foreach shares one cursor; call Reset to start again
        /// from the root.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return this;
        }
		#endregion

	}


	public class CNLS
	{
		public static DB2Resource m_resource = null;

		private static string m_locale = null;

		private static string m_localeFileName = null;

		private static string m_location = null;

		public static void SetLocale(string locale)
		{m_locale = locale;}
		public static void SetLocaleFileName(string fileName)
		{m_localeFileName = fileName;}
		public static void SetLocaleFileLocation(string location)
		{m_location = location;}
		/// <summary>
		/// If m_locale is null, the constructor uses the current culture. If a resource already
		/// exists, later Set calls are ignored.
		/// </summary>
		public static void Initialize()
        {
			if (m_resource == null) 
            {
				if (m_locale == null)
                {
					m_resource = new DB2Resource(m_localeFileName, m_location);
				}
				else
                {
					m_resource = new DB2Resource(new System.Globalization.CultureInfo(m_locale), m_localeFileName, m_location);
				}
			}
		}
		public static string loadString(string stringID)
        {
            if (m_resource == null)
				Initialize();
			try
			{
				return m_resource.GetString(stringID);
			}
			catch
			{
				// Lookup failures are swallowed, so callers always get a string back.
				return "UnknownID";
			}
		}

		public static string loadString(string stringID, params string[] subStrings)
        {
			if (m_resource == null)
				Initialize();
			try
			{
                return m_resource.GetString(stringID, subStrings); 
			}
			catch
			{
				return "UnknownID";
			}
		}

		public static void loadStringControlText(string stringID, Control control)
		{
			control.Text = loadString(stringID);
		}

		public static void SetControlsImeModeProperty(Control control)
		{
			// Delegates to the _CNLS class in the tools namespace.
			IBM.Data.Tools.db2vutlx._CNLS.SetControlsImeModeProperty(control);
		}
	}
}
