using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.db2vutlx
{
	/// <summary>
	/// Static helpers for string-file comparison, IME modes, help wiring and encoding names; all
	/// state is static and shared by every caller.
	/// </summary>
	[Guid("88BD4DF4-E18E-4762-BACD-AD653652F901")]
	public class _CNLS
	{
		/// <summary>
		/// Suffix appended to an entry name in the log; the leading " :: " separates it from the
		/// name.
		/// </summary>
		private static string DUPLICATE_ID = " :: Has Duplicate(s)!"; 
		private static string MISSING_ID  = " :: Does NOT Exist! " ;


		/// <summary>
		/// Stays null until a culture is first needed, and initializeTheCulture runs only while it
		/// is null.
		/// </summary>
		static private CultureInfo m_cultureInfo = null;
		static private string m_helpNamespace = null; 
		static private string m_helpParentNamespace = null;
		static public string m_language ;
		private static int m_LCID;

		public _CNLS()
		{
		}
		/// <summary>
		/// The native lookup is tried first; DB2PATH is read only when it returns null.
		/// </summary>
		public static string GetTheDB2Path()
		{
			string path = CSystem.getDB2Path() ;
			if (path == null)
			{
				path = System.Environment.GetEnvironmentVariable("DB2PATH");
			}
			return path ;
		}
		/// <summary>
		/// A preset m_language wins; otherwise the current culture is used and its name is copied
		/// back, so m_language is never null afterwards.
		/// </summary>
		private static void initializeTheCulture()
		{
			if (m_language != null)
			{
				m_cultureInfo = new CultureInfo(m_language);
			}
			else
			{
				m_cultureInfo = CultureInfo.CurrentCulture;
				m_language = m_cultureInfo.ToString(); 
			}
			m_LCID = m_cultureInfo.LCID;
		}

		/// <summary>
		/// Does nothing until both SetHelpNamespace and SetHelpParentNamespace have been called
		/// with non-null values.
		/// </summary>
		public static void RegisterDynamicHelp(System.Windows.Forms.HelpProvider hp ,
											   Control ctl , string htmlFileName , string f1KeyWord )
		{
			// only if helpNamespae and helpParentNamespae are set.
			// If not do not attempt to load the help. 
			if (m_helpParentNamespace != null && m_helpNamespace != null)
			{
				// we get null, default to language tha we have set or get the culture
				if (m_cultureInfo == null)
				{
					initializeTheCulture() ;
				}
				
				// The help path always uses 1033, whatever culture was initialised above.
				int LCIDForLocale = 1033 ;
				hp.HelpNamespace = "ms-help://" + m_helpParentNamespace+"/"+m_helpNamespace +"." + LCIDForLocale.ToString().Trim()  
								   + "/IBMDevAddInHelp/html/" +  htmlFileName  ;  
				hp.SetHelpKeyword(ctl , f1KeyWord) ;
			}
		}
		// this function front ends, so as to avoid the errors to be written multiple times.
		public static SortedList NLSFileDiffs(XmlDocument doc1, XmlDocument doc2, bool checkForDup )
		{
			// Keys are entry names and values are MISSING_ID or DUPLICATE_ID; SortedList keeps
			// them alphabetical for the log.
			SortedList diffList = new SortedList();
			SortedList tmpSortedList =  new SortedList();
			// Only direct children of the NLS_STRINGS root are compared, matched by element name.
			XmlNodeList nodes = doc1.SelectNodes("/NLS_STRINGS/*");
			foreach (XmlNode node in nodes)
			{
				// attempt to select that node in doc
				string selectNodes = "/NLS_STRINGS/" + node.Name;
				XmlNode tmpNode = doc2.SelectSingleNode(selectNodes); 
				// A node whose text is only whitespace counts as missing.
				if (tmpNode == null  || tmpNode.InnerText == null || tmpNode.InnerText.Trim().Length == 0) 
				{
					// missing node! or node value is empty
					diffList[node.Name] = MISSING_ID ;
				}
				else
				{
					// exists, check for duplicates if asked to
					if (checkForDup)
					{
						// Only the second and later sightings of a name reach this branch; the
						// first is recorded below.
						if (tmpSortedList.Contains(node.Name))
						{
							// write error only if it does not exist ! 
							// duplicates are error written only once
							if (! diffList.Contains(node.Name)) 
							{
								diffList.Add(node.Name , DUPLICATE_ID );
							}
						}
						else
						{
							// Only the key is used, so the value is null.
							tmpSortedList.Add(node.Name , null);  // add obj for checking duplicates ! 
						}
					}
				}
			} // for each node of master document 
			// If a name is missing and also repeated in doc1, it is recorded once as missing.
			return diffList ;
		}// end of NLSFileDiffs

		// front end this function
		private static string WriteToTheErrorLog(string errorFileName, SortedList diffList1, string xmlFileName)
		{
			// write the difference obtained
			string logResult = null ;
			if (diffList1.Count != 0)
			{
				logResult = "\r\nFollowing are error(s) found in " + xmlFileName + "\r\n" ;
				
				IEnumerator keyEnum = diffList1.Keys.GetEnumerator();
				
				while (keyEnum.MoveNext()) 
				{
					string key = (string)keyEnum.Current ; 
					string value = (string)diffList1[key]  ; 
					
					logResult = logResult + "\r\n" + key + value ; 
				} // end of while keyNum.hasMoreElements
			}// end of if diffList.size() > 0 
			return logResult ;   
		}

		/// <summary>
		/// Returns false with a null or partial logResult when a name is null or a file fails to
		/// load; true once both lists are built.
		/// </summary>
		public static bool CompareThe2NLSFiles(string masterXMLFileName, string xmlFile2 , 
											   string logFileName , out SortedList diffList1, out SortedList diffList2 
											   , out string logResult)
		{
			diffList1 = null;
			diffList2 = null;
			logResult =  null; 
			if (masterXMLFileName == null || xmlFile2 == null)
			{
				return false ;
			}
			XmlDocument doc1 ;
			XmlDocument doc2 ;

			try
			{
				doc1= new XmlDocument();
				doc2= new XmlDocument();
			}
			catch (Exception e)
			{
				logResult = logResult + "\r\n\r\n==================================\r\n\r\n";
				logResult = logResult + "Could not open/load " + xmlFile2 + "\r\n" ;  
				logResult = logResult + "\r\n" + e.Message +  "\r\n" ; 
				logResult = logResult + "\r\n\r\n==================================\r\n\r\n";
				MessageBox.Show(e.Message);
				return false;
			}

			try
			{
				doc1.Load(masterXMLFileName);
			}
			catch(Exception e)
			{
				logResult = logResult + "\r\n\r\n==================================\r\n\r\n";
				logResult = logResult + "Could not open/load " + masterXMLFileName + "\r\n" ;  
				logResult = logResult + "\r\n" + e.Message +  "\r\n" ; 
				logResult = logResult + "\r\n\r\n==================================\r\n\r\n";
				MessageBox.Show("Unable to load the XML document " + masterXMLFileName + "\r\n" + e.Message  , 
						"Error Loading XML");
				return false;
			}

			try
			{
				doc2.Load(xmlFile2);
			}
			catch(Exception e)
			{
				logResult = logResult + "\r\n\r\n==================================\r\n\r\n";
				logResult = logResult + "Could not open/load " + xmlFile2 + "\r\n" ;  
				logResult = logResult + "\r\n" + e.Message +  "\r\n" ; 
				logResult = logResult + "\r\n\r\n==================================\r\n\r\n";
				MessageBox.Show("Unable to load the XML document " + xmlFile2 + "\r\n" + e.Message , 
						"Error Loading XML");
				return false;
			}

			// Master entries absent from the second file; duplicates are not checked on this pass.
			diffList1 = NLSFileDiffs(doc1 ,doc2 ,  false);
			// Second-file entries absent from the master, plus any names repeated within the
			// second file.
			diffList2 = NLSFileDiffs(doc2 ,doc1 , true);

			logResult = WriteToTheErrorLog( logFileName , diffList1, masterXMLFileName  );
			if (logResult != null)
			{
				logResult = logResult + "\r\n\r\n==================================\r\n\r\n";
			}
			// Concatenating null yields "", so a clean comparison still ends with just the final
			// separator.
			logResult = logResult + WriteToTheErrorLog( logFileName , diffList2, xmlFile2  );

			logResult = logResult + "\r\n\r\n==================================\r\n\r\n";
			
			// A null log name keeps the result in memory only; an existing file is overwritten.
			if (logFileName != null)
			{
				try
				{
					FileStream theFile = new FileStream(logFileName, FileMode.Create , FileAccess.Write);
					StreamWriter errFileStream = new StreamWriter(theFile) ; 
					errFileStream.Write(logResult);
					errFileStream.Close();
				}
				catch (Exception e)
				{
					throw e ; 
				}
			}// end of process n file xml error log  
			return true ; 
		}

		/// <summary>
		/// Matching is exact and case-sensitive, so "JA-jp" falls through to NoControl.
		/// </summary>
		public static ImeMode GetNLSImeMode(string locale)
		{
			try
			{
				// A null locale throws here and is caught, giving NoControl.
				if (locale.Equals("ja") || locale.Equals("ja-JP") || 
					locale.Equals("zh-HK") || locale.Equals("zh-MO") ||
					locale.Equals("zh-CN") || locale.Equals("zh-CHS") ||
					locale.Equals("zh-SG") || locale.Equals("zh-CHT") )
				{
					// for these double byte languages default to ON
					return ImeMode.On;
				}
				else if (locale.Equals("ko") || locale.Equals("ko-KR"))
				{
					// Korean text fields default to alphanumeric input
					return  ImeMode.Alpha;
				}
				else
				{
					return ImeMode.NoControl;
				}
			}
			catch (Exception)
			{
				return ImeMode.NoControl;
			}
		}
		/// <summary>
		/// Only the listed Japanese, Chinese and Korean locales change anything; every other locale
		/// leaves controls untouched.
		/// </summary>
		public static void SetControlsImeModeProperty(Control control)
		{
			if (m_cultureInfo == null)
			{
				initializeTheCulture();
			}
			string lang = m_language.Trim();
			// set only if the locales are valid
			if (!lang.Equals("ja") && !lang.Equals("ja-JP") && 
				!lang.Equals("zh-HK") && !lang.Equals("zh-MO") &&
				!lang.Equals("zh-CN") && !lang.Equals("zh-CHS") &&
				!lang.Equals("zh-SG") && !lang.Equals("zh-CHT") &&
				!lang.Equals("ko") && !lang.Equals("ko-KR"))
			{
				return ; // exit, no need to proceed if locale is not valid.
			}
			// do it for the contrl passed.
			_setCtlImModeProperty(control, lang) ; 
		}
		/// <summary>
		/// Children are set before their parent; a control with no children returns early and never
		/// gets its own ImeMode set.
		/// </summary>
		private static void _setCtlImModeProperty(Control control, string locale)
		{
			if (control.Controls == null || control.Controls.Count == 0)
			{
				return; 
			}
			foreach (Control childCtl in control.Controls)
			{
				_setCtlImModeProperty(childCtl , locale );
				// now we have child, set locale for that too.
				childCtl.ImeMode = GetNLSImeMode(locale);
			}
			// this to do our own self. 
			control.ImeMode = GetNLSImeMode(locale);
		}//end of _setCtlImModeProperty
		/// <summary>
		/// Only exact culture names match, so "ja" without a region falls back to ISO-8859-1.
		/// </summary>
		public static string getXmlEncoding()
		{
			if (m_cultureInfo == null)
			{
				initializeTheCulture();
			}
			string lang = m_language.Trim();
			if (lang.Equals("ja-JP"))
			{
				return "SHIFT_JIS" ;
			}
			else if(lang.Equals("ko-KR"))
			{
				return "EUC-KR" ;
			}
			else if (lang.Equals("pl-PL"))
			{
				return "ISO-8859-2" ; 
			}
			else if (lang.Equals("ru-RU"))
			{
				return "windows-1251" ; 
			}
			else if (lang.Equals("zh-CN"))
			{
				return "GB2312" ; 
			}
			else if (lang.Equals("zh-TW"))
			{
				return "big5" ; 
			}
			else 
			{
				return "ISO-8859-1" ; 
			}
		}
		/// <summary>
		/// Example: for "ko-KR" this yields &lt;?xml version="1.0" encoding="EUC-KR" ?&gt;.
		/// </summary>
		public static string GetXMLProLogEncoding()
		{
			return "<?xml version=\"1.0\" encoding=\"" + getXmlEncoding() + "\" ?>";
		}
		// set both the help namespace and parent namespace. 
		public static void SetHelpNamespace(string helpNamespace)
		{
			m_helpNamespace = helpNamespace ; 
		}
		public static void SetHelpParentNamespace(string helpNamespace)
		{
			m_helpParentNamespace = helpNamespace ; 
		}
	}
}
